/*
 * Records four yes/no PDF permissions (add, copy, modify and print), each allowed by default, and
 * reports through Restricted whether any one of them has been turned off.
 */
namespace Infragistics.Documents.Reports.Report.Preferences.PDF
{
    internal class Permissions : IPermissions
    {
        private bool _add;
        private bool _copy;
        private bool _modify;
        private bool _print;

        /// <summary>
        /// All four flags start true, so a fresh instance is unrestricted and Restricted returns
        /// false until a setter clears at least one flag.
        /// </summary>
        public Permissions()
        {
            this._add = true;
            this._copy = true;
            this._modify = true;
            this._print = true;
            return;
        }

        public bool Add
        {
            set
            {
                this._add = value;
                return;
            }
            get
            {
                return this._add;
            }
        }

        public bool Copy
        {
            set
            {
                this._copy = value;
                return;
            }
            get
            {
                return this._copy;
            }
        }

        public bool Modify
        {
            set
            {
                this._modify = value;
                return;
            }
            get
            {
                return this._modify;
            }
        }

        public bool Print
        {
            set
            {
                this._print = value;
                return;
            }
            get
            {
                return this._print;
            }
        }

        /// <summary>
        /// Checks add, copy, modify, then print, and returns true at the first flag found false;
        /// only when all four are true does it return false. For example, clearing only Print makes
        /// it return true.
        /// </summary>
        public bool Restricted()
        {
            if (!(this._add))
            {
                return true;
            }
            if (!(this._copy))
            {
                return true;
            }
            if (!(this._modify))
            {
                return true;
            }
            if (!(this._print))
            {
                return true;
            }
            return false;
        }
    }
}
