using System;
using System.Net;
using Net=System.Net.IPAddress;
using ValreVex.Core;
using ValreVex.RemoteControls.ArcPlus.Protocol;
using ValreVex.RemoteControls.ObjectModel;
using ValreVex.RemoteControls.ArcPlus.Protocol.Packets;

namespace ValreVex.RemoteControls.ArcPlus
{
	///<summary>Use this class to request, set and recieve the site list settings for a Arc+.</summary>
	public class SiteListItem: ArcPlusSettings
	{
		public const int MaxSites = 1024;
		public const string HierarchySeparator = "/";
		public const int MacAddressLength = 6;
		public const int MaxHierarchyLength = 64;
		public const ushort InvalidAlias = 0;	
		public const int MaxNameLength = 12;

		/// <value>Gets this objects site number.</value>
		public override ushort PidChannelNumber
		{		
			// The table index, not the alias, selects which site-table entry each site PID refers
			// to.
			get { return (ushort)SiteListIndex; }
		} //property

		///<summary>Gets or sets the Index of this site in the site table that this object is associated with (not the site alias).</summary>
		public int SiteListIndex { get; set; }

		/// <summary>Gets or sets this site's hierarchy. </summary>
		[PidProperty(PidParameter.SiteList, 1)]
		[RequiredPidProperty]
		public string Hierarchy
		{
			get
			{
				return ArcData[PidParameter.SiteList, this].ToString();
			}
			set
			{
				ArcData[PidParameter.SiteList, this].SetData(value);
			}
		} //propert

		/// <summary>Gets or sets this site's name. </summary>
		[PidProperty(PidParameter.SiteName, 1)]
		[RequiredPidProperty]
		public string SiteName
		{
			get
			{
				return ArcData[PidParameter.SiteName, this].ToString();
			}
			set
			{
				ArcData[PidParameter.SiteName, this].SetData(value);
			}
		} //propert

		/// <summary>Gets or sets this site's Alias.</summary>
		[PidProperty(PidParameter.SiteNumber,2)]
		[RequiredPidProperty]
		public ushort Alias
		{
			get { return ArcData[PidParameter.SiteNumber, this].ToUInt16(); }
			set { ArcData[PidParameter.SiteNumber, this].SetData(value); }
		} //property

		///<summary>Gets or sets a value that indicates whether this particular site is in the network site bit mask.</summary>
		public bool SiteExists
		{
			get
			{
				// Bit SiteListIndex%8 of byte SiteListIndex/8 in the unit's bitmask. For example,
				// index 10 reads byte 1, mask 0x04.
				return Convert.ToBoolean(((MyArcPlus.NetworkBitmask[ SiteListIndex/8 ]) >> (SiteListIndex%8)) & 0x01);
			}
			set
			{
				// Assigning true sets the site's bit in the mask; assigning false clears it.
				if(value)
					MyArcPlus.NetworkBitmask[ SiteListIndex/8 ] |=  (byte)(0x01 << (SiteListIndex%8));
				else
					MyArcPlus.NetworkBitmask[ SiteListIndex/8 ] &=  (byte)~(0x01 << (SiteListIndex%8));
			}
		} //property


		/// <summary>Gets or sets this site's public IP address.</summary>
		[PidProperty(PidParameter.SiteIPAddress, 4)]
		[RequiredPidProperty]
		public Net PublicIPAddress
		{ 
			get { return ArcData[PidParameter.SiteIPAddress, this].ToIPAddress(); }
			set { ArcData[PidParameter.SiteIPAddress, this].SetData(value); }
		} //property

		/// <summary>Gets or sets this site's private IP address.</summary>
		[PidProperty(PidParameter.SiteRemotePrivateIpAddress, 4)]
		[RequiredPidProperty]
		public Net PrivateIPAddress
		{			
			get { return ArcData[PidParameter.SiteRemotePrivateIpAddress, this].ToIPAddress(); }
			set { ArcData[PidParameter.SiteRemotePrivateIpAddress, this].SetData(value); }
		} //property

		/// <summary>Gets or sets this site's port number.</summary>
		[PidProperty(PidParameter.SiteRemotePortNumber, 2)]
		[RequiredPidProperty]
		public ushort PortNumber
		{ 
			get { return ArcData[PidParameter.SiteRemotePortNumber, this].ToUInt16(); }
			set { ArcData[PidParameter.SiteRemotePortNumber, this].SetData(value); }
		} //property

