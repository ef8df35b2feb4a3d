using System;
using System.Net;
using System.Text;
using ValreVex.RemoteControls.ObjectModel;
using ValreVex.RemoteControls.ArcPlus.Protocol;

namespace ValreVex.RemoteControls.ArcPlus
{

    ///<summary>Use this class to request, set and receive the NETWORK settings from a ARC+.</summary>
    public class NetworkSettings:ArcPlusSettings
    {
        /// <summary>
        /// Byte offsets of each field inside the NetworkSettings PID buffer. IP addresses take 4
        /// bytes and ports take 2, so the layout runs 0-3, 4-7, 8-9, 10-13, 14-17, 18-21 and 22-23,
        /// which gives the 24-byte buffer created in CreateDefaultData.
        /// </summary>
        private enum NetworkSettingsIndex:int
            {
            PrivateIP=0,
            PublicIP=4,
            Port=8,
            Gateway=10,
            Subnet=14,
            Dns=18,
            HttpPort=22
            }

        /// <summary>
        /// This one PID holds every field in the enum above, and each property reads or writes its
        /// own slice of the shared buffer.
        /// </summary>
        private Pid m_network=new Pid( PidParameter.NetworkSettings);


        ///<summary>Extracts this setting's public IP from the PID.</summary>
        public IPAddress PublicIP
            {
            get 
                {
                return PidValue.ConvertToIPAddress(ArcData[m_network].Data, (int)NetworkSettingsIndex.PublicIP);
                }
            set 
                {
                byte[] data=ArcData[m_network].Data;

                ArcParameter.GetIPAddressBytes(value).CopyTo( data, (int)NetworkSettingsIndex.PublicIP);
                ArcData[m_network].SetData(data);
                }
            } //property



        ///<summary>Setting/Getting this setting's private IP from the PID.</summary>
        public IPAddress PrivateIP
            {
            get 
                {
                return PidValue.ConvertToIPAddress(ArcData[m_network].Data, 0);
                }
            set 
                {
                // The setter works on a copy of the whole buffer and hands all of it back through
                // SetData. That way the fields around the private IP keep their current values.
                byte[] data=ArcData[m_network].CloneData();

                ArcParameter.GetIPAddressBytes(value).CopyTo( data, 0);
                ArcData[m_network].SetData(data);
                }
            } //property


        ///<summary>Extracts this setting's gateway PID.</summary>
        public IPAddress Gateway
            {
            get 
                {
                return PidValue.ConvertToIPAddress(ArcData[m_network].Data, (int)NetworkSettingsIndex.Gateway);
                }
            set 
                {
                byte[] data=ArcData[m_network].CloneData();

                ArcParameter.GetIPAddressBytes(value).CopyTo( data, (int)NetworkSettingsIndex.Gateway);
                ArcData[m_network].SetData(data);
                }
            } //property

        ///<summary>Extracts this setting's subnet mask from the PID.</summary>
        public IPAddress SubnetMask
            {
            get 
                {
                return PidValue.ConvertToIPAddress(ArcData[m_network].Data, (int)NetworkSettingsIndex.Subnet);
                }
            set 
                {
                byte[] data=ArcData[m_network].CloneData();

                ArcParameter.GetIPAddressBytes(value).CopyTo( data, (int)NetworkSettingsIndex.Subnet);
                ArcData[m_network].SetData(data);
                }
            } //property


        ///<summary>Extracts this setting's DNS PID.</summary>
        public IPAddress Dns
            {
            get 
                {
                return PidValue.ConvertToIPAddress(ArcData[m_network].Data, (int)NetworkSettingsIndex.Dns);
                }
            set 
                {
                byte[] data=ArcData[m_network].CloneData();

                ArcParameter.GetIPAddressBytes(value).CopyTo( data, (int)NetworkSettingsIndex.Dns);
                ArcData[m_network].SetData(data);
                }
            } //property

        ///<summary>Extracts the this setting's port number from the PID.</summary>
        public ushort Port
            {
            get 
                {
                // BitConverter uses the host's byte order, so the two port bytes are read in the
                // same order that the setter writes them.
                return  BitConverter.ToUInt16(ArcData[m_network].Data, (int)NetworkSettingsIndex.Port );
                }
            set 
                {
                byte[] data=ArcData[m_network].CloneData();

                BitConverter.GetBytes(value).CopyTo( data, (int)NetworkSettingsIndex.Port );
                ArcData[m_network].SetData(data);
                }
            } //property

        ///<summary>Extracts the HTTP port number from the PID.</summary>
        public ushort HttpPort
            {
            get 
                {
                return  BitConverter.ToUInt16(ArcData[m_network].Data, (int)NetworkSettingsIndex.HttpPort );
                }
            set 
                {
                BitConverter.GetBytes(value).CopyTo( ArcData[m_network].Data, (int)NetworkSettingsIndex.HttpPort );

                byte[] data=ArcData[m_network].CloneData();

                BitConverter.GetBytes(value).CopyTo( data, (int)NetworkSettingsIndex.HttpPort );
                ArcData[m_network].SetData(data);
                }
            } //property

        /// <summary>Identifies whether or not HTTP is enabled.</summary>
        public bool HttpEnabled
        {
            get
            {
                // A port value of zero means HTTP is disabled. Any non-zero port counts as
                // enabled.
                return HttpPort > 0;
            }
        }


        ///<summary>Extracts this setting's PlusX port number from the PID.</summary>
        [PidProperty(PidParameter.PlusXPortNumber,2)]
        public ushort PlusXPort
            {
            get 
                {
                return  ArcData[ PidParameter.PlusXPortNumber ].ToUInt16();
                }
            set 
                {
                ArcData[ PidParameter.PlusXPortNumber ].SetData(value);
                }
            } //property

		/// <summary>
		/// The third argument appears to be the lowest firmware version that supports this PID. The
		/// same attribute form is used on SnmpManagerPort.
		/// </summary>
		[PidProperty(PidParameter.SnmpAgentPort, 2, "3.0.0.30")]
		public ushort SnmpAgentPort
		{
			get
			{
				return ArcData[ PidParameter.SnmpAgentPort ].ToUInt16();
			}
			set
			{
				ArcData[ PidParameter.SnmpAgentPort ].SetData(value);
			}
		} //property

        [PidProperty(PidParameter.SnmpManagerPort, 2, "5.0.9.0")]
        public ushort SnmpManagerPort
        {
            get
            {
                return ArcData[PidParameter.SnmpManagerPort].ToUInt16();
            }
            set
            {
                ArcData[PidParameter.SnmpManagerPort].SetData(value);
            }
        } //property

        ///<summary>
        ///Constructs a wrapper to get the ARC+ network setting and data values.
        ///</summary>
        ///<param name="myArcPlus">The Arc+ to associate this setting with.</param>
        public NetworkSettings(ArcPlusUnit myArcPlus):base(myArcPlus)
        {
        }//constructor 


        ///<summary>Registers and requests the data during base station contact.</summary>
        public override void RefreshData()
        {
        // The network PID has to be registered here by hand because it is not tied to a
        // PidProperty attribute. RefreshPidProperties then handles the attributed ports.
        ArcData.RegisterPid(m_network);

        ArcData.RefreshPidProperties(this); 
        } //method

		public override void CreateDefaultData()
		{
			// Call PrepareData before the network PID is registered with its zero-filled 24-byte
			// buffer.
			PrepareData();

			// Until each PID is tied to a firmware version, we'll initialize it to a max buffer size
			ArcData.RegisterInitializedPid(m_network, new byte[24]);
		}
        
    }//class

}//namespace
