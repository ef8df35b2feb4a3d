namespace Infragistics.Documents.Reports.Graphics
{
    public enum BrushType
    {
        RadialGradient,
        SolidColor,
        Hatch,
        RadialGradientDirect,
        Texture,
        LinearGradientDirect,
        TextureDirect,
        LinearGradient
    }
}
