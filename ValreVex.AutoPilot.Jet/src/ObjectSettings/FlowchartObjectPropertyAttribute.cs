using System;

namespace ValreVex.AutoPilot.Jet.ObjectSettings
{
	/// <summary>
	/// Describes one editable step property. Index sets its order, and RemoteControls limits which
	/// target systems show it.
	/// </summary>
	[AttributeUsage(AttributeTargets.Property)]
	public sealed class FlowchartObjectPropertyAttribute : Attribute
	{
		public int Index {
			get;
			private set;
		}

		public TargetSystems RemoteControls {
			get;
			private set;
		}

		public string Description {
			get;
			private set;
		}

		public FlowchartObjectPropertyType PropertyType {
			get;
			private set;
		}

		/// <summary>
		/// Held as decimal so that int and double ranges can share one store. Both are 0 when no
		/// range is given.
		/// </summary>
		public decimal MinValue {
			get;
			private set;
		}

		public decimal MaxValue {
			get;
			private set;
		}

		public string UnitsLabel {
			get;
			private set;
		}

		/// <summary>
		/// When true, a change to this property makes the later properties of the step invalid. For
		/// example, a change of site affects the channel choices that follow.
		/// </summary>
		public bool InvalidateFollowingProperties { get; set; }

		/// <summary>
		/// This is 0 unless a length constructor is used; in practice it sets the text limit of
		/// String properties.
		/// </summary>
		public int Length { get; private set; }

		private FlowchartObjectPropertyAttribute (TargetSystems remoteControls, int index, string description, FlowchartObjectPropertyType propertyType, decimal minValue, decimal maxValue, string unitsLabel)
		{
			RemoteControls = remoteControls;
			Index = index;
			Description = description;
			PropertyType = propertyType;
			MinValue = minValue;
			MaxValue = maxValue;
			UnitsLabel = unitsLabel;
		}

		public FlowchartObjectPropertyAttribute (TargetSystems remoteControls, int index, string description, FlowchartObjectPropertyType propertyType, int minValue, int maxValue, string unitsLabel) :
			this (remoteControls, index, description, propertyType, (decimal)minValue, (decimal)maxValue, unitsLabel) { }

		/// <summary>
		/// A double outside the decimal range throws OverflowException during the cast, and the
		/// attribute fails to load.
		/// </summary>
		public FlowchartObjectPropertyAttribute (TargetSystems remoteControls, int index, string description, FlowchartObjectPropertyType propertyType, double minValue, double maxValue, string unitsLabel) :
			this (remoteControls, index, description, propertyType, (decimal)minValue, (decimal)maxValue, unitsLabel) { }

		public FlowchartObjectPropertyAttribute (int index, string description, FlowchartObjectPropertyType propertyType, int minValue, int maxValue, string unitsLabel) :
			this (TargetSystems.All, index, description, propertyType, minValue, maxValue, unitsLabel) { }

		public FlowchartObjectPropertyAttribute (int index, string description, FlowchartObjectPropertyType propertyType, double minValue, double maxValue, string unitsLabel) :
			this (TargetSystems.All, index, description, propertyType, minValue, maxValue, unitsLabel) { }

		/// <summary>
		/// Using 0 for both MinValue and MaxValue, with null units, marks a property that has no
		/// numeric range.
		/// </summary>
		public FlowchartObjectPropertyAttribute (TargetSystems remoteControls, int index, string description, FlowchartObjectPropertyType propertyType) :
			this (remoteControls, index, description, propertyType, 0, 0, null) { }

		public FlowchartObjectPropertyAttribute (int index, string description, FlowchartObjectPropertyType propertyType) :
			this (TargetSystems.All, index, description, propertyType) { }

		public FlowchartObjectPropertyAttribute (TargetSystems remoteControls, int index, string description, FlowchartObjectPropertyType propertyType, int length) :
			this (remoteControls, index, description, propertyType)
		{
			Length = length;
		}

		public FlowchartObjectPropertyAttribute (int index, string description, FlowchartObjectPropertyType propertyType, int length) :
			this (TargetSystems.All, index, description, propertyType, length) { }
	}
}
