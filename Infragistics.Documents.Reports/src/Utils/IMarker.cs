using System.IO;
using System.Text;
using System;

namespace Infragistics.Documents.Reports.Utils
{
    public interface IMarker
    {
        FileBuffer FileBuffer { get; }
    }
}
