/*
 * Stores a calendar date as three bytes: the year as an offset from 1900, then the month, then the
 * day. Example: 2024-03-15 is written as {124, 3, 15}.
 */
using System;

namespace ValreVex.RemoteControls.ArcPlus.Macros
{
    public class DateMacroParameter : MacroParameter<DateTime>
    {
        private const int DateValueSize = 3;

        public DateMacroParameter(IMacroCommand myCommand, ParameterType parameterType) : base(myCommand, parameterType) { }

        public override byte[] GetBytes()
        {
            byte[] buffer = new byte[DateValueSize];
            // A single byte offset can only hold the years 1900 through 2155.
            buffer[0] = (Byte)(this.Value.Year - 1900);
            buffer[1] = (Byte)(this.Value.Month);
            buffer[2] = (Byte)(this.Value.Day);
            return buffer;
        }

        public override void Read(System.IO.BinaryReader br)
        {
            Byte[] buffer = br.ReadBytes(DateValueSize);
            // The DateTime constructor throws if the month or day is out of range, for example a
            // month byte of 0. When the read happens through CommandFactory, that error surfaces
            // as InvalidMacroCommandException.
            Value = new DateTime(1900 + buffer[0], buffer[1], buffer[2]);
        }
    }
}
