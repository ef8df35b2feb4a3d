using ValreVex.RemoteControls.ArcPlus.Protocol;
using ValreVex.RemoteControls.ArcPlus.Protocol.Messages;
using ValreVex.RemoteControls.ObjectModel;

namespace ValreVex.RemoteControls.ArcPlus
{
    /// <summary>
    /// One of the unit's macros. Its values live in the unit's PID dictionary under the macro
    /// number.
    /// </summary>
    public class ArcPlusMacro : Macro<ArcPlusUnit>, ISettings
    {
        public ArcPlusMacro(ArcPlusUnit myUnit)
            : base(myUnit)
        {
        }

        public ushort PidChannelNumber
        {
            get { return (ushort)MacroNumber; }
        }

        public PidDictionary ArcData
        {
            get { return MyUnit.ArcData; }
        }

        public void RefreshData()
        {
            ArcData.RefreshPidProperties(this);
        }

        public void CreateDefaultData()
        {
            ArcData.CreateDefaultPidProperties(this);
        }

        public void PrepareData()
        {
        }

        [PidProperty(PidParameter.MacroCurrentState, 1)]
        public MacroStatus Status
        {
            get { return (MacroStatus)ArcData[PidParameter.MacroCurrentState, this].ToByte(); }
            set { ArcData[PidParameter.MacroCurrentState, this].SetData((byte)value); }
        }

        /// <summary>Off, done, error and unread count as not running; every other state is a step of a run.</summary>
        public override bool Running
        {
            get
            {
                MacroStatus status = Status;
                return status != MacroStatus.Off && status != MacroStatus.MacroDone
                    && status != MacroStatus.Error && status != MacroStatus.Uninitialized;
            }
        }

        public override void Run()
        {
            SendCommand(PidParameter.MacroStart);
        }

        public override void Stop()
        {
            SendCommand(PidParameter.MacroStop);
        }

        private void SendCommand(PidParameter command)
        {
            MyUnit.SendCommand(new MsgSetParameter(new Pid(command, PidChannelNumber), new byte[0]));
        }
    }
}
