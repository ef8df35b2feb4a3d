/*
 * Opens one custom view file named on the command line in a window and keeps its remote sites
 * connected. Main joins the arguments into a path, and the form checks that the file exists before
 * queuing a background InitialLoad. InitialLoad sets up logging, sites, charts and SNMP devices,
 * then hands LoadView back to the UI thread to build the viewer. As the view's
 * IDefaultViewService, the form can swap a unit's default view into its panel or open extra
 * windows. F12 toggles full screen, where a timer hides an idle cursor, and closing the form shuts
 * the chart cache and every network down.
 */
using ValreVex.Core;
using ValreVex.Core.IO;
using ValreVex.RemoteControls.Gsc;
using ValreVex.Core.ApplicationEvents;
using ValreVex.AutoPilot.Charts;
using ValreVex.AutoPilot.CustomViews;
using ValreVex.AutoPilot.DefaultViews;
using ValreVex.AutoPilot.Framework;
using ValreVex.AutoPilot.Logging;
using ValreVex.AutoPilot.Reports;
using ValreVex.RemoteControls.ObjectModel;
using ValreVex.RemoteControls.Snmp;
using System;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;

namespace ValreVex.AutoPilot.Viewer
{
    using Viewer = ValreVex.AutoPilot.CustomViews.Viewer;

    internal static class Program
    {
        [STAThread]
        static void Main(string[] args)
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);

            // Without arguments there is no file to show, so a message is shown and no form is
            // created.
            if (args.Length == 0)
            {
                MessageBox.Show("No custom view specified.", "AutoPilot Viewer");
                return;
            }

            // Arguments are rejoined with single spaces, so an unquoted path split by the shell is
            // rebuilt: "C:\My" and "View" become "C:\My View". Runs of spaces collapse to one.
            string fileName = "";
            for (int i = 0; i < args.Length; i++)
            {
                if (i > 0)
                    fileName += " ";

                fileName += args[i];
            }

            MainForm form = new MainForm(fileName);

