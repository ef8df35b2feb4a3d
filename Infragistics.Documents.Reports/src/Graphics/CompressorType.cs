namespace Infragistics.Documents.Reports.Graphics
{
    public enum CompressorType
    {
        JPEG,
        Flate
    }
}
