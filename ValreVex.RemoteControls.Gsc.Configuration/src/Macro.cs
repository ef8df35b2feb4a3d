using System;
using System.Text;
using ValreVex.RemoteControls.Gsc.Macros;
using ValreVex.RemoteControls.Gsc.Protocol;

namespace ValreVex.RemoteControls.Gsc.Configuration
{
	/// <summary>
	/// Provides API to read/write a macro program.
	/// </summary>
	public class Macro : SetFileSubitem
    {
        /// <summary>
        /// Constant for the maximum number of characters in the macro's name.
        /// </summary>
        public const int MaxNameLength = 32;

        /// <summary>
        /// GSC03 macro count.
        /// </summary>
        public const int MacroCount = 32;

        private string m_macroName;
        private byte[] m_tokens;
        private string m_source;

        /// <summary>
        /// Gets or sets this macro's name.
        /// </summary>
        public string MacroName
        {
            // A null name reads as an empty string, so length calculations never see null.
            get { return m_macroName ?? ""; }
            set { m_macroName = value; }
        }

        /// <summary>
        /// Gets or sets the macro's compiled token form.
        /// </summary>
        public byte[] Tokens
        {
            get { return m_tokens; }
            // Setting null stores an empty array. Tokens is therefore never null, and emptiness
            // checks use Length alone.
            set { m_tokens = value ?? new byte[0]; }
        }

        /// <summary>
        /// Gets or sets this macro's source code.
        /// </summary>
        public string Source
        {
            get { return m_source ?? ""; }
            set { m_source = value; }
        }

        /// <summary>
        /// Creates an empty instance of Macro.
        /// </summary>
        public Macro()
        {
            Tokens = new byte[0];
        }

        /// <summary>
        /// Creates an instance of Macro.
        /// </summary>
        /// <param name="buffer">Raw data from the Instrument.</param>
        /// <param name="index">Index into the buffer the start of Macro settings.</param>
        public Macro(byte[] buffer, int index)
            : this(buffer, ref index)
        {
        }

        /// <summary>
        /// Creates an instance of Macro.
        /// </summary>
        /// <param name="buffer">Raw data from the Instrument.</param>
        /// <param name="index">Index into the buffer the start of Macro settings.  On exit, updated to the end of the macro record.</param>
        public Macro(byte[] buffer, ref int index)
        {
            if (buffer == null)
            {
                throw new ArgumentNullException("buffer");
            }

            // Record: a 2-byte big-endian length, then, if nonzero, a name-length byte, the name
            // and the tokens. The length counts the name-length byte, the name and the tokens.
            UInt16 programLength = GscBigEndianConverter.ToUInt16(buffer, ref index);

            if (programLength > 0)
            {
                int macroNameLength = buffer[index++];
                // Example: a length of 20 with a 4-byte name leaves 20 − 5 = 15 token bytes.
                programLength -= (UInt16)(macroNameLength + 1);

                // Failsafe to avoid crashing beyond the capacity of the buffer:
                if ((buffer.Length - index) < (programLength + macroNameLength))
                {
                    // Stops a corrupt length from reading past the end of the buffer.
                    throw new System.DataMisalignedException();
                }

                MacroName = GscString.GetString(buffer, ref index, macroNameLength);
                Tokens = new byte[programLength];
                Buffer.BlockCopy(buffer, index, Tokens, 0, programLength);
                index += programLength;
            }
            else
            {
                // A zero length is an empty slot. It takes only its 2 length bytes.
                Tokens = new byte[0];
            }
        }

