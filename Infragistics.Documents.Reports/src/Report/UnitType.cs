namespace Infragistics.Documents.Reports.Report
{
    public enum UnitType
    {
        EOL,
        Space,
        Word,
        Separator,
        Target,
        Frame,
        MixedWord,
        Leader,
        Image
    }
}
