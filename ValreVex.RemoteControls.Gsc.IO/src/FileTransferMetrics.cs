/*
 * Keeps four tallies of download transfer outcomes, and derives their total from them.
 */
namespace ValreVex.RemoteControls.Gsc.IO
{
    public class FileTransferMetrics
    {
        public int CompletedFileTransfers { get; set; }
        public int IncorrectCrcs { get; set; }
        public int ZeroCrcs { get; set; }
        public int IncompleteFileTransfers { get; set; }
        /// <summary>
        /// Summed on each read, so Reset also zeroes it; e.g. 5 completed, 1 bad CRC, 0 zero CRC
        /// and 2 incomplete give 8.
        /// </summary>
        public int TotalFileTransfers { get { return CompletedFileTransfers + IncorrectCrcs + ZeroCrcs + IncompleteFileTransfers; } }

        public void Reset()
        {
            CompletedFileTransfers = 0;
            IncorrectCrcs = 0;
            ZeroCrcs = 0;
            IncompleteFileTransfers = 0;
        }
    }
}
