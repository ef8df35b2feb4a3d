namespace Infragistics.Documents.Reports.Graphics
{
    public enum PaintMode
    {
        Stroke,
        Fill,
        FillStroke,
        Clip,
        Draw = Stroke,
        Both = FillStroke,
        DrawAndFill = FillStroke
    }
}
