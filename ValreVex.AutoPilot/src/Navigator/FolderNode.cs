using ValreVex.AutoPilot.Framework;
using ValreVex.AutoPilot.Framework.Navigator;
using ValreVex.AutoPilot.Properties;

namespace ValreVex.AutoPilot.Navigator
{
    /// <summary>
    /// A Node representing a file system folder
    /// </summary>
    class FolderNode : NavigatorNodeBase
    {
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="text">The display text for the node</param>
        public FolderNode(string text) : base(text) { }

        #region NavigatorNodeBase Members

        public override void SetIcon()
        {
            LeftImages.Clear();
            LeftImages.Add(Properties.Resources.ClosedFolder);
        }

        #endregion NavigatorNodeBase Members
    }
}
