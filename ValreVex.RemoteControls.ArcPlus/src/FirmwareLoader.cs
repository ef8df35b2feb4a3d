/*
 * Uploads a firmware file to an ARC Plus unit over TCP by running a fixed list of steps on a
 * background thread, and can carry the unit's settings across the upgrade. The constructor builds
 * that list once, adding configuration read, filter and restore steps only when configuration is
 * to be preserved. RunStateMachine calls the current step every millisecond until it asks to
 * advance, fail or request a license key, and turns the outcome into progress, failure, license or
 * success events. Step methods and connection event handlers share state through fields such as
 * the expected acknowledgement sequence, the last acknowledgement, the received PID value and the
 * configuration being collected.
 */
#region Using Directives

using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Net;
using System.Text;
using System.Threading;
using ValreVex.Core;
using ValreVex.Core.IO	;
using ValreVex.Core.KeyGenerator;
using ValreVex.RemoteControls.ArcPlus.Esi;
using ValreVex.RemoteControls.ArcPlus.IO;
using ValreVex.RemoteControls.ArcPlus.Protocol;
using ValreVex.RemoteControls.ArcPlus.Protocol.Messages;
using ValreVex.RemoteControls.ArcPlus.Protocol.Packets;
using ValreVex.RemoteControls.ObjectModel;

#endregion Using Directives

namespace ValreVex.RemoteControls.ArcPlus
{
	public sealed class FirmwareLoader : IDisposable
	{
		/// <summary>
		/// Sentinel PID: subscribing to it asks the unit for its whole configuration, and a value
		/// carrying this PID marks the end of that dump in Connection_PacketReceived.
		/// </summary>
		private const uint RequestAllPid = 4244701184u;
		/// <summary>
		/// Estimate of how many PID values a configuration dump holds, used only to scale read
		/// progress.
		/// </summary>
		private const int ExpectedPids = 140000;
		/// <summary>
		/// Number of units whose configuration is read; with one, RunReadConfiguration finishes
		/// after unit zero.
		/// </summary>
		private const int MaxUnits = 1;

		#region Constructors

		/// <summary>
		/// Null checks cover every reference argument; port is not range-checked here. The step
		/// order below is fixed for the loader's lifetime because RunStateMachine only walks
		/// m_states by index.
		/// </summary>
		public FirmwareLoader( IPAddress ipAddress, int port, string username, string password, string fileName, bool preserveConfiguration )
		{
			if( ipAddress == null )
			{
				throw new ArgumentNullException( "ipAddress" );
			}

			if( username == null )
			{
				throw new ArgumentNullException( "username" );
			}

			if( password == null )
			{
				throw new ArgumentNullException( "password" );
			}

			if( fileName == null )
			{
				throw new ArgumentNullException( "fileName" );
			}

			this.IPAddress = ipAddress;
			this.Port = port;
			m_username = username;
			m_password = password;
			this.FileName = fileName;
			this.PreserveConfiguration = preserveConfiguration;
			m_configuration = new SiteConfigurationDictionary();

			// Reset/wait pairs: each step that sends a request completes at once, and the
			// following wait step polls the field that an event handler fills in.
			m_states = new List<IFirmwareLoaderState>();
			m_states.Add( new FirmwareLoaderState( RunReadFile, "Reading file..." ) );
			m_states.Add( new FirmwareLoaderState( RunQuickConnect, "Preparing to connect..." ) );
			m_states.Add( new FirmwareLoaderState( RunWaitForConnection, "Connecting..." ) );
			if( this.PreserveConfiguration )
			{
				// Reading and copying the old configuration before the upload gives
				// RunFilterConfiguration a baseline to compare against after the reboot.
				m_states.Add( new FirmwareLoaderState( RunReadConfiguration, "Reading configuration..." ) );
				m_states.Add( new FirmwareLoaderState( RunCopyConfiguration, "Saving configuration..." ) );
			}

			// The int is stored as its four BitConverter bytes and sent as a set-parameter
			// message; the next RunWaitForVerification step waits for its acknowledgement.
			m_states.Add( new FirmwareLoaderSetPidState( RunSetPid, "Setting connection timeout...", new Pid(PidParameter.CommunicationsTcpConnectionTimeout), 300000 ) );
			m_states.Add( new FirmwareLoaderState( RunWaitForVerification, "Setting connection timeout..." ) );
			m_states.Add( new FirmwareLoaderState( RunStartFirmwareUpload, "Starting upload..." ) );
			m_states.Add( new FirmwareLoaderState( RunSendFirmware, "Uploading firmware..." ) );
			m_states.Add( new FirmwareLoaderState( RunVerifyFirmware, "Verifying upload..." ) );
			m_states.Add( new FirmwareLoaderState( RunWaitForVerification, "Verifying upload..." ) );
			m_states.Add( new FirmwareLoaderState( RunCommitFirmware, "Committing..." ) );
			m_states.Add( new FirmwareLoaderState( RunWaitForCommitment, "Committing..." ) );

			m_states.Add( new FirmwareLoaderSetPidState( RunSetPid, "Setting connection timeout...", new Pid(PidParameter.CommunicationsTcpConnectionTimeout), 120000 ) );
			m_states.Add( new FirmwareLoaderState( RunWaitForVerification, "Setting connection timeout..." ) );

			m_states.Add( new FirmwareLoaderState( RunReboot, "Rebooting ARC Plus..." ) );
			m_states.Add( new FirmwareLoaderState( RunWaitForReboot, "Waiting for ARC Plus to reboot..." ) );

			m_states.Add( new FirmwareLoaderState( RunDisconnect, "Disconnecting..." ) );
			if( this.PreserveConfiguration )
			{
				// After the reboot the loader waits, reconnects, reads the new firmware version
				// (needed for password resizing), reads the fresh configuration and writes back
				// only the values that differ from the saved one.
				m_states.Add( new FirmwareLoaderState( RunWaitForStartup, "Waiting for ARC Plus to start..." ) );
				m_states.Add( new FirmwareLoaderState( RunQuickConnect, "Preparing to reconnect..." ) );
				m_states.Add( new FirmwareLoaderState( RunWaitForConnection, "Reconnecting..." ) );
				m_states.Add( new FirmwareLoaderPidState( RunRequestPid, "Reading version number...", new Pid(PidParameter.FirmwareVersion) ) );
				m_states.Add( new FirmwareLoaderState( RunWaitForPid, "Reading version number..." ) );
				m_states.Add( new FirmwareLoaderState( RunEvaluateVersion, "Reading version number..." ) );
				
				m_states.Add( new FirmwareLoaderState( RunResetTimeout, "Start reading configuration...") );
				m_states.Add( new FirmwareLoaderState( RunReadConfiguration, "Reading configuration..." ) );
				m_states.Add( new FirmwareLoaderState( RunFilterConfiguration, "Finding differences...") );
				m_states.Add( new FirmwareLoaderState( RunRestoreConfiguration, "Restoring configuration..." ) );
				m_states.Add( new FirmwareLoaderState( RunWaitForRestoration, "Waiting for restoration to complete..." ) );
				m_states.Add( new FirmwareLoaderState( RunDisconnect, "Disconnecting..." ) );

			}
		}

