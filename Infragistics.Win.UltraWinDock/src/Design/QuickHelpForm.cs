/*
 * Shows a fixed-size dialog that lists six help topics, each a bold heading label above an
 * indented body label, beside an icon, with a "show next time" check box and an OK button. The
 * constructor builds the controls with the designer layout and then replaces every caption with a
 * string looked up by key through SR. The caller reads or presets the check box through
 * ShowDialogOnNextCreate. OK is both the accept button and carries DialogResult.OK, so pressing
 * Enter or clicking it closes the dialog with that result.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using Infragistics.Shared;

namespace Infragistics.Win.UltraWinDock.Design
{
    /// <summary>
    /// QuickHelp form for QuickStart(UltraDockManager) wizard/dialog. This form displays
    /// the QuickHelp for the user when QuickStart is activated.
    /// </summary>
    public class QuickHelpForm : System.Windows.Forms.Form
    {
        #region Private Variables

        /// <summary>
        /// The check box is the only control whose state leaves the form, through
        /// ShowDialogOnNextCreate.
        /// </summary>
        private System.Windows.Forms.CheckBox checkBoxShowNextTime;
		private System.Windows.Forms.PictureBox pictureBox1;
		/// <summary>
		/// Topic labels sit at x=56 in bold and body labels at x=72, so each body appears indented
		/// under its heading.
		/// </summary>
		private System.Windows.Forms.Label labelTopic1;
		private System.Windows.Forms.Label labelBody1;
		private System.Windows.Forms.Button buttonOK;
		private System.Windows.Forms.Label labelBody2;
		private System.Windows.Forms.Label labelTopic2;
		private System.Windows.Forms.Label labelBody3;
		private System.Windows.Forms.Label labelTopic3;
		private System.Windows.Forms.Label labelBody4;
		private System.Windows.Forms.Label labelTopic4;
		private System.Windows.Forms.Label labelBody5;
		private System.Windows.Forms.Label labelTopic5;
		private System.Windows.Forms.Label labelBody6;
		private System.Windows.Forms.Label labelTopic6;

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.Container components = null;

        #endregion Private Variables

        #region Constructor/Destructor

        public QuickHelpForm()
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();

			// This must follow InitializeComponent because it overwrites the Text values set
			// there; labelTopic2, labelTopic4 and labelBody4 get no designer text and are filled
			// only here.
			this.InitializeLocalizedCaptions();
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            // When disposing is false, only the base class cleanup runs and components is left
            // alone.
            if( disposing )
            {
                if (components != null) 
                {
                    components.Dispose();
                }
            }
            base.Dispose( disposing );
        }

		#endregion Constructor/Destructor

		#region Windows Form Designer generated code

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(QuickHelpForm));
			this.checkBoxShowNextTime = new System.Windows.Forms.CheckBox();
			this.pictureBox1 = new System.Windows.Forms.PictureBox();
			this.labelTopic1 = new System.Windows.Forms.Label();
			this.labelBody1 = new System.Windows.Forms.Label();
			this.labelBody2 = new System.Windows.Forms.Label();
			this.labelTopic2 = new System.Windows.Forms.Label();
			this.labelBody3 = new System.Windows.Forms.Label();
			this.labelTopic3 = new System.Windows.Forms.Label();
			this.labelBody4 = new System.Windows.Forms.Label();
			this.labelTopic4 = new System.Windows.Forms.Label();
			this.labelBody5 = new System.Windows.Forms.Label();
			this.labelTopic5 = new System.Windows.Forms.Label();
			this.buttonOK = new System.Windows.Forms.Button();
			this.labelBody6 = new System.Windows.Forms.Label();
			this.labelTopic6 = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// checkBoxShowNextTime
			// 
			this.checkBoxShowNextTime.Anchor = ((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left));
			this.checkBoxShowNextTime.Checked = true;
			this.checkBoxShowNextTime.CheckState = System.Windows.Forms.CheckState.Checked;
			this.checkBoxShowNextTime.Location = new System.Drawing.Point(16, 324);
			this.checkBoxShowNextTime.Name = "checkBoxShowNextTime";
			this.checkBoxShowNextTime.Size = new System.Drawing.Size(288, 32);
			this.checkBoxShowNextTime.TabIndex = 0;
			this.checkBoxShowNextTime.Text = "Show this dialog when a new UltraDockManager component is created.";
			// 
			// pictureBox1
			// 
			this.pictureBox1.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox1.Image")));
			this.pictureBox1.Location = new System.Drawing.Point(8, 8);
			this.pictureBox1.Name = "pictureBox1";
			this.pictureBox1.Size = new System.Drawing.Size(32, 32);
			this.pictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
			this.pictureBox1.TabIndex = 1;
			this.pictureBox1.TabStop = false;
			// 
			// labelTopic1
			// 
			this.labelTopic1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.labelTopic1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.labelTopic1.Location = new System.Drawing.Point(56, 8);
			this.labelTopic1.Name = "labelTopic1";
			this.labelTopic1.Size = new System.Drawing.Size(514, 16);
			this.labelTopic1.TabIndex = 2;
			this.labelTopic1.Text = "Creating New Dockable Panes";
			// 
			// labelBody1
			// 
			this.labelBody1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.labelBody1.Location = new System.Drawing.Point(72, 24);
			this.labelBody1.Name = "labelBody1";
			this.labelBody1.Size = new System.Drawing.Size(498, 32);
			this.labelBody1.TabIndex = 3;
			this.labelBody1.Text = "Select the controls to group together, right click and select the \"Dock Controls" +
				"\" option on the context menu.";
			// 
			// labelBody2
			// 
			this.labelBody2.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.labelBody2.Location = new System.Drawing.Point(72, 72);
			this.labelBody2.Name = "labelBody2";
			this.labelBody2.Size = new System.Drawing.Size(498, 32);
			this.labelBody2.TabIndex = 5;
			this.labelBody2.Text = "Once docked controls have been created, the panes may be dragged around by pressi" +
				"ng down on the caption, tab item or sliding group header of the pane. ";
			// 
			// labelTopic2
			// 
			this.labelTopic2.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.labelTopic2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.labelTopic2.Location = new System.Drawing.Point(56, 56);
			this.labelTopic2.Name = "labelTopic2";
			this.labelTopic2.Size = new System.Drawing.Size(514, 16);
			this.labelTopic2.TabIndex = 4;
			// 
			// labelBody3
			// 
			this.labelBody3.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.labelBody3.Location = new System.Drawing.Point(72, 120);
			this.labelBody3.Name = "labelBody3";
			this.labelBody3.Size = new System.Drawing.Size(498, 32);
			this.labelBody3.TabIndex = 7;
			this.labelBody3.Text = "If the CTRL key is held down during the dragging of a pane, the drop location for" +
				" the pane will always be a floating window.";
			// 
			// labelTopic3
			// 
			this.labelTopic3.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.labelTopic3.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.labelTopic3.Location = new System.Drawing.Point(56, 104);
			this.labelTopic3.Name = "labelTopic3";
			this.labelTopic3.Size = new System.Drawing.Size(514, 16);
			this.labelTopic3.TabIndex = 6;
			this.labelTopic3.Text = "Preventing Docking";
			// 
			// labelBody4
			// 
			this.labelBody4.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.labelBody4.Location = new System.Drawing.Point(72, 168);
			this.labelBody4.Name = "labelBody4";
			this.labelBody4.Size = new System.Drawing.Size(498, 32);
			this.labelBody4.TabIndex = 9;
			// 
			// labelTopic4
			// 
			this.labelTopic4.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.labelTopic4.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.labelTopic4.Location = new System.Drawing.Point(56, 152);
			this.labelTopic4.Name = "labelTopic4";
			this.labelTopic4.Size = new System.Drawing.Size(514, 16);
			this.labelTopic4.TabIndex = 8;
			// 
			// labelBody5
			// 
			this.labelBody5.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.labelBody5.Location = new System.Drawing.Point(72, 216);
			this.labelBody5.Name = "labelBody5";
			this.labelBody5.Size = new System.Drawing.Size(498, 44);
			this.labelBody5.TabIndex = 11;
			this.labelBody5.Text = "When a docked control is cut, deleted or dragged out of the dockable window, the " +
				"associated DockableControlPane is removed. A pane can also be undocked by right " +
				"clicking on the docked control and unchecking \"Dock Controls\" on the context me" +
				"nu.";
			// 
			// labelTopic5
			// 
			this.labelTopic5.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.labelTopic5.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.labelTopic5.Location = new System.Drawing.Point(56, 200);
			this.labelTopic5.Name = "labelTopic5";
			this.labelTopic5.Size = new System.Drawing.Size(514, 16);
			this.labelTopic5.TabIndex = 10;
			this.labelTopic5.Text = "Removing / Undocking Controls";
			// 
			// buttonOK
			// 
			this.buttonOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.buttonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.buttonOK.Location = new System.Drawing.Point(498, 332);
			this.buttonOK.Name = "buttonOK";
			this.buttonOK.Size = new System.Drawing.Size(72, 24);
			this.buttonOK.TabIndex = 12;
			this.buttonOK.Text = "&OK";
			// 
			// labelBody6
			// 
			this.labelBody6.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.labelBody6.Location = new System.Drawing.Point(72, 276);
			this.labelBody6.Name = "labelBody6";
			this.labelBody6.Size = new System.Drawing.Size(498, 40);
			this.labelBody6.TabIndex = 14;
			this.labelBody6.Text = "When a docked control is selected, an additional property tab in the Properties w" +
				"indow is displayed. This property tab displays the properties of the DockableCon" +
				"trolPane associated with the docked control.";
			// 
			// labelTopic6
			// 
			this.labelTopic6.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.labelTopic6.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.labelTopic6.Location = new System.Drawing.Point(56, 260);
			this.labelTopic6.Name = "labelTopic6";
			this.labelTopic6.Size = new System.Drawing.Size(514, 16);
			this.labelTopic6.TabIndex = 13;
			this.labelTopic6.Text = "Additional Property Tab For Setting Control Pane Properties";
			// 
			// QuickHelpForm
			// 
			this.AcceptButton = this.buttonOK;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(578, 364);
			this.Controls.AddRange(new System.Windows.Forms.Control[] {
																		  this.labelBody6,
																		  this.labelTopic6,
																		  this.buttonOK,
																		  this.labelBody5,
																		  this.labelTopic5,
																		  this.labelBody4,
																		  this.labelTopic4,
																		  this.labelBody3,
																		  this.labelTopic3,
																		  this.labelBody2,
																		  this.labelTopic2,
																		  this.labelBody1,
																		  this.labelTopic1,
																		  this.pictureBox1,
																		  this.checkBoxShowNextTime});
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "QuickHelpForm";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "QuickHelp - UltraDockManager";
			this.ResumeLayout(false);

		}
		#endregion Windows Form Designer generated code

        #region Internal Methods

        /// <summary>
        /// Property for setting whether this dialog is to be shown again when the associated
        /// Ultra control is created.
        /// </summary>
        public bool ShowDialogOnNextCreate
        {
            get
            {
                // The designer checks the box, so this is true unless the caller cleared it or the
                // user unchecked it.
                return this.checkBoxShowNextTime.Checked;
            }
            set
            {
                // Set this before showing the dialog to choose the check box's initial state.
                this.checkBoxShowNextTime.Checked = value;
            }
        }

        #endregion Internal Methods

		#region Private Methods

		/// <summary>
		/// Initializes all form's captions with localized strings
		/// </summary>
		private void InitializeLocalizedCaptions()
		{
			this.checkBoxShowNextTime.Text	= SR.GetString("QuickHelpDlgShowNextTime");

            // The localized title replaces the designer's fixed form caption.
            this.Text			= SR.GetString("QuickHelpDlgTitle");
            this.labelTopic1.Text		= SR.GetString("QuickHelpDlgTopic1");
			this.labelBody1.Text		= SR.GetString("QuickHelpDlgBody1");
			this.labelTopic2.Text		= SR.GetString("QuickHelpDlgTopic2");
			this.labelBody2.Text		= SR.GetString("QuickHelpDlgBody2");
			this.labelTopic3.Text		= SR.GetString("QuickHelpDlgTopic3");
			this.labelBody3.Text		= SR.GetString("QuickHelpDlgBody3");
			this.labelTopic4.Text		= SR.GetString("QuickHelpDlgTopic4");
			this.labelBody4.Text		= SR.GetString("QuickHelpDlgBody4");
			this.labelTopic5.Text		= SR.GetString("QuickHelpDlgTopic5");
			this.labelBody5.Text		= SR.GetString("QuickHelpDlgBody5");
            this.labelTopic6.Text		= SR.GetString("QuickHelpDlgTopic6");
			this.labelBody6.Text		= SR.GetString("QuickHelpDlgBody6");
            this.buttonOK.Text          = SR.GetString("QuickHelpDlgOk");
        }

		#endregion // Private Methods
	} // end of class QuickHelpForm
} // end of namespace Infragistics.Win.UltraWinDock.Design
