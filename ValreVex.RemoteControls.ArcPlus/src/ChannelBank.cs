using ValreVex.RemoteControls.ObjectModel;

namespace ValreVex.RemoteControls.ArcPlus
{
    /// <summary>
    /// A bank of 16 consecutive channels of an ARC Plus, to which users can be given access. Its
    /// name is the one the unit's web interface shows; the bank index is the PID channel.
    /// </summary>
    public class ChannelBank : ArcPlusSettings
    {
        /// <summary>Channels in a bank.</summary>
        public const int BankSize = 16;

        public ChannelBank(ArcPlusUnit myArcPlus, int index)
            : base(myArcPlus)
        {
            Index = index;
        }

        /// <summary>Zero based bank number.</summary>
        public int Index { get; private set; }

        public override ushort PidChannelNumber
        {
            get { return (ushort)Index; }
        }

        [PidProperty(PidParameter.WebInterfaceBankName, 1)]
        public string Name
        {
            get { return ArcData[PidParameter.WebInterfaceBankName, this].ToString(); }
            set { ArcData[PidParameter.WebInterfaceBankName, this].SetData(value); }
        }

        /// <summary>
        /// The bank's name, or its channel range ("Channels 17 - 32") when it has none.
        /// </summary>
        public override string ToString()
        {
            string name = Name;
            if (!string.IsNullOrEmpty(name))
                return name;
            int first = Index * BankSize;
            return "Channels " + (first + 1) + " - " + (first + BankSize);
        }
    }

    /// <summary>
    /// The channel banks of an ARC Plus: its 256 channels in banks of <see cref="ChannelBank.BankSize"/>.
    /// </summary>
    public class ChannelBankCollection : ArcPlusSettingsCollection<ChannelBank>
    {
        private const int ChannelCount = 256;

        private readonly ArcPlusUnit m_myArcPlus;

        public ChannelBankCollection(ArcPlusUnit myArcPlus)
        {
            m_myArcPlus = myArcPlus;
        }

        /// <summary>Creates the banks.</summary>
        public void PrepareData()
        {
            Clear();
            for (int i = 0; i < ChannelCount / ChannelBank.BankSize; i++)
            {
                Add(new ChannelBank(m_myArcPlus, i));
            }
        }
    }
}
