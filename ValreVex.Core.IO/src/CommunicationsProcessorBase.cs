using System;
using ValreVex.Core.ApplicationEvents;

namespace ValreVex.Core.IO
{
    /// <summary>
    /// Aggregates <see cref="DataReceived"/> and Write(...) operations that communicate over some unspecified communications pathway.
    /// </summary>
    public abstract class CommunicationsProcessorBase : ICommunicationsProcessor, IDisposable
    {
        /// <summary>
        /// Occurs when data is received from the hardware.
        /// </summary>
        public event EventHandler<DataReceivedEventArgs> DataReceived;

        /// <summary>
        /// Occurs when the connection is lost.
        /// </summary>
        public event EventHandler ConnectionLost;

        /// <summary>
        /// Connects to and configures the communications pathway.
        /// </summary>
        /// <returns>A <see cref="ConnectionResult"/> indicating whether the connection call succeeded.</returns>
        public abstract ConnectionResult Connect();

        /// <summary>
        /// Disconnects from the communications pathway.
        /// </summary>
        public abstract void Disconnect();

        /// <summary>
        /// Writes a sequence of bytes asynchronously to the hardware.
        /// </summary>
        /// <param name="buffer">The byte array containing the data to write.</param>
        /// <param name="offset">The byte offset in at which to begin writing the data.</param>
        /// <param name="size">The number of bytes of data that will be written.</param>
        public abstract void Write(byte[] buffer, int offset, int size);

        /// <summary>
        /// Called to raise the <see cref="DataReceived"/> event.
        /// </summary>
        /// <param name="data">The data that was received.</param>
        protected void OnDataReceived(byte[] data)
        {
            // Handlers run synchronously on the thread that calls this method, so a slow handler
            // delays whatever raised the data.
            if (DataReceived != null)
            {
                // The array reference is handed to the event args as is; nothing is copied at this
                // point.
                DataReceived(this, new DataReceivedEventArgs(data));
            }
        }

        /// <summary>
        /// Called to raise the <see cref="ConnectionLost"/> event.
        /// </summary>
        protected void OnConnectionLost()
        {
            if (ConnectionLost != null)
            {
                ConnectionLost(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Releases unmanaged and - optionally - managed resources.
        /// </summary>
        public void Dispose()
        {
            // Managed cleanup runs on the explicit path only; derived classes put their releases
            // in the Dispose(bool) override.
            Dispose(true);
            // Once disposed explicitly, the finalizer must not run Dispose(false) a second time.
            GC.SuppressFinalize(this);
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
        }

        /// <summary>
        /// Runs only if Dispose was never called. Overrides of Dispose(false) must not touch other
        /// managed objects, which may already be finalized.
        /// </summary>
        ~CommunicationsProcessorBase()
        {
            Dispose(false);
        }

        /// <summary>
        /// Performs an application-defined write.
        /// </summary>
        /// <param name="buffer">The buffer to write.</param>
        public virtual void Write(byte[] buffer)
        {
            // The null check happens before Length is read. An empty array still reaches Write,
            // with a size of 0.
            if (buffer == null)
            {
                throw new ArgumentNullException("buffer");
            }
            Write(buffer, 0, buffer.Length);
        }
    }
}
