/*
 * Decodes and encodes a run of ASN.1 objects through a registry that maps a one-byte tag to the
 * AsnObjectBase subclass handling it. Decode peeks at each leading tag and creates a fresh object
 * of the registered type. That object consumes its own bytes, and the results are collected in
 * AsnObjects. Encode concatenates each collected object's encoding in list order. The constructor
 * registers the built-in universal types plus tag 0, and callers can add or remove mappings
 * afterwards.
 */
using System;
using System.IO;
using System.Collections;

namespace TorroVia.Encoding.Asn
{
    public class AsnApplication
    {
        /// <summary>
        /// Keys are boxed UInt32 values. Every entry point takes a UInt32, so byte tags are widened
        /// before boxing and lookups match the stored keys.
        /// </summary>
        private Hashtable _tagtable = new Hashtable();
        private AsnObjectCollection _objects = new AsnObjectCollection();

        public AsnApplication()
        {
            RegisterAsnType(AsnType.Integer,typeof(AsnInteger));
            RegisterAsnType(AsnType.Null,typeof(AsnNull));
            RegisterAsnType(AsnType.ObjectIdentifier,typeof(AsnObjectIdentifier));
            RegisterAsnType(AsnType.OctetString,typeof(AsnOctetString));
            RegisterAsnType(AsnType.Sequence,typeof(AsnSequence));
            RegisterAsnType(AsnType.SetOf,typeof(AsnSet));
            RegisterAsnType(0,typeof(AsnSpecialZero));
        }

        /// <summary>
        /// Walks the BaseType chain and returns true only for a strict descendant of AsnObjectBase.
        /// AsnObjectBase itself and unrelated types return false, and a null type throws on the
        /// first BaseType access.
        /// </summary>
        private bool IsAsnObject( Type type )
        {
            Boolean result = false;
            Type    current  = type;
            Boolean done    = false;

            while( !done ) {
                if( current.BaseType == null ) {
                    done = true;
                }
                else if( current.BaseType == typeof(AsnObjectBase) ) {
                     result = true;
                     done   = true;
                }
                else {
                    current = current.BaseType;
                }
            }

            return result;
        }

        /// <summary>
        /// Each tag can be registered once; registering the same tag again throws instead of
        /// replacing the earlier type.
        /// </summary>
        public void RegisterAsnType( UInt32 asntype, Type type )
        {
            if( IsAsnObject(type) ) {
                if( !_tagtable.ContainsKey(asntype) ) {
                    _tagtable.Add(asntype,type);
                }
                else {
                    throw new AsnException("Asn type " + asntype.ToString("X") + " already registered.");
                }
            }
            else {
                throw new AsnException("The type is not a decendent of AsnObjectBase.");
            }
        }

        public void UnregisterAsnType( UInt32 asntype )
        {
            if( _tagtable.ContainsKey(asntype) ) {
                _tagtable.Remove(asntype);
            }
            else {
                throw new AsnException("Asn type " + asntype.ToString("X") + " not registered.");
            }
        }

        public AsnObjectBase CreateAsnObjectFromTag( UInt32 asntype )
        {
            AsnObjectBase result = null;
            
            if( _tagtable.ContainsKey(asntype) ) {
                Type type = (Type) _tagtable[asntype];

                // Activator needs a public parameterless constructor on the registered type, and
                // Application is set to this registry before the object is returned.
                result = (AsnObjectBase) Activator.CreateInstance(type);
                result.Application = this;
            }
            else {
                throw new AsnException("Asn type " + asntype.ToString("X") + " not registered.");
            }
            
            return result;
        }

        public AsnObjectCollection AsnObjects
        {
            get
            {
                return _objects;
            }
        }

        public int Encode( Stream stream )
        {
            int result = 0;
            byte[] buffer = Encode();
            
            if( buffer != null ) {
                stream.Write(buffer, 0, buffer.Length);
                result = buffer.Length;
            }

            return result;
        }

        public byte[] Encode()
        {
            ByteBuffer bytebuffer = new ByteBuffer();

            foreach( AsnObjectBase b in _objects ) {
                bytebuffer.Write(b.Encode());
            }

            return bytebuffer.Cut(0,bytebuffer.Length);
        }

        public void Decode( ByteBuffer buffer )
        {
            byte asntype = 0;

            // The list is cleared before decoding, so an exception partway through leaves only the
            // objects decoded so far.
            _objects.Clear();

            while( buffer.Length > 0 ) {
                // The tag is peeked without removing it, because each object's Decode reads and
                // checks the tag itself. The loop ends only once those Decode calls have consumed
                // the whole buffer.
                asntype = AsnType.Decode(buffer,false);
                AsnObjectBase parentasnobj = CreateAsnObjectFromTag(asntype);

                if( parentasnobj != null ) {
                    parentasnobj.Decode(buffer);
                    _objects.Add(parentasnobj);
                }
                else {
                    throw new AsnException("Unknown ASN.1 Type: " + asntype.ToString("X"));
                }
            }
        }
    }
}