		#endregion Constructors

		#region StateMachine

		/// <summary>
		/// Lowest unit or file firmware version for which the license-key logic applies.
		/// </summary>
		private static Version s_minVersionForLicense = new Version( 3, 0, 0, 9 );
		public event EventHandler LicenseKeyRequired;
		/// <summary>
		/// The null check and raise are on separate reads of the event field, matching the other
		/// raisers in this class.
		/// </summary>
		private void OnLicenseKeyRequired()
		{
			if( this.LicenseKeyRequired != null )
			{
				LicenseKeyRequired( this, EventArgs.Empty );
			}
		}

		public event EventHandler FirmwareUploadSucceeded;
		private void OnFirmwareUploadSucceeded()
		{
			if( this.FirmwareUploadSucceeded != null )
			{
				this.FirmwareUploadSucceeded( this, EventArgs.Empty );
			}
		}

		public event EventHandler<FirmwareUploadFailedEventArgs> FirmwareUploadFailed;
		private void OnFirmwareUploadFailed( string message )
		{
			if( this.FirmwareUploadFailed != null )
			{
				this.FirmwareUploadFailed( this, new FirmwareUploadFailedEventArgs( message ) );
			}
		}

		public event EventHandler<FirmwareUploadProgressEventArgs> FirmwareUploadProgress;

		private object m_lock = new object();

		private DateTime m_lastProgressEvent = DateTime.MinValue;
		private TimeSpan m_inactivityTimeout = TimeSpan.FromSeconds(60);
		private TimeSpan m_eventRate = TimeSpan.FromMilliseconds( 100 );
		private TimeSpan m_commitmentTimeout = TimeSpan.FromSeconds( 60 );

		/// <summary>
		/// Every call records the time, even when cancelled or nobody listens, so RunStateMachine's
		/// throttle counts from the last attempt; events stop once Cancel has been called.
		/// </summary>
		private void OnFirmwareUploadProgress( string statusMessage, double currentStateProgress, double overallProgress )
		{
			m_lastProgressEvent = DateTime.Now;
			if( ( this.FirmwareUploadProgress != null ) && ( !m_cancel ) )
			{
				this.FirmwareUploadProgress( this, new FirmwareUploadProgressEventArgs( statusMessage, currentStateProgress, overallProgress ) );
			}
		}

		/// <summary>
		/// Overall progress is the index plus the fraction of the current step over the step count,
		/// e.g. step 5 at 0.5 of 20 steps gives 5.5 / 20 = 0.275.
		/// </summary>
		private void OnFirmwareUploadProgress( int state, double currentStateProgress )
		{
			this.OnFirmwareUploadProgress( m_states[ state ].Description, currentStateProgress, ( state + currentStateProgress ) / m_states.Count );
		}

		/// <summary>
		/// What a step asks RunStateMachine to do next.
		/// </summary>
		private enum StateResult
		{
			StayInState,
			MoveToNext,
			Fail,
			RequestLicenseKey
		}

		#endregion StateMachine

		#region States

		private IList<IFirmwareLoaderState> m_states;
		private bool m_started;
		/// <summary>
		/// Volatile because it is set on the worker thread and read through IsComplete from other
		/// threads.
		/// </summary>
		private volatile bool m_isComplete;
		private Thread m_thread;
		private bool m_cancel;
		/// <summary>
		/// Set when a step is entered; wait steps measure their timeouts and wait fractions from
		/// it.
		/// </summary>
		private DateTime m_stateStartTime;

		#region Setup
		private byte[] m_fileData;

		/// <summary>
		/// Plain step signature; the int is the step's own index in m_states, used for progress and
		/// error text.
		/// </summary>
		private delegate StateExecutionReturnValue StateHandler( int state );

		/// <summary>
		/// Shared base so the machine can hold steps with different bound arguments in one list and
		/// call them all the same way.
		/// </summary>
		private abstract class FirmwareLoaderStateBase : IFirmwareLoaderState
		{
			#region Properties

			public string Description
			{
				get; private set;
			}

			#endregion Properties

			#region Constructors

			protected FirmwareLoaderStateBase( string description )
			{
				this.Description = description;
			}

			#endregion Constructors

			#region Methods

			public abstract StateExecutionReturnValue Invoke( int state );

			#endregion Methods
		}

		/// <summary>
		/// Step that calls a handler taking only the step index.
		/// </summary>
		private class FirmwareLoaderState : FirmwareLoaderStateBase
		{
			#region Fields

			private StateHandler m_handler;

			#endregion Fields

			#region Constructors

			public FirmwareLoaderState( StateHandler handler, string description )
				: base( description )
			{
				m_handler = handler;
			}

			#endregion Constructors

			#region Methods

			public override StateExecutionReturnValue Invoke( int state )
			{
				StateExecutionReturnValue value = m_handler( state );
				return value;
			}

			#endregion Methods
		}

		private delegate StateExecutionReturnValue PidStateHandler( int state, Pid pid );

		/// <summary>
		/// Step that binds a fixed PID to the handler, used to request a single value.
		/// </summary>
		private class FirmwareLoaderPidState : FirmwareLoaderStateBase
		{
			#region Fields

			private PidStateHandler m_handler;
			private Pid m_pid;

			#endregion Fields

			#region Constructors

			public FirmwareLoaderPidState( PidStateHandler handler, string description, Pid pid )
				: base( description )
			{
				m_handler = handler;
				m_pid = pid;
			}

			#endregion Constructors

			#region Methods

			public override StateExecutionReturnValue Invoke( int state )
			{
				StateExecutionReturnValue value = m_handler( state, m_pid );
				return value;
			}

			#endregion Methods
		}

		private delegate StateExecutionReturnValue SetPidStateHandler( int state, Pid pid, byte[] data );

		/// <summary>
		/// Step that binds a PID and an int value to the handler, used to set a parameter.
		/// </summary>
		private class FirmwareLoaderSetPidState : FirmwareLoaderStateBase
		{
			#region Fields

			private SetPidStateHandler m_handler;
			private Pid m_pid;
			private byte[] m_data;

			#endregion Fields

			#region Constructors

			/// <summary>
			/// The value is converted once, here, to its BitConverter bytes in the machine's byte
			/// order.
			/// </summary>
			public FirmwareLoaderSetPidState( SetPidStateHandler handler, string description, Pid pid, int value )
				: base( description )
			{
				m_handler = handler;
				m_pid = pid;
				m_data = BitConverter.GetBytes( value );
			}

			#endregion Constructors

			#region Methods

			public override StateExecutionReturnValue Invoke( int state )
			{
				StateExecutionReturnValue value = m_handler( state, m_pid, m_data );
				return value;
			}

			#endregion Methods
		}

		/// <summary>
		/// Contract RunStateMachine relies on: a description for progress text and an Invoke that
		/// runs one polling pass of the step.
		/// </summary>
		private interface IFirmwareLoaderState
		{
			#region Properties

			string Description
			{
				get;
			}

			#endregion Properties

			#region Methods

			StateExecutionReturnValue Invoke( int state );

			#endregion Methods
		}

