/*
 * Holds a link reference string that cannot become null: both the constructor and the setter throw
 * ArgumentNullException on null, while an empty string is accepted.
 */
using System;

namespace Infragistics.Documents.Reports.Report.Text
{
    public class Hyperlink
    {
        private string _reference;

        public Hyperlink(string reference)
        {
            if (reference == null)
                throw new ArgumentNullException("reference");

            _reference = reference;
        }

        public string Reference
        {
            get { return _reference; }
            set 
            {
                if (value == null)
                    throw new ArgumentNullException();
                _reference = value;
            }
        }
    }
}
