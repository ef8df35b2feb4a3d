namespace Infragistics.Documents.Reports.Report
{
	/// <summary>
	/// Represents an abstract height specification class.
	/// </summary>
	public abstract class Height
	{
		internal abstract HeightType Type { get; }
	}
}
