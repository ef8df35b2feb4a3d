#region Using directives

using System.Collections.Generic;

#endregion Using directives


namespace Infragistics.Documents.Reports.Report.QuickText
{
    #region UnitCollection

	/// <summary>
    /// Represents a collection of quick text units.
	/// </summary>
    internal class UnitCollection : List<Unit>
	{
        #region Constructor

        /// <summary>
        /// Initializes a new instance of <see cref="UnitCollection"/>.
        /// </summary>
        public UnitCollection() { }

        #endregion Constructor 
    }
		
	#endregion UnitCollection
}
