/*
 * Type converters that let a designer turn ChannelAdaptor values and three derived adaptor kinds
 * into either a constructor descriptor for generated code or display text. The base converter
 * declares the supported targets, InstanceDescriptor and string. The derived converters inherit
 * that answer and only override ConvertTo. Each derived ConvertTo builds its descriptor from a
 * five-argument constructor whose last argument is its own extra property, and passes any other
 * target down through the base converter's ConvertTo.
 */
using System;
using System.ComponentModel;
using System.Reflection;
using System.ComponentModel.Design.Serialization;
using System.Globalization;

namespace ValreVex.AutoPilot.CustomViews
{
	#region ChannelAdaptor Converters
	/// <summary>
	/// Converter thats converts ChannelAdaptors
	/// </summary>
	public class ChannelAdaptorConverter : TypeConverter
	{
		public ChannelAdaptorConverter()
			: base()
		{ }

		/// <summary>
		/// Answers true for InstanceDescriptor, which lets designer serialization emit a
		/// constructor call, and for string. The three derived converters reuse this answer
		/// unchanged.
		/// </summary>
		public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
		{
			if (destinationType == typeof(InstanceDescriptor))
			{
				return true;
			}

			if (destinationType == typeof(string))
			{
				return true;
			}

			return base.CanConvertTo(context, destinationType);
		}

		public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
		{
			ChannelAdaptor adpt = (ChannelAdaptor)value;
			if (destinationType == typeof(InstanceDescriptor))
			{
				// The constructor is found on the value's runtime type by exact parameter types.
				// The argument array below must therefore list its values in the same order and
				// types: name, unit number, channel number, flag.
				ConstructorInfo ci = value.GetType().GetConstructor(new Type[] { typeof(string), typeof(int), typeof(int), typeof(bool) });
				return new InstanceDescriptor(ci, new object[] { adpt.NetworkName, adpt.UnitNumber, adpt.ChannelNumber, adpt.AutoSetProperties });
			}

			if (destinationType == typeof(string))
			{
				// A null value gets the placeholder text (none) instead of a ToString call.
				if (value == null)
				{
					return "(none)";
				}
				return adpt.ToString();
			}

			// Any other target goes to TypeConverter, which converts it or throws
			// NotSupportedException.
			return base.ConvertTo(context, culture, value, destinationType);
		}

	}
	/// <summary>
	/// Converter thats converts MeterChannelAdaptors
	/// </summary>
	public class MeterChannelAdaptorConverter : ChannelAdaptorConverter
	{
		public MeterChannelAdaptorConverter()
			: base()
		{ }


		public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
		{
			MeterChannelAdaptor adpt = (MeterChannelAdaptor)value;
			if (destinationType == typeof(InstanceDescriptor))
			{
				// This is the same lookup as in the base converter, with the meter source type
				// added as a fifth parameter, so its value must come last in the argument array.
				ConstructorInfo ci = value.GetType().GetConstructor(new Type[] { typeof(string), typeof(int), typeof(int), typeof(bool), typeof(MeterSourceType) });
				return new InstanceDescriptor(ci, new object[] { adpt.NetworkName, adpt.UnitNumber, adpt.ChannelNumber, adpt.AutoSetProperties, adpt.MeterSourceType });
			}

			if (destinationType == typeof(string))
			{
				if (value == null)
				{
					return "(none)";
				}
				return adpt.ToString();
			}

			// Targets other than descriptor and string run the base converter's ConvertTo, which
			// checks the same two targets before deferring to TypeConverter.
			return base.ConvertTo(context, culture, value, destinationType);
		}
	}

	/// <summary>
	/// Converter thats converts StatusChannelAdaptors
	/// </summary>
	public class StatusChannelAdaptorConverter : ChannelAdaptorConverter
	{
		public StatusChannelAdaptorConverter()
			: base()
		{ }




		public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
		{
			StatusChannelAdaptor adpt = (StatusChannelAdaptor)value;
			if (destinationType == typeof(InstanceDescriptor))
			{
				// The fifth constructor parameter is the status condition, read from
				// StatusCondtion.
				ConstructorInfo ci = value.GetType().GetConstructor(new Type[] { typeof(string), typeof(int), typeof(int), typeof(bool), typeof(StatusCondition) });
				return new InstanceDescriptor(ci, new object[] { adpt.NetworkName, adpt.UnitNumber, adpt.ChannelNumber, adpt.AutoSetProperties, adpt.StatusCondtion });
			}

			if (destinationType == typeof(string))
			{
				if (value == null)
				{
					return "(none)";
				}
				return adpt.ToString();
			}

			return base.ConvertTo(context, culture, value, destinationType);
		}
	}

	/// <summary>
	/// Converter thats converts CommandChannelAdaptors
	/// </summary>
	public class CommandChannelAdaptorConverter : ChannelAdaptorConverter
	{
		public CommandChannelAdaptorConverter()
			: base()
		{ }




		public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
		{
			CommandChannelAdaptor adpt = (CommandChannelAdaptor)value;
			if (destinationType == typeof(InstanceDescriptor))
			{
				// The fifth constructor parameter is the command action, so the generated
				// constructor call recreates the adaptor with the same action.
				ConstructorInfo ci = value.GetType().GetConstructor(new Type[] { typeof(string), typeof(int), typeof(int), typeof(bool), typeof(CommandAction) });
				return new InstanceDescriptor(ci, new object[] { adpt.NetworkName, adpt.UnitNumber, adpt.ChannelNumber, adpt.AutoSetProperties, adpt.CommandAction });
			}

			if (destinationType == typeof(string))
			{
				if (value == null)
				{
					return "(none)";
				}
				return adpt.ToString();
			}

			return base.ConvertTo(context, culture, value, destinationType);
		}
	}

	#endregion
}
