namespace Infragistics.Documents.Reports.Report.Text.Atoms
{
    public enum AtomType
    {
        Char,
        Target,
        Image,
        MergeCode,
        DateTime,
        PageNumber,
        Leader
    }
}
