using System;
using System.IO;
using System.Linq;
using ValreVex.RemoteControls.ObjectModel;
using ValreVex.RemoteControls.ObjectModel.Macros;

namespace ValreVex.RemoteControls.ArcSolo.Macros
{
    /// <summary>
    /// Represents a typed value (type followed by value) as a parameter of an ArcSolo macro command.
    /// </summary>
    internal class TypedValueParameter : MacroParameter<TypedValue>
    {
        #region Constants

        /// <summary>
        /// This is one type byte followed by three value bytes.
        /// </summary>
        public const int DataSize = 4;

        #endregion

        #region Constructors

        /// <summary>Initializes a new instance of the <see cref="TypedValueParameter"/> class.</summary>
        /// <param name="myCommand">The command to which this parameter belongs.</param>
        /// <param name="parameterType">The parameter type.</param>
        public TypedValueParameter(IMacroCommand myCommand, ParameterType parameterType)
            : base(myCommand, parameterType)
        {
        }

        #endregion

        #region Methods

        /// <summary>Gets the parameter value as an array of bytes.</summary>
        /// <returns>The parameter value as an array of bytes.</returns>
        public override byte[] GetBytes()
        {
            // The result always has DataSize bytes, whatever the length of Value.GetBytes().
            var result = new byte[DataSize];

            // The type tag goes first so that Read can decode the value bytes that follow.
            result[0] = (byte) Value.ValueType;
            // Only the first three value bytes are copied. BlockCopy throws if Value.GetBytes()
            // returns fewer than three.
            Buffer.BlockCopy(Value.GetBytes(), 0, result, 1, DataSize - 1);

            return result;
        }


        /// <summary>Reads the next parameter value from the binary reader and sets the instance's value to the read value.</summary>
        /// <param name="br">The binary reader.</param>
        public override void Read(BinaryReader br)
        {
            // The order must match GetBytes: the type byte first, then the value bytes.
            var type = (MacroValueType) br.ReadByte();
            // ReadBytes returns fewer than three bytes if the stream ends early.
            var bytes = br.ReadBytes(DataSize - 1);

            Value = new TypedValue(type, bytes);
        }

        #endregion
    }
}
