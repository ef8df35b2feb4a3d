namespace Infragistics.Documents.Reports.XPS
{
    /// <summary>
    /// Represents an XPS drawing action.
    /// </summary>
    internal abstract class Action
    {
        #region Properties
        
        /// <summary>
        /// Gets the <see cref="ActionType"/> of the action.
        /// </summary>
        public abstract ActionType Type { get; }
        
        #endregion
    }
}
