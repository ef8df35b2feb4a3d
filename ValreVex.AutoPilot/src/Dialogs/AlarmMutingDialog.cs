using System;
using System.Windows.Forms;
using ValreVex.RemoteControls.ArcPlus;
using ValreVex.RemoteControls.ArcPlus.Protocol;
using ValreVex.RemoteControls.ArcPlus.Protocol.Messages;
using ValreVex.RemoteControls.ObjectModel;

namespace ValreVex.AutoPilot.Dialogs
{
    /// <summary>
    /// Alarm Muting: mutes or unmutes an ARC Plus unit's alarms. The unit's AlarmMute setting
    /// takes the choice and goes to the unit as a command (sent when the site is connected, or
    /// over UDP to a site of a downloaded list).
    /// </summary>
    internal partial class AlarmMutingDialog : Form
    {
        private readonly ArcPlusUnit m_unit;

        public AlarmMutingDialog(ArcPlusUnit unit)
        {
            InitializeComponent();
            m_unit = unit;
            Text += " (" + unit + ")";
            chkMute.Checked = unit.AlarmMute;
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            m_unit.AlarmMute = chkMute.Checked;
            m_unit.SendCommand(new MsgSetParameter(new Pid(PidParameter.AlarmMute), m_unit.ArcData[PidParameter.AlarmMute].Data));
        }
    }
}
