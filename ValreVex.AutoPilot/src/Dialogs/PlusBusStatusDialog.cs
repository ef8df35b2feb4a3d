using System.Windows.Forms;
using ValreVex.RemoteControls.ArcPlus;

namespace ValreVex.AutoPilot.Dialogs
{
    /// <summary>
    /// PlusBus Status: the units the ARC Plus holds on its PLUS bus (its integrated input units and
    /// command relay units) with the channels each serves and its state, as the unit last reported.
    /// Units in the NotInstalled state are not on the bus and are not listed.
    /// </summary>
    internal partial class PlusBusStatusDialog : Form
    {
        public PlusBusStatusDialog(ArcPlusUnit unit)
        {
            InitializeComponent();
            Text = "PlusBus Status - " + unit;
            lvwUnits.BeginUpdate();
            foreach (Iiu iiu in unit.IntegratedInputUnits)
            {
                Add("Input unit " + (iiu.Id + 1), iiu);
            }
            foreach (Icru icru in unit.IntegratedCommandRelays)
            {
                Add("Command relay unit " + (icru.Id + 1), icru);
            }
            lvwUnits.EndUpdate();
        }

        private void Add(string name, Peripheral peripheral)
        {
            if (peripheral.CurrentState == PeripheralCurrentState.NotInstalled)
            {
                return;
            }
            lvwUnits.Items.Add(new ListViewItem(new[] { name, peripheral.FirstChannel + "-" + peripheral.LastChannel, peripheral.CurrentState.ToString() }));
        }
    }
}
