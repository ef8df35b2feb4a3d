namespace ZaltaTra
{
    partial class MainForm
    {
        private System.ComponentModel.IContainer components = null;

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
            this.labelFile = new System.Windows.Forms.Label();
            this.textBoxFile = new System.Windows.Forms.TextBox();
            this.labelAddress = new System.Windows.Forms.Label();
            this.textBoxAddress = new System.Windows.Forms.TextBox();
            this.labelUsername = new System.Windows.Forms.Label();
            this.textBoxUsername = new System.Windows.Forms.TextBox();
            this.labelPassword = new System.Windows.Forms.Label();
            this.textBoxPassword = new System.Windows.Forms.TextBox();
            this.labelTftpPort = new System.Windows.Forms.Label();
            this.numericTftpPort = new System.Windows.Forms.NumericUpDown();
            this.labelFtpPort = new System.Windows.Forms.Label();
            this.numericFtpPort = new System.Windows.Forms.NumericUpDown();
            this.buttonBrowse = new System.Windows.Forms.Button();
            this.labelState = new System.Windows.Forms.Label();
            this.progressBarState = new System.Windows.Forms.ProgressBar();
            this.progressBarOverall = new System.Windows.Forms.ProgressBar();
            this.labelMessage = new System.Windows.Forms.Label();
            this.buttonUpload = new System.Windows.Forms.Button();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            this.labelFile.AutoSize = true;
            this.labelFile.Location = new System.Drawing.Point(12, 15);
            this.labelFile.Name = "labelFile";
            this.labelFile.Text = "File";
            this.textBoxFile.Location = new System.Drawing.Point(100, 12);
            this.textBoxFile.Name = "textBoxFile";
            this.textBoxFile.Size = new System.Drawing.Size(300, 20);
            this.textBoxFile.TabIndex = 0;
            this.labelAddress.AutoSize = true;
            this.labelAddress.Location = new System.Drawing.Point(12, 44);
            this.labelAddress.Name = "labelAddress";
            this.labelAddress.Text = "Unit address";
            this.textBoxAddress.Location = new System.Drawing.Point(100, 41);
            this.textBoxAddress.Name = "textBoxAddress";
            this.textBoxAddress.Size = new System.Drawing.Size(160, 20);
            this.textBoxAddress.TabIndex = 1;
            this.textBoxAddress.Text = "127.0.0.1";
            this.labelUsername.AutoSize = true;
            this.labelUsername.Location = new System.Drawing.Point(12, 73);
            this.labelUsername.Name = "labelUsername";
            this.labelUsername.Text = "Username";
            this.textBoxUsername.Location = new System.Drawing.Point(100, 70);
            this.textBoxUsername.Name = "textBoxUsername";
            this.textBoxUsername.Size = new System.Drawing.Size(160, 20);
            this.textBoxUsername.TabIndex = 2;
            this.labelPassword.AutoSize = true;
            this.labelPassword.Location = new System.Drawing.Point(12, 102);
            this.labelPassword.Name = "labelPassword";
            this.labelPassword.Text = "Password";
            this.textBoxPassword.Location = new System.Drawing.Point(100, 99);
            this.textBoxPassword.Name = "textBoxPassword";
            this.textBoxPassword.Size = new System.Drawing.Size(160, 20);
            this.textBoxPassword.TabIndex = 3;
            this.textBoxPassword.UseSystemPasswordChar = true;
            this.labelTftpPort.AutoSize = true;
            this.labelTftpPort.Location = new System.Drawing.Point(12, 131);
            this.labelTftpPort.Name = "labelTftpPort";
            this.labelTftpPort.Text = "TFTP port";
            this.numericTftpPort.Location = new System.Drawing.Point(100, 128);
            this.numericTftpPort.Name = "numericTftpPort";
            this.numericTftpPort.Size = new System.Drawing.Size(80, 20);
            this.numericTftpPort.TabIndex = 4;
            this.numericTftpPort.Maximum = new decimal(new int[] { 65535, 0, 0, 0 });
            this.numericTftpPort.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            this.numericTftpPort.Value = new decimal(new int[] { 69, 0, 0, 0 });
            this.labelFtpPort.AutoSize = true;
            this.labelFtpPort.Location = new System.Drawing.Point(12, 160);
            this.labelFtpPort.Name = "labelFtpPort";
            this.labelFtpPort.Text = "FTP port";
            this.numericFtpPort.Location = new System.Drawing.Point(100, 157);
            this.numericFtpPort.Name = "numericFtpPort";
            this.numericFtpPort.Size = new System.Drawing.Size(80, 20);
            this.numericFtpPort.TabIndex = 5;
            this.numericFtpPort.Maximum = new decimal(new int[] { 65535, 0, 0, 0 });
            this.numericFtpPort.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            this.numericFtpPort.Value = new decimal(new int[] { 21, 0, 0, 0 });
            this.buttonBrowse.Name = "buttonBrowse";
            this.buttonBrowse.Location = new System.Drawing.Point(406, 10);
            this.buttonBrowse.Size = new System.Drawing.Size(75, 23);
            this.buttonBrowse.Text = "Browse...";
            this.buttonBrowse.Click += new System.EventHandler(this.buttonBrowse_Click);
            this.labelState.Name = "labelState";
            this.labelState.Location = new System.Drawing.Point(12, 186);
            this.labelState.Size = new System.Drawing.Size(469, 16);
            this.labelState.Text = "";
            this.progressBarState.Name = "progressBarState";
            this.progressBarState.Location = new System.Drawing.Point(12, 205);
            this.progressBarState.Size = new System.Drawing.Size(469, 18);
            this.progressBarOverall.Name = "progressBarOverall";
            this.progressBarOverall.Location = new System.Drawing.Point(12, 229);
            this.progressBarOverall.Size = new System.Drawing.Size(469, 18);
            this.labelMessage.Name = "labelMessage";
            this.labelMessage.Location = new System.Drawing.Point(12, 253);
            this.labelMessage.Size = new System.Drawing.Size(469, 32);
            this.labelMessage.Text = "";
            this.buttonUpload.Name = "buttonUpload";
            this.buttonUpload.Location = new System.Drawing.Point(325, 290);
            this.buttonUpload.Size = new System.Drawing.Size(75, 23);
            this.buttonUpload.Text = "Upload";
            this.buttonUpload.Click += new System.EventHandler(this.buttonUpload_Click);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Location = new System.Drawing.Point(406, 290);
            this.buttonCancel.Size = new System.Drawing.Size(75, 23);
            this.buttonCancel.Text = "Cancel";
            this.buttonCancel.Enabled = false;
            this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
            this.AcceptButton = this.buttonUpload;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(493, 325);
            this.Controls.Add(this.labelFile);
            this.Controls.Add(this.textBoxFile);
            this.Controls.Add(this.labelAddress);
            this.Controls.Add(this.textBoxAddress);
            this.Controls.Add(this.labelUsername);
            this.Controls.Add(this.textBoxUsername);
            this.Controls.Add(this.labelPassword);
            this.Controls.Add(this.textBoxPassword);
            this.Controls.Add(this.labelTftpPort);
            this.Controls.Add(this.numericTftpPort);
            this.Controls.Add(this.labelFtpPort);
            this.Controls.Add(this.numericFtpPort);
            this.Controls.Add(this.buttonBrowse);
            this.Controls.Add(this.labelState);
            this.Controls.Add(this.progressBarState);
            this.Controls.Add(this.progressBarOverall);
            this.Controls.Add(this.labelMessage);
            this.Controls.Add(this.buttonUpload);
            this.Controls.Add(this.buttonCancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.Name = "MainForm";
            this.Text = "ZaltaTra";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.MainForm_FormClosing);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Label labelFile;
        private System.Windows.Forms.TextBox textBoxFile;
        private System.Windows.Forms.Label labelAddress;
        private System.Windows.Forms.TextBox textBoxAddress;
        private System.Windows.Forms.Label labelUsername;
        private System.Windows.Forms.TextBox textBoxUsername;
        private System.Windows.Forms.Label labelPassword;
        private System.Windows.Forms.TextBox textBoxPassword;
        private System.Windows.Forms.Label labelTftpPort;
        private System.Windows.Forms.NumericUpDown numericTftpPort;
        private System.Windows.Forms.Label labelFtpPort;
        private System.Windows.Forms.NumericUpDown numericFtpPort;
        private System.Windows.Forms.Button buttonBrowse;
        private System.Windows.Forms.Label labelState;
        private System.Windows.Forms.ProgressBar progressBarState;
        private System.Windows.Forms.ProgressBar progressBarOverall;
        private System.Windows.Forms.Label labelMessage;
        private System.Windows.Forms.Button buttonUpload;
        private System.Windows.Forms.Button buttonCancel;
    }
}
