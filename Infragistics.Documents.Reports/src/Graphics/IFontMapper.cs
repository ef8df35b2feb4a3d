namespace Infragistics.Documents.Reports.Graphics
{
    /// <summary>
    /// Gives the face name to use in place of a font name a metafile asks for.
    /// </summary>
    public interface IFontMapper
    {
        string MapFont(string fontName);
    }
}
