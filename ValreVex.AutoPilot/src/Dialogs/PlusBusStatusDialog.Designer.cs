namespace ValreVex.AutoPilot.Dialogs
{
    partial class PlusBusStatusDialog
    {
        private System.Windows.Forms.ListView lvwUnits;
        private System.Windows.Forms.ColumnHeader colUnit;
        private System.Windows.Forms.ColumnHeader colChannels;
        private System.Windows.Forms.ColumnHeader colState;
        private System.Windows.Forms.Button btnClose;

        private void InitializeComponent()
        {
            this.lvwUnits = new System.Windows.Forms.ListView();
            this.colUnit = new System.Windows.Forms.ColumnHeader();
            this.colChannels = new System.Windows.Forms.ColumnHeader();
            this.colState = new System.Windows.Forms.ColumnHeader();
            this.btnClose = new System.Windows.Forms.Button();
            this.SuspendLayout();
            //
            // lvwUnits
            //
            this.lvwUnits.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.lvwUnits.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] { this.colUnit, this.colChannels, this.colState });
            this.lvwUnits.FullRowSelect = true;
            this.lvwUnits.Location = new System.Drawing.Point(12, 12);
            this.lvwUnits.Name = "lvwUnits";
            this.lvwUnits.Size = new System.Drawing.Size(360, 260);
            this.lvwUnits.View = System.Windows.Forms.View.Details;
            //
            // colUnit
            //
            this.colUnit.Text = "Unit";
            this.colUnit.Width = 150;
            //
            // colChannels
            //
            this.colChannels.Text = "Channels";
            this.colChannels.Width = 90;
            //
            // colState
            //
            this.colState.Text = "State";
            this.colState.Width = 100;
            //
            // btnClose
            //
            this.btnClose.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
            this.btnClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnClose.Location = new System.Drawing.Point(297, 282);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(75, 23);
            this.btnClose.Text = "Close";
            //
            // PlusBusStatusDialog
            //
            this.CancelButton = this.btnClose;
            this.ClientSize = new System.Drawing.Size(384, 317);
            this.Controls.Add(this.lvwUnits);
            this.Controls.Add(this.btnClose);
            this.MinimizeBox = false;
            this.Name = "PlusBusStatusDialog";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "PlusBus Status";
            this.ResumeLayout(false);
        }
    }
}
