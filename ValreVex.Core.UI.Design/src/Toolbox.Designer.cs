namespace ValreVex.Core.UI.Design
{
    partial class Toolbox
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components;

        private Infragistics.Win.UltraWinExplorerBar.UltraExplorerBar ctrlExplorer;
        private System.Windows.Forms.ImageList m_icons;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Toolbox));
            this.ctrlExplorer = new Infragistics.Win.UltraWinExplorerBar.UltraExplorerBar();
            this.m_icons = new System.Windows.Forms.ImageList(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.ctrlExplorer)).BeginInit();
            this.SuspendLayout();
            // 
            // ctrlExplorer
            // 
            this.ctrlExplorer.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ctrlExplorer.Location = new System.Drawing.Point(0, 0);
            this.ctrlExplorer.Name = "ctrlExplorer";
            this.ctrlExplorer.ShowDefaultContextMenu = false;
            this.ctrlExplorer.Size = new System.Drawing.Size(150, 150);
            this.ctrlExplorer.Style = Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarStyle.OutlookNavigationPane;
            this.ctrlExplorer.TabIndex = 1;
            this.ctrlExplorer.ViewStyle = Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarViewStyle.Office2007;
            this.ctrlExplorer.ItemDoubleClick += new Infragistics.Win.UltraWinExplorerBar.ItemDoubleClickEventHandler(this.ctrlExplorer_ItemDoubleClick);
            this.ctrlExplorer.ItemDragging += new Infragistics.Win.UltraWinExplorerBar.ItemDraggingEventHandler(this.ctrlExplorer_ItemDragging);
            this.ctrlExplorer.SelectedGroupChanged += new Infragistics.Win.UltraWinExplorerBar.SelectedGroupChangedEventHandler(this.ctrlExplorer_SelectedGroupChanged);
            // 
            // m_icons
            // 
            this.m_icons.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("m_icons.ImageStream")));
            this.m_icons.TransparentColor = System.Drawing.Color.Transparent;
            this.m_icons.Images.SetKeyName(0, "");
            // 
            // Toolbox
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.ctrlExplorer);
            this.Name = "Toolbox";
            ((System.ComponentModel.ISupportInitialize)(this.ctrlExplorer)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion
    }
}
