using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace ValreVex.AutoPilot.CustomViews
{
	/// <summary>
	/// Base of the modal adaptor dialogs: an OK and a Cancel button and the grpTarget group box
	/// in which each dialog places its <see cref="AdaptorEditor" />.
	/// </summary>
	public class AdaptorEditorDialog : Form
	{
		protected Button btnOK;
		protected Button btnCancel;
		protected GroupBox grpTarget;
		private ITypeDescriptorContext m_context;

		public AdaptorEditorDialog()
		{
			InitializeComponent();
		}

		public AdaptorEditorDialog(ITypeDescriptorContext context) : this()
		{
			m_context = context;
		}

		/// <summary>
		/// Context of the property being edited, null when the dialog is made without one.
		/// </summary>
		protected ITypeDescriptorContext Context
		{
			get { return m_context; }
		}

		/// <summary>
		/// The editor hosted in grpTarget; null when the dialog has none.
		/// </summary>
		public virtual AdaptorEditor Editor
		{
			get { return null; }
		}

		/// <summary>
		/// Lets the user pick a file in the given folder with the given filter; true and the chosen
		/// name when the user confirms.
		/// </summary>
		protected static bool ShowOpenFileDialog(IWin32Window owner, ref string fileName, string initialDirectory, string filter)
		{
			using (OpenFileDialog dialog = new OpenFileDialog())
			{
				dialog.InitialDirectory = initialDirectory;
				dialog.Filter = filter;
				dialog.FileName = fileName;
				if (dialog.ShowDialog(owner) == DialogResult.OK)
				{
					fileName = dialog.FileName;
					return true;
				}
				return false;
			}
		}

		private void InitializeComponent()
		{
			this.btnOK = new Button();
			this.btnCancel = new Button();
			this.grpTarget = new GroupBox();
			this.SuspendLayout();
			this.btnOK.DialogResult = DialogResult.OK;
			this.btnOK.Location = new Point(168, 216);
			this.btnOK.Name = "btnOK";
			this.btnOK.Size = new Size(75, 23);
			this.btnOK.Text = "OK";
			this.btnCancel.DialogResult = DialogResult.Cancel;
			this.btnCancel.Location = new Point(256, 216);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new Size(75, 23);
			this.btnCancel.Text = "Cancel";
			this.grpTarget.Location = new Point(16, 16);
			this.grpTarget.Name = "grpTarget";
			this.grpTarget.Size = new Size(320, 160);
			this.grpTarget.Text = "Target";
			this.AcceptButton = this.btnOK;
			this.CancelButton = this.btnCancel;
			this.ClientSize = new Size(354, 250);
			this.Controls.Add(this.grpTarget);
			this.Controls.Add(this.btnOK);
			this.Controls.Add(this.btnCancel);
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.ShowInTaskbar = false;
			this.StartPosition = FormStartPosition.CenterParent;
			this.Name = "AdaptorEditorDialog";
			this.ResumeLayout(false);
		}
	}
}
