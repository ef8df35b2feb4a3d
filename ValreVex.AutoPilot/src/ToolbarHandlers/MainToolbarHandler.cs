using System;
using System.IO;
using System.Windows.Forms;
using Infragistics.Win.UltraWinDock;
using Infragistics.Win.UltraWinToolbars;
using Infragistics.Win.UltraWinTree;
using ValreVex.AutoPilot.CustomViews.UI.Design;
using ValreVex.AutoPilot.Dialogs;
using ValreVex.AutoPilot.Framework;
using ValreVex.AutoPilot.Framework.Navigator;
using ValreVex.AutoPilot.Jet.Design;
using ValreVex.AutoPilot.Logging;
using ValreVex.AutoPilot.Navigator;
using ValreVex.AutoPilot.Reports;
using ValreVex.AutoPilot.Wizards;
using ValreVex.Core.ApplicationEvents;
using ValreVex.Core.UI.Design;
using ValreVex.Core.UI.Toolbars;
using ValreVex.RemoteControls.Arc16;
using ValreVex.RemoteControls.ArcPlus;
using ValreVex.RemoteControls.ArcSolo;
using ValreVex.RemoteControls.Gsc;
using ValreVex.RemoteControls.ObjectModel;
using ValreVex.RemoteControls.Snmp;

namespace ValreVex.AutoPilot.ToolbarHandlers
{
    /// <summary>
    /// The main menu, toolbar and navigator context menus: each tool key goes to the code that
    /// does its work (the main form, the selected navigator node, the navigator managers and the
    /// dialogs and wizards).
    /// </summary>
    internal sealed class MainToolbarHandler : ToolBarHandlerBase<MainForm>
    {
        private static readonly string[] s_paneTools =
        {
            "ViewResources", "Resources",
            "ViewNavigator", "Navigator",
            "ViewAllAlarms", "Alarms",
            "ViewEvents", "Events",
            "ViewMacros", "Macros",
            "ViewJet", "Jet",
            "ViewVirtualChannels", "VirtualChannels",
        };

        public MainToolbarHandler(MainForm myForm, UltraToolbarsManager myToolbar)
            : base(myForm, myToolbar)
        {
        }

        #region Selection

        /// <summary>
        /// The selected node of the navigator tree in use: the custom navigator when it has the
        /// focus or the resources tree has no selection (the custom navigator clears it on taking
        /// the focus), else the resources tree.
        /// </summary>
        private NavigatorNodeBase SelectedNode
        {
            get
            {
                UltraTree flex = SiteManager.FlexTree;
                NavigatorNodeBase node = MyForm.Navigator == null ? null : MyForm.Navigator.SelectedNode;
                if (flex != null && (flex.ContainsFocus || node == null) && flex.SelectedNodes.Count > 0)
                {
                    return flex.SelectedNodes[0] as NavigatorNodeBase;
                }
                return node;
            }
        }

        private T Selected<T>() where T : class
        {
            return SelectedNode as T;
        }

        /// <summary>
        /// The data a node stands for (its unit, site, network or file).
        /// </summary>
        private object SelectedData
        {
            get
            {
                NavigatorNodeBase node = SelectedNode;
                if (node == null)
                {
                    return null;
                }
                // Node types redeclare NodeData with their own type (new): GetProperty(name) finds
                // two and throws; each reads the same value.
                var property = Array.Find(node.GetType().GetProperties(), p => p.Name == "NodeData");
                return property == null ? null : property.GetValue(node, null);
            }
        }

        private INetwork SelectedNetwork
        {
            get
            {
                object data = SelectedData;
                if (data is INetwork) return (INetwork)data;
                if (data is IUnit) return SiteManager.Networks.FindNetwork(((IUnit)data).MySite);
                if (data is IRemoteControlSite) return SiteManager.Networks.FindNetwork((IRemoteControlSite)data);
                return null;
            }
        }

        private string SelectedFile
        {
            get { return SelectedData as string; }
        }

        private bool Locked()
        {
            if (MyForm.ConfigurationLocked)
            {
                MessageBox.Show(MyForm, "The configuration is locked.", MyForm.Text, MessageBoxButtons.OK, MessageBoxIcon.Information);
                return true;
            }
            return false;
        }

        #endregion

        #region Toggle

