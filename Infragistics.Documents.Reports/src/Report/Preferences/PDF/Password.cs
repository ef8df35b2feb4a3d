/*
 * Holds an owner password and a user password as two independent strings behind IPassword; both
 * start null and are stored exactly as set, with no checks or changes.
 */
namespace Infragistics.Documents.Reports.Report.Preferences.PDF
{
    internal class Password : IPassword
    {
        private string _owner;
        private string _user;

        public string Owner
        {
            set
            {
                this._owner = value;
                return;
            }
            get
            {
                return this._owner;
            }
        }

        public string User
        {
            set
            {
                this._user = value;
                return;
            }
            get
            {
                return this._user;
            }
        }
    }
}
