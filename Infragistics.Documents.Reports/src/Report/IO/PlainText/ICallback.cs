using Infragistics.Documents.Reports.Report.Text;

namespace Infragistics.Documents.Reports.Report.IO.PlainText
{
    /// <summary>
    /// Lets the program take part while a report is laid out or loaded: the text of merge codes,
    /// content for named injectors, and each container as it is read.
    /// </summary>
    public interface ICallback
    {
        string OnMergeCode(string name);

        void OnInjector(string name, IText text, Style style, Hyperlink hyperlink);

        void OnContainer(IContainer container);
    }
}
