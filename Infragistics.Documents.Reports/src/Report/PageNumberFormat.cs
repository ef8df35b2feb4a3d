namespace Infragistics.Documents.Reports.Report
{
    public enum PageNumberFormat
    {
        Normal,
        Decimal,
        SmallLetters,
        BigLetters,
        SmallRoman,
        BigRoman
    }
}
