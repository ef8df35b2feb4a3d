/*
 * Acts as the base for all wire packets: the first byte of every buffer is a character that
 * selects the packet type, and CreatePacket maps that character to the matching subclass
 * constructor that takes a byte array. Subclasses parse the rest of the buffer in that constructor
 * and write it back out with GetBytes.
 */
using System;
using System.Collections.Generic;
using ValreVex.Core;
using System.Reflection;

namespace ValreVex.RemoteControls.ArcPlus.PlusX {
	public abstract class Packet : LicensedComponent, IWritable {

		/// <summary>
		/// Built on first use by InitializePacketMap.
		/// </summary>
		static Dictionary<char, ConstructorInfo> s_packetMap;

		public char PacketType { get; private set; }

		protected Packet(byte[] buffer) {
			if (buffer == null) { throw new ArgumentNullException("buffer"); }

			PacketType = (char)buffer[0];
		}

		protected Packet(char packetType) {
			PacketType = packetType;
		}

		/// <summary>
		/// Returns null for an unknown first byte. An empty buffer, or any error thrown while a
		/// constructor parses, is wrapped in a PacketException.
		/// </summary>
		public static Packet CreatePacket(byte[] buffer) {
			if (buffer == null) { throw new ArgumentNullException("buffer"); }

			InitializePacketMap();
			Packet result = null;

			try {
				char packetType = (char)buffer[0];
				if (s_packetMap.ContainsKey(packetType)) {
					result = (Packet)s_packetMap[packetType].Invoke(new object[] { buffer });
				}
			}
			catch (Exception ex) {
				throw new PacketException("Invalid packet", ex);
			}

			return result;
		}

		private static void InitializePacketMap() {
			if (s_packetMap == null) {
				s_packetMap = new Dictionary<char, ConstructorInfo>();
				Type[] types = new Type[] { typeof(byte[]) };
				s_packetMap.Add('S', typeof(Subscribe).GetConstructor(types));
				s_packetMap.Add('D', typeof(RealTimeData).GetConstructor(types));
				s_packetMap.Add('W', typeof(DataWrite).GetConstructor(types));
				s_packetMap.Add('R', typeof(Register).GetConstructor(types));
				s_packetMap.Add('P', typeof(PassThrough).GetConstructor(types));
				s_packetMap.Add('E', typeof(PlusXEvent).GetConstructor(types));
				s_packetMap.Add('A', typeof(Alarm).GetConstructor(types));
			}
		}

		public abstract byte[] GetBytes();
	}
}
