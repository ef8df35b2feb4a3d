using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace ValreVex.AutoPilot.CustomViews
{
    /// <summary>
    /// Represents a modal, designer-time dialog displaying a string type channel adaptor.
    /// </summary>
    public class StringChannelAdaptorDialog :AdaptorEditorDialog
    {
        /// <summary>
        /// Selector fixed to string channels in InitializeComponent, with auto-set properties off.
        /// </summary>
        ChannelSelector ctrlEditor;
        private System.ComponentModel.IContainer components;

        /// <summary>
        /// Initializes a new instance of the <see cref="StringChannelAdaptorDialog"/> class.
        /// </summary>
        public StringChannelAdaptorDialog()
        {
            // Builds the same layout without a type descriptor context.
            InitializeComponent();
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="StringChannelAdaptorDialog"/> class.
        /// </summary>
        /// <param name="context">The context.</param>
        public StringChannelAdaptorDialog(ITypeDescriptorContext context)
            : base(context)
        {
            // The context goes to the base dialog before the layout is built.
            InitializeComponent();
        }

        /// <summary>
        /// Releases the unmanaged resources used by the <see cref="T:System.Windows.Forms.Control"></see> and its child controls and optionally releases the managed resources.
        /// </summary>
        /// <param name="disposing">true to release both managed and unmanaged resources; false to release only unmanaged resources.</param>
        protected override void Dispose(bool disposing)
        {
            // The null check lets Dispose run when no component container was created.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            ctrlEditor = new ChannelSelector();
            this.grpTarget.SuspendLayout();
            this.SuspendLayout();
            // 
            // btnOK
            // 
            this.btnOK.Location = new System.Drawing.Point(120, 168);
            this.btnOK.Name = "btnOK";
            // 
            // btnCancel
            // 
            this.btnCancel.Location = new System.Drawing.Point(208, 168);
            this.btnCancel.Name = "btnCancel";
            // 
            // grpTarget
            // 
            this.grpTarget.Controls.Add(this.ctrlEditor);
            this.grpTarget.Location = new System.Drawing.Point(16, 8);
            this.grpTarget.Name = "grpTarget";
            this.grpTarget.Size = new System.Drawing.Size(272, 152);
            // 
            // ctrlEditor
            // 
            this.ctrlEditor.AutoSetProperties = false;
            this.ctrlEditor.Channel = 0;
            this.ctrlEditor.ChannelType = ChannelAdaptorType.String;
            this.ctrlEditor.Location = new System.Drawing.Point(16, 24);
            this.ctrlEditor.Name = "ctrlEditor";
            this.ctrlEditor.Network = null;
            this.ctrlEditor.Size = new System.Drawing.Size(240, 120);
            this.ctrlEditor.TabIndex = 2;
            this.ctrlEditor.Unit = 0;
            // 
            // StringChannelAdaptorDialog
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(306, 202);
            this.Name = "StringChannelAdaptorDialog";
            this.Text = "Channel Adaptor";
            this.grpTarget.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion

        /// <summary>
        /// Gets the adaptor editor loaded in this dialog.
        /// </summary>
        public override AdaptorEditor Editor
        {
            // Exposes the string channel selector, so the dialog edits adaptors through it.
            get { return ctrlEditor; }
        }
    }
}
