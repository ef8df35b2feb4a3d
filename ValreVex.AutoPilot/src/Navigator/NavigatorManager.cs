/*
 * Builds the navigation tree beside the main form and keeps it in step with the site model and two
 * user folders. The four roots hold network, site and unit nodes from SiteManager.Networks, SNMP
 * devices, custom view files and report files. All are filled in the constructor and then kept
 * current by events. Model and file events can arrive on other threads, so each handler re-posts
 * itself to the tree with BeginInvoke before touching nodes. Tree selection, double click, right
 * click and mouse movement decide what the main form shows, which unit the macro panel targets,
 * which popup opens and which tooltip appears. Dispose stops both watchers and sets the shutdown
 * flag that the connection handler checks.
 */
using System;
using System.Collections.Generic;
using System.Data.OleDb;
using System.Windows.Forms;
using Infragistics.Win.UltraWinTree;
using ValreVex.Core;
using ValreVex.AutoPilot.Framework;
using ValreVex.RemoteControls.ObjectModel;
using ValreVex.RemoteControls.Snmp;
using System.IO;
using ValreVex.RemoteControls.ArcPlus;
using ValreVex.RemoteControls.Gsc;
using nsoftware;
using ValreVex.RemoteControls.Arc16;
using ValreVex.RemoteControls.ArcSolo;
using ValreVex.Core.ApplicationEvents;
using ValreVex.AutoPilot.Framework.Navigator;
using ValreVex.AutoPilot.Reports;

namespace ValreVex.AutoPilot.Navigator
{
	internal sealed class NavigatorManager : IDisposable
	{
		#region Variables

		private MainForm m_mainForm;
		private UltraTree m_myTreeView;
		/// <summary>
		/// Node the main view last reacted to. AfterSelect compares against it to skip redisplaying
		/// a node selected again, and SetSelectedView sets it so a programmatic selection counts as
		/// already shown.
		/// </summary>
		private NavigatorNodeBase m_lastSelectedNode;
		/// <summary>
		/// Set while UpdateUnitNode removes and reinserts a node, so the AfterSelect events this
		/// causes neither clear nor redraw the main view.
		/// </summary>
		private volatile Boolean m_suspendUpdateView = false;
		/// <summary>
		/// Set by Dispose. site_BasicConnectionStateChanged checks it so connection callbacks still
		/// queued at shutdown do no tree work.
		/// </summary>
		private volatile bool m_shutdown = false;

		private FileSystemWatcher m_customViewFileWatcher, m_reportFileWatcher;
		private RootNode m_networkRoot, m_customViewRoot, m_reportRoot, m_networkDevicesRoot;
		/// <summary>
		/// Maps each watcher to the root its files belong under. The shared Renamed, Created,
		/// Deleted and Changed handlers use the sender to tell custom views from reports.
		/// </summary>
		private Dictionary<FileSystemWatcher, RootNode> m_fileRootNodes;
		private ToolTip m_toolTip = new ToolTip();
		#endregion

		#region Constructors
		public NavigatorManager(MainForm mainForm, UltraTree myTreeView)
		{
			m_mainForm = mainForm;
			m_myTreeView = myTreeView;
			// ReshowDelay 0 shows the next tip at once when the pointer reaches another node, and
			// AutoPopDelay keeps each tip up for 10000 ms, that is 10 seconds.
			m_toolTip.ReshowDelay = 0;
			m_toolTip.AutoPopDelay = 10000;

			m_myTreeView.AfterSelect += new AfterNodeSelectEventHandler(m_myTreeView_AfterSelect);
			m_myTreeView.DoubleClick += new EventHandler(m_myTreeView_DoubleClick);
			m_myTreeView.MouseUp += new MouseEventHandler(m_myTreeView_MouseUp);
			m_myTreeView.MouseMove += new MouseEventHandler(m_myTreeView_MouseMove);

			m_myTreeView.AfterExpand += new AfterNodeChangedEventHandler(m_myTreeView_AfterExpand);
			m_myTreeView.AfterCollapse += new AfterNodeChangedEventHandler(m_myTreeView_AfterCollapse);

			// Each root sorts its own children ascending. The roots are added to the tree in the
			// order Sites, Network Devices, Custom Views, Reports.
			m_networkRoot = new RootNode("Sites", "SiteFolderPopup");
			m_networkRoot.Nodes.Override.Sort = SortType.Ascending;
			m_myTreeView.Nodes.Add(m_networkRoot);
			m_networkDevicesRoot = new RootNode("Network Devices", "NetworkDeviceFolderPopup");
			m_networkDevicesRoot.Nodes.Override.Sort = SortType.Ascending;
			m_myTreeView.Nodes.Add(m_networkDevicesRoot);
			m_customViewRoot = new RootNode("Custom Views", "CustomViewFolderPopup");
			m_customViewRoot.Nodes.Override.Sort = SortType.Ascending;
			m_myTreeView.Nodes.Add(m_customViewRoot);
			m_reportRoot = new RootNode("Reports", "ReportFolderPopup");
			m_reportRoot.Nodes.Override.Sort = SortType.Ascending;
			m_myTreeView.Nodes.Add(m_reportRoot);

			String customViewPath = APPaths.UserFolders[AutoPilotUserFolder.CustomViews];
			String reportPath = APPaths.UserFolders[AutoPilotUserFolder.Reports];

			// Existing files are loaded before the watchers start. file_Created checks for an
			// existing node by path, so a file seen both ways is not added twice.
			LoadCurrentViews(customViewPath);
			LoadCurrentReports(reportPath);

			m_fileRootNodes = new Dictionary<FileSystemWatcher, RootNode>();

			// Each watcher reports only files matching its pattern. Both share the Renamed,
			// Created and Deleted handlers, but custom views route Changed through
			// customViewFileWatcher, which pauses its watcher during the call.
			String currentWatch = "*.cv";
			m_customViewFileWatcher = new FileSystemWatcher(customViewPath, currentWatch);
			m_fileRootNodes.Add(m_customViewFileWatcher, m_customViewRoot);
			m_customViewFileWatcher.EnableRaisingEvents = true;
			m_customViewFileWatcher.Renamed += new RenamedEventHandler(file_Renamed);
			m_customViewFileWatcher.Created += new FileSystemEventHandler(file_Created);
			m_customViewFileWatcher.Deleted += new FileSystemEventHandler(file_Deleted);
            m_customViewFileWatcher.Changed += new FileSystemEventHandler(customViewFileWatcher);
			currentWatch = "*.report";
			m_reportFileWatcher = new FileSystemWatcher(reportPath, currentWatch);
			m_fileRootNodes.Add(m_reportFileWatcher, m_reportRoot);
			m_reportFileWatcher.EnableRaisingEvents = true;
			m_reportFileWatcher.Renamed += new RenamedEventHandler(file_Renamed);
			m_reportFileWatcher.Created += new FileSystemEventHandler(file_Created);
			m_reportFileWatcher.Deleted += new FileSystemEventHandler(file_Deleted);
			m_reportFileWatcher.Changed += new FileSystemEventHandler(file_Changed);

			// Network add and remove are hooked before the existing networks are walked.
			// AddNetwork then hooks each network's sites and AddSite each site's units, so the
			// model is subscribed top-down.
			SiteManager.Networks.ItemAdded += new EventHandler<CollectionChangeEventArgs<INetwork>>(networks_NetworkAdded);
			SiteManager.Networks.ItemRemoved += new EventHandler<CollectionChangeEventArgs<INetwork>>(networks_NetworkRemoved);

			// Networks are added in NetworkName order using CompareTo, for example "East" before
			// "West".
			foreach (INetwork net in SiteManager.Networks.GetSorted(delegate(INetwork a, INetwork b) { return a.NetworkName.CompareTo(b.NetworkName); }))
			{
				this.AddNetwork(net);
			}
		}
		#endregion

