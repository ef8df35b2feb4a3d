using System.IO;
using System.Linq;
using ValreVex.RemoteControls.ObjectModel.Macros;

namespace ValreVex.RemoteControls.ArcSolo.Macros
{
    /// <summary>
    /// Represents a value comparison (a BinaryExpression within a macro If statement) as a parameter of an ArcSolo macro command.
    /// </summary>
    internal class ValueComparisonParameter : MacroParameter<ValueComparison>
    {
        #region Constants

        // 3-byte value-type-value + 1-byte operator + 3-byte value-type-value
        private const int DataSize = 7;

        #endregion

        #region Constructors

        /// <summary>Initializes a new instance of the <see cref="ValueComparisonParameter"/> class.</summary>
        /// <param name="myCommand">The command to which this parameter belongs.</param>
        /// <param name="parameterType">The parameter type.</param>
        public ValueComparisonParameter(IMacroCommand myCommand, ParameterType parameterType)
            : base(myCommand, parameterType)
        {
        }

        #endregion

        #region Methods

        /// <summary>Gets the parameter value as an array of bytes.</summary>
        /// <returns>The parameter value as an array of bytes.</returns>
        public override byte[] GetBytes()
        {
            // The byte layout is left entirely to ValueComparison; Read expects it to be DataSize
            // bytes long.
            return Value.GetBytes();
        }

        /// <summary>Reads the next parameter value from the binary reader and sets the instance's value to the read value.</summary>
        /// <param name="br">The binary reader.</param>
        public override void Read(BinaryReader br)
        {
#pragma warning disable IDE0068 // Use recommended dispose pattern
            // This always consumes seven bytes: two 3-byte typed values around a 1-byte operator.
            // ReadBytes returns a shorter array if the stream ends early.
            Value = new ValueComparison(br.ReadBytes(DataSize));
#pragma warning restore IDE0068 // Use recommended dispose pattern
        }

        #endregion
    }
}
