/*
 * Converts enum values to and from display strings using each member's DescriptionAttribute text
 * when it has one, and the member name when it does not. The enum type is stored at construction
 * and used by both directions, and only conversion to and from string is accepted. ConvertTo finds
 * the field named by the value, while ConvertFrom scans every field for a matching description
 * before falling back to parsing the name.
 */
using System;
using System.ComponentModel;
using System.Reflection;

namespace ValreVex.AutoPilot.CustomViews.UI
{
	public class EnumTypeConverter : EnumConverter
	{
		private Type m_EnumType;

		public EnumTypeConverter(Type type)
			: base(type)
		{
			m_EnumType = type;
		}

		public override bool CanConvertTo(ITypeDescriptorContext context, 
                                      Type destType)
		{
			return destType == typeof(string);
		}

		public override object ConvertTo(ITypeDescriptorContext context, 
                                     System.Globalization.CultureInfo culture, 
                                     object value, Type destType)
		{
			DescriptionAttribute da = 
				(DescriptionAttribute)Attribute.GetCustomAttribute(
					m_EnumType.GetField(Enum.GetName(m_EnumType, value)), 
					typeof(DescriptionAttribute));

			if (da != null)
			{
				return da.Description;
			}
			else
			{
				return value.ToString();
			}
		}

		public override bool CanConvertFrom(ITypeDescriptorContext context,
										Type srcType)
		{
			return srcType == typeof(string);
		}

		public override object ConvertFrom(ITypeDescriptorContext context,
										   System.Globalization.CultureInfo culture, 
										   object value)
		{
            // The first field returned whose Description equals the string wins, so two members
            // sharing a description both parse to that first one.
            foreach (FieldInfo fi in m_EnumType.GetFields())
            {
                DescriptionAttribute da = (DescriptionAttribute)Attribute.GetCustomAttribute(fi, typeof(DescriptionAttribute));

                if (da != null)
                {
                    if ((string) value == da.Description)
                    {
                        return Enum.Parse(m_EnumType, fi.Name);
                    }
                }
            }
			// With no match, the string is parsed as a member name, so a member named HHH
			// described as "Hours" accepts both "Hours" and "HHH".
			return Enum.Parse(m_EnumType, (string) value);
		}
	}
}
