namespace Infragistics.Documents.Reports.Graphics
{
    [System.Flags]
    public enum FontStyle
    {
        Regular = 0,
        Bold = 1,
        Italic = 2,
        Underline = 4,
        Strikeout = 8,
        DoubleUnderline = 16,
        DoubleStrikeout = 32
    }
}