        public override void Toggle()
        {
            NavigatorNodeBase node = SelectedNode;
            var connectable = node as IConnectableNode;
            SetEnabled("Connect", connectable != null && connectable.CanConnect());
            SetEnabled("ConnectAs", connectable != null && connectable.CanConnect());
            SetEnabled("ConnectBackup", connectable != null && connectable.CanConnectBackup());
            SetEnabled("Disconnect", connectable != null && connectable.CanDisconnect());
            SetEnabled("TrafficMonitor", connectable != null);
            var details = node as INodeSupportsConnectionDetails;
            SetEnabled("ConnectionDetails", details != null && details.CanShowConnectionDetails);
            SetEnabled("PollChannels", node is IPollingNode);
            SetEnabled("ViewNetworkAlarms", node is INodeSupportsAlarms);
            SetEnabled("ViewSiteAlarms", node is INodeSupportsAlarms);
            var logging = node as INodeSupportsLogging;
            SetEnabled("ConfigureLogging", logging != null && logging.CanConfigureLogging);
            SetEnabled("LogNow", SelectedData is ILoggableUnit);
            SetEnabled("TakeCapture", SelectedData is ICaptureable);
            bool displayable = node is IDisplayableNode;
            SetEnabled("OpenDefaultView", displayable);
            SetEnabled("OpenDefaultViewNewWindow", displayable);
            SetEnabled("OpenCustomView", displayable);
            SetEnabled("OpenCustomViewNewWindow", displayable);
            bool printable = node is IPrintableNode;
            SetEnabled("Print", printable);
            SetEnabled("PrintTo", printable);
            SetEnabled("PrintPreview", printable);
            SetEnabled("PrintPreviewNewWindow", printable);
            bool locked = MyForm.ConfigurationLocked;
            SetEnabled("Rename", node is IRenamableNode && !locked);
            SetEnabled("Delete", node is IDeletableNode && !locked);
            SetEnabled("DeleteFolder", node is IDeletableNode && !locked);
            SetVisible("ContextEditNetwork", node is ArcPlusNetworkNode);
            SetVisible("EditARCSoloNetwork", node is ArcSoloNetworkNode && !(node is ArcherNetworkNode));
            SetVisible("ContextEditArc16", node is Arc16NetworkNode);
            SetVisible("ContextEditGscSite", node is GscSiteNode);
            SetChecked("EnableLogging", Logger.Instance.LoggingEnabled);
            SetChecked("LockAutoPilotConfiguration", locked);
            // As the Virtual Channels pane's New: a Jet, Demo or site licence.
            SetEnabled("NewVirtualChannel", AutoPilotLicenseManager.Instance.ValidLicenseExists(AutoPilotLicenseType.Jet) || AutoPilotLicenseManager.Instance.ValidLicenseExists(AutoPilotLicenseType.Demo) || AutoPilotLicenseManager.Instance.ValidLicenseExists(AutoPilotLicenseType.SiteLicense));
        }

        private void SetEnabled(string key, bool enabled)
        {
            if (MyToolBar.Tools.Exists(key))
            {
                MyToolBar.Tools[key].SharedProps.Enabled = enabled;
            }
        }

        private void SetVisible(string key, bool visible)
        {
            if (MyToolBar.Tools.Exists(key))
            {
                MyToolBar.Tools[key].SharedProps.Visible = visible;
            }
        }

        private void SetChecked(string key, bool value)
        {
            if (MyToolBar.Tools.Exists(key))
            {
                var tool = MyToolBar.Tools[key] as StateButtonTool;
                if (tool != null && tool.Checked != value)
                {
                    IgnoreClicks = true;
                    try
                    {
                        tool.Checked = value;
                    }
                    finally
                    {
                        IgnoreClicks = false;
                    }
                }
            }
        }

        #endregion

        #region File

        [ToolBarHandler("NewNetwork")]
        [ToolBarHandler("ContextNewArcPlusNetwork")]
        public void NewNetwork(object sender, ToolClickEventArgs e)
        {
            if (Locked()) return;
            using (var wizard = new ArcPlusNetworkWizard())
            {
                wizard.ShowDialog(MyForm);
            }
        }

        [ToolBarHandler("NewArc16Network")]
        [ToolBarHandler("ContextNewArc16Network")]
        public void NewArc16Network(object sender, ToolClickEventArgs e)
        {
            if (Locked()) return;
            using (var wizard = new Arc16NetworkWizard())
            {
                wizard.ShowDialog(MyForm);
            }
        }

