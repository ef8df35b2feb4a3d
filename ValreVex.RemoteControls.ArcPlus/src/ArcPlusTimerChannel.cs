using ValreVex.RemoteControls.ArcPlus.Protocol;
using ValreVex.RemoteControls.ArcPlus.Protocol.Messages;
using ValreVex.RemoteControls.ObjectModel;

namespace ValreVex.RemoteControls.ArcPlus
{
    /// <summary>
    /// One of the unit's timer channels: its name, and the start, stop and reset commands that
    /// flowcharts and macros give it. The channel number is the PID channel.
    /// </summary>
    public class ArcPlusTimerChannel : ArcPlusSettings
    {
        public ArcPlusTimerChannel(ArcPlusUnit myArcPlus)
            : base(myArcPlus)
        {
        }

        /// <summary>Zero based timer number.</summary>
        public int ChannelNumber { get; set; }

        public override ushort PidChannelNumber
        {
            get { return (ushort)ChannelNumber; }
        }

        [PidProperty(PidParameter.TimerName, 1)]
        [RequiredPidProperty]
        public string Name
        {
            get { return ArcData[PidParameter.TimerName, this].ToString(); }
            set { ArcData[PidParameter.TimerName, this].SetData(value); }
        }

        public void Start()
        {
            SendCommand(PidParameter.TimerStart);
        }

        public void Stop()
        {
            SendCommand(PidParameter.TimerStop);
        }

        public void Reset()
        {
            SendCommand(PidParameter.TimerReset);
        }

        /// <summary>
        /// Asks the unit to report the timer's running state as it changes.
        /// </summary>
        internal void Subscribe()
        {
            MyArcPlus.MySite.Connection.QueueMessage(new MsgSubscribeRealTime(new Pid(PidParameter.TimerIsRunning, PidChannelNumber)), MyArcPlus.SiteLetter);
        }

        private void SendCommand(PidParameter command)
        {
            MyArcPlus.MySite.Connection.QueueMessage(new MsgSetParameter(new Pid(command, PidChannelNumber), new byte[0]), MyArcPlus.SiteLetter);
        }

        public override string ToString()
        {
            return Name;
        }
    }
}
