using System;
using System.Collections.Generic;
using System.Windows.Forms;
using ValreVex.RemoteControls.ObjectModel;

namespace ValreVex.AutoPilot.DefaultViews
{
	/// <summary>
	/// Graphical default view of one bank of 16 channels of a unit: a row per configured channel
	/// with its meter, status and commands, updated live by the unit's channel events.
	/// </summary>
	public class BankDefaultView : DefaultViewBase, IMultiBankView
	{
		private readonly int m_bank;
		private ChannelRows m_rows;

		public BankDefaultView()
		{
		}

		public BankDefaultView(IUnit unit, int bank) : base(unit)
		{
			m_bank = bank;
		}

		/// <summary>The unit's channel shown in a row of this bank.</summary>
		protected override int GetChannelNumber(int baseNumber)
		{
			return (m_bank * ChannelBank.BankSize) + baseNumber;
		}

		private bool InUse<T>(ChannelCollection<T> channels, int channel, Func<T, string> label) where T : IChannel
		{
			int index = GetChannelNumber(channel);
			ISupportsHiddenChannels hidable = MyUnit as ISupportsHiddenChannels;
			return index < MyUnit.ChannelCount && index < channels.Count && (hidable == null || !hidable.IsChannelHidden(index)) &&
				channels[index].Visible && !string.IsNullOrEmpty(label(channels[index]));
		}

		protected override void InitializeChannelControls()
		{
			m_rows = new ChannelRows(ChannelBank.BankSize, GetChannelNumber(0), (s, e) => Lower((Button)s), (s, e) => Raise((Button)s));
			Controls.Add(m_rows);
		}

		protected override bool ConfigureMeterChannel(int channel)
		{
			if (!InUse(MyUnit.MeterChannels, channel, m => m.Label))
			{
				return false;
			}
			m_rows.ShowMeter(channel, MyUnit.MeterChannels[GetChannelNumber(channel)], MyUnit, this);
			return true;
		}

		protected override bool ConfigureStatusChannel(int channel)
		{
			if (!InUse(MyUnit.StatusChannels, channel, s => s.ToString()))
			{
				return false;
			}
			m_rows.ShowStatus(channel, MyUnit.StatusChannels[GetChannelNumber(channel)], MyUnit, this);
			return true;
		}

		protected override Button[] ConfigureCommandChannel(int channel)
		{
			if (!InUse(MyUnit.CommandChannels, channel, c => c.ToString()))
			{
				return null;
			}
			return m_rows.ShowCommand(channel, MyUnit.CommandChannels[GetChannelNumber(channel)]);
		}

		protected override void DefaultViewBase_NewValue(object sender, NewValueEventArgs e)
		{
			if (InvokeRequired)
			{
				BeginInvoke(new EventHandler<NewValueEventArgs>(DefaultViewBase_NewValue), sender, e);
				return;
			}
			m_rows?.UpdateMeter(((IMeterChannel)sender).ChannelNumber - GetChannelNumber(0), e);
		}

		protected override void DefaultViewBase_NewStatus(object sender, NewStatusEventArgs e)
		{
			if (InvokeRequired)
			{
				BeginInvoke(new EventHandler<NewStatusEventArgs>(DefaultViewBase_NewStatus), sender, e);
				return;
			}
			IStatusChannel status = (IStatusChannel)sender;
			m_rows?.UpdateStatus(status.ChannelNumber - GetChannelNumber(0), status, e);
		}

		#region IMultiBankView Members

		public virtual bool BankSelectorRequired
		{
			get { return MyUnit != null && MyUnit.ChannelCount > ChannelBank.BankSize; }
		}

		public IEnumerable<ChannelBank> CreateChannelSelectorList(IUnit unit)
		{
			return ChannelBank.CreateChannelSelectorList(unit);
		}

		public ViewBase CreateNewView(int bank)
		{
			return DefaultViewFactory.CreateDefaultView(MyUnit, bank, DefaultViewMode.Graphical);
		}

		public int Bank
		{
			get { return m_bank; }
		}

		#endregion
	}
}