        [ToolBarHandler("NewGscSite")]
        [ToolBarHandler("ContextNewGscSite")]
        public void NewGscSite(object sender, ToolClickEventArgs e)
        {
            if (Locked()) return;
            using (var wizard = new GscWizard())
            {
                wizard.ShowDialog(MyForm);
            }
        }

        [ToolBarHandler("NewARCSoloNetwork")]
        [ToolBarHandler("NewARCSoloNetworkMenu")]
        public void NewArcSoloNetwork(object sender, ToolClickEventArgs e)
        {
            if (Locked()) return;
            using (var wizard = new ArcSoloNetworkWizard<ArcSoloNetwork, ArcSoloSite, ArcSoloUnit>("ARC Solo", Properties.Resources.ArcSoloWizard))
            {
                wizard.ShowDialog(MyForm);
            }
        }

        [ToolBarHandler("AddNewArcherNetwork")]
        [ToolBarHandler("AddNewArcherNetworkMenu")]
        public void NewArcherNetwork(object sender, ToolClickEventArgs e)
        {
            if (Locked()) return;
            using (var wizard = new ArcSoloNetworkWizard<ArcherNetwork, ArcherSite, ArcherUnit>("Archer", Properties.Resources.ArcherWizard))
            {
                wizard.ShowDialog(MyForm);
            }
        }

        [ToolBarHandler("NewNetworkDevice")]
        [ToolBarHandler("ContextNewNetworkDevice")]
        public void NewNetworkDevice(object sender, ToolClickEventArgs e)
        {
            if (Locked()) return;
            using (var wizard = new NetworkDeviceWizard())
            {
                wizard.ShowDialog(MyForm);
            }
        }

        [ToolBarHandler("NewReport")]
        [ToolBarHandler("ContextNewReport")]
        public void NewReport(object sender, ToolClickEventArgs e)
        {
            if (Locked()) return;
            MyForm.ShowReportWizard(null);
        }

        [ToolBarHandler("NewBlankCustomView")]
        public void NewBlankCustomView(object sender, ToolClickEventArgs e)
        {
            if (Locked()) return;
            var form = new EditorForm(new CustomViewReportPrinter(), MyForm, CategorizedToolboxItemAttribute.AllowedProduct.All);
            form.Show();
        }

        [ToolBarHandler("NewCustomView")]
        [ToolBarHandler("ContextNewView")]
        public void NewCustomView(object sender, ToolClickEventArgs e)
        {
            if (Locked()) return;
            var form = new EditorForm(new CustomViewReportPrinter(), MyForm, CategorizedToolboxItemAttribute.AllowedProduct.All);
            form.Show();
            form.NewFromTemplate();
        }

        [ToolBarHandler("NewVirtualChannel")]
        public void NewVirtualChannel(object sender, ToolClickEventArgs e)
        {
            if (Locked()) return;
            new VirtualChannelEditor().Show();
        }

        [ToolBarHandler("OpenDefaultView")]
        public void OpenDefaultView(object sender, ToolClickEventArgs e)
        {
            var node = Selected<IDisplayableNode>();
            if (node != null) node.DisplayNode(MyForm, true);
        }

        [ToolBarHandler("OpenDefaultViewNewWindow")]
        public void OpenDefaultViewNewWindow(object sender, ToolClickEventArgs e)
        {
            var node = Selected<IDisplayableNode>();
            if (node != null) node.DisplayInNewWindow(MyForm, true);
        }

        [ToolBarHandler("OpenCustomView")]
        [ToolBarHandler("ContextShowView")]
        public void OpenCustomView(object sender, ToolClickEventArgs e)
        {
            var node = Selected<IDisplayableNode>();
            if (node != null) node.DisplayNode(MyForm);
        }

        [ToolBarHandler("OpenCustomViewNewWindow")]
        [ToolBarHandler("ContextShowInNewWindow")]
        public void OpenCustomViewNewWindow(object sender, ToolClickEventArgs e)
        {
            var node = Selected<IDisplayableNode>();
            if (node != null) node.DisplayInNewWindow(MyForm);
        }

        [ToolBarHandler("Print")]
        public void Print(object sender, ToolClickEventArgs e)
        {
            var node = Selected<IPrintableNode>();
            if (node != null) node.Print(MyForm);
        }

