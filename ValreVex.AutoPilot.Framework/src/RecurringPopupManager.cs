using System;
using System.Windows.Forms;

namespace ValreVex.AutoPilot.Framework
{
    /// <summary>
    /// Shows a new window of type T when asked, at most once per interval, and never while the
    /// last one is still open. Safe to call from any thread: the window opens on the thread of
    /// the program's first window.
    /// </summary>
    public class RecurringPopupManager<T> : IPopupManager
        where T : Form, new()
    {
        private readonly TimeSpan m_interval;
        private readonly object m_lock = new object();
        private DateTime m_lastPopup = DateTime.MinValue;
        private T m_form;

        public RecurringPopupManager(TimeSpan interval)
        {
            m_interval = interval;
        }

        public void Popup()
        {
            Form owner = Application.OpenForms.Count > 0 ? Application.OpenForms[0] : null;
            if (owner == null)
            {
                return;
            }

            lock (m_lock)
            {
                if (DateTime.Now - m_lastPopup < m_interval || (m_form != null && !m_form.IsDisposed))
                {
                    return;
                }
                m_lastPopup = DateTime.Now;
            }

            owner.BeginInvoke((MethodInvoker)delegate
            {
                m_form = new T();
                m_form.Show();
            });
        }
    }
}
