using System;
using System.Collections.Generic;
using ValreVex.RemoteControls.ObjectModel;

namespace ValreVex.RemoteControls.ArcSolo
{
    /// <summary>
    /// Identifies one value by block, parameter and channel. Channel is 0 when the value has no
    /// channel.
    /// </summary>
    public class Pid
    {
        public PidBlockID Block { get; set; }
        public PidParameter Parameter { get; set; }
        public int Channel { get; set; }

        // done this way so that Net 4.0 works properly
        // can replace with named optional parameter in Net 4.5
        public Pid(PidBlockID block, PidParameter param) : this(block, param, 0)
        {
        }

        /// <summary>
        /// Constructor for a Pid object, which is used to parse the 
        /// incoming values from ArcSolo, and represents a specific 
        /// value returned from ArcSolo
        /// </summary>
        /// <param name="block">PidBlockID</param>
        /// <param name="param">PidParameter</param>
        /// <param name="channel">Channel, or 0 if none</param>
        public Pid(PidBlockID block, PidParameter param, int channel)
        {
            Block = block;
            Parameter = param;
            Channel = channel;
        }

        /// <summary>
        /// Detect if this PID request is a "real-time" value
        ///
        /// This allows us to filter out the real-time PIDs from the datalogging
        /// PIDs quickly in order to process the data
        /// </summary>
        public bool IsRealTime
        {
            get
            {
                // Real-time only when bits 4–7 and 12–15 of Parameter are all zero. For example,
                // 0x0102 is real-time, but 0x0110 is not because 0x0110 & 0xF0F0 = 0x0010. Bits
                // above 15 are ignored.
                return ((int)Parameter & 0xF0F0) == 0;
            }
        }

        public override string ToString()
        {
            return string.Format("{0}:{1}:{2}", Block, Parameter, Channel);
        }
    }

    /// <summary>
    /// Encapsilation of a Pid object with a byte[] value
    /// This allows us to send to the UI a list of Piud-Byte[]
    /// </summary>
    public class PidValue
    {
        public Pid Pid { get; set; }
        public byte[] Value { get; set; }

        public PidValue(Pid pid, byte[] value)
        {
            this.Pid = pid;
            this.Value = value;
        }

        public override string ToString()
        {
            // Value is a byte array, so this prints its type name rather than its contents.
            return string.Format("{0} = {1}", this.Pid, Value);
        }
    }

    /// <summary>
    /// Encapsilation of the method of sending the UI updated PID-byte[] 
    /// </summary>
    public class ArcSoloResponse
    {
        /// <summary>
        /// Starts empty, so a new response has an empty list rather than null.
        /// </summary>
        public List<PidValue> Parameters = new List<PidValue>();

        public ArcSoloResponse() { }
    }
}
