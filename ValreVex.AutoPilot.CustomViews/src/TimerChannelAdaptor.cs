using System;
using System.ComponentModel;
using System.Drawing.Design;
using System.Security.Permissions;
using System.Windows.Forms;
using Newtonsoft.Json;
using ValreVex.RemoteControls.ArcPlus;
using ValreVex.RemoteControls.ArcPlus.Protocol;
using ValreVex.RemoteControls.ArcPlus.Protocol.Messages;
using ValreVex.RemoteControls.ObjectModel;

namespace ValreVex.AutoPilot.CustomViews
{
	/// <summary>
	/// Binds a control to one timer of an ARC Plus unit: while the site is connected the unit
	/// reports the timer's total seconds in real time, and Value follows them.
	/// </summary>
	[Editor(typeof(TimerChannelAdaptorEditor), typeof(UITypeEditor))]
	public class TimerChannelAdaptor : ChannelAdaptor
	{
		public TimerChannelAdaptor()
		{
		}

		public TimerChannelAdaptor(string networkName, int unitNumber, int channelNumber, bool autoSetProperties)
			: base(networkName, unitNumber, channelNumber, autoSetProperties)
		{
		}

		[JsonIgnore]
		public ArcPlusTimerChannel Timer { get; private set; }

		/// <summary>
		/// The timer's total running time in seconds.
		/// </summary>
		[JsonIgnore]
		public uint Value { get; private set; }

		public override void Resolve(IComponent component)
		{
			Component = component;
			Unsubscribe();
			ArcPlusUnit unit = GetUnit() as ArcPlusUnit;
			if (unit != null && ChannelNumber >= 0 && ChannelNumber < unit.TimerChannels.Count)
			{
				Timer = unit.TimerChannels[ChannelNumber];
				unit.MySite.UnitDataUpdate += MySite_UnitDataUpdate;
				unit.MySite.ConnectionStateChanged += MySite_ConnectionStateChanged;
				OnConnectionStateChanged(unit.MySite.SiteConnectionState);
				RequestUpdates();
			}
			IsResolved = true;
		}

		private void RequestUpdates()
		{
			if (Timer != null && IsConnected)
			{
				Timer.MyArcPlus.MySite.Connection.QueueMessage(new MsgSubscribeRealTime(new Pid(PidParameter.TimerTotalSeconds, Timer.PidChannelNumber)), Timer.MyArcPlus.SiteLetter);
			}
		}

		private void Unsubscribe()
		{
			if (Timer != null)
			{
				Timer.MyArcPlus.MySite.UnitDataUpdate -= MySite_UnitDataUpdate;
				Timer.MyArcPlus.MySite.ConnectionStateChanged -= MySite_ConnectionStateChanged;
				Timer = null;
			}
		}

		private void MySite_UnitDataUpdate(object sender, DataUpdateEventArgs e)
		{
			ArcPlusTimerChannel timer = Timer;
			if (timer != null && e.SiteLetter == timer.MyArcPlus.SiteLetter
				&& e.PidValue.Pid.Parameter == PidParameter.TimerTotalSeconds && e.PidValue.Pid.Channel == timer.PidChannelNumber)
			{
				Value = e.PidValue.ToUInt32();
				IsOnline = true;
				OnDataChanged();
			}
		}

		private void MySite_ConnectionStateChanged(object sender, ConnectionStateChangedEventArgs e)
		{
			ArcPlusTimerChannel timer = Timer;
			if (timer != null)
			{
				OnConnectionStateChanged(timer.MyArcPlus.MySite.SiteConnectionState);
				RequestUpdates();
			}
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				Unsubscribe();
			}
			base.Dispose(disposing);
		}

		public override string ToString()
		{
			return Timer != null ? Timer.Name : "Timer Channel Adaptor";
		}
	}

	/// <summary>
	/// Property grid editor of a <see cref="TimerChannelAdaptor" />, through a
	/// <see cref="TimerAdaptorDialog" />.
	/// </summary>
	public class TimerChannelAdaptorEditor : UITypeEditor
	{
		[PermissionSet(SecurityAction.LinkDemand, Name = "FullTrust")]
		public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
		{
			TimerChannelAdaptor adaptor = value as TimerChannelAdaptor ?? new TimerChannelAdaptor();
			using (TimerAdaptorDialog dialog = new TimerAdaptorDialog(context))
			{
				dialog.Editor.SetSource(adaptor);
				if (dialog.ShowDialog() == DialogResult.OK)
				{
					adaptor = new TimerChannelAdaptor(dialog.Editor.Network, dialog.Editor.Unit, dialog.Editor.Channel, dialog.Editor.AutoSetProperties);
					adaptor.OnBindingChanged();
				}
				else
				{
					adaptor = (TimerChannelAdaptor)value;
				}
			}
			return adaptor;
		}

		[PermissionSet(SecurityAction.LinkDemand, Name = "FullTrust")]
		public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
		{
			return UITypeEditorEditStyle.Modal;
		}
	}
}
