/*
 * Defines the numeric codes of all operators, and the class attribute that tags each operator
 * class with its code.
 */
using System;
using ValreVex.Core; 
namespace ValreVex.RemoteControls.ArcPlus.VirtualChannels.Tokens.Operators
{

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class OperatorTypeAttribute : Attribute, IDefinesConstructorDictionaryKey<OperatorType>
    {
        public OperatorType OperatorType { get; private set; } 

        public OperatorTypeAttribute(OperatorType operatorType)
        {
            OperatorType = operatorType; 
        }

        /// <summary>
        /// Hands back the tagged code as the key required by IDefinesConstructorDictionaryKey.
        /// </summary>
        public OperatorType DictionaryKey
        {
            get { return OperatorType; }
        }
    }

    /// <summary>
    /// OperatorBase writes these numbers into the output bytes, so each member must keep its
    /// number; Plus, for instance, is written as 6.
    /// </summary>
    public enum OperatorType : int
    {
        LeftParen = 0,
        RightParen = 1,
        Not = 2,
        Multiply = 3,
        Divide = 4,
        Mod = 5,
        Plus = 6,
        Minus = 7,
        LessThan = 8,
        LessThanOrEqual = 9,
        GreaterThanOrEqual = 10,
        GreaterThan = 11,
        Equal = 12,
        NotEqual = 13,
        Xor = 14,
        And = 15,
        Or = 16,
        Sine = 17,
        Cosine = 18,
        Tangent = 19,
        LogBaseTen = 20,
        NaturalLog = 21,
        Squareroot = 22,
    }
}
