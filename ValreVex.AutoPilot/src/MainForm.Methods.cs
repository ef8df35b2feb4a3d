/*
 * Part of the main window that adapts the toolbar and dock panes to the product, recovers from
 * unhandled exceptions, and shows default views, custom views and reports in the main fill panel
 * or in separate windows. It also runs the delete and rename commands for networks, devices, sites
 * and files. The main panel's current content is tracked in m_defaultView and m_customView, and
 * ClearPanel must run before new content is put in the panel so the old views are disposed. Recent
 * GDI+ failures are timestamped in TimeOfExceptions; the rate at which they arrive decides whether
 * only the custom view windows are reopened or the whole application restarts. Methods that can be
 * called from worker threads pass themselves to the UI thread with Invoke before touching any
 * form.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Printing;
using System.IO;
using System.Runtime.InteropServices;
using System.Threading;
using System.Timers;
using System.Windows.Forms;

//Custom References
using ValreVex.AutoPilot.CustomViews;
using ValreVex.AutoPilot.CustomViews.UI.Design;
using ValreVex.AutoPilot.Dialogs;
using ValreVex.AutoPilot.DefaultViews;
using ValreVex.AutoPilot.Framework;
using ValreVex.AutoPilot.Jet.Engine;
using ValreVex.AutoPilot.Jet.ObjectSettings;
using ValreVex.AutoPilot.Logging;
using ValreVex.AutoPilot.Navigator;
using ValreVex.AutoPilot.Properties;
using ValreVex.AutoPilot.Reports;
using ValreVex.AutoPilot.Wizards;
using ValreVex.Core;
using ValreVex.Core.ApplicationEvents;
using ValreVex.Core.UI.Design;
using ValreVex.Core.UI.Toolbars;
using ValreVex.RemoteControls.Gsc;
using ValreVex.RemoteControls.ObjectModel;
using ValreVex.RemoteControls.Snmp;
using Infragistics.Win;
using Infragistics.Win.UltraWinDock;
using Infragistics.Win.UltraWinToolbars;
using Microsoft.VisualBasic.Logging;
using Settings = ValreVex.AutoPilot.Properties.Settings;

namespace ValreVex.AutoPilot
{
    internal partial class MainForm : Form, IDefaultViewService, IStatusbarHost, ISynchronizeInvoke, ICustomViewDisplayer, ISplashScreen
    {
        #region Setup

        private void HideControlsFromArcher()
        {
            // Tool keys to hide in the Archer product; each one is also made invisible and loses
            // its keyboard shortcut, so a hidden tool cannot be reached from the keyboard either.
            List<string> toolList = new List<string>() { "AlarmMuting", "ConnectBackup", "PollChannels", "TakeCapture", "GscUnitProperties",
                "ContextEditNetwork", "EditNetwork", "EditGscSite", "ContextEditGscSite", "EditARCSoloNetwork", "EditARCSoloNetwork", "EditArc16Network", "ContextEditArc16",
                "PopupEditNetworkDevice", "EditNetworkDevice", "PlusBusStatus", "AddAlarm", "ContextNewNetworkDevice", "ContextNewArcPlusNetwork",
                "ContextNewArc16Network", "SyncConfiguration", "ContextNewGscSite", "NewNetworkDevice", "NewNetwork", "NewGscSite", "NewArc16Network",
                "AlarmRelationships", "NewFlowchart", "ToolsJet", "NewVirtualChannel", "ViewVirtualChannels", "ViewMacros", "ViewJet",
                "NewARCSoloNetwork", "NewARCSoloNetworkMenu", "EditMenuARCSoloNetwork"};

            foreach (string tool in toolList)
            {
                this.utbMain.Tools[tool].SharedProps.Visible = false;
                // Clearing the shortcut matters because a hidden tool could otherwise still be
                // triggered by its key combination.
                this.utbMain.Tools[tool].SharedProps.Shortcut = Shortcut.None;
            }

            List<string> paneList = new List<string>();
            paneList.Add("VirtualChannels");
            paneList.Add("Macros");
            paneList.Add("Jet");

            // Each pane key is searched for in every dock area; FindPane walks nested groups, so a
            // pane is found however deeply it is docked.
            foreach (string pane in paneList)
            {
                foreach (Infragistics.Win.UltraWinDock.DockAreaPane m in udmDock.DockAreas)
                {
                    FindPane(pane, m);
                }
            }
        }

        private void HideControlsFromAutoPilot()
        {
            // Tools that only apply to Archer are hidden in the AutoPilot product, the reverse of
            // HideControlsFromArcher; panes are not touched here.
            var toolList = new List<string> { "AddNewArcherNetwork", "EditArcherNetwork", "AddNewArcherNetworkMenu", "EditArcherNetworkContext", "NewBaseStationChannel" };
            foreach (var tool in toolList)
            {
                this.utbMain.Tools[tool].SharedProps.Visible = false;
                this.utbMain.Tools[tool].SharedProps.Shortcut = Shortcut.None;
            }
        }


        /// <summary>
        /// Depth-first search that closes a pane whose Key matches. Scanning of the current group
        /// stops at the first match, but nested groups met before that match have already been
        /// searched recursively.
        /// </summary>
        private void FindPane(string key, Infragistics.Win.UltraWinDock.DockableGroupPane group)
        {
            foreach (Infragistics.Win.UltraWinDock.DockablePaneBase m in group.Panes)
            {
                if (m.Key == key)
                {
                    m.Close();
                    break;
                }
                else if (m is Infragistics.Win.UltraWinDock.DockableGroupPane)
                {
                    FindPane(key, m as Infragistics.Win.UltraWinDock.DockableGroupPane);
                }
            }
        }

        #endregion Setup

        #region ExceptionHandling

        internal void TestUnhandledException()
        {
            // Builds an ExternalException whose message contains "GDI+", so it takes the same
            // recovery path as a real GDI+ failure.
            HandleUnhandledException(new ExternalException("A generic error occurred in GDI+."));
        }

        private void Application_ThreadException(object sender, ThreadExceptionEventArgs e)
        {
            HandleUnhandledException(e.Exception);
        }

        private void CurrentDomain_UnhandledException(object sender, UnhandledExceptionEventArgs e)
        {
            // ExceptionObject is typed as object, so it is cast to Exception before being handled.
            HandleUnhandledException((Exception)e.ExceptionObject);
        }

        private void MyApplication_UnhandledException(object sender, Microsoft.VisualBasic.ApplicationServices.UnhandledExceptionEventArgs e)
        {
            HandleUnhandledException(e.Exception);
        }

        private void HandleUnhandledException(Exception e)
        {
            // Only an exception whose exact runtime type is ExternalException (a subclass fails
            // the GetType comparison) and whose message mentions GDI+ takes the recovery path; any
            // other exception is only logged and is not rethrown.
            if (e.GetType() == typeof(ExternalException) && e.Message.Contains("GDI+"))
            {
                AddToExceptionQueue(DateTime.Now);

                // The count includes the exception just queued. If the limit were 3, the first and
                // second GDI+ errors inside the time window would reopen the custom views, and the
                // third would restart the application.
                if (TimeOfExceptions.Count < MaxNumberOfGdiExceptions)
                {
                    RestartCustomViews();
                }
                else
                {
                    // The oldest timestamp is dequeued only so it can be written to the log before
                    // the restart.
                    var time = TimeOfExceptions.Dequeue();
                    ApplicationLog.WriteEntry(EventLogEntryType.Error, "Oldest exception: " + time.ToString(), "GDI+ exceptions exceeded threshold");
                    ApplicationLog.WriteEntry(e, "Too many GDI+ exceptions");
                    Application.Restart();
                }
            }
            else
            {
                // Non-GDI+ exceptions are logged and then absorbed, so the application keeps
                // running.
                ApplicationLog.WriteEntry(e, "Global Unhandled Exception");
                
            }
        }

        /// <summary>
        /// Adds the time of the current GDI exception to the Queue
        /// </summary>
        /// <param name="dateTime"></param>
        private void AddToExceptionQueue(DateTime dateTime)
        {
            // Pruning is measured from the current time, not from the dateTime argument. With a 60
            // second window and entries at 0 s and 30 s, a call at 70 s drops the 0 s entry (70 ≥
            // 60) and keeps the 30 s one (40 < 60), leaving two entries after the enqueue.
            var now = DateTime.Now;

            // Remove old entries, as long as the oldest exception is older than our max duration then remove it
            while (TimeOfExceptions.Count > 0 && (now - TimeOfExceptions.Peek()) >= MaxTimeForGdiExceptions)
                TimeOfExceptions.Dequeue();

            TimeOfExceptions.Enqueue(dateTime);
        }

        /// <summary>
        /// Closes any open custom views, and then reopens them.
        /// </summary>
        private void RestartCustomViews()
        {
            // Windows are collected before any is closed, because closing a form changes
            // Application.OpenForms while it is being enumerated.
            var fileNames = new List<string>();
            var formsToClose = new List<Form>();
            foreach (Form form in System.Windows.Forms.Application.OpenForms)
            {
                if (form is CustomViewWindow)
                {
                    formsToClose.Add(form);
                }
            }

            foreach (var form in formsToClose)
            {
                var customViewWindow = form as CustomViewWindow;

                // The file name is read before Close, so the view can be reopened from it
                // afterwards.
                fileNames.Add(customViewWindow.GetCustomViewFileName());
                customViewWindow.Close();
            }
    
            foreach (var fileName in fileNames)
            {
                // Reopens each view through the default overload: Normal state, with no saved
                // position or size.
                this.DisplayViewNewWindow(fileName);
            }
        }

        #endregion ExceptionHandling

        #region MemberMethods
        private void UpgradeCustomViewFiles()
        {
            // Each .cv file in the user's custom view folder is opened in a short-lived editor
            // form; a file that throws FileLoadException is skipped, and any other exception stops
            // the loop and propagates.
            foreach (var file in Directory.GetFiles(APPaths.UserFolders[AutoPilotUserFolder.CustomViews], "*.cv"))
            {
                try
                {
                    using (EditorForm form = new EditorForm(new CustomViewReportPrinter(), this, CategorizedToolboxItemAttribute.AllowedProduct.All))
                    {
                        form.OpenFile(file);
                        // The continue inside the using block still disposes the editor before the
                        // next file.
                        continue;
                    }
                }
                catch (FileLoadException)
                {
                    continue;
                }
            }
        }

        private void PreloadCustomViews()
        {
            // Loads each .cv file into a throwaway Viewer, passing false as LoadContent's second
            // argument; the viewer is disposed straight away, and FileLoadException skips the
            // file.
            foreach (var file in Directory.GetFiles(APPaths.UserFolders[AutoPilotUserFolder.CustomViews], "*.cv"))
            {
                try
                {
                    using (Viewer viewer = new Viewer(new CustomViewReportPrinter(), this))
                    {
                        viewer.LoadContent(file, false);
                    }
                }
                catch (FileLoadException)
                {
                    continue;
                }
            }
        }

        /// <summary>
        /// Remove all content of a bank visible to the user
        /// </summary>
        /// <param name="c"></param>
        private void ClearPanel(Control c)
        {
            // The passed panel is emptied, but both tracked views are disposed whichever panel
            // they were in, since m_defaultView and m_customView hold only one view each.
            c.Controls.Clear();

            if (m_defaultView != null)
            {
                m_defaultView.Dispose();
                m_defaultView = null;
            }

            if (m_customView != null)
            {
                // The ContentChanged handler is detached before Dispose, so the form no longer
                // refers to the disposed viewer through its event.
                m_customView.ContentChanged -= customView_ContentChanged;
                m_customView.Dispose();
                m_customView = null;
            }

            c.Refresh();
        }
        public void ShowReportWizard(string fileName)
        {
            try
            {
                ReportWizard w = new ReportWizard(fileName);
                w.ShowDialog(this);
                // A preview runs only when the wizard was confirmed, a preview was requested and a
                // save file name was given.
                if ((w.DialogResult == DialogResult.OK) && w.PreviewReport && (w.SaveFileName.Length > 0))
                {
                    // DoEvents lets pending window messages, such as the repaint after the wizard
                    // closes, run before the preview is built.
                    Application.DoEvents();
                    PreviewReport(w.SaveFileName, true);
                }
            }
            catch (Exception)
            {
                // Any exception, whether from the wizard or from the preview, is reported to the
                // user as a corrupt report file.
                MessageBox.Show(this, "The report file is corrupt.", "Report", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
        }

        public void ShowApplicationEventList()
        {
            // Opening the list hides the status bar's new-event indicator, since the user is now
            // looking at the events.
            sbrStatus.Panels["NewEvent"].Visible = false;
            ApplicationEventList list = new ApplicationEventList();
            Application.DoEvents();
            list.Show();
        }

        public void ShowEditNetworkWizard(INetwork net)
        {
            ArcPlusNetworkWizard AP = new ArcPlusNetworkWizard(net.NetworkName);
            AP.ShowDialog(this);

            // The layout is saved only when the wizard reports a changed network name.
            if (!string.IsNullOrEmpty(AP.ChangedNetworkName))
            {
                FlexManager.Save();
            }
        }

        public void ToggleFullScreen()
        {
            // Flips the current mode; the real work and the early exit live in
            // ToggleFullScreenMode.
            ToggleFullScreenMode(!m_fullScreenMode);
        }

        public void ToggleFullScreenMode(bool fullScreenMode)
        {
            ((StateButtonTool)this.utbMain.Tools["FullScreen"]).Checked = fullScreenMode;

            if (m_fullScreenMode == fullScreenMode)
            {
                return;
            }

            m_fullScreenMode = fullScreenMode;
            // Leaving full screen restores the values saved on entry; entering replaces these with
            // the primary screen's bounds.
            Point restoredLocation = m_preFullScreenLocation;
            Size restoredSize = m_preFullScreenSize;
            if (fullScreenMode)
            {
                // Location, size and window state are saved only on entry, so a second entry
                // request cannot overwrite them, because of the early return above.
                m_preFullScreenLocation = this.Location;
                m_preFullScreenSize = this.Size;
                m_preFullScreenState = this.WindowState;

                restoredLocation = new Point(Screen.PrimaryScreen.Bounds.Top, Screen.PrimaryScreen.Bounds.Left);
                restoredSize = new Size(Screen.PrimaryScreen.Bounds.Width, Screen.PrimaryScreen.Bounds.Height);
            }

            // The window state is set before Size and Location, so the bounds are applied to a
            // window in normal state.
            this.WindowState = fullScreenMode ? FormWindowState.Normal : m_preFullScreenState;
            if (fullScreenMode)
            {
                // Staying on top in full screen is a user setting; leaving full screen always
                // clears it.
                this.TopMost = ValreVex.AutoPilot.Properties.Settings.Default.FullScreenTopMost;
            }
            else
            {
                this.TopMost = false;
            }

            // Hiding the toolbar and status bar, together with the borderless style, lets the
            // content fill the screen.
            this.utbMain.Visible = !fullScreenMode;
            this.sbrStatus.Visible = !fullScreenMode;
            this.FormBorderStyle = fullScreenMode ? FormBorderStyle.None : FormBorderStyle.Sizable;
            this.Size = restoredSize;
            this.Location = restoredLocation;
        }

        #region ICustomViewDisplayer Members

        public void DisplaySite(ValreVex.RemoteControls.ObjectModel.IUnit unit)
        {
            // The one-argument overload targets the main fill panel and bank 0 through the
            // overload chain.
            DisplaySite(unit, MainForm_Fill_Panel);
        }

        public void DisplaySite(ValreVex.RemoteControls.ObjectModel.IUnit unit, System.Windows.Forms.Panel displayPanel)
        {
            DisplaySite(unit, displayPanel, 0);
        }

        public void DisplaySiteInNewWindow(ValreVex.RemoteControls.ObjectModel.IUnit unit)
        {
            var dvw = new DefaultViewWindow();
            dvw.SetUnit(unit);
            dvw.Show(this);
        }

        public void DisplaySite(IUnit unit, Panel displayPanel, int bank)
        {
            // ClearPanel disposes any earlier default or custom view before the new container
            // replaces it.
            this.ClearPanel(displayPanel);
            m_defaultView = new DefaultViewContainer();
            // The bank argument is passed to the container along with the unit; the two-argument
            // overload always passes 0.
            m_defaultView.SetUnit(unit, bank);
            m_defaultView.Dock = DockStyle.Fill;

            // The container is added to MainForm_Fill_Panel, whichever panel was cleared.
            this.MainForm_Fill_Panel.Controls.Add(m_defaultView);
        }

        public void DisplayView(string fileName, Panel displayPanel)
        {
            this.ClearPanel(displayPanel);
            try
            {
                // If the Viewer constructor throws, m_customView stays null because ClearPanel
                // already reset it, so nothing is left half-registered.
                m_customView = new Viewer(fileName, new CustomViewReportPrinter(), this);
                // The handler attached here is removed in ClearPanel when the view is replaced.
                m_customView.ContentChanged += customView_ContentChanged;
                m_customView.Dock = DockStyle.Fill;

                displayPanel.Controls.Add(m_customView);
            }
            catch (Exception ex)
            {
                ApplicationLog.WriteEntry(ex, "Error loading custom view.");
                MessageBox.Show(this, "Unable to load custom view. The file may be corrupt.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        public void DisplayCustomView(string fileName, CustomViewWindowState state, bool SetLocationAndSize, int Top, int Left, int Width, int Height)
        {
            // Invoke runs the call synchronously on the UI thread with the same arguments, and the
            // caller waits for it to finish.
            if (this.InvokeRequired)
            {
                this.Invoke(new DisplayCustomViewDelegate(DisplayCustomView), fileName, state, SetLocationAndSize, Top, Left, Width, Height);
            }
            else
            {
                // Normal, Maximized and Minimized open a separate window; MainWindow replaces the
                // main panel's content; any other state does nothing.
                switch (state)
                {
                    case CustomViewWindowState.Normal:
                    case CustomViewWindowState.Maximized:
                    case CustomViewWindowState.Minimized:
                        this.DisplayViewNewWindow(fileName, state, SetLocationAndSize, Top, Left, Width, Height);
                        break;
                    case CustomViewWindowState.MainWindow:
                        this.DisplayView(fileName, this.MainForm_Fill_Panel);
                        break;
                }
            }
        }

        public Form FindCustomViewWindow(String fileName)
        {
            if (this.InvokeRequired)
            {
                // On a worker thread the lookup is run on the UI thread, and its result is cast
                // back to Form.
                return this.Invoke(new FindCustomViewWindowDelegate(FindCustomViewWindow), fileName) as Form;
            }
            else
            {
                // Finding a match also brings that window to the front.
                return FindOpenCustomViewWindow(fileName);
            }
        }

        public void ReloadCustomViewWindow(string fileName)
        {
            var customWnd = FindOpenCustomViewWindow(fileName);
            if (customWnd != null)
            {
                // Resizing to 10×10 and back makes the window go through its resize handling
                // again, so the view is laid out at its original size.
                Size origSize = customWnd.Size;
                customWnd.Size = new Size(10, 10);
                customWnd.Size = origSize;
            }
        }

        #endregion 
        public void DisplayViewNewWindow(string fileName)
        {
            // The -1 bounds are never applied because SetLocationAndSize is false.
            DisplayViewNewWindow(fileName, CustomViewWindowState.Normal, false, -1, -1, -1, -1);
        }

        /// <remarks>A delegate for the callback</remarks>
        private delegate void DisplayViewNewWindowDelegate(string fileName, CustomViewWindowState state, bool SetLocationAndSize, int Top, int left, int Width, int Height);

        /// <summary>
        /// Called on current files when a file is changed(and being saved). Opens a new window with the updated file.
        /// </summary>
        /// <param name="fileName"></param>
        /// <param name="state"></param>
        public void DisplayViewNewWindow(string fileName, CustomViewWindowState state, bool SetLocationAndSize, int Top, int Left, int Width, int Height)
        {
            if (this.InvokeRequired)
            {
                this.Invoke(new DisplayViewNewWindowDelegate(DisplayViewNewWindow), fileName, state, SetLocationAndSize, Top, Left, Width, Height);
            }
            else
            {
                //If a window for the file is already open - do not open a new one
                var customViewWindow = FindOpenCustomViewWindow(fileName);
                // An already open window for the file is reused; it is only brought to front and
                // given the requested state and bounds, not reloaded.
                if (customViewWindow == null)
                {
                    customViewWindow = new CustomViewWindow(Settings.Default.DisplayNewViewFullScreen, this);
                    try
                    {
                        customViewWindow.LoadView(fileName, new CustomViewReportPrinter(), this);
                    }
                    catch (Exception ex)
                    {
                        // A window that failed to load is closed and disposed, and the method
                        // returns without showing it.
                        customViewWindow.Close();
                        customViewWindow.Dispose();
                        ApplicationLog.WriteEntry(ex, "Error loading custom view.");
                        MessageBox.Show(this, "Unable to load custom view. The file may be corrupt.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        return;
                    }
                }

                try
                {
                    // The window is shown before its state is set, so Maximized or Minimized is
                    // applied to a visible window.
                    customViewWindow.Show();
                    switch (state)
                    {
                        case CustomViewWindowState.Maximized:
                            customViewWindow.WindowState = FormWindowState.Maximized;
                            break;
                        case CustomViewWindowState.Minimized:
                            customViewWindow.WindowState = FormWindowState.Minimized;
                            break;
                        case CustomViewWindowState.Normal:
                            customViewWindow.WindowState = FormWindowState.Normal;
                            break;
                    }

                    // Explicit bounds apply only when requested; otherwise the window keeps the
                    // position and size it opened with.
                    if (SetLocationAndSize)
                    {
                        customViewWindow.StartPosition = FormStartPosition.Manual;

                        customViewWindow.Top = Top;
                        customViewWindow.Left = Left;
                        customViewWindow.Width = Width;
                        customViewWindow.Height = Height;
                    }
                }
                catch (Exception e)
                {
                    // A failure while showing or positioning closes the window and reports the
                    // file as possibly corrupt.
                    customViewWindow.Close();
                    ApplicationLog.WriteEntry(e, "Error loading custom view.");
                    MessageBox.Show(this, "Unable to load custom view. The file may be corrupt.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
        }

        private static CustomViewWindow FindOpenCustomViewWindow(string fileName)
        {
            foreach (Form frm in Application.OpenForms)
            {
                if (frm is CustomViewWindow)
                {
                    var cvWnd = frm as CustomViewWindow;
                    // Windows are matched by title against the file name without folder or
                    // extension, so views\Plant.cv and other\Plant.cv both match a window titled
                    // Plant. The first match is returned.
                    if (cvWnd.Text == Path.GetFileNameWithoutExtension(fileName))
                    {
                        // Bringing the match to front is a side effect of every lookup, including
                        // FindCustomViewWindow and ReloadCustomViewWindow.
                        cvWnd.BringToFront();
                        return cvWnd;
                    }
                }
            }
            return null;
        }

        #region ReportMethods
        public void PrintReport(string fileName, bool useDefaultPrinter)
        {
            // A new PrintDocument uses the system default printer unless settings from the dialog
            // are assigned.
            PrintDocument doc = new PrintDocument();

            if (!useDefaultPrinter)
            {
                // Fresh settings each time mean the dialog does not keep the previous choice;
                // cancelling it aborts the print.
                dlgPrint.PrinterSettings = new System.Drawing.Printing.PrinterSettings();
                if (dlgPrint.ShowDialog(this) == DialogResult.Cancel)
                {
                    return;
                }
                else
                {
                    doc.PrinterSettings = dlgPrint.PrinterSettings;
                }
            }
            ReportPrintingService.Print(fileName, doc);
        }

        public void PreviewReport(string fileName, bool newWindow)
        {
            // The report is created once and then shown either in a modeless owned dialog or in
            // the main panel.
            var report = ReportFactory.CreateReport(fileName);
            if (newWindow)
            {
                Dialogs.PrintPreviewDialog dlg = new Dialogs.PrintPreviewDialog(report);
                dlg.Show(this);
            }
            else
            {
                // Clearing the panel disposes any tracked default or custom view before the
                // preview control takes its place.
                this.ClearPanel(MainForm_Fill_Panel);
                ReportPrintPreviewControl prnCon = new ReportPrintPreviewControl();
                prnCon.Location = new Point(0, 0);
                prnCon.Dock = DockStyle.Fill;
                MainForm_Fill_Panel.Controls.Add(prnCon);
                prnCon.Print(report);
            }
        }


        #endregion ReportMethods

/// <summary>
/// Clears the displayed default view from the MainForm
/// </summary>
public void ClearDefaultView()
{
    // Clears the panel only when a default view is showing; a custom view or report preview in the
    // panel is left alone.
    if (m_defaultView != null)
    {
        this.ClearPanel(this.MainForm_Fill_Panel);
    }
}

public void ClearMainPanel()
{
    this.ClearPanel(MainForm_Fill_Panel);
}
#endregion MemberMethods

#region EventHandlers
internal void UpdateLicenseStatement()
{
    var licenseStatement = AutoPilotLicenseManager.Instance.GetLicenseStatement();
    // The title is reset to the product name each time, so repeated calls do not stack license
    // statements.
    this.Text = System.Windows.Forms.Application.ProductName;
    if (!string.IsNullOrEmpty(licenseStatement))
    {
        this.Text += " " + licenseStatement;
    }
}
#endregion EventHandlers

public void ToggleMenu()
{
    try
    {
        // A failure while toggling the toolbar is logged as a warning and not rethrown, so the UI
        // keeps running.
        this.m_toolbarHandlers.Toggle();
    }
    catch (System.Exception ex)
    {
        ValreVex.Core.ApplicationEvents.ApplicationLog.WriteEntry(
            System.Diagnostics.EventLogEntryType.Warning
            , ex
            , "Error setting main toolbar buttons.");
    }

}

#region CommandProcessing
public void DeleteNetwork(ValreVex.RemoteControls.ObjectModel.INetwork network)
{
    // Nothing changes unless the user confirms with Yes.
    if (System.Windows.Forms.MessageBox.Show(this, "Are you sure you want to delete this network?", "Delete Network", MessageBoxButtons.YesNo) == DialogResult.Yes)
    {
        // The network is removed and saving starts before the loop, which still enumerates the
        // sites of the removed network object.
        SiteManager.Networks.Remove(network.NetworkName);
        SiteManager.BeginSave();
        foreach (IRemoteControlSite site in network.Sites)
        {
            foreach (IUnit device in site.Units)
            {
                // Each device's entry is removed by network name and unit id, so every unit of
                // every site in the network loses its entry.
                FlexManager.Remove(network.NetworkName, device.UnitId);
            }
        }
    }
}
public void DeleteNetworkDevice(SnmpUnit device)
{
    if (System.Windows.Forms.MessageBox.Show(this,
        "Are you sure you want to delete this device?",
        "Delete Network Device",
        MessageBoxButtons.YesNo) == DialogResult.Yes)
    {
        // Removing the device removes its whole site from the single network held by
        // NetworkManager, which is then written to file.
        NetworkManager.Instance.MyNetwork.Sites.Remove(device.MySite);
        NetworkManager.Instance.MyNetwork.SaveToFile();
        // The entry for the device is removed using its ToString() text as the key.
        FlexManager.Remove(device.ToString());
    }
}
public void DeleteGscSite(GscSite site)
{
    if (System.Windows.Forms.MessageBox.Show(this, "Are you sure you want to delete this site?", "Delete Site", MessageBoxButtons.YesNo) == DialogResult.Yes)
    {
        // The site is removed from the collection before it is disposed, and saving starts only
        // after both steps.
        SiteManager.Networks.Remove(site);
        site.Dispose();

        SiteManager.BeginSave();
    }
}

public void RenameFile(string fileName)
{
    // fileName is replaced by NavigatorManager.GetCaseSensitiveFileName's result before its base
    // name is taken for the dialog.
    fileName = NavigatorManager.GetCaseSensitiveFileName(fileName);
    string FN = Path.GetFileNameWithoutExtension(fileName);
    RenameDialog D = new RenameDialog(FN);
    D.ShowDialog(this);
    // A rename happens only for OK, a non-empty name and a name that differs from the current one,
    // compared case-sensitively.
    if (D.DialogResult == DialogResult.OK && !string.IsNullOrEmpty(D.NewName) && D.NewName != FN)
    {
        try
        {
            // The new path keeps the old extension. Example: Reports\Daily.rpt renamed to Weekly
            // becomes Reports\Weekly.rpt.
            string newFileName = fileName.Replace(Path.GetFileName(fileName), D.NewName +
                System.IO.Path.GetExtension(fileName));
            File.Move(fileName, newFileName);
            // The navigator node is renamed only after File.Move succeeds; any failure is shown to
            // the user with the exception's message.
            FlexManager.RenameNode(fileName, newFileName);
        }
        catch (System.Exception ex)
        {
            System.Windows.Forms.MessageBox.Show(this, "Unable to rename this item." + "\r\n" + ex.Message, "Rename");
        }
    }
}

public void RenameNetwork(IRemoteControlSite site)
{
    if (site == null)
        throw new ArgumentNullException("site");

    // The site's owning network is looked up and the rename goes through the network overload.
    this.RenameNetwork(SiteManager.Networks.FindNetwork(site));
}

public void RenameNetwork(INetwork network)
{
    if (network == null)
        throw new ArgumentNullException("network");

    RenameNetworkDialog D = new RenameNetworkDialog(network.NetworkName);
    D.ShowDialog(this);
    if (D.DialogResult == DialogResult.OK && !string.IsNullOrEmpty(D.NewName) && D.NewName != network.NetworkName)
    {
        bool nameTaken = false;
        // The reader lock is held only while existing names are scanned; the comparison is exact
        // and case-sensitive.
        using (SiteManager.Networks.CreateReaderLock())
            foreach (var existingNetwork in SiteManager.Networks)
                if (existingNetwork.NetworkName == D.NewName)
                {
                    nameTaken = true;
                    break;
                }

        if (nameTaken)
        {
            System.Windows.Forms.MessageBox.Show(this, "Please enter a unique name for this network.", "Rename network");
            // The dialog is reopened recursively until the name is unique or the user
            // cancels. The reader lock is already released before the message shows.
            this.RenameNetwork(network);
            return;
        }

        this.Cursor = Cursors.WaitCursor;
        // The old name is kept because network.NetworkName already holds the new name after the
        // rename, which the file migration below depends on.
        string oldName = network.NetworkName;
        SiteManager.Networks.RenameNetwork(network.NetworkName, D.NewName);
        SiteManager.BeginSave();
        // File migration runs only if the user ticked the dialog's UpdateFiles option.
        if (D.UpdateFiles) NetworkMigrator.RenameNetwork(oldName, network.NetworkName);
        FlexManager.Save();
        // The cursor is reset only on normal completion; an exception in the steps above leaves
        // the wait cursor showing.
        this.Cursor = Cursors.Default;
    }
}
#endregion CommandProcessing




}
}
