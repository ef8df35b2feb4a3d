namespace Infragistics.Documents.Reports.Graphics
{
    public enum CommandType
    {
        MoveTo,
        LineTo,
        CurveTo,
        ClosePath
    }
}
