using System;

namespace ValreVex.RemoteControls.Gsc.Protocol
{
    /// <summary>
    /// Class <c>MacroNotification</c>
    /// </summary>
    public class MacroNotification : Packet
    {
        /// <summary>
        /// Gets or sets the alias.
        /// </summary>
        /// <value>
        /// The alias.
        /// </value>
        public GscAlias Alias { get; set; }


        /// <summary>
        /// Gets or sets the timestamp.
        /// </summary>
        /// <value>
        /// The timestamp.
        /// </value>
        public DateTime Timestamp { get; set; }

        /// <summary>
        /// Gets or sets the macro state.
        /// </summary>
        /// <value>
        /// The macro state.
        /// </value>
        public MacroState MacroState { get; set; }

        /// <summary>
        /// Gets or sets the macro number.
        /// </summary>
        /// <value>
        /// The macro number.
        /// </value>
        public byte MacroNumber { get; set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="MacroNotification"/> class.
        /// </summary>
        /// <param name="buffer">The buffer.</param>
        public MacroNotification(byte[] buffer)
            : base(buffer)
        {
            // Layout: four-byte big-endian alias, then the timestamp, then one state byte and one
            // macro number byte.
            int index = 0;
            Alias = new GscAlias(GscBigEndianConverter.ToUInt32(Payload, ref index));
            // TimeF advances index by however many bytes the date uses, so the last two fields
            // follow it.
            Timestamp = TimeF.GetDateValue(Payload, ref index);
            MacroState = (MacroState)Payload[index++];
            MacroNumber = Payload[index++];
        }

        /// <summary>
        /// Returns a <see cref="System.String"/> that represents this instance.
        /// </summary>
        /// <returns>
        /// A <see cref="System.String"/> that represents this instance.
        /// </returns>
        public override string ToString()
        {
            return string.Format("{0} [Macro {2} on {1} {3} at {4}]", base.ToString(), Alias, MacroNumber, MacroState, Timestamp);
        }
    }
}
