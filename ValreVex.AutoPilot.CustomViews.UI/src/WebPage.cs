using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;
using System.Windows.Forms;
using ValreVex.Core;
using ValreVex.Core.ApplicationEvents;
using ValreVex.Core.UI.Design;
using Microsoft.Toolkit.Forms.UI.Controls;

namespace ValreVex.AutoPilot.CustomViews.UI
{
    /// <summary>
    /// Hosts a WebViewCompatible browser inset inside the component border. Navigation is driven
    /// from OnPaint, and periodic reloads come from a 250 ms timer.
    /// </summary>
    [HideProperty("AntiAliased")]
    [HideProperty("CommandAction")]
    [HideProperty("CommandAdaptor")]
    [HideProperty("RequireCtrlClick")]
    [HideProperty("VerificationMessage")]
    [HideProperty("BackColor")]
    [HideProperty("Font")]
    [HideProperty("ForeColor")]
    [CategorizedToolboxItem("General")]
    [HideProperty("AutoSetProperties")]
    [ToolboxBitmap(typeof(WebPage), "ToolboxIcons.WebPage.ico")]
    [ToolboxName("Web Page")]
    public class WebPage : CustomViewComponentBase
    {
        #region Properties
        #region Design-Time Properties

        /// <summary>
        ///     Default size of this control.
        /// </summary>
        protected override Size DefaultSize => new Size(320, 320);

        /// <summary>
        ///     If true, user can navigate within the web page (some sites behave badly with this disabled).
        /// </summary>
        [Category("Web Page")]
        [DisplayName("Allow Navigation")]
        [Description("Allows navigation within the web page when true.")]
        public bool AllowNavigation
        {
            // Reads always return true and writes are ignored, so ShouldSerializeAllowNavigation
            // is always false and the property is never written out.
            get => true;
            set { }
        }

        /// <summary>
        ///     Gets default value of this property.  Override in derived controls if necessary.
        /// </summary>
        public virtual bool GetDefaultAllowNavigation()
        {
            return true;
        }

        public void ResetAllowNavigation()
        {
            AllowNavigation = GetDefaultAllowNavigation();
        }

        public bool ShouldSerializeAllowNavigation()
        {
            return AllowNavigation != GetDefaultAllowNavigation();
        }

        /// <summary>
        ///     URL of the web page to display.
        /// </summary>
        [Category("Web Page")]
        [DisplayName("URL")]
        [Description("URL of the web page to display.")]
        public string Url
        {
            get => m_url;
            set
            {
                m_url = value;
                // Invalidate is what leads to navigation, because OnPaint compares Url with
                // m_lastUrl.
                Invalidate();
            }
        }

        /// <summary>
        ///     Gets default value of this property.  Override in device-specific controls if necessary.
        /// </summary>
        public virtual string GetDefaultUrl()
        {
            return "";
        }

        public void ResetUrl()
        {
            Url = GetDefaultUrl();
        }

        public bool ShouldSerializeUrl()
        {
            return Url != GetDefaultUrl();
        }

        /// <summary>
        ///     Refreshes the web page.
        /// </summary>
        [Category("Web Page")]
        [Description("Enables the refresh of the web page.")]
        [DisplayName("Enable Refresh")]
        public bool EnableRefresh
        {
            get => m_enableRefresh;
            set
            {
                m_enableRefresh = value;
                Refresh();
            }
        }

        /// <summary>
        ///     Gets default value of this property.  Override in device-specific controls if necessary.
        /// </summary>
        public virtual bool GetDefaultEnableRefresh()
        {
            return false;
        }

        public virtual void ResetEnableRefresh()
        {
            EnableRefresh = GetDefaultEnableRefresh();
        }

        public virtual bool ShouldSerializeEnableRefresh()
        {
            return EnableRefresh != GetDefaultEnableRefresh();
        }

        /// <summary>
        ///     The rate at which to refresh the web page.
        /// </summary>
        [Category("Web Page")]
        [Description("The rate (in seconds) at which to refresh the web page.")]
        [DisplayName("Refresh Rate")]
        public int RefreshRate
        {
            get => m_refreshRate;
            // Seconds between reloads. Zero or negative turns reloading off in RunUpdater.
            set => m_refreshRate = value;
        }

        /// <summary>
        ///     Gets default value of this property.  Override in device-specific controls if necessary.
        /// </summary>
        public virtual int GetDefaultRefreshRate()
        {
            return 60;
        }

        public virtual void ResetRefreshRate()
        {
            RefreshRate = GetDefaultRefreshRate();
        }

        public virtual bool ShouldSerializeRefreshRate()
        {
            return RefreshRate != GetDefaultRefreshRate();
        }
        
        #endregion
        #endregion

        #region Members

        private string m_url;
        private int m_refreshRate;
        private bool m_enableRefresh;
        private SimpleTimer m_refreshTimer;
        private string m_lastUrl = "";
        protected DateTime m_lastUpdate = DateTime.MinValue;
        private readonly object m_lock = new object();

        #endregion
        /// <summary>
        ///     Member initialization.
        ///     NOTE: All property defaults should be initialized here (for the designer host).
        /// </summary>
        private WebViewCompatible m_browser;

