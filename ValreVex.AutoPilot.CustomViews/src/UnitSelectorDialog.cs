/*
 * Shows a UnitSelector inside the inherited grpTarget box and exposes it to the base dialog
 * through the Editor override. Both constructors build the same layout.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace ValreVex.AutoPilot.CustomViews
{
	public class UnitSelectorDialog : AdaptorEditorDialog
	{
		private System.ComponentModel.IContainer components;

		/// <summary>
		///   Required designer variable.
		/// </summary>
		private UnitSelector ctrlEditor;

		public UnitSelectorDialog() {
			InitializeComponent();
		}

		/// <summary>
		/// Initialize
		/// </summary>
		/// <param name="context"></param>
		public UnitSelectorDialog(ITypeDescriptorContext context) : base(context) {
			InitializeComponent();
		}
		
		/// <summary>
		/// Returns the UnitSelector placed in grpTarget, so the base dialog works on the control
		/// the user sees.
		/// </summary>
		public override AdaptorEditor Editor {
			get {
				return this.ctrlEditor;
			}
		}


		/// <summary>
		/// 	Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing) {
		
			if (disposing) {
				// Nothing in this class assigns components, so it can still be null here.
				if (this.components != null) {
					this.components.Dispose();
				}
			}
		
			// Base cleanup runs whether or not disposing is true.
			base.Dispose(disposing);
		
		}

		#region "Designer Code"

		/// <summary>
		///  Required method for Designer support - do not modify the contents of this 
		///  method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.ctrlEditor = new UnitSelector();
			this.grpTarget.SuspendLayout();
			this.SuspendLayout();

			//'btnOK
			//
			this.btnOK.Location = new System.Drawing.Point(146, 162);
			//
			//'btnCancel
			//
			this.btnCancel.Location = new System.Drawing.Point(232, 162);
			//
			//'grpTarget
			//
			this.grpTarget.Controls.Add(this.ctrlEditor);
			this.grpTarget.Location = new System.Drawing.Point(16, 12);
			//
			//'ctrlEditor
			//
			this.ctrlEditor.AutoSetProperties = false;
			this.ctrlEditor.Channel = 0;
			this.ctrlEditor.Location = new System.Drawing.Point(6, 19);
			this.ctrlEditor.Name = "ctrlEditor";
			this.ctrlEditor.Network = "";
			this.ctrlEditor.Size = new System.Drawing.Size(256, 112);
			this.ctrlEditor.TabIndex = 0;
			this.ctrlEditor.Unit = 0;
			//'UnitSelectorDialog
			//
			this.AutoScaleDimensions = new System.Drawing.SizeF(6f, 13f);
			this.AutoScaleMode = AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(326, 193);
			this.Name = "UnitSelectorDialog";
			this.ShowIcon = false;
			this.Text = "Select a Site";
			this.grpTarget.ResumeLayout(false);
			this.ResumeLayout(false);
		}

		#endregion
	}
}
