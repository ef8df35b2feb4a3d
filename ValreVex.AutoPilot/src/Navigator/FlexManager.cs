/*
 * Keeps a user-arranged tree of copies of navigator items (the flex tree) in step with the
 * navigator tree, the custom view and report folders, and the live units and sites. Initialize
 * must run first: it builds the static constructor table and the two file paths that Load,
 * Deserialize and Save rely on. Load rebuilds the tree from the primary XML file, or from the
 * backup if that fails, and each edit (drop, delete, sort, rename, remove) ends with Save. Save
 * queues Serialize on the thread pool, which writes both files under a static lock shared with
 * Deserialize. Events from file watchers and units arrive on other threads, so their handlers
 * re-post themselves to the tree's thread before touching nodes.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Reflection;
using System.Xml;
using System.IO;
using System.Threading;
using System.Diagnostics;
using System.Drawing;
using ValreVex.AutoPilot.Framework;
using ValreVex.AutoPilot.Framework.Navigator;
using ValreVex.AutoPilot.CustomViews;
using ValreVex.AutoPilot.CustomViews.UI.Design;
using ValreVex.AutoPilot.DefaultViews;
using ValreVex.Core;
using ValreVex.Core.ApplicationEvents;
using ValreVex.AutoPilot.Reports;
using ValreVex.RemoteControls.ObjectModel;
using ValreVex.RemoteControls.Gsc;
using ValreVex.RemoteControls.Snmp;
using ValreVex.RemoteControls.ArcPlus;
using ValreVex.RemoteControls.ArcSolo;
using ValreVex.RemoteControls.Arc16;
using Infragistics.Win.UltraWinTree;

namespace ValreVex.AutoPilot.Navigator
{
    internal sealed class FlexManager
    {
        private MainForm m_MyForm;
        private UltraTree m_NavigatorTree;
        private FileSystemWatcher m_customViewFileWatcher;
        private FileSystemWatcher m_reportFileWatcher;
        /// <summary>
        /// Tracks the node under the pointer and the drop line position during a drag; DragOver
        /// sets them, and DragDrop reads DropHightLightNode and DropLinePosition back when the drop
        /// happens.
        /// </summary>
        private UltraTree_DropHightLight_DrawFilter_Class UltraTree_DropHightLight_DrawFilter = new UltraTree_DropHightLight_DrawFilter_Class();
        /// <summary>
        /// Hint label placed over the flex tree; SiteManager_FlexTree_Invalidated shows it only
        /// while the tree has no top-level nodes.
        /// </summary>
        private Label lblText = new Label();
        /// <summary>
        /// Static, so Serialize and Deserialize in any instance and on any thread run one at a
        /// time; a queued save cannot write the files while a load is reading them.
        /// </summary>
        private static object s_serializationLock = new object();
        /// <summary>
        /// Table from a Type attribute string to an IFlexNode constructor taking an XmlNode; it
        /// stays null until Initialize runs, and Deserialize throws InvalidOperationException in
        /// that case.
        /// </summary>
        private static ConstructorDictionary<IFlexNode, string> s_networkConstructors;

        /// <summary>
        /// Each failed attempt in Save(object) waits 100 ms, so ten failures take about one second
        /// before the user sees the error.
        /// </summary>
        const int MaxSaveRetries = 10;

        /// <summary>
        /// True when the current drag began in the flex tree and false when it began in the
        /// navigator tree; DragOver and DragDrop use it to choose between moving existing nodes and
        /// adding copies.
        /// </summary>
        bool dragStartedFromFlex;
        /// <summary>
        /// The bit that Windows Forms sets in DragEventArgs.KeyState while the Ctrl key is held.
        /// </summary>
        const int DragDropKeyCtrl = 8;

        /// <summary>
        /// Element name and attribute read by Deserialize and LoadNodes; an element with a missing
        /// or empty Type attribute is created as "Folder".
        /// </summary>
        public const string NodeXml = "Node";
        public const string TypeAttr = "Type";

        public FlexManager(MainForm mainForm, UltraTree flexTree, UltraTree navigatorTree)
        {
            // Initialize
            m_MyForm = mainForm;
            // SiteManager.FlexTree is static, so every other member reads the tree through it;
            // constructing a second manager would point it at another tree.
            SiteManager.FlexTree = flexTree;
            m_NavigatorTree = navigatorTree;

            lblText.Text = "Drag sites, network devices, custom views and reports to create a custom Navigator.";
            // Parenting the label to the tree draws it inside the tree's client area at its
            // top-left corner.
            lblText.Parent = SiteManager.FlexTree;
            lblText.Location = new System.Drawing.Point(0, 0);
            lblText.ForeColor = System.Drawing.SystemColors.ControlDark;
            lblText.BackColor = System.Drawing.Color.Transparent;
            lblText.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            lblText.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Italic, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            lblText.Size = new System.Drawing.Size(101, 101);
            // Handlers
            SiteManager.FlexTree.AfterSelect += new Infragistics.Win.UltraWinTree.AfterNodeSelectEventHandler(SiteManager_FlexTree_AfterSelect);
            SiteManager.FlexTree.SelectionDragStart += new EventHandler(SiteManager_FlexTree_SelectionDragStart);
            SiteManager.FlexTree.DragDrop += new DragEventHandler(SiteManager_FlexTree_DragDrop);
            SiteManager.FlexTree.DragEnter += new DragEventHandler(SiteManager_FlexTree_DragEnter);
            SiteManager.FlexTree.DragOver += new DragEventHandler(SiteManager_FlexTree_DragOver);
            SiteManager.FlexTree.MouseUp += new MouseEventHandler(SiteManager_FlexTree_MouseUp);
            SiteManager.FlexTree.Invalidated += new InvalidateEventHandler(SiteManager_FlexTree_Invalidated);
            SiteManager.FlexTree.AfterExpand += new Infragistics.Win.UltraWinTree.AfterNodeChangedEventHandler(SiteManager_FlexTree_AfterExpand);
            SiteManager.FlexTree.AfterCollapse += new Infragistics.Win.UltraWinTree.AfterNodeChangedEventHandler(SiteManager_FlexTree_AfterCollapse);
            SiteManager.FlexTree.DoubleClick += new EventHandler(FlexTree_DoubleClick);

            // Both SelectionDragStart and MouseDown on the navigator tree can start a drag that
            // ends in the flex tree's DragDrop handler.
            m_NavigatorTree.SelectionDragStart += new EventHandler(m_NavigatorTree_SelectionDragStart);
            m_NavigatorTree.MouseDown += new MouseEventHandler(m_NavigatorTree_MouseDown);

            SiteManager.FlexTree.GotFocus += new EventHandler(SiteManager_FlexTree_GotFocus);
            // The draw filter asks for repaints through Invalidate and asks which drop positions
            // each node allows through QueryStateAllowedForNode.
            UltraTree_DropHightLight_DrawFilter.Invalidate += new EventHandler(UltraTree_DropHightLight_DrawFilter_Invalidate);
            UltraTree_DropHightLight_DrawFilter.QueryStateAllowedForNode += new UltraTree_DropHightLight_DrawFilter_Class.QueryStateAllowedForNodeEventHandler(UltraTree_DropHightLight_DrawFilter_QueryStateAllowedForNode);
            SiteManager.FlexTree.DrawFilter = UltraTree_DropHightLight_DrawFilter;

            // Single selection matches the rest of the class, which only ever reads the first
            // selected or first dragged node.
            SiteManager.FlexTree.Override.SelectionType = SelectType.Single;

            // Folder paths for custom views and reports; the watchers report only files in these
            // folders that match the masks.
            var rosterFile                = APPaths.UserFolders[AutoPilotUserFolder.CustomViews];
            var reportFile                = APPaths.UserFolders[AutoPilotUserFolder.Reports];
            var customViewFileMask        = "*.cv";
            var reportFileMask            = "*.report";

            // FileSystemWatcher raises its events on thread pool threads, which is why each file
            // handler first re-posts itself to the tree's thread.
            m_customViewFileWatcher = new FileSystemWatcher(rosterFile, customViewFileMask);
            m_customViewFileWatcher.EnableRaisingEvents = true;
            m_customViewFileWatcher.Renamed += new RenamedEventHandler(file_Renamed);
            m_customViewFileWatcher.Deleted += new FileSystemEventHandler(file_Deleted);
            m_customViewFileWatcher.Changed += new FileSystemEventHandler(file_Changed);

            // Both watchers share the same three handlers, since nodes for custom views and
            // reports are found the same way, by full path.
            m_reportFileWatcher = new FileSystemWatcher(reportFile, reportFileMask);
            m_reportFileWatcher.EnableRaisingEvents = true;
            m_reportFileWatcher.Renamed += new RenamedEventHandler(file_Renamed);
            m_reportFileWatcher.Deleted += new FileSystemEventHandler(file_Deleted);
            m_reportFileWatcher.Changed += new FileSystemEventHandler(file_Changed);
        }

        private void file_Renamed(object sender, RenamedEventArgs e)
        {
            // BeginInvoke queues this same handler with the same arguments on the tree's thread
            // and returns; on that second call InvokeRequired is false and the node work runs.
            if (SiteManager.FlexTree.InvokeRequired)
            {
                SiteManager.FlexTree.BeginInvoke(new RenamedEventHandler(file_Renamed), sender, e);
                return;
            }

            if (SiteManager.FlexTree != null)
            {
                // Looks up the node by its old full path, ignoring case; the node keeps its place
                // and takes the new path, and its text takes the new file name without extension,
                // cased as on disk.
                DataNodeBase<string> node = FindNode<DataNodeBase<string>>(SiteManager.FlexTree.Nodes, e.OldFullPath);
                if (node != null)
                {
                    node.NodeData = e.FullPath;
                    node.Text = System.IO.Path.GetFileNameWithoutExtension(GetCaseSensitiveFileName(e.FullPath));
                }
            }
        }

        /// <summary>
        /// Returns the path with the file name part cased as it is on disk, using the name as a
        /// search pattern; for "C:\Views\plant.cv" with "Plant.cv" on disk it yields
        /// "C:\Views\Plant.cv". Any failure, including no match (index 0 of an empty array),
        /// returns the input unchanged.
        /// </summary>
        public static String GetCaseSensitiveFileName(string path)
        {
            try
            {
                return System.IO.Directory.GetFiles(System.IO.Path.GetDirectoryName(path), System.IO.Path.GetFileName(path))[0];
            }
            catch { }
            return path;
        }

        private void file_Deleted(object sender, FileSystemEventArgs e)
        {
            if (SiteManager.FlexTree.InvokeRequired)
            {
                SiteManager.FlexTree.BeginInvoke(new FileSystemEventHandler(file_Deleted), sender, e);
                return;
            }

            if (SiteManager.FlexTree != null)
            {
                // FindNode stops at the first match, so only one node with this path is removed
                // per event.
                DataNodeBase<string> node = FindNode<DataNodeBase<string>>(SiteManager.FlexTree.Nodes, e.FullPath);
                if (node != null)
                    node.Remove();
            }
        }

        /// <summary>
        /// Depth-first, pre-order search: each node is tested before its children, and the first
        /// TNode whose NodeData equals data under a current-culture, case-insensitive comparison is
        /// returned. Returns null when nothing matches, since TNode is a class.
        /// </summary>
        private TNode FindNode<TNode>(TreeNodesCollection parentCollection, String data) where TNode: DataNodeBase<string>
        {
            TNode node = default(TNode);

            foreach (UltraTreeNode behindNode in parentCollection)
            {
                TNode castNode = behindNode as TNode;
                if (castNode != null && castNode.NodeData.Equals(data, StringComparison.CurrentCultureIgnoreCase))
                {
                    node = castNode;
                    break;
                }
                // Recurses only when there are children and stops at the first match found in a
                // subtree, so later siblings are not searched.
                if (behindNode.Nodes.Count > 0)
                {
                    node = FindNode<TNode>(behindNode.Nodes, data);
                    if (node != null)
                        break;
                }
            }

            return node;
        }

        private void file_Changed(object sender, FileSystemEventArgs e)
        {
            if (SiteManager.FlexTree.InvokeRequired)
            {
                SiteManager.FlexTree.BeginInvoke(new FileSystemEventHandler(file_Changed), sender, e);
                return;
            }

            if (SiteManager.FlexTree != null)
            {
                // Only a CustomViewNode that is currently selected is redrawn from the changed
                // file; unselected views pick up the change the next time they are displayed.
                CustomViewNode node = FindNode<CustomViewNode>(SiteManager.FlexTree.Nodes, e.FullPath);
                if (node != null && node.Selected)
                {
                    node.DisplayNode(m_MyForm);
                }
            }
            else
            {
                var flexNode = SelectedNode as IDisplayableNode;
                if (flexNode != null && flexNode.CustomViewFile.Equals(e.FullPath, StringComparison.InvariantCultureIgnoreCase))
                {
                    flexNode.DisplayNode(m_MyForm);
                }
            }
        }

        /// <summary>
        /// Double-click shows only nodes that are not shown on single click; nodes with
        /// DisplayOnSingleClick were already displayed by ShowInMainPane when they were selected.
        /// </summary>
        private void FlexTree_DoubleClick(object sender, EventArgs e)
        {
            try
            {
                if (SiteManager.FlexTree.SelectedNodes.Count > 0)
                {
                    IDisplayableNode node = SiteManager.FlexTree.SelectedNodes[0] as IDisplayableNode;
                    if (node != null && !node.DisplayOnSingleClick)
                    {
                        node.DisplayNode(m_MyForm);
                    }
                }
            }
            catch (Exception exc)
            {
                ApplicationLog.WriteEntry(exc);
            }
            finally
            {
                // Runs on every path, including after a logged exception, so the menu state
                // follows the selection.
                m_MyForm.ToggleMenu();
            }
        }

        private void SiteManager_FlexTree_AfterCollapse(object sender, Infragistics.Win.UltraWinTree.NodeEventArgs e)
        {
            SiteManager_FlexTree_HandleExpandOrCollapse(sender, e);
        }

        private void SiteManager_FlexTree_AfterExpand(object sender, Infragistics.Win.UltraWinTree.NodeEventArgs e)
        {
            SiteManager_FlexTree_HandleExpandOrCollapse(sender, e);
        }

        /// <summary>
        /// Expand and collapse share this handler; a node that is not a NavigatorNodeBase causes an
        /// InvalidCastException, which is logged rather than raised to the tree.
        /// </summary>
        private void SiteManager_FlexTree_HandleExpandOrCollapse(object sender, Infragistics.Win.UltraWinTree.NodeEventArgs e)
        {
            try
            {
                ((NavigatorNodeBase)e.TreeNode).HandleExpandChange();
            }
            catch (Exception ex)
            {
                ApplicationLog.WriteEntry(ex);
            }
        }

        /// <summary>
        /// Reduces the node types to their assemblies, one entry per type, so types from the same
        /// assembly add duplicate entries, and hands them to the private overload.
        /// </summary>
        public void Initialize(IEnumerable<Type> FlexNodeTypes)
        {
            if (FlexNodeTypes == null)
                throw new ArgumentNullException("FlexNodeTypes");

            List<Assembly> list = new List<Assembly>();
            foreach (Type t in FlexNodeTypes)
            {
                list.Add(t.Assembly);
            }

            Initialize(list);
        }

        private void Initialize(IEnumerable<Assembly> assemblies)
        {
            if (assemblies == null)
                throw new ArgumentNullException("assemblies");

            // Constructors are looked up in the given assemblies with a single XmlNode parameter,
            // which matches the one-element argument arrays that Deserialize and LoadNodes pass to
            // CreateInstance.
            s_networkConstructors = new ConstructorDictionary<IFlexNode, string>(new Type[] { typeof(XmlNode) }, assemblies);

            // The paths are static and set only here, so Load and Save must come after Initialize.
            Path = APPaths.UserFiles[AutoPilotUserFile.FlexDockConfiguration];
            BackupPath = APPaths.UserFiles[AutoPilotUserFile.FlexDockConfigurationBackup];
        }

        public static string Path
        {
            get;
            private set;
        }

        public static string BackupPath
        {
            get;
            private set;
        }

        /// <summary>
        /// Fallback chain: the primary file; then, after copying it aside as ".bad", the backup
        /// followed by Save so both files are rewritten from it; then, if the backup also fails, it
        /// is copied aside and Save writes whatever the tree holds. Nodes added before a failure
        /// stay in the tree while the next file loads.
        /// </summary>
        public void Load()
        {
            try
            {
                Deserialize(Path);
            }
            catch
            {
                ApplicationLog.WriteEntry(EventLogEntryType.Warning,
                    "Error loading " + Path + ".  Loading " + BackupPath + "..."
                    );
                try
                {
                    // Overwrites any earlier ".bad" copy; a failed copy, for example when the
                    // primary is missing, is ignored so the fallback still runs.
                    File.Copy(Path, Path + ".bad", true);
                }
                catch { }
                try
                {
                    Deserialize(BackupPath);
                    Save();
                }
                catch
                {
                    ApplicationLog.WriteEntry(EventLogEntryType.Warning,
                        "Error loading " + BackupPath + ".  Resetting networks."
                        );
                    try
                    {
                        File.Copy(BackupPath, BackupPath + ".bad", true);
                    }
                    catch { }
                    Save();
                }
            }
        }

        /// <summary>
        /// Returns at once; the write happens on a thread pool thread, several calls may be queued,
        /// and the static lock in Serialize runs them one after another.
        /// </summary>
        public void Save()
        {
            ThreadPool.QueueUserWorkItem(Save);
        }

        /// <summary>
        /// Each attempt writes the primary and then the backup; any exception in either restarts
        /// the attempt after 100 ms, writing both files again. If the third attempt succeeds, break
        /// leaves i at 2 and no message appears; i reaches MaxSaveRetries only when all ten
        /// attempts fail.
        /// </summary>
        private void Save(object unused)
        {
            Console.Out.WriteLine("FlexManager: Started Save...");
            int i;

            for (i = 0; i < MaxSaveRetries; i++)
            {
                try
                {
                    Serialize(Path);
                    Serialize(BackupPath);
                }
                catch (Exception)
                {
                    Thread.Sleep(100);
                    continue;
                }

                break;
            }

            if (i >= MaxSaveRetries)
            {
                // This message box is shown from the thread pool thread that runs the save.
                MessageBox.Show("Unable to update navigator configuration file.");
                ApplicationLog.WriteEntry(EventLogEntryType.Warning, "Unable to update navigator configuration file.");
            }

            Console.Out.WriteLine("FlexManager: Finished Save.");
        }

        /// <summary>
        /// Writes a FlexDockConfig root with Version "1.0" and one entry from each top-level node
        /// that implements ISupportsSave; other top-level nodes are left out of the file.
        /// </summary>
        private void Serialize(string fileName)
        {
            lock (s_serializationLock)
            {
                using (BufferedXmlWriter xml = new BufferedXmlWriter())
                {
                    xml.WriteStartElement("FlexDockConfig");
                    xml.WriteAttributeString("Version", "1.0");
                    // The nodes are read on the tree's own thread, where drops, sorts and deletes
                    // change them; the file is still written on this thread.
                    MethodInvoker saveNodes = delegate
                    {
                        foreach (UltraTreeNode node in SiteManager.FlexTree.Nodes)
                        {
                            try
                            {
                                var savable = node as ISupportsSave;
                                if (savable != null)
                                    savable.Save(xml);
                            }
                            catch (SaveXmlException ex)
                            {
                                ApplicationLog.WriteFormattedEntry(ex, "Unable to save flex data for {0}.", node.ToString());
                            }
                        }
                    };
                    // Invoke waits for the delegate to finish, so every node has been written to
                    // xml before the root element is closed below.
                    if (SiteManager.FlexTree.InvokeRequired)
                        SiteManager.FlexTree.Invoke(saveNodes);
                    else
                        saveNodes();
                    xml.WriteEndElement();
                    xml.Save(fileName);
                }
            }
        }

        /// <summary>
        /// Appends nodes to the tree without clearing it first; a missing file raises
        /// FileNotFoundException, which Load handles by falling back.
        /// </summary>
        private void Deserialize(string fileName)
        {
            if (s_networkConstructors == null)
                throw new InvalidOperationException("Flex Dock is not initialized");

            lock (s_serializationLock)
            {
                if (File.Exists(fileName))
                {
                    XmlDocument xml = new XmlDocument();
                    bool loaded = false;
                    int i = 0;
                    // Only IOException is retried, 100 ms apart: the counter passes 50 on the 51st
                    // failed attempt, about five seconds in, and the exception is rethrown.
                    // Malformed XML fails at once.
                    while (!(loaded))
                    {
                        try
                        {
                            xml.Load(fileName);
                            loaded = true;
                        }
                        catch (IOException)
                        {
                            i += 1;
                            if (i > 50)
                            {
                                throw;
                            }
                            else
                            {
                                loaded = false;
                                Thread.Sleep(100);
                            }
                        }
                    }

                    // Only direct Node children of the root are read here; each created node
                    // receives its own element.
                    foreach (XmlElement nodeNode in xml.DocumentElement.SelectNodes(NodeXml))
                    {
                        string typeName = nodeNode.GetAttribute(TypeAttr);
                        if (String.IsNullOrEmpty(typeName))
                            typeName = "Folder";

                        try
                        {
                            // A null result is skipped; a TargetInvocationException, which
                            // reflection raises when the node's constructor throws, is logged and
                            // only that node is lost. Any other exception stops the load and
                            // reaches Load.
                            IFlexNode node = s_networkConstructors.CreateInstance(typeName, new object[] { nodeNode });
                            if (node != null)
                            {
                                SiteManager.FlexTree.Nodes.Add((UltraTreeNode)node);
                                // Wiring happens after the node is in the tree, and
                                // AttachEventHandlers walks the node's children, so nodes nested
                                // below it are wired too.
                                AttachEventHandlers(node);
                            }
                        }
                        catch (TargetInvocationException exc)
                        {
                            ApplicationLog.WriteFormattedEntry(exc, "Unable to read network data from {0}.", fileName);
                        }
                    }
                }
                else
                    throw new FileNotFoundException("The networks XML file is missing", fileName);
            }
        }

        /// <summary>
        /// For each DisplayableUnitNode in the subtree, subscribes to its unit's alarm list,
        /// maintenance mode and site connection state; new, cleared and removed alarms all go to
        /// AlarmList_NewAlarm. Every node's children are then visited, whatever the node's type.
        /// </summary>
        private void AttachEventHandlers(IFlexNode newItem)
        {
            if (newItem is DisplayableUnitNode)
            {
                DataNodeBase<IUnit> unitNode = newItem as DisplayableUnitNode;
                unitNode.NodeData.AlarmList.NewAlarm += new EventHandler<AlarmEventArgs>(AlarmList_NewAlarm);
                unitNode.NodeData.AlarmList.AlarmCleared += new EventHandler<AlarmEventArgs>(AlarmList_NewAlarm);
                unitNode.NodeData.AlarmList.AlarmRemoved += new EventHandler<AlarmEventArgs>(AlarmList_NewAlarm);
                unitNode.NodeData.AlarmList.AllAlarmsCleared += new EventHandler(AlarmList_AllAlarmsCleared);
                unitNode.NodeData.MaintenanceModeChanged += new EventHandler(unit_MaintenanceModeChanged);
                unitNode.NodeData.MySite.ConnectionStateChanged += new EventHandler<ConnectionStateChangedEventArgs>(site_BasicConnectionStateChanged);
            }
            foreach (UltraTreeNode node in (newItem as NavigatorNodeBase).Nodes)
            {
                AttachEventHandlers(node as IFlexNode);
            }
        }

        private void site_BasicConnectionStateChanged(object sender, EventArgs e)
        {
            if (SiteManager.FlexTree.InvokeRequired)
            {
                SiteManager.FlexTree.BeginInvoke(new EventHandler(site_BasicConnectionStateChanged), sender, e);
                return;
            }

            try
            {
                // The re-posted call can run after the tree is torn down; this check and the
                // ObjectDisposedException catch below both end the handler quietly.
                if (SiteManager.FlexTree.IsDisposed || SiteManager.FlexTree.Disposing)
                {
                    return;
                }

                IRemoteControlSite site = (IRemoteControlSite)sender;
                UpdateSiteIcons(site);
            }
            catch (ObjectDisposedException)
            {
            }
            finally
            {
                // Runs even when the handler returns early because the tree is disposed.
                m_MyForm.ToggleMenu();
            }
        }

        /// <summary>
        /// Holds the site's unit reader lock while every node that refers to one of its units (by
        /// reference, through FindNodes) gets fresh text and icon. Each node whose text changes
        /// queues its own Save, so three renamed nodes queue three saves.
        /// </summary>
        private void UpdateSiteIcons(IRemoteControlSite site)
        {
            using (site.Units.CreateReaderLock())
            {
                foreach (IUnit unit in site.Units)
                {
                    List<UnitNodeBase> List = new List<UnitNodeBase>();
                    this.FindNodes<UnitNodeBase, IUnit>(List, SiteManager.FlexTree.Nodes, unit);

                    foreach (UnitNodeBase node in List)
                    {
                        if (node.Text != unit.ToString())
                        {
                            node.Text = unit.ToString();
                            Save();
                        }
                        node.SetIcon();
                    }
                }
            }

            // GSC site nodes have icons of their own, which are refreshed after their units'
            // nodes.
            if (site is GscSite)
            {
                List<GscSiteNode> Sites = new List<GscSiteNode>();
                this.FindNodes<GscSiteNode, GscSite>(Sites, SiteManager.FlexTree.Nodes, (GscSite)site);
                foreach (GscSiteNode node in Sites)
                {
                    if (node != null)
                        node.SetIcon();
                }
            }
        }

        /// <summary>
        /// Handles new, cleared and removed alarms alike; sender is the alarm list, whose unit
        /// identifies the nodes to refresh.
        /// </summary>
        private void AlarmList_NewAlarm(object sender, AlarmEventArgs e)
        {
            if (SiteManager.FlexTree.InvokeRequired)
            {
                SiteManager.FlexTree.BeginInvoke(new EventHandler<AlarmEventArgs>(AlarmList_NewAlarm), sender, e);
                return;
            }
            AlarmConditionChanged((IAlarmList)sender);
        }

        private void AlarmList_AllAlarmsCleared(object sender, EventArgs e)
        {
            if (SiteManager.FlexTree.InvokeRequired)
            {
                SiteManager.FlexTree.BeginInvoke(new EventHandler(AlarmList_AllAlarmsCleared), sender, e);
                return;
            }
            AlarmConditionChanged((IAlarmList)sender);
        }

        /// <summary>
        /// Refreshes the icon of every node for the list's unit at any depth; for a GscUnitNode
        /// whose parent is a GscSiteNode, the parent's icon is refreshed as well.
        /// </summary>
        private void AlarmConditionChanged(IAlarmList list)
        {
            List<UnitNodeBase> Nodes = new List<UnitNodeBase>();
            this.FindNodes<UnitNodeBase, IUnit>(Nodes, SiteManager.FlexTree.Nodes, list.MyUnit);
            foreach (UnitNodeBase node in Nodes)
            {
                node.SetIcon();
                if (node is GscUnitNode)
                {
                    GscSiteNode siteNode = node.Parent as GscSiteNode;
                    if (siteNode != null)
                        siteNode.SetIcon();
                }
            }
        }

        /// <summary>
        /// Appends to List every TNode at any depth whose NodeData is the same object as data; with
        /// TData constrained to class, == compares references. Unlike FindNode it does not stop at
        /// a match, and it never clears List.
        /// </summary>
        private void FindNodes<TNode, TData>(List<TNode> List, TreeNodesCollection parentCollection, TData data) where TNode : DataNodeBase<TData> where TData : class
        {
            foreach (UltraTreeNode behindNode in parentCollection)
            {
                TNode castNode = behindNode as TNode;
                if (castNode != null && (castNode).NodeData == data)
                    List.Add(castNode);

                FindNodes(List, behindNode.Nodes, data);
            }
        }

        private void unit_MaintenanceModeChanged(object sender, EventArgs e)
        {
            if (SiteManager.FlexTree.InvokeRequired)
            {
                SiteManager.FlexTree.BeginInvoke(new EventHandler(unit_MaintenanceModeChanged), sender, e);
                return;
            }
            IUnit unit = sender as IUnit;
            List<IUnit> modifiedUnits = new List<IUnit>();

            // A maintenance change on a GscUnit refreshes the nodes of every unit on its site; for
            // other units only that unit's nodes are refreshed.
            if (unit is GscUnit)
            {
                modifiedUnits.AddRange(unit.MySite.Units);
            }
            else
            {
                modifiedUnits.Add(unit);
            }

            foreach (IUnit u in modifiedUnits)
            {
                List<UnitNodeBase> List = new List<UnitNodeBase>();
                this.FindNodes<UnitNodeBase, IUnit>(List, SiteManager.FlexTree.Nodes, u);
                foreach (UnitNodeBase node in List)
                {
                    node.SetIcon();
                }
            }
        }

        private void SiteManager_FlexTree_Invalidated(object sender, InvalidateEventArgs e)
        {
            // Runs on each invalidation of the tree, including those the draw filter triggers
            // during drags.
            lblText.Visible = (SiteManager.FlexTree.Nodes.Count == 0);
        }

        private void SiteManager_FlexTree_GotFocus(object sender, EventArgs e)
        {
            // Gives focus-driven exclusivity: entering the flex tree clears the navigator
            // selection, and a drag out of the navigator clears the flex selection.
            m_NavigatorTree.SelectedNodes.Clear();
        }

        /// <summary>
        /// First selected flex node, or null when nothing is selected; a selected node that is not
        /// a NavigatorNodeBase throws InvalidCastException.
        /// </summary>
        public NavigatorNodeBase SelectedNode
        {
            get
            {
                if (SiteManager.FlexTree.SelectedNodes.Count > 0)
                {
                    return (NavigatorNodeBase)SiteManager.FlexTree.SelectedNodes[0];
                }

                return null;
            }
        }

        /// <summary>
        /// Starting a drag in the navigator clears the flex selection and marks the drag as not
        /// from the flex tree, so the drop adds copies. Only string, network and unit data nodes
        /// start a drag, and the data passed is the SelectedNodesCollection that DragDrop reads
        /// back by type.
        /// </summary>
        private void m_NavigatorTree_SelectionDragStart(object sender, EventArgs e)
        {
            if (m_MyForm.ConfigurationLocked)
            {
                return;
            }
            SiteManager.FlexTree.SelectedNodes.Clear();
            dragStartedFromFlex = false;
            if (m_NavigatorTree.SelectedNodes[0] is DataNodeBase<string> ||
                m_NavigatorTree.SelectedNodes[0] is DataNodeBase<INetwork> ||
                m_NavigatorTree.SelectedNodes[0] is DataNodeBase<IUnit>)
            {
                m_NavigatorTree.DoDragDrop(m_NavigatorTree.SelectedNodes, DragDropEffects.All);
            }
        }

        private void m_NavigatorTree_MouseDown(object sender, MouseEventArgs e)
        {
            try
            {
                // The drag starts only for a left button press where Control.GetChildAtPoint finds
                // a child control at the press location, and then only when a node of one of the
                // three data types is selected.
                if (sender != null && e.Button == MouseButtons.Left &&
                    (m_NavigatorTree.GetChildAtPoint(e.Location) != null)
                    )
                {
                    if (m_MyForm.ConfigurationLocked)
                    {
                        return;
                    }
                    SiteManager.FlexTree.SelectedNodes.Clear();
                    dragStartedFromFlex = false;
                    if (m_NavigatorTree.SelectedNodes.Count > 0)
                    {
                        if (m_NavigatorTree.SelectedNodes[0] is DataNodeBase<string> ||
                            m_NavigatorTree.SelectedNodes[0] is DataNodeBase<INetwork> ||
                            m_NavigatorTree.SelectedNodes[0] is DataNodeBase<IUnit>)
                        {
                            m_NavigatorTree.DoDragDrop(m_NavigatorTree.SelectedNodes, DragDropEffects.All);
                        }
                    }
                }
            }
            catch (Exception exc)
            {
                ApplicationLog.WriteEntry(exc);
            }
        }

        /// <summary>
        /// Drags the whole flex selection; setting the flag lets DragOver offer Move, or Copy while
        /// Ctrl is held.
        /// </summary>
        private void SiteManager_FlexTree_SelectionDragStart(object sender, EventArgs e)
        {
            if (m_MyForm.ConfigurationLocked)
            {
                return;
            }
            dragStartedFromFlex = true;
            SiteManager.FlexTree.DoDragDrop(SiteManager.FlexTree.SelectedNodes, DragDropEffects.All);
        }


        private void SiteManager_FlexTree_AfterSelect(object sender, Infragistics.Win.UltraWinTree.SelectEventArgs e)
        {
            // Only selections made while the flex tree has focus change the main pane.
            if (SiteManager.FlexTree.ContainsFocus)
            {
                ShowInMainPane(e);
            }
        }

        /// <summary>
        /// Clears the default view and shows a single-click node at once; otherwise a string data
        /// node whose path is not an existing file clears the main panel. Unit nodes pass their
        /// unit to the macro list as ISupportsMacros, which is null when the unit lacks it; any
        /// other node, or no selection, passes null.
        /// </summary>
        private void ShowInMainPane(Infragistics.Win.UltraWinTree.SelectEventArgs e)
        {
            NavigatorNodeBase selectedNode = null;
            try
            {
                Cursor.Current = Cursors.WaitCursor;
                // An empty NewSelections, as when MouseUp clears the selection, leaves
                // selectedNode null, so the pane and macro unit are cleared.
                selectedNode = (e.NewSelections.Count > 0 ? (NavigatorNodeBase)e.NewSelections[0] : null);

                m_MyForm.ClearDefaultView();

                var displayable = selectedNode as IDisplayableNode;
                if (displayable != null && displayable.DisplayOnSingleClick)
                {
                    displayable.DisplayNode(m_MyForm);
                }
                else
                {
                    DataNodeBase<string> stringNode = selectedNode as DataNodeBase<string>;
                    if (stringNode != null && !File.Exists(stringNode.NodeData))
                    {
                        m_MyForm.ClearMainPanel();
                    }
                }

                if (selectedNode is UnitNodeBase)
                {
                    m_MyForm.mlMacros.SetUnit((selectedNode as UnitNodeBase).NodeData as ISupportsMacros);
                }
                else
                {
                    m_MyForm.mlMacros.SetUnit(null);
                }
            }
            catch (Exception exc)
            {
                ApplicationLog.WriteEntry(exc);
            }
            finally
            {
                m_MyForm.ToggleMenu();
                Cursor.Current = Cursors.Default;
            }
        }

        private void SiteManager_FlexTree_DragEnter(object sender, DragEventArgs e)
        {
            if (m_MyForm.ConfigurationLocked)
            {
                e.Effect = DragDropEffects.None;
                return;
            }
            // Copy on entry; DragOver refines the effect for each node under the pointer.
            e.Effect = DragDropEffects.Copy;
        }
        private void SiteManager_FlexTree_DragDrop(object sender, DragEventArgs e)
        {
            if (m_MyForm.ConfigurationLocked)
            {
                return;
            }
            // The highlight node is null when the pointer is not over a node, since DragOver
            // clears the highlight then.
            var DropNode = (NavigatorNodeBase)UltraTree_DropHightLight_DrawFilter.DropHightLightNode;

            Infragistics.Win.UltraWinTree.SelectedNodesCollection n;
            n = (SelectedNodesCollection)e.Data.GetData(typeof(SelectedNodesCollection));
            // The dragged data is the source tree's live SelectedNodes, and the copy steps below
            // toggle Selected, so a clone is worked on instead of the live collection.
            n = n.Clone() as SelectedNodesCollection;

            try
            {
                if (n.Count == 0)
                {
                    return;
                }
                // Only the first dragged node is used; ConvertToFlexNode returns it unchanged when
                // it is already a flex node, wraps a navigator node, or expands a network into
                // unit nodes.
                NavigatorNodeBase[] nodes = ConvertToFlexNode((NavigatorNodeBase)n[0]);

                if (nodes == null)
                {
                    MessageBox.Show("ARC Pluses, ARC Solos, Network Devices, Custom Views, and Reports may be dropped on the Navigator.", "Unable to copy");
                    return;
                }

                // Dropping on a node nests into it: from the flex tree Ctrl deep-copies each node
                // (copies are wired and expanded) and otherwise moves it; from the navigator the
                // converted nodes are added as children as copies without expanding.
                switch (UltraTree_DropHightLight_DrawFilter.DropLinePosition)
                {
                    case DropLinePositionEnum.OnNode:
                        if (dragStartedFromFlex)
                        {
                            if ((e.KeyState & DragDropKeyCtrl) != 0)
                            {
                                foreach (var node in nodes)
                                {
                                    node.Selected = false;
                                    var copyNode = DeepCopy(node);
                                    node.Selected = true;
                                    DropNode.Nodes.Add(copyNode);
                                    AttachEventHandlers(copyNode as IFlexNode);
                                    DropNode.ExpandAll();
                                }
                            }
                            else
                            {
                                foreach (var node in nodes)
                                {
                                    var uNode = node as UltraTreeNode;
                                    uNode.Reposition(DropNode.Nodes);
                                    uNode.ExpandAll();
                                }
                            }
                        }
                        else
                        {
                            foreach (var node in nodes)
                            {
                                var copyNode = DeepCopy(node);
                                DropNode.Nodes.Add(copyNode);
                                AttachEventHandlers(copyNode as IFlexNode);
                            }
                        }
                        break;
                    case DropLinePositionEnum.AboveNode:
                    case DropLinePositionEnum.AboveNode | DropLinePositionEnum.OnNode:
                    // The combined flag and any unknown position insert before the drop node, the
                    // same as AboveNode.
                    default:
                        foreach (var node in nodes)
                        {
                            DragDropAroundNode(e, DropNode, node, NodePosition.Previous);
                        }
                        break;
                    case DropLinePositionEnum.BelowNode:
                        foreach (var node in nodes)
                        {
                            DragDropAroundNode(e, DropNode, node, NodePosition.Next);
                        }
                        break;
                }
                // Reached only when no exception occurred; an exception is written to the console
                // and nothing is saved.
                Save();
            }
            catch (Exception ex)
            {
                Console.Out.WriteLine(ex);
            }

            UltraTree_DropHightLight_DrawFilter.ClearDropHighlight();
        }

        /// <summary>
        /// Places one node next to DropNode in the position pos. A Ctrl copy from the flex tree and
        /// any drag from the navigator add a wired deep copy at the end of the root collection and
        /// then reposition it; without a drop node the copy stays last. A move repositions the
        /// existing node, or puts it after the last root node when there is no drop node.
        /// </summary>
        private void DragDropAroundNode(DragEventArgs e, NavigatorNodeBase DropNode, NavigatorNodeBase n, NodePosition pos)
        {
            NavigatorNodeBase NodeToDrop;
            if (dragStartedFromFlex)
            {
                if ((e.KeyState & DragDropKeyCtrl) != 0)
                {
                    n.Selected = false;
                    NodeToDrop = DeepCopy(n);
                    n.Selected = true;
                    SiteManager.FlexTree.Nodes.Add(NodeToDrop);
                    AttachEventHandlers(NodeToDrop as IFlexNode);
                    if (DropNode != null)
                    {
                        NodeToDrop.Reposition(DropNode, pos);
                    }
                    NodeToDrop.ExpandAll();
                }
                else
                {
                    if (DropNode != null)
                    {
                        n.Reposition(DropNode, pos);
                    }
                    else
                    {
                        n.Reposition(SiteManager.FlexTree.Nodes[SiteManager.FlexTree.Nodes.Count - 1], NodePosition.Next);
                    }
                }
            }
            else
            {
                NodeToDrop = DeepCopy(n);
                SiteManager.FlexTree.Nodes.Add(NodeToDrop);
                AttachEventHandlers(NodeToDrop as IFlexNode);

                if (DropNode != null)
                {
                    NodeToDrop.Reposition(DropNode, pos);
                }
            }
        }

        /// <summary>
        /// Copies the node with NodeFactory and its children recursively; a child whose type
        /// NodeFactory does not handle yields null and is left out along with its whole subtree.
        /// </summary>
        private NavigatorNodeBase DeepCopy(NavigatorNodeBase Node)
        {
            var newNode = NodeFactory(Node);
            foreach (UltraTreeNode node in Node.Nodes)
            {
                NavigatorNodeBase t = DeepCopy(node as NavigatorNodeBase);
                if (t != null)
                {
                    newNode.Nodes.Add(t);
                }
            }
            return newNode;
        }

        /// <summary>
        /// Maps each known flex node type to a new instance built from the existing one, tested in
        /// the order shown; folders are rebuilt from their text and data. Any other type returns
        /// null.
        /// </summary>
        private NavigatorNodeBase NodeFactory(NavigatorNodeBase Node)
        {
            if (Node is ArcPlusFlexNode)
            {
                return new ArcPlusFlexNode(Node as ArcPlusFlexNode);
            }
            if (Node is ArcSoloFlexNode)
            {
                return new ArcSoloFlexNode(Node as ArcSoloFlexNode);
            }
            if (Node is CustomViewFlexNode)
            {
                return new CustomViewFlexNode(Node as CustomViewFlexNode);
            }
            if (Node is ReportFlexNode)
            {
                return new ReportFlexNode(Node as ReportFlexNode);
            }
            if (Node is SnmpUnitFlexNode)
            {
                return new SnmpUnitFlexNode(Node as SnmpUnitNode);
            }
            if (Node is FlexFolderNode)
            {
                FlexFolderNode node = Node as FlexFolderNode;
                return new FlexFolderNode(node.Text, node.NodeData);
            }
            return null;
        }

        /// <summary>
        /// Returns the nodes to insert for a drop: flex nodes pass through as themselves, so flex
        /// drags can move them, and single navigator nodes become one new flex node. A network
        /// yields unit nodes, and any other type yields null, which DragDrop reports to the user.
        /// </summary>
        private NavigatorNodeBase[] ConvertToFlexNode(NavigatorNodeBase Node)
        {
            if (Node is IFlexNode)
            {
                return new NavigatorNodeBase[] { Node };
            }

            if (Node is ArcPlusNode)
            {
                return new NavigatorNodeBase[] { new ArcPlusFlexNode(Node as ArcPlusNode) };
            }
            if (Node is ArcSoloNode)
            {
                return new NavigatorNodeBase[] { new ArcSoloFlexNode(Node as ArcSoloNode) };
            }
            if (Node is CustomViewNode)
            {
                return new NavigatorNodeBase[] { new CustomViewFlexNode(Node as CustomViewNode) };
            }
            if (Node is ReportNode)
            {
                return new NavigatorNodeBase[] { new ReportFlexNode(Node as ReportNode) };
            }
            if (Node is SnmpUnitNode)
            {
                return new NavigatorNodeBase[] { new SnmpUnitFlexNode(Node as SnmpUnitNode) };
            }
            // A network with no ArcPlus or ArcSolo units yields an empty array, not null, so the
            // drop adds nothing, shows no message and still saves.
            if (Node is NetworkNodeBase)
            {
                var node = Node as NetworkNodeBase;
                var returnNodes = new List<NavigatorNodeBase>();

                // Every ArcPlus or ArcSolo unit of every site gets a node; a site with neither
                // adds none.
                for (int i = 0; i < node.NodeData.Sites.Count; i++)
                {
                    foreach (IUnit unit in node.NodeData.Sites[i].Units)
                    {
                        if (unit is ArcPlusUnit)
                        {
                            returnNodes.Add(new ArcPlusFlexNode(new ArcPlusNode(unit as ArcPlusUnit)));
                        }
                        if (unit is ArcSoloUnit)
                        {
                            returnNodes.Add(new ArcSoloFlexNode(new ArcSoloNode(unit as ArcSoloUnit)));
                        }
                    }
                }

                return returnNodes.ToArray();
            }

            return null;
        }

        private void UltraTree_DropHightLight_DrawFilter_Invalidate(object sender, EventArgs e)
        {
            // Invalidating the tree repaints the drop highlight and also re-evaluates the hint
            // label.
            SiteManager.FlexTree.Invalidate();
        }

        private void UltraTree_DropHightLight_DrawFilter_QueryStateAllowedForNode(object sender, UltraTree_DropHightLight_DrawFilter_Class.QueryStateAllowedForNodeEventArgs e)
        {
            // Every node accepts drops above, on and below it.
            e.StatesAllowed = DropLinePositionEnum.All;
        }

        public void AddFlexFolder(NavigatorNodeBase node)
        {
            if (m_MyForm.ConfigurationLocked)
            {
                return;
            }
            // With no node given the folder goes to the top level; its data is an empty string.
            var newnode = new FlexFolderNode("New Folder", "");
            if (node == null)
            {
                SiteManager.FlexTree.Nodes.Add(newnode);
            }
            else
            {
                node.Nodes.Add(newnode);
            }
            Save();
        }

        private void SiteManager_FlexTree_MouseUp(object sender, MouseEventArgs e)
        {
            try
            {
                if (e.Button == MouseButtons.Left)
                {
                    // Releasing the left button over empty space clears the selection, which
                    // through AfterSelect also clears the main pane.
                    if (SiteManager.FlexTree.GetNodeFromPoint(e.X, e.Y) == null)
                    {
                        SiteManager.FlexTree.SelectedNodes.Clear();
                    }
                }
                if (e.Button == MouseButtons.Right)
                {
                    // A right click first selects the node under the pointer so menu commands act
                    // on it; nodes without INodeSupportsContextMenu show no menu, and empty space
                    // shows the default navigator popup.
                    UltraTreeNode node = SiteManager.FlexTree.GetNodeFromPoint(e.X, e.Y);
                    if (node != null)
                    {
                        if (node.Selected == false)
                        {
                            node.Selected = true;
                        }
                        var m = node as INodeSupportsContextMenu;
                        if (m != null)
                        {
                            m_MyForm.utbMain.ShowPopup(m.ContextMenuKey, Cursor.Position);
                        }
                    }
                    else
                    {
                        m_MyForm.utbMain.ShowPopup("NavigatorDefaultPopup", Cursor.Position);
                    }
                }
            }
            catch (Exception exc)
            {
                ApplicationLog.WriteEntry(exc);
            }
            finally
            {
                m_MyForm.ToggleMenu();
            }
        }

        private void SiteManager_FlexTree_DragOver(object sender, DragEventArgs e)
        {
            NavigatorNodeBase n;
            // DragEventArgs carries screen coordinates, and the tree's hit test needs client
            // coordinates.
            Point pos = SiteManager.FlexTree.PointToClient(new Point(e.X, e.Y));
            n = (NavigatorNodeBase)SiteManager.FlexTree.GetNodeFromPoint(pos);

            if (n == null)
            {
                UltraTree_DropHightLight_DrawFilter.ClearDropHighlight();
                return;
            }

            // A node with a selected ancestor is inside the dragged subtree, so no drop is allowed
            // there; a folder cannot be dropped into its own children.
            if (IsAnyParentSelected(n))
            {
                e.Effect = DragDropEffects.None;
                UltraTree_DropHightLight_DrawFilter.ClearDropHighlight();
                return;
            }
            UltraTree_DropHightLight_DrawFilter.SetDropHighlightNode(n, pos);
            if (dragStartedFromFlex)
            {
                // Mirrors the branches in DragDrop: from the flex tree Ctrl copies and a plain
                // drag moves; from the navigator it is always a copy.
                e.Effect = ((e.KeyState & DragDropKeyCtrl) != 0) ? DragDropEffects.Copy : DragDropEffects.Move;
            }
            else
            {
                e.Effect = DragDropEffects.Copy;
            }
        }

        /// <summary>
        /// Walks from the parent up to the root; the node's own selection is not checked. For root
        /// &gt; F (selected) &gt; A &gt; B, B yields true at F.
        /// </summary>
        private bool IsAnyParentSelected(NavigatorNodeBase Node)
        {

            NavigatorNodeBase s;
            bool ret = false;
            for (s = (NavigatorNodeBase)Node.Parent; s != null; s = (NavigatorNodeBase)s.Parent)
            {
                if (s.Selected)
                {
                    ret = true;
                    break;
                }
            }
            return ret;
        }

        internal void DeleteNode(NavigatorNodeBase Node)
        {
            if (m_MyForm.ConfigurationLocked)
            {
                return;
            }
            // Removes the node with its subtree, then queues a save.
            Node.Remove();
            Save();
        }
        /// <summary>
        /// Builds nested flex nodes from the Node children of parentNode with the same constructor
        /// table and "Folder" default as Deserialize. Failures are not caught here and reach the
        /// caller, and no events are wired; AttachEventHandlers reaches these nodes through their
        /// parent's children.
        /// </summary>
        internal static void LoadNodes(UltraTreeNode flexFolderNode, System.Xml.XmlNode parentNode)
        {
            foreach (XmlElement nodeNode in parentNode.SelectNodes(NodeXml))
            {
                string typeName = nodeNode.GetAttribute(TypeAttr);
                if (String.IsNullOrEmpty(typeName))
                    typeName = "Folder";

                IFlexNode node = s_networkConstructors.CreateInstance(typeName, new object[] { nodeNode });
                if (node != null)

                    flexFolderNode.Nodes.Add((UltraTreeNode)node);
            }
        }

        /// <summary>
        /// Writes each child that implements ISupportsSave and skips the rest. Every child is cast
        /// to NavigatorNodeBase, and a SaveXmlException is not caught here, so it reaches the
        /// caller.
        /// </summary>
        internal static void SaveNodes(NavigatorNodeBase flexFolderNode, XmlWriter xml)
        {
            foreach (NavigatorNodeBase node in flexFolderNode.Nodes)
            {
                {
                    var savable = node as ISupportsSave;
                    if (savable != null)
                        (node as ISupportsSave).Save(xml);
                }
            }
        }

        /// <summary>
        /// Sorts the siblings of the given node, or the top level when it has no parent; the sort
        /// is applied once by RefreshSort and then switched off, so the new order stays fixed and
        /// later drops and moves can change it.
        /// </summary>
        internal void SortAlphabetical(NavigatorNodeBase SelectedNode)
        {
            TreeNodesCollection Collection;
            if (SelectedNode.Parent != null)
            {
                Collection = SelectedNode.Parent.Nodes;
            }
            else
            {
                Collection = SiteManager.FlexTree.Nodes;
            }

            Collection.Override.Sort = Infragistics.Win.UltraWinTree.SortType.Ascending;
            SiteManager.FlexTree.RefreshSort();
            Collection.Override.Sort = Infragistics.Win.UltraWinTree.SortType.None;

            Save();
        }

        /// <summary>
        /// Sorts the siblings of the flex tree's current SelectedNode with CategoryComparer,
        /// applied once, after which sort and comparer are both switched off.
        /// </summary>
        internal void SortByCategory(NavigatorNodeBase navigatorNodeBase)
        {
            TreeNodesCollection Collection;
            if (SelectedNode.Parent != null)
            {
                Collection = SelectedNode.Parent.Nodes;
            }
            else
            {
                Collection = SiteManager.FlexTree.Nodes;
            }

            Collection.Override.Sort = Infragistics.Win.UltraWinTree.SortType.Ascending;
            Collection.Override.SortComparer = new CategoryComparer();
            SiteManager.FlexTree.RefreshSort();
            Collection.Override.Sort = Infragistics.Win.UltraWinTree.SortType.None;
            Collection.Override.SortComparer = null;

            Save();
        }

        /// <summary>
        /// Removes every unit node with this network name and unit id, plus file nodes whose path
        /// equals NetworkName, then saves.
        /// </summary>
        public void Remove(String NetworkName, int UnitId)
        {
            Remove(NetworkName, UnitId, true, SiteManager.FlexTree.Nodes);
            Save();
        }

        /// <summary>
        /// Passes unit id 0 with MatchUnitId false, so unit nodes match when their unit's text
        /// equals the name or when their network name matches with unit id 0; file nodes match on
        /// an equal path.
        /// </summary>
        internal void Remove(String NetworkName)
        {
            Remove(NetworkName, 0, false, SiteManager.FlexTree.Nodes);
            Save();
        }

        /// <summary>
        /// Children are processed before their parent, so matches at every depth are removed from
        /// their own collection. Matches are collected first and removed after enumeration, and the
        /// string comparisons are case-sensitive.
        /// </summary>
        private void Remove(String NetworkName, int UnitId, bool MatchUnitId, TreeNodesCollection ThisNode)
        {
            List<UltraTreeNode> nodes = new List<UltraTreeNode>();
            foreach (UltraTreeNode Node in ThisNode)
            {
                Remove(NetworkName, UnitId, MatchUnitId, Node.Nodes);
                var node = Node as UnitNodeBase;
                if (node != null)
                {
                    if ((node.NodeData.NetworkName == NetworkName && node.NodeData.UnitId == UnitId) ||
                        (node.NodeData.ToString() == NetworkName && !MatchUnitId))
                    {
                        nodes.Add(Node);
                    }
                }
                else if (Node is FileNodeBase)
                {
                    if ((Node as FileNodeBase).NodeData == NetworkName)
                    {
                        nodes.Add(Node);
                    }
                }

            }

            foreach (UltraTreeNode node in nodes)
            {
                // Children of a removed node are kept: each one moves just before it in the same
                // collection, in order. Folder F holding A and B becomes A, B in F's place; the
                // children are copied to a list first because moving them changes node.Nodes.
                if (node.Nodes.Count > 0)
                {
                    List<UltraTreeNode> childNodes = new List<UltraTreeNode>();
                    foreach (UltraTreeNode child in node.Nodes)
                    {
                        childNodes.Add(child);
                    }
                    foreach (UltraTreeNode child in childNodes)
                    {
                        child.Reposition(ThisNode[node.Index], NodePosition.Previous);
                    }
                }
                ThisNode.Remove(node);
            }
        }

        internal void AddBlankCustomView(NavigatorNodeBase Node)
        {
            if (m_MyForm.ConfigurationLocked)
            {
                return;
            }
            // Writes an empty editor's document to the next new file name in the custom views
            // folder with a ".cv" extension, then adds a node for that file under Node, which must
            // not be null here, unlike in AddFlexFolder.
            CustomViewEditor EditorView = new CustomViewEditor();
            XmlDocument document = EditorView.Save();
            string NewFileName = EditorForm.GetNextNewFileName();
            string dir = APPaths.UserFolders[AutoPilotUserFolder.CustomViews];
            string fileExtension = ".cv";
            string Filename = dir + "\\" + NewFileName + fileExtension;
            CustomViewStorage.DefaultStorage.Write(document, Filename);

            CustomViewNode n = new CustomViewNode(Filename);
            CustomViewFlexNode NewNode = new CustomViewFlexNode(n);
            Node.Nodes.Add(NewNode);
            Save();
        }

        public void RenameNode(String OldName, String NewName)
        {
            RenameNode(OldName, NewName, SiteManager.FlexTree.Nodes);
            Save();
        }

        /// <summary>
        /// Updates file nodes at every depth whose path equals OldName exactly; "C:\Views\A.cv"
        /// renamed to "C:\Views\B.cv" gives the new path and the text "B".
        /// </summary>
        private void RenameNode(String OldName, String NewName, TreeNodesCollection Nodes)
        {
            foreach (UltraTreeNode Node in Nodes)
            {
                RenameNode(OldName, NewName, Node.Nodes);
                if (Node is FileNodeBase)
                {
                    FileNodeBase n = Node as FileNodeBase;
                    if (n.NodeData == OldName)
                    {
                        n.Text = System.IO.Path.GetFileNameWithoutExtension(NewName);
                        n.NodeData = NewName;
                    }
                }
            }
        }

        internal void RenameNode(string oldNode, SnmpUnitNode NewNode)
        {
            RenameNode(oldNode, NewNode, SiteManager.FlexTree.Nodes);
            Save();
        }

        /// <summary>
        /// Walks the whole tree; an SnmpUnitNode whose text form equals OldName takes NewNode's
        /// data and shows that data's text.
        /// </summary>
        private void RenameNode(String OldName, SnmpUnitNode NewNode, TreeNodesCollection Nodes)
        {
            foreach (UltraTreeNode Node in Nodes)
            {
                RenameNode(OldName, NewNode, Node.Nodes);
                if (Node is SnmpUnitNode)
                {
                    SnmpUnitNode n = Node as SnmpUnitNode;
                    if (n.ToString() == OldName)
                    {
                        n.Text = NewNode.NodeData.ToString();
                        n.NodeData = NewNode.NodeData;
                    }
                }
            }
        }
    }
}
