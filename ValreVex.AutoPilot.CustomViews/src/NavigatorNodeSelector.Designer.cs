namespace ValreVex.AutoPilot.CustomViews
{
    partial class NavigatorNodeSelector
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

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
            this.trvTree = new Infragistics.Win.UltraWinTree.UltraTree();
            ((System.ComponentModel.ISupportInitialize)(this.trvTree)).BeginInit();
            this.SuspendLayout();
            // 
            // chkAutoSetProperties
            // 
            this.chkAutoSetProperties.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.chkAutoSetProperties.Location = new System.Drawing.Point(3, 189);
            // 
            // trvTree
            // 
            this.trvTree.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.trvTree.HideSelection = false;
            this.trvTree.Location = new System.Drawing.Point(3, 3);
            this.trvTree.Name = "trvTree";
            this.trvTree.Size = new System.Drawing.Size(268, 180);
            this.trvTree.TabIndex = 1;
            this.trvTree.RightImagesSize = new System.Drawing.Size(8, 8);
            // 
            // NavigatorNodeSelector
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.trvTree);
            this.Name = "NavigatorNodeSelector";
            this.Size = new System.Drawing.Size(274, 216);
            this.Controls.SetChildIndex(this.chkAutoSetProperties, 0);
            this.Controls.SetChildIndex(this.trvTree, 0);
            ((System.ComponentModel.ISupportInitialize)(this.trvTree)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private Infragistics.Win.UltraWinTree.UltraTree trvTree;
    }
}
