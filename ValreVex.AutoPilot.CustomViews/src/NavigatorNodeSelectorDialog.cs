using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace ValreVex.AutoPilot.CustomViews
{
	/// <summary>
	/// Picks the node of the navigator an adaptor is bound to, with a <see cref="NavigatorNodeSelector" /> in grpTarget.
	/// </summary>
	public class NavigatorNodeSelectorDialog : AdaptorEditorDialog
	{
		private NavigatorNodeSelector ctrlEditor;

		public NavigatorNodeSelectorDialog()
		{
			InitializeComponent();
		}

		public NavigatorNodeSelectorDialog(ITypeDescriptorContext context) : base(context)
		{
			InitializeComponent();
		}

		public override AdaptorEditor Editor
		{
			get { return this.ctrlEditor; }
		}

		private void InitializeComponent()
		{
			this.ctrlEditor = new NavigatorNodeSelector();
			this.grpTarget.SuspendLayout();
			this.SuspendLayout();
			this.grpTarget.Controls.Add(this.ctrlEditor);
			this.grpTarget.Location = new Point(16, 16);
			this.grpTarget.Size = new Size(320, 184);
			this.ctrlEditor.Location = new Point(16, 24);
			this.ctrlEditor.Name = "ctrlEditor";
			this.ctrlEditor.Size = new Size(288, 144);
			this.btnOK.Location = new Point(168, 216);
			this.btnCancel.Location = new Point(256, 216);
			this.Name = "NavigatorNodeSelectorDialog";
			this.Text = "Navigator Node";
			this.grpTarget.ResumeLayout(false);
			this.ResumeLayout(false);
		}
	}
}
