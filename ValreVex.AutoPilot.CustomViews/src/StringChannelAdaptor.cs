using System;
using System.ComponentModel;
using System.Drawing.Design;
using System.Security.Permissions;
using System.Windows.Forms;
using Newtonsoft.Json;
using ValreVex.RemoteControls.ObjectModel;

namespace ValreVex.AutoPilot.CustomViews
{
	/// <summary>
	/// Binds a control to a string channel of a unit (such as an SNMP text value): Value follows
	/// the channel's NewValue events, and the connection state follows the unit's site.
	/// </summary>
	[Editor(typeof(StringChannelAdaptorEditor), typeof(UITypeEditor))]
	public class StringChannelAdaptor : ChannelAdaptor
	{
		public StringChannelAdaptor()
		{
		}

		public StringChannelAdaptor(string networkName, int unitNumber, int channelNumber, bool autoSetProperties)
			: base(networkName, unitNumber, channelNumber, autoSetProperties)
		{
		}

		[JsonIgnore]
		public IStringChannel Channel { get; private set; }

		[JsonIgnore]
		public string Value { get; private set; }

		public override void Resolve(IComponent component)
		{
			Component = component;
			Unsubscribe();
			ISupportsStringChannels unit = GetUnit() as ISupportsStringChannels;
			if (unit != null && ChannelNumber >= 0 && ChannelNumber < unit.StringChannels.Count)
			{
				Channel = unit.StringChannels[ChannelNumber];
				Channel.NewValue += Channel_NewValue;
				Channel.MyUnit.MySite.ConnectionStateChanged += MySite_ConnectionStateChanged;
				Value = Channel.Value;
				IsOnline = Channel.Online;
				OnDataChanged();
				OnConnectionStateChanged(Channel.MyUnit.MySite.SiteConnectionState);
			}
			IsResolved = true;
		}

		private void Unsubscribe()
		{
			if (Channel != null)
			{
				Channel.NewValue -= Channel_NewValue;
				Channel.MyUnit.MySite.ConnectionStateChanged -= MySite_ConnectionStateChanged;
				Channel = null;
			}
		}

		private void Channel_NewValue(object sender, NewStringValueEventArgs e)
		{
			Value = e.Value;
			OnDataChanged();
		}

		private void MySite_ConnectionStateChanged(object sender, ConnectionStateChangedEventArgs e)
		{
			OnConnectionStateChanged(Channel.MyUnit.MySite.SiteConnectionState);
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
			return Channel != null ? Channel.Label : "String Channel Adaptor";
		}
	}

	/// <summary>
	/// Property grid editor of a <see cref="StringChannelAdaptor" />, through a
	/// <see cref="StringChannelAdaptorDialog" />.
	/// </summary>
	public class StringChannelAdaptorEditor : UITypeEditor
	{
		[PermissionSet(SecurityAction.LinkDemand, Name = "FullTrust")]
		public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
		{
			StringChannelAdaptor adaptor = value as StringChannelAdaptor ?? new StringChannelAdaptor();
			using (StringChannelAdaptorDialog dialog = new StringChannelAdaptorDialog(context))
			{
				dialog.Editor.SetSource(adaptor);
				if (dialog.ShowDialog() == DialogResult.OK)
				{
					adaptor = new StringChannelAdaptor(dialog.Editor.Network, dialog.Editor.Unit, dialog.Editor.Channel, dialog.Editor.AutoSetProperties);
					adaptor.OnBindingChanged();
				}
				else
				{
					adaptor = (StringChannelAdaptor)value;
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