        [ToolBarHandler("PrintTo")]
        public void PrintTo(object sender, ToolClickEventArgs e)
        {
            var node = Selected<IPrintableNode>();
            if (node != null) node.PrintTo(MyForm);
        }

        [ToolBarHandler("PrintPreview")]
        public void PrintPreview(object sender, ToolClickEventArgs e)
        {
            var node = Selected<IPrintableNode>();
            if (node != null) node.PrintPreview(MyForm);
        }

        [ToolBarHandler("PrintPreviewNewWindow")]
        public void PrintPreviewNewWindow(object sender, ToolClickEventArgs e)
        {
            var node = Selected<IPrintableNode>();
            if (node != null) node.PrintPreviewInNewWindow(MyForm);
        }

        [ToolBarHandler("FileExit")]
        public void FileExit(object sender, ToolClickEventArgs e)
        {
            MyForm.Close();
        }

        /// <summary>
        /// Locks the configuration, or unlocks it (with the password of Options > Security when
        /// one is set).
        /// </summary>
        [ToolBarHandler("LockAutoPilotConfiguration")]
        public void LockConfiguration(object sender, ToolClickEventArgs e)
        {
            if (!MyForm.ConfigurationLocked)
            {
                MyForm.ConfigurationLocked = true;
                return;
            }
            if (ConfigSecurity.PasswordEnabled)
            {
                string password = PromptPassword();
                if (password == null)
                {
                    return;
                }
                if (!ConfigSecurity.CheckPassword(password))
                {
                    MessageBox.Show(MyForm, "The password is not correct.", "Unlock Configuration", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }
            }
            MyForm.ConfigurationLocked = false;
        }

        private string PromptPassword()
        {
            using (var form = new Form())
            {
                form.Text = "Unlock Configuration";
                form.FormBorderStyle = FormBorderStyle.FixedDialog;
                form.StartPosition = FormStartPosition.CenterParent;
                form.MinimizeBox = form.MaximizeBox = false;
                form.ShowInTaskbar = false;
                form.ClientSize = new System.Drawing.Size(260, 80);
                var text = new TextBox { UseSystemPasswordChar = true };
                text.SetBounds(10, 10, 240, 20);
                var ok = new Button { Text = "OK", DialogResult = DialogResult.OK };
                ok.SetBounds(94, 46, 75, 23);
                var cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel };
                cancel.SetBounds(175, 46, 75, 23);
                form.Controls.AddRange(new Control[] { text, ok, cancel });
                form.AcceptButton = ok;
                form.CancelButton = cancel;
                return form.ShowDialog(MyForm) == DialogResult.OK ? text.Text : null;
            }
        }

        #endregion

        #region Edit

        [ToolBarHandler("EditNetwork")]
        [ToolBarHandler("ContextEditNetwork")]
        public void EditNetwork(object sender, ToolClickEventArgs e)
        {
            if (Locked()) return;
            INetwork network = SelectedNetwork as ArcPlusNetwork;
            if (network != null) MyForm.ShowEditNetworkWizard(network);
        }

        [ToolBarHandler("EditArc16Network")]
        [ToolBarHandler("ContextEditArc16")]
        public void EditArc16Network(object sender, ToolClickEventArgs e)
        {
            if (Locked()) return;
            var network = SelectedNetwork as Arc16Network;
            if (network == null) return;
            using (var wizard = new Arc16NetworkWizard(network))
            {
                wizard.ShowDialog(MyForm);
            }
        }

        [ToolBarHandler("EditGscSite")]
        [ToolBarHandler("ContextEditGscSite")]
        public void EditGscSite(object sender, ToolClickEventArgs e)
        {
            if (Locked()) return;
            object data = SelectedData;
            GscSite site = data as GscSite ?? (data is IUnit ? ((IUnit)data).MySite as GscSite : null);
            if (site == null) return;
            using (var wizard = new GscWizard(site))
            {
                wizard.ShowDialog(MyForm);
            }
        }

        [ToolBarHandler("EditARCSoloNetwork")]
        [ToolBarHandler("EditMenuARCSoloNetwork")]
        public void EditArcSoloNetwork(object sender, ToolClickEventArgs e)
        {
            if (Locked()) return;
            INetwork network = SelectedNetwork;
            if (network == null) return;
            using (var wizard = new ArcSoloNetworkWizard<ArcSoloNetwork, ArcSoloSite, ArcSoloUnit>(network.NetworkName, "ARC Solo", Properties.Resources.ArcSoloWizard))
            {
                wizard.ShowDialog(MyForm);
            }
        }

