namespace Infragistics.Documents.Reports.WMF
{
    /// <summary>
    /// Kind of a metafile object-table entry; selecting an entry sets the state's font, brush or pen.
    /// </summary>
    enum ObjectType
    {
        None,
        Font,
        Brush,
        Pen
    }
}
