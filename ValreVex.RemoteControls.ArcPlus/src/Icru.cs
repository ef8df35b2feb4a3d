namespace ValreVex.RemoteControls.ArcPlus
{
    using ValreVex.RemoteControls.ObjectModel;

    /// <summary>
    /// An intelligent control unit, which permits control and monitoring of the ESI ARC system.
    /// </summary>
    public class Icru :
        Peripheral
    {
        /// <summary>
        /// The peripheral's Id is used directly as its PID channel.
        /// </summary>
        public override ushort PidChannelNumber => this.Id;

        /// <summary>
        /// Gets or sets the state of this peripheral.
        /// </summary>
        /// <value>The current state.</value>
        [PidProperty(PidParameter.IcruState, 1), RequiredPidProperty]
        public override PeripheralCurrentState CurrentState
        {
            get
            {
                // The state is one byte cast straight to PeripheralCurrentState, so an unknown
                // byte gives an undefined enum value.
                return (PeripheralCurrentState)this.ArcData[PidParameter.IcruState, this].ToByte();
            }

            set
            {
                this.ArcData[PidParameter.IcruState, this].SetData((byte)value);
            }
        }

        /// <summary>
        /// Fixed at eight channels, half the Iiu's count.
        /// </summary>
        public override int ChannelCount => 8;

        public Icru(ArcPlusUnit myArcPlus)
            : base(myArcPlus)
        {
        }
    }
}
