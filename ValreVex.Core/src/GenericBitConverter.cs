/*
 * Converts the primitive types bool, byte, char, short, ushort, int, uint, long, ulong, float and
 * double to and from bytes, choosing the conversion by the static generic type argument. Four
 * lookup tables keyed by Type hold one lambda per supported type: one table for byte-array
 * encoding, one for byte-array decoding, one for stream writing and one for stream reading. Every
 * public method first calls Initialize so the tables exist, then looks up typeof(T) and either
 * invokes the matching lambda or throws UnsupportedTypeException.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace ValreVex.Core
{
    /// <summary>
    /// Generic wrapper for <see cref="BitConverter"/>
    /// </summary>
    public static class GenericBitConverter
    {
        /// <summary>
        /// The delegates take or return object so that one dictionary can hold lambdas for all
        /// eleven value types, and each lambda casts back to its own type.
        /// </summary>
        private delegate byte[] GetBytesDelegate(object value);
        private delegate object GetValueDelegate(byte[] buffer, int startIndex);
        private delegate object ReadValueDelegate(BinaryReader br);
        private delegate void WriteValueDelegate(object value, BinaryWriter bw);

        /// <summary>
        /// Set only after all four tables are filled and read only inside the lock, so a caller
        /// never sees a partly built set of tables.
        /// </summary>
        private static bool s_initialized;

        /// <summary>
        /// Keys are exact types and lookups use typeof(T), so a boxed int passed with T = object
        /// finds no entry and throws.
        /// </summary>
        private static IDictionary<System.Type, GetBytesDelegate> s_getBytes;
        private static IDictionary<System.Type, GetValueDelegate> s_getValue;
        private static IDictionary<System.Type, WriteValueDelegate> s_writeValue;
        private static IDictionary<System.Type, ReadValueDelegate> s_readValue;
        /// <summary>
        /// Guards the one-time fill in Initialize; every public call takes it briefly because the
        /// flag is checked inside the lock, not before it.
        /// </summary>
        private static object s_lock = new object();

        private static void Initialize()
        {
            lock (s_lock)
            {
                #region GetBytes
                // The first caller builds the tables; later callers find the flag set and leave
                // without rebuilding.
                if (!s_initialized)
                {
                    s_getBytes = new Dictionary<System.Type, GetBytesDelegate>();
                    {
                        // BitConverter lays out multi-byte values in the machine's byte order
                        // (BitConverter.IsLittleEndian), so these arrays match only between
                        // machines of the same endianness.
                        s_getBytes.Add(typeof(bool), v => BitConverter.GetBytes((bool)v));
                        // BitConverter has no byte overload, so byte goes through the private
                        // GetBytes(byte), which returns a one-element array.
                        s_getBytes.Add(typeof(byte), v => GetBytes((byte)v));
                        s_getBytes.Add(typeof(char), v => BitConverter.GetBytes((char)v));
                        s_getBytes.Add(typeof(short), v => BitConverter.GetBytes((short)v));
                        s_getBytes.Add(typeof(ushort), v => BitConverter.GetBytes((ushort)v));
                        s_getBytes.Add(typeof(int), v => BitConverter.GetBytes((int)v));
                        s_getBytes.Add(typeof(uint), v => BitConverter.GetBytes((uint)v));
                        s_getBytes.Add(typeof(long), v => BitConverter.GetBytes((long)v));
                        s_getBytes.Add(typeof(ulong), v => BitConverter.GetBytes((ulong)v));
                        s_getBytes.Add(typeof(float), v => BitConverter.GetBytes((float)v));
                        s_getBytes.Add(typeof(double), v => BitConverter.GetBytes((double)v));
                    }
                    #endregion

                    #region GetValue
                    s_getValue = new Dictionary<System.Type, GetValueDelegate>();
                    {
                        s_getValue.Add(typeof(bool), (b, s) => BitConverter.ToBoolean(b, s));
                        // BitConverter has no ToByte either, so the private ToByte reads the
                        // single byte at startIndex with its own range check.
                        s_getValue.Add(typeof(byte), (b, s) => ToByte(b, s));
                        s_getValue.Add(typeof(char), (b, s) => BitConverter.ToChar(b, s));
                        s_getValue.Add(typeof(short), (b, s) => BitConverter.ToInt16(b, s));
                        s_getValue.Add(typeof(ushort), (b, s) => BitConverter.ToUInt16(b, s));
                        s_getValue.Add(typeof(int), (b, s) => BitConverter.ToInt32(b, s));
                        s_getValue.Add(typeof(uint), (b, s) => BitConverter.ToUInt32(b, s));
                        s_getValue.Add(typeof(long), (b, s) => BitConverter.ToInt64(b, s));
                        s_getValue.Add(typeof(ulong), (b, s) => BitConverter.ToUInt64(b, s));
                        s_getValue.Add(typeof(float), (b, s) => BitConverter.ToSingle(b, s));
                        s_getValue.Add(typeof(double), (b, s) => BitConverter.ToDouble(b, s));
                    }
                    #endregion

                    #region WriteValue
                    s_writeValue = new Dictionary<System.Type, WriteValueDelegate>();
                    {
                        // BinaryWriter writes numbers little-endian on every platform and writes
                        // char through the writer's text encoding, so its byte order and counts
                        // can differ from what GetBytes produces.
                        s_writeValue.Add(typeof(bool), (v, w) => w.Write((bool)v));
                        s_writeValue.Add(typeof(byte), (v, w) => w.Write((byte)v));
                        s_writeValue.Add(typeof(char), (v, w) => w.Write((char)v));
                        s_writeValue.Add(typeof(short), (v, w) => w.Write((short)v));
                        s_writeValue.Add(typeof(ushort), (v, w) => w.Write((ushort)v));
                        s_writeValue.Add(typeof(int), (v, w) => w.Write((int)v));
                        s_writeValue.Add(typeof(uint), (v, w) => w.Write((uint)v));
                        s_writeValue.Add(typeof(long), (v, w) => w.Write((long)v));
                        s_writeValue.Add(typeof(ulong), (v, w) => w.Write((ulong)v));
                        s_writeValue.Add(typeof(float), (v, w) => w.Write((float)v));
                        s_writeValue.Add(typeof(double), (v, w) => w.Write((double)v));
                    }
                    #endregion

                    #region ReadValue
                    s_readValue = new Dictionary<System.Type, ReadValueDelegate>();
                    {
                        s_readValue.Add(typeof(bool), r => r.ReadBoolean());
                        s_readValue.Add(typeof(byte), r => r.ReadByte());
                        s_readValue.Add(typeof(char), r => r.ReadChar());
                        s_readValue.Add(typeof(short), r => r.ReadInt16());
                        s_readValue.Add(typeof(ushort), r => r.ReadUInt16());
                        s_readValue.Add(typeof(int), r => r.ReadInt32());
                        s_readValue.Add(typeof(uint), r => r.ReadUInt32());
                        s_readValue.Add(typeof(long), r => r.ReadInt64());
                        s_readValue.Add(typeof(ulong), r => r.ReadUInt64());
                        s_readValue.Add(typeof(float), r => r.ReadSingle());
                        s_readValue.Add(typeof(double), r => r.ReadDouble());
                    }
                    #endregion

                    // Set last, after all four dictionaries are assigned; if an Add threw, the
                    // flag stays false and the next call rebuilds from scratch.
                    s_initialized = true;
                }
            }
        }

        /// <summary>
        /// Wrapper for <see cref="BitConverter.GetBytes(bool)" />. Generic version allows selecting which version to use.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="value"></param>
        /// <returns></returns>
        public static byte[] GetBytes<T>(T value)
        {
            Initialize();
            System.Type type = typeof(T);
            // A type with no entry, such as string, decimal or int?, falls through to
            // UnsupportedTypeException.
            if (s_getBytes.ContainsKey(type))
                return s_getBytes[type](value);
            throw new UnsupportedTypeException(type);
        }

        /// <summary>
        /// Get value from buffer at start index
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="buffer"></param>
        /// <returns></returns>
        public static T GetValue<T>(byte[] buffer, int startIndex)
        {
            Initialize();
            System.Type type = typeof(T);
            // The boxed result always unboxes cleanly to T because the entry for typeof(T) returns
            // that exact type. BitConverter checks bounds, e.g. GetValue<int>(new byte[3], 0)
            // throws because four bytes are needed.
            if (s_getValue.ContainsKey(type))
                return (T)s_getValue[type](buffer, startIndex);
            throw new UnsupportedTypeException(type);
        }

        /// <summary>
        /// Get Value from Buffer from position 0.
        /// </summary>
        /// <typeparam name="T">System Type</typeparam>
        /// <param name="buffer"></param>
        /// <returns></returns>
        public static T GetValue<T>(byte[] buffer)
        {
            // Decodes from index 0, for buffers that hold a single value at their start.
            return GetValue<T>(buffer, 0);
        }

        /// <summary>
        /// Writes a value into a stream.
        /// </summary>
        /// <typeparam name="T">System Type</typeparam>
        /// <param name="value">Value to write</param>
        /// <param name="writer">Writer the value is written to</param>
        public static void WriteValue<T>(T value, BinaryWriter writer)
        {
            // The null check comes before Initialize, so a null writer throws
            // ArgumentNullException even when T is unsupported.
            if (writer == null)
                throw new System.ArgumentNullException("writer");
            Initialize();
            System.Type type = typeof(T);
            if (s_writeValue.ContainsKey(type))
            {
                s_writeValue[type](value, writer);
                return;
            }
            throw new UnsupportedTypeException(type);
        }

        /// <summary>
        /// Extracts a value from a stream.
        /// </summary>
        /// <typeparam name="T">System Type</typeparam>
        /// <param name="reader"></param>
        /// <returns>The value read from the stream</returns>
        public static T ReadValue<T>(BinaryReader reader)
        {
            if (reader == null)
                throw new System.ArgumentNullException("reader");
            Initialize();
            System.Type type = typeof(T);
            // Each read advances the stream by the value's size, so ReadValue calls must match the
            // order and types of the WriteValue calls that produced the data.
            if (s_readValue.ContainsKey(type))
                return (T)s_readValue[type](reader);
            throw new UnsupportedTypeException(type);
        }

        private static byte ToByte(byte[] buffer, int startIndex)
        {
            if (buffer == null)
                throw new System.ArgumentNullException("buffer");
            // Valid indexes run from 0 to Length-1, so an empty buffer always throws
            // ArgumentOutOfRangeException.
            if (startIndex < 0 || startIndex >= buffer.Length)
                throw new System.ArgumentOutOfRangeException("startIndex");
            return buffer[startIndex];
        }

        /// <summary>
        /// The table lambda passes a byte, and overload resolution prefers this non-generic method
        /// over GetBytes&lt;T&gt;.
        /// </summary>
        private static byte[] GetBytes(byte value)
        {
            return new byte[] { value };
        }
    }
}
