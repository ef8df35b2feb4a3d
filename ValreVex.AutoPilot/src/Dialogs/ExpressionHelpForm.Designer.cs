namespace ValreVex.AutoPilot.Dialogs {
	partial class ExpressionHelpForm {
		private System.Windows.Forms.TreeView tvwHelp;
		private System.Windows.Forms.TextBox txtSyntax;
		private System.Windows.Forms.Label lblHelp;
		private System.Windows.Forms.Button btnInsert;
		private System.Windows.Forms.Button btnClose;

		private void InitializeComponent() {
			this.tvwHelp = new System.Windows.Forms.TreeView();
			this.txtSyntax = new System.Windows.Forms.TextBox();
			this.lblHelp = new System.Windows.Forms.Label();
			this.btnInsert = new System.Windows.Forms.Button();
			this.btnClose = new System.Windows.Forms.Button();
			this.SuspendLayout();
			//
			// tvwHelp
			//
			this.tvwHelp.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			this.tvwHelp.HideSelection = false;
			this.tvwHelp.Location = new System.Drawing.Point(12, 12);
			this.tvwHelp.Name = "tvwHelp";
			this.tvwHelp.Size = new System.Drawing.Size(360, 260);
			this.tvwHelp.BeforeExpand += new System.Windows.Forms.TreeViewCancelEventHandler(this.tvwHelp_BeforeExpand);
			this.tvwHelp.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.tvwHelp_AfterSelect);
			this.tvwHelp.NodeMouseDoubleClick += new System.Windows.Forms.TreeNodeMouseClickEventHandler(this.tvwHelp_NodeMouseDoubleClick);
			//
			// txtSyntax
			//
			this.txtSyntax.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			this.txtSyntax.Location = new System.Drawing.Point(12, 280);
			this.txtSyntax.Name = "txtSyntax";
			this.txtSyntax.ReadOnly = true;
			this.txtSyntax.Size = new System.Drawing.Size(360, 20);
			//
			// lblHelp
			//
			this.lblHelp.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			this.lblHelp.Location = new System.Drawing.Point(12, 306);
			this.lblHelp.Name = "lblHelp";
			this.lblHelp.Size = new System.Drawing.Size(360, 36);
			//
			// btnInsert
			//
			this.btnInsert.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
			this.btnInsert.Enabled = false;
			this.btnInsert.Location = new System.Drawing.Point(216, 348);
			this.btnInsert.Name = "btnInsert";
			this.btnInsert.Size = new System.Drawing.Size(75, 23);
			this.btnInsert.Text = "Insert";
			this.btnInsert.Click += new System.EventHandler(this.btnInsert_Click);
			//
			// btnClose
			//
			this.btnClose.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
			this.btnClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnClose.Location = new System.Drawing.Point(297, 348);
			this.btnClose.Name = "btnClose";
			this.btnClose.Size = new System.Drawing.Size(75, 23);
			this.btnClose.Text = "Close";
			this.btnClose.Click += delegate { this.Close(); };
			//
			// ExpressionHelpForm
			//
			this.CancelButton = this.btnClose;
			this.ClientSize = new System.Drawing.Size(384, 383);
			this.Controls.Add(this.tvwHelp);
			this.Controls.Add(this.txtSyntax);
			this.Controls.Add(this.lblHelp);
			this.Controls.Add(this.btnInsert);
			this.Controls.Add(this.btnClose);
			this.Name = "ExpressionHelpForm";
			this.ShowInTaskbar = false;
			this.Text = "Expression Help";
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}
}