        [ToolBarHandler("EditArcherNetwork")]
        [ToolBarHandler("EditArcherNetworkContext")]
        public void EditArcherNetwork(object sender, ToolClickEventArgs e)
        {
            if (Locked()) return;
            INetwork network = SelectedNetwork;
            if (network == null) return;
            using (var wizard = new ArcSoloNetworkWizard<ArcherNetwork, ArcherSite, ArcherUnit>(network.NetworkName, "Archer", Properties.Resources.ArcherWizard))
            {
                wizard.ShowDialog(MyForm);
            }
        }

        [ToolBarHandler("EditNetworkDevice")]
        [ToolBarHandler("PopupEditNetworkDevice")]
        public void EditNetworkDevice(object sender, ToolClickEventArgs e)
        {
            if (Locked()) return;
            var unit = SelectedData as SnmpUnit;
            if (unit == null) return;
            using (var wizard = new NetworkDeviceWizard(unit))
            {
                wizard.ShowDialog(MyForm);
            }
        }

        [ToolBarHandler("EditReport")]
        [ToolBarHandler("ContextEditReport")]
        [ToolBarHandler("ScheduleReport")]
        public void EditReport(object sender, ToolClickEventArgs e)
        {
            if (Locked()) return;
            string file = SelectedFile;
            if (file != null) MyForm.ShowReportWizard(file);
        }

        [ToolBarHandler("EditCustomView")]
        [ToolBarHandler("ContextEditCustomView")]
        public void EditCustomView(object sender, ToolClickEventArgs e)
        {
            if (Locked()) return;
            string file = SelectedFile;
            if (file == null) return;
            var form = new EditorForm(new CustomViewReportPrinter(), MyForm, CategorizedToolboxItemAttribute.AllowedProduct.All);
            form.OpenFile(file);
            form.Show();
        }

        /// <summary>
        /// Links a custom view to the selected unit, site or folder: it is shown instead of the
        /// default view.
        /// </summary>
        [ToolBarHandler("EditLinkCustomView")]
        public void LinkCustomView(object sender, ToolClickEventArgs e)
        {
            if (Locked()) return;
            var node = Selected<IDisplayableNode>();
            if (node == null) return;
            using (var dialog = new OpenFileDialog())
            {
                dialog.Filter = "Custom Views (*.cv)|*.cv";
                dialog.InitialDirectory = APPaths.UserFolders[AutoPilotUserFolder.CustomViews];
                if (dialog.ShowDialog(MyForm) == DialogResult.OK)
                {
                    node.SetCustomViewFile(dialog.FileName);
                    SiteManager.BeginSave();
                    MyForm.FlexManager.Save();
                }
            }
        }

        [ToolBarHandler("EditUnlinkCustomView")]
        public void UnlinkCustomView(object sender, ToolClickEventArgs e)
        {
            if (Locked()) return;
            var node = Selected<IDisplayableNode>();
            if (node == null) return;
            node.SetCustomViewFile(null);
            SiteManager.BeginSave();
            MyForm.FlexManager.Save();
        }

        [ToolBarHandler("Rename")]
        public void Rename(object sender, ToolClickEventArgs e)
        {
            if (Locked()) return;
            var node = Selected<IRenamableNode>();
            if (node != null) node.Rename(MyForm);
        }

        [ToolBarHandler("Delete")]
        [ToolBarHandler("DeleteFolder")]
        public void Delete(object sender, ToolClickEventArgs e)
        {
            if (Locked()) return;
            var node = Selected<IDeletableNode>();
            if (node != null) node.Delete(MyForm);
        }

        [ToolBarHandler("FlexNewFolder")]
        public void FlexNewFolder(object sender, ToolClickEventArgs e)
        {
            MyForm.FlexManager.AddFlexFolder(SelectedNode as FlexFolderNode);
        }

        [ToolBarHandler("SortByAlphabetical")]
        public void SortByAlphabetical(object sender, ToolClickEventArgs e)
        {
            MyForm.FlexManager.SortAlphabetical(SelectedNode);
        }

