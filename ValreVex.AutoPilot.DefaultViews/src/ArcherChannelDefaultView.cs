using System;
using System.Windows.Forms;
using ValreVex.RemoteControls.ArcSolo;
using ValreVex.RemoteControls.ObjectModel;

namespace ValreVex.AutoPilot.DefaultViews
{
	/// <summary>
	/// The channel view of an Archer unit (bank 1 of its selector): a row per visible channel with
	/// its meter, status and commands.
	/// </summary>
	public class ArcherChannelDefaultView : ArcherDefaultViewBase
	{
		private ChannelRows m_rows;

		public ArcherChannelDefaultView(ArcherUnit unit)
			: base(unit)
		{
		}

		protected override void InitializeChannelControls()
		{
			m_rows = new ChannelRows(ChannelBank.BankSize, 0, (s, e) => Lower((Button)s), (s, e) => Raise((Button)s));
			Controls.Add(m_rows);
		}

		private bool InUse<T>(ChannelCollection<T> channels, int channel) where T : IChannel
		{
			return channel < channels.Count && channels[channel].Visible;
		}

		protected override bool ConfigureMeterChannel(int channel)
		{
			if (!InUse(MyUnit.MeterChannels, channel))
			{
				return false;
			}
			m_rows.ShowMeter(channel, MyUnit.MeterChannels[channel], MyUnit, this);
			return true;
		}

		protected override bool ConfigureStatusChannel(int channel)
		{
			if (!InUse(MyUnit.StatusChannels, channel))
			{
				return false;
			}
			m_rows.ShowStatus(channel, MyUnit.StatusChannels[channel], MyUnit, this);
			return true;
		}

		protected override Button[] ConfigureCommandChannel(int channel)
		{
			if (!InUse(MyUnit.CommandChannels, channel))
			{
				return null;
			}
			return m_rows.ShowCommand(channel, MyUnit.CommandChannels[channel]);
		}

		protected override void DefaultViewBase_NewValue(object sender, NewValueEventArgs e)
		{
			if (InvokeRequired)
			{
				BeginInvoke(new EventHandler<NewValueEventArgs>(DefaultViewBase_NewValue), sender, e);
				return;
			}
			m_rows?.UpdateMeter(((IMeterChannel)sender).ChannelNumber, e);
		}

		protected override void DefaultViewBase_NewStatus(object sender, NewStatusEventArgs e)
		{
			if (InvokeRequired)
			{
				BeginInvoke(new EventHandler<NewStatusEventArgs>(DefaultViewBase_NewStatus), sender, e);
				return;
			}
			IStatusChannel status = (IStatusChannel)sender;
			m_rows?.UpdateStatus(status.ChannelNumber, status, e);
		}

		/// <summary>
		/// The channel view is bank 1 of the Archer selector.
		/// </summary>
		public override int Bank
		{
			get { return 1; }
		}
	}
}
