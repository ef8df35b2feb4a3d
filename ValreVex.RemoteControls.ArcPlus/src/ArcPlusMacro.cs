using System;
using System.Collections.ObjectModel;
using ValreVex.RemoteControls.ArcPlus.Protocol;
using ValreVex.RemoteControls.ArcPlus.Protocol.Messages;
using ValreVex.RemoteControls.ObjectModel;

namespace ValreVex.RemoteControls.ArcPlus
{
    /// <summary>
    /// One nine-byte line of a macro's code, read from and written into the macro's MacroCode PID.
    /// </summary>
    public class MacroLine
    {
        private readonly ArcPlusMacro m_macro;
        private readonly int m_index;

        internal MacroLine(ArcPlusMacro macro, int index)
        {
            m_macro = macro;
            m_index = index;
        }

        public byte[] Code
        {
            get { return m_macro.GetLine(m_index); }
            set { m_macro.SetLine(m_index, value); }
        }
    }

    /// <summary>
    /// One of the unit's macros. Its values live in the unit's PID dictionary under the macro
    /// number.
    /// </summary>
    public class ArcPlusMacro : Macro<ArcPlusUnit>, ISettings
    {
        public ArcPlusMacro(ArcPlusUnit myUnit)
            : base(myUnit)
        {
        }

        public ushort PidChannelNumber
        {
            get { return (ushort)MacroNumber; }
        }

        public PidDictionary ArcData
        {
            get { return MyUnit.ArcData; }
        }

        public void RefreshData()
        {
            ArcData.RefreshPidProperties(this);
        }

        public void CreateDefaultData()
        {
            ArcData.CreateDefaultPidProperties(this);
        }

        public void PrepareData()
        {
        }

        [PidProperty(PidParameter.MacroCurrentState, 1)]
        public MacroStatus Status
        {
            get { return (MacroStatus)ArcData[PidParameter.MacroCurrentState, this].ToByte(); }
            set { ArcData[PidParameter.MacroCurrentState, this].SetData((byte)value); }
        }

        /// <summary>Off, done, error and unread count as not running; every other state is a step of a run.</summary>
        public override bool Running
        {
            get
            {
                MacroStatus status = Status;
                return status != MacroStatus.Off && status != MacroStatus.MacroDone
                    && status != MacroStatus.Error && status != MacroStatus.Uninitialized;
            }
        }

        public override void Run()
        {
            SendCommand(PidParameter.MacroStart);
        }

        public override void Stop()
        {
            SendCommand(PidParameter.MacroStop);
        }

        private void SendCommand(PidParameter command)
        {
            MyUnit.SendCommand(new MsgSetParameter(new Pid(command, PidChannelNumber), new byte[0]));
        }

        /// <summary>Each macro line is a nine-byte command record (a MacroCommand).</summary>
        private const int LineLength = 9;

        /// <summary>The macro's lines as the unit holds them.</summary>
        [PidProperty(PidParameter.MacroCode, 0)]
        public byte[] Code
        {
            get { return ArcData[PidParameter.MacroCode, this].Data; }
            set { ArcData[PidParameter.MacroCode, this].SetData(value); }
        }

        public int LineCount
        {
            get
            {
                byte[] code = Code;
                return code == null ? 0 : code.Length / LineLength;
            }
        }

        /// <summary>Asks the unit for the macro's lines once, so LineCount follows the unit.</summary>
        public void RefreshLineCount()
        {
            MyUnit.MySite.Connection.QueueMessage(new MsgSubscribeOneShot(new Pid(PidParameter.MacroCode, PidChannelNumber)), MyUnit.SiteLetter);
        }

        /// <summary>
        /// The macro's lines, one for each line number a one-byte goto can name. A line past the end
        /// of the code reads blank; writing it lengthens the code, unless it is written blank.
        /// </summary>
        public ReadOnlyCollection<MacroLine> Lines
        {
            get
            {
                if (m_lines == null)
                {
                    MacroLine[] lines = new MacroLine[256];
                    for (int i = 0; i < lines.Length; i++)
                        lines[i] = new MacroLine(this, i);
                    m_lines = new ReadOnlyCollection<MacroLine>(lines);
                }
                return m_lines;
            }
        }

        private ReadOnlyCollection<MacroLine> m_lines;

        private byte[] StoredCode
        {
            get
            {
                Pid pid = new Pid(PidParameter.MacroCode, PidChannelNumber);
                return ArcData.Contains(pid) ? ArcData[pid].Data : null;
            }
        }

        internal byte[] GetLine(int index)
        {
            byte[] line = new byte[LineLength];
            byte[] code = StoredCode;
            if (code != null && (index + 1) * LineLength <= code.Length)
                Buffer.BlockCopy(code, index * LineLength, line, 0, LineLength);
            return line;
        }

        internal void SetLine(int index, byte[] line)
        {
            if (line == null) throw new ArgumentNullException("line");
            byte[] code = StoredCode ?? new byte[0];
            int end = (index + 1) * LineLength;
            if (end > code.Length)
            {
                // A blank line past the end is what the unit reads there already.
                if (Array.TrueForAll(line, b => b == 0))
                    return;
                Array.Resize(ref code, end);
            }
            else
            {
                code = (byte[])code.Clone();
            }
            Buffer.BlockCopy(line, 0, code, index * LineLength, Math.Min(line.Length, LineLength));
            ArcData.GetOrCreateArcParameter(new Pid(PidParameter.MacroCode, PidChannelNumber)).SetData(code);
        }

        /// <summary>
        /// How the macro is started on the unit; with Interval, the seconds or the time the
        /// schedule names. The Jet designer sets them with a flowchart and reads them back; the
        /// code gives no layout of the unit's schedule PIDs, so they stay with this object.
        /// </summary>
        public MacroScheduleType ScheduleType { get; set; }

        public uint Interval { get; set; }

        public bool RunAtStartup { get; set; }

        /// <summary>The flowchart this macro was compiled from, kept in the unit's Jet storage; empty when none.</summary>
        public byte[] JetData { get; set; }

        public bool IsFlowchart
        {
            get { return JetData != null && JetData.Length > 0; }
        }

        private int m_updateListeners;

        /// <summary>Reference-counted listeners; the first true subscribes to the macro's state.</summary>
        public bool UpdatesEnabled
        {
            get { return m_updateListeners > 0; }
            set
            {
                if (value)
                {
                    if (++m_updateListeners == 1 && MyUnit.MySite.Connection != null)
                        Subscribe();
                }
                else if (m_updateListeners > 0)
                {
                    if (--m_updateListeners == 0 && MyUnit.MySite.Connection != null)
                        MyUnit.SendCommand(new MsgUnsubscribe(new Pid(PidParameter.MacroCurrentState, PidChannelNumber)));
                }
            }
        }

        internal void Subscribe()
        {
            MyUnit.MySite.Connection.QueueMessage(new MsgSubscribeRealTime(new Pid(PidParameter.MacroCurrentState, PidChannelNumber)), MyUnit.SiteLetter);
        }
    }
}
