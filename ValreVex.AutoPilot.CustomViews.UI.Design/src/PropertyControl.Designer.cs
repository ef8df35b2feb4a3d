namespace ValreVex.AutoPilot.CustomViews.UI.Design
{
    partial class PropertyControl
    {
        private System.ComponentModel.Container components;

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
            this.ctrlPropertyGrid = new System.Windows.Forms.PropertyGrid();
            this.SuspendLayout();
            // 
            // ctrlPropertyGrid
            // 
            this.ctrlPropertyGrid.DataBindings.Add(new System.Windows.Forms.Binding("PropertySort", global::ValreVex.AutoPilot.CustomViews.UI.Design.Properties.Settings.Default, "PropertySortMode", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.ctrlPropertyGrid.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ctrlPropertyGrid.LineColor = System.Drawing.SystemColors.ScrollBar;
            this.ctrlPropertyGrid.Location = new System.Drawing.Point(0, 0);
            this.ctrlPropertyGrid.Name = "ctrlPropertyGrid";
            this.ctrlPropertyGrid.PropertySort = global::ValreVex.AutoPilot.CustomViews.UI.Design.Properties.Settings.Default.PropertySortMode;
            this.ctrlPropertyGrid.Size = new System.Drawing.Size(168, 336);
            this.ctrlPropertyGrid.TabIndex = 0;
            this.ctrlPropertyGrid.PropertyValueChanged += new System.Windows.Forms.PropertyValueChangedEventHandler(this.ctrlPropertyGrid_PropertyValueChanged);
            // 
            // PropertyControl
            // 
            this.Controls.Add(this.ctrlPropertyGrid);
            this.Name = "PropertyControl";
            this.Size = new System.Drawing.Size(168, 336);
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.PropertyGrid ctrlPropertyGrid;
    }
}
