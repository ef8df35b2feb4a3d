using System;

namespace Infragistics.Documents.Reports.XPS
{
    public interface IXpsInfo
    {
        void AddProperty(string name, string value);
        string Category { get; set; }
        DateTime Created { get; set; }
        string Creator { get; set; }
        string Keywords { get; set; }
        DateTime Modified { get; set; }
        string Subject { get; set; }
        string Title { get; set; }
    }
}
