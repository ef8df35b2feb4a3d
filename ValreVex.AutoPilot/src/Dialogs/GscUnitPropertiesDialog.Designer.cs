namespace ValreVex.AutoPilot.Dialogs
{
    partial class GscUnitPropertiesDialog
    {
        private System.Windows.Forms.ListView lvwProperties;
        private System.Windows.Forms.ColumnHeader colProperty;
        private System.Windows.Forms.ColumnHeader colValue;
        private System.Windows.Forms.Button btnClose;

        private void InitializeComponent()
        {
            this.lvwProperties = new System.Windows.Forms.ListView();
            this.colProperty = new System.Windows.Forms.ColumnHeader();
            this.colValue = new System.Windows.Forms.ColumnHeader();
            this.btnClose = new System.Windows.Forms.Button();
            this.SuspendLayout();
            //
            // lvwProperties
            //
            this.lvwProperties.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.lvwProperties.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] { this.colProperty, this.colValue });
            this.lvwProperties.FullRowSelect = true;
            this.lvwProperties.Location = new System.Drawing.Point(12, 12);
            this.lvwProperties.Name = "lvwProperties";
            this.lvwProperties.Size = new System.Drawing.Size(360, 260);
            this.lvwProperties.View = System.Windows.Forms.View.Details;
            //
            // colProperty
            //
            this.colProperty.Text = "Property";
            this.colProperty.Width = 140;
            //
            // colValue
            //
            this.colValue.Text = "Value";
            this.colValue.Width = 200;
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
            // GscUnitPropertiesDialog
            //
            this.CancelButton = this.btnClose;
            this.ClientSize = new System.Drawing.Size(384, 317);
            this.Controls.Add(this.lvwProperties);
            this.Controls.Add(this.btnClose);
            this.MinimizeBox = false;
            this.Name = "GscUnitPropertiesDialog";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Unit Properties";
            this.ResumeLayout(false);
        }
    }
}
