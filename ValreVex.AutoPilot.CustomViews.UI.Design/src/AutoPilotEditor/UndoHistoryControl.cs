/*
 * Shows the editor's undo stack as a list with one row per recorded action, keeping row positions
 * aligned with stack positions. Once attached it follows the stack's add, undo, redo and clear
 * events, styles rows past Index as redo entries and keeps the row at Index selected. A
 * double-click only calls Undo or Redo, and the list then catches up through those same events.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

using ValreVex.Core.UI.Design.Undo;


namespace ValreVex.AutoPilot.CustomViews.UI.Design.AutoPilotEditor
{
    public partial class UndoHistoryControl : ConnectedControlBase
    {
        public UndoHistoryControl()
        {
            InitializeComponent();
        }

        protected override void OnAfterAttach()
        {
            base.OnAfterAttach();
            Editor.UndoStack.ActionAdded += new EventHandler<UndoActionAddedEventArgs>(UndoStack_ActionAdded);
            // Undo and redo share one handler because neither adds or removes rows; the list only
            // needs restyling and reselecting.
            Editor.UndoStack.ActionUndone += new EventHandler(UndoStack_UndoRedo);
            Editor.UndoStack.ActionRedone += new EventHandler(UndoStack_UndoRedo);
            Editor.UndoStack.StackCleared += new EventHandler(UndoStack_StackCleared);
        }

        void UndoStack_StackCleared(object sender, EventArgs e)
        {
            lvwUndoHistory.Items.Clear();
        }

        void UndoStack_UndoRedo(object sender, EventArgs e)
        {
            lvwUndoHistory.SelectedItems.Clear();
            lvwUndoHistory.ActiveItem = null;
            FormatItems();
            // An Index below zero leaves no row selected.
            if (Editor.UndoStack.Index >= 0)
            {
                var item = lvwUndoHistory.Items[Editor.UndoStack.Index];
                item.Activate();
                lvwUndoHistory.SelectedItems.Add(item);
            }
        }

        void UndoStack_ActionAdded(object sender, UndoActionAddedEventArgs e)
        {
            // Drops every row from position Index to the end before appending; e.g. with 5 rows
            // and Index 3, rows 4 then 3 are removed, from the end so positions stay valid, and
            // the new row lands at position 3.
            if (lvwUndoHistory.Items.Count > Editor.UndoStack.Index)
            {
                for (int i = lvwUndoHistory.Items.Count - 1; i >= Editor.UndoStack.Index; i--)
                {
                    lvwUndoHistory.Items.RemoveAt(i);
                }
            }
            var uoi = lvwUndoHistory.Items.Add("", e.Actions);
            // Caps the list at 100 rows by discarding the oldest from the front.
            while (lvwUndoHistory.Items.Count > 100)
            {
                lvwUndoHistory.Items.RemoveAt(0);
            }
            FormatItems();
            uoi.Activate();
            lvwUndoHistory.SelectedItems.Clear();
            lvwUndoHistory.SelectedItems.Add(uoi);
        }

        private void FormatItems()
        {
            for (int i = 0; i < lvwUndoHistory.Items.Count; i++)
            {
                // Rows after Index are redo entries, shown italic, greyed and with the redo image;
                // the rest get normal text and the undo image.
                var futureItem = i > Editor.UndoStack.Index;
                lvwUndoHistory.Items[i].Appearance.FontData.Italic = futureItem ? Infragistics.Win.DefaultableBoolean.True : Infragistics.Win.DefaultableBoolean.False;
                lvwUndoHistory.Items[i].Appearance.ForeColor = futureItem ? SystemColors.ControlDark : SystemColors.WindowText;
                lvwUndoHistory.Items[i].Appearance.Image = futureItem ? Properties.Resources.Redo : Properties.Resources.Undo;
            }
        }

        private void lvwUndoHistory_ItemDoubleClick(object sender, Infragistics.Win.UltraWinListView.ItemDoubleClickEventArgs e)
        {
            int itemNumber = e.Item.Index;
            // Undoes while Index is at or past the clicked row; e.g. with Index 4 and row 2
            // clicked, Undo runs until Index falls below 2. Otherwise Redo runs until Index
            // reaches the row.
            if (itemNumber <= Editor.UndoStack.Index)
            {
                while (Editor.UndoStack.Index >= itemNumber)
                {
                    Editor.UndoStack.Undo();
                }
            }
            else
            {
                while (Editor.UndoStack.Index < itemNumber)
                {
                    Editor.UndoStack.Redo();
                }
            }
        }
    }
}