		#region Properties
        
        /// <summary>
        /// Each of these reads the saved user setting of the same name on every call, so a changed
        /// setting is seen without rebuilding this manager.
        /// </summary>
        public static bool DisplayViewInNewWindow
        {
            get { return Properties.Settings.Default.DisplayViewInNewWindow; }
        }
        public static bool DisplaySiteOnSingleClick
        {
            get { return Properties.Settings.Default.DisplaySiteOnSingleClick; }
        }
        public static bool DisplayReportOnSingleClick
        {
            get { return Properties.Settings.Default.DisplayReportOnSingleClick; }
        }
        public static bool DisplayViewOnSingleClick
        {
            get { return Properties.Settings.Default.DisplayViewOnSingleClick; }
        }

		/// <summary>
		/// Returns only the first of the tree's selected nodes, or null when none is selected.
		/// </summary>
		public NavigatorNodeBase SelectedNode
		{
			get
			{
				if (m_myTreeView.SelectedNodes.Count <= 0)
					return null;
				else
					return (NavigatorNodeBase)m_myTreeView.SelectedNodes[0];
			}
		}
		#endregion
		#region Methods
		#region Utility Methods

		/// <summary>
		/// Appends node after the parent's existing children without looking at Position. When it
		/// is the parent's first child, the parent is expanded so the new node is visible.
		/// </summary>
		private static void AddNode(UltraTreeNode node, NavigatorNodeBase parentNode)
		{
			parentNode.Nodes.Add(node);
			if (parentNode.Nodes.Count == 1)
			{
				parentNode.ExpandAll();
			}
		}

		/// <summary>
		/// Depth-first search of the whole subtree for a TNode whose NodeData is the very same
		/// object as data, since == on a class-constrained type compares references. Returns the
		/// first match in tree order, or null.
		/// </summary>
		private TNode FindNode<TNode, TData>(TreeNodesCollection parentCollection, TData data)
			where TNode : DataNodeBase<TData>
			where TData : class
		{
			TNode retNode = default(TNode);
			foreach (UltraTreeNode node in parentCollection)
			{
				TNode nav = node as TNode;
				if (nav != null && nav.NodeData == data)
				{
					retNode = nav;
					break;
				}
				else
				{
					// A node that is not a match, including a TNode holding other data, is still
					// searched below, so units nested in network and category nodes are found from
					// any root.
					if (node.Nodes.Count > 0)
					{
						retNode = FindNode<TNode, TData>(node.Nodes, data);
						if (retNode != null)
						{
							break;
						}
					}
				}
			}
			return retNode;
		}

		/// <summary>
		/// String variant of the search. NodeData is compared case-insensitively under the current
		/// culture, so "C:\Views\A.cv" matches "c:\views\a.cv" whatever casing a file event
		/// reports.
		/// </summary>
		private TNode FindNode<TNode>(TreeNodesCollection parentCollection, string data)
			where TNode : DataNodeBase<string>
		{
			TNode retNode = default(TNode);
			foreach (UltraTreeNode node in parentCollection)
			{
				TNode nav = node as TNode;
				if (nav != null && nav.NodeData.Equals(data, StringComparison.CurrentCultureIgnoreCase))
				{
					retNode = nav;
					break;
				}
				else
				{
					if (node.Nodes.Count > 0)
					{
						retNode = FindNode<TNode>(node.Nodes, data);
						if (retNode != null)
						{
							break;
						}
					}
				}
			}
			return retNode;
		}

		/// <summary>
		/// Finds the first FolderNode anywhere below parentCollection whose Text equals text,
		/// case-sensitively. Because it recurses, CreateCategory reuses a same-named folder even
		/// when it sits deeper than the direct children.
		/// </summary>
		private FolderNode FindFolderNode(TreeNodesCollection parentCollection, String text)
		{
			FolderNode retNode = null;
			foreach (NavigatorNodeBase node in parentCollection)
			{
				FolderNode folderNode = node as FolderNode;
				if (folderNode != null && folderNode.Text == text)
				{
					retNode = folderNode;
					break;
				}
				else
				{
					if (node.Nodes.Count > 0)
					{
						retNode = FindFolderNode(node.Nodes, text);
						if (retNode != null)
						{
							break;
						}
					}
				}
			}
			return retNode;
		}

		/// <summary>
		/// Removes every FolderNode left with no children, working bottom-up through the whole
		/// subtree.
		/// </summary>
		private void RemoveEmptyCategories(TreeNodesCollection parentCollection)
		{
			// Walks backwards so removing the node at index i does not shift the entries still to
			// be visited.
			for (int i = parentCollection.Count - 1; i >= 0; i--)
			{
				// Children are cleaned first, so a folder holding only empty folders is itself
				// empty by the time it is checked. For example, in A/B with B empty, B is removed,
				// then A.
				if (parentCollection[i].Nodes.Count > 0)
				{
					RemoveEmptyCategories(parentCollection[i].Nodes);
				}

				FolderNode folderNode = parentCollection[i] as FolderNode;
				if (folderNode != null && folderNode.Nodes.Count == 0)
				{
					folderNode.Remove();
				}
			}
		}
		#endregion

