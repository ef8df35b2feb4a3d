using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace ValreVex.AutoPilot.CustomViews
{
    /// <summary>
    /// Represents a modal, designer-time dialog displaying a timer type channel adaptor.
    /// </summary>
    public class TimerAdaptorDialog:AdaptorEditorDialog
    {
        private System.ComponentModel.IContainer components;
        /// <summary>
        /// Timer selector placed in the target group, with network and unit types unset at start.
        /// </summary>
        private TimerChannelSelector ctrlEditor;
        /// <summary>
        /// Initializes a new instance of the <see cref="TimerAdaptorDialog"/> class.
        /// </summary>
        /// <param name="context">The context.</param>
        public TimerAdaptorDialog(ITypeDescriptorContext context)
            : base(context)
        {
            // The context goes to the base dialog before the layout is built.
            InitializeComponent();
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="TimerAdaptorDialog"/> class.
        /// </summary>
        public TimerAdaptorDialog()
        {
            // Builds the same layout without a type descriptor context.
            InitializeComponent();
        }    

        /// <summary>
        /// Gets the adaptor editor loaded in this dialog.
        /// </summary>
        public override AdaptorEditor Editor
        {
            // Exposes the timer selector as this dialog's adaptor editor.
            get { return ctrlEditor; }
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
            ctrlEditor = new TimerChannelSelector();
            grpTarget.SuspendLayout();
            SuspendLayout();
            // 
            // btnOK
            // 
            btnOK.Location = new System.Drawing.Point(228, 162);
            // 
            // btnCancel
            // 
            btnCancel.Location = new System.Drawing.Point(142, 162);
            // 
            // grpTarget
            // 
            grpTarget.Controls.Add(ctrlEditor);
            grpTarget.Location = new System.Drawing.Point(12, 12);
            // 
            // ctrlEditor
            // 
            ctrlEditor.AutoSetProperties = false;
            ctrlEditor.Channel = 0;
            ctrlEditor.Location = new System.Drawing.Point(6, 19);
            ctrlEditor.Name = "ctrlEditor";
            ctrlEditor.Network = "";
            ctrlEditor.NetworkType = null;
            ctrlEditor.Size = new System.Drawing.Size(272, 119);
            ctrlEditor.TabIndex = 0;
            ctrlEditor.Unit = 0;
            ctrlEditor.UnitType = null;
            // 
            // TimerAdaptorDialog
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            AutoSize = true;
            AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            ClientSize = new System.Drawing.Size(410, 306);
            Name = "TimerAdaptorDialog";
            Text = "Timer Adaptor";
            grpTarget.ResumeLayout(false);
            ResumeLayout(false);
        }    
        #endregion
    }
}
