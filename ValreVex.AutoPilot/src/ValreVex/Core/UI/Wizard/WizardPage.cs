using System;
using System.Windows.Forms;

namespace ValreVex.Core.UI.Wizard
{
    /// <summary>
    /// One page of a Wizard. The Closing events may cancel leaving the page; the Close events may
    /// name the page to show instead; the Show events tell that the page is shown.
    /// </summary>
    public class WizardPage : Panel
    {
        public bool IsFinishPage { get; set; }

        public event EventHandler<PageClosingEventArgs> ClosingFromNext;
        public event EventHandler<PageClosingEventArgs> ClosingFromBack;
        public event EventHandler<PageEventArgs> CloseFromNext;
        public event EventHandler<PageEventArgs> CloseFromBack;
        public event EventHandler ShowFromNext;
        public event EventHandler ShowFromBack;

        internal void OnClosingFromNext(PageClosingEventArgs e)
        {
            ClosingFromNext?.Invoke(this, e);
        }

        internal void OnClosingFromBack(PageClosingEventArgs e)
        {
            ClosingFromBack?.Invoke(this, e);
        }

        internal void OnCloseFromNext(PageEventArgs e)
        {
            CloseFromNext?.Invoke(this, e);
        }

        internal void OnCloseFromBack(PageEventArgs e)
        {
            CloseFromBack?.Invoke(this, e);
        }

        internal void OnShowFromNext(EventArgs e)
        {
            ShowFromNext?.Invoke(this, e);
        }

        internal void OnShowFromBack(EventArgs e)
        {
            ShowFromBack?.Invoke(this, e);
        }
    }
}
