/*
 * Network type registered under the name Gsc. A network loaded from XML gets one GscSite built
 * from the first Sites/Site node, and renaming the network renames its sites to match.
 */
using System;
using System.Xml;
using ValreVex.RemoteControls.ObjectModel;

namespace ValreVex.RemoteControls.Gsc
{
    [NetworkTypeNameAttribute("Gsc")]
    public class GscNetwork
        : NetworkBase
    {
        public GscNetwork()
            : base() { }

        public GscNetwork(String networkName)
            : base(networkName) { }

        /// <summary>
        /// Only the first Sites/Site node is read; if there is none, SelectSingleNode returns null
        /// and that null is handed to GscSite.
        /// </summary>
        public GscNetwork(XmlNode parentNode)
            : base(parentNode)
        {
            if (parentNode == null)
            {
                throw new ArgumentNullException("parentNode");
            }

            Sites.Add(new GscSite(parentNode.SelectSingleNode("Sites/Site")));
        }

        /// <summary>
        /// The site's name (saved as its SiteName) mirrors the network's, so a rename reaches it.
        /// </summary>
        public override string NetworkName
        {
            get { return base.NetworkName; }
            set
            {
                Sites.ForEach(site => site.NetworkName = value);
                base.NetworkName = value;
            }
        }
    }
}
