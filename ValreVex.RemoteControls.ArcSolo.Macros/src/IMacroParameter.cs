using System.IO;

namespace ValreVex.RemoteControls.ArcSolo.Macros
{
    /// <summary>
    /// Represents a single parameter for one line of an ArcSolo macro command.
    /// </summary>
    public interface IMacroParameter
    {
        /// <summary>
        /// Gets the unique command to which this parameter belongs.
        /// </summary>
        IMacroCommand MyCommand { get; }

        /// <summary>
        /// Gets a value indicating the type of this parameter.
        /// </summary>
        ParameterType ParameterType { get; }

        /// <summary>
        /// Gets the parameter value as an array of bytes.
        /// </summary>
        /// <returns>The parameter value as an array of bytes.</returns>
        byte[] GetBytes();

        /// <summary>
        /// Reads values from the binary reader into the value of the object for one
        /// parameter field in an ArcSolo macro command.
        /// </summary>
        /// <param name="br">A BinaryReader created for a MemoryStream containing
        /// the raw byte array from the client.</param>
        void Read(BinaryReader br);
    }
}
