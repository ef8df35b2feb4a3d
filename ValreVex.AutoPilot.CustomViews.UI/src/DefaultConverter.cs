/*
 * Lets the property grid expand chart settings objects, rebuild them from edited values, and
 * describe them as constructor calls. DefaultConverter makes a TClass with its parameterless
 * constructor and sets each edited value by reflection. The two subclasses add the
 * InstanceDescriptor conversion, giving the constructor and the argument values read from the
 * object.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.ComponentModel.Design.Serialization;

namespace ValreVex.AutoPilot.CustomViews.UI
{
    public class DefaultConverter<TClass> : ExpandableObjectConverter where TClass : new()
	{
		/// <summary>
		/// Only InstanceDescriptor is reported as a target, and every other destination type
		/// answers false.
		/// </summary>
		public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
		{
			if(destinationType == typeof(InstanceDescriptor))
				return true;

			return false;
		}

		public override bool GetCreateInstanceSupported(ITypeDescriptorContext context)
		{
			return true;
		}

		/// <summary>
		/// Each dictionary key must match a public property name of TClass, because the value is
		/// written through the property found by that name. A null dictionary yields a
		/// default-constructed object.
		/// </summary>
		public override object CreateInstance(ITypeDescriptorContext context, IDictionary propertyValues)
		{
			TClass ret = new TClass();
			Type type = typeof(TClass);
			if(propertyValues != null)
			{
				foreach(DictionaryEntry prop in propertyValues)
					type.GetProperty(prop.Key.ToString()).SetValue(ret, prop.Value, null);
			}
			return ret;
		}
	}
	public class PttChartLineConverter : DefaultConverter<PttChartLine>
	{
		public override object ConvertTo(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value, Type destinationType)
		{
			if(destinationType == typeof(InstanceDescriptor))
			{
				PttChartLine line = (PttChartLine)value;
				// The constructor is looked up on the runtime type of value, so that type needs a
				// (Color, bool, int) constructor, and the arguments follow that order.
				return new InstanceDescriptor(value.GetType().GetConstructor(new Type[] { typeof(System.Drawing.Color), typeof(bool), typeof(int) }), new object[] { line.Color, line.Show, line.Width });
			}
			return base.ConvertTo(context, culture, value, destinationType);
		}
	}
	public class PttChartBaseConverter : DefaultConverter<PTTChartBase>
	{
		public override object ConvertTo(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value, Type destinationType)
		{
			if(destinationType == typeof(InstanceDescriptor))
			{
				PTTChartBase chartBase = (PTTChartBase)value;
				return new InstanceDescriptor(value.GetType().GetConstructor(new Type[] { typeof(System.Drawing.Color), typeof(bool) }), new object[] { chartBase.Color, chartBase.Show });
			}
			return base.ConvertTo(context, culture, value, destinationType);
		}
	}
}
