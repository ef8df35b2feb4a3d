/*
 * Represents one macro line: its type, zero-based line number, ordered parameters and display
 * format. GetBytes writes the type byte and then each parameter's bytes into a fixed buffer, and
 * Clone reparses those bytes through CommandFactory. ToString fills the format's placeholders with
 * the parameters in list order.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using ValreVex.RemoteControls.ArcSolo;
using ValreVex.RemoteControls.ObjectModel;

namespace ValreVex.RemoteControls.ArcSolo.Macros
{
    internal class MacroCommand : IMacroCommand
    {
        public MacroCommand(ArcSoloMacro myMacro,
            MacroCommandType commandType, int lineNumber)
        {
            MyMacro = myMacro;
            LineNumber = lineNumber;
            CommandType = commandType;
            Parameters = new List<IMacroParameter>();
        }

        public ArcSoloMacro MyMacro { get; private set; }
        public int LineNumber { get; set; }
        public IList<IMacroParameter> Parameters { get; private set; }
        public MacroCommandType CommandType { get; private set; }
        public string Format { get; set; }

        public object Clone()
        {
            // The round trip through bytes gives the clone new parameter objects while keeping the
            // same macro and line number.
            return CommandFactory.Create(MyMacro, GetBytes(), LineNumber);
        }

        public byte[] GetBytes()
        {
            // Nine bytes: one type byte plus at most eight parameter bytes. The stream over this
            // array cannot grow, and unused bytes stay zero.
            byte[] buffer = new byte[9];
            using (MemoryStream ms = new MemoryStream(buffer))
            {
                using (BinaryWriter bw = new BinaryWriter(ms))
                {
                    bw.Write((byte)CommandType);
                    foreach (IMacroParameter parameter in Parameters)
                    {
                        bw.Write(parameter.GetBytes());
                    }
                }
            }
            return buffer;
        }

        public IMacroParameter FindParameter(ParameterType parameterType)
        {
            IMacroParameter result = null;

            foreach (IMacroParameter parameter in Parameters)
            {
                if (parameter.ParameterType == parameterType)
                {
                    result = parameter;
                    break;
                }
            }

            return result;
        }

        public IUnit GetUnit()
        {
            // Site is read only when it is a ushort parameter; otherwise the command applies to
            // the macro's own unit.
            var siteValue = FindParameter(ParameterType.Site) as MacroParameter<ushort>;
            if (siteValue == null)
                return MyMacro.MyUnit;

            return MyMacro.MyUnit.MySite.MyNetwork.GetUnit(siteValue.Value);
        }

        public override string ToString()
        {
            return ToString(true);
        }

        public string ToString(bool includeLineNumber)
        {
            // Line numbers are stored zero-based and shown one-based, padded to three characters,
            // so 4 gives "5  : ".
            String result = includeLineNumber ? String.Format("{0}: ", (LineNumber + 1).ToString().PadRight(3)) : "";

            if (!String.IsNullOrEmpty(Format))
            {
                List<object> values = new List<object>();
                foreach (IMacroParameter parameter in Parameters)
                {
                    // Parameters are passed as objects, so String.Format uses each one's own
                    // formatting, and a placeholder beyond the list count throws FormatException.
                    values.Add(parameter);
                }

                result += String.Format(Format, values.ToArray());
            }

            return result;
        }
    }
}