		/// <summary>
		/// Immutable outcome of one step pass; instances come only from the factory methods.
		/// </summary>
		private class StateExecutionReturnValue
		{
			#region Constructors

			private StateExecutionReturnValue( StateResult result, string message, double progress )
			{
				this.Result = result;
				this.Message = message;
				this.Progress = progress;
			}

			#endregion Constructors

			#region Methods

			/// <summary>
			/// Failures carry progress 1.0 and a message passed to FirmwareUploadFailed.
			/// </summary>
			public static StateExecutionReturnValue CreateFailure( string message )
			{
				return new StateExecutionReturnValue( StateResult.Fail, message, 1.0 );
			}
			public static StateExecutionReturnValue CreateLicenseKeyRequest()
			{
				return new StateExecutionReturnValue( StateResult.RequestLicenseKey, "", 1.0 );
			}

			/// <summary>
			/// Appends the exception text after the caller's message, separated by a space.
			/// </summary>
			public static StateExecutionReturnValue CreateFailure( string message, Exception ex )
			{
				return CreateFailure( string.Format( "{0} {1}", message, ex.Message ) );
			}

			public static StateExecutionReturnValue CreateCompletion()
			{
				return new StateExecutionReturnValue( StateResult.MoveToNext, "", 1.0 );
			}

			public static StateExecutionReturnValue CreateProgress()
			{
				return CreateProgress( 0.0 );
			}

			public static StateExecutionReturnValue CreateProgress( double progress )
			{
				return new StateExecutionReturnValue( StateResult.StayInState, "", progress );
			}

			/// <summary>
			/// Completes once the wait has elapsed, otherwise reports the elapsed fraction, e.g.
			/// 1.5 s into a 3 s wait gives progress 0.5.
			/// </summary>
			public static StateExecutionReturnValue CreateWaitResult( DateTime start, TimeSpan wait )
			{
				TimeSpan elapsed = DateTime.Now - start;
				if( elapsed >= wait )
				{
					return CreateCompletion();
				}
				else
				{
					return CreateProgress( elapsed.TotalMilliseconds / wait.TotalMilliseconds );
				}
			}

			#endregion Methods

			#region Properties

			public StateResult Result
			{
				get; private set;
			}

			public string Message
			{
				get; private set;
			}

			public double Progress
			{
				get; private set;
			}

			#endregion Properties
		}

		#endregion Setup

		/// <summary>
		/// Loads the whole file into m_fileData and reads the version from its tail; later steps
		/// (CRC, upload, tail edits) all work on this buffer. Only IOException is turned into a
		/// step failure.
		/// </summary>
		private StateExecutionReturnValue RunReadFile( int state )
		{
			StateExecutionReturnValue value;
			if( File.Exists( this.FileName ) )
			{
				try
				{
					m_fileData = File.ReadAllBytes( this.FileName );
					// GetNewFirmwareVersion parses m_fileData, so it must run after the buffer is
					// filled.
					this.NewVersion = GetNewFirmwareVersion();
					value = StateExecutionReturnValue.CreateCompletion();
				}
				catch( IOException ex )
				{
					value = StateExecutionReturnValue.CreateFailure( "Unable to read firmware file.", ex );
				}
			}
			else
			{
				return StateExecutionReturnValue.CreateFailure( "File not found." );
			}
			return value;
		}

		/// <summary>
		/// Allows one retry with the fallback login in RunWaitForConnection; each quick-connect
		/// step re-arms it.
		/// </summary>
		private bool m_backupLogin;

		/// <summary>
		/// Starts a connection and completes at once; RunWaitForConnection polls for the result.
		/// </summary>
		private StateExecutionReturnValue RunQuickConnect( int state )
		{
			QuickConnectToSite( m_username, m_password );
			m_backupLogin = true;
			return StateExecutionReturnValue.CreateCompletion();
		}
		private string m_username;
		private string m_password;
		/// <summary>
		/// Creates a fresh site each time, resets the current unit to zero and raises m_connecting,
		/// which m_site_SiteConnectionResult clears when the attempt ends.
		/// </summary>
		private void QuickConnectToSite( string Username, string Password )
		{
			m_site = new ArcSite();
			m_currentUnit = ArcUnitNumber.Zero;
			m_connecting = true;
			m_site.SiteConnectionResult += m_site_SiteConnectionResult;
			m_site.QuickConnect( this.IPAddress.ToString(), this.Port, Username, Password, true );
		}
		/// <summary>
		/// Like QuickConnectToSite but connects through ConnectionSettings and forwards the site's
		/// connection progress messages as upload progress.
		/// </summary>
		private void ConnectToSite( string Username, string Password )
		{
			m_site = new ArcSite();
			m_currentUnit = ArcUnitNumber.Zero;
			m_connecting = true;
			m_site.SiteConnectionResult += m_site_SiteConnectionResult;
			m_site.SiteConnectionProgress += M_site_SiteConnectionProgress;

			ConnectionSettings settings = new ConnectionSettings( Username, Password, this.IPAddress.ToString(), this.Port, true );
			m_site.Connect(settings);
		}

		private void M_site_SiteConnectionProgress(object sender, SiteConnectionProgressEventArgs e)
		{
			// Reports the site's message with zero step and overall progress.
			this.OnFirmwareUploadProgress(e.Message, 0, 0);
		}

		/// <summary>
		/// Waits while the connection attempt is pending, then either completes if the site is
		/// operational, retries once with the fallback login, or fails with the stored connection
		/// error.
		/// </summary>
		private StateExecutionReturnValue RunWaitForConnection( int state )
		{
			StateExecutionReturnValue value;
			if( m_connecting )
			{
				value = StateExecutionReturnValue.CreateProgress();
			}
			else
			{
				if (m_site.SiteConnectionState == SiteConnectionState.Operational)
				{
					value = StateExecutionReturnValue.CreateCompletion();
				}
				else
				{
					if( m_backupLogin )
					{
						// The old site's handler is detached before QuickConnectToSite creates a
						// new site and subscribes again.
						m_site.SiteConnectionResult -= m_site_SiteConnectionResult;
						this.QuickConnectToSite( "admin", "password" );
						m_backupLogin = false;
						value = StateExecutionReturnValue.CreateProgress();
					}
					else
					{
						value = StateExecutionReturnValue.CreateFailure( "Unable to connect. " + m_connectionError );
					}					
				}
			}
			return value;
		}

