namespace Infragistics.Documents.Reports.Graphics
{
    public enum ConverterType
    {
        BW,
        Grey,
        RGB
    }
}
