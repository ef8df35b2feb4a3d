/*
 * A single macro line: its command type, its ordered parameters, and a format string for display.
 * It serializes to a fixed 9-byte record made of a type byte plus the parameter bytes, and cloning
 * round-trips through that record. GetUnit resolves which unit the command targets, and ToString
 * fills the format placeholders from the parameters in order.
 */
using System;
using System.Collections.Generic;
using ValreVex.RemoteControls.ArcPlus;

namespace ValreVex.RemoteControls.ArcPlus.Macros
{
    internal class MacroCommand : IMacroCommand, ICloneable
    {
        public ArcPlusMacro MyMacro { get; private set; }
        public int LineNumber { get; set; }
        public IList<IMacroParameter> Parameters { get; private set; }
        public MacroCommandType CommandType { get; private set; }
        public string Format { get; set; }

        /// <summary>
        /// Produces a deep copy by encoding this command and decoding the bytes through
        /// CommandFactory. Values that do not survive the byte encoding are not copied, such as a
        /// time's fractional seconds or the date part of a TimeParameter.
        /// </summary>
        public object Clone()
        {
            return CommandFactory.Create(MyMacro, this.GetBytes(), LineNumber);
        }

        public byte[] GetBytes()
        {
            // The stream wraps a fixed buffer and cannot grow. If the type byte plus all parameter
            // bytes come to more than 9, the write throws; if they come to less, the unused
            // trailing bytes stay zero.
            const Int32 commandLength = 9;
            var buffer = new Byte[commandLength];
            using (System.IO.MemoryStream ms = new System.IO.MemoryStream(buffer))
            {
                using (System.IO.BinaryWriter bw = new System.IO.BinaryWriter(ms))
                {
                    bw.Write((Byte)CommandType);
                    foreach (IMacroParameter parameter in this.Parameters)
                    {
                        bw.Write(parameter.GetBytes());
                    }
                }
            }
            return buffer;
        }

        /// <summary>
        /// Returns the first parameter of the given type, or null if there is none.
        /// </summary>
        public IMacroParameter FindParameter(ParameterType parameterType)
        {
            IMacroParameter parameter = null;
            foreach (IMacroParameter p in this.Parameters)
            {
                if (p.ParameterType == parameterType)
                {
                    parameter = p;
                    break;
                }
            }
            return parameter;
        }

        public ValreVex.RemoteControls.ObjectModel.IUnit GetUnit()
        {
            // The as-cast gives null both when there is no Site parameter and when the Site
            // parameter holds something other than UInt16. In either case the command targets its
            // own macro's unit.
            MacroParameter<UInt16> siteParameter = this.FindParameter(ParameterType.Site) as MacroParameter<UInt16>;
            if (siteParameter == null)
            {
                return this.MyMacro.MyUnit;
            }
            return this.MyMacro.MyUnit.MySite.MyNetwork.GetUnit(siteParameter.Value);
        }

        public override string ToString()
        {
            return ToString(true);
        }

        public string ToString(bool includeLineNumber)
        {
            // LineNumber is zero-based but printed one-based and padded to three characters.
            // Example: LineNumber 4 gives "5  : ".
            string lineString = includeLineNumber ? String.Format("{0}: ", (LineNumber + 1).ToString().PadRight(3)) : "";
            if (!String.IsNullOrEmpty(this.Format))
            {
                List<object> p = new List<object>();
                foreach (IMacroParameter param in this.Parameters)
                {
                    // The parameter objects themselves are passed to String.Format, so each
                    // placeholder is rendered with that parameter's ToString.
                    p.Add(param);
                }
                lineString += String.Format(this.Format, p.ToArray());
            }
            return lineString;
        }

        public MacroCommand(ArcPlusMacro myMacro, MacroCommandType commandType, int lineNumber)
        {
            MyMacro = myMacro;
            LineNumber = lineNumber;
            CommandType = commandType;
            Parameters = new List<IMacroParameter>();
        }
    }
}
