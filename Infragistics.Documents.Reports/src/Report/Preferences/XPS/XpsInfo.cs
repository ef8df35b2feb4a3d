/*
 * Stores the XPS info settings, currently just the creator type, which starts as Author and can be
 * changed freely.
 */
using Infragistics.Documents.Reports.Report.Preferences.XPS;

namespace Infragistics.Documents.Reports.Report.Preferences.XPS
{
	#region XpsInfo

	internal class XpsInfo : IXpsInfo
    {
        #region Variables

        private CreatorType _creatorType;

		#endregion // Variables

        #region Constructor

        public XpsInfo()
        {
            _creatorType = CreatorType.Author;
        }

        #endregion // Constructor

        #region Properties

        public CreatorType CreatorType
        {
            get { return _creatorType; }
            set { _creatorType = value; }
        }

		#endregion // Properties
    }

	#endregion // XpsInfo
}