		/// <summary>
		/// Gets or sets the number of seconds since the ARC+ has received a ping from 
		/// this site. Each station sends out a ping packet every minute.
		/// </summary>
		[PidProperty(PidParameter.SiteLastPingTime, 4)]
		[RequiredPidProperty]
		public uint SecondsSinceLastPing
		{ 
			get { return ArcData[PidParameter.SiteLastPingTime, this].ToUInt32(); }
			set { ArcData[PidParameter.SiteLastPingTime, this].SetData(value); }
		}

		/// <summary>Gets or sets the site letter (A - J) of this site.</summary>
		[PidProperty(PidParameter.SiteLetter, 1)]
		[RequiredPidProperty]
		public ArcUnitNumber SiteLetter
		{ 
			get { return (ArcUnitNumber)ArcData[PidParameter.SiteLetter, this].ToByte(); }
			set { ArcData[PidParameter.SiteLetter, this].SetData((byte)value); }
		}

		/// <summary>Determines if this site is online.</summary>
		[PidProperty(PidParameter.SiteIsOnline, 1)]
		[RequiredPidProperty]
		public bool IsOnline
		{ 
			get { return ArcData[PidParameter.SiteIsOnline, this].ToBool(); }
		}
		
		[PidProperty(PidParameter.SiteRemoteMacAddress, MacAddressLength)]
		[RequiredPidProperty]
		public MacAddress MacAddress
		{
			get { return ArcData[PidParameter.SiteRemoteMacAddress, this].ToMacAddress(); }
			set { ArcData[PidParameter.SiteRemoteMacAddress, this].SetData(value); }		
		}

		/// <summary>
		/// Constructs a class that holds the association information for a site
		/// in the Arc+'s site table.
		/// </summary>
		/// <param name="myArcPlus">The Arc+ to associate this setting with.</param>
		public SiteListItem( ArcPlusUnit myArcPlus):base(myArcPlus)
		{		
		}//constructor		
	
		/// <summary>
		/// A site whose letter is Invalid is treated as a host. A lettered site is matched to the
		/// host that has the same public IP, private IP and port, and that host's alias is
		/// returned. If no host matches, this site's own alias is returned.
		/// </summary>
		public ushort FindHostSiteAlias()
			{
			if(SiteLetter== ArcUnitNumber.Invalid)
				return Alias;

			// Assumes MyArcPlus.SiteList is loaded so that the IP properties of each entry can be
			// read.
			foreach(SiteListItem s in MyArcPlus.SiteList)
				{
				if((s.SiteLetter== ArcUnitNumber.Invalid) && 
					(s.PublicIPAddress.Equals(this.PublicIPAddress)) &&
					(s.PrivateIPAddress.Equals(this.PrivateIPAddress)) &&
					(s.PortNumber==this.PortNumber) )
					return s.Alias;
				} //for

			return Alias;
			}//method

		public void CopyTo( SiteListItem target)
			{
			if(target==null)
				throw new ArgumentNullException("target");

			// IsOnline is not copied because it has no setter and is a read-only value reported by
			// the unit.
			target.Hierarchy=this.Hierarchy;	
			target.MacAddress=this.MacAddress;
			target.PortNumber=this.PortNumber;
			target.PrivateIPAddress=this.PrivateIPAddress;
			target.PublicIPAddress=this.PublicIPAddress;
			target.SecondsSinceLastPing=this.SecondsSinceLastPing;
			target.SiteLetter=this.SiteLetter;
			target.SiteName=this.SiteName;
			target.Alias=this.Alias;
			}//method

		public void Clear()
			{
			// Alias 0 marks the entry as unused, and the addresses are reset to 0.0.0.0.
			this.Alias=InvalidAlias;
			this.Hierarchy="";
			this.MacAddress=MacAddress.Invalid;
			this.PortNumber=0;
			this.PrivateIPAddress=Net.Any;
			this.PublicIPAddress=Net.Any;
			this.SiteName="";
			// A letter value of 0: the ARC Plus itself (ArcUnitNumber.Invalid).
			this.SiteLetter=0;
			}//method

		public override string ToString()
			{
			return this.SiteName;
			}//method
	}//class
}//namespace
