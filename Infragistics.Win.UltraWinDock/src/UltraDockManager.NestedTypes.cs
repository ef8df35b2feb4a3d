/*
 * Supplies nested helpers for the dock manager: keyboard navigation, per-user settings storage and
 * temporary MDI tab-stop changes. A per-thread message filter keeps weak references to the
 * registered managers. On a Ctrl+Tab key-down, it asks the first live manager that can show a
 * navigator to open one, unless some manager is already showing one. ShowNavigatorInternal raises
 * a cancelable event, builds the form and records that it is showing. MdiTabStopHelper records and
 * clears the TabStop of inactive MDI children, and Restore writes the recorded values back. The
 * settings class keeps the layout as either binary or XML user-scoped data.
 */
using System;


using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Design;
using System.Collections;
using System.Drawing.Drawing2D;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.ComponentModel.Design.Serialization;
using System.Runtime.Serialization;
using System.Security.Permissions;
using System.Configuration;
using System.Collections.Generic;

using Infragistics.Shared;
using Infragistics.Win;
using Infragistics.Win.UltraWinTabs;

namespace Infragistics.Win.UltraWinDock
{
    #region UltraDockManager

    /// <summary>Managers docking and sliding panes.</summary>
    /// <remarks>
    /// <p class="body">The <see cref="UltraDockManager"/> sits at the heart of all operations involved with providing a panel interface for content. The component manages the window viewing area and also owns the objects that control the behaviors that occur within the viewing area.</p>
    /// </remarks>
    public partial class UltraDockManager : UltraComponentControlManagerBase, IUltraLicensedComponent, ISupportInitialize, ISerializable, IDeserializationCallback, IImageListProvider, IPersistComponentSettings
    {
        #region CommonMenu struct

        /// <summary>
        /// Pairs a pane with the menu action to apply to it.
        /// </summary>
        private struct MenuItemInfo
        {
            public DockablePaneBase pane;
            public MenuItemAction action;
            internal MenuItemInfo(DockablePaneBase pane, MenuItemAction action)
            {
                this.action = action;
                this.pane = pane;
            }
        }

        #endregion // CommonMenu struct

        #region Navigator

        public void ShowNavigator()
        {
            // Passes false for both flags, so a call from code is treated as not user requested
            // and without Shift held.
            this.ShowNavigatorInternal(false, false);
        }

        private void ShowNavigatorInternal(bool userRequested, bool isShiftKeyDown)
        {
            // A second request while the navigator is up is ignored rather than rebuilding the
            // form.
            if (isShowingNavigator)
                return;

            // A form left from an earlier display is destroyed before a new one is built.
            if ( this.navigatorForm != null )
                this.DestroyNavigatorForm();

            BeforeNavigatorDisplayedEventArgs args = new BeforeNavigatorDisplayedEventArgs();
            FireEvent(DockManagerEventIds.BeforeNavigatorDisplayed, args);
            // Handlers of BeforeNavigatorDisplayed can cancel before any form is created.
            if (args.Cancel) return;

            this.navigatorForm = this.CreateNavigatorForm(userRequested, isShiftKeyDown);

            // CreateNavigatorForm may return null; the showing flag then stays false, so a later
            // request can try again.
            if (this.navigatorForm == null) return;

            this.navigatorForm.Show();

            // Set only after Show, so the filter treats the navigator as displayed only once it
            // exists.
            this.isShowingNavigator = true;
        }

        #endregion //Navigator

        #region MessageFilterManager class

        private delegate bool DoesPaneMeetCriteria(DockablePaneBase pane, object criteria);

        private class MessageFilterManager : IMessageFilter
        {
            /// <summary>
            /// Each thread gets its own instance, created lazily by the Instance getter, with its
            /// own manager list and filter registration.
            /// </summary>
            [ThreadStatic()]
            private static MessageFilterManager instance;
            /// <summary>
            /// Weak references keep a registration from holding a manager alive; entries whose
            /// target was collected are pruned during each scan.
            /// </summary>
            private List<WeakReference> managerList;
            /// <summary>
            /// Ensures the filter is added once, and removed only when the last manager
            /// unregisters.
            /// </summary>
            private bool isMessageFilterActive;

            private static MessageFilterManager Instance
            {
                get
                {
                    if (instance == null)
                        instance = new MessageFilterManager();

                    return instance;
                }
            }

            internal static void AddManager(UltraDockManager manager)
            {
                MessageFilterManager.Instance.AddDockManager(manager);
            }

            internal static void RemoveManager(UltraDockManager manager)
            {
                MessageFilterManager.Instance.RemoveDockManager(manager);
            }

            private MessageFilterManager()
            {
            }

