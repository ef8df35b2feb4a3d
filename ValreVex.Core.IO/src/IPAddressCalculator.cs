using System;
using System.Collections.Generic;
using System.Net;
using System.Net.NetworkInformation;
using System.Net.Sockets;

namespace ValreVex.Core.IO
{
	/// <summary>
	/// Gets network subnet calculation results.
	/// </summary>
	public static class IPAddressCalculator
	{
		#region Fields

		/// <summary>
		/// The interface list is captured once per process, so later address changes are not seen.
		/// </summary>
		static bool s_initialized = false;
		static IList<IPInfo> s_nics;
		static object s_lock = new object();
		static IList<uint> s_subnetMasks;
		
		#endregion
		
		#region Methods

		static void Initialize()
		{
			lock (s_lock)
			{
				if (!s_initialized)
				{
					s_nics = GetIPInfo();
					s_subnetMasks = new List<uint>();
					for (int j = 0; j < 32; j++)
					{
						s_subnetMasks.Add(UInt32.MaxValue << j);
					}
					s_initialized = true;
				}
			}
		}

		/// <summary>
		/// Both addresses must have the same byte count. A mask shorter than the address throws
		/// IndexOutOfRangeException.
		/// </summary>
		static IPAddress GetNetworkAddress(IPAddress address, IPAddress subnetMask)
		{
			byte[] addressBytes = address.GetAddressBytes();
			byte[] subnetMaskBytes = subnetMask.GetAddressBytes();
			byte[] networkAddressBytes = new byte[addressBytes.Length];
			for (int i = 0; i < networkAddressBytes.Length; i++)
			{
				networkAddressBytes[i] = (byte)(addressBytes[i] & subnetMaskBytes[i]);
			}
			return new IPAddress(networkAddressBytes);
		}

		/// <summary>
		/// Determines whether the specified ip addresses are in the the same network segment.
		/// </summary>
		/// <param name="ip1">The first IP address.</param>
		/// <param name="ip2">The second IP address.</param>
		/// <param name="subnetMask">The subnet mask.</param>
		/// <exception cref="ArgumentNullException">
		/// <params>
		/// ip1 is null.
		/// ip2 is null.
		/// subnetMask is null.
		/// </params>
		/// </exception>
		public static bool InSameSubnet(IPAddress ip1, IPAddress ip2, IPAddress subnetMask)
		{
			if (ip1 == null)
			{
				throw new ArgumentNullException("ip1");
			}
			if (ip2 == null)
			{
				throw new ArgumentNullException("ip2");
			}
			if (subnetMask == null)
			{
				throw new ArgumentNullException("subnetMask");
			}

			IPAddress networkAddress = GetNetworkAddress(ip1, subnetMask);
			return networkAddress.Equals(GetNetworkAddress(ip2, subnetMask));
		}

		/// <summary>
		/// Determines whether the specified IP address is in the same network segment as one of the local IP addresses.
		/// </summary>
		/// <param name="ip">An IP address.</param>
		/// <exception cref="ArgumentNullException">
		/// Thrown if the ip parameter values is null.
		/// </exception>
		public static bool InSameSubnet(IPAddress ip)
		{
			if (ip == null)
			{
				throw new ArgumentNullException("ip");
			}

			Initialize();
			// With no local IPv4 addresses, including when the interface query failed, every
			// address counts as being in the same subnet.
			bool found = s_nics.Count == 0;
			foreach (var nic in s_nics)
			{
				if (ip.AddressFamily == nic.Address.AddressFamily && InSameSubnet(ip, nic.Address, nic.SubnetMask))
				{
					found = true;
					break;
				}
			}
			return found;
		}

		/// <summary>
		/// Returns a value indicating whether the supplied IP address is a valid subnet mask.
		/// </summary>
		/// <param name="subnetMask">The subnet mask to check.</param>
		/// <exception cref="ArgumentNullException">Thrown if the subnetMask is null.</exception>
		/// <returns>True if the subnet mask is valid; otherwise false.</returns>
		public static bool IsSubnetMask(IPAddress subnetMask)
		{
			if (subnetMask == null)
			{
				throw new ArgumentNullException("subnetMask");
			}
			Initialize();
			// Only contiguous leading-one masks match, from /1 to /32.
			uint addressAsUInt = BigEndianConverter.ToUInt32(subnetMask.GetAddressBytes(), 0);
			return s_subnetMasks.Contains(addressAsUInt);
		}

        static IList<IPInfo> GetIPInfo()
        {
            var ipInfo = new List<IPInfo>();
            try
            {
                foreach (NetworkInterface netInterface in NetworkInterface.GetAllNetworkInterfaces())
                {
                    IPInterfaceProperties props = netInterface.GetIPProperties();
                    if (props != null)
                    {
                        foreach (UnicastIPAddressInformation address in props.UnicastAddresses)
                        {
                            // Addresses without an IPv4 mask are skipped, so each entry carries a
                            // usable mask.
                            if (address.Address != null && address.IPv4Mask != null)
                            {
                                // Only IPv4 addresses are kept, which matches the 32-bit masks
                                // used above.
                                if (address.Address.AddressFamily == AddressFamily.InterNetwork)
                                {
                                    ipInfo.Add(new IPInfo(address.Address, address.IPv4Mask));
                                }
                            }
                        }
                    }
                }
            }
            catch (NetworkInformationException)
            {
                // The network failed to respond.  Let's assume the network is OK if that's the case
                // so that we can connect to the device.
            }

            return ipInfo;
        }
	

		#endregion

		class IPInfo
		{
			#region Properties (2)
			
			public IPAddress Address { get; private set; }
			
			public IPAddress SubnetMask { get; private set; }

			#endregion Properties

			#region Constructors (1)

			public IPInfo(IPAddress address, IPAddress subnetMask)
			{
				Address = address;
				SubnetMask = subnetMask;
			}

			#endregion Constructors

			#region Methods (1)

			public override string ToString()
			{
				return string.Format("IP: {0}; Subnet Mask: {1}", Address, SubnetMask);
			}

			#endregion Methods

		}
	}
}
