namespace Infragistics.Documents.Reports.XPS
{
    public enum ActionType
    {
        Goto,
        URI
    }
}
