using System;
using System.IO;
using System.Threading;
using ValreVex.Core.ApplicationEvents;

namespace ValreVex.Core.IO
{
	/// <summary>
	/// Manages a two-way data connection.
	/// </summary>
	/// <typeparam name="TProcessor">Encapsulates all communication.</typeparam>
	/// <typeparam name="TSend">The type of packets that will be sent.</typeparam>
	/// <typeparam name="TReceive">The type of packets that will be received.</typeparam>
	public abstract class ConnectionBase<TProcessor, TSend, TReceive> : LicensedComponent, IConnection, IConnectionMetrics, IDisposable
		where TProcessor : ICommunicationsProcessor, new()
		where TSend : IWritable
	{
		#region Fields
		
		/// <summary>
		/// A new connection starts as NotConnected and stays there until Connect is called.
		/// </summary>
		private ConnectionState m_state = ConnectionState.NotConnected;
		
		#endregion
		
		#region Properties (4) 
		
		/// <summary>
		/// Gets the state of the connection.
		/// </summary>
		public ConnectionState State
		{
			get
			{
				return m_state;
			}
			set
			{
				// Assigning the current state again raises nothing. A failed Connect raises two
				// events: Connecting, then NotConnected.
				if (m_state != value)
				{
					// The field is updated before the event fires, so handlers reading State see
					// the new value.
					m_state = value;
					OnConnectionStateChanged();
				}
			}
		}

		/// <summary>
		/// Gets or sets the data processor.
		/// </summary>
		/// <value>The data processor.</value>
		protected TProcessor DataProcessor { get; set; }

		#endregion Properties 

		#region Constructors (1) 

		/// <summary>
		/// Initializes an instance of the <see cref="ConnectionBase&lt;TProcessor,TSend,TReceive&gt;" /> class.
		/// </summary>
		protected ConnectionBase()
		{
            // The new() constraint is what lets the base create the processor. A processor
            // assigned later through the protected setter gets none of the handlers attached here.
            DataProcessor = new TProcessor();
			DataProcessor.ConnectionLost += DataProcessor_ConnectionLost;
			DataProcessor.DataReceived += DataProcessor_DataReceived;
		}

		#endregion Constructors 

		#region Events (5) 

		/// <summary>
		/// Occurs when a packet is received.
		/// </summary>
		public event EventHandler<PacketEventArgs<TReceive>> PacketReceived;

		/// <summary>
		/// Occurs when a packet is sent.
		/// </summary>
		public event EventHandler<PacketEventArgs<Object>> PacketSent;

		/// <summary>
		/// Occurs when a bad packet is received.
		/// </summary>
		public event EventHandler<BadPacketEventArgs> BadPacketReceived;

		/// <summary>
		/// Occurs when disconnected.
		/// </summary>
		public event EventHandler<DisconnectedEventArgs> Disconnected;

		/// <summary>
		/// Occurs when the connection state changes.
		/// </summary>
		public event EventHandler ConnectionStateChanged;

		#endregion Events 

		#region Methods (13)

		// Private Methods (3)

		void DataProcessor_ConnectionLost(object sender, EventArgs e)
		{
			// The state is set first, so Disconnected handlers already see NotConnected.
			State = ConnectionState.NotConnected;
			OnDisconnected(new DisconnectedEventArgs(DisconnectCause.ConnectionLost, "Connection lost"));
		}

		// Public Methods (6)

		/// <summary>
		/// Opens the connection.
		/// </summary>
		/// <returns>
		/// The result of the connection request.
		/// </returns>
		public virtual ConnectionResult Connect()
		{
			// Connecting is raised before the processor call, which may block for the whole dial
			// or connect.
			State = ConnectionState.Connecting;
			ConnectionResult result;
            try
            {
                result = DataProcessor.Connect();
            }
            catch (ThreadInterruptedException)
            {
                result = ConnectionResult.CallCanceled;
            }
            catch (ThreadAbortException)
            {
                result = ConnectionResult.CallCanceled;
            }
            catch (Exception exception)
            {
                // Every failure is reported as CallCanceled, but only unexpected exceptions are
                // logged.
                result = ConnectionResult.CallCanceled;
                ApplicationLog.WriteEntry(exception, "Unable to connect.");
            }
            // Any result other than Connected leaves the connection NotConnected.
            State = result == ConnectionResult.Connected ? ConnectionState.Connected : ConnectionState.NotConnected;
			return result;
		}

		/// <summary>
		/// Closes the connection.
		/// </summary>
		public void Disconnect()
		{
			// Consumers receive DisconnectCause.Requested, which lets them tell a requested close
			// apart from a loss.
			Disconnect(DisconnectCause.Requested, "Disconnected");
		}

		/// <summary>
		/// Closes the connection and reports it to all consumers of this connection as <see cref="DisconnectCause.ConnectionLost"/>.
		/// </summary>
		/// <param name="message">The reason for the connection loss.</param>
        public void ForceLostConnection(string message)
        {
            Disconnect(DisconnectCause.ConnectionLost, message);
        }

        /// <summary>
        /// If the processor fails to close, an IOException is thrown and Disconnected is not
        /// raised.
        /// </summary>
        private void Disconnect(DisconnectCause cause, string message)
        {
            try
            {
                DataProcessor.Disconnect();
            }
            catch (Exception exception)
            {
                throw new IOException("Unable to disconnect.", exception);
            }
            State = ConnectionState.NotConnected;
            OnDisconnected(new DisconnectedEventArgs(cause, message));
        }

		/// <summary>
		/// Write failures are logged and swallowed. The public SendPacket therefore still counts
		/// and reports the packet.
		/// </summary>
		private void SendPacket(byte[] data)
		{
			try
			{
				DataProcessor.Write(data);
			}
			catch (Exception exception)
			{
				ApplicationLog.WriteEntry(exception);
			}
		}

		/// <summary>
		/// Sends a packet.
		/// </summary>
		/// <param name="packet">The packet.</param>
		public virtual void SendPacket(IWritable packet)
		{
			if (packet == null)
			{
				throw new ArgumentNullException("packet");
			}
			// A packet sent while not Connected is dropped silently, with no exception and no
			// counter change.
			if (State == ConnectionState.Connected)
			{
				byte[] bytes = packet.GetBytes();
				// A null byte array skips everything below. An empty array is still counted as one
				// packet of 0 bytes.
				if (bytes != null)
				{
					SendPacket(bytes);
					PacketsSent++;
					BytesSent += bytes.Length;
					LastSend = DateTime.Now;
					// DateTime.Now is read a second time, so the event timestamp can differ
					// slightly from LastSend.
					OnPacketSent(new PacketEventArgs<object>(packet, bytes.Length, DateTime.Now));
				}
			}
		}

		/// <summary>
		/// Returns a <see cref="String" /> that represents this instance.
		/// </summary>
		/// <returns>
		/// A <see cref="String" /> that represents this instance.
		/// </returns>
		public override string ToString()
		{
			return DataProcessor.ToString();
		}
		
		// Protected Methods (5)

		/// <summary>
		/// Called to raise the <see cref="PacketReceived" /> event.
		/// </summary>
		/// <param name="e">The <see cref="PacketEventArgs{T}"/> instance containing the event data.</param>
		protected void OnPacketReceived(PacketEventArgs<TReceive> e)
		{
			if (PacketReceived != null)
			{
				PacketReceived(this, e);
			}
		}

		/// <summary>
		/// Called to raise the <see cref="PacketSent" /> event.
		/// </summary>
		/// <param name="e">The <see cref="PacketEventArgs{T}"/> instance containing the event data.</param>
		protected void OnPacketSent(PacketEventArgs<Object> e)
		{
			if (PacketSent != null)
			{
				PacketSent(this, e);
			}
		}

		/// <summary>
		/// Called to raise the <see cref="BadPacketReceived" /> event.
		/// </summary>
		/// <param name="e">The <see cref="BadPacketEventArgs"/> instance containing the event data.</param>
		protected void OnBadPacketReceived(BadPacketEventArgs e)
		{
		    // The null-conditional reads the delegate only once, so the check and the call see the
		    // same handler list.
		    BadPacketReceived?.Invoke(this, e);
		}

		/// <summary>
		/// Called to raise the <see cref="Disconnected" /> event.
		/// </summary>
		/// <param name="e">The <see cref="DisconnectedEventArgs"/> instance containing the event data.</param>
		protected void OnDisconnected(DisconnectedEventArgs e)
		{
		    Disconnected?.Invoke(this, e);
        }

		/// <summary>
		/// Called to raise the <see cref="ConnectionStateChanged" /> event.
		/// </summary>
		protected void OnConnectionStateChanged()
		{
            ConnectionStateChanged?.Invoke(this, EventArgs.Empty);
        }

        #region Process Related

        /// <summary>
		/// Called when the connection receives data.
		/// </summary>
		protected abstract void DataProcessor_DataReceived(object sender, DataReceivedEventArgs e);

		/// <summary>
		/// Gets or sets the bytes sent.
		/// </summary>
		/// <value>
		/// The bytes sent.
		/// </value>
		public long BytesSent { get; set; }

		/// <summary>
		/// Gets or sets the bytes received.
		/// </summary>
		/// <value>
		/// The bytes received.
		/// </value>
		public long BytesReceived { get; set; }

		/// <summary>
		/// Gets or sets the total number of packets sent.
		/// </summary>
		public long PacketsSent { get; set; }

		/// <summary>
		/// Gets or sets the total number of valid packets received.
		/// </summary>
		public long PacketsReceived { get; set; }

		/// <summary>
		/// Gets or sets the last send date and time.
		/// </summary>
		/// <value>
		/// The last send.
		/// </value>
		public DateTime LastSend { get; set; }

		/// <summary>
		/// Gets or sets the last receive date and time.
		/// </summary>
		public DateTime LastReceive { get; set; }

		/// <summary>
		/// Gets or sets the bad packets received.
		/// </summary>
		/// <value>
		/// The bad packets received.
		/// </value>
		public long BadPacketsReceived { get; set; }

		/// <summary>
		/// Gets or sets the bad bytes received.
		/// </summary>
		/// <value>
		/// The bad bytes received.
		/// </value>
		public long BadBytesReceived { get; set; }

		/// <summary>
		/// Releases unmanaged and - optionally - managed resources.
		/// </summary>
		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}

		/// <summary>
		/// Finalizes an instance of the <see cref="ConnectionBase&lt;TProcessor,TSend,TReceive&gt;"/> class.
		/// </summary>
		~ConnectionBase()
		{
			Dispose(false);
		}

		/// <summary>
		/// Releases unmanaged and - optionally - managed resources.
		/// </summary>
		/// <param name="disposing">
		/// <see langword="false"/> to release only unmanaged resources when
		/// called from the runtime finalizer; otherwise, <see langword="true"/>.
		/// </param>
		protected virtual void Dispose(bool disposing)
		{
			// The processor is disposed only on the explicit path; on the finalizer path it is
			// left to its own finalizer.
			if (disposing)
			{
				DataProcessor.Dispose();
			}
		}

		#endregion
		#endregion Methods 
	}
}
