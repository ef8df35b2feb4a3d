namespace ValreVex.AutoPilot.Jet {

	using System;
	
	/// <summary>
	/// Represents a memory variable in Autopilot.
	/// </summary>
	public class MemoryVariable : ICloneable {

		#region Public Properties

		/// <summary>
		/// The number for this memory variable.  This property cannot be modified.
		/// </summary>
		public int Number { get; private set; }

		/// <summary>
		/// The name of this memory variable.
		/// </summary>
		public string Name { get; set; }

		/// <summary>
		/// The value of this memory variable.
		/// </summary>
		public int Value { get; set; }

		#endregion Public Properties

		#region Constructor

		/// <summary>
		/// Initializes a new instance of the <see cref="MemoryVariable"/> class.
		/// </summary>
		/// <param name="number">The number of this memory variable.</param>
		public MemoryVariable(int number) {

			// The number is the key in MemoryVariableCollection, so it is fixed once the variable
			// is created.
			Number = number;
			Name = "";
			Value = 0;

		}

		#endregion Constructor

		#region Public Methods

		/// <summary>
		/// Increments this memory variable.
		/// </summary>
		public void Increment() {
			// There is no overflow check; incrementing int.MaxValue wraps round to int.MinValue in
			// the default unchecked context.
			++Value ;
		}

		/// <summary>
		/// Decrements this memory variable.
		/// </summary>
		public void Decrement() {
			--Value;
		}

		/// <summary>
		/// Returns a copy of this <see cref="MemoryVariable"/>.
		/// </summary>
		public object Clone() {

			// Name is a string and Value is an int, so this copy shares no mutable state with the
			// original.
			var clone = new MemoryVariable(Number);
			clone.Name = Name;
			clone.Value = Value;

			return clone;

		}

		#endregion Public Methods

	}

}
