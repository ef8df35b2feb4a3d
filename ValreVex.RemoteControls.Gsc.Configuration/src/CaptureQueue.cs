using System;
using ValreVex.RemoteControls.Gsc.Protocol;

namespace ValreVex.RemoteControls.Gsc.Configuration
{
    /// <summary>
    /// Provides API to get and modify a GSC03 CP file.
    /// </summary>
    public class CaptureQueue : SetFile
    {
        /// <summary>
        /// Array of the Captures contained in this CaptureQueue.
        /// </summary>
        public Capture[] Captures { get; set; }

        /// <summary>
        /// Gets the SetFileName for this file.
        /// </summary>
        public override SetFileName Name
        {
            get { return SetFileName.CaptureQueue; }
        }

        /// <summary>
        /// Creates an instance of CaptureQueue.
        /// </summary>
        /// <param name="buffer">Values that constitute this CaptureQueue item.</param>
        public CaptureQueue(byte[] buffer)
        {
            if (buffer == null)
            {
                throw new ArgumentNullException("buffer");
            }

            int index = 0;

            // A length that is not a whole number of captures is rejected before any parsing. An
            // empty buffer gives zero captures.
            if (buffer.Length % Capture.Size != 0)
            {
                throw new System.DataMisalignedException();
            }

            int numItems = buffer.Length / Capture.Size;
            this.Captures = new Capture[numItems];
            for (int iItem = 0; iItem < numItems; iItem++)
            {
                // Each Capture consumes Capture.Size bytes and moves index to the next record.
                this.Captures[iItem] = new Capture(buffer, ref index);
            }
        }
    }
}
