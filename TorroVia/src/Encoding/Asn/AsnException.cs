/*
 * Exception thrown for ASN.1 registry errors, unknown tags and truncated input.
 */
using System;

namespace TorroVia.Encoding.Asn
{
    public class AsnException : ApplicationException
    {
        public AsnException( string message ) : base(message)
        {
        }
    }
}
