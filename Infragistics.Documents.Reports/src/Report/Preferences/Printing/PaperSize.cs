namespace Infragistics.Documents.Reports.Report.Preferences.Printing
{
    public enum PaperSize
    {
        Default,
        Auto,
        Letter,
        Legal,
        Tabloid,
        Ledger,
        Statement,
        Executive,
        A3,
        A4,
        A5,
        Folio,
        Quarto
    }
}
