/*
 * Bundles XPS preferences; Info always returns the same XpsInfo instance created in the
 * constructor.
 */
namespace Infragistics.Documents.Reports.Report.Preferences.XPS
{
	#region XpsPreferences

	internal class XpsPreferences : IXpsPreferences
    {
        #region Variables

        private IXpsInfo _info;

		#endregion // Variables

        #region Constructor

        public XpsPreferences()
        {
            _info = new XpsInfo();
        }

        #endregion // Constructor

        #region Properties

        public IXpsInfo Info
        {
            get { return _info; }
        }

		#endregion // Properties
    }

	#endregion // XpsPreferences
}
