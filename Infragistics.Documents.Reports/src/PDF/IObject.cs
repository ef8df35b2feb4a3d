using System;

namespace Infragistics.Documents.Reports.PDF
{
    internal interface IObject
    {
        void AddNotify();
        PdfDocument Document { get; set; }
        int Id { get; set; }
        void Write(Writer writer);
    }
}
