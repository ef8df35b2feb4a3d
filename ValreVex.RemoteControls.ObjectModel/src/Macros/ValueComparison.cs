/*
 * Packs a macro comparison into seven bytes: the left TypedValue in bytes 0–2, a control byte 3,
 * and the right TypedValue in bytes 4–6. The byte constructor and GetBytes share this layout, so
 * decoding and then encoding returns the same seven bytes.
 */
using System;

namespace ValreVex.RemoteControls.ObjectModel.Macros
{
    public class ValueComparison
    {
        /// <summary>
        /// The number of bytes used for the comparison on the wire.
        /// </summary>
        public const int DataSize = 7;

        public TypedValue LeftValue { get; set; }

        public TypedValue RightValue { get; set; }

        public int Operator { get; set; }

        public ValueComparison(byte[] data)
        {
            if (data == null || data.Length != DataSize)
            {
                throw new ArgumentException("data", "Invalid data size");
            }

            // Byte 3 holds the operator in its low four bits, the left type in bits 6–7 and the
            // right type in bits 4–5; for example, 0x63 gives operator 3, left type 1 and right
            // type 2.
            Operator = data[3] & 0x0F;
            LeftValue = CreateTypedValue(data, 3, 6, 0);
            RightValue = CreateTypedValue(data, 3, 4, 4);
        }

        public ValueComparison(TypedValue leftValue, TypedValue rightValue, int macroOperator)
        {
            Operator = macroOperator;
            LeftValue = leftValue;
            RightValue = rightValue;
        }

        public byte[] GetBytes()
        {
            var deviceData = new byte[DataSize];
            Buffer.BlockCopy(LeftValue.GetBytes(), 0, deviceData, 0, TypedValue.DataSize);
            // Operator must stay within 0–15 and each value type within 0–3, or the sum spills
            // into the neighbouring fields; left 1, right 2 and operator 3 give 3 + 64 + 32 = 99
            // (0x63).
            deviceData[3] = (byte)(Operator + ((int)(byte)LeftValue.ValueType << 6) + ((int)(byte)RightValue.ValueType << 4));
            Buffer.BlockCopy(RightValue.GetBytes(), 0, deviceData, 4, TypedValue.DataSize);

            return deviceData;
        }

        private TypedValue CreateTypedValue(byte[] data, int valueTypeOffset, int valueTypeBitOffset, int dataOffset)
        {
            // Shifts the chosen two-bit field down and masks it, so only 0–3 reach the
            // MacroValueType cast.
            var valueTypeInt = (data[valueTypeOffset] >> valueTypeBitOffset) & 0x03;
            var typedValueData = new byte[TypedValue.DataSize];
            Buffer.BlockCopy(data, dataOffset, typedValueData, 0, TypedValue.DataSize);
            return new TypedValue((MacroValueType) valueTypeInt, typedValueData);
        }
    }
}
