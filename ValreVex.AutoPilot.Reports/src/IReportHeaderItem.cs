/*
 * Says whether a header element is shown, where it goes, and how it is aligned.
 */
namespace ValreVex.AutoPilot.Reports
{
	public interface IReportHeaderItem
	{
		bool Enabled { get; set; }
		ReportHeaderItemLocation Location { get; set; }
		ReportHeaderItemAlignment Alignment { get; set; }
	}
}
