namespace Infragistics.Documents.Reports.Report.IO.PlainText
{
    /// <summary>
    /// Gives the text that stands for a merge code when a report is laid out.
    /// </summary>
    public interface ICallback
    {
        string OnMergeCode(string name);
    }
}
