using System.Collections.Generic;

namespace Infragistics.Documents.Reports.Report.Projection
{
    public interface IProjectionPageCollection : IEnumerable<IProjectionPage>
    {
        int Count { get; }
        IProjectionPage this[int index] { get; }
    }
}
