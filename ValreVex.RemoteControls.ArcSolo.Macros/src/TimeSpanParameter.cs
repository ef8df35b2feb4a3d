using System;
using System.IO;

namespace ValreVex.RemoteControls.ArcSolo.Macros
{
    /// <summary>
    /// Represents a timespan count of milliseconds as a parameter of an ArcSolo macro command.
    /// </summary>
    internal class TimeSpanParameter : MacroParameter<TimeSpan>
    {
        #region Constructors

        /// <summary>Initializes a new instance of the <see cref="TimeSpanParameter"/> class.</summary>
        /// <param name="myCommand">The command to which this parameter belongs.</param>
        /// <param name="parameterType">The parameter type.</param>
        /// <param name="value">The initial parameter value.</param>
        public TimeSpanParameter(IMacroCommand myCommand, ParameterType parameterType, TimeSpan value)
            : base(myCommand, parameterType)
        {
            // The value is set here because the base constructor takes no value.
            Value = value;
        }

        #endregion

        #region Methods

        /// <summary>Gets the parameter value as an array of bytes.</summary>
        /// <returns>The parameter value as an array of bytes.</returns>
        public override byte[] GetBytes()
        {
            // This is written as a 4-byte int of whole milliseconds, so fractional milliseconds
            // are truncated. For example, 1.5 s becomes 1500. Int32 holds at most about 24.8 days;
            // longer spans do not fit.
            return BitConverter.GetBytes((int) Value.TotalMilliseconds);
        }

        /// <summary>Reads the next parameter value from the binary reader and sets the instance's value to the read value.</summary>
        /// <param name="br">The binary reader.</param>
        public override void Read(BinaryReader br)
        {
            // This reads the same 4-byte millisecond count that GetBytes writes.
            Value = TimeSpan.FromMilliseconds(br.ReadInt32());
        }

        #endregion
    }
}
