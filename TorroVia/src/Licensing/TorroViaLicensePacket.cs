/*
 * Loads a license packet from a Base64 text block, which may be wrapped in begin and end banner
 * lines, into an XML document. Each licensepacket/license element becomes a TorroViaLicense, and
 * its outer XML is appended to a blob. When validation is requested, DSA checks that blob's ASCII
 * bytes against the Base64 signature in the x element, using the supplied public key. LicenseKey
 * re-encodes the current document, so values written through Y are included.
 */
using System;
using System.Xml;
using System.Security.Cryptography;
using System.ComponentModel;

namespace TorroVia.Licensing
{
	public class TorroViaLicensePacket : License
	{
		private TorroViaLicenseCollection _licenses = new TorroViaLicenseCollection();
		private XmlDocument _doc = new XmlDocument();
        protected string _publickey = System.Text.Encoding.Default.GetString(Convert.FromBase64String(
                @""));
		/// <summary>
		/// Stays false when validation is requested but the packet has no x signature element.
		/// </summary>
		private bool _valid;

		public TorroViaLicensePacket(string license, string publickey)
			: this(license,publickey,true)
        {
		}

		public TorroViaLicensePacket(string license, string publickey, bool validate)
		{
			string stripped = StripSeparators(license);
			string s = System.Text.Encoding.Default.GetString(Convert.FromBase64String(stripped));
			// With no resolver, LoadXml does not fetch external DTDs or entities.
			_doc.XmlResolver = null;
			_doc.LoadXml(s);
			XmlNodeList nodes = _doc.SelectNodes("licensepacket/license");
			string licblob = "";
			foreach(XmlNode n in nodes)
			{
				// The signature covers the license elements joined in document order, so
				// reordering or reformatting them changes the blob and verification fails.
				licblob += n.OuterXml;
				_licenses.Add(new TorroViaLicense(n));
			}
			if(validate)
			{
				XmlNode node = _doc.SelectSingleNode("licensepacket/x");
				if(node != null)
				{
					DSACryptoServiceProvider csp = new 
						DSACryptoServiceProvider();
					csp.FromXmlString(publickey);
                    _valid = csp.VerifyData(System.Text.Encoding.ASCII.GetBytes(licblob), 
						Convert.FromBase64String(node.InnerText));
				}
			}
			else
			{
				// When validation is skipped, the packet is marked valid without any check.
				_valid = true;
			}
		}

		public TorroViaLicenseCollection Licenses
		{
			get
			{
				return _licenses;
			}
		}

		public bool Valid
		{
			get
			{
				return _valid;
			}
		}

        public override string LicenseKey
        {
            get
            {
                return Convert.ToBase64String(System.Text.Encoding.Default.GetBytes(_doc.OuterXml));
            }
        }

        public string Y
        {
            get
            {
                string retVal = "";
                XmlNode n =_doc.SelectSingleNode("licensepacket/y");
                if(n != null)
                {
                    retVal = n.InnerText;
                }
                return retVal;
            }
            set
            {
                XmlNode n = _doc.SelectSingleNode("licensepacket/y");
                if(n == null)
                {
                    // Creates y under the root element on the first write, so later reads and
                    // LicenseKey include it.
                    n = _doc.DocumentElement.AppendChild(_doc.CreateElement("y"));
                }
                n.InnerText = value;
            }
        }

		public override void Dispose()
		{
		}
		
		/// <summary>
		/// Removes the first occurrence of each banner and every CRLF pair; other whitespace is
		/// left for Convert.FromBase64String, which skips it.
		/// </summary>
		private string StripSeparators(string license)
		{
			string retVal = license;
			String top = "--------------------Begin License--------------------";
			String bottom = "---------------------End License---------------------";
			int offset = retVal.IndexOf(top);
			if(offset > -1)
			{
				retVal = retVal.Remove(offset,top.Length);
			}
			offset = retVal.IndexOf(bottom);
			if(offset > -1)
			{
				retVal = retVal.Remove(offset,bottom.Length);
			}
			retVal = retVal.Replace("\r\n","");
			return retVal;
		}
	}
}
