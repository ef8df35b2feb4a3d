/*
 * Wraps one license XML element and builds its header and body from the header and body child
 * elements at construction time. A missing header element therefore makes this constructor throw.
 */
using System;
using System.Xml;

namespace TorroVia.Licensing
{
    public class TorroViaLicense
    {
        private XmlNode _node;
        private TorroViaLicenseHeader _header;
        private TorroViaLicenseBody _body;

        public TorroViaLicense( XmlNode node )
        {
            _node = node;
            _header = new TorroViaLicenseHeader(_node.SelectSingleNode("header"));
            _body   = new TorroViaLicenseBody(_node.SelectSingleNode("body"));
        }

        public TorroViaLicenseHeader Header
        {
            get {
                return _header;
            }
        }

        public TorroViaLicenseBody Body
        {
            get {
                return _body;
            }
        }

        /// <summary>
        /// Uses an exact, case-sensitive match against the header's component names; a header with
        /// no component list yields false.
        /// </summary>
        public bool SupportsComponent( string componentname )
        {
            bool result = false;

            if( Header.Components != null ) {
                foreach( string s in Header.Components ) {
                    if( s.Equals(componentname) ) {
                        result = true;
                        break;
                    }
                }
            }

            return result;
        }
    }
}