        [ToolBarHandler("SortByCategory")]
        public void SortByCategory(object sender, ToolClickEventArgs e)
        {
            MyForm.FlexManager.SortByCategory(SelectedNode);
        }

        #endregion

        #region View

        [ToolBarHandler("ViewResources")]
        [ToolBarHandler("ViewNavigator")]
        [ToolBarHandler("ViewAllAlarms")]
        [ToolBarHandler("ViewEvents")]
        [ToolBarHandler("ViewMacros")]
        [ToolBarHandler("ViewJet")]
        [ToolBarHandler("ViewVirtualChannels")]
        public void ViewPane(object sender, ToolClickEventArgs e)
        {
            string paneKey = null;
            for (int i = 0; i < s_paneTools.Length; i += 2)
            {
                if (s_paneTools[i] == e.Tool.Key) paneKey = s_paneTools[i + 1];
            }
            DockableControlPane pane = paneKey == null ? null : MyForm.udmDock.ControlPanes[paneKey];
            if (pane == null) return;
            var tool = e.Tool as StateButtonTool;
            if (tool == null || tool.Checked)
            {
                pane.Show();
            }
            else
            {
                pane.Close();
            }
            MyForm.MainForm_Fill_Panel.PerformLayout();
        }

        [ToolBarHandler("FullScreen")]
        public void FullScreen(object sender, ToolClickEventArgs e)
        {
            MyForm.ToggleFullScreen();
        }

        [ToolBarHandler("ResetWindows")]
        public void ResetWindows(object sender, ToolClickEventArgs e)
        {
            MyForm.ResetWindows();
        }

        [ToolBarHandler("Customize")]
        public void Customize(object sender, ToolClickEventArgs e)
        {
            MyToolBar.ShowCustomizeDialog();
        }

        [ToolBarHandler("ViewApplicationEventLog")]
        public void ViewApplicationEventLog(object sender, ToolClickEventArgs e)
        {
            MyForm.ShowApplicationEventList();
        }

        #endregion

        #region Sites

        [ToolBarHandler("Connect")]
        public void Connect(object sender, ToolClickEventArgs e)
        {
            var node = Selected<IConnectableNode>();
            if (node != null) node.Connect();
        }

        [ToolBarHandler("ConnectAs")]
        public void ConnectAs(object sender, ToolClickEventArgs e)
        {
            var node = Selected<IConnectableNode>();
            if (node != null) node.ConnectAs();
        }

        [ToolBarHandler("ConnectBackup")]
        public void ConnectBackup(object sender, ToolClickEventArgs e)
        {
            var node = Selected<IConnectableNode>();
            if (node != null) node.ConnectBackup();
        }

        [ToolBarHandler("Disconnect")]
        public void Disconnect(object sender, ToolClickEventArgs e)
        {
            var node = Selected<IConnectableNode>();
            if (node != null) node.Disconnect();
        }

        [ToolBarHandler("ConnectionDetails")]
        public void ConnectionDetails(object sender, ToolClickEventArgs e)
        {
            var node = Selected<INodeSupportsConnectionDetails>();
            if (node != null && node.CanShowConnectionDetails) node.ShowConnectionDetails();
        }

        [ToolBarHandler("TrafficMonitor")]
        public void TrafficMonitor(object sender, ToolClickEventArgs e)
        {
            var node = Selected<IConnectableNode>();
            if (node != null) node.ShowTrafficMonitor();
        }

        [ToolBarHandler("ViewNetworkAlarms")]
        [ToolBarHandler("ViewSiteAlarms")]
        public void ViewAlarms(object sender, ToolClickEventArgs e)
        {
            var node = Selected<INodeSupportsAlarms>();
            if (node != null) node.ShowAlarmList();
        }

        [ToolBarHandler("PollChannels")]
        public void PollChannels(object sender, ToolClickEventArgs e)
        {
            var node = Selected<IPollingNode>();
            if (node != null) node.ConfigurePolling();
        }

        [ToolBarHandler("SyncConfiguration")]
        public void SyncConfiguration(object sender, ToolClickEventArgs e)
        {
            object data = SelectedData;
            var site = data as ValreVex.RemoteControls.ArcPlus.ArcSite ?? (data is IUnit ? ((IUnit)data).MySite as ValreVex.RemoteControls.ArcPlus.ArcSite : null);
            if (site != null) site.ConfigurationSynchronizer.ResyncConfiguration();
        }

