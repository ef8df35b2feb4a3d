using Infragistics.Documents.Reports.PDF.Atoms;
using String = System.String;
using System;

namespace Infragistics.Documents.Reports.PDF
{
    public interface IPdfInfo
    {
        void AddProperty(String name, String value);
        String Author { get; set; }
        DateTime Created { get; set; }
        String Creator { get; set; }
        String Keywords { get; set; }
        DateTime Modified { get; set; }
        String Subject { get; set; }
        String Title { get; set; }
    }
}
