namespace Infragistics.Documents.Reports.Graphics
{
    public enum MatrixOrder
    {
        Prepend,
        Append
    }
}
