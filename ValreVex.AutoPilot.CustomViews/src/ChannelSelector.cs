/*
 * Adds a channel drop-down to the UnitSelector base control. Picking a unit refills the list with
 * that unit's channels of the kind given by ChannelType, and picking a channel stores its
 * ChannelNumber in the base Channel property. SetSource works the other way: after the base call,
 * it finds the channel at position Channel on the unit named by Network and Unit, and selects it
 * if it is listed. ChannelType is read each time the list is loaded or a source is set, so it must
 * be assigned before either happens.
 */
using System;
using System.ComponentModel.Design;
using System.ComponentModel.Design.Serialization;
using System.Drawing;
using System.Windows.Forms;
using ValreVex.AutoPilot.Framework;
using ValreVex.RemoteControls.ObjectModel;
using ValreVex.RemoteControls.ArcSolo;

namespace ValreVex.AutoPilot.CustomViews
{
	public class ChannelSelector : UnitSelector
	{
		#region Protected Members
		protected System.Windows.Forms.Label label3;
		#endregion
		#region Private Members
		private System.Windows.Forms.ComboBox cboChannel;
		#endregion
		#region Public Properties
		/// <summary>
		/// Chooses which of the unit's channel lists LoadChannels and SetSource use; Raise and
		/// Lower both use the command channels.
		/// </summary>
		public ChannelAdaptorType ChannelType { get; set; }
		#endregion
		#region Constructors
		public ChannelSelector()
			: this(null, null)
		{ }

		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="NetworkType">The Type of ModelAdaptor.NetworkAdaptor that should be displayed.</param>
		/// <param name="UnitType">The Type of ModelAdaptor.UnitAdaptor that should be displayed.</param>
		public ChannelSelector(Type NetworkType, Type UnitType)
			: base(NetworkType, UnitType)
		{
			InitializeComponent();
		}

		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="channelType">Channel Type</param>
		public ChannelSelector(ChannelAdaptorType channelType)
			: this()
		{
			// ChannelType is assigned only after the chained constructor, including
			// InitializeComponent, has run, so anything done during construction sees the default
			// ChannelType.
			ChannelType = channelType;
		}

		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="channelType">Channel Type</param>
		/// <param name="NetworkType">The Type of ModelAdaptor.NetworkAdaptor that should be displayed.</param>
		/// <param name="UnitType">The Type of ModelAdaptor.UnitAdaptor that should be displayed.</param>
		public ChannelSelector(ChannelAdaptorType channelType, Type NetworkType, Type UnitType)
			: this(NetworkType, UnitType)
		{
			ChannelType = channelType;
		}
		#endregion
		#region Initialization
		private void InitializeComponent()
		{
			//
			// label3
			//
			this.label3 = new System.Windows.Forms.Label();
			//
			// cboChannel
			//
			this.cboChannel = new System.Windows.Forms.ComboBox();
			this.SuspendLayout();
			//
			// cboUnit
			//
			this.cboUnit.SelectedIndexChanged += new System.EventHandler(this.cboUnit_SelectedIndexChanged);
			//
			// chkAutoSetProperties
			//
			this.chkAutoSetProperties.Location = new System.Drawing.Point(0, 96);
			//
			// label3
			//
			this.label3.AutoSize = true;
			this.label3.Location = new System.Drawing.Point(0, 64);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(49, 13);
			this.label3.TabIndex = 10;
			this.label3.Text = "Channel:";
			//
			// cboChannel
			//
			this.cboChannel.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right)));
			this.cboChannel.DropDownStyle = ComboBoxStyle.DropDownList;
			this.cboChannel.Location = new System.Drawing.Point(56, 64);
			this.cboChannel.Name = "cboChannel";
			this.cboChannel.Size = new System.Drawing.Size(200, 21);
			this.cboChannel.TabIndex = 11;
			this.cboChannel.SelectedIndexChanged += new System.EventHandler(this.cboChannel_SelectedIndexChanged);
			//
			// ChannelSelector
			//
			this.Controls.Add(this.cboChannel);
			this.Controls.Add(this.label3);
			this.Name = "ChannelSelector";
			this.Size = new System.Drawing.Size(256, 128);
			this.Controls.SetChildIndex(this.chkAutoSetProperties, 0);
			this.Controls.SetChildIndex(this.label3, 0);
			this.Controls.SetChildIndex(this.cboChannel, 0);
			this.Controls.SetChildIndex(this.cboUnit, 0);
			this.Controls.SetChildIndex(this.label1, 0);
			this.Controls.SetChildIndex(this.cboNetwork, 0);
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		#endregion
		#region Event Handlers
		private void cboUnit_SelectedIndexChanged(object sender, EventArgs e)
		{
			LoadChannels();
		}

		private void cboChannel_SelectedIndexChanged(object sender, EventArgs e)
		{
			// With no selection (SelectedIndex -1, as after the list is cleared), Channel is left
			// unchanged.
			if (cboChannel.SelectedIndex >= 0)
			{
				// The cast holds because AddChannel is the only method that adds items, and it
				// takes an IChannel.
				IChannel channel = (IChannel)cboChannel.SelectedItem;
				Channel = channel.ChannelNumber;
			}
		}
		#endregion
		#region Protected Methods
		protected void LoadChannels()
		{
			// The list is cleared first, so it stays empty when the network is unknown, the unit
			// is missing, or the unit has none of the requested kind of channel.
			cboChannel.Items.Clear();

			if (Network != null && SiteManager.Networks.Contains(Network))
			{
				IUnit u = SiteManager.Networks[Network].GetUnit(Unit);
				if (u != null)
				{
					switch (ChannelType)
					{
						case ChannelAdaptorType.Meter:
						{
							foreach (IMeterChannel mc in u.MeterChannels)
							{
								AddChannel(mc);
							}
							break;
						}
						case ChannelAdaptorType.Status:
						{
							foreach (IStatusChannel sc in u.StatusChannels)
							{
								AddChannel(sc);
							}
							break;
						}
						case ChannelAdaptorType.Raise:
						case ChannelAdaptorType.Lower:
						{
							foreach (ICommandChannel cc in u.CommandChannels)
							{
								AddChannel(cc);
							}
							break;
						}
						case ChannelAdaptorType.String:
						{
							// Units that do not implement ISupportsStringChannels contribute no
							// string channels.
							ISupportsStringChannels stringChannelsSupporter = u as ISupportsStringChannels;
							if (stringChannelsSupporter != null)
							{
								foreach (IStringChannel sc in stringChannelsSupporter.StringChannels)
								{
									AddChannel(sc);
								}
							}
							break;
						}
						case ChannelAdaptorType.BaseStation:
						{
							// Only ArcherUnit instances have base-station channels; any other unit
							// leaves the list empty.
							var archerUnit = u as ArcherUnit;
							if (archerUnit != null)
							{
								foreach (BaseStationChannel sc in archerUnit.BaseStationChannels)
								{
									AddChannel(sc);
								}
							}
							break;
						}
					}
				}
			}
		}
		protected void AddChannel(IChannel channel)
		{
			if (channel == null)
			{
				throw new ArgumentNullException("channel");
			}
			// Channels whose text is empty (or not yet named, as a new unit's) are never listed, so
			// SetSource cannot select them.
			if (!String.IsNullOrEmpty(channel.ToString()))
			{
				this.cboChannel.Items.Add(channel);
			}
		}
		#endregion
		#region Public Methods
		public override void SetSource(ChannelAdaptor adaptor)
		{
			// The base call runs first, and the lookup below reads Network, Unit and Channel after
			// it.
			base.SetSource(adaptor);

			if (Network != null && SiteManager.Networks.Contains(Network))
			{
				IUnit u = SiteManager.Networks[Network].GetUnit(Unit);
				if (u != null)
				{
					switch (ChannelType)
					{
						case ChannelAdaptorType.Meter:
						{
							// Channel is used as a position in the unit's channel list; for
							// example, Channel 3 on a unit with 2 meter channels fails the check,
							// and the current selection is kept.
							if (Channel < u.MeterChannels.Count)
								SetSource(u.MeterChannels[Channel]);
							break;
						}
						case ChannelAdaptorType.Status:
						{
							if (Channel < u.StatusChannels.Count)
								SetSource(u.StatusChannels[Channel]);
							break;
						}
						case ChannelAdaptorType.Raise:
						case ChannelAdaptorType.Lower:
						{
							if (Channel < u.CommandChannels.Count)
								SetSource(u.CommandChannels[Channel]);
							break;
						}
						case ChannelAdaptorType.String:
						{
							ISupportsStringChannels stringChannelsSupporter = u as ISupportsStringChannels;
							if (stringChannelsSupporter != null && Channel < stringChannelsSupporter.StringChannels.Count)
								SetSource(stringChannelsSupporter.StringChannels[Channel]);
							break;
						}
						case ChannelAdaptorType.BaseStation:
						{
							var archerUnit = u as ArcherUnit;
							if (archerUnit != null && Channel < archerUnit.BaseStationChannels.Count)
								SetSource(archerUnit.BaseStationChannels[Channel]);
							break;
						}
					}
				}
			}
		}
		protected void SetSource(IChannel channel)
		{
			// Contains and IndexOf match items by equality, so a channel absent from the list
			// leaves the selection as it is; setting SelectedIndex raises
			// cboChannel_SelectedIndexChanged, which writes the ChannelNumber back to Channel.
			if (this.cboChannel.Items.Contains(channel))
			{
				this.cboChannel.SelectedIndex = this.cboChannel.Items.IndexOf(channel);
			}
		}
		#endregion
	}
}
