using System;
using System.IO;
using System.Threading.Tasks;
using TorroVia;
using TorroVia.Encoding.Asn;
using Xunit;

namespace ValreVex.Tests
{
    public class TorroViaTests
    {
        [Fact]
        public void SequenceOfIntegersAndStringIsReadBack()
        {
            AsnSequence sequence = new AsnSequence();
            sequence.AsnObjects.Add(new AsnInteger(-129));
            sequence.AsnObjects.Add(new AsnInteger(300));
            sequence.AsnObjects.Add(new AsnOctetString("public"));

            AsnApplication message = new AsnApplication();
            message.AsnObjects.Add(sequence);
            byte[] encoded = message.Encode();
            Assert.Equal(new byte[] { 0x02, 0x02, 0xFF, 0x7F }, new AsnInteger(-129).Encode());

            AsnApplication read = new AsnApplication();
            read.Decode(new ByteBuffer(encoded, true));
            AsnSequence decoded = (AsnSequence)read.AsnObjects[0];

            Assert.Equal(3, decoded.AsnObjects.Count);
            Assert.Equal(-129, ((AsnInteger)decoded.AsnObjects[0]).Value);
            Assert.Equal(300, ((AsnInteger)decoded.AsnObjects[1]).Value);
            Assert.Equal("public", ((AsnOctetString)decoded.AsnObjects[2]).Value);
        }

        [Fact]
        public void TruncatedIntegerIsRefused()
        {
            byte[] truncated = { 0x02, 0x04, 0x01, 0x02 };
            Assert.Throws<AsnException>(() => new AsnInteger().Decode(new ByteBuffer(truncated, true)));
            Assert.Throws<AsnException>(() => new AsnSequence().Decode(new ByteBuffer(new byte[] { 0x02, 0x01, 0x05 }, true)));
        }

        [Fact]
        public void EmptySequenceAndSetLeaveTheElementsAfterThem()
        {
            AsnApplication message = new AsnApplication();
            message.AsnObjects.Add(new AsnSequence());
            message.AsnObjects.Add(new AsnSet());
            message.AsnObjects.Add(new AsnInteger(5));

            AsnApplication read = new AsnApplication();
            read.Decode(new ByteBuffer(message.Encode(), true));

            Assert.Equal(3, read.AsnObjects.Count);
            Assert.Equal(0, Assert.IsType<AsnSequence>(read.AsnObjects[0]).AsnObjects.Count);
            Assert.Equal(0, Assert.IsType<AsnSet>(read.AsnObjects[1]).AsnObjects.Count);
            Assert.Equal(5, Assert.IsType<AsnInteger>(read.AsnObjects[2]).Value);
        }

        [Fact]
        public void NegativeIntegerInMinimalFormIsDecodedNegative()
        {
            Assert.Equal(-1, BasicEncodingRules.ToInteger32(new MemoryStream(new byte[] { 0x01, 0xFF })));
            Assert.Equal(200u, BasicEncodingRules.ToUnsignedInteger32(new MemoryStream(new byte[] { 0x01, 0xC8 })));
        }

        [Fact]
        public void OidEndingInsideASubidentifierIsRefused()
        {
            Assert.Equal("1.3.6.1", BasicEncodingRules.ToOID(new MemoryStream(new byte[] { 0x03, 0x2B, 0x06, 0x01 })));

            Task<string> truncated = Task.Run(() => BasicEncodingRules.ToOID(new MemoryStream(new byte[] { 0x03, 0x2B, 0x06, 0x81 })));
            Assert.True(((IAsyncResult)truncated).AsyncWaitHandle.WaitOne(5000), "the decoder hangs");
            Assert.IsType<EndOfStreamException>(truncated.Exception.InnerException);
        }
    }
}
