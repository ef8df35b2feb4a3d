namespace Infragistics.Win.UltraWinMaskedEdit
{
    /// <summary>
    /// Identifies the events
    /// </summary>
    public enum EventIds
    {
        ///<summary>
        /// Identifies the MaskChanged event
        ///</summary>
        MaskChanged,

        ///<summary>
        /// Identifies the DataTypeChanged event
        ///</summary>		
        DataTypeChanged,

        ///<summary>
        /// Identifies the TextChanged event
        ///</summary>
        TextChanged,

        ///<summary>
        /// Identifies the InvalidChar event
        ///</summary>
        InvalidChar,

        ///<summary>
        /// Identifies the InvalidOperation event
        ///</summary>
        InvalidOperation,

        ///<summary>
        /// Identifies the MaskValidationError event
        ///</summary>
        MaskValidationError,

        ///<summary>
        /// Identifies the ValueChanged event
        ///</summary>
        ValueChanged,

		/// <summary>
		/// Last event id value
		/// </summary>
		[System.ComponentModel.EditorBrowsable( System.ComponentModel.EditorBrowsableState.Never )]
		LastEventId = ValueChanged,
	}
}
