/*
 * Shows a dialog where the user picks a status condition from a drop-down, then sets that
 * condition's target in an editor placed inside the inherited Source group box. The selected item
 * index is cast straight to StatusCondition, both when the constructor preselects a condition and
 * when the selection changes, so the item order must match the enum order. Each change of
 * selection disposes the previous editor and builds a new one. The Editor property then exposes
 * that editor, alongside the chosen StatusCondition.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;
using System.ComponentModel.Design;

namespace ValreVex.AutoPilot.CustomViews
{
	public class StatusAdaptorDialog : AdaptorEditorDialog
	{
		/// <summary>
		/// Holds the current condition-specific editor hosted in grpTarget; it is null when nothing
		/// is selected or the condition has no editor, such as None.
		/// </summary>
		private AdaptorEditor ctrlEditor = null;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.ComboBox cboCondition;
		private System.ComponentModel.IContainer components = null;

		public StatusAdaptorDialog()
		{
			InitializeComponent();
		}

		public StatusAdaptorDialog(ITypeDescriptorContext context, StatusCondition condition) : base(context)
		{
			InitializeComponent();

			// Setting SelectedIndex fires cboCondition_SelectedIndexChanged, which builds the
			// matching editor; a value outside the 19 items throws ArgumentOutOfRangeException.
			cboCondition.SelectedIndex = (int)condition;
		}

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

		#region Windows Form Designer generated code
		private void InitializeComponent()
		{
			this.label1 = new System.Windows.Forms.Label();
			this.cboCondition = new System.Windows.Forms.ComboBox();
			this.SuspendLayout();
			// 
			// btnOK
			// 
			this.btnOK.Location = new System.Drawing.Point(168, 216);
			// 
			// btnCancel
			// 
			this.btnCancel.Location = new System.Drawing.Point(256, 216);
			// 
			// grpTarget
			// 
			this.grpTarget.Location = new System.Drawing.Point(16, 48);
			this.grpTarget.Size = new System.Drawing.Size(320, 160);
			this.grpTarget.Text = "Source";
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(16, 16);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(54, 13);
			this.label1.TabIndex = 2;
			this.label1.Text = "Condition:";
			// 
			// cboCondition
			// 
			this.cboCondition.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cboCondition.Items.AddRange(new object[] {
            "None",
            "Status Channel",
            "Raise Relay Active",
            "Lower Relay Active",
            "Macro Running",
            "Meter Below Low Critical",
            "Meter Below Low Warning",
            "Meter Above High Warning",
            "Meter Above High Critical",
            "Meter Out of Tolerance",
            "Site in Alarm",
            "Network in Alarm",
            "Site Connected",
            "Site in Maintenance Mode",
            "Active Flowchart Running",
            "Virtual Channel",
            "Any Network in Alarm",
            "Site Connected On Primary",
            "Site Connected On Backup"});
			this.cboCondition.Location = new System.Drawing.Point(88, 16);
			this.cboCondition.Name = "cboCondition";
			this.cboCondition.Size = new System.Drawing.Size(248, 21);
			this.cboCondition.TabIndex = 3;
			this.cboCondition.SelectedIndexChanged += new System.EventHandler(this.cboCondition_SelectedIndexChanged);
			// 
			// StatusAdaptorDialog
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(354, 250);
			this.Controls.Add(this.cboCondition);
			this.Controls.Add(this.label1);
			this.Name = "StatusAdaptorDialog";
			this.Text = "Channel Adaptor";
			this.Controls.SetChildIndex(this.grpTarget, 0);
			this.Controls.SetChildIndex(this.label1, 0);
			this.Controls.SetChildIndex(this.cboCondition, 0);
			this.Controls.SetChildIndex(this.btnOK, 0);
			this.Controls.SetChildIndex(this.btnCancel, 0);
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion

		private void cboCondition_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// The old editor is detached and disposed before a new one is built, so at most one
			// editor sits in grpTarget.
			if (ctrlEditor != null)
			{
				if (grpTarget.Controls.Contains(ctrlEditor))
				{
					grpTarget.Controls.Remove(ctrlEditor);
				}

                ctrlEditor.Dispose();
				ctrlEditor = null;
			}

			if (cboCondition.SelectedIndex >= 0)
			{
				// Conditions with no case here, None among them, leave ctrlEditor null, so the
				// group box stays empty.
				switch ((StatusCondition)cboCondition.SelectedIndex)
				{
					case StatusCondition.AnythingInAlarm:
						ctrlEditor = new AdaptorEditor() ;
						break;
					case StatusCondition.NetworkInAlarm:
						ctrlEditor = new NetworkSelector();
						break;
					case StatusCondition.SiteInAlarm:
					case StatusCondition.SiteConnected:
					case StatusCondition.SiteInMaintenanceMode:
					case StatusCondition.SiteConnectedOnPrimary:
					case StatusCondition.SiteConnectedOnBackup:
						ctrlEditor = new UnitSelector();
						break;
					case StatusCondition.LowerRelayActive:
						ctrlEditor = new ChannelSelector(ChannelAdaptorType.Lower);
						break;
					case StatusCondition.RaiseRelayActive:
						ctrlEditor = new ChannelSelector(ChannelAdaptorType.Raise);
						break;
					case StatusCondition.MeterBelowLowCritical:
					case StatusCondition.MeterBelowLowWarning:
					case StatusCondition.MeterAboveHighWarning:
					case StatusCondition.MeterAboveHighCritical:
					case StatusCondition.MeterOutOfTolerance:
						ctrlEditor = new ChannelSelector(ChannelAdaptorType.Meter);
						break;
					case StatusCondition.StatusChannel:
						ctrlEditor = new ChannelSelector(ChannelAdaptorType.Status);
						break;
					case StatusCondition.MacroRunning:
						ctrlEditor = new MacroSelector();
						break;
					case StatusCondition.FlowchartRunning:
						ctrlEditor = new FlowchartSelector();
						break;
                    case StatusCondition.VirtualChannel:
						ctrlEditor = new VirtualChannelSelector(VirtualChannels.VirtualChannelValueType.Status);
						break;
				}
				if (ctrlEditor != null)
				{
					// Fits the editor inside grpTarget (320 by 160), leaving room below the group
					// box caption.
					ctrlEditor.Size = new System.Drawing.Size(288, 120);
					ctrlEditor.Location = new System.Drawing.Point(16, 32);
					grpTarget.Controls.Add(ctrlEditor);
				}
			}
		}

		public override AdaptorEditor Editor
		{
			get
			{
				return ctrlEditor ;
			}
		}

		public StatusCondition StatusCondition
		{
			get
			{
				// Yields the cast of -1 when nothing is selected, as after the parameterless
				// constructor.
				return (StatusCondition)cboCondition.SelectedIndex ;
			}
		}
	}
}
