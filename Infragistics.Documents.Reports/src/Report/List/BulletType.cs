namespace Infragistics.Documents.Reports.Report.List
{
    public enum BulletType
    {
        BlackCircle,
        WhiteCircle,
        BlackSquare,
        WhiteSquare,
        Asterisk,
        Decimal,
        SmallLetters,
        BigLetters,
        SmallRoman,
        BigRoman,
        Custom,
        None
    }
}