		/// <summary>
		/// Polled repeatedly: the first pass per unit sends the dump request, later passes check
		/// for refusal, inactivity, completion or report progress. Configuration data arrives
		/// through Connection_PacketReceived on another thread.
		/// </summary>
		private StateExecutionReturnValue RunReadConfiguration( int state )
		{
			StateExecutionReturnValue value;

			if( !m_configuration.Contains( m_currentUnit ) )
			{
				m_configuration.Add( new SiteConfiguration( m_currentUnit ) );
				// Subscribe before sending so no value of the dump is missed; m_targetSequence
				// lets the handler tie a refusal acknowledgement to this request.
				m_site.Connection.PacketReceived += new EventHandler<PacketEventArgs<Packet>>( Connection_PacketReceived );
				m_targetSequence = m_site.Connection.QueueMessage( new MsgSubscribeOneShot( new Pid( RequestAllPid ) ), m_currentUnit );
				m_site.Connection.FlushQueue();
				value = StateExecutionReturnValue.CreateProgress( (int)m_currentUnit / (double)m_configuration.Count );
			}
			else if( m_configuration[ m_currentUnit ].Error )
			{
				return StateExecutionReturnValue.CreateFailure( "ARC Plus refused configuration download request." );
			}
			else if( DateTime.Now - m_configuration[ m_currentUnit ].LastReceive > m_inactivityTimeout )
			{
				return StateExecutionReturnValue.CreateFailure( "Timeout waiting for configuration." );
			}
			else if( m_configuration[ m_currentUnit ].ReceiveComplete )
			{
				// With MaxUnits of one, the single entry makes this false and the step completes
				// after unit zero.
				if( m_configuration.Count < MaxUnits )
				{
					ArcUnitNumber unit = ( ArcUnitNumber )( ( int )m_currentUnit + 1 );
					m_currentUnit = unit;
					value = StateExecutionReturnValue.CreateProgress( ( int )unit / ( double )1 );
				}
				else
				{
					value = StateExecutionReturnValue.CreateCompletion();
				}
			}
			else
			{
				// For one unit, 35000 values received gives 35000 / (140000 / 1) = 0.25.
				value = StateExecutionReturnValue.CreateProgress( GetConfigurationPidCount() / ( ExpectedPids / (double)m_configuration.Count ) );
			}
			return value;
		}
		/// <summary>
		/// Firmware version read from the unit after the reboot; used for password length and
		/// license checks.
		/// </summary>
		Version m_version;
		/// <summary>
		/// Moves the collected values into m_OldConfiguration and empties m_configuration, so the
		/// later RunReadConfiguration step starts a new dump instead of finding the unit already
		/// read.
		/// </summary>
		private StateExecutionReturnValue RunCopyConfiguration( int state )
		{
			m_OldConfiguration = new SiteConfigurationDictionary();
			for( int u = 0; u < m_configuration.Count; u++ )
			{
				m_OldConfiguration.Add( new SiteConfiguration( (ArcUnitNumber)u ) );
				foreach( var pid in m_configuration[ u ].Data )
				{
					m_OldConfiguration[ u ].Data.Add( pid );
				}
				m_configuration[ u ].Data.Clear();
			}
			m_configuration.Clear();
			return StateExecutionReturnValue.CreateCompletion();
		}

		/// <summary>
		/// Rewrites the license key inside the firmware tail: the first existing auth command is
		/// removed and the new one is inserted before the last two commands, e.g. tail [a, b, c, d]
		/// becomes [a, b, key, c, d]. The tail must hold at least two commands.
		/// </summary>
		private void WriteLicenseKey()
		{
			var dataLoad = ReadTail();
			string key = string.Format( "<auth {0}>", this.LicenseKey );
			string keyStart = "<auth ";
			for( int i = 0; i < dataLoad.Count; ++i )
			{
				if( dataLoad[ i ].StartsWith( keyStart ) )
				{
					dataLoad.RemoveAt( i );
					break;
				}
			}
			dataLoad.Insert( dataLoad.Count - 2, key );
			WriteTail( dataLoad );

		}

		private Version GetNewFirmwareVersion()
		{
			string versionStart = "<version ";
			Version version = new Version( 0, 0, 0, 0 );
			foreach( var item in ReadTail() )
			{
				if( item.StartsWith( versionStart ) )
				{
					version = new Version( item.Substring( versionStart.Length, item.Length - ( versionStart.Length + 1 ) ) );
				}
			}
			return version;
		}

		/// <summary>
		/// Locates the start of the tail marker within the last bytes of the file, returning its
		/// offset from the start of m_fileData.
		/// </summary>
		private int FindTailStart()
		{
			const int tailLength = 1024;

			//search backwards to find tail start
			byte[] data = FastArray.CloneBuffer( m_fileData );
			// Reversing lets the marker be searched from the end of the file; decoding starts at
			// index 1, skipping the file's last byte, and reads 1024 bytes, so the file must hold
			// more than 1024 bytes.
			Array.Reverse( data );
			string tailSample = Encoding.UTF8.GetString( data, 1, tailLength );
			string tailReverse = ">liat<";
			// The sample index is shifted by one for the skipped byte and by the marker length, so
			// a match at sample index 10 gives 17, and the result is length minus 17, the offset
			// of the marker's opening bracket.
			int tailStart = ( tailSample.IndexOf( tailReverse ) + 1 );
			tailStart += tailReverse.Length;
			int tailStartPosition = m_fileData.Length - tailStart;
			return tailStartPosition;
		}

		/// <summary>
		/// Splits the tail, from the marker to just before the last byte, into commands, each
		/// running from a '&lt;' to the next '&gt;'; text between commands is dropped. A '&lt;'
		/// with no later '&gt;' makes the substring length negative, so every command must be
		/// closed.
		/// </summary>
		private IList<string> ReadTail()
		{
			int tailStartPosition = this.FindTailStart();
			int tailLength = m_fileData.Length - tailStartPosition;
			string tail = Encoding.UTF8.GetString( m_fileData, tailStartPosition, tailLength - 1 );
			IList<string> commands = new List<string>();

			int i = 0;
			while( i < tail.Length )
			{
				int commandStart = tail.IndexOf( '<', i );
				if( commandStart < 0 )
				{
					return commands;
				}
				else
				{
					i = tail.IndexOf( '>', commandStart ) + 1;
					commands.Add( tail.Substring( commandStart, i - commandStart ) );
				}
			}
			return commands;
		}

		/// <summary>
		/// Replaces everything from the tail marker onward with the given commands followed by a
		/// terminating zero character. The buffer is sized by character count while the bytes come
		/// from UTF-8, so the two agree only for single-byte characters.
		/// </summary>
		private void WriteTail( IEnumerable<string> tail )
		{
			int tailStartPosition = this.FindTailStart();
			StringBuilder dataLoad = new StringBuilder();
			foreach( string command in tail )
			{
				dataLoad.Append( command );
			}
			string newTail = dataLoad.ToString() + "\0";
			byte[] newFirmwareData = new byte[ tailStartPosition + newTail.Length ];
			Buffer.BlockCopy( m_fileData, 0, newFirmwareData, 0, tailStartPosition );
			byte[] tailBytes = Encoding.UTF8.GetBytes( newTail );
			Buffer.BlockCopy( tailBytes, 0, newFirmwareData, tailStartPosition, tailBytes.Length );
			m_fileData = newFirmwareData;
		}

		public IPAddress IPAddress
		{
			get; private set;
		}
		public int Port
		{
			get; private set;
		}
		public string FileName
		{
			get; private set;
		}
		public bool PreserveConfiguration
		{
			get; private set;
		}
		/// <summary>
		/// Totals the values across all units under m_lock, the same lock Connection_PacketReceived
		/// holds while adding.
		/// </summary>
		private int GetConfigurationPidCount()
		{
			int value = 0;
			lock( m_lock )
			{
				foreach( var item in m_configuration )
				{
					value += item.Data.Count;
				}
			}
			return value;
		}

