// Stand-in for nsoftware IPWorksSNMP (README): an SNMP manager that sends GET requests over UDP
// (v1, v2c, and v3 with USM HMAC-MD5-96 authentication or none) and raises OnResponse with the values.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Security.Cryptography;
using System.Text;

namespace nsoftware.IPWorksSNMP
{
    public class Snmpmgr : IDisposable
    {
        public delegate void OnResponseHandler(object sender, SnmpmgrResponseEventArgs e);
        public delegate void OnTrapHandler(object sender, SnmpmgrTrapEventArgs e);

        /// <summary>Raised when the agent answers a request; Objects then hold the values.</summary>
        public event OnResponseHandler OnResponse;

        /// <summary>Raised for a trap received; this stand-in listens for none.</summary>
        public event OnTrapHandler OnTrap;

        private UdpClient m_client;
        private int m_requestId = new Random().Next(1, 0x7FFF);

        // What Discover learns of an SNMPv3 agent.
        private byte[] m_engineId;
        private int m_engineBoots;
        private int m_engineTime;
        private DateTime m_engineTimeTakenAt;
        private byte[] m_localizedKey;
        private string m_keyFor;

        public Snmpmgr()
        {
            RemotePort = 161;
            Timeout = 60;
            Community = "public";
            SNMPVersion = SnmpmgrSNMPVersions.snmpverV2c;
            Objects = new SNMPObjectList();
        }

        public string RemoteHost { get; set; }

        public int RemotePort { get; set; }

        /// <summary>Seconds to wait for an answer; 0 waits for ever.</summary>
        public int Timeout { get; set; }

        public string Community { get; set; }

        public SnmpmgrSNMPVersions SNMPVersion { get; set; }

        public string User { get; set; }

        public string AuthenticationPassword { get; set; }

        public SNMPObjectList Objects { get; private set; }

        /// <summary>Learns the SNMPv3 agent's engine ID, boots and time (RFC 3414 discovery).</summary>
        public void Discover()
        {
            m_engineId = null;
            int msgId = NextId();
            byte[] pdu = EncodePdu(0xA0, NextId(), new SNMPObject[0]);
            byte[] message = EncodeV3(msgId, 0x04, new byte[0], 0, 0, "", pdu, false);
            BerElement[] reply = Exchange(message, msgId, true);
            // reply: version, global data, security parameters, scoped PDU
            int index = reply[2].Offset;
            List<BerElement> usm = Ber.Read(reply[2].Buffer, ref index).Children();
            m_engineId = usm[0].Content();
            m_engineBoots = (int)usm[1].ToInteger();
            m_engineTime = (int)usm[2].ToInteger();
            m_engineTimeTakenAt = DateTime.UtcNow;
        }

        /// <summary>Sends one GET for every object in Objects and waits for the answer.</summary>
        public void SendGetRequest()
        {
            int requestId = NextId();
            byte[] pdu = EncodePdu(0xA0, requestId, Objects);
            byte[] message;
            int msgId = requestId;
            if (SNMPVersion == SnmpmgrSNMPVersions.snmpverV3)
            {
                if (m_engineId == null)
                {
                    Discover();
                }
                bool auth = !string.IsNullOrEmpty(AuthenticationPassword);
                int time = m_engineTime + (int)(DateTime.UtcNow - m_engineTimeTakenAt).TotalSeconds;
                message = EncodeV3(msgId, (byte)(auth ? 0x05 : 0x04), m_engineId, m_engineBoots, time, User ?? "", pdu, auth);
            }
            else
            {
                int version = SNMPVersion == SnmpmgrSNMPVersions.snmpverV1 ? 0 : 1;
                message = Ber.Tlv(Ber.Sequence, Ber.EncodeInteger(version),
                    Ber.EncodeOctets(Encoding.ASCII.GetBytes(Community ?? "")), pdu);
            }

            IPEndPoint source;
            BerElement[] reply = Exchange(message, SNMPVersion == SnmpmgrSNMPVersions.snmpverV3 ? msgId : requestId,
                SNMPVersion == SnmpmgrSNMPVersions.snmpverV3, out source);
            BerElement responsePdu = SNMPVersion == SnmpmgrSNMPVersions.snmpverV3
                ? reply[3].Children()[2]
                : reply[2];
            if (responsePdu.Tag == 0xA8)
            {
                throw new IPWorksSNMPException(1, "The agent sent a report: " + ReportOid(responsePdu));
            }
            List<BerElement> fields = responsePdu.Children();
            int errorStatus = (int)fields[1].ToInteger();
            int errorIndex = (int)fields[2].ToInteger();
            if (errorStatus != 0)
            {
                throw new IPWorksSNMPException(errorStatus, string.Format("SNMP error status {0} at index {1}", errorStatus, errorIndex));
            }
            List<BerElement> bindings = fields[3].Children();
            Objects.Clear();
            foreach (BerElement binding in bindings)
            {
                List<BerElement> pair = binding.Children();
                Objects.Add(new SNMPObject(pair[0].ToOid(), new byte[0], SNMPObjectTypes.otNull) { Value = DecodeValue(pair[1]) });
            }

            if (OnResponse != null)
            {
                OnResponse(this, new SnmpmgrResponseEventArgs((int)fields[0].ToInteger(), errorStatus, errorIndex,
                    source.Address.ToString(), source.Port));
            }
        }

