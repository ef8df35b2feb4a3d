/*
 * Gives a read-only view over one XML license node, and each property queries its child element
 * again on every access. A missing element makes InnerText throw instead of returning null, and
 * bad number or date text makes the Parse call throw.
 */
using System;
using System.Xml;

namespace TorroVia.Licensing
{
	public class TorroViaLicenseBody
	{
		private XmlNode _node;

		public TorroViaLicenseBody(XmlNode node)
		{
			_node = node;
		}

		public string SerialNumber
		{
			get
			{
				return _node.SelectSingleNode("serialnumber").InnerText;
			}
		}

		public string CustomerName
		{
			get
			{
				return _node.SelectSingleNode("customername").InnerText;
			}
		}

		public string Company
		{
			get
			{
				return _node.SelectSingleNode("company").InnerText;
			}
		}

		public int TimeToLive
		{
			get
			{
				return Int32.Parse(_node.SelectSingleNode("timetolive").InnerText);
			}
		}

		public DateTime ExpirationDate
		{
			get
			{
				DateTime d = DateTime.Parse(_node.SelectSingleNode("expirationdate").InnerText);
				// Converts to UTC and drops the time of day, so callers compare whole calendar
				// dates.
				return d.ToUniversalTime().Date;
			}
		}
	}
}
