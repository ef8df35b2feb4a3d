using Infragistics.Documents.Reports.XPS;
using System.Collections.Generic;
using System;

namespace Infragistics.Documents.Reports.PDF
{
    public interface IBookmark
    {
        IBookmark AddBookmark(int pageIndex, float x, float y, string title, bool opened);
    }
}
