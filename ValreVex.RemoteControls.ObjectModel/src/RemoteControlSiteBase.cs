using System;
using ValreVex.Core;

namespace ValreVex.RemoteControls.ObjectModel
{
	/// <summary>
	/// Defines a generic RemoteControlSite.
	/// </summary>
	public abstract class RemoteControlSiteBase : IRemoteControlSite, IDisposable
	{
		/// <summary>
		/// Creates a new instance of RemoteControlSite.
		/// </summary>
		protected RemoteControlSiteBase()
		{
			// Units is created once here. Its private setter means it is never replaced
			// afterwards.
			Units = new ThreadSafeCollection<IUnit>();
		}
		
    #region IRemoteControlSite Members

		/// <summary>
		/// Occurs when the site's connection state changes.
		/// </summary>
    public event EventHandler<ConnectionStateChangedEventArgs> ConnectionStateChanged;

		/// <summary>
		/// Occurs when the site's configuration changes.
		/// </summary>
    public event EventHandler ConfigurationChanging;

		/// <summary>
		/// Occurs when the site's configuration changes.
		/// </summary>
    public event EventHandler ConfigurationChanged;

		/// <summary>
		/// Gets or sets the connection state of this site.
		/// </summary>
    public virtual SiteConnectionState SiteConnectionState
    {
      get
      {
				return m_siteConnectionState;
      }
      set
      {
        if (m_siteConnectionState != value)
        {
					// The flag is true only while ConnectionStateChanged handlers run, so a
					// handler can tell it is inside a state change.
					m_siteConnectionStateChanging = true;
					SiteConnectionState old = m_siteConnectionState;
					// The new state is stored before the event is raised, so handlers that read
					// SiteConnectionState see the new value.
					m_siteConnectionState = value;
          OnSiteConnectionStateChanged(old, value);
					m_siteConnectionStateChanging = false;
        }
      }
    }
		private SiteConnectionState m_siteConnectionState;

    /// <summary>
    /// Gets a value indicating whether the site is getting channel data. This is true if the site is connected
    /// or if the last poll of any of its units succeeded.
    /// </summary>
    /// <returns>
    /// 	<c>true</c> if the site is getting channel data; otherwise, <c>false</c>.
    /// </returns>
    public bool IsSiteGettingChannelData()
    {
      bool channelIsGetting = false;
      // The loop does not stop early. Any single unit whose last poll succeeded makes the result
      // true.
      foreach (IUnit unit in Units)
      {
        if (unit is ISupportsPolling && ((ISupportsPolling)unit).LastPollSucceeded)
          channelIsGetting = true;
      }
      // Only Connected counts here. For example, a PollConnected site with no unit whose last poll
      // succeeded returns false.
      return SiteConnectionState == SiteConnectionState.Connected |
        channelIsGetting;
    }

		/// <summary>
		/// Gets or sets a collection of units attached to this site.
		/// </summary>
		public ThreadSafeCollection<IUnit> Units { get; private set; }

    /// <summary>
    /// Gets or sets the last connection time for this site.
    /// </summary>
    /// <value>The last time the site was connected.</value>
    public DateTime ConnectionTime { get; set; }

		/// <summary>
		/// Gets or sets the time of the last connection attempt.
		/// </summary>
		public DateTime ConnectionAttemptTime { get; set; }
  	
		/// <summary>
		/// Gets or sets the last time of the last connection attempt that occured while this operation was invisible.
		/// </summary>
		public DateTime ConnectionAttemptTimeBackup { get; set; }

		/// <summary>
		/// Gets or sets the name of the network this site is on; this has nothing to do with the SiteName, it is the human readable name
		/// identifying the network.
		/// </summary>
		public virtual string NetworkName { get; set; }
		
		#endregion

		#region ConnectionStateChanged
		/// <summary>
		/// Triggers the ConnectionStateChanged event.
		/// </summary>
		/// <param name="oldState">The old state.</param>
		/// <param name="newState">The new state.</param>
		protected void OnSiteConnectionStateChanged(SiteConnectionState oldState, SiteConnectionState newState)
		{
			if (ConnectionStateChanged != null) ConnectionStateChanged(this, new ConnectionStateChangedEventArgs(oldState, newState));
		}

