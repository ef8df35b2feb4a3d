namespace ValreVex.AutoPilot.Jet {

	using ValreVex.AutoPilot.Jet.ObjectSettings;
	using ValreVex.Core;
	using System;

	/// <summary>
	/// Marks a class so <see cref="ConstructorDictionary"/> knows what kind of <see cref="IFlowchartObject"/> to create.
	/// </summary>
	[AttributeUsage(AttributeTargets.Class, AllowMultiple = false, Inherited = false)]
	public sealed class FlowchartObjectTypeAttribute : Attribute, IDefinesConstructorDictionaryKey<FlowchartObjectType> {

		/// <summary>
		/// Specifies the object type this class supports.
		/// </summary>
		public FlowchartObjectType DictionaryKey { get; private set; }

		/// <summary>
		/// Creates a new instance of the <see cref="FlowchartObjectTypeAttribute"/> class.
		/// </summary>
		public FlowchartObjectTypeAttribute(FlowchartObjectType objectType) {
			DictionaryKey = objectType;
		}

	}

}
