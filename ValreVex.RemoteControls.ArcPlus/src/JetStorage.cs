/*
 * Moves Jet data between the unit's macros and a chain of ArcxJetMap parameters, each holding one
 * SegmentSize block. Load polls the site for block 0 and reads its leading 16-bit size to work out
 * how many more blocks to poll. Read then splits the joined bytes into per-macro records, and
 * LoadFromArcData does the same from parameters already held in ArcData. Save packs flowchart
 * macros into records, prefixes the total size, cuts the result into blocks and writes them back.
 * m_segments is working state that Load, LoadFromArcData and Save each clear first.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.IO;
using ValreVex.RemoteControls.ArcPlus.Protocol;
using ValreVex.RemoteControls.ObjectModel;
using ValreVex.Core;
using ValreVex.Core.ApplicationEvents;
using System.Windows.Forms;
using System.Threading;


namespace ValreVex.RemoteControls.ArcPlus
{
    /// <summary>
    /// Handles the action of transferring Jet storage
    /// </summary>
    public sealed class JetStorage
    {
        #region Variable declarations
        /// <summary>
        /// Size of each segment used to store Jet information
        /// </summary>
        public const int SegmentSize = 192;

        /// <summary>
        /// Max size of Jet storage information
        /// </summary>
        public const int MaxSize = 16384 * 3;

        public const string MinVersion = "2.2.0.0";

        /// <summary>
        /// Object to the unit that created this storage controller
        /// </summary>
        public ArcPlusUnit MyArcPlus { get; private set; }

        /// <summary>
        /// List of data segments 
        /// </summary>
        private List<byte[]> m_segments = new List<byte[]>();
        #endregion

        #region Constructors
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="myArcPlus">Reference to the ArcPlus unit managing this storage</param>
        public JetStorage(ArcPlusUnit myArcPlus)
        {
            this.MyArcPlus = myArcPlus;
        }
        #endregion

        #region Public members
        /// <summary>
        /// Downloads Jet storage information from remote site into macros
        /// </summary>
        public void Load()
        {
            try
            {
                m_segments.Clear();
                // Block 0 is registered and polled alone first because its size header decides how
                // many further blocks exist.
                Pid pid = new Pid(PidParameter.ArcxJetMap, 0);
                MyArcPlus.ArcData.RegisterPid(pid);
                GetData();
                m_segments.Add(MyArcPlus.ArcData[pid].Data);
                // up to 64k
                int pidCount = (int)Math.Ceiling((BitConverter.ToUInt16(m_segments[0], 0) + 2) / (double)SegmentSize);
                if (pidCount > 1)
                {
                    // The remaining blocks are registered together so one GetData round polls them
                    // all, and tmpList keeps them in index order for m_segments.
                    List<Pid> tmpList = new List<Pid>();
                    for (int i = 1; i < pidCount; i++)
                    {
                        Pid tmpPid = new Pid(PidParameter.ArcxJetMap, (ushort)i);
                        tmpList.Add(tmpPid);
                        MyArcPlus.ArcData.RegisterPid(tmpPid);
                    }
                    GetData();
                    foreach (var tmpPid in tmpList)
                    {
                        m_segments.Add(MyArcPlus.ArcData[tmpPid].Data);
                    }
                }
                Read();
            }
            catch (TimeoutException)
            {
                // A timeout is passed to the caller as a connection failure instead of being
                // logged and turned into empty Jet data like other errors.
                throw;
            }
            catch (Exception ex)
            {
                // Malformed Jet data is logged and leaves every macro without Jet data rather than
                // stale or partial data; it does not stop the connection.
                ApplicationLog.WriteEntry(ex);
                foreach (ArcPlusMacro m in MyArcPlus.Macros)
                {
                    m.JetData = new byte[] { };
                }
            }
        }

        public void Clear()
        {
            // Only block 0 is removed; that is enough for LoadFromArcData to find no Jet data,
            // since it checks only that block.
            MyArcPlus.ArcData.Remove(new ArcParameter(new Pid(PidParameter.ArcxJetMap, 0), MyArcPlus.ArcData));
            foreach (ArcPlusMacro m in MyArcPlus.Macros)
            {
                m.JetData = new byte[] { };
            }
        }

        public void LoadFromArcData()
        {
            m_segments.Clear();
            Pid pid = new Pid(PidParameter.ArcxJetMap, 0);
            // Only block 0 is checked here; later blocks are read through the indexer without a
            // check, and unlike Load no exception is caught.
            if (MyArcPlus.ArcData.Contains(pid))
            {
                m_segments.Add(MyArcPlus.ArcData[pid].Data);
                // up to 64k
                int pidCount = (int)Math.Ceiling((BitConverter.ToUInt16(m_segments[0], 0) + 2) / (double)SegmentSize);
                if (pidCount > 1)
                {
                    List<Pid> tmpList = new List<Pid>();
                    for (int i = 1; i < pidCount; i++)
                    {
                        Pid tmpPid = new Pid(PidParameter.ArcxJetMap, (ushort)i);
                        tmpList.Add(tmpPid);
                    }
                    foreach (var tmpPid in tmpList)
                    {
                        m_segments.Add(MyArcPlus.ArcData[tmpPid].Data);
                    }
                }
                Read();
            }
            else
            {
                foreach (ArcPlusMacro m in MyArcPlus.Macros)
                {
                    m.JetData = new byte[] { };
                }
            }
        }
        #endregion
        #region Private member methods
        /// <summary>
        /// Reads segment data from primitive format into each flowchart
        /// </summary>
        private void Read()
        {
            int size = BitConverter.ToUInt16(m_segments[0], 0);
            List<byte> byteList = new List<byte>();
            foreach (var seg in m_segments)
            {
                byteList.AddRange(seg);
            }
            // The blocks are joined first so a record may span a block boundary; the zero padding
            // at the end of the last block lies past the size.
            using (MemoryStream ms = new MemoryStream(byteList.ToArray()))
            {
                using (BinaryReader br = new BinaryReader(ms))
                {
                    size = br.ReadUInt16();
                    int curOffset = 2;
                    // Each record is a macro index byte, a signed 16-bit length and that many
                    // bytes; curOffset starts at 2 for the header, and a 10-byte record adds 13.
                    while (curOffset < size)
                    {
                        byte macro = br.ReadByte();
                        Int16 length = br.ReadInt16();
                        curOffset += 3;
                        // A bad index or length raises InvalidDataException, which Load logs and
                        // turns into empty Jet data for every macro.
                        if (macro >= MyArcPlus.Macros.Count)
                        {
                            throw new InvalidDataException("Jet data refers to a macro that does not exist.");
                        }
                        // Checking against the bytes left in the stream means ReadBytes below
                        // always gets the full record.
                        if (length < 0 || length > ms.Length - ms.Position)
                        {
                            throw new InvalidDataException("Jet data record length is out of range.");
                        }
                        ((ArcPlusMacro)MyArcPlus.Macros[(int)macro]).JetData = br.ReadBytes(length);
                        curOffset += length;
                    }
                }
            }
        }

        /// <summary>
        /// Read jet values from remote site to storage object
        /// </summary>
        private void GetData()
        {
            // Flushing the queue after PollUninitialized sends the requests; the loop then spins
            // until every registered parameter is filled or the receive timeout expires.
            MyArcPlus.ArcData.PollUninitialized(MyArcPlus.MySite.Connection, MyArcPlus.SiteLetter);
            MyArcPlus.MySite.Connection.FlushQueue();
            while (MyArcPlus.ArcData.Uninitialized)
            {
                if (MyArcPlus.MySite.Connection.ReceiveTimeoutExpired())
                {
                    throw new TimeoutException("Timeout downloading Jet data.");
                }
            }
        }

        /// <summary>
        /// Encodes jet information into segments &  uploads data to remote unit
        /// </summary>
        public void Save()
        {
            byte[] data;
            byte[] sizeAsByteArray;
            byte[] finalData;
            int port;

            using (MemoryStream ms = new MemoryStream())
            {
                using (BinaryWriter bw = new BinaryWriter(ms))
                {
                    // Only flowchart macros are written, so other macros have no record and keep
                    // their current JetData on a later load.
                    foreach (ArcPlusMacro m in MyArcPlus.Macros)
                    {
                        if (m.IsFlowchart)
                        {
                            bw.Write((Byte)m.MacroNumber);
                            // The length is written as Int16 to match the ReadInt16 in Read.
                            bw.Write((Int16)m.JetData.Length);
                            bw.Write(m.JetData);
                        }
                    }
                    data = ms.ToArray();
                }
            }
            // The size header counts only the record bytes, which is why loading adds 2 back.
            sizeAsByteArray = BitConverter.GetBytes((ushort)data.Length);
            finalData = new byte[sizeAsByteArray.Length + data.Length];
            Buffer.BlockCopy(sizeAsByteArray, 0, finalData, 0, sizeAsByteArray.Length);
            Buffer.BlockCopy(data, 0, finalData, sizeAsByteArray.Length, data.Length);

            m_segments.Clear();

            // Every block is a full SegmentSize array; 400 bytes gives blocks at 0, 192 and 384,
            // the last holding 16 data bytes and 176 zeros.
            for (port = 0; port < finalData.Length; port += SegmentSize)
            {
                byte[] newSeg = new byte[SegmentSize];
                int newSize = Math.Min(finalData.Length - port, SegmentSize);
                Buffer.BlockCopy(finalData, port, newSeg, 0, newSize);
                m_segments.Add(newSeg);
            }

            for (int i = 0; i < m_segments.Count; i++)
            {
                // GetOrCreateArcParameter lets a save need more blocks than were loaded;
                // WriteDirty is called once after all blocks are set.
                MyArcPlus.ArcData.GetOrCreateArcParameter(new Pid(PidParameter.ArcxJetMap, (ushort)i)).SetData(m_segments[i]);
            }
            MyArcPlus.ArcData.WriteDirty(MyArcPlus.MySite.Connection, MyArcPlus.SiteLetter);
        }
        #endregion


    }
}
