namespace Infragistics.Documents.Reports.Report.Index
{
    public enum AlphabetAlignment
    {
        Left,
        Center,
        Right
    }
}
