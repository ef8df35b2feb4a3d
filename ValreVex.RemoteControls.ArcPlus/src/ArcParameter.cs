/*
 * Holds the raw bytes of one PID and tracks whether they still have to be sent to the unit. Each
 * typed SetData overload turns its argument into bytes, often returning early when the current
 * bytes already decode to the same value, and hands the bytes to UpdateData. UpdateData stores the
 * new bytes and sets State to Dirty only when they differ from the current ones. Setting State to
 * Dirty raises PidChanged and then notifies the owning PidDictionary. IsValidFor checks a firmware
 * version against the version ranges in MinimumVersion.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Net;
using ValreVex.Core;
using ValreVex.RemoteControls.ArcPlus.Protocol;
using ValreVex.RemoteControls.ObjectModel;

namespace ValreVex.RemoteControls.ArcPlus
{

    /// <summary>Represents the value of a PID. </summary>
    public class ArcParameter : PidValue
    {
        public static int RedisCount;

        /// <summary>
        /// Backing field for State; writing it directly skips the notification that the property
        /// setter raises for Dirty.
        /// </summary>
        private PidState m_state;

        /// <summary>
        /// Raised by OnPidChanged each time State is assigned Dirty, even if it was already Dirty.
        /// </summary>
        public event EventHandler PidChanged;

        /// <summary>Keeps track of the state with relation to the ARC+ unit.</summary>
        public PidState State { get { return m_state; } set { m_state = value; if (value == PidState.Dirty) OnPidChanged(); } }

        /// <summary>Gets or sets the bytes representing the value.</summary>
        /// <value>The bytes representing the value.</value>
        public override byte[] Data
        {
            get
            {
                return base.Data;
            }
            set
            {
                base.Data = value;
            }
        }

        /// <summary>Specifies whether this parameter has received data from the ARC+.</summary>
        /// <value>true if this parameter has not timed out; otherwise, false.</value>
        public bool DataReceived { get; set; }

        /// <summary>Gets the dictionary that owns this parameter.</summary>
        /// <value>The dictionary that owns this parameter.</value>
        public PidDictionary MyDictionary { get; private set; }


        /// <summary>
        /// Inclusive firmware version ranges in which this parameter exists; null means no
        /// restriction is known.
        /// </summary>
        public List<VersionPair> MinimumVersion { get; set; }



        /// <summary>
        /// The dictionary is required because OnPidChanged forwards every change to it.
        /// </summary>
        public ArcParameter(Pid pid, PidDictionary myDictionary) : base(pid)
        {
            if (myDictionary == null)
                throw new ArgumentNullException("myDictionary");

            MyDictionary = myDictionary;

        }

        /// <summary>
        /// Returns true when no ranges or no firmware version are known, otherwise true only if the
        /// version falls inside some range, bounds included. With a range of 1.2 to 1.5, version
        /// 1.5 passes and 1.6 fails; an empty list rejects every version.
        /// </summary>
        public bool IsValidFor(Version firmwareVersion)
        {
            // bail out if there is no version information known
            if (MinimumVersion == null) return true;

            if (firmwareVersion == null)
                return true;

            foreach (VersionPair version in MinimumVersion)
            {
                if (firmwareVersion >= version.StartVersion &&
                    firmwareVersion <= version.EndVersion)
                    return true;
            }

            return false;
        }

        /// <summary>Sets the data for this parameter.</summary>
        /// <param name="value">A byte array that represents a new value.</param>
        public virtual void SetData(byte[] value)
        {
            if (value == null)
                throw new ArgumentNullException("value");

            UpdateData(FastArray.CloneBuffer(value));

        }

        private string GetRedisKey()
        {
            if (MyDictionary?.MyUnit != null)
            {
                try
                {
                    return $"{MyDictionary.MyUnit.Alias}:{this.Pid.Parameter}:{this.Pid.Channel}";
                }
                catch (Exception)
                {
                }
            }

            return "unknown";
        }
        private string GetRedisHash()
        {
            return GetRedisHash(Pid.BlockId.ToString(), Pid.Channel);
        }
        private string GetRedisHash(string block, int channel)
        {
            if (MyDictionary?.MyUnit != null)
            {
                try
                {

                    return $"{MyDictionary.MyUnit.Alias}:{block}:{channel}";
                }
                catch (Exception)
                {
                }
            }

            return "unknown";
        }
        /// <summary>
        /// Single point where new bytes are stored and the parameter is marked Dirty, so identical
        /// bytes never raise a change event.
        /// </summary>
        private void UpdateData(byte[] value)
        {
            if (value == null)
                throw new ArgumentNullException("value");

            bool dirty = true;

            // No current data or a different length counts as changed; otherwise the first
            // differing byte decides, so 01 02 against 01 02 stays clean while 01 02 against 01 03
            // is dirty.
            if (Data != null && // if we already have some data
                Data.Length == value.Length) // of the same length
            {
                dirty = false;
                for (int i = 0; i < Data.Length; i++)
                {
                    if (Data[i] != value[i])
                    {
                        dirty = true;
                        break;
                    }
                }
            }

            if (dirty) // if the data is not the same
            {
                Data = value;
                // Assigning through the property, after Data is updated, lets handlers of
                // PidChanged and the dictionary see the new bytes.
                State = PidState.Dirty; // this prompts the unit to send it
                
            }
        }

        /// <summary>
        /// The early return covers only 6-byte data; any other case still goes through the byte
        /// comparison in UpdateData.
        /// </summary>
        public void SetData(MacAddress value)
        {
            if (Data != null &&
                Data.Length == 6 &&
                new MacAddress(Data) == value)
                return;

            UpdateData(value.ToArray());
        }

        public void SetData(Oid value)
        {
            // Data must already be set, because the padded length is taken from the current
            // buffer.
            UpdateData(value.ToPaddedArray(Data.Length));
        }

        public void SetData(TriggeredAction value)
        {
            if (Data != null && Data.Length == 2 && new TriggeredAction(Data) == value)
                return;

            UpdateData(value.GetBytes());
        }

        /// <summary>
        /// The integer and float overloads use BitConverter, so the byte order is the machine's
        /// own.
        /// </summary>
        public void SetData(int value)
        {
            if (Data != null && Data.Length == 4 && BitConverter.ToInt32(Data, 0) == value)
                return;

            UpdateData(BitConverter.GetBytes(value));
        }

        public void SetData(uint value)
        {
            if (Data != null && Data.Length == 4 && BitConverter.ToUInt32(Data, 0) == value)
                return;

            UpdateData(BitConverter.GetBytes(value));
        }

        public void SetData(short value)
        {
            if (Data != null && Data.Length == 2 && BitConverter.ToInt16(Data, 0) == value)
                return;

            UpdateData(BitConverter.GetBytes(value));
        }

        public void SetData(ushort value)
        {
            if (Data != null && Data.Length == 2 && BitConverter.ToUInt16(Data, 0) == value)
                return;

            UpdateData(BitConverter.GetBytes(value));
        }

        public void SetData(byte value)
        {
            if (Data != null && Data.Length == 1 && Data[0] == value)
                return;

            UpdateData(new Byte[1] { value });
        }

        public void SetData(float value)
        {
            if (Data != null && Data.Length == 4 && BitConverter.ToSingle(Data, 0) == value)
                return;

            UpdateData(BitConverter.GetBytes(value));
        }

        public void SetData(bool value)
        {
            // BitConverter.ToBoolean treats any nonzero byte as true, so a stored 02 counts as
            // equal to true and is left unchanged.
            if (Data != null && Data.Length == 1 && BitConverter.ToBoolean(Data, 0) == value)
                return;

            UpdateData(BitConverter.GetBytes(value));
        }

        /// <summary>
        /// Null becomes empty and a single NUL terminator is appended if missing, so "AB" is stored
        /// as 41 42 00; the comparison decodes the stored bytes, terminator included.
        /// </summary>
        public void SetData(string value)
        {
            if (value == null)
                value = string.Empty;

            if (!value.EndsWith("\0"))
                value += "\0";

            if (Data != null &&
                System.Text.Encoding.ASCII.GetString(Data) == value)
                return;

            UpdateData(System.Text.Encoding.ASCII.GetBytes(value));
        }

        public void SetData(string value, int maxLength)
        {
            if (value == null)
                value = string.Empty;

            // Truncation happens before the terminator is added, so "ABCDE" with maxLength 3
            // becomes "ABC" plus NUL, four bytes.
            if (value.Length > maxLength)
                value = value.Substring(0, maxLength);

            SetData(value);
        }

        public void SetData(IPAddress value)
        {
            // A null address is stored as IPAddress.None rather than rejected.
            if (value == null)
                value = IPAddress.None;

            // The shortcut only applies to 4-byte (IPv4) data; other lengths fall through to
            // UpdateData.
            if (Data != null && // we already have some data
                Data.Length == 4 && // that is IPv4
                PidValue.ConvertToIPAddress(Data, 0).ToString() == value.ToString()) // the IP is the same
                return;

            UpdateData(GetIPAddressBytes(value));
        }

        public void SetData(Color value)
        {
            // A colour is stored as a single palette index byte; ToColor reverses this by indexing
            // ColorPalette.Colors.
            byte index = ColorPalette.FindColorIndex(value);
            SetData(index);
        }

        public Color ToColor()
        {
            return ColorPalette.Colors[ToByte()];
        }

        public static byte[] GetIPAddressBytes(IPAddress value)
        {
            if (value == null)
                throw new ArgumentNullException("value");

            byte[] ip = value.GetAddressBytes();
            Array.Reverse(ip);
            return ip;
        }

        public string ToDebugString()
        {
            // Pads name and channel to fixed widths so lines for many parameters line up when
            // listed together.
            return $"{Pid.Parameter.ToString().PadRight(40)} #{Pid.Channel.ToString().PadRight(5)} {HexFormatter.GetString(Data, 16, true, 16)}";
        }

        /// <summary>
        /// The local event fires before the dictionary is told.
        /// </summary>
        internal void OnPidChanged()
        {
            if (PidChanged != null)
            {
                PidChanged(this, EventArgs.Empty); // fire local event
            }

            if (MyDictionary != null)
                MyDictionary.OnPidChanged(this); // fire event for the dictionary
        }

        /// <summary>
        /// Only the first list supplied is kept; later calls are ignored while MinimumVersion is
        /// non-null.
        /// </summary>
        internal void AddMinimumVersion(List<VersionPair> minimumVersion)
        {
            if (MinimumVersion == null)
                MinimumVersion = minimumVersion;
        }
    }

}