		#region UpdateFiles
		/// <summary>
		/// Clears only the custom view root and re-reads the given folder. The watcher keeps
		/// watching the folder it was created with.
		/// </summary>
		public void ReloadCustomViews(String path)
		{
			m_customViewRoot.Nodes.Clear();
			LoadCurrentViews(path);
		}
		private void LoadCurrentViews(String path)
		{
			String currentPath = "*.cv";
			foreach (String customViewFile in Directory.GetFiles(path, currentPath))
			{
				// The full file path becomes the node's NodeData, which the file handlers later
				// match against.
				CustomViewNode node = new CustomViewNode(customViewFile);
				NavigatorManager.AddNode(node, m_customViewRoot);
			}
		}

		private void LoadCurrentReports(String path)
		{
			String currentPath = "*.report";
			foreach (String reportFile in Directory.GetFiles(path, currentPath))
			{
				ReportNode node = new ReportNode(reportFile);
				NavigatorManager.AddNode(node, m_reportRoot);
			}
		}
		#endregion

		#region UpdateUnits

		/// <summary>
		/// Dispatches on runtime type to the matching AddUnitNode overload. The Arc16Unit types
		/// from the Arc16 and ArcPlus namespaces are distinct types. A unit of none of these types
		/// gets no node but still gets alarm and maintenance handlers.
		/// </summary>
		private void AddUnitNode(IUnit unit)
		{
			if( unit is ArcUnit )
			{
				AddUnitNode((ArcUnit)unit);
			}
			else if( unit is SnmpUnit )
			{
				AddUnitNode((SnmpUnit)unit);
			}
			else if( unit is GscUnit )
			{
				AddUnitNode((GscUnit)unit);
			}
			else if( unit is ValreVex.RemoteControls.Arc16.Arc16Unit )
			{
				AddUnitNode((ValreVex.RemoteControls.Arc16.Arc16Unit) unit);
			}
			else if( unit is ArcSoloUnit )
			{
				AddUnitNode((ArcSoloUnit) unit);
			}
			else if( unit is ArcherUnit )
			{
				AddUnitNode((ArcherUnit) unit);
			}

			// NewAlarm, AlarmCleared and AlarmRemoved share one handler, which only refreshes the
			// owning unit's icon.
			unit.AlarmList.NewAlarm += new EventHandler<AlarmEventArgs>(AlarmList_NewAlarm);
			unit.AlarmList.AlarmCleared += new EventHandler<AlarmEventArgs>(AlarmList_NewAlarm);
			unit.AlarmList.AlarmRemoved += new EventHandler<AlarmEventArgs>(AlarmList_NewAlarm);
			unit.AlarmList.AllAlarmsCleared += new EventHandler(AlarmList_AllAlarmsCleared);
			unit.MaintenanceModeChanged += new EventHandler(unit_MaintenanceModeChanged);
		}
		private void RemoveUnit(IUnit unit)
		{
			// Searches from the top of the tree because unit nodes live under Sites or under
			// Network Devices.
			UnitNodeBase unitNode = FindNode<UnitNodeBase, IUnit>(m_myTreeView.Nodes, unit);
			if( unitNode != null )
			{
				unitNode.Remove();
			}
			// Removing with new delegate instances works because delegates compare equal by target
			// and method. These mirror the subscriptions made in AddUnitNode.
			unit.AlarmList.NewAlarm -= new EventHandler<AlarmEventArgs>(AlarmList_NewAlarm);
			unit.AlarmList.AlarmCleared -= new EventHandler<AlarmEventArgs>(AlarmList_NewAlarm);
			unit.AlarmList.AlarmRemoved -= new EventHandler<AlarmEventArgs>(AlarmList_NewAlarm);
			unit.AlarmList.AllAlarmsCleared -= new EventHandler(AlarmList_AllAlarmsCleared);
			unit.MaintenanceModeChanged -= new EventHandler(unit_MaintenanceModeChanged);
			// Removing a unit can leave its category folders empty, so they are pruned afterwards.
			RemoveEmptyCategories(m_networkRoot.Nodes);
		}

		/// <summary>
		/// SNMP units go under Network Devices rather than under a network or category. The icon is
		/// set after the node is in the tree.
		/// </summary>
		private void AddUnitNode(SnmpUnit unit)
		{
			SnmpUnitNode unitNode = new SnmpUnitNode(unit);
			m_networkDevicesRoot.Nodes.Add(unitNode);
			unitNode.SetIcon();
		}

		private void AddUnitNode(ArcUnit unit)
		{
			// The parent is the category chain from the unit's Hierarchy under its network node.
			// If no network node is found and Hierarchy is non-empty, GetBottomCategoryNode starts
			// from the Sites root instead.
			NavigatorNodeBase parentNode = GetBottomCategoryNode(unit, FindNode<NetworkNodeBase, INetwork>(m_networkRoot.Nodes, unit.MySite.MyNetwork));
			NavigatorNodeBase unitNode = null;
			// ArcPlusUnit is tested before the ArcPlus Arc16Unit, and any other ArcUnit type gets
			// no node.
			if (unit is ArcPlusUnit)
			{
				unitNode = new ArcPlusNode((ArcPlusUnit)unit);
			}
			else if (unit is ValreVex.RemoteControls.ArcPlus.Arc16Unit)
			{
				unitNode = new Arc16UnitNode((ValreVex.RemoteControls.ArcPlus.Arc16Unit)unit);
			}
			if (unitNode != null)
			{
				// Position 0 places the unit before the first sibling whose Position is 0 or more.
				unitNode.Position = 0;
				InsertNode(unitNode, parentNode);
			}
		}

		/// <summary>
		/// Native Arc16, ArcSolo and Archer units go directly under their network node, with no
		/// category folders. If the network node is missing, the unit is not shown.
		/// </summary>
		private void AddUnitNode(ValreVex.RemoteControls.Arc16.Arc16Unit unit)
		{
			NetworkNodeBase parentNode = FindNode<NetworkNodeBase, INetwork>(m_networkRoot.Nodes, unit.MySite.MyNetwork);
			if (parentNode != null)
			{
				InsertNode(new NativeArc16UnitNode(unit), parentNode);
			}
		}
        
        private void AddUnitNode(ArcSoloUnit unit)
        {
            NetworkNodeBase parentNode = FindNode<NetworkNodeBase, INetwork>(m_networkRoot.Nodes, unit.MySite.MyNetwork);
            if (parentNode != null)
            {
                InsertNode(new ArcSoloNode(unit), parentNode);
            }
        }

        private void AddUnitNode(ArcherUnit unit)
        {
            NetworkNodeBase parentNode = FindNode<NetworkNodeBase, INetwork>(m_networkRoot.Nodes, unit.MySite.MyNetwork);
            if (parentNode != null)
            {
                InsertNode(new ArcherNode(unit), parentNode);
            }
        }

