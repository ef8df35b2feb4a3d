/*
 * Lets the property grid expand chart axes into their sub-properties and lets designer
 * serialization recreate an axis. ConvertTo turns an axis into an InstanceDescriptor for a
 * fourteen-argument constructor. CreateInstance builds a fresh axis from a dictionary of property
 * values. ChartXAxisConverter only closes the generic over ChartXAxis, so ChartXAxis must derive
 * from ChartYAxis and have a public parameterless constructor.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.ComponentModel.Design.Serialization;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Reflection;

namespace ValreVex.AutoPilot.CustomViews.UI
{
    /// <summary>
    /// Provides a cleaner menu behavior for the ChartXAxis and ChartYAxis menu items 
    /// </summary>
    public class ChartXAxisConverter : ChartYAxisConverter<ChartXAxis>
    {
    }

    /// <summary>
    /// Converts <typeparamref name="TAxisType"/> to an expanded list of properties and provides 
    /// the ability to reset the axis back to its original state
    /// </summary>
    /// <typeparam name="TAxisType">Either the ChartXAxis or ChartYAxis</typeparam>
    public class ChartYAxisConverter<TAxisType> : ExpandableObjectConverter
        where TAxisType : ChartYAxis, new()
    {
        /// <summary>
        /// Only InstanceDescriptor is reported as a target, even though ConvertTo passes other
        /// destination types on to the base converter.
        /// </summary>
        public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
        {
            if (destinationType == typeof(InstanceDescriptor))
            {
                return true;
            }

            return false;
        }
        
        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
        {
            if (destinationType == typeof(InstanceDescriptor))
            {
                // The cast throws InvalidCastException when value is not a TAxisType.
                var axis = (TAxisType)value;

                // The constructor is looked up on the runtime type of value, so a derived axis
                // must declare the same fourteen parameters. The argument array is matched by
                // position, so its order must follow the type array exactly.
                return new InstanceDescriptor(
                    value.GetType().GetConstructor(
                        new Type[]
                        {
                            typeof(bool),   // TickVisible
                            typeof(int),    // TickCount
                            typeof(int),    // TickLength
                            typeof(bool),   // LabelsVisible
                            typeof(int),    // TickOffset
                            typeof(int),    // LabelMargin
                            typeof(bool),   // AxisVisible
                            typeof(Color),  // AxisColor
                            typeof(Color),  // TickColor
                            typeof(string), // UnitsLabel
                            typeof(int),    // DecimalPlaces
                            typeof(float),  // MinimumValue
                            typeof(float),  // MaximumValue
                            typeof(bool)    // Autoscale
                        }),
                    new object[]
                    {
                        axis.ShowTicks,
                        axis.TickCount,
                        axis.TickLength,
                        axis.ShowLabels,
                        axis.TickOffset,
                        axis.LabelMargin,
                        axis.Visible,
                        axis.Color,
                        axis.TickColor,
                        axis.UnitsLabel,
                        axis.DecimalPlaces,
                        axis.Min,
                        axis.Max,
                        axis.AutoScale
                    });
            }

            return base.ConvertTo(context, culture, value, destinationType);
        }

        public override bool GetCreateInstanceSupported(ITypeDescriptorContext context)
        {
            // Returning true makes the grid call CreateInstance whenever a sub-property changes,
            // replacing the whole axis object instead of editing it in place.
            return true;
        }

        /// <summary>
        /// Creates an instance of the correct chart axis type
        /// </summary>
        public override object CreateInstance(ITypeDescriptorContext context, IDictionary propertyValues)
        {
            // This axis starts from the parameterless constructor's defaults. Any property missing
            // from propertyValues keeps that default.
            var axis = new TAxisType();

            var type = typeof(TAxisType);
            // A null dictionary yields a plain default axis.
            if (propertyValues != null)
            {
                foreach (DictionaryEntry kvp in propertyValues)
                {
                    // Each key must name a public writable property of TAxisType. An unknown name
                    // makes GetProperty return null, and the SetValue call then throws. The value
                    // must also be assignable to that property's type.
                    type.GetProperty(kvp.Key.ToString()).SetValue(axis, kvp.Value, null);
                }
            }

            return axis;
        }
    }
}
