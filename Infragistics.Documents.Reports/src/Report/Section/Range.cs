namespace Infragistics.Documents.Reports.Report.Section
{
    /// <summary>
    /// A range of page numbers of a section on which a decoration shows; End -1 means the last page.
    /// </summary>
    internal class Range : IRange
    {
        private int _start = 1;
        private int _end = -1;

        public int Start
        {
            get { return _start; }
            set { _start = value; }
        }

        public int End
        {
            get { return _end; }
            set { _end = value; }
        }
    }
}
