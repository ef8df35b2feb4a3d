/*
 * Restores a report entry in the flex tree from saved XML and writes it back. NodeData is the
 * report's file path, and the node shows its file name. Removing the entry drops only the flex
 * entry, not the file.
 */
using System;
using System.IO;
using System.Xml;

using ValreVex.AutoPilot.Framework;
using ValreVex.AutoPilot.Framework.Navigator;
using ValreVex.AutoPilot.Properties;
using ValreVex.Core;
using ValreVex.RemoteControls.ObjectModel;
using ValreVex.RemoteControls.ObjectModel.FlexDock;
using Infragistics.Win;

namespace ValreVex.AutoPilot.Navigator
{
    [FlexTypeName( "Report" )]
    internal class ReportFlexNode : ReportNode, IFlexNode, ISupportsSave
    {
        #region Constructors

        public ReportFlexNode( XmlNode parentNode )
            : base( "" )
        {
            // The base gets an empty path and is then given the saved one; a missing setting
            // leaves both the path and the text empty.
            NodeData = XmlProcessor.ReadValue( parentNode, "NodeData", "" );
            // Example: a saved path ending in Daily.rpt shows as Daily.
            Text = Path.GetFileNameWithoutExtension( NodeData );
            Tag = XmlProcessor.ReadValue( parentNode, "Guid", Guid.NewGuid().ToString() );

            FlexManager.LoadNodes( this, parentNode );

            SetIcon();
        }

        public ReportFlexNode( ReportNode Node )
            : base( Node.NodeData )
        {
            Tag = Guid.NewGuid().ToString();

            SetIcon();
        }
        #endregion

        /// <summary>
        /// Overrides ReportNode.Delete, which asks for confirmation and deletes the file on disk.
        /// </summary>
        public override void Delete( MainForm form )
        {
            form.DeleteFromFlex( this );
        }

        #region ISupportsSave Members

        public void Save( XmlWriter xml )
        {
            if ( xml == null )
            {
                throw new ArgumentNullException( "xml" );
            }

            xml.WriteStartElement( "Node" );

            XmlProcessor.AddAttribute( xml, "Type", FlexTypeNameAttribute.ReadFlexTypeName( this ) );
            XmlProcessor.AddSetting( xml, "NodeData", NodeData );
            XmlProcessor.AddSetting( xml, "Guid", (string)Tag );

            FlexManager.SaveNodes( this, xml );

            xml.WriteEndElement();
        }

        #endregion
    }
}
