using System;
using System.Net;
using ValreVex.RemoteControls.ObjectModel;
using ValreVex.RemoteControls.ArcPlus.Protocol;

namespace ValreVex.RemoteControls.ArcPlus
{
	///<summary>Use this class to request, set and recieve the information associated with a PlusX device.</summary>
	public class PlusXDevice:ArcPlusSettings
	{
		///<summary>The maximum number of PLUS-X devices that may be registered with a unit.</summary>
		public const int MaxDevices=32;

		#region ISettings Members

		/// <value>Gets this objects channel number.</value>
		public override ushort PidChannelNumber
		{		
			// The device index doubles as the PID channel, so each PLUS-X PID reads and writes the
			// device table entry at this index.
			get { return DeviceIndex; }
		} //property

		/// <summary>
		/// Index of the device in the ARC+-maintained device table. Must be non-negative
		/// </summary>
		public byte DeviceIndex { get; set; }

		/// <summary>
		/// IP address of the PLUS-X device
		/// </summary>
		[PidProperty(PidParameter.PlusXDeviceIpAddress, 4)]
		public IPAddress IPAddress
		{
			// IPAddress, DeviceType, Description and Port all go through the indexer with this
			// object, so they address the entry at DeviceIndex. Set DeviceIndex before any of them
			// are accessed.
			get { return PidValue.ConvertToIPAddress(ArcData[PidParameter.PlusXDeviceIpAddress, this].Data, 0); }
			set { ArcData[PidParameter.PlusXDeviceIpAddress, this].SetData( ArcParameter.GetIPAddressBytes(value) ); }
		} //property

		/// <summary>
		/// Device type key (from the PLUS-X device and returned unchanged by the ARC+).
		/// </summary>
		[PidProperty(PidParameter.PlusXDeviceType, 4)]
		public int DeviceType
		{
			get { return ArcData[PidParameter.PlusXDeviceType, this].ToInteger(); }
			set { ArcData[PidParameter.PlusXDeviceType, this].SetData(value); }
		} //property

		/// <summary>
		/// Description of the device type from vendor. 
		/// </summary>
		[PidProperty(PidParameter.PlusXDeviceDescription, 0)]
		public string Description
		{
			get { return ArcData[PidParameter.PlusXDeviceDescription, this].ToString(); }
			set { ArcData[PidParameter.PlusXDeviceDescription, this].SetData( value ); }
		} //property

		/// <summary>
		/// The IP port used to communicate to the PLUS-X device.
		/// </summary>
		[PidProperty(PidParameter.PlusXDevicePort, 2)]
		public ushort Port
		{ 
			get { return ArcData[PidParameter.PlusXDevicePort, this].ToUInt16(); }
			set { ArcData[PidParameter.PlusXDevicePort, this].SetData( value ); }
		} //property

		#endregion

		#region Constructor

		///<summary>
		///Constructs a class that retrieves the device table entry at the specified index from the ARC+.
		///</summary>
		///<param name="myArcPlus">The ARC+ to associate this setting with.</param>
		public PlusXDevice( ArcPlusUnit myArcPlus) : base(myArcPlus)
		{

		} //constructor
		#endregion

		/// <summary>
		/// Resets the settings of this device.
		/// </summary>
		public void ClearSettings()
		{
			DeviceType = 0;
			IPAddress = System.Net.IPAddress.Any;
			Description = "";
		}

		#region ToString
		/// <summary>
		/// Output string for a device. Return needed for scripting and display on ARC+
		/// </summary>
		/// <returns>a string describing the Device</returns>
		public override string ToString()
		{
			// The description doubles as the display text for the device in scripts and on the
			// ARC+.
			return Description;
		} //method

		#endregion
	} //class
} //namespace
