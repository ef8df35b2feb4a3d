/*
 * Folder kept in the Flex XML to group saved nodes. Its NodeData holds an optional custom view
 * path rather than a folder path, so the base gets an empty path and Text is set directly. The
 * node loads and saves the Name, CustomView and Guid settings plus its child nodes. The icon
 * follows the expanded state, and displaying a folder with no view clears the main panel.
 */
using System;
using System.Windows.Forms;
using System.Xml;

using ValreVex.AutoPilot.Dialogs;
using ValreVex.Core;
using ValreVex.RemoteControls;
using ValreVex.AutoPilot.Framework;
using ValreVex.AutoPilot.Framework.Navigator;
using ValreVex.AutoPilot.Properties;
using ValreVex.RemoteControls.ObjectModel;
using ValreVex.RemoteControls.ObjectModel.FlexDock;

namespace ValreVex.AutoPilot.Navigator
{
    /// <summary>
    /// A folder stored in Flex to help organize the saved sites.
    /// </summary>
    [FlexTypeName("Folder")]
    class FlexFolderNode :
        FileNodeBase, IDisplayableNode, IRenamableNode, IDeletableNode, IFlexNode, ISupportsSave, INodeSupportsContextMenu, ISupportsCustomView
    {
        public string ContextMenuKey { get { return "FlexFolderPopup"; } }

        #region Constructors

        /// <summary>
        /// Constructor.  Creates a node based on a saved Flex node.
        /// This is used ONLY when loading the AutoPilot saved sites
        /// </summary>
        public FlexFolderNode(XmlNode parentNode)
            : base("")
        {
            // The base was given an empty path, so Text and NodeData are filled here. A missing
            // name becomes "New Folder".
            Text = XmlProcessor.ReadValue(parentNode, "Name", "New Folder");
            // An empty value means no view is attached. DisplayNode and DisplayOnSingleClick both
            // test for this.
            NodeData = XmlProcessor.ReadValue(parentNode, "CustomView", "");
            Tag = XmlProcessor.ReadValue(parentNode, "Guid", Guid.NewGuid().ToString());

            FlexManager.LoadNodes(this, parentNode);

            SetIcon();
        }

        /// <summary>
        /// Constructor.  Called when asking to add a folder via the UI
        /// </summary>
        public FlexFolderNode(string text, string CustomViewFile)
            : base("")
        {
            // Used when a folder is added from the UI. It gets a new Guid and has no children.
            Text = text;
            NodeData = CustomViewFile;
            Tag = Guid.NewGuid().ToString();
            SetIcon();
        }

        #endregion constructors

        #region NavigatorNodeBase Members

        /// <summary>
        /// Shows an open folder when the node is expanded and a closed one otherwise.
        /// </summary>
        public override void SetIcon()
        {
            LeftImages.Clear();
            if (Expanded)
            {
                LeftImages.Add(Properties.Resources.OpenFolder);
            }
            else
            {
                LeftImages.Add(Properties.Resources.ClosedFolder);
            }
        }

        /// <summary>
        /// Runs again on every expand or collapse so that the icon stays in step with Expanded.
        /// </summary>
        public override void HandleExpandChange()
        {
            SetIcon();
        }

        #endregion NavigatorNodeBase Members

        #region IDisplayableNode Members

        /// <summary>
        /// Single-click display happens only when a view is attached and the site single-click
        /// setting is on.
        /// </summary>
        public bool DisplayOnSingleClick { get { return !string.IsNullOrEmpty(NodeData) && Settings.Default.DisplaySiteOnSingleClick; } }

        #endregion IDisplayableNode Members

        #region ISupportsCustomView Members

        public bool SupportsCustomView { get { return true; } }

        public string CustomViewFile { get { return NodeData; } }

        public void DisplayNode(MainForm mainForm, bool forceDefault)
        {
            // Folder Flex Node:  Deosn't support a default
            DisplayNode(mainForm);
        }

        public void DisplayInNewWindow(MainForm mainForm, bool forceDefault)
        {
            // Folder Flex Node:  Deosn't support a default
            DisplayInNewWindow(mainForm);
        }

        /// <summary>
        /// With no view attached, the main panel is cleared. Otherwise the DisplayViewInNewWindow
        /// setting picks the target.
        /// </summary>
        public void DisplayNode(MainForm mainForm)
        {
            if (string.IsNullOrEmpty(NodeData))
            {
                mainForm.ClearMainPanel();
            }
            else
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
        }

        /// <summary>
        /// Opens a separate window whatever the DisplayViewInNewWindow setting says.
        /// </summary>
        public void DisplayInNewWindow(MainForm mainForm)
        {
            mainForm.DisplayViewNewWindow(NodeData);
        }

        /// <summary>
        /// Changes the node in memory only. The path is persisted when Save next writes the
        /// CustomView setting.
        /// </summary>
        public void SetCustomViewFile(string fileName)
        {
            NodeData = fileName;
        }

        #endregion ISupportsCustomView Members

        #region IRenamableNode Members

        /// <summary>
        /// The text changes only on OK with a name that is non-empty and different from the current
        /// one. FlexManager.Save runs after the dialog whatever the outcome.
        /// </summary>
        public void Rename(MainForm form)
        {
            RenameDialog selector = new RenameDialog(Text);
            selector.ShowDialog(form);

            if (selector.DialogResult == DialogResult.OK)
            {
                if (!string.IsNullOrEmpty(selector.NewName) && selector.NewName != Text)
                {
                    Text = selector.NewName;
                }
            }

            form.FlexManager.Save();
        }

        #endregion IRenamableNode Members

        #region IDeletableNode Members

        public override void Delete(MainForm form)
        {
            form.DeleteFromFlex(this);
        }

        #endregion IDeletableNode Members

        #region SaveOnExitNodeBase Member

        /// <summary>
        /// Writes Name, Guid and CustomView, the same setting names the XmlNode constructor reads,
        /// then nests the child nodes before closing the element.
        /// </summary>
        public void Save(XmlWriter xml)
        {
            if (xml == null)
            {
                throw new ArgumentNullException("xml");
            }

            xml.WriteStartElement("Node");
            XmlProcessor.AddAttribute(xml, "Type", FlexTypeNameAttribute.ReadFlexTypeName(this));
            XmlProcessor.AddSetting(xml, "Name", Text);
            XmlProcessor.AddSetting(xml, "Guid", (string)Tag);
            XmlProcessor.AddSetting(xml, "CustomView", NodeData);

            FlexManager.SaveNodes(this, xml);

            xml.WriteEndElement();
        }

        #endregion SaveOnExitNodeBase Member

        #region Test Cruft

        /// <summary>
        /// Reads and writes NodeData directly, so it always matches CustomViewFile.
        /// </summary>
        public string CustomView
        {
            get
            {
                return NodeData;
            }

            set
            {
                NodeData = value;
            }
        }

        #endregion Test Cruft
    }
}
