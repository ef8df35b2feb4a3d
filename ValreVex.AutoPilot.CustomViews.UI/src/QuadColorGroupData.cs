using System.Windows.Forms;
using ValreVex.AutoPilot.Logging;
using ValreVex.AutoPilot.CustomViews;
using ValreVex.Core.UI.Design;

namespace ValreVex.AutoPilot.CustomViews.UI
{
    /// <summary>
    /// A simple group of colors.
    /// </summary>
    public class QuadColorGroupData : QuadColorData
    {
        /// <summary>
        /// Channel Adaptor Node to show.
        /// </summary>
        public virtual FlexNodeAdaptor ChannelAdaptor { get; set; }

        /// <summary>
        /// sets the caption
        /// </summary>
        public virtual string Caption { get; set; }

        /// <summary>
        /// Creates a new QuadColorGroupData using the parameters of the QuadColorGroup.
        /// </summary>
        public QuadColorGroupData()
        {
        }
    }
}
