/*
 * Builds a list of descriptors for the properties of a settings object that carry
 * FlowchartObjectPropertyAttribute, pairing each PropertyInfo with its attribute.
 * CreatePropertyDescriptors reads the settings' runtime type, wraps each marked property through
 * CreatePropertyDescriptor, and sorts the result by the attribute's Index. That same Index also
 * drives comparison, equality and hashing.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using ValreVex.AutoPilot.Jet.ObjectSettings;

namespace ValreVex.AutoPilot.Jet.Design
{
	public sealed class FlowchartPropertyDescriptor : IComparable<FlowchartPropertyDescriptor>
	{
		public PropertyInfo Property { get; private set; }
		public FlowchartObjectPropertyAttribute Info { get; private set; }

		public FlowchartPropertyDescriptor(PropertyInfo property, FlowchartObjectPropertyAttribute info)
		{
			Property = property;
			Info = info;
		}

		public static FlowchartPropertyDescriptor CreatePropertyDescriptor(PropertyInfo property)
		{
			if (property == null)
			{
				throw new ArgumentNullException("property");
			}

			// Stays null when the property has no such attribute; otherwise the first attribute
			// found is paired with the property.
			FlowchartPropertyDescriptor descriptor = null;

			var attributes = property.GetCustomAttributes(typeof(FlowchartObjectPropertyAttribute), true);
			if (attributes.Length > 0)
			{
				descriptor = new FlowchartPropertyDescriptor(property, (FlowchartObjectPropertyAttribute)attributes[0]);
			}

			return descriptor;
		}

		public static IList<FlowchartPropertyDescriptor> CreatePropertyDescriptors(IFlowchartObjectSettings settings)
		{
			if (settings == null)
			{
				throw new ArgumentNullException("settings");
			}

			var descriptors = new List<FlowchartPropertyDescriptor>();

			var type = settings.GetType();
			// Only public properties are read, since GetProperties is called without binding
			// flags.
			var properties = type.GetProperties();
			foreach (var property in properties)
			{
				if (property.IsDefined(typeof(FlowchartObjectPropertyAttribute), true))
				{
					descriptors.Add(CreatePropertyDescriptor(property));
				}
			}

			// Orders by Index ascending, so indices 3, 1, 2 become 1, 2, 3; List.Sort is not
			// stable, so descriptors sharing an Index may come out in any order.
			descriptors.Sort();

			return descriptors;
		}

		public int CompareTo(FlowchartPropertyDescriptor other)
		{
			if (other == null)
			{
				return int.MinValue;
			}

			return Info.Index.CompareTo(other.Info.Index);
		}

		public override bool Equals(object obj)
		{
			var descriptor = obj as FlowchartPropertyDescriptor;
			if (descriptor != null)
			{
				// Equality rests only on Index, so descriptors for two different properties with
				// the same Index compare equal.
				return Info.Index.Equals(descriptor.Info.Index);
			}

			return false;
		}

		public override int GetHashCode()
		{
			return Info.Index.GetHashCode();
		}

		public static bool operator ==(FlowchartPropertyDescriptor a, FlowchartPropertyDescriptor b)
		{
			if (ReferenceEquals(a, b))
			{
				return true;
			}

			if (((object)a == null) || ((object)b == null))
			{
				return false;
			}

			return a.Equals(b);
		}

		public static bool operator !=(FlowchartPropertyDescriptor a, FlowchartPropertyDescriptor b)
		{
			return !(a == b);
		}

		public static bool operator <(FlowchartPropertyDescriptor a, FlowchartPropertyDescriptor b)
		{
			if (a == null)
			{
				return true;
			}

			return a.CompareTo(b) < 0;
		}

		public static bool operator >(FlowchartPropertyDescriptor a, FlowchartPropertyDescriptor b)
		{
			if (a == null)
			{
				return false;
			}

			return a.CompareTo(b) > 0;
		}
	}
}
