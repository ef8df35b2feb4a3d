using System;
using System.Windows.Forms;
using System.Xml;
using System.IO;

using ValreVex.Core;
using ValreVex.AutoPilot.Framework;
using ValreVex.AutoPilot.Framework.Navigator;
using ValreVex.AutoPilot.Properties;
using ValreVex.RemoteControls.ObjectModel;
using ValreVex.RemoteControls.ObjectModel.FlexDock;

namespace ValreVex.AutoPilot.Navigator
{
    /// <summary>
    /// A FlexNode for a CustomView
    /// </summary>
    [FlexTypeName("CustomView")]
    class CustomViewFlexNode : CustomViewNode, IFlexNode, ISupportsSave
    {
        #region constructors

        /// <summary>
        /// Constructor.  Creates a node based on a saved Flex node.
        /// This is used ONLY when loading the AutoPilot saved views
        /// </summary>
        public CustomViewFlexNode(XmlNode parentNode)
            : base("")
        {
            // The text is taken from the stored path, so renaming the file on disk changes the
            // displayed name on the next load.
            NodeData = XmlProcessor.ReadValue(parentNode, "NodeData", "");
            Text = Path.GetFileNameWithoutExtension(NodeData);

            // A missing Guid is replaced by a new one so every loaded node keeps a unique tag.
            Tag = XmlProcessor.ReadValue(parentNode, "Guid", Guid.NewGuid().ToString());

            FlexManager.LoadNodes(this, parentNode);

            SetIcon();
        }

        /// <summary>
        /// Converts a Custom View Node (display node which is just a file path) into
        /// a Custom View Flex Node so that it can be added to the Navigator and get written
        /// to disk and may be edited.
        /// </summary>
        public CustomViewFlexNode(CustomViewNode Node) : base(Node.NodeData)
        {
            Tag = Guid.NewGuid().ToString();
            SetIcon();
        }

        #endregion constructors

        #region NavigatorNodeBase Member

        /// <summary>
        /// Removes only the layout entry; the view file on disk is left alone, unlike the base
        /// class.
        /// </summary>
        public override void Delete(MainForm form)
        {
            form.DeleteFromFlex(this);
        }

        #endregion NavigatorNodeBase Member

        #region SaveOnExitNodeBase Member

        public void Save(XmlWriter xml)
        {
            if (xml == null)
            {
                throw new ArgumentNullException("xml");
            }

            xml.WriteStartElement("Node");
            XmlProcessor.AddAttribute(xml, "Type", FlexTypeNameAttribute.ReadFlexTypeName(this));
            XmlProcessor.AddSetting(xml, "NodeData", NodeData);
            XmlProcessor.AddSetting(xml, "Guid", (string)Tag);

            // Children are saved inside this element so the hierarchy survives reload.
            FlexManager.SaveNodes(this, xml);

            xml.WriteEndElement();
        }

        #endregion SaveOnExitNodeBase Member
    }
}