		private void AddUnitNode(GscUnit unit)
		{
			// GSC128Server units never get a node.
			if (unit.Alias.UnitType == ValreVex.RemoteControls.Gsc.Protocol.UnitType.GSC128Server)
			{
				return;
			}
			// GSC units hang under their site node, found by reference to unit.MySite. No node is
			// made if that site node does not exist.
			GscSiteNode siteNode = FindNode<GscSiteNode, GscSite>(m_networkRoot.Nodes, unit.MySite);
			if( siteNode != null )
			{
				GscUnitNode unitNode = new GscUnitNode(unit);
				// Using the unit number as Position keeps siblings in unit-number order. With
				// units 1 and 3 present, unit 2 is inserted before 3.
				unitNode.Position = unit.UnitNumber;
				InsertNode(unitNode, siteNode);
			}
		}

		/// <summary>
		/// Moves an existing ARC unit node to match its current name and Hierarchy. The node is
		/// detached, reinserted under the recomputed category, and its selection is restored.
		/// </summary>
		private void UpdateUnitNode(ArcUnit unit)
		{
			UnitNodeBase updateMeNode = FindNode<UnitNodeBase, IUnit>(m_networkRoot.Nodes, unit);
			if (updateMeNode == null)
			{
				return;
			}
			// Selection is read before Remove, since detaching the node can clear it.
			Boolean selected = updateMeNode.Selected;
			updateMeNode.Text = unit.ToString();
			try
			{
				// Suspends AfterSelect during the remove, reinsert and reselect, and finally
				// clears the flag even if insertion throws.
				m_suspendUpdateView = true;
				updateMeNode.Remove();
				NavigatorNodeBase parentNode = GetBottomCategoryNode(unit, FindNode<NetworkNodeBase, INetwork>(m_networkRoot.Nodes, unit.MySite.MyNetwork));
				InsertNode(updateMeNode, parentNode);
				if (selected)
				{
					updateMeNode.Selected = true;
				}
			}
			finally
			{
				m_suspendUpdateView = false;
			}
		}
		#endregion
		#region InsertNode
		/// <summary>
		/// Returns the deepest category folder for the unit's Hierarchy, creating missing ones.
		/// With an empty Hierarchy it returns parentNode unchanged, which may be null.
		/// </summary>
		private NavigatorNodeBase GetBottomCategoryNode<T>(T unit, NavigatorNodeBase parentNode)
			where T : ISupportsHierarchy
		{
			if (String.IsNullOrEmpty(unit.Hierarchy))
			{
				return parentNode;
			}
			// The first and last split pieces are skipped. "/North/Room1/" splits into "",
			// "North", "Room1", "", so the loop runs i = 1 to 2 and builds North, then Room1
			// inside it.
			String[] categories = unit.Hierarchy.Split("/".ToCharArray());
			if (parentNode == null)
			{
				parentNode = m_networkRoot;
			}
			// start is 1, the separator's length.
			int start = "/".Length;
			if (categories.Length > start)
			{
				for (int i = start; i < categories.Length - start; i++)
				{
					String category = categories[i];
					parentNode = CreateCategory(parentNode, category, 0);
				}
			}
			return parentNode;
		}
		/// <summary>
		/// Returns the folder named category under parentNode, creating it at the given position
		/// when FindFolderNode finds none.
		/// </summary>
		private FolderNode CreateCategory(NavigatorNodeBase parentNode, String category, int position)
		{
			//See If Category Exists
			FolderNode newParent = FindFolderNode(parentNode.Nodes, category);
			if (newParent == null)
			{
				newParent = new FolderNode(category);
				newParent.Position = position;
				InsertNode(newParent, parentNode);
			}
			return newParent;
		}

		/// <summary>
		/// Inserts newNode before the first child whose Position is greater or equal, else appends
		/// it. Children at 0, 2, 5 plus a new node at 3 end as 0, 2, 3, 5, and a new node at 2 goes
		/// before the existing 2.
		/// </summary>
		private static void InsertNode(NavigatorNodeBase newNode, NavigatorNodeBase parentNode)
		{
			Boolean success = false;
			foreach (NavigatorNodeBase node in parentNode.Nodes)
			{
				if (node.Position >= newNode.Position)
				{
					// Inserting inside the foreach works only because the loop breaks right after.
					parentNode.Nodes.Insert(node.Index, newNode);
					success = true;
					break;
				}
			}
			if (!success)
			{
				parentNode.Nodes.Add(newNode);
			}
			// As in AddNode, the parent is expanded when this is its first child.
			if (parentNode.Nodes.Count == 1)
			{
				parentNode.ExpandAll();
			}
		}
		#endregion

		#region UpdateSites
		/// <summary>
		/// Refreshes the text and icon of each unit node of the site, iterating under the
		/// collection's reader lock, which the using block releases even if a lookup throws. GSC
		/// sites also refresh their own site node icon.
		/// </summary>
		private void UpdateSiteIcons(IRemoteControlSite site)
		{
			NavigatorNodeBase unitNode;
			using (site.Units.CreateReaderLock())
			{
				foreach (IUnit unit in site.Units)
				{
					unitNode = FindNode<UnitNodeBase, IUnit>(m_networkRoot.Nodes, unit);
					if (unitNode != null)
					{
						unitNode.Text = unit.ToString();
						unitNode.SetIcon();
					}
				}
			}
			if( site is GscSite )
			{
				unitNode = FindNode<GscSiteNode, GscSite>(m_networkRoot.Nodes, (GscSite)site);
				if( unitNode != null )
				{
					unitNode.SetIcon();
				}
			}
		}

		private void AlarmConditionChanged(IAlarmList list)
		{
			// The whole tree is searched because the unit may be an SNMP unit under Network
			// Devices.
			UnitNodeBase alarmUnit = FindNode<UnitNodeBase, IUnit>(m_myTreeView.Nodes, list.MyUnit);
			if (alarmUnit != null)
			{
				alarmUnit.SetIcon();
				// A GSC site node's icon is refreshed too whenever one of its unit nodes changes.
				if( alarmUnit is GscUnitNode )
				{
					GscSiteNode siteNode = alarmUnit.Parent as GscSiteNode;
					if( siteNode != null )
					{
						siteNode.SetIcon();
					}
				}
			}
		}

		/// <summary>
		/// Re-places every unit of an ARC site and then prunes emptied folders.
		/// ObjectDisposedException is ignored, so a site or tree disposed mid-update ends the work
		/// quietly.
		/// </summary>
		private void UpdateCategories(ArcSite site)
		{
			try
			{
				using (site.Units.CreateReaderLock())
				{
					// The foreach casts each unit to ArcUnit.
					foreach (ArcUnit unit in site.Units)
					{
						UpdateUnitNode(unit);
					}
				}
				RemoveEmptyCategories(m_networkRoot.Nodes);
			}
			catch (ObjectDisposedException)
			{
			}
		}

