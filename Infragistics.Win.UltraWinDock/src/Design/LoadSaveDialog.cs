/*
 * Lets the user load or save an UltraDockManager layout to a file, in XML or binary form. The
 * Load/Save and XML/Binary radio buttons and the file-picker result all feed UpdateEnabledState,
 * which enables OK only once an action, a format and a file name are present. The read-only file
 * name box is filled only from the FileOk handlers of the open or save dialog. On OK, the click
 * handler opens a FileStream and hands it to the manager's matching load or save method.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.IO;

using Infragistics.Shared;
using Infragistics.Win.UltraWinDock;

namespace Infragistics.Win.UltraWinDock.Design
{
	/// <summary>
	/// Dialog used to load or save the layout of an UltraDockManager.
	/// </summary>
    public class LoadSaveDialog : System.Windows.Forms.Form
	{
		private System.Windows.Forms.RadioButton radioActionLoad;
		private System.Windows.Forms.RadioButton radioActionSave;
		private System.Windows.Forms.TextBox textBoxFileName;
		private System.Windows.Forms.Button buttonFileName;
		private System.Windows.Forms.Button buttonCancel;
		private System.Windows.Forms.Button buttonOk;
		private System.Windows.Forms.Label labelSummary;
		private System.Windows.Forms.GroupBox groupBoxFormat;
		private System.Windows.Forms.RadioButton radioFormatXML;
		private System.Windows.Forms.RadioButton radioFormatBinary;
		private System.Windows.Forms.SaveFileDialog saveFileDockManager;
		private System.Windows.Forms.OpenFileDialog openFileDockManager;
		private System.Windows.Forms.Label labelFileName;
		private System.Windows.Forms.Label labelAction;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		#region UltraWinDockUnsealToChange
		/// <summary>
		/// The dock manager whose layout is read or written; it is assigned only by the constructor
		/// and used in buttonOk_Click.
		/// </summary>
		private UltraDockManager manager;

		public LoadSaveDialog( UltraDockManager manager )
		{
            this.InitializeComponent();

            // This must run after InitializeComponent, because it sets texts on controls created
            // there and overwrites the designer's literal strings with resource strings.
            this.InitializeDialogStrings();

			this.manager = manager;
			Utilities.PositionDialogButtons("LoadSaveDialogButtonSize", new System.Windows.Forms.Button[]{this.buttonCancel, this.buttonOk});
		}

        private void InitializeDialogStrings()
        {
            this.radioActionLoad.Text = SR.GetString("LoadSaveDlgLoad");
            this.radioActionSave.Text = SR.GetString("LoadSaveDlgSave");
            this.buttonCancel.Text = SR.GetString("LoadSaveDlgCancel");
            this.buttonOk.Text = SR.GetString("LoadSaveDlgOK");
            this.labelSummary.Text = SR.GetString("LoadSaveDlgSummary");
            this.groupBoxFormat.Text = SR.GetString("LoadSaveDlgFormat");
            this.radioFormatBinary.Text = SR.GetString("LoadSaveDlgBinary");
            this.radioFormatXML.Text = SR.GetString("LoadSaveDlgXML");
            this.saveFileDockManager.Title = SR.GetString("LoadSaveDlgSaveLayout");
			this.openFileDockManager.Title = SR.GetString("LoadSaveDlgLoadLayout");
            this.labelFileName.Text = SR.GetString("LoadSaveDlgFilename");
            this.labelAction.Text = SR.GetString("LoadSaveDlgAction");
            
            this.Text = SR.GetString("LoadSaveDlgTitle");
	        // The chained assignment gives both file dialogs the same default extension, and the
	        // next line does the same for the filter.
	        this.openFileDockManager.DefaultExt = this.saveFileDockManager.DefaultExt = SR.GetString("LoadSaveDlgFileDialogDefaultExt");
            this.openFileDockManager.Filter = this.saveFileDockManager.Filter = SR.GetString("LoadSaveDlgFileDialogFilter");
			this.saveFileDockManager.Title = SR.GetString("LoadSaveDlgFileDialogSaveTitle");
		    this.openFileDockManager.Title = SR.GetString("LoadSaveDlgFileDialogLoadTitle");
        }

		#endregion //UltraWinDockUnsealToChange

		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Forms Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.radioActionLoad = new System.Windows.Forms.RadioButton();
            this.radioActionSave = new System.Windows.Forms.RadioButton();
            this.textBoxFileName = new System.Windows.Forms.TextBox();
            this.buttonFileName = new System.Windows.Forms.Button();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.buttonOk = new System.Windows.Forms.Button();
            this.labelSummary = new System.Windows.Forms.Label();
            this.groupBoxFormat = new System.Windows.Forms.GroupBox();
            this.radioFormatBinary = new System.Windows.Forms.RadioButton();
            this.radioFormatXML = new System.Windows.Forms.RadioButton();
            this.saveFileDockManager = new System.Windows.Forms.SaveFileDialog();
            this.openFileDockManager = new System.Windows.Forms.OpenFileDialog();
            this.labelFileName = new System.Windows.Forms.Label();
            this.labelAction = new System.Windows.Forms.Label();
            this.groupBoxFormat.SuspendLayout();
            this.SuspendLayout();
            // 
            // radioActionLoad
            // 
            this.radioActionLoad.Location = new System.Drawing.Point(72, 48);
            this.radioActionLoad.Name = "radioActionLoad";
            this.radioActionLoad.Size = new System.Drawing.Size(72, 16);
            this.radioActionLoad.TabIndex = 2;
            this.radioActionLoad.Text = "&Load";
            this.radioActionLoad.CheckedChanged += new System.EventHandler(this.ActionChanged);
            // 
            // radioActionSave
            // 
            this.radioActionSave.Location = new System.Drawing.Point(160, 48);
            this.radioActionSave.Name = "radioActionSave";
            this.radioActionSave.Size = new System.Drawing.Size(72, 16);
            this.radioActionSave.TabIndex = 3;
            this.radioActionSave.Text = "&Save";
            this.radioActionSave.CheckedChanged += new System.EventHandler(this.ActionChanged);
            // 
            // textBoxFileName
            // 
            this.textBoxFileName.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.textBoxFileName.BackColor = System.Drawing.SystemColors.Window;
            this.textBoxFileName.Location = new System.Drawing.Point(72, 72);
            this.textBoxFileName.Name = "textBoxFileName";
            this.textBoxFileName.ReadOnly = true;
            this.textBoxFileName.Size = new System.Drawing.Size(280, 20);
            this.textBoxFileName.TabIndex = 5;
            this.textBoxFileName.Text = "";
            // 
            // buttonFileName
            // 
            this.buttonFileName.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonFileName.Enabled = false;
            this.buttonFileName.Location = new System.Drawing.Point(352, 72);
            this.buttonFileName.Name = "buttonFileName";
            this.buttonFileName.Size = new System.Drawing.Size(24, 20);
            this.buttonFileName.TabIndex = 6;
            this.buttonFileName.Text = "...";
            this.buttonFileName.Click += new System.EventHandler(this.buttonFileName_Click);
            // 
            // buttonCancel
            // 
            this.buttonCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.Location = new System.Drawing.Point(296, 138);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(80, 24);
            this.buttonCancel.TabIndex = 9;
            this.buttonCancel.Text = "&Cancel";
            // 
            // buttonOk
            // 
            this.buttonOk.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonOk.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.buttonOk.Enabled = false;
            this.buttonOk.Location = new System.Drawing.Point(216, 138);
            this.buttonOk.Name = "buttonOk";
            this.buttonOk.Size = new System.Drawing.Size(80, 24);
            this.buttonOk.TabIndex = 8;
            this.buttonOk.Text = "&OK";
            this.buttonOk.Click += new System.EventHandler(this.buttonOk_Click);
            // 
            // labelSummary
            // 
            this.labelSummary.BackColor = System.Drawing.SystemColors.ControlDarkDark;
            this.labelSummary.ForeColor = System.Drawing.SystemColors.ControlLightLight;
            this.labelSummary.Location = new System.Drawing.Point(8, 8);
            this.labelSummary.Name = "labelSummary";
            this.labelSummary.Size = new System.Drawing.Size(368, 32);
            this.labelSummary.TabIndex = 0;
            this.labelSummary.Text = "Use this dialog to save or load the UltraDockManager settings. The information c" +
                "an be saved as Binary or XML (SOAP).";
            // 
            // groupBoxFormat
            // 
            this.groupBoxFormat.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBoxFormat.Controls.Add(this.radioFormatBinary);
            this.groupBoxFormat.Controls.Add(this.radioFormatXML);
            this.groupBoxFormat.Location = new System.Drawing.Point(8, 96);
            this.groupBoxFormat.Name = "groupBoxFormat";
            this.groupBoxFormat.Size = new System.Drawing.Size(368, 40);
            this.groupBoxFormat.TabIndex = 7;
            this.groupBoxFormat.TabStop = false;
            this.groupBoxFormat.Text = "F&ormat";
            // 
            // radioFormatBinary
            // 
            this.radioFormatBinary.Location = new System.Drawing.Point(120, 16);
            this.radioFormatBinary.Name = "radioFormatBinary";
            this.radioFormatBinary.Size = new System.Drawing.Size(88, 16);
            this.radioFormatBinary.TabIndex = 1;
            this.radioFormatBinary.Text = "&Binary";
            this.radioFormatBinary.CheckedChanged += new System.EventHandler(this.FormatChanged);
            // 
            // radioFormatXML
            // 
            this.radioFormatXML.Location = new System.Drawing.Point(16, 16);
            this.radioFormatXML.Name = "radioFormatXML";
            this.radioFormatXML.Size = new System.Drawing.Size(88, 16);
            this.radioFormatXML.TabIndex = 0;
            this.radioFormatXML.Text = "&XML";
            this.radioFormatXML.CheckedChanged += new System.EventHandler(this.FormatChanged);
            // 
            // saveFileDockManager
            // 
            this.saveFileDockManager.DefaultExt = "udm";
            this.saveFileDockManager.Filter = "UltraDockManager Files (*.udm)|*.udm|All Files (*.*)|*.*";
            this.saveFileDockManager.Title = "Save UltraDockManager Layout";
            this.saveFileDockManager.FileOk += new System.ComponentModel.CancelEventHandler(this.saveFileDockManager_FileOk);
            // 
            // openFileDockManager
            // 
            this.openFileDockManager.DefaultExt = "udm";
            this.openFileDockManager.Filter = "UltraDockManager Files (*.udm)|*.udm|All Files (*.*)|*.*";
            this.openFileDockManager.Title = "Load UltraDockManager Layout";
            this.openFileDockManager.FileOk += new System.ComponentModel.CancelEventHandler(this.openFileDockManager_FileOk);
            // 
            // labelFileName
            // 
            this.labelFileName.AutoSize = true;
            this.labelFileName.Location = new System.Drawing.Point(8, 75);
            this.labelFileName.Name = "labelFileName";
            this.labelFileName.Size = new System.Drawing.Size(56, 13);
            this.labelFileName.TabIndex = 4;
            this.labelFileName.Text = "&FileName:";
            // 
            // labelAction
            // 
            this.labelAction.AutoSize = true;
            this.labelAction.Location = new System.Drawing.Point(8, 48);
            this.labelAction.Name = "labelAction";
            this.labelAction.Size = new System.Drawing.Size(39, 13);
            this.labelAction.TabIndex = 1;
            this.labelAction.Text = "&Action:";
            // 
            // LoadSaveDialog
            // 
            this.AcceptButton = this.buttonOk;
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new System.Drawing.Size(384, 168);
            this.Controls.Add(this.labelAction);
            this.Controls.Add(this.labelFileName);
            this.Controls.Add(this.groupBoxFormat);
            this.Controls.Add(this.labelSummary);
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.buttonOk);
            this.Controls.Add(this.buttonFileName);
            this.Controls.Add(this.textBoxFileName);
            this.Controls.Add(this.radioActionSave);
            this.Controls.Add(this.radioActionLoad);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "LoadSaveDialog";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Load/Save UltraDockManager Layout";
            this.Load += new System.EventHandler(this.LoadSaveDialog_Load);
            this.groupBoxFormat.ResumeLayout(false);
            this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// Bound to both action radios, so it runs for the button being unchecked as well as the
		/// one being checked.
		/// </summary>
		private void ActionChanged( object sender, System.EventArgs e )
		{
			UpdateEnabledState();
		}

		/// <summary>
		/// The dialog shown depends on the current action; its return value is ignored, because the
		/// FileOk handlers copy the chosen name and a cancelled dialog leaves the text unchanged.
		/// </summary>
		private void buttonFileName_Click( object sender, System.EventArgs e )
		{
			if (this.radioActionLoad.Checked)
				this.openFileDockManager.ShowDialog( this );
			else
				this.saveFileDockManager.ShowDialog( this );
		}


		private void UpdateEnabledState()
		{
			// Example: with Load and XML checked but no file chosen yet, the file button is
			// enabled while OK stays disabled because the text length is 0.
			bool fAction = this.radioActionLoad.Checked || this.radioActionSave.Checked;
			bool fFormat = this.radioFormatBinary.Checked || this.radioFormatXML.Checked;

			this.buttonFileName.Enabled		= fAction;
			this.buttonOk.Enabled			= fAction && fFormat && this.textBoxFileName.Text.Length > 0;
		}

		private void LoadSaveDialog_Load(object sender, System.EventArgs e)
		{
			// Applied again at load so the read-only box keeps the window color instead of the
			// greyed read-only color.
			this.textBoxFileName.BackColor = SystemColors.Window;
		}

		private void FormatChanged( object sender, System.EventArgs e )
		{
			UpdateEnabledState();
		}

		/// <summary>
		/// FileOk fires only when the user accepts a file, so the name box and the OK state change
		/// only then.
		/// </summary>
		private void saveFileDockManager_FileOk( object sender, System.ComponentModel.CancelEventArgs e )
		{
			this.textBoxFileName.Text = saveFileDockManager.FileName;

			UpdateEnabledState();
		}

		private void openFileDockManager_FileOk( object sender, System.ComponentModel.CancelEventArgs e )
		{
			this.textBoxFileName.Text = openFileDockManager.FileName;
			UpdateEnabledState();
		}

		private void buttonOk_Click( object sender, System.EventArgs e )
		{
			FileStream fsLayout = null;
			string fileName = this.textBoxFileName.Text;
			bool fLoad = this.radioActionLoad.Checked;

			try
			{
				bool fXML = this.radioFormatXML.Checked;

				if ( fLoad )
				{
					// FileMode.Open requires an existing file; a missing file throws and is
					// handled by the catch below.
					fsLayout = new FileStream( fileName, FileMode.Open, FileAccess.Read, FileShare.Read );

					if ( fXML )
						this.manager.LoadFromXML( fsLayout );
					else
						this.manager.LoadFromBinary( fsLayout );
				}
				else
				{
					// FileMode.Create truncates any existing file, and FileShare.None blocks other
					// access while writing.
					fsLayout = new FileStream( fileName, FileMode.Create, FileAccess.Write, FileShare.None );

					if ( fXML )
						this.manager.SaveAsXML( fsLayout );
					else
						this.manager.SaveAsBinary( fsLayout );
				}
			}
			catch(Exception exc)
			{
				// The OK button has already set the form's result to OK before Click runs.
				// Resetting it to None keeps the dialog open after a failure, so the user can pick
				// another file or format.
				this.DialogResult = DialogResult.None;
                string msg;
                string caption;

                if (fLoad)
                {
                    // The exception's message is appended so the user sees the underlying cause
                    // together with the file path.
                    msg = string.Format("An error occured while attempting to load the layout file ({0}). Exception Details:\n{1}", fileName, exc.Message);
                    caption = SR.GetString("MsgLoadLayout");
                }
                else
                {
                    msg = string.Format("An error occured while attempting to save the UltraDockManager layout to the specified file ({0}). Exception Details:\n{1}", fileName, exc.Message);
                    caption = SR.GetString("MsgSaveLayout");
                }

                Infragistics.Win.UltraMessageBox.UltraMessageBoxManager.Show(this, msg, caption, MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
			finally
			{
				// This runs after both success and failure. The stream is still null if the
				// FileStream constructor itself threw.
				if ( fsLayout != null )
					fsLayout.Close();
			}
		}
	}
}
