/*
 * Restores a GSC unit node in the flex tree from saved XML and writes it back. The XML constructor
 * builds a placeholder unit from the saved network and unit names and loads the child nodes. It
 * then looks for a live unit with that name in the matching GSC network and binds to it if one is
 * found. Save writes the same Network, UnitName and Guid keys the constructor reads, followed by
 * the children, so the node round-trips whether or not its unit was found.
 */
using System;
using System.Xml;

using ValreVex.RemoteControls.Gsc;
using ValreVex.RemoteControls.Gsc.Protocol;
using ValreVex.AutoPilot.Framework;
using ValreVex.AutoPilot.Framework.Navigator;
using ValreVex.Core;
using ValreVex.RemoteControls.ObjectModel;
using ValreVex.RemoteControls.ObjectModel.FlexDock;

namespace ValreVex.AutoPilot.Navigator
{
    [FlexTypeName( "GscUnit" )]
    internal class GscUnitFlexNode : GscUnitNode, IFlexNode, ISupportsSave
    {
        public GscUnitFlexNode( XmlNode parentNode )
            : base( new GscUnit( new GscSite(), 0, GscAlias.NullAlias ) )
        {
            string netName = XmlProcessor.ReadValue( parentNode, "Network", "" );
            string unitName = XmlProcessor.ReadValue( parentNode, "UnitName", "" );
            // The placeholder keeps the saved names, so an unbound node saves the same link again.
            NodeData.MySite.NetworkName = netName;
            NodeData.UnitName = unitName;
            // Tag holds a string id, and a missing Guid setting yields a fresh one; Save casts Tag
            // back to string.
            Tag = XmlProcessor.ReadValue( parentNode, "Guid", Guid.NewGuid().ToString() );

            FlexManager.LoadNodes( this, parentNode );

            SetIcon();


            if ( SiteManager.Networks.Contains( netName ) )
            {
                INetwork network = SiteManager.Networks[netName];

                if ( network is GscNetwork )
                {
                    foreach ( IRemoteControlSite s in ( network as GscNetwork ).Sites )
                    {
                        if ( s is GscSite )
                        {
                            foreach ( IUnit u in ( s as GscSite ).Units )
                            {
                                // Units are matched by name only. The break leaves just this unit
                                // loop, so if several sites hold a unit of that name, the last one
                                // found stays bound.
                                if ( u.UnitName == unitName )
                                {
                                    NodeData = (GscUnit)u;
                                    Text = u.UnitName;
                                    break;
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Wraps an existing node's unit under a newly generated id, without reading any XML.
        /// </summary>
        public GscUnitFlexNode( GscUnitNode Node )
            : base( Node.NodeData )
        {
            Tag = Guid.NewGuid().ToString();

            SetIcon();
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
            XmlProcessor.AddSetting( xml, "Network", NodeData.NetworkName );
            XmlProcessor.AddSetting( xml, "UnitName", NodeData.UnitName );
            XmlProcessor.AddSetting( xml, "Guid", (string)Tag );

            FlexManager.SaveNodes( this, xml );

            xml.WriteEndElement();
        }

        #endregion
    }
}
