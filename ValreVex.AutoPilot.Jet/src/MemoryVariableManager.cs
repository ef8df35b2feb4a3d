namespace ValreVex.AutoPilot.Jet {

	using System;
	using System.Collections.Generic;
	using System.Collections.ObjectModel;

	/// <summary>
	/// A collection of <see cref="MemoryVariable"/> instances.
	/// </summary>
	internal class MemoryVariableCollection : KeyedCollection<int, MemoryVariable> {

		/// <summary>
		/// Variables are keyed by Number, so two variables with the same number cannot coexist.
		/// </summary>
		protected override int GetKeyForItem(MemoryVariable item) {

			if (item == null) {
				throw new ArgumentNullException("item");
			}

			return item.Number;

		}

	}

	/// <summary>
	/// Provides service for <see cref="MemoryVariable"/> classes.
	/// </summary>
	public static class MemoryVariableManager {

		#region Private Fields

        /// <summary>
        /// Holds all of the memory variables.
        /// </summary>
		private static MemoryVariableCollection s_variables = new MemoryVariableCollection();
		
		/// <summary>
		/// Lock object for multi-threading.
		/// </summary>
		private static object s_lock = new object();

		#endregion Private Fields

		#region Private Methods

		/// <summary>
		/// Returns the <see cref="MemoryVariable"/> object for the specified number.
		/// </summary>
		private static MemoryVariable GetVariable(int number) {

			// Any number read or written is created on first use with an empty name and a value of
			// 0, so reading an unknown number adds it to the collection.
			lock (s_lock) {
				if (!s_variables.Contains(number)) {
					s_variables.Add(new MemoryVariable(number));
				}

				// The returned object is the shared instance; callers modify it after the lock is
				// released.
				return s_variables[number];
			}
		}

		#endregion Private Methods

		#region Public Methods

		/// <summary>
		/// Increments the memory variable for the specified number.
		/// </summary>
		/// <param name="number">The number of the memory variable to increment.</param>
		public static void Increment(int number) {
			var mv = GetVariable(number);
			// The change happens outside the lock, so concurrent increments of the same number can
			// lose updates.
			mv.Increment();
			// The event is raised for every call, even when the value does not change.
			OnMemoryVariableChanged(mv);
		}

		/// <summary>
		/// Decrements the memory variable number for the specified number.
		/// </summary>
		/// <param name="number">The number of the memory variable to decrement.</param>
		public static void Decrement(int number) {
			var mv = GetVariable(number);
			mv.Decrement();
			OnMemoryVariableChanged(mv);
		}

		/// <summary>
		/// Sets the specified memory variable to the specified value.
		/// </summary>
		/// <param name="number">The number of the memory variable.</param>
		/// <param name="value">The value to set the specified memory variable to.</param>
		public static void SetValue(int number, int value) {
			var mv = GetVariable(number);
			mv.Value = value;
			OnMemoryVariableChanged(mv);
		}

		/// <summary>
		/// Gets the value of the specified memory variable.
		/// </summary>
		/// <param name="number">The number of the memory variable.</param>
		/// <returns>The value of the specified memory variable.</returns>
		public static int GetValue(int number) {
			// Reading an unknown number returns 0 and leaves a new variable behind.
			return GetVariable(number).Value;
		}

		/// <summary>
		/// Gets the name of the specified memory variable.
		/// </summary>
		/// <param name="number">The number of the memory variable.</param>
		/// <returns>The name of the specified memory variable.</returns>
		public static string GetName(int number) {
			return GetVariable(number).Name;
		}

		/// <summary>
		/// Sets the specified memory variable to the specified value.
		/// </summary>
		/// <param name="number">The number of the memory variable.</param>
		/// <param name="name">The value to set the specified memory variable to.</param>
		public static void SetName(int number, string name) {
			// Renaming raises no change event, unlike the value setters.
			GetVariable(number).Name = name;
		}

		/// <summary>
		/// Returns a list of all memory variables and their values.
		/// </summary>
		public static IEnumerable<MemoryVariable> GetAll() {

			var result = new List<MemoryVariable>();

			lock (s_lock) {
				foreach (MemoryVariable mv in s_variables) {
					// Clones are returned so callers cannot change the shared variables or be
					// affected by later changes.
					result.Add(mv.Clone() as MemoryVariable);
				}
			}

			return result;

		}

		#endregion Public Methods

		#region Events

		/// <summary>
		/// Event that's fired when a memory variable changes.
		/// </summary>
		public static event EventHandler<MemoryVariableChangedEventArgs> MemoryVariableChanged;
		/// <summary>
		/// The event is read twice, so a handler removed between the check and the call could leave
		/// it null.
		/// </summary>
		private static void OnMemoryVariableChanged(MemoryVariable memoryVariable) {
			if (MemoryVariableChanged != null) {
				// The sender is always null because the manager is static.
				MemoryVariableChanged(null, new MemoryVariableChangedEventArgs(memoryVariable));
			}
		}

		#endregion Events

	}

	public class MemoryVariableChangedEventArgs : EventArgs {

		#region Public Properties

		public MemoryVariable MemoryVariable { get; private set; }

		#endregion Public Properties

		#region Constructor

		public MemoryVariableChangedEventArgs(MemoryVariable memoryVariable) {
			// The arguments hold a snapshot, so handlers see the value as it was when the event
			// was raised.
			MemoryVariable = memoryVariable.Clone() as MemoryVariable;
		}

		#endregion Constructor

	}

}
