using Infragistics.Documents.Reports.Graphics;
using Infragistics.Documents.Reports.Report.Projection.QuickText;
using Infragistics.Documents.Reports.Report.Projection;
using Infragistics.Documents.Reports.Report.QuickText;
using Infragistics.Documents.Reports.Utils;

namespace Infragistics.Documents.Reports.Report.QuickList
{
    public interface IQuickListItem
    {
        bool KeepSolid { get; set; }
        bool KeepWithNext { get; set; }
    }
}
