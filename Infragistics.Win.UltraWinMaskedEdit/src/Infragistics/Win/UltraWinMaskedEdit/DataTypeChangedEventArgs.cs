using System;

namespace Infragistics.Win.UltraWinMaskedEdit
{
	/// <summary>
	/// EventArgs class used in the <seealso cref="UltraMaskedEdit.AutoSensedDataTypeChanged"/> event.
	/// </summary>
	public class DataTypeChangedEventArgs : EventArgs
	{
		private EditAsType autoSensedType;

		private string inputMask;

        /// <summary>
        /// Null when no value was ever assigned.
        /// </summary>
        private Type objectType;

        /// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="objectType">The type of the object assigned to the value.</param>
		/// <param name="autoSensedType">The new, auto sensed EditAs type.</param>
		/// <param name="inputMask">The new, auto generated input mask string.</param>
        internal DataTypeChangedEventArgs( Type objectType, EditAsType autoSensedType, string inputMask )
		{
			this.autoSensedType = autoSensedType;
            this.objectType = objectType;

			this.inputMask = inputMask;
		}

		/// <summary>
		/// Gets AutoSensedEditAsType property.  Type of auto sensed EditAs type.
		/// </summary>
		public EditAsType AutoSensedEditAsType
		{ 
			get
			{
				return autoSensedType;
			
			}
		}

        /// <summary>
        /// Returns the object type whose value was assigned to the Value property of the editor. Could be null if nothing was ever assigned.
        /// </summary>
        /// <remarks>
        /// <para class="body"><b>AutoSenseObjectType</b> property allows you to find out what type of object the value you assigned to the <see cref="UltraMaskedEdit.Value"/> has.</para>
        /// </remarks>
        public Type AutoSenseObjectType
        {
            get
            {
                return this.objectType;
            }
        }

		/// <summary>
		/// Accessor for InputMask which contains the new InputMask string.
		/// </summary>
		public string InputMask
		{ 
			get
			{
				return inputMask;
			
			}
			// Handlers may replace the generated mask. The new text is what the control then reads
			// back from these args.
			set
			{
				inputMask = value;
			}
		}
	}
}
