/*
 * Modal dialog that edits a base-station channel adaptor. It places one ChannelSelector inside the
 * inherited target group box. The inherited OK and Cancel buttons and the group box are only moved
 * and resized here. Callers load and read the selector through Editor.
 */
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Design;
using ValreVex.AutoPilot.Framework;
using ValreVex.RemoteControls.ArcSolo;
using ValreVex.RemoteControls.ObjectModel;

namespace ValreVex.AutoPilot.CustomViews
{
    /// <summary>
    /// Dialog for editing a base station channel adaptor.
    /// </summary>
    public class BaseStationAdaptorDialog : AdaptorEditorDialog
    {
        private System.ComponentModel.IContainer components;
        /// <summary>
        /// Created by the field initializer, so it already exists when either constructor calls
        /// InitializeComponent to size it and add it to grpTarget.
        /// </summary>
        private AdaptorEditor ctrlEditor = new ChannelSelector(ChannelAdaptorType.BaseStation, typeof(ArcherNetwork), typeof(ArcherUnit));

        public BaseStationAdaptorDialog()
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();
        }

        public BaseStationAdaptorDialog(ITypeDescriptorContext context)
            : base(context)
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Returns the same selector for the dialog's whole lifetime.
        /// BaseStationChannelAdaptorEditor loads the adaptor into it before ShowDialog and reads
        /// the chosen values back after OK.
        /// </summary>
        public override AdaptorEditor Editor
        {
            get
            {
                return ctrlEditor;
            }
        }

        /// <summary>
        /// Only adjusts controls the base dialog created and adds the selector; SetChildIndex 0
        /// brings the group box to the front.
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();

            this.btnOK.Location = new System.Drawing.Point(168, 184);
            this.btnCancel.Location = new System.Drawing.Point(256, 184);

            this.grpTarget.Location = new Point(16, 16);
            this.grpTarget.Size = new Size(320, 160);
            this.grpTarget.Text = "Source";
            
            ctrlEditor.Size = new Size(288, 120);
            ctrlEditor.Location = new Point(16, 16);
            grpTarget.Controls.Add(ctrlEditor);
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(354, 218);
			this.Controls.SetChildIndex(this.grpTarget, 0);
            this.Name = "BaseStationAdaptorDialog";
            this.Text = "Channel Adaptor";

            this.ResumeLayout(false);
            this.PerformLayout();
            }
        }
}
