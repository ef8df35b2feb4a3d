/*
 * Describes a command sent to a network node, stored as three bytes: network number, node number
 * and a command byte wrapped in a GscCommand. Instances are read from and written to 3-byte
 * records, rendered as readable text and reset through SetValue. They can also be swapped or
 * copied field by field with other instances.
 */
using System;
using System.Text;

using ValreVex.RemoteControls.Gsc.Protocol;

namespace ValreVex.RemoteControls.Gsc.Configuration
{
    public class SCommand : SetFileSubitem , ISwappable<SCommand>
    {
        public const int Size = 3;
        /// <summary>
        /// Node and network value that means the local unit; ToString shows node 255 as "this
        /// unit".
        /// </summary>
        public const byte Me = 255;

        public byte NetworkNumber { get; set; }

        public byte NodeNumber { get; set; }

        public GscCommand Command { get; set; }

        public SCommand(byte networkNumber, byte nodeNumber, GscCommand command)
        {
            this.NetworkNumber = networkNumber;
            this.NodeNumber = nodeNumber;
            this.Command = command;
        }

        /// <summary>
        /// Targets the local unit by using 255 for both the network and the node.
        /// </summary>
        public SCommand(GscCommand command) :
            this(SCommand.Me, SCommand.Me, command)
        {
        }

        public SCommand(byte[] buffer, int index) :
            this(buffer, ref index)
        {
        }
        public SCommand(byte[] buffer, ref int index)
        {
            if (buffer == null)
            {
                throw new ArgumentNullException("buffer");
            }

            this.NetworkNumber = buffer[index++];
            this.NodeNumber = buffer[index++];
            // Record order is network, then node, then the command byte.
            this.Command = new GscCommand(buffer[index++]);
        }
        /// <summary>
        /// Network and node stay 0 here rather than 255, and the command type is None.
        /// </summary>
        public SCommand()
        {
            this.Command = new GscCommand(GscCommandType.None);
        }

        public override byte[] GetBytes()
        {
            byte[] returnValue = new byte[SCommand.Size];
            int index = 0;

            returnValue[index++] = this.NetworkNumber;
            returnValue[index++] = this.NodeNumber;
            returnValue[index++] = this.Command.CommandValue;
            return returnValue;
        }

        /// <see cref="System.Object.ToString"/>
        public override string ToString()
        {
            string returnValue = string.Empty;
            // For example, RelayA with ChannelNumber 2 on node 4 reads "Command 3A on unit 4",
            // because channel numbers are shown one-based.
            string unitText = this.NodeNumber == 255 ? "this unit" : "unit " + this.NodeNumber;
            string channelText = (this.Command.ChannelNumber + 1).ToString();
            switch (this.Command.CommandType)
            {
                case GscCommandType.RelayA:
                    returnValue = "Command " + channelText + "A";
                    break;
                case GscCommandType.RelayB:
                    returnValue = "Command " + channelText + "B";
                    break;
                case GscCommandType.StartMacro:
                    returnValue = "Start macro " + channelText;
                    break;
                case GscCommandType.StopMacro:
                    returnValue = "Stop macro " + channelText;
                    break;
                case GscCommandType.TakeCapture:
                    returnValue = "Take capture";
                    break;
                default:
                    // Unrecognised types, None among them, give an empty string without the unit
                    // suffix.
                    unitText = string.Empty;
                    break;
            }
            if (!string.IsNullOrEmpty(unitText))
            {
                returnValue += " on " + unitText;
            }
            return returnValue;
        }

        public void Clear()
        {
            this.SetValue(GscCommandType.None);
        }

        /// <summary>
        /// Always sets the network to 255 whatever it held before; otherwise only the node, command
        /// type and channel change.
        /// </summary>
        public void SetValue(GscCommandType commandType, int unitNumber, int channelNumber)
        {
            this.NodeNumber = (byte)unitNumber;
            this.NetworkNumber = 255;
            this.Command.SetValue(commandType, channelNumber);
        }
        public void SetValue(GscCommandType commandType, int unitNumber)
        {
            SetValue(commandType, unitNumber, 0);
        }
        /// <summary>
        /// Defaults to the local unit, 255, and to channel 0.
        /// </summary>
        public void SetValue(GscCommandType commandType)
        {
            SetValue(commandType, 255);
        }

        public void Swap(SCommand pair)
        {
            if (pair == null)
            {
                throw new ArgumentNullException("pair");
            }
            // The snapshot is a separate object built from the bytes, so it keeps this instance's
            // old values after pair is copied over it.
            SCommand temp = new SCommand(this.GetBytes(), 0);
            pair.CopyTo(this);
            temp.CopyTo(pair);
        }

        public void CopyTo(SCommand target)
        {
            if (target == null)
            {
                throw new ArgumentNullException("target");
            }
            target.NetworkNumber = this.NetworkNumber;
            target.NodeNumber = this.NodeNumber;
            // The value is copied into the target's existing command object, so the two instances
            // never share one GscCommand.
            target.Command.CommandValue = this.Command.CommandValue;
        }

    }
}
