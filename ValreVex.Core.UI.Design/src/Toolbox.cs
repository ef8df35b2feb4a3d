using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using ValreVex.Core.ApplicationEvents;
using Infragistics.Win.UltraWinExplorerBar;

namespace ValreVex.Core.UI.Design
{
    public partial class Toolbox : UserControl, IToolboxService
    {
        #region Events
        public event EventHandler<ComponentAddedEventArgs> ComponentAdded;
        #endregion

        #region Constants
        /// <summary>
        /// Every control that passes the filters is added here as well as to its own category
        /// group. It is created first, so it sits at group index 0.
        /// </summary>
        protected const String AllItemsGroup = "All Items";
        #endregion

        #region Private Members
        #endregion

        #region Public Properties
        protected Image IconPointer { get; private set; }
        #endregion

        #region Public Members
        /// <summary>
        /// Bit flags matched against each control's CategorizedToolboxItemAttribute.Product. A type
        /// is listed only when the two share at least one bit.
        /// </summary>
        public CategorizedToolboxItemAttribute.AllowedProduct Product =
            CategorizedToolboxItemAttribute.AllowedProduct.All;
        #endregion

        public Toolbox()
        {
            InitializeComponent();

            // The first image in the icon list is used for the Pointer item that heads every
            // group.
            IconPointer = m_icons.Images[0];

            ctrlExplorer.GroupSettings.ItemSort = ItemSortType.Ascending;
            // Items are kept in ascending order by text, compared case-insensitively.
            ctrlExplorer.GroupSettings.ItemSortComparer = new ToolBoxSorter();
        }

        #region LoadControls
        /// <summary>
        /// Loads the control main assembly into the toolbox.
        /// </summary>
        /// <param name="controlAssembly">The control assembly.</param>
        /// <param name="controlNamespace">When given, only the types of this namespace are listed.</param>
        /// <exception cref="System.ArgumentNullException">controlAssembly</exception>
        public void LoadControls(Assembly controlAssembly, String controlNamespace = null)
        {
            if (controlAssembly == null)
            {
                throw new ArgumentNullException("controlAssembly");
            }

            // Do not load when in designer mode
            if (DesignMode)
            {
                return;
            }

            // If an assembly with the same full name is already loaded in this domain, that
            // instance is used instead. The Type objects then come from the copy already in use.
            foreach (Assembly assembly in AppDomain.CurrentDomain.GetAssemblies())
            {
                if (assembly.FullName.Equals(controlAssembly.FullName, StringComparison.InvariantCultureIgnoreCase))
                {
                    controlAssembly = assembly;
                    break;
                }
            }

            // Failures are logged and never rethrown. If GetTypes throws, no type from the
            // assembly is listed. If one type fails inside LoadControlType, the types after it are
            // skipped, but those already added stay.
            try
            {
                foreach (Type type in controlAssembly.GetTypes().Where(t => controlNamespace == null || t.Namespace == controlNamespace))
                {
                    LoadControlType(type);
                }
            }
            catch (ReflectionTypeLoadException rtle)
            {
                ApplicationLog.WriteEntry(rtle);
                foreach (Exception exception in rtle.LoaderExceptions)
                {
                    ApplicationLog.WriteEntry(exception);
                }
            }
            catch (Exception exception)
            {
                ApplicationLog.WriteEntry(exception);
            }

            // A null item makes the selection fall back to the first item of the active or first
            // group, which is the Pointer.
            SetSelectedToolboxItem(null);
        }
        #endregion

        /// <summary>
        /// Gets / Sets the selected category.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public string SelectedCategory
        {
            get { throw new NotImplementedException(); }
            set { throw new NotImplementedException(); }
        }

        /// <summary>
        /// Loads the control main assembly into the toolbox.
        /// </summary>
        /// <param name="path">The path.</param>
        public void LoadControls(String path)
        {
            // Relative paths are resolved against the application's startup folder, not the
            // current directory.
            if (!Path.IsPathRooted(path))
            {
                path = Path.Combine(Application.StartupPath, path);
            }

            // A missing file is ignored without logging.
            if (File.Exists(path))
            {
                try
                {
                    this.LoadControls(Assembly.LoadFrom(path));
                }
                catch (FileLoadException)
                {
                    // File was already loaded by another assembly so ignore it
                }
                catch (BadImageFormatException)
                {
                    // File was not an assembly so ignore it
                }
            }
        }

