using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace ValreVex.AutoPilot.CustomViews
{
	/// <summary>
	/// Picks the network device an adaptor is bound to, with a <see cref="NetworkDeviceSelector" /> in grpTarget.
	/// </summary>
	public class NetworkDeviceDialog : AdaptorEditorDialog
	{
		private NetworkDeviceSelector ctrlEditor;

		public NetworkDeviceDialog()
		{
			InitializeComponent();
		}

		public NetworkDeviceDialog(ITypeDescriptorContext context) : base(context)
		{
			InitializeComponent();
		}

		public override AdaptorEditor Editor
		{
			get { return this.ctrlEditor; }
		}

		private void InitializeComponent()
		{
			this.ctrlEditor = new NetworkDeviceSelector();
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
			this.Name = "NetworkDeviceDialog";
			this.Text = "Network Device";
			this.grpTarget.ResumeLayout(false);
			this.ResumeLayout(false);
		}
	}
}
