namespace System.Drawing 
{
    /// <summary>
    /// Placeholder for the framework's BitMapSuffixInSameAssemblyAttribute introduced in .Net 4.5. 
    /// </summary>
    [AttributeUsage(AttributeTargets.Assembly)]
    internal class BitmapSuffixInSameAssemblyAttribute : Attribute
    {
        #region Constructor
        
        /// <summary>
        /// Create instance of BitmapSuffixInSameAssemblyAttribute
        /// </summary>
        public BitmapSuffixInSameAssemblyAttribute()
        {
        }
        #endregion Constructor
    }  
}
