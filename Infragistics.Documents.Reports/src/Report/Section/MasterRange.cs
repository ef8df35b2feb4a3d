namespace Infragistics.Documents.Reports.Report.Section
{
    /// <summary>
    /// Which pages of a section a decoration is drawn on, before its own ranges narrow them.
    /// </summary>
    public enum MasterRange
    {
        All,
        Odd,
        Even
    }
}