		public bool IsComplete
		{
			get
			{
				return m_isComplete;
			}
		}

		#region Send Firmware
		/// <summary>
		/// Computes the CRC over the current buffer (after any tail edit), announces the upload
		/// with CRC and length, then streams the file. The status handler is attached before
		/// SendFirmware starts so its events reach connection_FirmwareStatus.
		/// </summary>
		private StateExecutionReturnValue RunStartFirmwareUpload( int state )
		{
			uint crc = Crc32.CalculateCrc( m_fileData, 0, m_fileData.Length );
			TcpConnection connection = (TcpConnection)m_site.Connection;
			//turn off the ARC Plus keep alive sequence
			connection.KeepAlive = false;
			m_site.Connection.QueueMessage( 
				new MsgFirmwareUpload( 
					crc , 
					m_fileData.Length ), 
			ArcUnitNumber.Zero );

			m_site.Connection.FlushQueue();
			//the client can timeout while the unit erases flash
			connection.InactivityTimeoutEnabled = false;
			connection.FirmwareStatus += new EventHandler<FirmwareStatusEventArgs>( connection_FirmwareStatus );
			connection.SendFirmware( m_fileData );
			m_uploading = true;
			return StateExecutionReturnValue.CreateCompletion();
		}

		private volatile string m_uploadError;
		private volatile bool m_uploading;
		private double m_uploadProgress;

		/// <summary>
		/// Runs on the connection's thread. Data-frame reports only update progress; any other
		/// status ends the upload and unsubscribes. A config-frame status clears the error, meaning
		/// success; other final statuses not listed keep the current error value.
		/// </summary>
		void connection_FirmwareStatus( object sender, FirmwareStatusEventArgs e )
		{
			switch( e.Status )
			{
				case FirmwareLoadState.SentConfigFrame:
					m_uploadError = null;
					break;
				case FirmwareLoadState.FileError:
					m_uploadError = "Error reading the firmware file.";
					break;
				case FirmwareLoadState.TcpError:
					m_uploadError = "Communications error.";
					break;
				case FirmwareLoadState.SentDataFrame:
					m_uploadProgress = e.Progress;
					break;
			}

			if( e.Status != FirmwareLoadState.SentDataFrame )
			{
				( sender as TcpConnection ).FirmwareStatus -= new EventHandler<FirmwareStatusEventArgs>( connection_FirmwareStatus );
				m_uploading = false;
			}
		}

		/// <summary>
		/// Polls the flags set by connection_FirmwareStatus: progress while uploading, then
		/// completion when no error text was set, otherwise failure with that text.
		/// </summary>
		private StateExecutionReturnValue RunSendFirmware( int state )
		{
			StateExecutionReturnValue value;
			if( m_uploading )
			{
				value = StateExecutionReturnValue.CreateProgress( m_uploadProgress );
			}
			else if( string.IsNullOrEmpty( m_uploadError ) )
			{
				value = StateExecutionReturnValue.CreateCompletion();
			}
			else
			{
				value = StateExecutionReturnValue.CreateFailure( m_uploadError );
			}
			return value;
		}

		/// <summary>
		/// Detaches the configuration handler, which may still be attached if the dump did not end
		/// normally, then listens for the acknowledgement of the verify request identified by
		/// m_targetSequence.
		/// </summary>
		private StateExecutionReturnValue RunVerifyFirmware( int state )
		{
			m_lastAckState = AckState.NoneReceived;
			m_site.Connection.PacketReceived -= new EventHandler<PacketEventArgs<Packet>>( Connection_PacketReceived );
			m_site.Connection.PacketReceived += new EventHandler<PacketEventArgs<Packet>>( ReceiveAck );
			m_targetSequence = m_site.Connection.QueueMessage(
			   new ArcMessage( ArcMessageType.FirmwareVerify ), ArcUnitNumber.Zero );
			m_site.Connection.FlushQueue();
			return StateExecutionReturnValue.CreateCompletion();
		}

		private ushort m_targetSequence;

		/// <summary>
		/// Shared wait for acknowledgements of verify and set-parameter requests. It reads
		/// m_lastAckState as left by ReceiveAck and fails after m_inactivityTimeout from entering
		/// the step.
		/// </summary>
		private StateExecutionReturnValue RunWaitForVerification( int state )
		{
			StateExecutionReturnValue value;
			switch( m_lastAckState )
			{
				case AckState.Ok:
					value = StateExecutionReturnValue.CreateCompletion();
					break;
				case AckState.ErrorCommand:
					// A signature error gets a message about file type and hardware match; any
					// other error code gets a generic rejection.
					if( m_lastAckCode == AckCode.FwUploadSigError )
					{
						value = StateExecutionReturnValue.CreateFailure( "Please verify that the file has the BIN extension and that the firmware revision matches the hardware version of your unit (V3 ARC Plus, V3 ARC Plus SL, V4 ARC Plus Touch or V5 ARC Plus Touch or SL)." );
					}
					else
					{
						value = StateExecutionReturnValue.CreateFailure( "The ARC Plus rejected the firmware." );
					}
					break;
				case AckState.NoneReceived:
				default:
					if( DateTime.Now - m_stateStartTime >= m_inactivityTimeout )
					{
						value = StateExecutionReturnValue.CreateFailure( "Timeout waiting for firmware verificaiton." );
					}
					else
					{
						value = StateExecutionReturnValue.CreateWaitResult( m_stateStartTime, m_inactivityTimeout );
					}
					break;
			}
			return value;

		}

		/// <summary>
		/// Resets the acknowledgement state and sends the commit request; RunWaitForCommitment
		/// polls for its acknowledgement.
		/// </summary>
		private StateExecutionReturnValue RunCommitFirmware( int state )
		{
			m_lastAckState = AckState.NoneReceived;
			m_site.Connection.PacketReceived += new EventHandler<PacketEventArgs<Packet>>( ReceiveAck );
			m_targetSequence = m_site.Connection.QueueMessage(
			   new ArcMessage( ArcMessageType.FirmwareCommit ), ArcUnitNumber.Zero );
			m_site.Connection.FlushQueue();
			return StateExecutionReturnValue.CreateCompletion();
		}

		/// <summary>
		/// Same pattern as RunWaitForVerification but with the commitment timeout and a specific
		/// message for maintenance mode.
		/// </summary>
		private StateExecutionReturnValue RunWaitForCommitment( int state )
		{
			StateExecutionReturnValue value;
			switch( m_lastAckState )
			{
				case AckState.Ok:
					value = StateExecutionReturnValue.CreateCompletion();
					break;
				case AckState.ErrorCommand:
					if( m_lastAckCode == AckCode.MaintMode )
					{
						value = StateExecutionReturnValue.CreateFailure( "The ARC Plus is in maintenance mode." );
					}
					else
					{
						value = StateExecutionReturnValue.CreateFailure( "The ARC Plus failed to commit the firmware." );
					}
					break;
				case AckState.NoneReceived:
				default:
					if( DateTime.Now - m_stateStartTime >= m_commitmentTimeout )
					{
						value = StateExecutionReturnValue.CreateFailure( "Timeout waiting for the ARC Plus to commit firmware." );
					}
					else
					{
						value = StateExecutionReturnValue.CreateWaitResult( m_stateStartTime, m_commitmentTimeout );
					}
					break;
			}
			return value;
		}
		#endregion Send Firmware

