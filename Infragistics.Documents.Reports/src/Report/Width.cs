namespace Infragistics.Documents.Reports.Report
{
	/// <summary>
	/// Represents an abstract width specification class.
	/// </summary>
	public abstract class Width
	{
		internal abstract WidthType Type { get; }
	}
}