		/// <summary>
		/// Gets or sets a value indicating whether this <see cref="RemoteControlSiteBase"/> connection state is changing.
		/// This will be true while SiteConnectionState is changing, and will be false before and afterwards.
		/// </summary>
		/// <value>
		/// 	<c>true</c> if connection state is changing; otherwise, <c>false</c>.
		/// </value>
		public bool SiteConnectionStateChanging
		{
			get
			{
				return m_siteConnectionStateChanging;
			}
		}
		/// <summary>
		/// The field is volatile so other threads can read the flag without taking a lock.
		/// </summary>
		private volatile bool m_siteConnectionStateChanging;

		#endregion
  	
		#region ConfigurationChange
		/// <summary>
		/// Triggers the ConfigurationChanging event.
		/// </summary>
		protected void OnConfigurationChanging()
		{
			if (ConfigurationChanging != null) ConfigurationChanging(this, EventArgs.Empty);
		}

		/// <summary>
		/// Triggers the ConfigurationChanged event.
		/// </summary>
		protected void OnConfigurationChanged()
		{
			if (ConfigurationChanged != null) ConfigurationChanged(this, EventArgs.Empty);
		}
		#endregion

		/// <summary>
		/// Determines whether a particular secure operation is allowed.
		/// </summary>
		/// <param name="operation">The operation.</param>
		/// <param name="channelNumber">The channel number.</param>
		/// <returns>
		/// 	<c>true</c> if the specified operation is allowed; otherwise, <c>false</c>.
		/// </returns>
  	public virtual bool IsOperationAllowed(SecureOperation operation, int channelNumber)
		{
			// The base class allows every operation on every channel. Subclasses override this to
			// restrict.
			return true;
		}

		/// <summary>
		/// Determines whether [is operation allowed] [the specified operation].
		/// </summary>
		/// <param name="operation">The operation.</param>
		/// <returns>
		/// 	<c>true</c> if [is operation allowed] [the specified operation]; otherwise, <c>false</c>.
		/// </returns>
		public virtual bool IsOperationAllowed(SecureOperation operation)
		{
			// Channel 0 is passed when no channel is given.
			return IsOperationAllowed(operation, 0);
		}
		
  	#region IDisposable Members

		/// <summary>
		/// Performs application-defined tasks associated with freeing, releasing, or resetting unmanaged resources.
		/// </summary>
    public void Dispose()
    {
      Dispose(true);
      GC.SuppressFinalize(this);
    }

		/// <summary>
		/// Finalizes an instance of the <see cref="T:System.Object"/> class.
		/// </summary>
    ~RemoteControlSiteBase()
    {
      Dispose(false);
    }

		/// <summary>
		/// Releases unmanaged and - optionally - managed resources
		/// </summary>
		/// <param name="disposing">
		/// <c>true</c> to release both managed and unmanaged resources; 
		/// <c>false</c> to release only unmanaged resources.
		/// </param>
    protected virtual void Dispose(bool disposing)
    {
    }
    #endregion
  }

	/// <summary>
	/// Provides data about a SiteConnectionStateChanged event.
	/// </summary>
	public class ConnectionStateChangedEventArgs : EventArgs
	{
		/// <summary>
		/// Gets or sets the new connection state.
		/// </summary>
		/// <value>New state.</value>
    public SiteConnectionState NewState { get; protected set; }

		/// <summary>
		/// Gets or sets the old connection state.
		/// </summary>
		/// <value>Old state.</value>
    public SiteConnectionState OldState { get; protected set; }

		/// <summary>
		/// Creates a new instance of SiteConnectionStateChangedEventArgs.
		/// </summary>
		/// <param name="oldState">The old state.</param>
		/// <param name="newState">The new state.</param>
    public ConnectionStateChangedEventArgs(SiteConnectionState oldState, SiteConnectionState newState)
    {
      NewState = newState;
      OldState = oldState;
    }
	}
}