		/// <summary>
		/// Sends the reset message without waiting for any reply; the following steps only wait
		/// fixed times.
		/// </summary>
		private StateExecutionReturnValue RunReboot( int state )
		{
			m_site.Connection.QueueMessage(
				new ArcMessage( ArcMessageType.Reset ), ArcUnitNumber.Zero );
			m_site.Connection.FlushQueue();
			return StateExecutionReturnValue.CreateCompletion();
		}
		/// <summary>
		/// Fixed 20-second wait, reported as elapsed fraction.
		/// </summary>
		private StateExecutionReturnValue RunWaitBuffersToEmpty( int state )
		{
			return StateExecutionReturnValue.CreateWaitResult( m_stateStartTime, TimeSpan.FromSeconds( 20 ) );
		}
		/// <summary>
		/// Fixed three-second pause after the reset before disconnecting.
		/// </summary>
		private StateExecutionReturnValue RunWaitForReboot( int state )
		{
			return StateExecutionReturnValue.CreateWaitResult( m_stateStartTime, TimeSpan.FromSeconds( 3 ) );
		}
		/// <summary>
		/// Gives the unit one minute to start up before reconnecting.
		/// </summary>
		private StateExecutionReturnValue RunWaitForStartup( int state )
		{
			return StateExecutionReturnValue.CreateWaitResult( m_stateStartTime, TimeSpan.FromMinutes( 1 ) );
		}
		private string m_connectionError;

		private Pid m_expectedPid;
		private volatile byte[] m_receivedValue;
		/// <summary>
		/// Records the expected PID and clears the previous value before subscribing, so
		/// RunWaitForPid only sees the reply to this request.
		/// </summary>
		private StateExecutionReturnValue RunRequestPid( int state, Pid pid )
		{
			m_expectedPid = pid;
			m_receivedValue = null;
			m_site.Connection.PacketReceived += new EventHandler<PacketEventArgs<Packet>>( ReceivePidValue );
			m_site.Connection.QueueMessage(
				new MsgSubscribeOneShot( m_expectedPid ) , ArcUnitNumber.Zero );
			m_site.Connection.FlushQueue();
			return StateExecutionReturnValue.CreateCompletion();
		}

		/// <summary>
		/// Completes once ReceivePidValue has stored a value; otherwise waits up to
		/// m_commitmentTimeout. The timeout text comes from the step description, e.g. "Reading
		/// version number..." becomes "Timeout reading version number.".
		/// </summary>
		private StateExecutionReturnValue RunWaitForPid( int state )
		{
			StateExecutionReturnValue value;
			if( m_receivedValue == null )
			{
				if( DateTime.Now - m_stateStartTime >= m_commitmentTimeout )
				{
					string message = string.Format( "Timeout {0}.", m_states[ state ].Description.ToLower().Replace( "...", "" ) );
					value = StateExecutionReturnValue.CreateFailure( message );
				}
				else
				{
					value = StateExecutionReturnValue.CreateWaitResult( m_stateStartTime, m_commitmentTimeout );
				}
			}
			else
			{
				value = StateExecutionReturnValue.CreateCompletion();
			}
			return value;
		}
		/// <summary>
		/// Sends a set-parameter message and listens for its acknowledgement under
		/// m_targetSequence; the paired RunWaitForVerification step checks the outcome.
		/// </summary>
		private StateExecutionReturnValue RunSetPid( int state, Pid pid, byte[] data )
		{
			m_receivedValue = null;
			m_site.Connection.PacketReceived += new EventHandler<PacketEventArgs<Packet>>( ReceiveAck );
			m_targetSequence = m_site.Connection.QueueMessage(
				new MsgSetParameter( pid, data ), ArcUnitNumber.Zero );
			m_site.Connection.FlushQueue();
			return StateExecutionReturnValue.CreateCompletion();
		}

		/// <summary>
		/// Interprets the first four bytes of the received value as an unsigned int and converts it
		/// with ArcPlusUnit.ParseVersion.
		/// </summary>
		private StateExecutionReturnValue RunEvaluateVersion( int state )
		{
			m_version = ArcPlusUnit.ParseVersion( BitConverter.ToUInt32( m_receivedValue, 0 ) );
			return StateExecutionReturnValue.CreateCompletion();
		}
		public Version NewVersion { get; set; }

		/// <summary>
		/// Decodes the received value as UTF-8 text, stores it as the serial number and raises
		/// SerialNumberRead.
		/// </summary>
		private StateExecutionReturnValue RunEvaluateSerialNumber( int state )
		{
			this.SerialNumber = Encoding.UTF8.GetString( m_receivedValue, 0, m_receivedValue.Length );
			this.OnSerialNumberRead();
			return StateExecutionReturnValue.CreateCompletion();
		}

		public string LicenseKey { get; set; }

		public string SerialNumber
		{
			get; private set;
		}

		public event EventHandler SerialNumberRead;

		private void OnSerialNumberRead()
		{
			if (this.SerialNumberRead != null)
			{
				SerialNumberRead(this, EventArgs.Empty);
			}
		}

		private StateExecutionReturnValue RunRequestLicenseKey( int state )
		{
			if( ( this.m_version >= s_minVersionForLicense ) )
			{
				if (string.IsNullOrEmpty(this.LicenseKey))
				{
					return RunRequestPid(state, new Pid(PidParameter.LicenseKey));
				}
			}

			return StateExecutionReturnValue.CreateCompletion();
		}
		/// <summary>
		/// Waits for the value requested by RunRequestLicenseKey under the same conditions,
		/// completing at once when no request was made.
		/// </summary>
		private StateExecutionReturnValue RunWaitForLicenseKey( int state )
		{
			if( ( this.m_version >= s_minVersionForLicense ) )
			{
				if( string.IsNullOrEmpty( this.LicenseKey ) )
				{
					return RunWaitForPid( state );
				}
			}

			return StateExecutionReturnValue.CreateCompletion();
		}

		/// <summary>
		/// False when the serial number is not an integer; otherwise the key is checked against the
		/// serial with the ArcPlusVersion3 product code.
		/// </summary>
		private bool LicenseKeyIsValid()
		{
			int serialAsInt;
			bool value = false;
			if (int.TryParse(this.SerialNumber, out serialAsInt))
			{
				value = global::ValreVex.Core.KeyGenerator.LicenseKey.CheckKey( global::ValreVex.Core.KeyGenerator.LicenseKey.ProductCode.ArcPlusVersion3, this.LicenseKey, serialAsInt );
			}
			return value;
		}

