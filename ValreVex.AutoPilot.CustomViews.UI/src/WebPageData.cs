using System.Drawing.Design;
using System.Windows.Forms;
using ValreVex.Core.UI.Design;

namespace ValreVex.AutoPilot.CustomViews.UI
{
    /// <summary>
    /// Saved settings for an embedded web page.
    /// </summary>
    public class WebPageData : CustomViewComponentBaseData
    {
        #region Properties

        /// <summary>
        ///     Gets/sets a value indicating whether or not the web page will allow navigation from the page.
        /// </summary>
        public bool AllowNavigation
        {
            get;

            set;
        }

        /// <summary>
        /// Gets/sets the URL for the web page.
        /// </summary>
        public string Url
        {
            get;
            set;
        }

        /// <summary>
        ///     Gets/sets a value indicating whether or not refreshing of the browser should be enabled.
        /// </summary>
        public bool EnableRefresh
        {
            get;

            set;
        }

        /// <summary>
        ///     Gets/sets the refresh rate (in seconds).
        /// </summary>
        public int RefreshRate
        {
            // Seconds between reloads; used only when EnableRefresh is true.
            get;
            set;
        }

        #endregion
    }
}
