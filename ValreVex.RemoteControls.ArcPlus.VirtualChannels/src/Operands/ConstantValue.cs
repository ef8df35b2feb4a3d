/*
 * Numeric literal operand: parses a decimal string into a float, prints it back through decimal
 * and writes its four float bytes.
 */
using System;
using System.Text;
using ValreVex.RemoteControls.ArcPlus.VirtualChannels.Tokens;

namespace ValreVex.RemoteControls.ArcPlus.VirtualChannels.Tokens.Operands
{
    [TokenType(TokenType.ConstantValue)]
    public class ConstantValue : OperandBase
    {
        public override TokenType TokenType
        {
            get { return TokenType.ConstantValue; }
        }

        public virtual float MyValue { get; set; }

        protected override byte[] GetValueBytes()
        {
            return BitConverter.GetBytes(MyValue);
        }

        public static IToken ReadWord(string word)
        {
            IToken token = null;
            decimal val;
            // Parsing uses the current culture and goes through decimal, so "2.5" becomes 2.5f;
            // null or non-numeric text returns null.
            if (decimal.TryParse(word, out val))
            {
                return new ConstantValue((float)val);
            }

            return token;
        }

        public override string ToString()
        {
            return ((decimal)MyValue).ToString();
        }

        public ConstantValue(float myValue)
        {
            MyValue = myValue;
        }

        public ConstantValue()
        {
        }

    }
}
