using ValreVex.RemoteControls.ObjectModel;

namespace ValreVex.RemoteControls.ArcPlus
{
    /// <summary>
    /// One entry of the unit's macro message table, the texts that macros show or send. The list
    /// index is the PID channel.
    /// </summary>
    public class MacroMessage : ArcPlusSettings, IUserMessage
    {
        /// <summary>Longest message the table holds.</summary>
        public const int MessageLength = 86;

        public override ushort PidChannelNumber
        {
            get { return this.ListIndex; }
        }

        public byte ListIndex { get; set; }

        [PidProperty(PidParameter.MacroMessageTable, 1)]
        [RequiredPidProperty]
        public string Message
        {
            get { return this.ArcData[PidParameter.MacroMessageTable, this].ToString(); }
            set
            {
                if (value == null)
                {
                    value = "";
                }
                if (value.Length > MessageLength)
                {
                    value = value.Substring(0, MessageLength);
                }
                this.ArcData[PidParameter.MacroMessageTable, this].SetData(value);
            }
        }

        public MacroMessage(ArcPlusUnit myArcPlus)
            : base(myArcPlus)
        {
        }

        public override string ToString()
        {
            return this.Message;
        }
    }
}
