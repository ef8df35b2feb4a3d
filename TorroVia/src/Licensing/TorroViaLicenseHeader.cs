/*
 * Reads a license header element and works out which component type names the license covers. For
 * header version 1.0, the list comes from a fixed table keyed by product name, with two accepted
 * names for every product but one. For any other version, it is read from the components/component
 * child elements. Version and ProductName are read during construction. Type and DateIssued
 * re-read the XML on each access, so a missing element throws only when that property is read.
 */
using System;
using System.Xml;

namespace TorroVia.Licensing
{
    public class TorroViaLicenseHeader
    {
        private XmlNode _node;
        /// <summary>
        /// Stays null when a 1.0 header names an unknown product or a later header lists no
        /// components; SupportsComponent treats null as no components.
        /// </summary>
        private string[] _components;

        public TorroViaLicenseHeader( XmlNode node )
        {
            _node = node;

            // Exact string comparison, so a version written as "1" or " 1.0" takes the XML branch.
            if( Version.Equals("1.0") ) {
                string productname = ProductName;
                if( productname.Equals("TorroVia.NET Mail 1.x") || productname.Equals("Mail.NET v1.0") ) {
                    _components = new string[2];
                    _components[0] = "TorroVia.Mail.Smtp.SmtpClient";
                    _components[1] = "TorroVia.Mail.Pop.PopClient";
                }
                else if( productname.Equals("TorroVia.NET Ftp 1.x") || productname.Equals("Ftp.NET v1.0") ) {
                    _components = new string[1];
                    _components[0] = "TorroVia.Ftp.FtpClient";
                }
                else if( productname.Equals("TorroVia.NET Snmp 1.x") || productname.Equals("Snmp.NET v1.0") ) {
                    _components = new string[7];
                    _components[0] = "TorroVia.Snmp.SnmpProxy";
                    _components[1] = "TorroVia.Snmp.SnmpQuery";
                    _components[2] = "TorroVia.Snmp.SnmpVersion1";
                    _components[3] = "TorroVia.Snmp.SnmpVersion2C";
                    _components[4] = "TorroVia.Snmp.SnmpVersion3";
                    _components[5] = "TorroVia.Snmp.SnmpVersion3Discovery";
                    _components[6] = "TorroVia.Snmp.Manager.SnmpManager";
                }
                else if( productname.Equals("TorroVia.NET Secure Mail 1.x") || productname.Equals("Secure Mail for .NET v1.x") ) {
                    _components = new string[4];
                    _components[0] = "TorroVia.Mail.SMime.MailDecryptor";
                    _components[1] = "TorroVia.Mail.SMime.MailSigner";
                    _components[2] = "TorroVia.Mail.SMime.MailVerifier";
                    _components[3] = "TorroVia.Mail.SMime.MailEncryptor";
                }
                else if( productname.Equals("TorroVia.NET Enterprise Mail 1.x") ) {
                    // This list is the union of the two lists above it for secure mail and for
                    // plain mail.
                    _components = new string[6];
                    _components[0] = "TorroVia.Mail.SMime.MailDecryptor";
                    _components[1] = "TorroVia.Mail.SMime.MailSigner";
                    _components[2] = "TorroVia.Mail.SMime.MailVerifier";
                    _components[3] = "TorroVia.Mail.SMime.MailEncryptor";
                    _components[4] = "TorroVia.Mail.Smtp.SmtpClient";
                    _components[5] = "TorroVia.Mail.Pop.PopClient";
                }
            }
            else {
                // Components keep document order, and each entry is the element's full inner text,
                // untrimmed.
                XmlNodeList nodelist = node.SelectNodes("components/component");

                if( nodelist.Count > 0 ) {
                    int i = 0;

                    _components = new string[nodelist.Count];

                    foreach( XmlNode n in nodelist ) {
                        _components[i] = n.InnerText;
                        i++;
                    }
                }
            }
        }

        public string Version
        {
            get
            {
                return _node.SelectSingleNode("version").InnerText;
            }
        }

        public TorroViaLicenseType Type
        {
            get
            {
                // Parsed as an integer and cast, so any integer is accepted even if it names no
                // TorroViaLicenseType member.
                return (TorroViaLicenseType) System.Int32.Parse(_node.SelectSingleNode("type").InnerText);
            }
        }

        public string ProductName
        {
            get
            {
                return _node.SelectSingleNode("productname").InnerText;
            }
        }

        public DateTime DateIssued
        {
            get {
                // Parsed with the current culture; a value without a time zone is taken as local
                // time before conversion to UTC.
                return System.DateTime.Parse(_node.SelectSingleNode("dateissued").InnerText).ToUniversalTime();
            }
        }

        public string[] Components
        {
            get
            {
                return _components;
            }
        }
    }
}
