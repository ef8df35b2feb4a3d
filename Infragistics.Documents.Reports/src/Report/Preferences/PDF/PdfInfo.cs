namespace Infragistics.Documents.Reports.Report.Preferences.PDF
{
    /// <summary>
    /// What the PDF document information takes from the report's: which name is its author and
    /// whether the creator is named.
    /// </summary>
    internal class PdfInfo : IPdfInfo
    {
        private AuthorType _authorType = AuthorType.Author;
        private bool _showCreator = true;

        public AuthorType AuthorType
        {
            get { return _authorType; }
            set { _authorType = value; }
        }

        public bool ShowCreator
        {
            get { return _showCreator; }
            set { _showCreator = value; }
        }
    }
}
