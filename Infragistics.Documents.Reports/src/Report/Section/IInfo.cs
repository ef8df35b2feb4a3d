using System;

namespace Infragistics.Documents.Reports.Report.Section
{
    public interface IInfo
    {
        void AddProperty(string name, string value);
        string Author { get; set; }
        string Category { get; set; }
        string Comments { get; set; }
        string Company { get; set; }
        string Copyright { get; set; }
        DateTime Created { get; set; }
        string Creator { get; set; }
        string Keywords { get; set; }
        string Manager { get; set; }
        DateTime Modified { get; set; }
        string Subject { get; set; }
        string Title { get; set; }
    }
}
