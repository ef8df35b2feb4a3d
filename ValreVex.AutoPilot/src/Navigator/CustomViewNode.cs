/*
 * Navigator node whose data is the path of a custom view file. It shows that view either in the
 * main panel or in a new window, depending on the user settings. Delete removes both the file on
 * disk and the navigator entry after the user confirms. The node reports that it cannot carry a
 * custom view of its own.
 */
using System.IO;
using System.Windows.Forms;

using ValreVex.AutoPilot.Framework.Navigator;
using ValreVex.AutoPilot.Properties;

namespace ValreVex.AutoPilot.Navigator
{
    /// <summary>
    /// A Navigator Node that holds the path to a Custom View
    /// File and can display that CustomView.
    /// </summary>
    class CustomViewNode : FileNodeBase, IDisplayableNode, INodeSupportsContextMenu
    {
        public string ContextMenuKey { get { return "NavViewPopup"; } }

        #region Constructors

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="path">The file name</param>
        public CustomViewNode(string path) : base(path) { }

        #endregion constructors

        #region NavigatorNodeBase Members

        /// <summary>
        /// The list is cleared first so that repeated calls replace the fixed icon instead of
        /// stacking copies.
        /// </summary>
        public override void SetIcon()
        {
            LeftImages.Clear();
            LeftImages.Add(Properties.Resources.CustomView.ToBitmap());
        }

        #endregion NavigatorNodeBase Members

        #region IDeletableNode Members

        public override void Delete(MainForm form)
        {
            // Nothing happens unless the user answers Yes. The file is deleted first, then the
            // navigator entry with the same path is removed through the form.
            if (MessageBox.Show(form, "Are you sure you want to delete this Custom View?  This will also delete the Custom View from the Navigator.", "Delete Custom View",
                MessageBoxButtons.YesNo) == DialogResult.Yes)
            {
                File.Delete(NodeData);
                form.DeleteFileNode(NodeData);
            }
        }

        #endregion IDeletableNode Members

        #region ISupportCustomView Members

        /// <summary>
        /// This node is itself a view, so it carries no attached view: the path is null,
        /// SetCustomViewFile ignores its input, and SupportsCustomView is false.
        /// </summary>
        public string CustomViewFile { get { return null; } }

        public void SetCustomViewFile(string fileName) { }

        public bool SupportsCustomView { get { return false; } }

        #endregion ISupportCustomView Members

        #region IDisplayableNode Members

        public bool DisplayOnSingleClick { get { return Settings.Default.DisplayViewOnSingleClick; } }

        /// <summary>
        /// forceDefault is ignored because a file node has no default display.
        /// </summary>
        public void DisplayNode(MainForm mainForm, bool forceDefault)
        {
            // File Node -- doesn't support a default.
            DisplayNode(mainForm);
        }

        public void DisplayInNewWindow(MainForm mainForm, bool forceDefault)
        {
            // File Node -- doesn't support a default.
            DisplayInNewWindow(mainForm);
        }

        /// <summary>
        /// The DisplayViewInNewWindow setting chooses between a separate window and the main fill
        /// panel.
        /// </summary>
        public void DisplayNode(MainForm mainForm)
        {
            if (Settings.Default.DisplayViewInNewWindow)
            {
                mainForm.DisplayViewNewWindow(NodeData);
            }
            else
            {
                mainForm.DisplayView(NodeData, mainForm.MainForm_Fill_Panel);
            }
        }

        /// <summary>
        /// Always opens a separate window, whatever the DisplayViewInNewWindow setting says.
        /// </summary>
        public void DisplayInNewWindow(MainForm mainForm)
        {
            mainForm.DisplayViewNewWindow(NodeData);
        }

        #endregion IDisplayableNode Members
    }
}
