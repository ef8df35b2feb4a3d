/*
 * Shows every channel from the shared VirtualChannelEngine in a read-only, single-row-select grid
 * and keeps it in step with the engine. Each data row holds the channel object itself in the
 * VirtualChannel column, next to a display value built by GetValue. File add and remove events
 * rebuild the whole list, while value change events update one row in place. Selection changes and
 * right-clicks are passed on to the host through the SelectionChanged, ToggleToolbarRequired and
 * ContextMenuRequested events.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Infragistics.Win.UltraWinGrid;
using Infragistics.Win.UltraWinDataSource;
using ValreVex.AutoPilot.VirtualChannels;
using ValreVex.AutoPilot.Jet;
using ValreVex.AutoPilot.Jet.ObjectModel;
using Infragistics.Win;
using ValreVex.Core.ApplicationEvents;
using iDrawColor = System.Drawing.Color;
using uwgGridRow = Infragistics.Win.UltraWinGrid.UltraGridRow;
using System.Drawing;

namespace ValreVex.AutoPilot.Controls
{
    internal partial class VirtualChannelList : UserControl
    {
        #region Events

        /// <summary>
        /// Raised on a right-click over a row, carrying the click point in screen coordinates.
        /// </summary>
        public event EventHandler<ContextMenuRequestedEventArgs> ContextMenuRequested;
        /// <summary>
        /// Raised after each list rebuild and each selection change, so the host can refresh
        /// toolbar state, for example from IsChannelSelected.
        /// </summary>
        public event EventHandler ToggleToolbarRequired;
        public event EventHandler SelectionChanged;

        #endregion Events

        #region Properties

        /// <summary>
        /// Returns false if there are no channels selected.
        /// </summary>
        public bool IsChannelSelected
        {
            get
            {
                return grdVirtualChannels.Selected.Rows.Count > 0;
            }
        }

        #endregion Properties

        #region Construction

        public VirtualChannelList()
        {
            InitializeComponent();

            // Both FileAdded and FileRemoved go to one handler, because either one triggers a full
            // rebuild.
            VirtualChannelEngine.Instance.FileAdded +=
                new EventHandler<FileProcessorEventArgs<IVirtualChannel>>( VirtualChannelEngine_FileAddedOrRemoved );
            VirtualChannelEngine.Instance.FileRemoved +=
                new EventHandler<FileProcessorEventArgs<IVirtualChannel>>( VirtualChannelEngine_FileAddedOrRemoved );
            VirtualChannelEngine.Instance.ValueChanged +=
                new EventHandler<VirtualChannelEventArgs>( VirtualChannelEngine_ValueChanged );
        }

        #endregion Construction

        #region Event Handlers

        protected override void OnLoad( EventArgs e )
        {
            base.OnLoad( e );

            this.LoadList();
        }

        #endregion Event Handlers

        #region Private Methods

        /// <summary>
        /// Maps a channel's state to the cell text. An errored channel shows its LastError, an
        /// uninitialized one shows a fixed string, and any other channel shows a number or a bool,
        /// depending on ValueType.
        /// </summary>
        private static object GetValue( IVirtualChannel channel )
        {
            if ( channel.State == VirtualChannelState.Error )
            {
                return channel.LastError;
            }
            else if ( channel.State == VirtualChannelState.Uninitialized )
            {
                return "Uninitialized";
            }
            else
            {
                if ( channel.ValueType == VirtualChannelValueType.Double )
                {
                    return channel.ToDouble();   // Either a double or a bool
                }
                else
                {
                    return channel.ToBoolean();
                }
            }
        }

        private void LoadList()
        {
            // Marshal back to the UI thread if necessary.
            if ( this.InvokeRequired )
            {
                // BeginInvoke only queues the rebuild on the UI thread and returns at once, so the
                // caller does not wait for the list to be refilled.
                this.BeginInvoke( new MethodInvoker( this.LoadList ) );
                return;
            }

            try
            {
                grdVirtualChannels.SuspendLayout();

                // Rows are cleared and re-added from GetComponents, so the grid always mirrors the
                // engine's current set and keeps no old rows.
                udsVirtualChannels.Rows.Clear();

                foreach ( IVirtualChannel v in VirtualChannelEngine.Instance.GetComponents() )
                {
                    // The channel object is stored rather than a name, so that
                    // GetSelectedVirtualChannels can cast it back and the value handler can match
                    // rows by reference.
                    udsVirtualChannels.Rows.Add( new object[] { v, GetValue( v ) } );
                }

                grdVirtualChannels.ResumeLayout();

                this.OnToggleToolbarRequired();
            }
            catch ( Exception ex )
            {
                // Any failure during the rebuild is logged and swallowed, so an engine event never
                // throws out of this control.
                ApplicationLog.WriteEntry( ex );
            }
        }

        /// <summary>
        /// Reads each channel back from the hidden cell value of each selected row. With single row
        /// selection set on the grid, the list usually holds no more than one channel.
        /// </summary>
        public IList<IVirtualChannel> GetSelectedVirtualChannels()
        {
            List<IVirtualChannel> virtualChannels = new List<IVirtualChannel>();

            foreach ( UltraGridRow row in grdVirtualChannels.Selected.Rows )
            {
                virtualChannels.Add( (IVirtualChannel)row.GetCellValue( "VirtualChannel" ) );
            }

            return virtualChannels;
        }

        public IVirtualChannel GetFirstSelectedVirtualChannel()
        {
            IList<IVirtualChannel> list = this.GetSelectedVirtualChannels();

            if ( list.Count > 0 )
            {
                return list[ 0 ];
            }
            else
            {
                // Returns null when nothing is selected, so callers must check the result.
                return null;
            }
        }

        public void DeleteSelectedVirtualChannels()
        {
            List<IVirtualChannel> virtualChannels = new List<IVirtualChannel>();
            // Rows are copied into their own list first, so the selection is not changed while it
            // is being enumerated.
            List<UltraGridRow> rows = new List<UltraGridRow>();

            foreach ( UltraGridRow row in grdVirtualChannels.Selected.Rows )
            {
                virtualChannels.Add( (IVirtualChannel)row.GetCellValue( "VirtualChannel" ) );
                rows.Add( row );
            }

            foreach ( UltraGridRow row in rows )
            {
                // Passing false deletes the row without the grid's confirmation prompt.
                row.Delete( false );
            }

            // The grid rows go first, then the engine is asked to delete the same channels.
            VirtualChannelEngine.Instance.DeleteComponents( virtualChannels );
        }

        private void VirtualChannelEngine_ValueChanged( object sender, VirtualChannelEventArgs e )
        {
            // Marshal back to the UI thread if necessary.
            if ( this.InvokeRequired )
            {
                this.BeginInvoke( new EventHandler<VirtualChannelEventArgs>( this.VirtualChannelEngine_ValueChanged ),
                    new object[] { sender, e } );
                return;
            }

            // Scans the rows in order and compares channel references. Only the first matching row
            // is updated, and a channel with no row is ignored.
            foreach ( UltraDataRow row in udsVirtualChannels.Rows )
            {
                if ( (IVirtualChannel)row[ "VirtualChannel" ] == e.VirtualChannel )
                {
                    row.SetCellValue( "Value", VirtualChannelList.GetValue( e.VirtualChannel ) );

                    grdVirtualChannels.Refresh();

                    return;
                }
            }
        }

        private void VirtualChannelEngine_FileAddedOrRemoved( object sender, FileProcessorEventArgs<IVirtualChannel> e )
        {
            this.LoadList();
        }

        private void grdVirtualChannels_AfterSelectChange( object sender, AfterSelectChangeEventArgs e )
        {
            this.OnSelectionChanged();

            this.OnToggleToolbarRequired();
        }

        private void grdVirtualChannels_MouseUp( object sender, MouseEventArgs e )
        {
            if ( e.Button == MouseButtons.Right )
            {
                uwgGridRow row = null;
                // The hit test turns the mouse point into the grid row under it. It yields null
                // over headers or the empty area, and in that case no menu is requested.
                row = grdVirtualChannels.DisplayLayout.UIElement.ElementFromPoint( new Point( e.X, e.Y ) ).GetContext( typeof( UltraGridRow ) ) as uwgGridRow;

                if ( row != null )
                {
                    // Clear and select rather than adding to the selection, so that
                    // right-clicking a row next to a selected one does not select both.
                    grdVirtualChannels.Selected.Rows.Clear();
                    row.Selected = true;
                    grdVirtualChannels.ActiveRow = row;

                    // The grid is docked to fill at (0,0), so grid-relative mouse coordinates
                    // match this control's own coordinates before they are converted to screen
                    // coordinates.
                    this.OnContextMenuRequested( new ContextMenuRequestedEventArgs( this.PointToScreen( new Point( e.X, e.Y ) ) ) );
                }
            }
        }

        #endregion Private Methods

        #region Event Invocators

        protected void OnSelectionChanged()
        {
            // The null check skips raising the event when nothing has subscribed.
            if ( this.SelectionChanged != null )
            {
                this.SelectionChanged( this, EventArgs.Empty );
            }
        }

        protected void OnContextMenuRequested( ContextMenuRequestedEventArgs e )
        {
            if ( this.ContextMenuRequested != null )
            {
                this.ContextMenuRequested( this, e );
            }
        }

        protected void OnToggleToolbarRequired()
        {
            if ( this.ToggleToolbarRequired != null )
            {
                this.ToggleToolbarRequired( this, EventArgs.Empty );
            }
        }

        #endregion Event Invocators
    }
}
