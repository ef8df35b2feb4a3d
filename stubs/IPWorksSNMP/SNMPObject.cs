// Stand-in for nsoftware IPWorksSNMP (README): the types the program uses beside Snmpmgr.
using System;
using System.Collections.Generic;
using System.Text;

namespace nsoftware.IPWorksSNMP
{
    /// <summary>The SNMP versions a manager can speak; the program stores them as 1, 2 and 3.</summary>
    public enum SnmpmgrSNMPVersions
    {
        snmpverV1 = 1,
        snmpverV2c = 2,
        snmpverV3 = 3,
    }

    /// <summary>The type of value an object carries in a request (a GET carries none).</summary>
    public enum SNMPObjectTypes
    {
        otNull = 5,
    }

    /// <summary>One variable binding: an OID and, after a response, its value as text.</summary>
    public class SNMPObject
    {
        public SNMPObject(string oid, byte[] value, SNMPObjectTypes objectType)
        {
            Oid = oid;
            Value = Encoding.GetEncoding("ISO-8859-1").GetString(value ?? new byte[0]);
        }

        /// <summary>The object identifier in dotted form.</summary>
        public string Oid { get; set; }

        /// <summary>
        /// The value as text: numbers in decimal, OIDs and IP addresses dotted, octet strings as
        /// their characters; empty for NULL and for the v2c noSuchObject/noSuchInstance/endOfMibView markers.
        /// </summary>
        public string Value { get; set; }

        public override string ToString()
        {
            return Value;
        }
    }

    /// <summary>The objects of the next request; after a response they hold the values returned.</summary>
    public class SNMPObjectList : List<SNMPObject>
    {
    }

    public class SnmpmgrResponseEventArgs : EventArgs
    {
        public SnmpmgrResponseEventArgs(int requestId, int errorStatus, int errorIndex, string sourceAddress, int sourcePort)
        {
            RequestId = requestId;
            ErrorStatus = errorStatus;
            ErrorIndex = errorIndex;
            SourceAddress = sourceAddress;
            SourcePort = sourcePort;
        }

        public int RequestId { get; private set; }
        public int ErrorStatus { get; private set; }
        public int ErrorIndex { get; private set; }
        public string SourceAddress { get; private set; }
        public int SourcePort { get; private set; }
    }

    public class SnmpmgrTrapEventArgs : EventArgs
    {
        public SnmpmgrTrapEventArgs(string trapOid, string sourceAddress, int sourcePort)
        {
            TrapOID = trapOid;
            SourceAddress = sourceAddress;
            SourcePort = sourcePort;
        }

        public string TrapOID { get; private set; }
        public string SourceAddress { get; private set; }
        public int SourcePort { get; private set; }
    }

    /// <summary>Raised for a timeout, an error status from the agent or a message that can't be read.</summary>
    public class IPWorksSNMPException : Exception
    {
        public IPWorksSNMPException(string message) : base(message)
        {
        }

        public IPWorksSNMPException(int code, string message) : base(message)
        {
            Code = code;
        }

        public int Code { get; private set; }
    }
}
