using System;

namespace ValreVex.RemoteControls.Gsc.Protocol
{
    /// <summary>
    /// Class <c>GscCommand</c>
    /// </summary>
    public class GscCommand
    {
        /// <summary>
        /// Gets or sets the command value.
        /// </summary>
        /// <value>
        /// The command value.
        /// </value>
        public byte CommandValue { get; set; }


        /// <summary>
        /// Gets the channel number.
        /// </summary>
        /// <value>
        /// The channel number.
        /// </value>
        public int ChannelNumber
        {
            get
            {
                int result = 0;
                // The single command byte packs both type and channel; this reverses the encoding
                // used by SetValue, e.g. RelayA 7 gives channel 3 and RelayB 8 gives channel 3.
                switch (CommandType)
                {
                    case GscCommandType.RelayA:
                        // RelayA values are odd (1, 3, 5...), so channel n is stored as 2n+1.
                        result = (CommandValue - 1) / 2;
                        break;

                    case GscCommandType.RelayB:
                        // RelayB values are even (2, 4, 6...), so channel n is stored as 2(n+1).
                        result = (CommandValue - 2) / 2;
                        break;

                    case GscCommandType.StartMacro:
                        result = CommandValue - 64;
                        break;

                    case GscCommandType.StopMacro:
                        result = CommandValue - 96;
                        break;

                    // None and TakeCapture carry no channel, so they report zero.
                    default:
                        result = 0;
                        break;
                }
                return result;
            }
        }


        /// <summary>
        /// Gets the type of the command.
        /// </summary>
        /// <value>
        /// The type of the command.
        /// </value>
        public GscCommandType CommandType
        {
            get
            {
                GscCommandType result;

                // The ranges are checked in this order so that 0 and 128 are claimed before the
                // range tests; values 33 to 63 and 129 to 255 fall through to None.
                if (CommandValue == 0)
                {
                    result = GscCommandType.None;
                }
                else if (CommandValue == 128)
                {
                    result = GscCommandType.TakeCapture;
                }
                else if (CommandValue > 0 && CommandValue <= 32)
                {
                    // Within 1 to 32 the parity alone picks the relay, giving 16 channels each for
                    // A and B.
                    if ((CommandValue % 2) == 0)
                    {
                        result = GscCommandType.RelayB;
                    }
                    else
                    {
                        result = GscCommandType.RelayA;
                    }
                }
                else if (CommandValue >= 64 && CommandValue < 96)
                {
                    result = GscCommandType.StartMacro;
                }
                else if (CommandValue >= 96 && CommandValue < 128)
                {
                    result = GscCommandType.StopMacro;
                }
                else
                {
                    result = GscCommandType.None;
                }
                return result;
            }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="GscCommand"/> class.
        /// </summary>
        /// <param name="commandType">Type of the command.</param>
        /// <param name="channelNumber">The channel number.</param>
        public GscCommand(GscCommandType commandType, int channelNumber)
        {
            SetValue(commandType, channelNumber);
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="GscCommand"/> class.
        /// </summary>
        /// <param name="commandType">Type of the command.</param>
        public GscCommand(GscCommandType commandType)
            : this(commandType, 0)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="GscCommand"/> class.
        /// </summary>
        /// <param name="commandValue">The command value.</param>
        public GscCommand(byte commandValue)
        {
            CommandValue = commandValue;
        }

        /// <summary>
        /// Returns a <see cref="System.String"/> that represents this instance.
        /// </summary>
        /// <returns>
        /// A <see cref="System.String"/> that represents this instance.
        /// </returns>
        public override string ToString()
        {
            return CommandType.ToString() + " " + ChannelNumber.ToString();
        }


        /// <summary>
        /// Sets the value.
        /// </summary>
        /// <param name="commandType">Type of the command.</param>
        /// <param name="channelNumber">The channel number.</param>
        /// <exception cref="System.ArgumentOutOfRangeException"></exception>
        public void SetValue(GscCommandType commandType, int channelNumber)
        {
            // Only values above 128 are rejected; negative channels and channels too large for a
            // type's range are not, and the byte cast then wraps, e.g. StartMacro channel 100
            // gives 164, which reads back as None.
            if (channelNumber > 128)
            {
                throw new System.ArgumentOutOfRangeException("channelNumber");
            }

            // Types outside this switch leave CommandValue unchanged.
            switch (commandType)
            {
                case GscCommandType.None:
                    CommandValue = 0;
                    break;

                case GscCommandType.RelayA:
                    CommandValue = (byte)((channelNumber * 2) + 1);
                    break;

                case GscCommandType.RelayB:
                    CommandValue = (byte)((channelNumber + 1) * 2);
                    break;

                case GscCommandType.StartMacro:
                    CommandValue = (byte)(channelNumber + 64);
                    break;

                case GscCommandType.StopMacro:
                    CommandValue = (byte)(channelNumber + 96);
                    break;

                case GscCommandType.TakeCapture:
                    CommandValue = 128;
                    break;
            }
        }


        /// <summary>
        /// Resets this instance.
        /// </summary>
        public void Reset()
        {
            SetValue(GscCommandType.None, 0);
        }


        /// <summary>
        /// The size in bytes of the command
        /// </summary>
        public const int Size = 1;
    }
}
