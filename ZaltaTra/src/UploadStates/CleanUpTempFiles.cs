/*
 * Deletes the temporary hex and bin files as one upload step, skipping any path that is null, and
 * then signals completion.
 */
using ZaltaTra;
using System.ComponentModel;
using System.IO;
using System.Threading;

namespace ZaltaTra.UploadStates
{
    public class CleanUpTempFiles : UploadStateBase
    {
        string m_HexFile;
        string m_BinFile;
        public CleanUpTempFiles(string HexFile, string BinFile)
        {
            m_HexFile = HexFile;
            m_BinFile = BinFile;
        }

        protected override void BackgroundTask(object sender, DoWorkEventArgs e)
        {
            // Every report passes 0, so the overall figure stays at this step's start, but each
            // report still checks for a pending cancellation.
            OnProgress(0);
            Thread.Sleep(100);
            if (m_HexFile != null)
            {
                File.Delete(m_HexFile);
            }
            OnProgress(0);
            Thread.Sleep(100);
            if (m_BinFile != null)
            {
                File.Delete(m_BinFile);
            }
            OnProgress(0);
            Thread.Sleep(100);
            OnComplete();
        }

        public override string Name
        {
            get { return "Cleaning up temporary files..."; }
        }
    }
}
