/*
 * Shows the engine's flowcharts in a grid, one row per flowchart holding an integer status code
 * and the flowchart object itself. When the engine adds or removes a file, the whole list is
 * rebuilt from JetEngine.Instance.GetComponents. A state change rewrites only the status cell of
 * the matching row. Engine events may arrive off the UI thread, so the handlers move themselves
 * onto it with BeginInvoke before touching the grid. Selection changes, right-click hits and
 * rebuilds are passed to the host through three events, and the Run, Stop and Delete members act
 * on the selected rows.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using ValreVex.AutoPilot.Jet;
using ValreVex.AutoPilot.Jet.Engine;
using Infragistics.Win.UltraWinGrid;
using ValreVex.AutoPilot.Jet.ObjectModel;
using Infragistics.Win.UltraWinDataSource;

namespace ValreVex.AutoPilot.Controls
{
    internal partial class FlowchartList : UserControl
    {
        public event EventHandler<ContextMenuRequestedEventArgs> ContextMenuRequested;
        public event EventHandler ToggleToolbarRequired;
        public event EventHandler SelectionChanged;

        public FlowchartList()
        {
            this.InitializeComponent();

            // Adds and removals share one handler because both simply trigger a full reload of the
            // list.
            JetEngine.Instance.FileAdded += new System.EventHandler<FileProcessorEventArgs<IFlowchartInformation>>(this.JetEngine_FlowchartAddedOrRemoved);
            JetEngine.Instance.FileRemoved += new System.EventHandler<FileProcessorEventArgs<IFlowchartInformation>>(this.JetEngine_FlowchartAddedOrRemoved);
            JetEngine.Instance.ActiveFlowchartStateChanged += new System.EventHandler<FileProcessorEventArgs<IFlowchartInformation>>(this.JetEngine_ActiveFlowchartStateChanged);
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            // The list is first filled on load; after that, add and remove events refill it.
            this.LoadList();
        }

        /// <summary>
        /// The returned value goes into the Status column, which the grid's MacroStatus value list
        /// turns into an icon for data values -1 to 5. A stopped flowchart that is scheduled gives
        /// -1, the calendar icon. Any other state is cast to its enum integer, so it only gets a
        /// matching icon if that integer is one of those data values.
        /// </summary>
        private static int GetStatus(IFlowchartInformation flowchart)
        {
            int status;

            if(flowchart.State == ActiveFlowchartState.Stopped)
            {
                status = flowchart.IsScheduled ? -1 : (int)flowchart.State;

            }
            else
            {
                status = (int)flowchart.State;
            }

            return status;
        }

        private void LoadList()
        {
            // When called from another thread, the rebuild is queued on the UI thread and this
            // call returns at once, before the rows change.
            if (this.InvokeRequired )
            {
                this.BeginInvoke(new MethodInvoker(LoadList));

                return;
            }

            this.grdFlowcharts.SuspendLayout();

            // Clearing and re-adding every row drops the current selection, so the toolbar event
            // at the end lets the host update its buttons.
            this.udsFlowcharts.Rows.Clear();

            foreach (IFlowchartInformation flowchart in JetEngine.Instance.GetComponents())
            {
                udsFlowcharts.Rows.Add(new object[] { GetStatus(flowchart), flowchart });
            }

            this.grdFlowcharts.ResumeLayout();
            this.OnToggleToolbarRequired();
        }

        public bool IsFlowchartSelected
        {
            get { return this.grdFlowcharts.Selected.Rows.Count > 0; }
        }

        public IList<IFlowchartInformation> GetSelectedFlowcharts()
        {
            List<IFlowchartInformation> flowcharts = new List<IFlowchartInformation>();

            foreach (UltraGridRow selectedRow in this.grdFlowcharts.Selected.Rows)
            {
                // The Flowchart cell holds the object itself, so a cast recovers it; the order
                // follows the grid's selection collection.
                flowcharts.Add((IFlowchartInformation) selectedRow.GetCellValue("Flowchart"));
            }

            return flowcharts;
        }

        public IFlowchartInformation GetFirstSelectedFlowchart()
        {
            IList<IFlowchartInformation> selectedFlowcharts =
                this.GetSelectedFlowcharts();

            if (selectedFlowcharts.Count > 0)
                // Get the first item in the selected flowcharts list
                return selectedFlowcharts[0];
            else
                return null;
        }

        public void DeleteSelectedFlowcharts()
        {
            //Actually storing off the selected rows in a new list first
            //because for some reason calling UltraDataRow.Delete is changing
            //the selected rows that are returned from grid. 
            List<IFlowchartInformation> selectedFlowcharts = 
                new List<IFlowchartInformation>();
            // Delete(false) removes each grid row without a confirmation prompt, and the engine
            // deletes the components only after every row is gone.
            List<UltraGridRow> selectedUltraGridRows = new List<UltraGridRow>();
            foreach (UltraGridRow selectedRow in this.grdFlowcharts.Selected.Rows)
            {
                selectedFlowcharts.Add((IFlowchartInformation) selectedRow.GetCellValue("Flowchart"));
                selectedUltraGridRows.Add(selectedRow);
            }

            foreach (UltraGridRow selectedRow in selectedUltraGridRows)
            {
                selectedRow.Delete(false);
            }

            JetEngine.Instance.DeleteComponents(selectedFlowcharts);
        }

        public void RunSelected()
        {
            // Flowcharts run one after another, so an exception from one leaves the remaining
            // selected flowcharts untouched.
            foreach (UltraGridRow selectedRow in this.grdFlowcharts.Selected.Rows)
            {
                ((IFlowchartInformation)selectedRow.GetCellValue("Flowchart")).Run();
            }
        }

        public void StopSelected()
        {
            foreach (UltraGridRow selectedRow in this.grdFlowcharts.Selected.Rows)
            {
                ((IFlowchartInformation)selectedRow.GetCellValue("Flowchart")).Stop();
            }
        }

        private void JetEngine_ActiveFlowchartStateChanged(object sender, FileProcessorEventArgs<IFlowchartInformation> e)
        {
            // Uses the same marshalling as LoadList, re-invoking this handler with its original
            // arguments.
            if(this.InvokeRequired)
            {
                this.BeginInvoke(
                    new EventHandler<FileProcessorEventArgs<IFlowchartInformation>>(JetEngine_ActiveFlowchartStateChanged), 
                    new object [] { sender, e });

                return;
            }

            foreach (UltraDataRow row in this.udsFlowcharts.Rows)
            {
                // Rows are matched by reference, and only the first match is updated before the
                // loop ends. If no row matches, for example before the list has loaded, nothing
                // changes.
                if((IFlowchartInformation)row["Flowchart"] == e.File)
                {
                    row.SetCellValue("Status", GetStatus(e.File));
                    this.grdFlowcharts.Refresh();

                    return;
                }
            }
        }

        private void JetEngine_FlowchartAddedOrRemoved(object sender, FileProcessorEventArgs<IFlowchartInformation> e)
        {
            this.LoadList();
        }

        private void grdFlowcharts_AfterSelectChange(object sender, AfterSelectChangeEventArgs e)
        {
            this.OnSelectionChanged();
            this.OnToggleToolbarRequired();
        }

        private void grdMacros_MouseUp(object sender, MouseEventArgs e)
        {
            // The row under a right-click becomes the only selection before the menu is requested,
            // so menu actions apply to that row. The grid fills the control at (0,0), so its mouse
            // coordinates equal the control's, and this.PointToScreen converts them correctly.
            if (e.Button == System.Windows.Forms.MouseButtons.Right)
            {
                UltraGridRow row = null;

                // Try to get the object under the mouse pointer
                Infragistics.Win.UIElement objectUnderPointer = this.grdFlowcharts.DisplayLayout.UIElement.ElementFromPoint(new Point(e.X, e.Y));

                // GetContext yields null over headers or empty space, and then no menu is raised.
                row = objectUnderPointer.GetContext(typeof (UltraGridRow)) as UltraGridRow;
                
                if (null != row)
                {
                    this.grdFlowcharts.Selected.Rows.Clear();

                    row.Selected = true;
                    this.grdFlowcharts.ActiveRow = row;

                    this.OnContextMenuRequested(new ContextMenuRequestedEventArgs(this.PointToScreen(new Point(e.X, e.Y))));
                }
            }
        }

        /// <summary>
        /// Each On method raises its event only when a handler is attached.
        /// </summary>
        protected void OnSelectionChanged()
        {
            if (null != this.SelectionChanged)
                this.SelectionChanged(this, EventArgs.Empty);
        }

        protected void OnContextMenuRequested(ContextMenuRequestedEventArgs e)
        {
            if (null != this.ContextMenuRequested)
                this.ContextMenuRequested(this, e);
        }

        protected void OnToggleToolbarRequired()
        {
            if (this.ToggleToolbarRequired != null)
                this.ToggleToolbarRequired(this, EventArgs.Empty);
        }
    }
}
