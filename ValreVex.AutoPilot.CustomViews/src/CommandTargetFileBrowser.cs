using System;
using System.Windows.Forms;

namespace ValreVex.AutoPilot.CustomViews
{
	/// <summary>
	/// Target editor of a command that names a file (a view, report, flowchart or program): the
	/// path is typed or picked with Browse, and is kept as the adaptor's network name, as
	/// <see cref="StringTargetBrowser" /> keeps its text.
	/// </summary>
	public class CommandTargetFileBrowser : AdaptorEditor
	{
		private readonly CommandTargetFileBrowserHandler m_handler;
		private readonly string m_filter;
		private readonly string m_initialDirectory;
		private Label lblTypeName;
		private TextBox txtTarget;
		private Button btnBrowse;

		/// <summary>
		/// Browse asks the handler for the file.
		/// </summary>
		public CommandTargetFileBrowser(string typeName, CommandTargetFileBrowserHandler handler)
		{
			InitializeComponent();
			lblTypeName.Text = typeName + ":";
			m_handler = handler;
		}

		/// <summary>
		/// Browse opens a file dialog with this filter in this folder.
		/// </summary>
		public CommandTargetFileBrowser(string typeName, string filter, string initialDirectory)
		{
			InitializeComponent();
			lblTypeName.Text = typeName + ":";
			m_filter = filter;
			m_initialDirectory = initialDirectory;
		}

		private void InitializeComponent()
		{
			this.lblTypeName = new Label();
			this.txtTarget = new TextBox();
			this.btnBrowse = new Button();
			this.SuspendLayout();
			this.chkAutoSetProperties.Location = new System.Drawing.Point(0, 48);
			this.lblTypeName.AutoSize = true;
			this.lblTypeName.Location = new System.Drawing.Point(0, 0);
			this.lblTypeName.Name = "lblTypeName";
			this.txtTarget.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			this.txtTarget.Location = new System.Drawing.Point(0, 16);
			this.txtTarget.Name = "txtTarget";
			this.txtTarget.Size = new System.Drawing.Size(208, 20);
			this.txtTarget.TextChanged += new EventHandler(txtTarget_TextChanged);
			this.btnBrowse.Anchor = AnchorStyles.Top | AnchorStyles.Right;
			this.btnBrowse.Location = new System.Drawing.Point(213, 15);
			this.btnBrowse.Name = "btnBrowse";
			this.btnBrowse.Size = new System.Drawing.Size(75, 23);
			this.btnBrowse.Text = "Browse...";
			this.btnBrowse.Click += new EventHandler(btnBrowse_Click);
			this.Controls.Add(this.btnBrowse);
			this.Controls.Add(this.txtTarget);
			this.Controls.Add(this.lblTypeName);
			this.Name = "CommandTargetFileBrowser";
			this.Size = new System.Drawing.Size(288, 104);
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		private void txtTarget_TextChanged(object sender, EventArgs e)
		{
			this.Network = txtTarget.Text;
		}

		private void btnBrowse_Click(object sender, EventArgs e)
		{
			string fileName = txtTarget.Text;
			bool chosen;
			if (m_handler != null)
			{
				chosen = m_handler(this, ref fileName);
			}
			else
			{
				using (OpenFileDialog dialog = new OpenFileDialog())
				{
					dialog.Filter = m_filter;
					dialog.InitialDirectory = m_initialDirectory;
					dialog.FileName = fileName;
					chosen = dialog.ShowDialog(this) == DialogResult.OK;
					fileName = dialog.FileName;
				}
			}
			if (chosen)
			{
				txtTarget.Text = fileName;
			}
		}

		public override void SetSource(ChannelAdaptor adaptor)
		{
			if (adaptor == null)
			{
				throw new ArgumentNullException("adaptor");
			}
			base.SetSource(adaptor);
			this.txtTarget.Text = adaptor.NetworkName;
		}
	}
}
