using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace ValreVex.Core.UI.Wizard
{
    /// <summary>
    /// Shows one of its pages at a time with Back, Next (Finish on a finish page) and Cancel buttons.
    /// Finish and Cancel close the form that holds the wizard with DialogResult OK or Cancel.
    /// </summary>
    public class Wizard : UserControl
    {
        private readonly List<WizardPage> m_pages = new List<WizardPage>();
        private readonly Stack<WizardPage> m_history = new Stack<WizardPage>();
        private readonly Panel m_buttons = new Panel();
        private readonly Button m_back = new Button();
        private readonly Button m_next = new Button();
        private readonly Button m_cancel = new Button();
        private WizardPage m_page;

        public Wizard()
        {
            m_back.Text = "< &Back";
            m_next.Text = "&Next >";
            m_cancel.Text = "Cancel";
            m_buttons.Dock = DockStyle.Bottom;
            m_buttons.Height = 40;
            m_buttons.Controls.AddRange(new Control[] { m_back, m_next, m_cancel });
            m_buttons.Layout += delegate { LayoutButtons(); };
            m_back.Click += delegate { Back(); };
            m_next.Click += delegate { Next(); };
            m_cancel.Click += delegate { CloseForm(DialogResult.Cancel); };
            Controls.Add(m_buttons);
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public List<WizardPage> Pages
        {
            get { return m_pages; }
        }

        /// <summary>
        /// The page shown. Setting it shows that page without raising its events.
        /// </summary>
        public WizardPage Page
        {
            get { return m_page; }
            set
            {
                m_page = value;
                foreach (WizardPage page in m_pages)
                {
                    page.Visible = page == value;
                }
                if (value != null)
                {
                    value.BringToFront();
                    m_next.Text = value.IsFinishPage ? "&Finish" : "&Next >";
                }
                m_back.Enabled = m_history.Count > 0;
                m_next.Enabled = true;
            }
        }

        public bool NextEnabled
        {
            get { return m_next.Enabled; }
            set { m_next.Enabled = value; }
        }

        public bool BackEnabled
        {
            get { return m_back.Enabled; }
            set { m_back.Enabled = value; }
        }

        /// <summary>
        /// Goes back to a page shown before, raising no page events.
        /// </summary>
        public void BackTo(WizardPage page)
        {
            while (m_history.Count > 0 && m_history.Peek() != page)
            {
                m_history.Pop();
            }
            if (m_history.Count > 0)
            {
                m_history.Pop();
            }
            Page = page;
        }

        /// <summary>
        /// Leaves the page for the next one in Pages, or for the one a CloseFromNext handler names;
        /// on a finish page it closes the form with OK.
        /// </summary>
        public void Next()
        {
            WizardPage page = m_page;
            PageClosingEventArgs closing = new PageClosingEventArgs(page);
            page.OnClosingFromNext(closing);
            if (closing.Cancel)
            {
                return;
            }

            int index = m_pages.IndexOf(page);
            PageEventArgs args = new PageEventArgs(index + 1 < m_pages.Count ? m_pages[index + 1] : null);
            page.OnCloseFromNext(args);
            if (page.IsFinishPage || args.Page == null)
            {
                CloseForm(DialogResult.OK);
                return;
            }

            m_history.Push(page);
            Page = args.Page;
            args.Page.OnShowFromNext(EventArgs.Empty);
        }

        /// <summary>
        /// Returns to the page shown before this one, or to the one a CloseFromBack handler names.
        /// </summary>
        public void Back()
        {
            WizardPage page = m_page;
            PageClosingEventArgs closing = new PageClosingEventArgs(page);
            page.OnClosingFromBack(closing);
            if (closing.Cancel || m_history.Count == 0)
            {
                return;
            }

            PageEventArgs args = new PageEventArgs(m_history.Peek());
            page.OnCloseFromBack(args);
            BackTo(args.Page);
            args.Page.OnShowFromBack(EventArgs.Empty);
        }

        protected override void OnControlAdded(ControlEventArgs e)
        {
            base.OnControlAdded(e);
            // The button bar docks first, so that the pages fill the space above it.
            Controls.SetChildIndex(m_buttons, Controls.Count - 1);
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            if (!DesignMode && m_pages.Count > 0)
            {
                m_history.Clear();
                Page = m_pages[0];
                m_pages[0].OnShowFromNext(EventArgs.Empty);
            }
        }

        private void CloseForm(DialogResult result)
        {
            Form form = FindForm();
            if (form != null)
            {
                // A modal form closes on its DialogResult; under Mono, Close after a FormClosing
                // handler cancelled that would close it anyway.
                form.DialogResult = result;
                if (!form.Modal) form.Close();
            }
        }

        private void LayoutButtons()
        {
            int right = m_buttons.Width - 10;
            foreach (Button button in new Button[] { m_cancel, m_next, m_back })
            {
                button.Size = new Size(80, 24);
                right -= button.Width + (button == m_next ? 10 : 0);
                button.Location = new Point(right, 8);
                right -= 4;
            }
        }
    }

    public class PageEventArgs : EventArgs
    {
        public PageEventArgs(WizardPage page)
        {
            Page = page;
        }

        /// <summary>
        /// The page to show next; a handler may name another.
        /// </summary>
        public WizardPage Page { get; set; }
    }

    public class PageClosingEventArgs : CancelEventArgs
    {
        public PageClosingEventArgs(WizardPage page)
        {
            Page = page;
        }

        public WizardPage Page { get; private set; }
    }
}
