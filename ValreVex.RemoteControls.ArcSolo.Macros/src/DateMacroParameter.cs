/*
 * Serializes a date parameter as three bytes (year offset from 1900, then month, then day) and
 * rebuilds the DateTime from them.
 */
using System;
using System.IO;

namespace ValreVex.RemoteControls.ArcSolo.Macros
{
    internal class DateMacroParameter : MacroParameter<DateTime>
    {
        private const int DateValueSize = 3;

        public DateMacroParameter(IMacroCommand myCommand, ParameterType parameterType)
            : base(myCommand, parameterType) { }

        public override byte[] GetBytes()
        {
            byte[] buffer = new byte[DateValueSize];
            // Only years 1900 to 2155 fit, because the byte cast keeps only the low eight bits of
            // the offset.
            buffer[0] = (byte)(Value.Year - 1900);
            buffer[1] = (byte)Value.Month;
            buffer[2] = (byte)Value.Day;

            return buffer;
        }

        public override void Read(BinaryReader br)
        {
            byte[] data = br.ReadBytes(DateValueSize);
            // A zero month or day throws here, and CommandFactory reports that as an invalid
            // command.
            Value = new DateTime(1900 + (int)data[0], (int)data[1], (int)data[2]);
        }
    }
}
