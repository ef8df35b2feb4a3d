using System.Collections.Generic;
using System;

namespace Infragistics.Documents.Reports.XPS
{
    public interface IBookmark
    {
        IBookmark AddBookmark(int pageIndex, float x, float y, string title);
    }
}