        public void Dispose()
        {
            if (m_client != null)
            {
                m_client.Close();
                m_client = null;
            }
        }

        private int NextId()
        {
            m_requestId = (m_requestId % 0x7FFFFFFE) + 1;
            return m_requestId;
        }

        private static string ReportOid(BerElement reportPdu)
        {
            List<BerElement> bindings = reportPdu.Children()[3].Children();
            return bindings.Count > 0 ? bindings[0].Children()[0].ToOid() : "";
        }

        private static byte[] EncodePdu(byte tag, int requestId, IEnumerable<SNMPObject> objects)
        {
            var bindings = new MemoryStream();
            foreach (SNMPObject item in objects)
            {
                byte[] binding = Ber.Tlv(Ber.Sequence, Ber.EncodeOid(item.Oid), Ber.EncodeNull());
                bindings.Write(binding, 0, binding.Length);
            }
            return Ber.Tlv(tag, Ber.EncodeInteger(requestId), Ber.EncodeInteger(0), Ber.EncodeInteger(0),
                Ber.Tlv(Ber.Sequence, bindings.ToArray()));
        }

        /// <summary>An SNMPv3 message with the user-based security model (RFC 3412, 3414).</summary>
        private byte[] EncodeV3(int msgId, byte flags, byte[] engineId, int boots, int time, string user, byte[] pdu, bool authenticate)
        {
            byte[] global = Ber.Tlv(Ber.Sequence, Ber.EncodeInteger(msgId), Ber.EncodeInteger(65507),
                Ber.EncodeOctets(new[] { flags }), Ber.EncodeInteger(3));
            byte[] usmHead = Concat(Ber.EncodeOctets(engineId), Ber.EncodeInteger(boots), Ber.EncodeInteger(time),
                Ber.EncodeOctets(Encoding.UTF8.GetBytes(user)));
            byte[] authParams = Ber.EncodeOctets(authenticate ? new byte[12] : new byte[0]);
            byte[] usm = Ber.Tlv(Ber.Sequence, usmHead, authParams, Ber.EncodeOctets(new byte[0]));
            byte[] securityParameters = Ber.EncodeOctets(usm);
            byte[] scoped = Ber.Tlv(Ber.Sequence, Ber.EncodeOctets(engineId), Ber.EncodeOctets(new byte[0]), pdu);
            byte[] version = Ber.EncodeInteger(3);
            byte[] message = Ber.Tlv(Ber.Sequence, version, global, securityParameters, scoped);

            if (authenticate)
            {
                int offset = FindAuthOffset(message, version.Length + global.Length, usmHead.Length);
                using (var hmac = new HMACMD5(LocalizedKey(engineId)))
                {
                    byte[] digest = hmac.ComputeHash(message);
                    Buffer.BlockCopy(digest, 0, message, offset, 12);
                }
            }
            return message;
        }

        /// <summary>Where the 12 zero bytes of msgAuthenticationParameters lie in an encoded message.</summary>
        private static int FindAuthOffset(byte[] message, int beforeSecurity, int usmHeadLength)
        {
            int index = 0;
            BerElement outer = Ber.Read(message, ref index);
            index = outer.Offset + beforeSecurity;
            BerElement security = Ber.Read(message, ref index);
            index = security.Offset;
            BerElement usm = Ber.Read(message, ref index);
            return usm.Offset + usmHeadLength + 2;
        }