        public WebPage()
        {
            m_browser = new WebViewCompatible();           
            // Dock is None because OnPaint positions and sizes the browser itself inside the
            // border.
            m_browser.Dock = DockStyle.None;
            Controls.Add(m_browser);

            // Defaults are applied through the Reset methods, so the designer starts from the same
            // values the ShouldSerialize methods compare against.
            ResetUrl();
            ResetAllowNavigation();
            ResetEnableRefresh();
            ResetRefreshRate();

            // The timer starts at once and ticks every 250 ms. Each tick only decides whether a
            // reload is due.
            m_refreshTimer = new SimpleTimer(RunUpdater, TimeSpan.Zero, TimeSpan.FromMilliseconds(250));
        }
        private void WebPage_ControlAdded(object sender, ControlEventArgs e)
        {
            // Acts only when exactly two controls are present: the browser at index 0 and the
            // control just added at index 1.
            if (Controls.Count != 2)
            {
                return;
            }
            // Only way I can tell for sure that WebViewCompatible has finished loading the BrowserControl so we can move its parent
            // to the CustomViewComponentBase.  One of the things the control handler does is get the Ctrl+A events. There is no
            // other way for us to get certain events.

            Controls[1].Parent = m_browser;
        }

        #region Protected Functions

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            if (m_browser != null)
            {
                // The browser is inset by BorderMargin on every side. With a 320 x 320 control and
                // a margin of 2, it is 316 x 316 at (2, 2).
                m_browser.Location = new Point(BorderMargin, BorderMargin);
                m_browser.Size = new Size(Width - BorderMargin*2, Height - BorderMargin*2);

                // m_lastUrl starts as "", the same as the default Url. So nothing is navigated
                // until a non-empty URL is set, and each new URL is navigated once.
                if (Url != m_lastUrl)
                {
                    // WebBrowser can't navigate to urls that don't start with http, but Uri.IsWellFormedUriString is bad, and actually
                    // returns true when the string does not start with 'http://, but is otherwise wellformed.
                    try
                    {
                        m_browser.Navigate(Url);
                    }
                    catch
                    {
                        try
                        {
                            // Second attempt, for addresses given without a scheme such as a bare
                            // host name.
                            m_browser.Navigate("http://" + Url);
                        }
                        catch
                        {
                            //Final funtional exception. Simply Swallow this.
                        }
                    }
                    // Recorded even when both attempts fail, so a failing URL is not retried on
                    // every paint.
                    m_lastUrl = Url;
                    // Timer reloads are skipped until this first navigation attempt.
                    isBrowserInitialized = true;
                }
            }

            DrawBorder(e.Graphics);
        }
        private void RunUpdater()
        {
            try
            {
                lock (m_lock)
                {
                    // A tick that tests the flag after Dispose has set it returns without touching
                    // the browser.
                    if (m_shutdown)
                    {
                        return;
                    }

                    // m_lastUpdate starts at DateTime.MinValue, so the first tick with refresh
                    // enabled reloads at once. After that, with RefreshRate 60, a reload happens
                    // about every 60 s, to within the 250 ms tick.
                    TimeSpan tspan = DateTime.Now - m_lastUpdate;
                    if (EnableRefresh && RefreshRate > 0 && tspan.TotalSeconds >= RefreshRate)
                    {
                        m_lastUpdate = DateTime.Now;
                        RefreshBrowser();
                    }
                }
            }
            catch (Exception)
            {
            }
        }
        private void RefreshBrowser()
        {
            if (m_browser != null)
            {
                if (m_browser.InvokeRequired)
                {
                    // When called off the UI thread, the call is re-run there through Invoke,
                    // which blocks until it completes while RunUpdater still holds m_lock.
                    m_browser.Invoke(new RefreshBrowserDel(RefreshBrowser));
                    return;
                }

                if (isBrowserInitialized)
                {
                    m_browser.Refresh();
                }
            }
        }

        private bool isBrowserInitialized = false;
        private volatile bool m_shutdown;
        private void ShutdownBrowser()
        {
            if (m_browser != null)
            {
                try
                {
                    m_browser.Stop();
                    Console.WriteLine("ShutdownBrowser REmove");
                    m_browser.Parent.Controls.Remove(m_browser);
                    Console.WriteLine("ShutdownBrowser Dispose " + isBrowserInitialized);
                    m_browser.Dispose();
                    Console.WriteLine("ShutdownBrowser Dispose Done");
                }
                catch (OperationCanceledException)
                {
                    Console.WriteLine("caught OperationCanceledException");
                }
                catch (Exception ex)
                {
                    ApplicationLog.WriteEntry(ex);
                }
                
                m_browser = null;
                GC.Collect();
                
            }
        }
        
        private delegate void RefreshBrowserDel();

        protected override void Dispose(bool disposing)
        {
            try
            {
                // Set first, so ticks that test it from here on return before using the browser
                // being disposed.
                m_shutdown = true;
                m_refreshTimer.Dispose();
                m_browser.Dispose();
                m_browser = null;

                base.Dispose(disposing);
            }
            catch
            {
            }
        }
        #endregion
    }
}
