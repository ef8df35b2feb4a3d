namespace Infragistics.Documents.Reports.PDF
{
	/// <summary>
	/// A collection of <see cref="IObject"/>.
	/// </summary>
    internal class ObjectCollection : System.Collections.Generic.List<IObject>
	{
		/// <summary>
		/// Initializes the @<see cref="ObjectCollection"/>.
		/// </summary>
		public ObjectCollection()
		{
		}
	}
}