        /// <summary>
        /// Clear Saved Site Configuration: the ARC Plus site's units lose their cached
        /// configuration files, so the next connection reads the configuration from the units.
        /// </summary>
        [ToolBarHandler("ClearCache")]
        public void ClearCache(object sender, ToolClickEventArgs e)
        {
            object data = SelectedData;
            var site = data as ValreVex.RemoteControls.ArcPlus.ArcSite ?? (data is IUnit ? ((IUnit)data).MySite as ValreVex.RemoteControls.ArcPlus.ArcSite : null);
            if (site == null) return;
            using (site.Units.CreateReaderLock())
            {
                foreach (IUnit unit in site.Units)
                {
                    var arcUnit = unit as ValreVex.RemoteControls.ArcPlus.ArcUnit;
                    if (arcUnit != null && File.Exists(arcUnit.CachePath)) File.Delete(arcUnit.CachePath);
                }
            }
        }

        [ToolBarHandler("LogNow")]
        public void LogNow(object sender, ToolClickEventArgs e)
        {
            var unit = SelectedData as ILoggableUnit;
            if (unit != null) new QuickLog().TakeQuickLog(unit);
        }

        [ToolBarHandler("ConfigureLogging")]
        public void ConfigureLogging(object sender, ToolClickEventArgs e)
        {
            var node = Selected<INodeSupportsLogging>();
            if (node == null || !node.CanConfigureLogging) return;
            using (var dialog = new EditLoggingDialog(node.GetTarget()))
            {
                dialog.ShowDialog(MyForm);
            }
        }

        [ToolBarHandler("TakeCapture")]
        public void TakeCapture(object sender, ToolClickEventArgs e)
        {
            var unit = SelectedData as ICaptureable;
            if (unit != null) unit.TakeCapture();
        }

        #endregion

        #region Tools

        [ToolBarHandler("Options")]
        public void Options(object sender, ToolClickEventArgs e)
        {
            if (Locked()) return;
            using (var options = new Options())
            {
                options.ShowDialog(MyForm);
            }
        }

        [ToolBarHandler("AlarmRelationships")]
        public void AlarmRelationships(object sender, ToolClickEventArgs e)
        {
            if (Locked()) return;
            using (var editor = new AlarmRelationshipEditor())
            {
                editor.ShowDialog(MyForm);
            }
        }

        /// <summary>
        /// Automatic logging on or off (the setting MainForm starts the logger from).
        /// </summary>
        [ToolBarHandler("EnableLogging")]
        public void EnableLogging(object sender, ToolClickEventArgs e)
        {
            var tool = e.Tool as StateButtonTool;
            if (tool == null) return;
            Logger.Instance.LoggingEnabled = tool.Checked;
            Properties.Settings.Default.LoggingEnabled = tool.Checked;
        }

        [ToolBarHandler("Archive")]
        public void Archive(object sender, ToolClickEventArgs e)
        {
            using (var dialog = new ArchiveDialog())
            {
                dialog.ShowDialog(MyForm);
            }
        }

        /// <summary>
        /// Add Event Message on the selected unit, when its node allows it (an ARC Plus unit: the
        /// user's AlarmHandle permission).
        /// </summary>
        [ToolBarHandler("AddEvent")]
        public void AddEvent(object sender, ToolClickEventArgs e)
        {
            var node = Selected<UnitNodeBase>();
            if (node == null) return;
            if (!node.CanAddEvent)
            {
                NotAvailable("Adding an event message", node);
                return;
            }
            using (var dialog = new AddMessageDialog(((ISupportsEvents)node.NodeData).EventList))
            {
                dialog.ShowDialog(MyForm);
            }
        }

        /// <summary>
        /// Add Alarm Message on the selected unit, when its node allows it (only an ARC Plus unit,
        /// with the user's AlarmHandle permission).
        /// </summary>
        [ToolBarHandler("AddAlarm")]
        public void AddAlarm(object sender, ToolClickEventArgs e)
        {
            var node = Selected<UnitNodeBase>();
            if (node == null) return;
            var unit = node.NodeData as ValreVex.RemoteControls.ArcPlus.ArcPlusUnit;
            if (unit == null || !node.CanAddAlarm)
            {
                NotAvailable("Adding an alarm message", node);
                return;
            }
            using (var dialog = new AddMessageDialog(unit))
            {
                dialog.ShowDialog(MyForm);
            }
        }