		/// <summary>
		/// Applies only when the new firmware needs a license. A key read from a licensed unit
		/// replaces an invalid supplied key; if the key is still invalid the machine stops and
		/// raises LicenseKeyRequired, otherwise the key is written into the firmware tail.
		/// </summary>
		private StateExecutionReturnValue RunEvaluateLicenseKey( int state )
		{
			if (this.NewVersion >= s_minVersionForLicense)
			{
				if ((m_version >= s_minVersionForLicense) && (!LicenseKeyIsValid()))
				{
					this.LicenseKey = Encoding.UTF8.GetString(m_receivedValue, 0, m_receivedValue.Length).TrimEnd('\0');
				}

				if (!LicenseKeyIsValid())
				{
					return StateExecutionReturnValue.CreateLicenseKeyRequest();
				}
				else
				{
					this.WriteLicenseKey();
				}
			}
			return StateExecutionReturnValue.CreateCompletion();
		}

		/// <summary>
		/// Restarts the inactivity clock of each entry present in m_configuration.
		/// </summary>
		private StateExecutionReturnValue RunResetTimeout( int state )
		{
			for( int u = 0; u < m_configuration.Count; u++ )
			{
				m_configuration[ u ].LastReceive = DateTime.Now;
			}
			return StateExecutionReturnValue.CreateCompletion();
		}


		/// <summary>
		/// Compares length and then each byte; both arrays must be non-null.
		/// </summary>
		private static bool ByteArrayCompare( byte[] a1, byte[] a2 )
		{
			if( a1.Length != a2.Length )
				return false;

			for( int i = 0; i < a1.Length; i++ )
				if( a1[ i ] != a2[ i ] )
					return false;

			return true;
		}

		private SiteConfigurationDictionary m_OldConfiguration;

		/// <summary>
		/// Leaves in m_configuration only the saved values that the new firmware does not already
		/// hold byte for byte, e.g. saved {A=1, B=2} and new {A=1, B=3} leaves {B=2} to restore.
		/// Each new value cancels at most one saved match.
		/// </summary>
		private StateExecutionReturnValue RunFilterConfiguration( int state )
		{
			for( int u = 0; u < m_configuration.Count; u++ )
			{
				foreach( PidValue newpid in m_configuration[ u ].Data )
				{
					foreach( PidValue oldpid in m_OldConfiguration[ u ].Data )
					{
						if( ByteArrayCompare( newpid.GetBytes(), oldpid.GetBytes() ) )
						{
							// The break right after Remove keeps the inner enumeration from
							// continuing over a modified list.
							m_OldConfiguration[ u ].Data.Remove( oldpid );
							break;
						}
					}
				}
			}
			m_configuration = m_OldConfiguration;

			return StateExecutionReturnValue.CreateCompletion();
		}

		private int m_restoreMessageCount;

		/// <summary>
		/// Queues a set-parameter message for every remaining value per unit; the queue is drained
		/// later and RunWaitForRestoration watches it. About every 100 ms it pauses 10 ms and
		/// reports progress directly, since this step does all its work in one pass.
		/// </summary>
		private StateExecutionReturnValue RunRestoreConfiguration( int state )
		{
			m_restoreMessageCount = 0;
			double messageCount = GetConfigurationPidCount();
			DateTime nextMessage = DateTime.Now.Add( m_eventRate );

			// Password values are resized to the maximum length allowed by the version read after
			// the reboot; an entry for unit zero must exist.
			m_configuration[ ArcUnitNumber.Zero ].SetPasswordLength( User.GetMaxPasswordLength( m_version ) );

			foreach( SiteConfiguration config in m_configuration )
			{
				foreach( IArcMessage message in config.GetMessages() )
				{
					m_site.Connection.QueueMessage( message, config.SiteLetter );

					m_restoreMessageCount++;
					if( DateTime.Now >= nextMessage )
					{
						Thread.Sleep( 10 );
						OnFirmwareUploadProgress( state, m_restoreMessageCount / messageCount );
						nextMessage = DateTime.Now.Add( m_eventRate );
					}
				}
			}
			return StateExecutionReturnValue.CreateCompletion();
		}

		/// <summary>
		/// Progress is one minus the queued fraction, e.g. 50 of 200 messages still queued gives
		/// 0.75; the step completes once at most one message is left.
		/// </summary>
		private StateExecutionReturnValue RunWaitForRestoration( int state )
		{
			if( m_site.Connection.MessageQueue.Count > 1 )
			{
				Thread.Sleep( 1 );
				return StateExecutionReturnValue.CreateProgress( 1 - ( m_site.Connection.MessageQueue.Count / ( double )m_restoreMessageCount ) );
			}
			else
			{
				return StateExecutionReturnValue.CreateCompletion();
			}
		}

		private StateExecutionReturnValue RunDisconnect( int state )
		{
			m_site.Connection.Disconnect();
			return StateExecutionReturnValue.CreateCompletion();
		}

		private ArcSite m_site;
		private ArcUnitNumber m_currentUnit;
		private SiteConfigurationDictionary m_configuration;
		private volatile bool m_connecting;

		/// <summary>
		/// Runs when a connection attempt ends; detaches itself and stores the error message on
		/// failure, and always clears m_connecting so RunWaitForConnection can decide.
		/// </summary>
		private void m_site_SiteConnectionResult( object sender, SiteConnectionResultEventArgs e )
		{
			( sender as ArcSite ).SiteConnectionResult -= new EventHandler<SiteConnectionResultEventArgs>( m_site_SiteConnectionResult );
			if( e.Result != SiteConnectionResult.Success )
			{
				m_connecting = false;
				m_connectionError = e.Message;
			}
			m_connecting = false;
		}
		/// <summary>
		/// Written by ReceiveAck on the connection thread and polled by the wait steps, hence
		/// volatile.
		/// </summary>
		volatile AckState m_lastAckState;
		volatile AckCode m_lastAckCode;

		/// <summary>
		/// Accepts only acknowledgements from unit zero whose sequence matches m_targetSequence;
		/// the first match stores state and code, logs the code to the console and unsubscribes.
		/// </summary>
		private void ReceiveAck( object sender, PacketEventArgs<Packet> e )
		{
			if( e.Packet.ArcUnitNumber == ArcUnitNumber.Zero )
			{
				foreach( IArcMessage message in e.Packet.Messages )
				{
					if( message.MessageType == ArcMessageType.Ack )
					{
						foreach( IPayloadValue value in message.Data )
						{
							AckValue ackValue = ( AckValue )value;
							if( ackValue.AckSequence == m_targetSequence )
							{
								m_lastAckState = ackValue.AckResponse.State;
								m_lastAckCode = ackValue.AckResponse.Code;
								Console.Out.WriteLine(string.Format( "ACK: {0}", m_lastAckCode ));
								( ( TcpConnection )sender ).PacketReceived -= new EventHandler<PacketEventArgs<Packet>>( ReceiveAck );
								return;
							}
						}
					}
				}
			}
		}
		/// <summary>
		/// Takes the first PID value matching m_expectedPid from any unit, stores its bytes and
		/// unsubscribes.
		/// </summary>
		private void ReceivePidValue( object sender, PacketEventArgs<Packet> e )
		{
			foreach( IArcMessage message in e.Packet.Messages )
			{
				if( message.MessageType == ArcMessageType.PidValue )
				{
					foreach( IPayloadValue value in message.Data )
					{
						PidValue pidValue = ( PidValue )value;
						if( pidValue.Pid == m_expectedPid )
						{
							m_receivedValue = pidValue.Data;
							( ( TcpConnection )sender ).PacketReceived -= new EventHandler<PacketEventArgs<Packet>>( ReceivePidValue );
							return;
						}
					}
				}
			}
		}
		/// <summary>
		/// Values collected for one unit plus the flags and timestamp that RunReadConfiguration
		/// polls.
		/// </summary>
		private class SiteConfiguration
		{
			public ArcUnitNumber SiteLetter
			{
				get; private set;
			}
			public bool ReceiveComplete
			{
				get; set;
			}
			public bool Error
			{
				get; set;
			}
			public DateTime LastReceive
			{
				get; set;
			}

