using ValreVex.RemoteControls.ObjectModel;

namespace ValreVex.RemoteControls.ArcPlus
{
    /// <summary>
    /// The user's name for one macro variable (memory location). The index is the PID channel.
    /// </summary>
    public class MacroVariableName : ArcPlusSettings
    {
        public override ushort PidChannelNumber
        {
            get { return this.Index; }
        }

        public byte Index { get; set; }

        [PidProperty(PidParameter.MacroVariableName, 1)]
        public string VariableName
        {
            get { return this.ArcData[PidParameter.MacroVariableName, this].ToString(); }
            set { this.ArcData[PidParameter.MacroVariableName, this].SetData(value ?? ""); }
        }

        public MacroVariableName(ArcPlusUnit myArcPlus)
            : base(myArcPlus)
        {
        }

        public override string ToString()
        {
            return this.VariableName;
        }
    }
}
