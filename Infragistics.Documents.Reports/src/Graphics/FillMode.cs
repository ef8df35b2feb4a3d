namespace Infragistics.Documents.Reports.Graphics
{
    public enum FillMode
    {
        Alternate,
        Winding
    }
}