        /// <summary>
        /// Gets the data that represents this Macro item.
        /// </summary>
        public override byte[] GetBytes()
        {
            byte[] buffer;

            if (Tokens.Length != 0)
            {
                UInt16 programLength = (UInt16)Tokens.Length;
                // Names longer than 32 characters are cut, and the property itself is changed, so
                // the name length fits its single byte.
                if (MacroName.Length > MaxNameLength)
                {
                    MacroName = MacroName.Substring(0, MaxNameLength);
                }
                byte macroNameLength = (byte)MacroName.Length;
                // Example: 15 tokens with a 4-character name give 15 + 4 + 1 = 20, and the record
                // is 22 bytes.
                programLength += (UInt16)(macroNameLength + 1);     // MacroNameLength is serialized to the data, thus eating a byte. + 1.

                buffer = new byte[2 + programLength];
                int index = 0;
                GscBigEndianConverter.CopyToArray(programLength, buffer, ref index);
                buffer[index++] = macroNameLength;
                GscString.CopyToArray(MacroName, macroNameLength, buffer, ref index);
                System.Buffer.BlockCopy(Tokens, 0, buffer, index, Tokens.Length);
                index += Tokens.Length;
            }
            else
            {
                // An empty macro is two zero bytes, meaning length 0.
                buffer = new byte[2];
            }

            return buffer;
        }

        /// <summary>
        /// Gets the size of the serialized form of this macro.
        /// </summary>
        /// <returns>Size of this macro's serialized form.</returns>
        public int GetSize()
        {
            // This must equal the length of what GetBytes writes. Macros relies on it to size its
            // output buffer.
            return 2 + ((this.Tokens.Length != 0) ? this.MacroName.Length + this.Tokens.Length + 1 : 0);
        }

        /// <summary>
        /// Compiles the given program, optionally populating the macro name if it is non-null.
        /// If the given program's name is blank, an exception is thrown.
        /// </summary>
        /// <param name="source">Source code of the macro program.</param>
        /// <param name="macroName">Name of this macro program.</param>
        /// <returns>Binary (token) form of this program as generated by the compiler.</returns>
        public static byte[] Compile(string source, out string macroName)
        {
            if (source == null)
            {
                source = String.Empty;
            }

            Compiler comp = new Compiler();
            byte[] tokens = null;
            macroName = "";

            // Empty or null source gives null tokens and an empty name, and no compile is done.
            if (source.Length > 0)
            {
                comp.SetFileBuffer(source);
                int returnValue = comp.Program();

                // A name that is missing or over 32 characters counts as a compile error, even if
                // the compiler succeeded.
                if ((comp.ProgramName == null) || (comp.ProgramName.Length == 0) || (comp.ProgramName.Length > MaxNameLength))
                {
                    comp.ErrorMessage = String.Format(
                        "Macro name must be 1 to {0} characters.", MaxNameLength);
                    returnValue = 1;
                }

                // The name is set before any throw, so callers see the name even when compiling
                // fails.
                macroName = comp.ProgramName;
                if (returnValue != 0)
                {
                    throw new MacroCompilerException(comp.ErrorMessage, returnValue);
                }
                // Only the first TokenIndex bytes of the compiler's buffer are the program.
                tokens = new byte[comp.TokenIndex];
                System.Buffer.BlockCopy(comp.ProgramCode, 0, tokens, 0, comp.TokenIndex);
            }

            return tokens;
        }

        /// <summary>
        /// Overridden ToString method returns the programName as string.
        /// </summary>
        /// <returns>String value of the macro. If the macro's name is empty, returns "Empty Macro".</returns>
        public override string ToString()
        {
            if (!String.IsNullOrEmpty(MacroName))
            {
                return MacroName;
            }
            else
            {
                return "Empty Macro";
            }
        }
    }

    [Serializable()]
    public class MacroCompilerException : Exception
    {
        public Int32 Line { get; set; }
        /// <summary>
        /// Line holds the compiler's return value.
        /// </summary>
        public MacroCompilerException(string message, Int32 line) :
            this(message)
        {
            Line = line;
        }

        public MacroCompilerException() : base() { }
        public MacroCompilerException(string message) : base(message) { }
        public MacroCompilerException(string message, System.Exception innerException) : base(message, innerException) { }

        // A constructor is needed for serialization when an 
        // exception propagates from a remoting server to the client.  
        protected MacroCompilerException(System.Runtime.Serialization.SerializationInfo info,
            System.Runtime.Serialization.StreamingContext context) : base(info, context) { }
    }
}
