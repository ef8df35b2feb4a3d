/*
 * A design-time type converter for ChartYAxis that shows it as an expandable property. It lets the
 * designer write an axis out as a call to its 14-argument constructor, and it rebuilds the axis
 * from edited sub-property values.
 */
namespace ValreVex.AutoPilot.CustomViews.UI
{
    public class ChartYAxisConverter : System.ComponentModel.ExpandableObjectConverter
    {
        public override bool CanConvertTo(System.ComponentModel.ITypeDescriptorContext context, System.Type destinationType)
        {
            if (destinationType == typeof(System.ComponentModel.Design.Serialization.InstanceDescriptor))
                return true;

            // Every destination other than InstanceDescriptor is reported as unsupported,
            // including string.
            return false;
        }

        public override object ConvertTo(System.ComponentModel.ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value, System.Type destinationType)
        {
            if (destinationType == typeof(System.ComponentModel.Design.Serialization.InstanceDescriptor))
            {
                ChartYAxis chartYAxis = (ChartYAxis)value;
                // The type array and the value array must list the same 14 properties in the same
                // order as a public constructor's parameters. Adding an axis property means
                // updating both arrays and that constructor. The lookup uses the runtime type, so
                // a subclass needs the same signature.
                return new System.ComponentModel.Design.Serialization.InstanceDescriptor((System.Reflection.MemberInfo)value.GetType().GetConstructor(new System.Type[14] { typeof(bool), typeof(int), typeof(int), typeof(bool), typeof(int), typeof(int), typeof(bool), typeof(System.Drawing.Color), typeof(System.Drawing.Color), typeof(string), typeof(int), typeof(float), typeof(float), typeof(bool) }), (System.Collections.ICollection)new object[14]
                    {
            (object) chartYAxis.ShowTicks,
            (object) chartYAxis.TickCount,
            (object) chartYAxis.TickLength,
            (object) chartYAxis.ShowLabels,
            (object) chartYAxis.TickOffset,
            (object) chartYAxis.LabelMargin,
            (object) chartYAxis.Visible,
            (object) chartYAxis.Color,
            (object) chartYAxis.TickColor,
            (object) chartYAxis.UnitsLabel,
            (object) chartYAxis.DecimalPlaces,
            (object) chartYAxis.Min,
            (object) chartYAxis.Max,
            (object) chartYAxis.AutoScale
                    });
            }
            return base.ConvertTo(context, culture, value, destinationType);
        }

        public override bool GetCreateInstanceSupported(System.ComponentModel.ITypeDescriptorContext context)
        {
            // Returning true makes the property grid call CreateInstance after a sub-property
            // edit, so the edit produces a new axis object instead of changing the old one.
            return true;
        }

        public override object CreateInstance(System.ComponentModel.ITypeDescriptorContext context, System.Collections.IDictionary propertyValues)
        {
            // The new axis starts with the parameterless constructor's defaults. Each dictionary
            // entry then overwrites the public property whose name matches its key. A null
            // dictionary yields a default axis.
            ChartYAxis chartYaxis = new ChartYAxis();
            System.Type type = typeof(ChartYAxis);
            if (propertyValues != null)
            {
                foreach (System.Collections.DictionaryEntry propertyValue in propertyValues)
                    type.GetProperty(propertyValue.Key.ToString()).SetValue((object)chartYaxis, propertyValue.Value, (object[])null);
            }
            return (object)chartYaxis;
        }
    }
}