            Application.Run(form);
        }
    }

    public partial class MainForm : Form, IDefaultViewService
    {
        #region Data

        /// <summary>
        /// DateTime.MaxValue means the cursor is never due to hide; full screen sets it five
        /// seconds ahead.
        /// </summary>
        DateTime m_hideMouseTime = DateTime.MaxValue;

        SnmpNetwork m_networkDevices;

        Viewer m_customView;
        string m_fileName;

        bool m_fullScreen = false;
        /// <summary>
        /// Window bounds saved on entering full screen and restored on leaving it.
        /// </summary>
        Rectangle m_standardSize = new Rectangle();
        bool m_mouseHidden = false;
        /// <summary>
        /// Cursor position from the previous timer tick, compared on each tick to detect movement.
        /// </summary>
        Point m_lastCursorPosition = Point.Empty;
        /// <summary>
        /// Default view of one unit, shown in the panel in place of the custom view; ClearContainer
        /// disposes it.
        /// </summary>
        private DefaultViewContainer m_defaultView;

        #endregion

        #region Construction

        /// <summary>
        /// Cache folders for the three remote-control families are set here, before InitialLoad
        /// loads any sites.
        /// </summary>
        public MainForm(string fileName)
        {
            InitializeComponent();

            m_fileName = fileName;
            m_standardSize = this.Bounds;

            string cachePath;


            cachePath = APPaths.UserFolders[AutoPilotUserFolder.GscDeviceHistory];
            CacheManager.Initialize(cachePath);

            cachePath = APPaths.UserFolders[AutoPilotUserFolder.ArcPlusHistory];
            ValreVex.RemoteControls.ArcPlus.ArcPlusNetwork.InitializeCache(cachePath);

            cachePath = APPaths.UserFolders[AutoPilotUserFolder.Arc16History];
            RemoteControls.Arc16.Arc16CacheManager.Initialize(cachePath);
        }

        /// <summary>
        /// Runs on a thread-pool thread so the form stays responsive; state is unused. A
        /// ThreadAbortException is swallowed, but other exceptions leave the worker unhandled.
        /// </summary>
        void InitialLoad(object state)
        {
            try
            {
                ApplicationLog.LogPath = APPaths.UserFiles[AutoPilotUserFile.ApplicationLog];

                string rtSeriesFile = APPaths.SystemFiles[AutoPilotSystemFile.RTSeriesAssembly];

                if (File.Exists(rtSeriesFile))
                {
                    // The assembly is optional and is loaded only when its file exists.
                    Assembly.LoadFile(rtSeriesFile);
                }

                // Initialize sites
                SiteManager.Initialize(new Type[]
                    {
                        typeof(ValreVex.RemoteControls.ArcPlus.ArcPlusNetwork),
                        typeof(RemoteControls.Arc16.Arc16Network),
                        typeof(GscNetwork)
                    });

                // Site types must be registered by Initialize before Load runs.
                SiteManager.Load();

                m_networkDevices = new SnmpNetwork();

                // A chart cache I/O failure is logged and startup continues without the cache.
                try
                {
                    ChartCache.Instance.Start(Logger.Instance);
                }
                catch (ChartCacheIOException cx)
                {
                    ApplicationLog.WriteEntry(cx);
                }

                // Reader locks are held on the network list and on each site list while they are
                // walked.
                using (SiteManager.Networks.CreateReaderLock())
                {
                    foreach (INetwork network in SiteManager.Networks)
                    {
                        using (network.Sites.CreateReaderLock())
                        {
                            foreach (IRemoteControlSite site in network.Sites)
                            {
                                IUserConnectable connectable = site as IUserConnectable;

                                // Only sites marked KeepConnected get the reconnect handler and
                                // are connected here.
                                if (connectable != null && connectable.KeepConnected == true)
                                {
                                    site.ConnectionStateChanged += new EventHandler<ConnectionStateChangedEventArgs>(site_BasicConnectionStateChanged);
                                    connectable.Connect();
                                }
                            }
                        }
                    }
                }

                // Load snmp devices
                try
                {
                    // An IOException leaves the SNMP network with no devices loaded from the file.
                    m_networkDevices.LoadFromFile(APPaths.UserFiles[AutoPilotUserFile.SNMPDevices]);
                }
                catch (IOException) { /* assume file is busy */ }

                // A failed start only warns; the SNMP network is still added and the view still
                // loads.
                if (NetworkManager.Instance.Initialize(m_networkDevices) == false)
                    ShowSnmpWarning();

                // Added after the connect loop, so its sites were not part of that walk.
                SiteManager.Networks.Add(m_networkDevices);

                LoadView();
            }
            catch (ThreadAbortException)
            {
            }
        }

        /// <summary>
        /// Called from the worker thread, so it re-posts itself to the UI thread with BeginInvoke.
        /// </summary>
        void ShowSnmpWarning()
        {
            if (InvokeRequired)
            {
                this.BeginInvoke(new MethodInvoker(ShowSnmpWarning));
                return;
            }

            MessageBox.Show(this, "SNMP management is disabled. AutoPilot Plus or another SNMP manager may already be running.", this.Text);
        }

        /// <summary>
        /// Marshals to the UI thread, unhooks and disposes any previous viewer, and clears the
        /// panel before building the new one.
        /// </summary>
        void LoadView()
        {
            if (InvokeRequired)
            {
                this.BeginInvoke(new MethodInvoker(LoadView));
                return;
            }

            if (m_customView != null)
            {
                m_customView.ContentChanged -= m_customView_ContentChanged;
                m_customView.Dispose();
            }

            m_customView = null;
            ClearContainer();

            // Any exception while building or adding the viewer ends in the corrupt-file message.
            try
            {
                // Load view
                m_customView = new Viewer(m_fileName, new CustomViewReportPrinter(), this);
                // A ContentChanged event later replaces this title with a different format.
                this.Text = "AutoPilot Viewer - " + Path.GetFileNameWithoutExtension(m_fileName);
                m_customView.Dock = DockStyle.Fill;
                m_customView.ContentChanged += m_customView_ContentChanged;
                AddCustomViewToPanel();
            }
            catch
            {
                MessageBox.Show(this, "Unable to load this view. The file may be corrupt.", this.Text);
            }

        }

        void AddCustomViewToPanel()
        {
            this.panel1.Controls.Add(m_customView);
        }

        /// <summary>
        /// Entering full screen saves the bounds, removes the border, covers the primary screen on
        /// top and arms the five-second hide delay. Leaving restores all of this and shows a hidden
        /// cursor.
        /// </summary>
        void ToggleFullScreen()
        {
            m_fullScreen = !m_fullScreen;

            if (m_fullScreen == true)
            {
                m_hideMouseTime = DateTime.Now.AddSeconds(5);
                m_standardSize = this.Bounds;
                this.FormBorderStyle = FormBorderStyle.None;
                this.TopMost = true;
                this.Bounds = Screen.PrimaryScreen.Bounds;
            }
            else
            {
                m_hideMouseTime = DateTime.MaxValue;
                this.TopMost = false;
                this.FormBorderStyle = FormBorderStyle.Sizable;
                this.Bounds = m_standardSize;

                // Cursor.Hide and Cursor.Show are counted, so m_mouseHidden keeps the calls
                // paired.
                if (m_mouseHidden)
                {
                    Cursor.Show();
                    m_mouseHidden = false;
                }
            }
        }

        /// <summary>
        /// Controls.Clear removes the custom view without disposing it; LoadView disposes that
        /// view, while the default view is disposed here.
        /// </summary>
        void ClearContainer()
        {
            this.panel1.Controls.Clear();

            if (m_defaultView != null)
            {
                m_defaultView.Dispose();
                m_defaultView = null;
            }
        }

        #endregion

        #region Overrides

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            // If the file is missing, the form shows a message and closes before it is shown.
            if (File.Exists(m_fileName) == false)
            {
                MessageBox.Show("File not found", "AutoPilot Viewer");
                this.Close();
            }

        }

        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);
 
           // The background load is queued only once the form is visible and the file exists.
           if (File.Exists(m_fileName) == false)
            {
                MessageBox.Show("File not found", "AutoPilot Viewer");
                this.Close();
            }
           else
               ThreadPool.QueueUserWorkItem(InitialLoad);

        }


        /// <summary>
        /// Dispose the viewer, stop the chart cache, dispose each network under a reader lock and
        /// stop the network manager, then let the base class finish closing.
        /// </summary>
        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            if (m_customView != null)
                m_customView.Dispose();

            ChartCache.Instance.Stop();

            using (SiteManager.Networks.CreateReaderLock())
            {
                foreach (INetwork network in SiteManager.Networks)
                {
                    // Each disposal is wrapped so one failing network is logged and the rest are
                    // still disposed.
                    try
                    {
                        network.Dispose();
                    }
                    catch (Exception ex)
                    {
                        ApplicationLog.WriteEntry(ex);
                    }
                }
            }

            NetworkManager.Instance.Stop();
            base.OnFormClosing(e);
        }

        protected override void OnKeyUp(KeyEventArgs e)
        {
            if (e.KeyCode == Keys.F12)
            {
                this.ToggleFullScreen();
            }

            base.OnKeyUp(e);
        }

        /// <summary>
        /// Only the form's own surface raises this, so the timer covers moves over child controls.
        /// </summary>
        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);

            if (m_fullScreen)
            {
                m_hideMouseTime = DateTime.Now.AddSeconds(5);

                if (m_mouseHidden)
                {
                    Cursor.Show();
                    m_mouseHidden = false;
                }
            }
        }

        /// <summary>
        /// Ticks every 500 ms. Any cursor movement in full screen pushes the hide time five seconds
        /// ahead. With the cursor still from time T, it is hidden on the first tick after T+5 s.
        /// </summary>
        private void tmrHideMouse_Tick(object sender, EventArgs e)
        {
            // Child controls receive the mouse moves, so the cursor position is also polled here.
            Point cursorPosition = Cursor.Position;
            if (m_fullScreen && cursorPosition != m_lastCursorPosition)
            {
                m_hideMouseTime = DateTime.Now.AddSeconds(5);

                if (m_mouseHidden)
                {
                    Cursor.Show();
                    m_mouseHidden = false;
                }
            }
            m_lastCursorPosition = cursorPosition;
            if (m_fullScreen && m_mouseHidden == false && DateTime.Now > m_hideMouseTime)
            {
                Cursor.Hide();
                m_mouseHidden = true;
            }
        }

        #endregion

        #region Event Handlers

        /// <summary>
        /// Reconnects a kept-connected site whenever its state becomes Disconnected; the sender
        /// must be an IUserConnectable or the cast throws.
        /// </summary>
        void site_BasicConnectionStateChanged(object sender, EventArgs e)
        {
            IUserConnectable site = (IUserConnectable)sender;

            if (site.SiteConnectionState == SiteConnectionState.Disconnected)
            {
                site.Connect();
            }
        }

        /// <summary>
        /// Marshals to the UI thread and titles the window from the viewer's own FileName.
        /// </summary>
        void m_customView_ContentChanged(object sender, EventArgs e)
        {
            if (InvokeRequired)
            {
                this.BeginInvoke(new EventHandler(m_customView_ContentChanged), sender, e);
                return;
            }

            this.Text = string.Format("AutoPilot Viewer ({0})", Path.GetFileNameWithoutExtension(m_customView.FileName));
        }
        #endregion

        #region IDefaultViewService Members

        /// <summary>
        /// Replaces the panel content with the unit's default view; m_customView is removed from
        /// the panel but not disposed.
        /// </summary>
        public void DisplaySite(IUnit unit)
        {
            ClearContainer();

            m_defaultView = new DefaultViewContainer();
            m_defaultView.Dock = DockStyle.Fill;
            m_defaultView.SetUnit(unit);

            panel1.Controls.Add(m_defaultView);
        }

        /// <summary>
        /// Opens the unit's default view in its own window owned by this form.
        /// </summary>
        public void DisplaySiteInNewWindow(IUnit unit)
        {
            DefaultViewWindow defaultView = new DefaultViewWindow();
            defaultView.SetUnit(unit);
            defaultView.Show(this);
        }

        /// <summary>
        /// Marshals with its argument to the UI thread; if loading fails, the new window is closed
        /// and the message is shown.
        /// </summary>
        public void DisplayViewNewWindow(string fileName)
        {
            if (InvokeRequired)
            {
                this.BeginInvoke(new Action<string>(DisplayViewNewWindow), fileName);
                return;
            }

            CustomViewWindow window = new CustomViewWindow(false, this);
            try
            {
                window.LoadView(fileName, new CustomViewReportPrinter(), this);
                window.Show(this);
            }
            catch
            {
                window.Close();
                MessageBox.Show(this, "Unable to load this view. The file may be corrupt.", this.Text);
            }
        }

        #endregion

    }
}