		#endregion

		/// <summary>
		/// Hooks the network's site and name events, adds a network node for the four network types
		/// handled here, then adds its sites. Other networks, GSC included, get no network node,
		/// and GSC sites get their own node in AddSite.
		/// </summary>
		private void AddNetwork(INetwork network)
		{
			network.Sites.ItemAdded += new EventHandler<CollectionChangeEventArgs<IRemoteControlSite>>(net_SiteAdded);
			network.Sites.RemovingItem += new EventHandler<CollectionChangeEventArgs<IRemoteControlSite>>(net_RemovingSite);
			network.NetworkNameChanged += new EventHandler<NetworkNameChangedEventArgs>(net_NetworkNameChanged);
			if (network is ArcPlusNetwork)
			{
				ArcPlusNetworkNode netNode = new ArcPlusNetworkNode((ArcPlusNetwork)network);
				NavigatorManager.AddNode(netNode, m_networkRoot);
			}
			else if (network is Arc16Network)
			{
				Arc16NetworkNode netNode = new Arc16NetworkNode((Arc16Network)network);
				NavigatorManager.AddNode(netNode, m_networkRoot);
			}
			else if (network is ArcherNetwork)
			{
				ArcherNetworkNode netNode = new ArcherNetworkNode((ArcherNetwork)network);
				NavigatorManager.AddNode(netNode, m_networkRoot);
			}
			else if (network is ArcSoloNetwork)
			{
				ArcSoloNetworkNode netNode = new ArcSoloNetworkNode((ArcSoloNetwork)network);
				NavigatorManager.AddNode(netNode, m_networkRoot);
			}
			// Sites are added in ToString order.
			foreach (IRemoteControlSite site in network.Sites.GetSorted(delegate(IRemoteControlSite a, IRemoteControlSite b) { return a.ToString().CompareTo(b.ToString()); }))
			{
				AddSite(site);
			}
		}
		/// <summary>
		/// The network node is removed together with all nodes below it.
		/// </summary>
		private void RemoveNetwork(INetwork net)
		{
			NetworkNodeBase netNode = FindNode<NetworkNodeBase, INetwork>(m_networkRoot.Nodes, net);
			if ( netNode != null )
			{
				netNode.Remove();
			}
		}

		/// <summary>
		/// Hooks a site and adds its units. ARC sites also have their configuration synchronizer
		/// and link status watched. GSC sites get a site node with Position 0, placed by their
		/// Hierarchy under the Sites root.
		/// </summary>
		private void AddSite(IRemoteControlSite site)
		{
			if (site is ArcSite)
			{
				ArcSite arc = (ArcSite)site;
				arc.ConfigurationSynchronizer.ConfigurationChanged += new EventHandler(ConfigurationSynchronizer_ConfigurationChanged);
				arc.Arc16LinkStatusChanged +=new EventHandler(arcSite_Arc16LinkStatusChanged);
			}
			else if (site is GscSite)
			{
				GscSite gsc = (GscSite)site;
				GscSiteNode siteNode = new GscSiteNode(gsc);
				siteNode.Position = 0;
				InsertNode(siteNode, GetBottomCategoryNode(gsc, m_networkRoot));
			}
			site.ConnectionStateChanged += new EventHandler<ConnectionStateChangedEventArgs>(site_BasicConnectionStateChanged);
			site.ConfigurationChanged += new EventHandler(site_ConfigurationChanged);
			site.Units.ItemAdded += new EventHandler<CollectionChangeEventArgs<IUnit>>(Units_UnitAdded);
			site.Units.RemovingItem += new EventHandler<CollectionChangeEventArgs<IUnit>>(Units_RemovingUnit);

			// Units are added in ToString order, each through the type dispatch in
			// AddUnitNode(IUnit).
			foreach (IUnit unit in site.Units.GetSorted(delegate(IUnit a, IUnit b) { return a.ToString().CompareTo(b.ToString()); }))
			{
				AddUnitNode(unit);
			}
		}

		/// <summary>
		/// Undoes AddSite. Handlers come off first, then each unit is removed under the reader
		/// lock, and last the GSC site node.
		/// </summary>
		private void RemoveSite(IRemoteControlSite site)
		{
			if (site is ArcSite)
			{
				ArcSite arc = (ArcSite)site;
				arc.ConfigurationSynchronizer.ConfigurationChanged -= new EventHandler(ConfigurationSynchronizer_ConfigurationChanged);
				arc.Arc16LinkStatusChanged -= new EventHandler(arcSite_Arc16LinkStatusChanged);
			}
			site.ConnectionStateChanged -= new EventHandler<ConnectionStateChangedEventArgs>(site_BasicConnectionStateChanged);
			site.ConfigurationChanged -= new EventHandler(site_ConfigurationChanged);
			site.Units.ItemAdded -= new EventHandler<CollectionChangeEventArgs<IUnit>>(Units_UnitAdded);
			site.Units.RemovingItem -= new EventHandler<CollectionChangeEventArgs<IUnit>>(Units_RemovingUnit);

			using (site.Units.CreateReaderLock())
			{
				foreach (IUnit unit in site.Units)
				{
					RemoveUnit(unit);
				}
			}

			if (site is GscSite)
			{
				GscSiteNode siteNode = FindNode<GscSiteNode, GscSite>(m_networkRoot.Nodes, (GscSite)site);
				siteNode.Remove();
			}
		}

		/// <summary>
		/// Selects the custom view node whose path matches data, ignoring case, without running
		/// AfterSelect. The handler is detached around the assignment, and m_lastSelectedNode is
		/// set so a later click on the same node does not redisplay it. Off the tree's thread, it
		/// re-posts itself.
		/// </summary>
		public void SetSelectedView(String data)
		{
			if (m_myTreeView.InvokeRequired)
			{
				m_myTreeView.BeginInvoke(new SetSelectedViewHandler(this.SetSelectedView), data);
				return;
			}
			DataNodeBase<String> nodeToSelect = FindNode<DataNodeBase<String>>(m_customViewRoot.Nodes, data);
			if (nodeToSelect != null)
			{
				m_myTreeView.AfterSelect -= new AfterNodeSelectEventHandler(m_myTreeView_AfterSelect);
				nodeToSelect.Selected = true;
				m_lastSelectedNode = nodeToSelect;
				m_myTreeView.AfterSelect += new AfterNodeSelectEventHandler(m_myTreeView_AfterSelect);
			}
		}
		#region EventHandlers

#region SiteManagerEvents