        /// <summary>
        /// Alarm Muting on the selected unit, when its node allows it (only an ARC Plus unit, with
        /// the user's AlarmMute permission).
        /// </summary>
        [ToolBarHandler("AlarmMuting")]
        public void AlarmMuting(object sender, ToolClickEventArgs e)
        {
            var node = Selected<UnitNodeBase>();
            if (node == null) return;
            var unit = node.NodeData as ValreVex.RemoteControls.ArcPlus.ArcPlusUnit;
            if (unit == null || !node.CanMute)
            {
                NotAvailable("Alarm muting", node);
                return;
            }
            using (var dialog = new AlarmMutingDialog(unit))
            {
                dialog.ShowDialog(MyForm);
            }
        }

        private void NotAvailable(string what, UnitNodeBase node)
        {
            MessageBox.Show(MyForm, what + " is not available for " + node.NodeData + " (the unit does not support it, or the user logged in to it may not).", MyForm.Text, MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        [ToolBarHandler("Export")]
        public void Export(object sender, ToolClickEventArgs e)
        {
            using (var dialog = new ExportDialog())
            {
                dialog.ShowDialog(MyForm);
            }
        }

        /// <summary>
        /// PlusBus Status: the PLUS bus units of the selected site's ARC Plus.
        /// </summary>
        [ToolBarHandler("PlusBusStatus")]
        public void PlusBusStatus(object sender, ToolClickEventArgs e)
        {
            object data = SelectedData;
            var site = data as ValreVex.RemoteControls.ArcPlus.ArcSite ?? (data is IUnit ? ((IUnit)data).MySite as ValreVex.RemoteControls.ArcPlus.ArcSite : null);
            if (site == null || site.ArcPlus == null) return;
            using (var dialog = new PlusBusStatusDialog(site.ArcPlus))
            {
                dialog.ShowDialog(MyForm);
            }
        }

        [ToolBarHandler("GscUnitProperties")]
        public void GscUnitProperties(object sender, ToolClickEventArgs e)
        {
            var unit = SelectedData as GscUnit;
            if (unit == null) return;
            using (var dialog = new GscUnitPropertiesDialog(unit))
            {
                dialog.ShowDialog(MyForm);
            }
        }

        [ToolBarHandler("ToolsJet")]
        [ToolBarHandler("NewFlowchart")]
        public void NewFlowchart(object sender, ToolClickEventArgs e)
        {
            var designer = new JetDesignerForm(false) { DiagnosticsEnabled = Program.MyApplication.DiagnosticsEnabled };
            designer.Show();
            // Made here, not in the designer's OnLoad: Mono hands a failure there (the component
            // licence's refusal) to the unhandled-exception handler, not to this handler's log.
            if (e.Tool.Key == "NewFlowchart" && !designer.NewFlowchart()) designer.Close();
        }

        #endregion

        [ToolBarHandler("JetDiagnostics")]
        public void JetDiagnostics(object sender, ToolClickEventArgs e)
        {
            new JetPerformanceDialog().Show(MyForm);
        }

        [ToolBarHandler("GDI+ Exception")]
        public void GdiException(object sender, ToolClickEventArgs e)
        {
            MyForm.TestUnhandledException();
        }

        #region Help

        [ToolBarHandler("HelpContents")]
        public void HelpContents(object sender, ToolClickEventArgs e)
        {
            Help.ShowHelp(MyForm, APPaths.SystemFiles[AutoPilotSystemFile.HelpFile]);
        }

        [ToolBarHandler("HelpSearch")]
        public void HelpSearch(object sender, ToolClickEventArgs e)
        {
            Help.ShowHelp(MyForm, APPaths.SystemFiles[AutoPilotSystemFile.HelpFile], HelpNavigator.Find, "");
        }

        [ToolBarHandler("HelpAbout")]
        public void HelpAbout(object sender, ToolClickEventArgs e)
        {
            using (var dialog = new AboutDialog())
            {
                dialog.ShowDialog(MyForm);
            }
        }

        [ToolBarHandler("HelpLicensing")]
        public void HelpLicensing(object sender, ToolClickEventArgs e)
        {
            using (var dialog = new LicensingDialog())
            {
                dialog.ShowDialog(MyForm);
            }
        }

        #endregion
    }
}
