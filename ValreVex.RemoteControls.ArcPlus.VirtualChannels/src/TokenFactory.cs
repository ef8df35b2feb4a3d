/*
 * Builds tokens in two ways: from a single word of a definition, by asking each token family's
 * reader in turn, and from a six-byte serialized slice, by switching on its two-byte type code.
 * CreateToken serves TokenCollection.CreateTokenCollection, and GetToken serves
 * Parser.TryGetString.
 */
using ValreVex.RemoteControls.ArcPlus.VirtualChannels.Tokens.Operators;

namespace ValreVex.RemoteControls.ArcPlus.VirtualChannels.Tokens
{
	using System;

	using ValreVex.RemoteControls.ArcPlus.VirtualChannels.Tokens.Operands;

	static class TokenFactory
	{
        /// <summary>
        /// Readers are tried in a fixed order and the first non-null result wins, so a word that
        /// several readers accept goes to the earliest one. Null means no reader recognised the
        /// word.
        /// </summary>
        public static IToken CreateToken(string word)
        {
            IToken token = null;
            if (token == null)
            {
                token = OperatorBase.ReadWord(word);
            }
            if (token == null)
            {
                token = TimerChannelBase.ReadWord(word);
            }
            if (token == null)
            {
                token = ChannelValueBase.ReadWord(word);
            }
            if (token == null)
            {
                token = ConstantValue.ReadWord(word);
            }
            if (token == null)
            {
                token = ParenBase.ReadParen(word);
            }

            return token;
        }

        public static IToken GetToken(byte[] buffer)
        {
            // Anything but exactly VirtualChannelTokenLength (6) bytes is rejected with the
            // parameterless DefinitionLengthException, whose message speaks of too many operators
            // and operands.
            if (buffer.Length != TokenBase.VirtualChannelTokenLength)
            {
                throw new DefinitionLengthException();
            }

            // Bytes 0-1 hold the type code. Bytes 2-5 hold an Int32 for operators and channel
            // numbers, or a Single for constants.
            var tokenType = (TokenType)BitConverter.ToUInt16(buffer, 0);
            IToken returnValue;
            switch (tokenType)
            {
                case TokenType.Terminator:
                    returnValue = new Terminator();
                    break;
                case TokenType.Operator:
                    // Here the four value bytes are the OperatorType code, which
                    // OperatorBase.GetToken turns into an operator instance.
                    returnValue = OperatorBase.GetToken((OperatorType)BitConverter.ToInt32(buffer, 2));
                    break;
                case TokenType.StatusChannel:
                    // The stored number is one less than the number handed to the constructor: a
                    // stored 4 produces a token built with 5. Every numbered case below does the
                    // same.
                    returnValue = new StatusValue(BitConverter.ToInt32(buffer, 2) + 1);
                    break;
                case TokenType.MeterChannel:
                    returnValue = new MeterValue(BitConverter.ToInt32(buffer, 2) + 1);
                    break;
                case TokenType.MacroVariable:
                    returnValue = new MacroVariable(BitConverter.ToInt32(buffer, 2) + 1);
                    break;
                case TokenType.ConstantValue:
                    // Constants are the only case read as a float, and no offset is applied to
                    // them.
                    returnValue = new ConstantValue(BitConverter.ToSingle(buffer, 2));
                    break;
                case TokenType.RaiseRelayState:
                    returnValue = new RaiseRelayState(BitConverter.ToInt32(buffer, 2) + 1);
                    break;
                case TokenType.LowerRelayState:
                    returnValue = new LowerRelayState(BitConverter.ToInt32(buffer, 2) + 1);
                    break;
                case TokenType.TimerChannelSeconds:
                    returnValue = new TimerSecondsValue(BitConverter.ToInt32(buffer, 2) + 1);
                    break;
                case TokenType.TimerChannelMinutes:
                    returnValue = new TimerMinutesValue(BitConverter.ToInt32(buffer, 2) + 1);
                    break;
                case TokenType.TimerChannelHours:
                    returnValue = new TimerHoursValue(BitConverter.ToInt32(buffer, 2) + 1);
                    break;
                case TokenType.TimerChannelDays:
                    returnValue = new TimerDaysValue(BitConverter.ToInt32(buffer, 2) + 1);
                    break;
                case TokenType.TimerChannelTotalSeconds:
                    returnValue = new TimerTotalSecondsValue(BitConverter.ToInt32(buffer, 2) + 1);
                    break;
                case TokenType.TimerChannelTotalMinutes:
                    returnValue = new TimerTotalMinutesValue(BitConverter.ToInt32(buffer, 2) + 1);
                    break;
                case TokenType.TimerChannelTotalHours:
                    returnValue = new TimerTotalHoursValue(BitConverter.ToInt32(buffer, 2) + 1);
                    break;
                case TokenType.TimerChannelTotal1000Hours:
                    returnValue = new TimerTotal1000Hours(BitConverter.ToInt32(buffer, 2) + 1);
                    break;
                case TokenType.StatusWithStateChannel:
                    returnValue = new StatusWithStateValue(BitConverter.ToInt32(buffer, 2) + 1);
                    break;
                case TokenType.MeterWithStateChannel:
                    returnValue = new MeterWithStateValue(BitConverter.ToInt32(buffer, 2) + 1);
                    break;
                default:
                    // BadTokenException prefixes its argument, so the message reads "Unrecognized
                    // term: Unrecognized virtual channel token". As a ParserException it is caught
                    // by Parser.TryGetString.
                    throw new BadTokenException("Unrecognized virtual channel token");
            }

            return returnValue;
        }
	}
}