			public IList<PidValue> Data
			{
				get; private set;
			}
			public SiteConfiguration( ArcUnitNumber siteLetter )
			{
				this.SiteLetter = siteLetter;
				this.LastReceive = DateTime.Now;
				this.Data = new List<PidValue>();
			}
			/// <summary>
			/// Builds one set-parameter message per stored value, in stored order.
			/// </summary>
			public IEnumerable<IArcMessage> GetMessages()
			{
				List<IArcMessage> output = new List<IArcMessage>();
				foreach( PidValue parameter in this.Data )
				{
					output.Add( new MsgSetParameter( parameter.Pid, parameter.Data ) );
				}
				return output;
			}

			/// <summary>
			/// Only values whose parameter is Password are resized; other values are left as they
			/// are.
			/// </summary>
			public void SetPasswordLength( int length )
			{
				foreach( PidValue item in Data )
				{
					if( item.Pid.Parameter == PidParameter.Password )
					{
						item.Data = UserPassword.Resize( item.Data, length );
					}
				}
			}
		}

		/// <summary>
		/// Keyed by unit, so Contains and the unit indexer look entries up by unit, while an int
		/// index selects by position.
		/// </summary>
		private class SiteConfigurationDictionary : KeyedCollection<ArcUnitNumber, SiteConfiguration>
		{
			protected override ArcUnitNumber GetKeyForItem( SiteConfiguration item )
			{
				return item.SiteLetter;
			}
		}
		/// <summary>
		/// Runs on the connection thread during a dump. Values for the current unit are stored and
		/// refresh LastReceive; the sentinel PID marks completion, and a non-Ok acknowledgement of
		/// the dump request marks an error. Either flag detaches the handler.
		/// </summary>
		private void Connection_PacketReceived( object sender, PacketEventArgs<Packet> e )
		{
			IArcConnection connection = ( IArcConnection )sender;
			// Looked up before the unit check, so an entry for m_currentUnit must exist whenever
			// this handler is attached.
			SiteConfiguration config = m_configuration[ m_currentUnit ];
			if( e.Packet.ArcUnitNumber == m_currentUnit )
			{
				foreach( IArcMessage message in e.Packet.Messages )
				{
					if( message.MessageType == ArcMessageType.PidValue )
					{
						foreach( IPayloadValue value in message.Data )
						{
							PidValue parameter = ( PidValue )value;
							if( parameter.Pid.Value == RequestAllPid )
							{
								config.ReceiveComplete = true;
							}
							else
							{
								lock( m_lock )
								{
									config.Data.Add( parameter );
								}
								config.LastReceive = DateTime.Now;
							}
						}
					}
					else if( message.MessageType == ArcMessageType.Ack )
					{
						foreach( IPayloadValue value in message.Data )
						{
							AckValue ackValue = ( AckValue )value;
							if( ( ackValue.AckSequence == m_targetSequence ) && ( ackValue.AckResponse.State != AckState.Ok ) )
							{
								config.Error = true;
							}
						}
					}
				}
			}

			if( config.Error || config.ReceiveComplete )
			{
				connection.PacketReceived -= new EventHandler<PacketEventArgs<Packet>>( Connection_PacketReceived );
			}
		}

		#endregion States

		/// <summary>
		/// A loader runs once; a second call throws even after completion.
		/// </summary>
		public void Start()
		{
			if( m_started )
			{
				throw new InvalidOperationException( "Firmware upload already started." );
			}

			m_started = true;
			m_thread = new Thread( this.RunStateMachine );
			m_thread.Name = "Firmware uploader";
			m_thread.Start();
		}

		/// <summary>
		/// Only sets a flag; the worker stops before its next step pass, and an in-progress upload
		/// or queue is not interrupted.
		/// </summary>
		public void Cancel()
		{
			m_cancel = true;
		}

		/// <summary>
		/// Runs on the worker thread. Each pass invokes the current step once, then sleeps 1 ms.
		/// Progress events for waiting steps are throttled to m_eventRate; moving on resets the
		/// step start time and reports the new step. m_isComplete is set before the final event on
		/// every exit path.
		/// </summary>
		private void RunStateMachine()
		{
			int state = 0;
			m_stateStartTime = DateTime.Now;
			try
			{
				this.OnFirmwareUploadProgress( m_states[ state ].Description, 0.0, 0.0 );
				while( state < m_states.Count )
				{
					if( m_cancel )
					{
						m_isComplete = true;
						return;
					}
					StateExecutionReturnValue result = m_states[ state ].Invoke( state );
					switch( result.Result )
					{
						case StateResult.StayInState:
							if( DateTime.Now - m_lastProgressEvent >= m_eventRate )
							{
								this.OnFirmwareUploadProgress( state, result.Progress );
							}
							break;
						case StateResult.MoveToNext:
							state++;
							m_stateStartTime = DateTime.Now;
							if( state < m_states.Count )
							{
								this.OnFirmwareUploadProgress( m_states[ state ].Description, 0, state / (double)m_states.Count );
							}
							break;
						case StateResult.Fail:
							m_isComplete = true;
							this.OnFirmwareUploadFailed( result.Message );
							return;
						case StateResult.RequestLicenseKey:
							m_isComplete = true;
							this.OnLicenseKeyRequired();
							return;
						default:
							break;
					}
					Thread.Sleep( 1 );
				}
			}
			catch( global::ValreVex.RemoteControls.ArcPlus.IO.NotConnectedException )
			{
				m_isComplete = true;
				this.OnFirmwareUploadFailed( "Connection dropped." );
				return;
			}
			m_isComplete = true;
			this.OnFirmwareUploadSucceeded();
		}

		/// <summary>
		/// Detaches the handlers this class may have left on the site and connection, disposes the
		/// site, and aborts the worker if it is still running.
		/// </summary>
		public void Dispose()
		{
			if( m_site != null )
			{
				m_site.SiteConnectionResult -= new EventHandler<SiteConnectionResultEventArgs>( m_site_SiteConnectionResult );
				if( m_site.Connection != null )
				{
					m_site.Connection.PacketReceived -= new EventHandler<PacketEventArgs<Packet>>( Connection_PacketReceived );
					m_site.Connection.PacketReceived -= new EventHandler<PacketEventArgs<Packet>>( ReceiveAck );
				}
				m_site.Dispose();
			}
			if( m_thread != null )
			{
				if( m_thread.IsAlive )
				{
					m_thread.Abort();
				}
			}
		}
    }
}