		/// <summary>
		/// Handlers from here on may be raised on other threads. Each re-posts itself with the same
		/// arguments through BeginInvoke and returns at once; the tree work runs when the call
		/// reaches the tree's thread.
		/// </summary>
		private void networks_NetworkAdded(object sender, CollectionChangeEventArgs<INetwork> e)
		{
			if (m_myTreeView.InvokeRequired)
			{
				m_myTreeView.BeginInvoke(new EventHandler<CollectionChangeEventArgs<INetwork>>(this.networks_NetworkAdded), sender, e);
				return;
			}
			this.AddNetwork(e.Item);
		}

		private void networks_NetworkRemoved(object sender, CollectionChangeEventArgs<INetwork> e)
		{
			if (m_myTreeView.InvokeRequired)
			{
				m_myTreeView.BeginInvoke(new EventHandler<CollectionChangeEventArgs<INetwork>>(this.networks_NetworkRemoved), sender, e);
				return;
			}
			this.RemoveNetwork(e.Item);
		}
		#endregion

		#region Network Events

		private void net_SiteAdded(object sender, CollectionChangeEventArgs<IRemoteControlSite> e)
		{
			if (m_myTreeView.InvokeRequired)
			{
				m_myTreeView.BeginInvoke(new EventHandler<CollectionChangeEventArgs<IRemoteControlSite>>(net_SiteAdded), sender, e);
				return;
			}
			AddSite(e.Item);
		}

		private void net_RemovingSite(object sender, CollectionChangeEventArgs<IRemoteControlSite> e)
		{
			if (m_myTreeView.InvokeRequired)
			{
				m_myTreeView.BeginInvoke(new EventHandler<CollectionChangeEventArgs<IRemoteControlSite>>(net_RemovingSite), sender, e);
				return;
			}
			RemoveSite(e.Item);
		}
		#endregion
		#region Site Events

		private void Units_UnitAdded(object sender, CollectionChangeEventArgs<IUnit> e)
		{
			if (m_myTreeView.InvokeRequired)
			{
				m_myTreeView.BeginInvoke(new EventHandler<CollectionChangeEventArgs<IUnit>>(Units_UnitAdded), sender, e);
				return;
			}
			AddUnitNode(e.Item);
		}

		private void Units_RemovingUnit(object sender, CollectionChangeEventArgs<IUnit> e)
		{
			if (m_myTreeView.InvokeRequired)
			{
				m_myTreeView.BeginInvoke(new EventHandler<CollectionChangeEventArgs<IUnit>>(Units_RemovingUnit), sender, e);
				return;
			}
			RemoveUnit(e.Item);
		}

		/// <summary>
		/// Only SNMP sites are handled: their main unit node under Network Devices takes the unit's
		/// current ToString text.
		/// </summary>
		private void site_ConfigurationChanged(object sender, EventArgs e)
		{
			if (m_myTreeView.InvokeRequired)
			{
				m_myTreeView.BeginInvoke(new EventHandler(site_ConfigurationChanged), sender, e);
				return;
			}
			SnmpSite snmp = sender as SnmpSite;
			if (snmp != null)
			{
				SnmpUnitNode snmpNode = FindNode<SnmpUnitNode, IUnit>(m_networkDevicesRoot.Nodes, snmp.MainUnit);
				if (snmpNode != null)
				{
					snmpNode.Text = snmp.MainUnit.ToString();
				}
			}
		}

		/// <summary>
		/// Ignored once Dispose has run or while the tree is disposed or disposing. ARC sites that
		/// have just connected also get their categories rebuilt. The menu is toggled in finally on
		/// every path, the early return included.
		/// </summary>
		private void site_BasicConnectionStateChanged(object sender, EventArgs e)
		{
			if (m_myTreeView.InvokeRequired)
			{
				m_myTreeView.BeginInvoke(new EventHandler(site_BasicConnectionStateChanged), sender, e);
				return;
			}
			try
			{
				if (m_shutdown || m_myTreeView.IsDisposed || m_myTreeView.Disposing)
				{
					return;
				}
				IRemoteControlSite site = (IRemoteControlSite)sender;
				UpdateSiteIcons(site);
				if (site is ArcSite && site.SiteConnectionState == SiteConnectionState.Connected)
				{
					UpdateCategories((ArcSite)site);
				}
			}
			catch (ObjectDisposedException)
			{
			}
			finally
			{
				m_mainForm.ToggleMenu();
			}
		}

		/// <summary>
		/// GSC networks have no network node, so the new name goes to the site node of the
		/// network's first site. Other networks rename their network node if it is found.
		/// </summary>
		public void net_NetworkNameChanged(object sender, NetworkNameChangedEventArgs e)
		{
			if (m_myTreeView.InvokeRequired)
			{
				m_myTreeView.BeginInvoke(new EventHandler<NetworkNameChangedEventArgs>(net_NetworkNameChanged), sender, e);
				return;
			}
			INetwork network = (INetwork)sender;
			if (network is GscNetwork)
			{
				GscSiteNode node = FindNode<GscSiteNode, GscSite>(m_networkRoot.Nodes, (GscSite)network.Sites[0]);
				node.Text = network.NetworkName;
			}
			else
			{
				NetworkNodeBase node = FindNode<NetworkNodeBase, INetwork>(m_networkRoot.Nodes, network);
				if (node != null)
				{
					node.Text = network.NetworkName;
				}
			}
		}
		#endregion
		#region Unit Events

		/// <summary>
		/// A maintenance change on a GSC unit refreshes every unit of its site, copied into a list
		/// first. Any other unit refreshes only its own node.
		/// </summary>
		private void unit_MaintenanceModeChanged(object sender, EventArgs e)
		{
			if (m_myTreeView.InvokeRequired)
			{
				m_myTreeView.BeginInvoke(new EventHandler(unit_MaintenanceModeChanged), sender, e);
				return;
			}
			IUnit changed = sender as IUnit;
			List<IUnit> updateUnits = new List<IUnit>();
			if (changed is GscUnit)
				updateUnits.AddRange(changed.MySite.Units);
			else
				updateUnits.Add(changed);
			foreach (IUnit unit in updateUnits)
			{
				UnitNodeBase node = FindNode<UnitNodeBase, IUnit>(m_myTreeView.Nodes, unit);
				if (node != null)
					node.SetIcon();
			}
		}
		#region Alarm Events

		/// <summary>
		/// Every alarm change, clear-all included, ends in AlarmConditionChanged for the list's
		/// owning unit.
		/// </summary>
		private void AlarmList_NewAlarm(object sender, AlarmEventArgs e)
		{
			if (m_myTreeView.InvokeRequired)
			{
				m_myTreeView.BeginInvoke(new EventHandler<AlarmEventArgs>(AlarmList_NewAlarm), sender, e);
				return;
			}
			AlarmConditionChanged((IAlarmList)sender);
		}

