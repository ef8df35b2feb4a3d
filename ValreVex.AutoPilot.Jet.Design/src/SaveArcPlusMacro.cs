using System;
using System.Drawing;
using System.Windows.Forms;
using ValreVex.RemoteControls.ObjectModel;

using ArcPlusUnit = ValreVex.RemoteControls.ArcPlus.ArcPlusUnit;
using ArcSoloMacro = ValreVex.RemoteControls.ArcSolo.ArcSoloMacro;
using ArcSoloUnit = ValreVex.RemoteControls.ArcSolo.ArcSoloUnit;

namespace ValreVex.AutoPilot.Jet.Design
{
    /// <summary>
    /// Picks the unit macro a flowchart is compiled into and the name it is saved under.
    /// </summary>
    public abstract class SaveMacroDialog : Form
    {
        private Label lblMacro;
        private ListBox lstMacros;
        private Label lblName;
        private TextBox txtName;
        private Button btnOK;
        private Button btnCancel;

        protected SaveMacroDialog(ISupportsMacros unit, int maxNameLength)
        {
            InitializeComponent();
            if (maxNameLength > 0)
            {
                txtName.MaxLength = maxNameLength;
            }
            if (unit != null && unit.Macros != null)
            {
                foreach (IMacro macro in unit.Macros)
                {
                    lstMacros.Items.Add(new OpenFlowchartDialog.ListItem(macro, GetMacroText(macro)));
                }
            }
            // The first macro without a name is offered, so a new flowchart does not overwrite one.
            foreach (OpenFlowchartDialog.ListItem item in lstMacros.Items)
            {
                if (string.IsNullOrEmpty(((IMacro)item.Value).Name))
                {
                    lstMacros.SelectedItem = item;
                    break;
                }
            }
            UpdateButtons();
        }

        /// <summary>The macro picked; null until OK.</summary>
        public IMacro TargetMacro { get; private set; }

        public string MacroName
        {
            get { return txtName.Text.Trim(); }
        }

        private static string GetMacroText(IMacro macro)
        {
            return (macro.MacroNumber + 1) + ": " + (string.IsNullOrEmpty(macro.Name) ? "(empty)" : macro.Name);
        }

        private void lstMacros_SelectedIndexChanged(object sender, EventArgs e)
        {
            OpenFlowchartDialog.ListItem item = lstMacros.SelectedItem as OpenFlowchartDialog.ListItem;
            if (item != null && !string.IsNullOrEmpty(((IMacro)item.Value).Name))
            {
                txtName.Text = ((IMacro)item.Value).Name;
            }
            UpdateButtons();
        }

        private void UpdateButtons()
        {
            btnOK.Enabled = lstMacros.SelectedItem != null && MacroName.Length > 0;
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            TargetMacro = (IMacro)((OpenFlowchartDialog.ListItem)lstMacros.SelectedItem).Value;
            DialogResult = DialogResult.OK;
        }

        private void InitializeComponent()
        {
            this.lblMacro = new Label();
            this.lstMacros = new ListBox();
            this.lblName = new Label();
            this.txtName = new TextBox();
            this.btnOK = new Button();
            this.btnCancel = new Button();
            this.SuspendLayout();
            // 
            // lblMacro
            // 
            this.lblMacro.AutoSize = true;
            this.lblMacro.Location = new Point(12, 12);
            this.lblMacro.Name = "lblMacro";
            this.lblMacro.Text = "Save into macro:";
            // 
            // lstMacros
            // 
            this.lstMacros.Location = new Point(12, 30);
            this.lstMacros.Name = "lstMacros";
            this.lstMacros.Size = new Size(288, 160);
            this.lstMacros.TabIndex = 0;
            this.lstMacros.SelectedIndexChanged += new EventHandler(this.lstMacros_SelectedIndexChanged);
            // 
            // lblName
            // 
            this.lblName.AutoSize = true;
            this.lblName.Location = new Point(12, 203);
            this.lblName.Name = "lblName";
            this.lblName.Text = "Name:";
            // 
            // txtName
            // 
            this.txtName.Location = new Point(60, 200);
            this.txtName.Name = "txtName";
            this.txtName.Size = new Size(240, 20);
            this.txtName.TabIndex = 1;
            this.txtName.TextChanged += delegate { this.UpdateButtons(); };
            // 
            // btnOK
            // 
            this.btnOK.Location = new Point(144, 232);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new Size(75, 23);
            this.btnOK.TabIndex = 2;
            this.btnOK.Text = "&Save";
            this.btnOK.Click += new EventHandler(this.btnOK_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = DialogResult.Cancel;
            this.btnCancel.Location = new Point(225, 232);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new Size(75, 23);
            this.btnCancel.TabIndex = 3;
            this.btnCancel.Text = "&Cancel";
            // 
            // SaveMacroDialog
            // 
            this.AcceptButton = this.btnOK;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new Size(312, 267);
            this.Controls.AddRange(new Control[] { this.lblMacro, this.lstMacros, this.lblName, this.txtName, this.btnOK, this.btnCancel });
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "SaveMacroDialog";
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }

    /// <summary>Saves a flowchart into one of an ARC Plus unit's macros.</summary>
    public class SaveArcPlusMacro : SaveMacroDialog
    {
        public SaveArcPlusMacro(ArcPlusUnit unit)
            : base(unit, 0)
        {
            Text = "Save ARC Plus Flowchart";
        }
    }

    /// <summary>Saves a flowchart into one of an ARC Solo unit's macros.</summary>
    public class SaveArcSoloMacro : SaveMacroDialog
    {
        public SaveArcSoloMacro(ArcSoloUnit unit)
            : base(unit, ArcSoloMacro.MaxNameLength)
        {
            Text = "Save ARC Solo Flowchart";
        }
    }
}
