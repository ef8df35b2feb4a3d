using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace ValreVex.AutoPilot.CustomViews
{
	/// <summary>
	/// Picks the source of a meter adaptor: a unit's meter channel or a virtual channel. The combo
	/// item order follows the MeterSourceType values, because the index is cast to the enum.
	/// </summary>
	public class MeterAdaptorDialog : AdaptorEditorDialog
	{
		private AdaptorEditor ctrlEditor;
		private System.Windows.Forms.Label label1;
		private ComboBox cboSource;

		public MeterAdaptorDialog()
		{
			InitializeComponent();
		}

		public MeterAdaptorDialog(ITypeDescriptorContext context, MeterSourceType sourceType) : base(context)
		{
			InitializeComponent();
			// Setting the index raises SelectedIndexChanged, which builds the matching selector.
			cboSource.SelectedIndex = (int)sourceType;
		}

		private void InitializeComponent()
		{
			this.label1 = new System.Windows.Forms.Label();
			this.cboSource = new ComboBox();
			this.SuspendLayout();
			this.grpTarget.Location = new Point(16, 48);
			this.grpTarget.Size = new Size(320, 160);
			this.grpTarget.Text = "Source";
			this.label1.AutoSize = true;
			this.label1.Location = new Point(16, 16);
			this.label1.Text = "Source:";
			this.cboSource.DropDownStyle = ComboBoxStyle.DropDownList;
			this.cboSource.Items.AddRange(new object[] { "Meter Channel", "Virtual Channel" });
			this.cboSource.Location = new Point(88, 13);
			this.cboSource.Size = new Size(248, 21);
			this.cboSource.SelectedIndexChanged += new EventHandler(this.cboSource_SelectedIndexChanged);
			this.Controls.Add(this.cboSource);
			this.Controls.Add(this.label1);
			this.Name = "MeterAdaptorDialog";
			this.Text = "Meter Adaptor";
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		private void cboSource_SelectedIndexChanged(object sender, EventArgs e)
		{
			if (ctrlEditor != null)
			{
				grpTarget.Controls.Remove(ctrlEditor);
				ctrlEditor.Dispose();
				ctrlEditor = null;
			}
			switch ((MeterSourceType)cboSource.SelectedIndex)
			{
				case MeterSourceType.RealChannel:
					ctrlEditor = new ChannelSelector(ChannelAdaptorType.Meter);
					break;
				case MeterSourceType.VirtualChannel:
					ctrlEditor = new VirtualChannelSelector(VirtualChannels.VirtualChannelValueType.Meter);
					break;
			}
			if (ctrlEditor != null)
			{
				ctrlEditor.Size = new Size(288, 120);
				ctrlEditor.Location = new Point(16, 32);
				grpTarget.Controls.Add(ctrlEditor);
			}
		}

		public override AdaptorEditor Editor
		{
			get { return ctrlEditor; }
		}

		/// <summary>
		/// The chosen source (the combo index cast to the enum).
		/// </summary>
		public MeterSourceType MeterSourceType
		{
			get { return (MeterSourceType)cboSource.SelectedIndex; }
		}
	}
}
