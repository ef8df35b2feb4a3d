using Infragistics.Documents.Reports.Report.Text.Atoms;
using Infragistics.Documents.Reports.Report.Text;
using Infragistics.Documents.Reports.Utils;
using System.Collections.Generic;
using System;

namespace Infragistics.Documents.Reports.Report.Bookmarks
{
    public interface IBookmarks
    {
        IBookmarkLevel AddLevel();
        IBookmarkLevel AddLevel(bool opened);
    }
}
