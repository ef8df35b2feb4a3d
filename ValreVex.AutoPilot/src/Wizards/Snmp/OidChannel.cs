using System;
using System.Collections.ObjectModel;
using System.Windows.Forms;
using ValreVex.RemoteControls.ObjectModel;
using ValreVex.RemoteControls.Snmp;

namespace ValreVex.AutoPilot.Wizards.Snmp
{
	/// <summary>
	/// Representation of a SNMP OID record in the OID/Channel XML file
	/// </summary>
	public class OidChannelData
	{
		/// <summary>
		/// User defined name
		/// </summary>
		public string Name { get; set; }

		/// <summary>
		/// SNMP OID
		/// </summary>
		protected string Oid { get; set; }

		/// <summary>
		/// SNMP Table key
		/// </summary>
		public string TableKey { get; set; }

		/// <summary>
		/// Channel for this OID
		/// </summary>
		public IChannel Channel { get; set; }

		/// <summary>
		/// Concatenation of the OID and Table index
		/// </summary>
		public string CompleteOid
		{
			// Appends the table key only when one is set, e.g. Oid "1.3.6.1.4.1.9" with TableKey
			// "2" gives "1.3.6.1.4.1.9.2"; with an empty or null key the bare Oid is returned.
			get
			{
				string rv = Oid;
				if (!String.IsNullOrEmpty(TableKey))
				{
					rv += "." + TableKey;
				}

				return rv;
			}
		}

		/// <summary>
		/// Create a new OID/Channel mapping.
		/// </summary>
		/// <param name="name">User defined name</param>
		/// <param name="oid">SNMP OID.  This does not include any table key.</param>
		public OidChannelData(string name, string oid) : this(name, oid, "")
		{
		}

		/// <summary>
		/// Create a new OID/Channel mapping.
		/// </summary>
		/// <param name="name">User defined name</param>
		/// <param name="oid">SNMP OID</param>
		/// <param name="tableKey">Table key</param>
		public OidChannelData(string name, string oid, string tableKey)
		{
			Name = name;
			Oid = oid;
			TableKey = tableKey;

			// The channel's Oid is taken from CompleteOid, so Oid and TableKey must be assigned
			// before this point or the channel would get a partial OID.
			SnmpStringChannel channel = new SnmpStringChannel(null);
			channel.Oid = CompleteOid;
			channel.OidName = Name;
			channel.Label = Name;

			Channel = channel;
		}


		/// <summary>
		/// Create a new OID/Channel mapping.
		/// </summary>
		/// <param name="name">User defined name</param>
		/// <param name="oid">SNMP OID.  This does not include any table key.</param>
		/// <param name="channel">An existing channel created to monitor this OID</param>
		public OidChannelData(string name, string oid, IChannel channel)
		{
			// TableKey is left null here, so CompleteOid equals Oid and the supplied channel keeps
			// whatever OID it was created with.
			Name = name;
			Oid = oid;
			Channel = channel;
		}

		/// <summary>
		/// Convert to string
		/// </summary>
		/// <returns>string representation</returns>
		public override string ToString()
		{
			string rv = Name;
			if (!String.IsNullOrEmpty(TableKey))
			{
				rv += "." + TableKey;
			}
			return rv;
		}

		/// <summary>
		/// Do the objects equal
		/// </summary>
		/// <param name="obj">Another object</param>
		/// <returns>True if the objects are considered the same</returns>
		public override bool Equals(object obj)
		{
			OidChannelData oid = obj as OidChannelData;
			if (oid == null)
			{
				return false;
			}

			// Equality is by CompleteOid only, so two records with different names or channels but
			// the same OID and table key are the same item.
			return CompleteOid == oid.CompleteOid;
		}

		/// <summary>
		/// Hash code
		/// </summary>
		/// <returns>hash code</returns>
		public override int GetHashCode()
		{
			// Must stay consistent with Equals; hashing CompleteOid keeps equal records in the
			// same bucket.
			return CompleteOid.GetHashCode();
		}
	}


	/// <summary>
	/// Simple dictionary where the key is a calculated field
	/// </summary>
	class OidChannelDataDictionary : KeyedCollection<string, OidChannelData>
	{
		protected override string GetKeyForItem(OidChannelData item)
		{
			// The key is computed when an item is added; changing TableKey afterwards leaves the
			// item under its old key, and adding a second item with the same CompleteOid throws.
			return item.CompleteOid;
		}
	}

	class OidListViewItem : ListViewItem
	{
		public OidChannelData Oid { get; private set; }

		/// <summary>
		/// First column shows the name with the table key, second shows the full OID.
		/// </summary>
		public OidListViewItem(OidChannelData oid) : base(new string[] { oid.ToString(), oid.CompleteOid})
		{
			Oid = oid;
		}
	}
}