        /// <summary>
        /// Returns the group with this name, creating it if needed. A new group is inserted at its
        /// sorted position and given a Pointer item first. The Pointer has a null Tag, so selecting
        /// it makes GetSelectedToolboxItem return null. Dragging is disabled so it cannot be
        /// dropped onto the surface.
        /// </summary>
        private UltraExplorerBarGroup GetOrCreateGroup(String name)
        {
            UltraExplorerBarGroup group;

            if (!ctrlExplorer.Groups.Exists(name))
            {
                group = ctrlExplorer.Groups.Insert(GetGroupIndex(name), name, name);
                // The key and the text both start with a space, which places the Pointer ahead of
                // control names under the group's sorter.
                var itemPointer = group.Items.Add(" Pointer", " Pointer");
                itemPointer.Tag = null;
                itemPointer.Settings.AllowDragCopy = ItemDragStyle.None;
                itemPointer.Settings.AllowDragMove = ItemDragStyle.None;
                itemPointer.Settings.AppearancesSmall.Appearance.Image = this.IconPointer;
            }
            else
            {
                group = ctrlExplorer.Groups[name];
            }

            return group;
        }

        /// <summary>
        /// Returns 0 for the first group. Otherwise the scan starts at 1, so the group at index 0
        /// (All Items) is never displaced. The result is the first later group whose text compares
        /// greater, or Count to append. For example, with [All Items, Buttons, Inputs], "Charts"
        /// gets index 2.
        /// </summary>
        private Int32 GetGroupIndex(String name)
        {
            Int32 index = 0;

            if (ctrlExplorer.Groups.Count > 0)
            {
                index = ctrlExplorer.Groups.Count;

                for (var i = 1; i < ctrlExplorer.Groups.Count; i++)
                {
                    // CompareTo uses the current culture's ordering.
                    if (ctrlExplorer.Groups[i].Text.CompareTo(name) > 0)
                    {
                        index = i;
                        break;
                    }
                }
            }

            return index;
        }