            /// <summary>
            /// The list is scanned from the end so RemoveAt never shifts an entry that has not been
            /// visited yet. Collected entries are dropped on the way, and a manager already present
            /// is not added twice.
            /// </summary>
            private void AddDockManager(UltraDockManager manager)
            {
                if (this.managerList == null)
                    this.managerList = new List<WeakReference>();

                bool alreadyContains = false;
                UltraDockManager wrappedDockManager;
                for (int i = this.managerList.Count - 1; i >= 0; i--)
                {
                    wrappedDockManager = Utilities.GetWeakReferenceTarget(this.managerList[i]) as UltraDockManager;
                    if (wrappedDockManager == null)
                        this.managerList.RemoveAt(i);
                    else if (wrappedDockManager.Equals(manager))
                        alreadyContains = true;
                }

                if (!alreadyContains)
                    this.managerList.Add(new WeakReference(manager));

                // If adding the filter throws, the flag stays false and the next registration
                // tries again; until then Ctrl+Tab is not intercepted.
                if (!isMessageFilterActive)
                {
                    try
                    {
                        SecurityPermission permissionUnmanagedCode = new SecurityPermission( SecurityPermissionFlag.UnmanagedCode);
                        // The UnmanagedCode permission is asserted only when Utilities.CanAssert
                        // allows it.
                        if ( Infragistics.Win.Utilities.CanAssert )
                            permissionUnmanagedCode.Assert();

                        Infragistics.Win.Utilities.AddMessageFilter(this);
                        this.isMessageFilterActive = true;
                    }
                    catch
                    {
                        // If we can't do this for some reason then don't sweat it... the key navigation is 
                        // simply not going to work
                    }
                }
            }

            /// <summary>
            /// Removes every entry for the manager plus any collected entries; an unknown manager
            /// changes nothing else.
            /// </summary>
            private void RemoveDockManager(UltraDockManager manager)
            {
                if (this.managerList == null || this.managerList.Count == 0)
                    return;

                UltraDockManager wrappedDockManager;
                for (int i = this.managerList.Count - 1; i >= 0; i--)
                {
                    wrappedDockManager = Utilities.GetWeakReferenceTarget(this.managerList[i]) as UltraDockManager;
                    if (wrappedDockManager == null)
                        this.managerList.RemoveAt(i);
                    else if (wrappedDockManager.Equals(manager))
                        this.managerList.RemoveAt(i);
                }

                // The filter comes off only when no live entries remain; if removal throws, the
                // flag stays true.
                if (this.isMessageFilterActive && this.managerList.Count == 0)
                {
                    try
                    {
                        SecurityPermission permissionUnmanagedCode = new SecurityPermission( SecurityPermissionFlag.UnmanagedCode);
                        if ( Infragistics.Win.Utilities.CanAssert )
                            permissionUnmanagedCode.Assert();

                        Infragistics.Win.Utilities.RemoveMessageFilter(this);
                        this.isMessageFilterActive = false;
                    }
                    catch
                    {
                        // If we can't do this for some reason then don't sweat it... the key navigation is 
                        // simply not going to work
                    }
                }
            }

            #region IMessageFilter Members

            /// <summary>
            /// Returns true only after it has shown a navigator, which consumes the key-down; every
            /// other message returns false and continues normally.
            /// </summary>
            bool IMessageFilter.PreFilterMessage(ref Message msg)
            {
                if (this.managerList == null || this.managerList.Count == 0)
                    return false;

                // Modifier state is read when the message is filtered, not taken from the message
                // itself.
                bool isControlKeyDown = (Control.ModifierKeys & Keys.Control) != 0;

                // First we're going to check if the message is for a KeyDown
                // and is the Tab key
                if (WM.KEYDOWN == msg.Msg && (int)VK.TAB == (int)msg.WParam)
                {
                    // now check if the control key is pressed (since this isn't
                    // going to do normal tab processing)
                    if (isControlKeyDown)
                    {
                        // find if we have any displayed navigators. If we do, we'll let the normal
                        // runtime control handle the message since the user presumably hasn't let go
                        // of the control key in order to select something on the navigator and we don't
                        // want to destroy it

                        UltraDockManager manager = null;
                        bool foundVisibleNavigator = false;
                        // First pass, from the end so removals are safe, prunes collected managers
                        // and detects any navigator already on screen.
                        for (int i = this.managerList.Count - 1; i >= 0; i--)
                        {
                            manager = Utilities.GetWeakReferenceTarget(this.managerList[i]) as UltraDockManager;
                            if (manager == null)
                                this.managerList.RemoveAt(i);
                            else
                            {
                                if (manager.isShowingNavigator)
                                    foundVisibleNavigator = true;
                            }
                        }

                        // With a navigator already shown, the Ctrl+Tab is left to that navigator.
                        if (foundVisibleNavigator)
                            return false;

                        // now we're looking for one that can
                        // show a navigator form
                        for (int i = 0; i < this.managerList.Count; i++)
                        {
                            // Second pass, forward: the earliest registered live manager whose
                            // CanShowNavigator is true wins, and the rest are not asked.
                            manager = Utilities.GetWeakReferenceTarget(this.managerList[i]) as UltraDockManager;
                            if (manager == null)
                                continue;

                            if (manager.CanShowNavigator)
                            {
                                // The Shift state is passed on with the request; a request from
                                // this path is always flagged as user requested.
                                bool isShiftKeyDown = (Control.ModifierKeys & Keys.Shift) != 0;

                                manager.ShowNavigatorInternal(true, isShiftKeyDown);
                                return true;
                            }
                        }
                    }
                }

                return false;
            }

