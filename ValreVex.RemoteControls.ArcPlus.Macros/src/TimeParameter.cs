/*
 * Stores a time of day as a 4-byte count of whole seconds since midnight. Example: 13:30:15 is
 * written as 48615.
 */
using System;

namespace ValreVex.RemoteControls.ArcPlus.Macros
{
    public class TimeParameter : MacroParameter<DateTime>
    {
        public TimeParameter(IMacroCommand myCommand, ParameterType parameterType) : base(myCommand, parameterType) { }

        public override byte[] GetBytes()
        {
            // The cast drops fractional seconds, and the date part of Value is not stored.
            return BitConverter.GetBytes((Int32)Value.TimeOfDay.TotalSeconds);
        }

        public override void Read(System.IO.BinaryReader br)
        {
            // The stored seconds are added to the current date at the moment of reading, so the
            // date part of Value depends on when the buffer is decoded.
            Value = DateTime.Today.Add(TimeSpan.FromSeconds(br.ReadInt32()));
        }
    }
}
