/*
 * Waits ten seconds in one-second steps for a unit to restart, reporting progress each second;
 * only an uncancelled full wait reports completion.
 */
using System.Threading;
using System.ComponentModel;

namespace ZaltaTra.UploadStates
{
    public class WaitForReboot : UploadStateBase
    {
        private const int TimeForRebootSeconds = 10;

        protected override void BackgroundTask(object sender, DoWorkEventArgs e)
        {
            for (int x = 0; x < TimeForRebootSeconds; ++x)
            {
                Thread.Sleep(1000);
                // The last report is 9/10 = 0.9; completion follows the loop.
                OnProgress((float)x / (float)TimeForRebootSeconds);
                if (m_Worker.CancellationPending)
                {
                    // Cancelling returns without reporting either completion or an error.
                    return;
                }
            }
            OnComplete();
        }
        public override string Name
        {
            get { return "Waiting for reboot..."; }
        }
    }
}