        /// <summary>
        /// A type is listed only if all of these hold: it is not abstract, it carries
        /// CategorizedToolboxItemAttribute (inherited counts), it derives from Control, its Product
        /// bits match, it is not already in its category group, and its display name is not empty.
        /// </summary>
        private void LoadControlType(Type controlType)
        {
            // Only load non-abstract classes
            if (!controlType.IsAbstract)
            {
                var attributes = controlType.GetCustomAttributes(typeof(CategorizedToolboxItemAttribute), true);

                if (attributes.Length > 0)
                {
                    Type t = controlType.BaseType;

                    // Chain down the class to find if the class is derived from control
                    Boolean isControl = false;
                    // The walk starts at BaseType, so Control itself is never accepted. Types are
                    // compared by full name, not by Type identity, so a Control base from another
                    // load of System.Windows.Forms still matches.
                    while (t != null && t != typeof(Object) && !isControl)
                    {
                        isControl = (t.FullName == typeof(Control).FullName);
                        t = t.BaseType;
                    }

                    if (isControl)
                    {
                        var attribute = (CategorizedToolboxItemAttribute)attributes[0];

                        if ((attribute.Product & Product) != 0)
                        {
                            // Add the control to the appropriate group(s)
                            var itemGroup = GetOrCreateGroup(Toolbox.AllItemsGroup);
                            // All Items is fetched first, so on the first load it is created at
                            // index 0 before any category group.
                            var categoryGroup = GetOrCreateGroup(attribute.Category);

                            // Duplicates are detected by full type name in the category group
                            // only. This check also keeps All Items free of repeats, because both
                            // groups are filled together.
                            if (!categoryGroup.Items.Contains(controlType.FullName))
                            {
                                // The ToolboxItem starts with a display name derived from the
                                // type, so a type without ToolboxNameAttribute is still listed.
                                var toolboxItem = new ToolboxItem(controlType);
                                String toolTip = "";

                                // Attempt to set the display name to the value of the ToolboxNameAttribute
                                attributes = controlType.GetCustomAttributes(typeof(ToolboxNameAttribute), true);
                                if (attributes.Length > 0)
                                {
                                    var toolboxName = (ToolboxNameAttribute)attributes[0];
                                    if (!toolboxName.Obsolete)
                                    {
                                        toolboxItem.DisplayName = toolboxName.ToolboxName;
                                        toolTip = toolboxName.ToolTipText;
                                    }
                                    else
                                    {
                                        // An empty display name makes the check below skip the
                                        // type, which keeps obsolete controls out of both groups.
                                        toolboxItem.DisplayName = "";
                                    }
                                }

                                if (toolboxItem.DisplayName.Length > 0)
                                {
                                    // The same ToolboxItem instance is tagged on both entries. A
                                    // search by reference therefore stops at the All Items copy,
                                    // because that group comes first.
                                    AddItem(controlType, toolboxItem, itemGroup, toolTip);
                                    AddItem(controlType, toolboxItem, categoryGroup, toolTip);
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// The item key is the full type name, which the duplicate check relies on. The tooltip is
        /// the display name, plus the extra text on a second line when it is present.
        /// </summary>
        private static void AddItem(Type controlType, ToolboxItem toolboxItem, UltraExplorerBarGroup group, String toolTip)
        {
            var newItem = group.Items.Add(controlType.FullName, toolboxItem.DisplayName);
            newItem.Tag = toolboxItem;

            newItem.Settings.AppearancesSmall.Appearance.Image = toolboxItem.Bitmap;
            newItem.ToolTipText = toolboxItem.DisplayName;
            if (!String.IsNullOrEmpty(toolTip))
            {
                newItem.ToolTipText += "\r\n" + toolTip;
            }
            // Moves the new item above the first item after index 0 whose text differs. This
            // places it directly after the item at index 0.
            var previousItem = Toolbox.GetPreviousItem(newItem.Text, group);
            if (previousItem != null)
            {
                newItem.Reposition(previousItem, ItemPosition.Above);
            }
        }

        /// <summary>
        /// Returns null when the group has at most one item, or when every item after index 0 has
        /// the same text, ignoring case.
        /// </summary>
        private static UltraExplorerBarItem GetPreviousItem(string text, UltraExplorerBarGroup group)
        {
            if (group.Items.Count <= 1)
            {
                return null;
            }

            UltraExplorerBarItem foundItem = null;
            foreach (var item in group.Items)
            {
                if (item.Index > 0 && !item.Text.Equals(text, StringComparison.InvariantCultureIgnoreCase))
                {
                    foundItem = item;
                    break;
                }
            }

            return foundItem;
        }

        #region IToolboxService Interface
        /// <summary>
        /// Adds a toolbox creator callback for a specified data format. Clicking the toolbox item with serialized data type set to this data type will cause the callback to invoke and create an object. This allows an item on the toolbox to create different types of objects. For example, the toolbox has an item for a procedure. When an item for a procedure is added to the toolbox, the designer also adds a ToolboxItemCreatorCallback for the DelegateDataFormat, which causes a delegate to be created when the procedure item is clicked. When clicked, the method checks to see if there is already a ToolboxItemCreatorCallback added, and if so, the callback is invoked, which creates the delegate.
        /// </summary>
        /// <param name="creator">The ToolboxItemCreatorCallback to add.</param>
        /// <param name="format">The data format for which to invoke this ToolboxItemCreatorCallback.</param>
        /// <param name="host">The designer host.</param>
        /// <exception cref="System.NotImplementedException"></exception>
        public void AddCreator(ToolboxItemCreatorCallback creator, string format, System.ComponentModel.Design.IDesignerHost host)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Adds a toolbox creator callback for a specified data format. Clicking the toolbox item with serialized data type set to this data type will cause the callback to invoke and create an object. This allows an item on the toolbox to create different types of objects. For example, the toolbox has an item for a procedure. When an item for a procedure is added to the toolbox, the designer also adds a ToolboxItemCreatorCallback for the DelegateDataFormat, which causes a delegate to be created when the procedure item is clicked. When clicked, the method checks to see if there is already a ToolboxItemCreatorCallback added, and if so, the callback is invoked, which creates the delegate.
        /// </summary>
        /// <param name="creator">The ToolboxItemCreatorCallback to add.</param>
        /// <param name="format">The data format for which to invoke this ToolboxItemCreatorCallback.</param>
        /// <exception cref="System.NotImplementedException"></exception>
        public void AddCreator(ToolboxItemCreatorCallback creator, string format)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Adds a linked toolbox item with the specified category and toolbox designer host to the toolbox, if there is not already a toolbox item defined for the specified type.
        /// </summary>
        /// <param name="toolboxItem">The toolbox item to add.</param>
        /// <param name="category">The name of the tab of the toolbox where the toolbox item will be placed.</param>
        /// <param name="host">The current designer host.</param>
        /// <exception cref="System.NotImplementedException"></exception>
        public void AddLinkedToolboxItem(System.Drawing.Design.ToolboxItem toolboxItem, string category, System.ComponentModel.Design.IDesignerHost host)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Adds a linked toolbox item using the specified toolbox designer host to the toolbox, if there is not already a toolbox item defined for the specified type.
        /// </summary>
        /// <param name="toolboxItem">The toolbox item to add.</param>
        /// <param name="host">The current designer host.</param>
        /// <exception cref="System.NotImplementedException"></exception>
        public void AddLinkedToolboxItem(System.Drawing.Design.ToolboxItem toolboxItem, System.ComponentModel.Design.IDesignerHost host)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Adds a toolbox item with the specified category to the toolbox, if there is not already a toolbox item defined for the specified type.
        /// </summary>
        /// <param name="toolboxItem">The toolbox item to add.</param>
        /// <param name="category">The name of the tab of the toolbox where the toolbox item will be placed.</param>
        /// <exception cref="System.NotImplementedException"></exception>
        public void AddToolboxItem(System.Drawing.Design.ToolboxItem toolboxItem, string category)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Adds a toolbox item to the toolbox, if there is not already a toolbox item defined for the specified type.
        /// </summary>
        /// <param name="toolboxItem">The toolbox item to add.</param>
        /// <exception cref="System.NotImplementedException"></exception>
        public void AddToolboxItem(System.Drawing.Design.ToolboxItem toolboxItem)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Gets the list of tabs that are associated with a specified toolbox. Used for drag-and-drop and cut-and-paste operations.
        /// </summary>
        /// <value>The category names.</value>
        public CategoryNameCollection CategoryNames
        {
            // Group texts in display order, with All Items included.
            get
            {
                List<String> categoryNames = new List<string>();
                foreach (var group in this.ctrlExplorer.Groups)
                {
                    categoryNames.Add(group.Text);
                }

                return new CategoryNameCollection(categoryNames.ToArray());
            }
        }

        /// <summary>
        /// Converts the specified serialized object to a toolbox item using the specified designer host if one exists.
        /// </summary>
        /// <param name="serializedObject">The serialized object to convert.</param>
        /// <param name="host">The designer host that is the owner of the toolbox this item is used in.</param>
        /// <returns>
        /// The <see cref="T:System.Drawing.Design.ToolboxItem" /> for the specified serialized object if one exists; otherwise null.
        /// </returns>
        /// <exception cref="System.NotImplementedException"></exception>
        public System.Drawing.Design.ToolboxItem DeserializeToolboxItem(object serializedObject, System.ComponentModel.Design.IDesignerHost host)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Converts the specified serialized object to a toolbox item using the default designer host if one exists.
        /// </summary>
        /// <param name="serializedObject">The serialized object to convert.</param>
        /// <returns>
        /// The <see cref="T:System.Drawing.Design.ToolboxItem" /> for the specified serialized object if one exists; otherwise, returns null.
        /// </returns>
        /// <exception cref="System.NotImplementedException"></exception>
        public System.Drawing.Design.ToolboxItem DeserializeToolboxItem(object serializedObject)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Gets the currently selected toolbox item if one exists; otherwise if the tool pointer is selected, or no tool is selected, returns null.
        /// </summary>
        /// <param name="host">The designer host that is the owner of the toolbox this item is used in.</param>
        /// <returns>
        /// The currently selected toolbox item if one exists; otherwise if the tool pointer is selected, or no tool is selected, returns null.
        /// </returns>
        public System.Drawing.Design.ToolboxItem GetSelectedToolboxItem(System.ComponentModel.Design.IDesignerHost host)
        {
            // The host is ignored. Returns null when nothing is active or when the Pointer is
            // active, because its Tag is null.
            ToolboxItem selected = null;

            if (ctrlExplorer.ActiveItem != null)
            {
                selected = ctrlExplorer.ActiveItem.Tag as System.Drawing.Design.ToolboxItem;
            }

            return selected;
        }

        /// <summary>
        /// Gets the currently selected toolbox item if one exists; otherwise if the tool pointer is selected, or no tool is selected, returns null.
        /// </summary>
        /// <returns>
        /// The currently selected toolbox item if one exists; otherwise if the tool pointer is selected, or no tool is selected, returns null.
        /// </returns>
        public System.Drawing.Design.ToolboxItem GetSelectedToolboxItem()
        {
            return GetSelectedToolboxItem(null);
        }

        /// <summary>
        /// Gets the list of toolbox items in a toolbox tab that are associated with the specified toolbox and tab name.
        /// </summary>
        /// <param name="category">The category of the ToolboxItems to list as a string.</param>
        /// <param name="host">The current designer host.</param>
        /// <returns>
        /// A ToolboxItemCollection.
        /// </returns>
        public ToolboxItemCollection GetToolboxItems(string category, System.ComponentModel.Design.IDesignerHost host)
        {
            // A null or empty category means every group. Because each control sits in All Items
            // and in its category, the unfiltered result holds each ToolboxItem twice. Category
            // names must match exactly, including case.
            List<ToolboxItem> items = new List<System.Drawing.Design.ToolboxItem>();

            foreach (var group in ctrlExplorer.Groups)
            {
                if (string.IsNullOrEmpty(category) || group.Text == category)
                {
                    foreach (var item in group.Items)
                    {
                        if (item.Tag != null && item.Tag is ToolboxItem)
                        {
                            items.Add((ToolboxItem)item.Tag);
                        }
                    }
                }
            }

            return new ToolboxItemCollection(items.ToArray());
        }

        /// <summary>
        /// Gets the list of toolbox items in a toolbox tab that are associated with the specified toolbox and tab name.
        /// </summary>
        /// <param name="category">The category.</param>
        /// <returns>
        /// A ToolboxItemCollection.
        /// </returns>
        public ToolboxItemCollection GetToolboxItems(string category)
        {
            return GetToolboxItems(category, null);
        }

        /// <summary>
        /// Gets the list of toolbox items that are associated with the specified toolbox.
        /// </summary>
        /// <param name="host">The current designer host.</param>
        /// <returns>
        /// A ToolboxItemCollection.
        /// </returns>
        public ToolboxItemCollection GetToolboxItems(System.ComponentModel.Design.IDesignerHost host)
        {
            return GetToolboxItems(null, host);
        }

        /// <summary>
        /// Gets the list of toolbox items that are associated with the specified toolbox.
        /// </summary>
        /// <returns>
        /// A ToolboxItemCollection.
        /// </returns>
        public ToolboxItemCollection GetToolboxItems()
        {
            return GetToolboxItems(null, null);
        }

        /// <summary>
        /// Gets a value indicating whether the converter can be converted to a toolbox item, using the specified filter attribute array and default designer host.
        /// </summary>
        /// <param name="serializedObject">The serialized object to test.</param>
        /// <param name="filterAttributes">A collection of attributes used to filter the retrieved toolbox items list.</param>
        /// <returns>
        /// true if the specified object can be converted to a toolbox item; otherwise, false.
        /// </returns>
        /// <exception cref="System.NotImplementedException"></exception>
        public bool IsSupported(object serializedObject, ICollection filterAttributes)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Gets a value indicating whether the converter can be converted to a toolbox item, using the specified designer host and default filter attribute array.
        /// </summary>
        /// <param name="serializedObject">The serialized object to test.</param>
        /// <param name="host">The designer host that is the owner of the toolbox this item is used in.</param>
        /// <returns>
        /// true if the specified object can be converted to a toolbox item; otherwise, false.
        /// </returns>
        /// <exception cref="System.NotImplementedException"></exception>
        public bool IsSupported(object serializedObject, System.ComponentModel.Design.IDesignerHost host)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Gets a value indicating whether the specified serialized object uses the default designer host and toolbox filter attribute to determine whether it implements the correct interface for toolbox items.
        /// </summary>
        /// <param name="serializedObject">The serialized object to test.</param>
        /// <param name="host">The designer host that is the owner of the toolbox this item is used in.</param>
        /// <returns>
        /// true if the specified serialized object has the correct probing signature; otherwise, false.
        /// </returns>
        /// <exception cref="System.NotImplementedException"></exception>
        public bool IsToolboxItem(object serializedObject, System.ComponentModel.Design.IDesignerHost host)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Gets a value indicating whether the specified serialized object uses the default designer host and toolbox filter attribute to determine whether it implements the correct interface for toolbox items.
        /// </summary>
        /// <param name="serializedObject">The serialized object to test.</param>
        /// <returns>
        /// true if the specified serialized object has the correct probing signature; otherwise, false.
        /// </returns>
        /// <exception cref="System.NotImplementedException"></exception>
        public bool IsToolboxItem(object serializedObject)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Removes the toolbox creator callback for the specified data format and designer host if one exists.
        /// </summary>
        /// <param name="format">The data format for which the ToolboxItemCreatorCallback to remove is defined.</param>
        /// <param name="host">The designer host that is the owner of the toolbox this item is used in.</param>
        /// <exception cref="System.NotImplementedException"></exception>
        public void RemoveCreator(string format, System.ComponentModel.Design.IDesignerHost host)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Removes the toolbox creator callback for the specified data format using the default designer host if one exists.
        /// </summary>
        /// <param name="format">The data format for which the ToolboxItemCreatorCallback to remove is defined.</param>
        /// <exception cref="System.NotImplementedException"></exception>
        public void RemoveCreator(string format)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Removes the specified toolbox item from the specified category from the toolbox if one exists.
        /// </summary>
        /// <param name="toolboxItem">The toolbox item to remove.</param>
        /// <param name="category">The name of the tab of the toolbox from which to remove the toolbox item.</param>
        /// <exception cref="System.NotImplementedException"></exception>
        public void RemoveToolboxItem(System.Drawing.Design.ToolboxItem toolboxItem, string category)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Removes the specified toolbox item from the toolbox if one exists.
        /// </summary>
        /// <param name="toolboxItem">The toolbox item to remove.</param>
        /// <exception cref="System.NotImplementedException"></exception>
        public void RemoveToolboxItem(System.Drawing.Design.ToolboxItem toolboxItem)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Called by a designer when it has used the selected toolbox item to end a toolbox access operation, and the designer or primary toolbox service should return to a SelectedToolboxItemUsed state.
        /// </summary>
        /// <exception cref="System.NotImplementedException"></exception>
        public void SelectedToolboxItemUsed()
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Serializes the specified ToolboxItem to a valid serialized object that can be converted using the DeserializeToolboxItem method. Use this method to produce a serialized object for a ToolboxItem to be transferred between toolboxes.
        /// </summary>
        /// <param name="toolboxItem">The ToolboxItem to serialize.</param>
        /// <returns>
        /// The serialized object if successful; otherwise, returns null.
        /// </returns>
        /// <exception cref="System.NotImplementedException"></exception>
        public object SerializeToolboxItem(System.Drawing.Design.ToolboxItem toolboxItem)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Sets the selected cursor to the toolbox pointer tool if one exists.
        /// </summary>
        /// <returns>
        /// true if the pointer tool was set; false if it was not set.
        /// </returns>
        /// <exception cref="System.NotImplementedException"></exception>
        public bool SetCursor()
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Sets the currently selected toolbox item to a specified toolbox item.
        /// </summary>
        /// <param name="toolboxItem">The ToolboxItem to set as the selected toolbox item.</param>
        public void SetSelectedToolboxItem(System.Drawing.Design.ToolboxItem toolboxItem)
        {
            SetSelectedToolboxItem(toolboxItem, false);
        }

        /// <summary>
        /// Finds the entry whose Tag is this exact instance. If there is none, it falls back to
        /// item 0, the Pointer, of the first group found in this order: the active group, the
        /// active item's group, then the first group. When fromEvent is true, only the check mark
        /// changes. The active group and item are left as they are, so the group-change handler
        /// does not set them again.
        /// </summary>
        public void SetSelectedToolboxItem(ToolboxItem toolboxItem, Boolean fromEvent)
        {
            UltraExplorerBarItem item = null;
            // Find the toolboxItem
            if (toolboxItem != null)
            {
                foreach (var group in ctrlExplorer.Groups)
                {
                    foreach (var groupItem in group.Items)
                    {
                        if (groupItem.Tag == toolboxItem)
                        {
                            item = groupItem;
                            break;
                        }
                    }
                    // The inner break only leaves the item loop, so the group loop needs its own
                    // exit.
                    if (item != null) break;
                }
            }

            // If none is found or the parameter is null
            if (item == null)
            {
                var category = ctrlExplorer.ActiveGroup;

                if (category == null && ctrlExplorer.ActiveItem != null)
                {
                    category = ctrlExplorer.ActiveItem.Group;
                }

                if (category == null && ctrlExplorer.Groups.Count > 0)
                {
                    category = ctrlExplorer.Groups[0];
                }

                if (category != null && category.Items.Count > 0)
                {
                    item = category.Items[0];
                }
            }

            // If found or we are on the first group, and it is not from an event
            if (item != null)
            {
                item.Checked = true;

                if (!fromEvent)
                {
                    ctrlExplorer.ActiveGroup = item.Group;
                    item.Group.Selected = true;
                    ctrlExplorer.ActiveItem = item;
                }
            }
        }
        #endregion

        /// <summary>
        /// Receives the component created by a double-click. Nothing happens when there are no
        /// subscribers.
        /// </summary>
        protected void OnComponentAdded(IComponent component)
        {
            if (ComponentAdded != null)
            {
                ComponentAdded(this, new ComponentAddedEventArgs(component));
            }
        }

        private void ctrlExplorer_ItemDoubleClick(object sender, ItemEventArgs e)
        {
            // The Pointer and any untagged item give null here and are ignored.
            ToolboxItem t = e.Item.Tag as ToolboxItem;

            if (t != null)
            {
                // Made from the item's type, with no designer host (which Mono's CreateComponents refuses).
                var cmp = (IComponent)Activator.CreateInstance(Assembly.Load(t.AssemblyName).GetType(t.TypeName));
                this.OnComponentAdded(cmp);
            }
        }

        /// <summary>
        /// Cancelling stops the explorer bar from moving the item itself. The ToolboxItem is handed
        /// to DoDragDrop as the drag data with the Copy effect. DoDragDrop returns only when the
        /// drag ends.
        /// </summary>
        private void ctrlExplorer_ItemDragging(object sender, CancelableItemEventArgs e)
        {
            e.Cancel = true; // Canceling the event because we do not want the control to be really moved around

            ToolboxItem t = e.Item.Tag as ToolboxItem;

            if (t != null)
            {
                DoDragDrop(t, DragDropEffects.Copy);
            }
        }

        private void ctrlExplorer_SelectedGroupChanged(object sender, GroupEventArgs e)
        {
            // Passes fromEvent as true so the active group chosen by the user is kept.
            this.SetSelectedToolboxItem(null, true);
        }
    }

    public class ComponentAddedEventArgs : System.EventArgs
    {
        #region Public Properties
        public IComponent Component { get; protected set; }
        #endregion

        public ComponentAddedEventArgs(IComponent component)
        {
            this.Component = component;
        }
    }

    /// <summary>
    /// Orders items by text, ignoring case, using the current culture. Both arguments are expected
    /// to be UltraExplorerBarItem.
    /// </summary>
    class ToolBoxSorter : IComparer
    {
        public int Compare(object x, object y)
        {
            UltraExplorerBarItem xv = x as UltraExplorerBarItem;
            UltraExplorerBarItem yv = y as UltraExplorerBarItem;

            return string.Compare(xv.Text, yv.Text, true);
        }
    }
}