        /// <summary>The user's MD5 key localized to the agent's engine (RFC 3414 A.2.1).</summary>
        private byte[] LocalizedKey(byte[] engineId)
        {
            string keyFor = AuthenticationPassword + "|" + BitConverter.ToString(engineId);
            if (m_localizedKey != null && m_keyFor == keyFor)
            {
                return m_localizedKey;
            }
            byte[] password = Encoding.UTF8.GetBytes(AuthenticationPassword);
            byte[] ku;
            using (MD5 md5 = MD5.Create())
            {
                byte[] block = new byte[64];
                int index = 0;
                for (int count = 0; count < 1048576; count += 64)
                {
                    for (int i = 0; i < 64; i++)
                    {
                        block[i] = password[index++ % password.Length];
                    }
                    md5.TransformBlock(block, 0, 64, null, 0);
                }
                md5.TransformFinalBlock(new byte[0], 0, 0);
                ku = md5.Hash;
            }
            using (MD5 md5 = MD5.Create())
            {
                m_localizedKey = md5.ComputeHash(Concat(ku, engineId, ku));
            }
            m_keyFor = keyFor;
            return m_localizedKey;
        }

        private BerElement[] Exchange(byte[] message, int id, bool v3)
        {
            IPEndPoint source;
            return Exchange(message, id, v3, out source);
        }

        /// <summary>Sends a message and waits for the answer carrying the same request (or message) ID.</summary>
        private BerElement[] Exchange(byte[] message, int id, bool v3, out IPEndPoint source)
        {
            if (string.IsNullOrEmpty(RemoteHost))
            {
                throw new IPWorksSNMPException("No remote host");
            }
            IPAddress address;
            if (!IPAddress.TryParse(RemoteHost, out address))
            {
                address = Dns.GetHostAddresses(RemoteHost)[0];
            }
            if (m_client == null || m_client.Client.AddressFamily != address.AddressFamily)
            {
                Dispose();
                m_client = new UdpClient(address.AddressFamily);
            }
            m_client.Client.ReceiveTimeout = Timeout * 1000;
            m_client.Send(message, message.Length, new IPEndPoint(address, RemotePort));

            DateTime deadline = DateTime.UtcNow.AddSeconds(Timeout);
            while (true)
            {
                byte[] data;
                source = new IPEndPoint(IPAddress.Any, 0);
                try
                {
                    data = m_client.Receive(ref source);
                }
                catch (SocketException ex)
                {
                    if (ex.SocketErrorCode == SocketError.TimedOut)
                    {
                        throw new IPWorksSNMPException(301, "Timeout");
                    }
                    throw;
                }
                BerElement[] fields = TryParse(data);
                if (fields != null)
                {
                    BerElement idField = v3 ? fields[1].Children()[0] : (fields.Length > 2 ? fields[2].Children()[0] : null);
                    if (idField != null && idField.ToInteger() == id)
                    {
                        return fields;
                    }
                }
                if (Timeout > 0)
                {
                    int left = (int)(deadline - DateTime.UtcNow).TotalMilliseconds;
                    if (left <= 0)
                    {
                        throw new IPWorksSNMPException(301, "Timeout");
                    }
                    m_client.Client.ReceiveTimeout = left;
                }
            }
        }

        private static BerElement[] TryParse(byte[] data)
        {
            try
            {
                int index = 0;
                BerElement message = Ber.Read(data, ref index);
                return message.Tag == Ber.Sequence ? message.Children().ToArray() : null;
            }
            catch (IPWorksSNMPException)
            {
                return null;
            }
            catch (IndexOutOfRangeException)
            {
                return null;
            }
        }

        private static string DecodeValue(BerElement value)
        {
            switch (value.Tag)
            {
                case Ber.Integer:
                    return value.ToInteger().ToString();
                case Ber.OctetString:
                case 0x44: // Opaque
                    return Encoding.GetEncoding("ISO-8859-1").GetString(value.Content());
                case Ber.ObjectId:
                    return value.ToOid();
                case 0x40: // IpAddress
                    return string.Join(".", Array.ConvertAll(value.Content(), b => b.ToString()));
                case 0x41: // Counter32
                case 0x42: // Gauge32 / Unsigned32
                case 0x43: // TimeTicks
                case 0x46: // Counter64
                    return value.ToUnsigned().ToString();
                default: // NULL, noSuchObject, noSuchInstance, endOfMibView
                    return "";
            }
        }

        private static byte[] Concat(params byte[][] parts)
        {
            var ms = new MemoryStream();
            foreach (byte[] part in parts)
            {
                ms.Write(part, 0, part.Length);
            }
            return ms.ToArray();
        }
    }
}
