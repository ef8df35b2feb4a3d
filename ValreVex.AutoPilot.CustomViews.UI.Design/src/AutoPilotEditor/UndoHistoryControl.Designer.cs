namespace ValreVex.AutoPilot.CustomViews.UI.Design.AutoPilotEditor
{
    partial class UndoHistoryControl
    {
        private System.ComponentModel.IContainer components;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.lvwUndoHistory = new Infragistics.Win.UltraWinListView.UltraListView();
            ((System.ComponentModel.ISupportInitialize)(this.lvwUndoHistory)).BeginInit();
            this.SuspendLayout();
            // 
            // lvwUndoHistory
            // 
            this.lvwUndoHistory.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lvwUndoHistory.ItemSettings.AllowEdit = Infragistics.Win.DefaultableBoolean.False;
            this.lvwUndoHistory.ItemSettings.HideSelection = false;
            this.lvwUndoHistory.Location = new System.Drawing.Point(0, 0);
            this.lvwUndoHistory.Name = "lvwUndoHistory";
            this.lvwUndoHistory.Size = new System.Drawing.Size(147, 132);
            this.lvwUndoHistory.TabIndex = 0;
            this.lvwUndoHistory.Text = "ultraListView1";
            this.lvwUndoHistory.View = Infragistics.Win.UltraWinListView.UltraListViewStyle.List;
            this.lvwUndoHistory.ViewSettingsDetails.FullRowSelect = true;
            this.lvwUndoHistory.ViewSettingsList.MultiColumn = false;
            this.lvwUndoHistory.ItemDoubleClick += new Infragistics.Win.UltraWinListView.ItemDoubleClickEventHandler(this.lvwUndoHistory_ItemDoubleClick);
            // 
            // UndoHistoryControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.lvwUndoHistory);
            this.Name = "UndoHistoryControl";
            this.Size = new System.Drawing.Size(147, 132);
            ((System.ComponentModel.ISupportInitialize)(this.lvwUndoHistory)).EndInit();
            this.ResumeLayout(false);
        }

        private Infragistics.Win.UltraWinListView.UltraListView lvwUndoHistory;
    }
}
