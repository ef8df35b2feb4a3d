using System;
using System.Windows.Forms;

namespace ValreVex.AutoPilot.Dialogs {
	/// <summary>
	/// Help for virtual channel expressions: the networks, their units and channels with the
	/// functions that read them. Selecting an entry shows its help and syntax; Insert (or a double
	/// click) hands the syntax to the editor through SyntaxSelected.
	/// </summary>
	internal partial class ExpressionHelpForm : Form {

		public event EventHandler<SyntaxSelectedEventArgs> SyntaxSelected;

		public ExpressionHelpForm() {
			InitializeComponent();
			using (ValreVex.AutoPilot.Framework.SiteManager.Networks.CreateReaderLock()) {
				foreach (ValreVex.RemoteControls.ObjectModel.INetwork network in ValreVex.AutoPilot.Framework.SiteManager.Networks) {
					tvwHelp.Nodes.Add(new NetworkNode(network));
				}
			}
		}

		private void tvwHelp_BeforeExpand(object sender, TreeViewCancelEventArgs e) {
			DynamicNode node = e.Node as DynamicNode;
			if (node != null) {
				node.LoadChildNodes();
			}
		}

		private void tvwHelp_AfterSelect(object sender, TreeViewEventArgs e) {
			ConstantTreeNode node = e.Node as ConstantTreeNode;
			txtSyntax.Text = node != null ? node.GetSyntax() : "";
			lblHelp.Text = node != null ? node.HelpText : "";
			btnInsert.Enabled = node != null;
		}

		private void btnInsert_Click(object sender, EventArgs e) {
			EventHandler<SyntaxSelectedEventArgs> handler = SyntaxSelected;
			if (handler != null && txtSyntax.Text.Length > 0) {
				handler(this, new SyntaxSelectedEventArgs(txtSyntax.Text));
			}
		}

		private void tvwHelp_NodeMouseDoubleClick(object sender, TreeNodeMouseClickEventArgs e) {
			if (e.Node is ConstantTreeNode) {
				btnInsert_Click(sender, e);
			}
		}
	}

	internal class SyntaxSelectedEventArgs : EventArgs {
		public String Syntax { get; private set; }

		public SyntaxSelectedEventArgs(String syntax) {
			this.Syntax = syntax;
		}
	}
}