            #endregion IMessageFilter Members
        }

        #endregion // MessageFilterManager class

        #region UltraDockManagerSettings

        /// <summary>
        /// A settings class for <see cref="UltraDockManager"/> which can be used by an application to save the settings of a <see cref="UltraDockManager"/>'s property settings.
        /// </summary>
        [System.Configuration.SettingsGroupName("Infragistics.Win.UltraWinDock.UltraDockManager")]
        public class UltraDockManagerApplicationSettings : UltraApplicationSettingsBase
        {
            /// <summary>
            /// Owner and key are passed to the base, which scopes the stored values to this
            /// component.
            /// </summary>
            public UltraDockManagerApplicationSettings(IComponent owner, string settingsKey)
                : base(owner, settingsKey)
            {
            }

            /// <summary>
            /// Gets or sets the application settings in binary format.
            /// </summary>
            [UserScopedSetting]
            public byte[] BinaryData
            {
                // Reads and writes the value stored under the property's own name, cast to a byte
                // array.
                get { return (byte[])this["BinaryData"]; }
                set { this["BinaryData"] = value; }
            }

            /// <summary>
            /// Gets or sets the application settings in XML format.
            /// </summary>
            [UserScopedSetting]
            public string XmlData
            {
                // Stored under the name XmlData as a user-scoped string, alongside BinaryData.
                get { return (string)this["XmlData"]; }
                set { this["XmlData"] = value; }
            }
        }
        #endregion //UltraDockManagerSettings

        #region MenuItemAction enum

        /// <summary>
        /// The commands a menu item can apply to the pane carried in MenuItemInfo.
        /// </summary>
        private enum MenuItemAction
        {
            Hide,
            Float,
            AutoHide,
            Activate,
            MdiChild,
        }

        #endregion // MenuItemAction enum

        #region MdiTabStopHelper class

        private class MdiTabStopHelper
        {
            System.Windows.Forms.Form mdiForm;
            System.Collections.Hashtable oldTabStops;

            /// <summary>
            /// Records and then clears TabStop for every MDI child except the active one, whose
            /// TabStop is left as it is; the table is sized to the number of children.
            /// </summary>
            private MdiTabStopHelper(System.Windows.Forms.Form mdiForm)
            {
                this.mdiForm = mdiForm;
                System.Windows.Forms.Form[] mdiKids = mdiForm.MdiChildren;
                oldTabStops = new System.Collections.Hashtable(mdiKids.Length);
                for (int i = 0; i < mdiKids.Length; i++)
                {
                    System.Windows.Forms.Form kid = mdiKids[i];
                    if (kid != mdiForm.ActiveMdiChild)
                    {
                        oldTabStops.Add(kid, kid.TabStop);
                        kid.TabStop = false;
                    }
                }
            }

            /// <summary>
            /// Returns null when the form is null or is not an MDI container, so callers must check
            /// before calling Restore.
            /// </summary>
            internal static MdiTabStopHelper PrepareTabStops(System.Windows.Forms.Form mdiForm)
            {
                if (mdiForm != null && mdiForm.IsMdiContainer)
                    return new MdiTabStopHelper(mdiForm);
                else
                    return null;
            }

            /// <summary>
            /// Writes back only the recorded values, skipping children that are disposing or
            /// disposed; children added after preparation are not touched.
            /// </summary>
            public void Restore()
            {
                System.Collections.IDictionaryEnumerator dict = oldTabStops.GetEnumerator();
                while (dict.MoveNext())
                {
                    System.Windows.Forms.Form kid = (System.Windows.Forms.Form)dict.Key;
                    bool tabStop = (bool)dict.Value;
                    // A child closed while tab stops were cleared would throw on access, so it is
                    // skipped.
                    if (!kid.Disposing && !kid.IsDisposed)
                        kid.TabStop = tabStop;
                }
            }
        }

        #endregion // MdiTabStopHelper class

        #region Private Delegates

        /// <summary>
        /// Receives the navigator item the user chose and whether that item came from the pane
        /// list.
        /// </summary>
        private delegate void ProcessNavigatorItemActivationHandler(ValueListItem selectedItem, bool isSelectedItemInPaneList);

        
        /// <summary>
        /// Tests whether a point within a control falls on the given element.
        /// </summary>
        internal delegate bool FindElementHandler(Control control, UIElement element, Point pt);

        #endregion // Private Delegates
    }

    #endregion //UltraDockManager
}
