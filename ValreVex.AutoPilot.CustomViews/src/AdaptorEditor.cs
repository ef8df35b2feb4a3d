/*
 * Holds the network, unit and channel chosen for a channel adaptor, and shows the auto-set option
 * as a check box. SetSource copies an adaptor's values into the editor, and the caller later reads
 * them back through the Network, Unit, Channel and AutoSetProperties properties.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace ValreVex.AutoPilot.CustomViews
{
	public class  AdaptorEditor : System.Windows.Forms.UserControl
	{
		protected System.Windows.Forms.Button btnOK;
		protected System.Windows.Forms.Button btnCancel;
		protected System.Windows.Forms.CheckBox chkAutoSetProperties;
		private System.ComponentModel.Container components = null;

		private string m_Network;
		private int m_Unit;
		private int m_Channel;
    
		public AdaptorEditor()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
		}
		
		public virtual void Initialize(string Network, int Unit, int Channel, bool Auto)
		{
			chkAutoSetProperties.Checked = Auto;
		}

		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.chkAutoSetProperties = new System.Windows.Forms.CheckBox();
			this.SuspendLayout();
			// 
			// chkAutoSetProperties
			// 
			this.chkAutoSetProperties.Location = new System.Drawing.Point(24, 56);
			this.chkAutoSetProperties.Name = "chkAutoSetProperties";
			this.chkAutoSetProperties.Size = new System.Drawing.Size(200, 24);
			this.chkAutoSetProperties.TabIndex = 0;
			this.chkAutoSetProperties.Text = "Automatically set related properties";
			// 
			// AdaptorEditor
			// 
			this.Controls.Add(this.chkAutoSetProperties);
			this.Name = "AdaptorEditor";
			this.Size = new System.Drawing.Size(288, 152);
			this.ResumeLayout(false);

		}
		#endregion

		public virtual string Network
		{
			get
			{
				return m_Network;
			}
			set
			{
				m_Network = value;
			}
		}
		
		public virtual int Unit
		{
			get
			{
				return m_Unit;
			}
			set
			{
				m_Unit = value;
			}
		}
		
		public virtual int Channel
		{
			get
			{
				return m_Channel;
			}
			set
			{
				m_Channel = value;
			}
		}
		
		/// <summary>
		/// This property has no backing field: reads and writes go straight to the check box's
		/// Checked state.
		/// </summary>
		public virtual bool AutoSetProperties
		{
			get
			{
				return this.chkAutoSetProperties.Checked;
			}
			set
			{
				this.chkAutoSetProperties.Checked = value;
			}
		}

		public virtual void SetSource(ChannelAdaptor adaptor)
		{
			if (adaptor == null)
			{
				throw new ArgumentNullException("adaptor");
			}

			// An empty name, a zero unit or a zero channel counts as unset and leaves the editor's
			// current value. For example, an adaptor with UnitNumber 0 keeps Unit at its earlier
			// value, which is 0 on a fresh editor.
			if (adaptor.NetworkName != "")
			{
				this.Network = adaptor.NetworkName;
			}

			if (adaptor.UnitNumber != 0)
			{
				this.Unit = adaptor.UnitNumber;
			}

			if (adaptor.ChannelNumber != 0)
			{
				this.Channel = adaptor.ChannelNumber;
			}

			// This value is copied without a check, so an adaptor with false clears a ticked box.
			this.AutoSetProperties = adaptor.AutoSetProperties;
		}
	}
}