		private void AlarmList_AllAlarmsCleared(object sender, EventArgs e)
		{
			if (m_myTreeView.InvokeRequired)
			{
				m_myTreeView.BeginInvoke(new EventHandler(AlarmList_AllAlarmsCleared), sender, e);
				return;
			}
			AlarmConditionChanged((IAlarmList)sender);
		}
		#endregion
		#endregion
		#region Synchronizer / Unit Events
		/// <summary>
		/// The synchronizer's MySite is the ARC site whose unit categories are rebuilt.
		/// </summary>
		private void ConfigurationSynchronizer_ConfigurationChanged(object sender, EventArgs e)
		{
			if (m_myTreeView.InvokeRequired)
			{
				m_myTreeView.BeginInvoke(new EventHandler(ConfigurationSynchronizer_ConfigurationChanged), sender, e);
				return;
			}
			ConfigurationSynchronizer synch = (ConfigurationSynchronizer)sender;
			UpdateCategories(synch.MySite);
		}
		private void arcSite_Arc16LinkStatusChanged(object sender, EventArgs e)
		{
			if (m_myTreeView.InvokeRequired)
			{
				m_myTreeView.BeginInvoke(new EventHandler(arcSite_Arc16LinkStatusChanged), sender, e);
				return;
			}
			// Any exception while refreshing icons is swallowed.
			try
			{
				ArcSite site = sender as ArcSite;
				if( site != null )
				{
					UpdateSiteIcons(site);
				}
			}
			catch
			{
			}
		}

		#endregion
#endregion
#region Files

		/// <summary>
		/// Renames update the node in place. NodeData takes the new path, and Text takes the file
		/// name without extension, in the casing stored on disk.
		/// </summary>
		void file_Renamed(object sender, RenamedEventArgs e)
		{
			if (m_myTreeView.InvokeRequired)
			{
				m_myTreeView.BeginInvoke(new RenamedEventHandler(file_Renamed), sender, e);
				return;
			}
			// The sending watcher picks the root.
			RootNode root = m_fileRootNodes[(FileSystemWatcher)sender];
			if (root != null)
			{
				DataNodeBase<String> existingNode = FindNode<DataNodeBase<String>>(root.Nodes, e.OldFullPath);
				if (existingNode != null)
				{
					existingNode.NodeData = e.FullPath;
                    existingNode.Text = Path.GetFileNameWithoutExtension(GetCaseSensitiveFileName(e.FullPath));
				}
			}
		}

		void file_Created(object sender, FileSystemEventArgs e)
		{
			if (m_myTreeView.InvokeRequired)
			{
				m_myTreeView.BeginInvoke(new FileSystemEventHandler(file_Created), sender, e);
				return;
			}
			RootNode root = m_fileRootNodes[(FileSystemWatcher)sender];
			if (root != null)
			{
				// Skips files that already have a node, for example ones loaded at startup.
				DataNodeBase<String> existingNode = FindNode<DataNodeBase<String>>(root.Nodes, e.FullPath);
				if (existingNode == null)
				{
					UltraTreeNode node = null;
					// Any root other than custom views gets a ReportNode.
					if (root == m_customViewRoot)
					{
						node = new CustomViewNode(e.FullPath);
					}
					else
					{
						node = new ReportNode(e.FullPath);
					}
					if (node != null)
					{
						NavigatorManager.AddNode(node, root);
					}
				}
			}
		}

		void file_Deleted(object sender, FileSystemEventArgs e)
		{
			if (m_myTreeView.InvokeRequired)
			{
				m_myTreeView.BeginInvoke(new FileSystemEventHandler(file_Deleted), sender, e);
				return;
			}
			RootNode root = m_fileRootNodes[(FileSystemWatcher)sender];
			if (root != null)
			{
				DataNodeBase<String> existingNode = FindNode<DataNodeBase<String>>(root.Nodes, e.FullPath);
				if (existingNode != null)
				{
					existingNode.Remove();
				}
			}
		}

        /// <summary>
        /// Changed handler for the custom views watcher only. Its events are off for the duration
        /// of file_Changed and back on in finally, even if that call throws.
        /// </summary>
        void customViewFileWatcher(object sender, FileSystemEventArgs e)
        {
            try
            {
                m_customViewFileWatcher.EnableRaisingEvents = false;
                file_Changed(sender, e);
            }
            finally
            {
                m_customViewFileWatcher.EnableRaisingEvents = true;
            }
        }

		/// <summary>
		/// A changed file is redisplayed only when its CustomViewNode is the selected node. In
		/// every case the path is passed to ReloadCustomViewWindow.
		/// </summary>
		void file_Changed(object sender, FileSystemEventArgs e)
		{
			if (m_myTreeView.InvokeRequired)
			{
				m_myTreeView.BeginInvoke(new FileSystemEventHandler(file_Changed), sender, e);
				return;
			}
			RootNode root = m_fileRootNodes[(FileSystemWatcher)sender];
			if (root != null)
			{
				CustomViewNode node = FindNode<CustomViewNode>(root.Nodes, e.FullPath);
				if (node != null && node.Selected)
				{
					node.DisplayNode(m_mainForm);
				}
			}
			else
			{
				IDisplayableNode customViewNode = this.SelectedNode as IDisplayableNode;
				if (customViewNode != null && customViewNode.CustomViewFile.Equals(e.FullPath, StringComparison.InvariantCultureIgnoreCase))
				{
					customViewNode.DisplayNode(m_mainForm);
				}
			}
			m_mainForm.ReloadCustomViewWindow(e.FullPath);
		}
#endregion

#region TreeEvents
		/// <summary>
		/// Expand and collapse both let the node react through HandleExpandChange, and errors are
		/// logged rather than raised.
		/// </summary>
		void m_myTreeView_AfterCollapse(object sender, NodeEventArgs e)
		{
			try
			{
				((NavigatorNodeBase)e.TreeNode).HandleExpandChange();
			}
			catch (Exception error)
			{
				ValreVex.Core.ApplicationEvents.ApplicationLog.WriteEntry(error);
			}
		}

		void m_myTreeView_AfterExpand(object sender, NodeEventArgs e)
		{
			try
			{
				((NavigatorNodeBase)e.TreeNode).HandleExpandChange();
			}
			catch (Exception error)
			{
				ValreVex.Core.ApplicationEvents.ApplicationLog.WriteEntry(error);
			}
		}

