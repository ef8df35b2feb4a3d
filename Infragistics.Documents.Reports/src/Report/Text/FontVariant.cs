namespace Infragistics.Documents.Reports.Report.Text
{
    public enum FontVariant
    {
        Subscript,
        Superscript,
        AllCaps,
        SmallCaps,
        Normal
    }
}
