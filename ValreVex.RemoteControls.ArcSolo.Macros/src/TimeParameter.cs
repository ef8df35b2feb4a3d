using System;
using System.IO;

namespace ValreVex.RemoteControls.ArcSolo.Macros
{
    /// <summary>
    /// Represents a time of day as a parameter of an ArcSolo macro command.
    /// </summary>
    public class TimeParameter : MacroParameter<DateTime>
    {
        #region Constructors

        /// <summary>Initializes a new instance of the <see cref="TimeParameter"/> class.</summary>
        /// <param name="myCommand">The command to which this parameter belongs.</param>
        /// <param name="parameterType">The parameter type.</param>
        public TimeParameter(IMacroCommand myCommand, ParameterType parameterType)
            : base(myCommand, parameterType)
        {
        }

        #endregion

        #region Methods

        /// <summary>Gets the parameter value as an array of bytes.</summary>
        /// <returns>The parameter value as an array of bytes.</returns>
        public override byte[] GetBytes()
        {
            // Only the time of day is written, as whole seconds in a 4-byte int; the date part is
            // dropped and fractions are truncated. For example, 13:30:15 is written as 48615.
            return BitConverter.GetBytes((int) Value.TimeOfDay.TotalSeconds);
        }

        /// <summary>Reads the next parameter value from the binary reader and sets the instance's value to the read value.</summary>
        /// <param name="br">The binary reader.</param>
        public override void Read(BinaryReader br)
        {
            // The int is read as seconds and added to today's date, so the result's date is
            // always the day it was read.
            Value = DateTime.Today.Add(TimeSpan.FromSeconds(br.ReadInt32()));
        }

        #endregion
    }
}
