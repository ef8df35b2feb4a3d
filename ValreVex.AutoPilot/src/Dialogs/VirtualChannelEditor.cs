using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using ValreVex.AutoPilot.Framework;
using ValreVex.AutoPilot.VirtualChannels;

namespace ValreVex.AutoPilot.Dialogs
{
    /// <summary>
    /// Creates or edits a virtual channel: its name (new channels only), its expression and the
    /// type of its value. Save writes the channel's file in the virtual channels folder, where the
    /// virtual channel engine picks it up.
    /// </summary>
    internal class VirtualChannelEditor : Form
    {
        private readonly IVirtualChannel m_channel;
        private ExpressionHelpForm m_help;

        private Label lblName;
        private TextBox txtName;
        private Label lblType;
        private ComboBox cboType;
        private Label lblDefinition;
        private TextBox txtDefinition;
        private Button btnHelp;
        private Button btnSave;
        private Button btnCancel;

        /// <summary>A new virtual channel.</summary>
        public VirtualChannelEditor()
            : this(null)
        {
        }

        /// <summary>Edits a channel; null gives a new one.</summary>
        public VirtualChannelEditor(IVirtualChannel channel)
        {
            m_channel = channel;
            InitializeComponent();
            cboType.Items.AddRange(new object[] { VirtualChannelValueType.Meter, VirtualChannelValueType.Status });
            if (channel != null)
            {
                Text = "Virtual Channel - " + channel.Name;
                txtName.Text = channel.Name;
                txtName.ReadOnly = true;
                txtDefinition.Text = channel.RawDefinition;
                cboType.SelectedItem = channel.ValueType;
            }
            else
            {
                Text = "New Virtual Channel";
                cboType.SelectedItem = VirtualChannelValueType.Meter;
            }
        }

        /// <summary>
        /// The file a new channel of this name is saved to, or null (with the reason in error) when
        /// the name is empty, not a valid file name or already taken.
        /// </summary>
        internal static string GetNewFileName(string folder, string name, out string error)
        {
            error = null;
            if (string.IsNullOrEmpty(name))
            {
                error = "Please enter a name for the virtual channel.";
                return null;
            }
            if (name.IndexOfAny(Path.GetInvalidFileNameChars()) >= 0)
            {
                error = "The name may not contain any of these characters: \\ / : * ? \" < > |";
                return null;
            }
            string fileName = Path.Combine(folder, name + ".vc");
            if (File.Exists(fileName))
            {
                error = "A virtual channel of this name already exists.";
                return null;
            }
            return fileName;
        }

        private void btnSave_Click(object sender, EventArgs e)
        {
            IVirtualChannel channel = m_channel;
            if (channel == null)
            {
                string error;
                string fileName = GetNewFileName(APPaths.UserFolders[AutoPilotUserFolder.VirtualChannels], txtName.Text.Trim(), out error);
                if (fileName == null)
                {
                    MessageBox.Show(this, error, Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }
                channel = new VirtualChannel(fileName);
            }
            channel.RawDefinition = txtDefinition.Text;
            channel.ValueType = (VirtualChannelValueType)cboType.SelectedItem;
            try
            {
                channel.Save();
            }
            catch (Exception ex)
            {
                MessageBox.Show(this, "Unable to save the virtual channel." + "\r\n" + ex.Message, Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            DialogResult = DialogResult.OK;
            Close();
        }

        private void btnHelp_Click(object sender, EventArgs e)
        {
            if (m_help == null || m_help.IsDisposed)
            {
                m_help = new ExpressionHelpForm();
                m_help.SyntaxSelected += delegate(object s, SyntaxSelectedEventArgs args) { txtDefinition.SelectedText = args.Syntax; };
            }
            m_help.Show(this);
        }

        private void InitializeComponent()
        {
            this.lblName = new Label();
            this.txtName = new TextBox();
            this.lblType = new Label();
            this.cboType = new ComboBox();
            this.lblDefinition = new Label();
            this.txtDefinition = new TextBox();
            this.btnHelp = new Button();
            this.btnSave = new Button();
            this.btnCancel = new Button();
            this.SuspendLayout();
            this.lblName.AutoSize = true;
            this.lblName.Location = new Point(12, 15);
            this.lblName.Text = "Name:";
            this.txtName.Location = new Point(90, 12);
            this.txtName.Size = new Size(250, 20);
            this.lblType.AutoSize = true;
            this.lblType.Location = new Point(12, 42);
            this.lblType.Text = "Value type:";
            this.cboType.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cboType.Location = new Point(90, 39);
            this.cboType.Size = new Size(120, 21);
            this.lblDefinition.AutoSize = true;
            this.lblDefinition.Location = new Point(12, 70);
            this.lblDefinition.Text = "Expression:";
            this.txtDefinition.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.txtDefinition.Location = new Point(12, 88);
            this.txtDefinition.Multiline = true;
            this.txtDefinition.ScrollBars = ScrollBars.Vertical;
            this.txtDefinition.Size = new Size(410, 150);
            this.btnHelp.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            this.btnHelp.Location = new Point(12, 246);
            this.btnHelp.Size = new Size(75, 23);
            this.btnHelp.Text = "Help...";
            this.btnHelp.Click += new EventHandler(this.btnHelp_Click);
            this.btnSave.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.btnSave.Location = new Point(266, 246);
            this.btnSave.Size = new Size(75, 23);
            this.btnSave.Text = "Save";
            this.btnSave.Click += new EventHandler(this.btnSave_Click);
            this.btnCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.btnCancel.DialogResult = DialogResult.Cancel;
            this.btnCancel.Location = new Point(347, 246);
            this.btnCancel.Size = new Size(75, 23);
            this.btnCancel.Text = "Cancel";
            this.btnCancel.Click += delegate { Close(); };
            this.CancelButton = this.btnCancel;
            this.ClientSize = new Size(434, 281);
            this.Controls.AddRange(new Control[] { lblName, txtName, lblType, cboType, lblDefinition, txtDefinition, btnHelp, btnSave, btnCancel });
            this.StartPosition = FormStartPosition.CenterParent;
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
