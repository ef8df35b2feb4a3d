using System;
using System.Collections.Generic;

namespace Infragistics.Documents.Reports.Report.Section
{
    /// <summary>
    /// The document information of a report: titles, people, dates and any further named
    /// properties, handed to the PDF or XPS document when it is published.
    /// </summary>
    internal class Info : IInfo
    {
        private string _author = string.Empty;
        private string _category = string.Empty;
        private string _comments = string.Empty;
        private string _company = string.Empty;
        private string _copyright = string.Empty;
        private string _creator = string.Empty;
        private string _keywords = string.Empty;
        private string _manager = string.Empty;
        private string _subject = string.Empty;
        private string _title = string.Empty;
        private DateTime _created;
        private DateTime _modified;
        private Dictionary<string, string> _properties = new Dictionary<string, string>();

        public Info()
        {
            _created = DateTime.Now;
            _modified = _created;
        }

        public string Author { get { return _author; } set { _author = value; } }

        public string Category { get { return _category; } set { _category = value; } }

        public string Comments { get { return _comments; } set { _comments = value; } }

        public string Company { get { return _company; } set { _company = value; } }

        public string Copyright { get { return _copyright; } set { _copyright = value; } }

        public string Creator { get { return _creator; } set { _creator = value; } }

        public string Keywords { get { return _keywords; } set { _keywords = value; } }

        public string Manager { get { return _manager; } set { _manager = value; } }

        public string Subject { get { return _subject; } set { _subject = value; } }

        public string Title { get { return _title; } set { _title = value; } }

        public DateTime Created { get { return _created; } set { _created = value; } }

        public DateTime Modified { get { return _modified; } set { _modified = value; } }

        public Dictionary<string, string> Properties
        {
            get { return _properties; }
        }

        /// <summary>
        /// Adds a named property; a name given again replaces the earlier value.
        /// </summary>
        public void AddProperty(string name, string value)
        {
            if (name == null)
                throw new ArgumentNullException("name");
            _properties[name] = value;
        }
    }
}
