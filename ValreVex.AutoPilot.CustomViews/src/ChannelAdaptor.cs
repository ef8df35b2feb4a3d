/*
 * Abstract base for an adaptor that binds a component to a channel, identified by network name,
 * unit number and channel number. Subclasses implement Resolve and call the protected On* methods,
 * which raise the matching events until Dispose runs and then return silently. The site-state
 * overload reduces a state to a flag and passes it to the bool overload, which stores it in
 * IsConnected and notifies listeners. GetUnit finds the unit through SiteManager using the stored
 * name and number.
 */
using System;
using System.ComponentModel;
using ValreVex.AutoPilot.Framework;
using ValreVex.Core.UI.Design;
using Newtonsoft.Json;
using ValreVex.RemoteControls.ObjectModel;

namespace ValreVex.AutoPilot.CustomViews
{
	public abstract class ChannelAdaptor : IDisposable
	{

		/// <summary>
		/// Dispose sets this flag under the lock. The On* methods hold the lock only for the check,
		/// so a handler can still run if Dispose happens just after it.
		/// </summary>
		protected volatile bool m_disposed = false;
		private string m_NetworkName;

		protected ChannelAdaptor() : this("", 0, 0, false)
		{
		}

		private object m_lock = new object();

		public abstract void Resolve(IComponent component);

		protected ChannelAdaptor(string networkName, int unitNumber, int channelNumber, bool autoSetProperties)
		{

			this.NetworkName = networkName;
			this.UnitNumber = unitNumber;
			this.ChannelNumber = channelNumber;
			this.AutoSetProperties = autoSetProperties;

		}

		public string NetworkName
		{
			get
			{
				return m_NetworkName;
			}
			set
			{
				// If the value starts with the AP2010 user folder and that folder no longer
				// exists, the prefix is moved onto the current user folder. For example, the old
				// folder plus a file name becomes the new folder plus that same file name. Null
				// and other values are kept as given.
				if (value != null && value.StartsWith(APPaths.GetAP2010UserFileFolder()) && !System.IO.Directory.Exists(APPaths.GetAP2010UserFileFolder()))
				{
					System.Text.StringBuilder sb = new System.Text.StringBuilder(value);
					sb.Remove(0, APPaths.GetAP2010UserFileFolder().Length);
					sb.Insert(0, APPaths.GetUserFileFolder());
					value = sb.ToString();
				}

				m_NetworkName = value;
			}
		}

		public int UnitNumber { get; set; }

		public int ChannelNumber { get; set; }

		public bool AutoSetProperties { get; set; }

		/// <summary>
		/// JsonIgnore keeps runtime state out of JSON, so only the name, unit, channel and
		/// AutoSetProperties are written.
		/// </summary>
		[JsonIgnore()]
		public bool IsResolved { get; set; }

		[JsonIgnore()]
		public virtual bool IsConnected { get; protected set; }

		[JsonIgnore()]
		public virtual bool IsOnline { get; protected set; }

		protected IComponent Component { get; set; }

		[JsonIgnore()]
		public bool IsMuted { get; set; }

		protected IUnit GetUnit() 
		{
			IUnit unit = null;
			// Returns null when the network name is not registered.
			if (SiteManager.Networks.Contains(this.NetworkName))
			{
				unit = SiteManager.Networks[this.NetworkName].GetUnit(this.UnitNumber);
			}

			return unit;
		}

		/// <summary>
		/// Displays the string representation of the <see cref="ChannelAdaptor"/> instance.
		/// </summary>
		/// <returns>A string value.</returns>
		public override string ToString()
		{
			return "N/A";
		}

		protected virtual void OnConnectionStateChanged(bool isConnected)
		{
			lock (m_lock)
			{
				if (m_disposed)
				{
					return;
				}
			}

			// IsConnected changes only while the adaptor is not disposed.
			IsConnected = isConnected;

			if (ConnectionStateChanged != null)
			{
				ConnectionStateChanged(this, EventArgs.Empty);
			}
		}

		protected virtual void OnConnectionStateChanged(ValreVex.RemoteControls.ObjectModel.SiteConnectionState state)
		{
			// Faulted counts as connected here, but the switch clears IsOnline for it. So with
			// Faulted, isConnected is true, IsOnline is false, and the result is false.
			bool isConnected = state == ValreVex.RemoteControls.ObjectModel.SiteConnectionState.Connected || state == ValreVex.RemoteControls.ObjectModel.SiteConnectionState.Faulted;

			switch (state)
			{
				// Faulted is another name for Connected, so its label would repeat this one.
				case ValreVex.RemoteControls.ObjectModel.SiteConnectionState.Connected:
					// Connected leaves IsOnline unchanged, so the result depends on what a
					// subclass has set.
					break;
				default:
					this.IsOnline = false;
					break;
			}

			this.OnConnectionStateChanged(isConnected && this.IsOnline);
		}

		protected virtual void OnDataChanged()
		{
			lock (m_lock)
			{
				if (m_disposed)
				{
					return;
				}
			}

			if (DataChanged != null)
			{
				DataChanged(this, EventArgs.Empty);
			}
		}

		internal virtual void OnBindingChanged()
		{
			lock (m_lock)
			{
				if (m_disposed)
				{
					return;
				}
			}

			if (BindingChanged != null)
			{
				BindingChanged(this, EventArgs.Empty);
			}
		}

		protected virtual void OnSourceAppearanceChanged()
		{

			lock (m_lock)
			{
				if (m_disposed)
				{
					return;
				}
			}

			if (SourceAppearanceChanged != null)
			{
				SourceAppearanceChanged(this, EventArgs.Empty);
			}
		}

		#region " Event Handling "

		public event EventHandler DataChanged;

		public event EventHandler ConnectionStateChanged;

		public event EventHandler BindingChanged;

		public event EventHandler SourceAppearanceChanged;

		#endregion

		#region " IDisposable Support "

		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}

		~ChannelAdaptor()
		{
			Dispose(false);
		}

		protected virtual void Dispose(bool disposing)
		{
			// Only the Dispose() path marks the adaptor disposed. The finalizer passes false and
			// changes nothing.
			if (disposing)
			{
				// Dispose of managed objects here.

				lock (m_lock)
				{
					m_disposed = true;
				}

			}
		}

		#endregion

	}

}
