namespace Infragistics.Win.UltraWinMaskedEdit
{
    /// <summary>
    /// Reserved for future use
    /// </summary>
    public enum EditAsType
    {
        ///<summary>
		/// Reserved for future use
		///</summary>
        AutoSense = 0,
 
        ///<summary>
		/// Reserved for future use
		///</summary>
        UseSpecifiedMask = 1,
        
        ///<summary>
		/// Reserved for future use
		///</summary>
        Currency = 2,
        
        ///<summary>
		/// Reserved for future use
		///</summary>
        Date = 3,
        
        ///<summary>
		/// Reserved for future use
		///</summary>
        DateTime = 4,
        
        ///<summary>
		/// Reserved for future use
		///</summary>
        Integer = 5,
        
        ///<summary>
		/// Reserved for future use
		///</summary>
        String = 6,
        
        ///<summary>
		/// Reserved for future use
		///</summary>
        Double = 7,

        ///<summary>
		/// Reserved for future use
		///</summary>
        Time = 8,

        ///<summary>
		/// Reserved for future use
		///</summary>
        Long = 11,
    }
}
