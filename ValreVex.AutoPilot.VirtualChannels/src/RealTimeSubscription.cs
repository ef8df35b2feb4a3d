/*
 * Wraps a real-time channel as a subscription target keyed by the channel itself; it never reports
 * itself obsolete, and unsubscribing just turns the channel's updates off.
 */
using ValreVex.AutoPilot.Framework;
using ValreVex.RemoteControls.ObjectModel;
using ValreVex.AutoPilot.Jet.ObjectModel;

namespace ValreVex.AutoPilot.VirtualChannels
{
	internal class RealTimeSubscription : ISubscriptionTarget
	{		
		public IRealTime Channel { get; private set; }
		public object Key { get { return Channel; } }
		
		public RealTimeSubscription(IRealTime channel)
		{
			Channel = channel;
		}
		
		public bool IsObsolete()
		{
			return false;
		}
		
		public void Unsubscribe()
		{
			Channel.UpdatesEnabled = false;
		}
	}
}