		/// <summary>
		/// Reacts to a user selection. It clears the default view, displays single-click nodes,
		/// clears the panel when a file-backed node's file is gone, and points the macro panel at
		/// the selected unit.
		/// </summary>
		void m_myTreeView_AfterSelect(object sender, SelectEventArgs e)
		{
			NavigatorNodeBase newLastSelectedNode = null;
			try
			{
				// While suspended, newLastSelectedNode is still null, so finally sets
				// m_lastSelectedNode to null and still calls ToggleMenu.
				if (m_suspendUpdateView)
				{
					return;
				}

				Cursor.Current = Cursors.WaitCursor;
				NavigatorNodeBase newSelectedNode = (e.NewSelections.Count > 0) ? (NavigatorNodeBase)e.NewSelections[0] : null;
				newLastSelectedNode = newSelectedNode;
				// Selecting the node already shown returns before any view change, and finally
				// stores the same node again.
				if (newSelectedNode == m_lastSelectedNode)
				{
					return;
				}

				m_mainForm.ClearDefaultView();
				IDisplayableNode displayNode = newSelectedNode as IDisplayableNode;
				if (displayNode != null && displayNode.DisplayOnSingleClick)
				{
					m_mainForm.ClearMainPanel();
					displayNode.DisplayNode(m_mainForm);
				}
				else
				{
					DataNodeBase<String> dataNode = newSelectedNode as DataNodeBase<String>;
					// Only DataNodeBase<String> nodes carry a path to check; other nodes leave the
					// panel as it is.
					if (dataNode != null && !File.Exists(dataNode.NodeData))
					{
						//This mean that we are viewing a file that doesn't exist anymore, so we'll need to clear the view.
						m_mainForm.ClearMainPanel();
					}
				}
				if( newSelectedNode is UnitNodeBase )
				{
					// The macro panel gets the unit's NodeData as ISupportsMacros, which is null
					// when the unit does not implement it. Any non-unit selection passes null.
					m_mainForm.mlMacros.SetUnit(((UnitNodeBase)newSelectedNode).NodeData as ISupportsMacros);
				}
				else
				{
					m_mainForm.mlMacros.SetUnit(null);
				}
			}
			catch (Exception error)
			{
				ValreVex.Core.ApplicationEvents.ApplicationLog.WriteEntry(error);
			}
			finally
			{
				// Recorded even when an exception was logged, so the next selection compares
				// against this node.
				m_lastSelectedNode = newLastSelectedNode;
				m_mainForm.ToggleMenu();
				Cursor.Current = Cursors.Default;
			}
		}

		/// <summary>
		/// Double click displays only nodes that do not already display on single click. OleDb
		/// errors are shown to the user under a report error title and also logged.
		/// </summary>
		void m_myTreeView_DoubleClick(object sender, EventArgs e)
		{
			try
			{
				if (m_myTreeView.SelectedNodes.Count > 0)
				{
					IDisplayableNode displayNode = m_myTreeView.SelectedNodes[0] as IDisplayableNode;
					if (displayNode != null && !displayNode.DisplayOnSingleClick)
					{
						displayNode.DisplayNode(m_mainForm);
					}
				}
			}
			catch (OleDbException oleEx)
			{
				MessageBox.Show(oleEx.Message, "Error running report", MessageBoxButtons.OK, MessageBoxIcon.Error);
				ValreVex.Core.ApplicationEvents.ApplicationLog.WriteEntry(oleEx);
			}
			catch (Exception error)
			{
				ValreVex.Core.ApplicationEvents.ApplicationLog.WriteEntry(error);
			}
			finally
			{
				m_mainForm.ToggleMenu();
			}
		}

		/// <summary>
		/// A right click selects the node under the pointer first, which raises AfterSelect. It
		/// then opens the popup named by the node's ContextMenuKey at the cursor's screen position.
		/// </summary>
		void m_myTreeView_MouseUp(object sender, MouseEventArgs e)
		{
			try
			{
				if (e.Button == MouseButtons.Right)
				{
					UltraTreeNode node = m_myTreeView.GetNodeFromPoint(e.X, e.Y);
					if (node != null)
					{
						if (!node.Selected)
						{
							node.Selected = true;
						}
						INodeSupportsContextMenu myNode = node as INodeSupportsContextMenu;
						if (myNode != null)
						{
							m_mainForm.utbMain.ShowPopup(myNode.ContextMenuKey, Cursor.Position);
						}
					}
				}
			}
			catch (Exception error)
			{
				ValreVex.Core.ApplicationEvents.ApplicationLog.WriteEntry(error);
			}
			finally
			{
				m_mainForm.ToggleMenu();
			}
		}

		/// <summary>
		/// The tooltip is replaced only when its text changes, so moving within one node does not
		/// restart it. Over a node without a tip, or over empty space, all tips are removed.
		/// </summary>
		void m_myTreeView_MouseMove(object sender, MouseEventArgs e)
		{
			String newTip = String.Empty;
			INodeSupportsToolTip node = m_myTreeView.GetNodeFromPoint(e.X, e.Y) as INodeSupportsToolTip;
			if (node != null)
			{
				newTip = node.GetToolTip();
			}
			if (!String.IsNullOrEmpty(newTip))
			{
				if (m_toolTip.GetToolTip(m_myTreeView) != newTip)
				{
					m_toolTip.SetToolTip(m_myTreeView, newTip);
				}
			}
			else
			{
				m_toolTip.RemoveAll();
			}
		}
		#endregion
		#region Delegates
		private delegate void SetSelectedViewHandler(String data);
		#endregion

		/// <summary>
		/// Returns the path with the file name in the casing stored on disk. It lists the directory
		/// using the name as search pattern and takes the first hit, so "C:\Views\main.cv" with
		/// Main.cv on disk gives "C:\Views\Main.cv". With no match, indexing the empty array
		/// throws.
		/// </summary>
		public static String GetCaseSensitiveFileName(String path)
		{
			try
			{
				return Directory.GetFiles(Path.GetDirectoryName(path), Path.GetFileName(path))[0];
			}
			catch //any error in locating the file will return the same path that was passed in.
			{
				return path;
			}
		}

		#endregion

		#region IDisposable Implementation
		/// <summary>
		/// m_shutdown is set first so connection callbacks already queued with BeginInvoke return
		/// without touching the tree. Each watcher stops raising events before it is disposed, and
		/// the tooltip component is disposed last.
		/// </summary>
		public void Dispose()
		{
			m_shutdown = true;
			if (this.m_customViewFileWatcher != null)
			{
				m_customViewFileWatcher.EnableRaisingEvents = false;
				m_customViewFileWatcher.Dispose();
			}
			if (this.m_reportFileWatcher != null)
			{
				m_reportFileWatcher.EnableRaisingEvents = false;
				m_reportFileWatcher.Dispose();
			}
			m_toolTip.Dispose();
		}
		#endregion
	}
}
