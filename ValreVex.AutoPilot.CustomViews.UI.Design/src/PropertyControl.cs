/*
 * Hosts a property grid that shows the editor's current selection and turns each edit into an
 * undo-stack entry. On each selection change it unhooks the previously shown components, shows the
 * new ones, lets each apply its automatic properties and then listens for further automatic sets,
 * which it records. When an edited property's type derives from ChannelAdaptor, the recorded sets
 * are bundled with the edit into one undo entry; the record is cleared after every edit and every
 * selection change.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;

using ValreVex.AutoPilot.CustomViews;
using ValreVex.Core.UI.Design;
using ValreVex.Core.UI.Design.Undo;


namespace ValreVex.AutoPilot.CustomViews.UI.Design
{
    public partial class PropertyControl : ConnectedControlBase
    {
        /// <summary>
        /// Automatic property sets reported since the last selection change or grid edit; only read
        /// when a ChannelAdaptor property is edited.
        /// </summary>
        private List<AutomaticPropertySetEventArgs> m_automaticPropertyChanges = new List<AutomaticPropertySetEventArgs>();

        public PropertyControl()
        {
            InitializeComponent();
        }

        protected override void OnAfterAttach()
        {
            Editor.SelectionChanged += new EventHandler(Editor_SelectionChanged);
        }

        protected override void OnBeforeDetach()
        {
            Editor.SelectionChanged -= new EventHandler(Editor_SelectionChanged);
            ctrlPropertyGrid.SelectedObject = null;
        }

        private void Editor_SelectionChanged(object sender, EventArgs e)
        {
            if (ctrlPropertyGrid.SelectedObjects.Length > 0)
            {
                foreach (object o in ctrlPropertyGrid.SelectedObjects)
                {
                    var cv = o as CustomViewComponentBase;
                    if (cv != null)
                    {
                        // A fresh delegate removes the earlier subscription because delegates
                        // compare equal by target and method.
                        cv.AutomaticPropertySet -= new EventHandler<AutomaticPropertySetEventArgs>(
                                                            cv_AutomaticPropertySet);
                    }
                }
            }
            object[] sc = Editor.SelectedComponents.ToArray();
            ctrlPropertyGrid.SelectedObjects = sc;

            m_automaticPropertyChanges.Clear();
            foreach (object o in ctrlPropertyGrid.SelectedObjects)
            {
                var cv = o as CustomViewComponentBase;
                if (cv != null)
                {
                    // Automatic properties are applied before subscribing, so the values set here
                    // are not recorded.
                    cv.SetAutomaticProperties();
                    cv.AutomaticPropertySet += new EventHandler<AutomaticPropertySetEventArgs>(cv_AutomaticPropertySet);
                }
            }
            ctrlPropertyGrid.Refresh();
        }

        private void ctrlPropertyGrid_PropertyValueChanged(object s, PropertyValueChangedEventArgs e)
        {
            // The undo entry always targets the primary selection, using the grid's old and new
            // values.
            UndoablePropertyChange upc = new UndoablePropertyChange(Editor.PrimarySelection as CustomViewComponentBase,
                    Editor, e.ChangedItem.PropertyDescriptor, e.OldValue, e.ChangedItem.Value);

            if (e.ChangedItem.PropertyDescriptor.PropertyType.IsSubclassOf(typeof(ChannelAdaptor)))
            {
                // Grouped into one collection so a single undo reverts the adaptor edit together
                // with the automatic changes recorded alongside it.
                UndoableActionCollection ac = new UndoableActionCollection();
                ac.Add(upc);
                foreach (AutomaticPropertySetEventArgs a in m_automaticPropertyChanges)
                {
                    ac.Add(new UndoablePropertyChange(Editor.PrimarySelection as CustomViewComponentBase,
                            Editor, a.Property, a.OldValue, a.NewValue));
                }
                Editor.UndoStack.Add(ac);
            }
            else
            {
                Editor.UndoStack.Add(upc);
            }
            // Cleared in both branches so sets recorded before a non-adaptor edit do not join a
            // later adaptor edit.
            m_automaticPropertyChanges.Clear();
            ctrlPropertyGrid.Refresh();
        }

        public void RefreshProperties()
        {
            ctrlPropertyGrid.Refresh();
        }

        public PropertySort PropertySort
        {
            get
            {
                return ctrlPropertyGrid.PropertySort;
            }
            set
            {
                ctrlPropertyGrid.PropertySort = value;
            }
        }

        void cv_AutomaticPropertySet(object sender, AutomaticPropertySetEventArgs e)
        {
            m_automaticPropertyChanges.Add(e);
        }
    }
}
