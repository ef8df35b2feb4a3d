using System.IO;

namespace ValreVex.RemoteControls.ArcPlus.Macros
{
	/// <summary>
	/// A parameter that is a component of the command
	/// </summary>
	public interface IMacroParameter
	{
        /// <summary>
        /// The bytes that are actually sent to the unit
        /// </summary>
        /// <returns>bytes to send to unit</returns>
		byte[] GetBytes();

        /// <summary>
        /// Read bytes from stream
        /// </summary>
		void Read(System.IO.BinaryReader br);

		/// <summary>
		/// The command to which this parameter belongs
		/// </summary>
		IMacroCommand MyCommand { get; }

		/// <summary>
		/// The type of the parameter
		/// </summary>
		ParameterType ParameterType { get; }
	}
}
