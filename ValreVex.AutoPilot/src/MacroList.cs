/*
 * Shows the named macros of one unit in a grid with a status column, keeps each status current
 * from macro events, and lets the host run or stop the selected macros or ask for a context menu.
 * SetUnit is the hub: it detaches from the previous unit, attaches to the new unit's site events,
 * and rebuilds the rows only while that site is connected. The connection and configuration
 * handlers just call SetUnit again with the same unit to rebuild. Handlers that may run off the UI
 * thread re-post themselves with BeginInvoke before touching the grid, and Dispose passes null to
 * SetUnit to drop every subscription.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using ValreVex.Core.ApplicationEvents;
using Infragistics.Win.UltraWinDataSource;
using Infragistics.Win.UltraWinGrid;
using ValreVex.RemoteControls.ObjectModel;

namespace ValreVex.AutoPilot
{
    /// <summary>
    ///     Displays the macros for the current unit
    /// </summary>
    internal class MacroList : UserControl
    {
        /// <summary>
        /// The unit whose macros and site this control is currently subscribed to; null when none
        /// is shown.
        /// </summary>
        private ISupportsMacros m_unit;
        /// <summary>
        /// Backing rows: column "Status" holds the macro's SimpleStatus and column "MacroName"
        /// holds the IMacro object itself.
        /// </summary>
        private UltraDataSource udsMacros;
        private UltraGrid grdMacros;
        private Label lblWarning;
        private IContainer components;

        /// <summary>
        ///     Raised when we want to display a context menu for a macro
        /// </summary>
        public event EventHandler<ContextMenuRequestedEventArgs> ContextMenuRequested;

        /// <summary>
        ///     Constructor
        /// </summary>
        public MacroList()
        {
            InitializeComponent();
        }

        /// <summary>
        ///     Sets the unit that is currently under the management of thie MacroList. It's macros will
        ///     be harvested and displayed in the grid.
        /// </summary>
        public void SetUnit(ISupportsMacros unit)
        {
            // Any exception is logged rather than thrown, so a failing unit leaves the control in
            // whatever state it reached.
            try
            {
                // Detach from the old unit first, so calling SetUnit again with the same unit
                // never doubles the handlers.
                if (m_unit != null)
                {
                    foreach (IMacro macro in m_unit.Macros)
                    {
                        // Same name filter as the attach loop below, so only the macros that were
                        // subscribed are unsubscribed.
                        if (!string.IsNullOrEmpty(macro.Name))
                        {
                            // NEW 2.1 Stop update.  Eventually, we may envision a macro being
                            // updated, but for now we don't bother.
                            IRealTime macroRT = macro as IRealTime;
                            if (macroRT != null)
                            {
                                macroRT.UpdatesEnabled = false;
                            }

                            macro.StatusChanged -= macro_StatusChanged;
                        }
                    }

                    m_unit.MySite.ConnectionStateChanged -= MyArcPlusSite_ConnectionStateChange;
                    m_unit.MySite.ConfigurationChanged -= MySite_ConfigurationChanged;
                }
                m_unit = unit;
                if (m_unit != null)
                {
                    m_unit.MySite.ConnectionStateChanged += MyArcPlusSite_ConnectionStateChange;
                    m_unit.MySite.ConfigurationChanged += MySite_ConfigurationChanged;
                }

                // Performance Improvement 2.6
                grdMacros.SuspendLayout();
                // Rows are cleared even when the site is disconnected, so a disconnected unit
                // shows an empty grid rather than stale statuses.
                udsMacros.Rows.Clear();
                if (unit != null && unit.MySite.SiteConnectionState == SiteConnectionState.Connected)
                {
                    foreach (IMacro macro in m_unit.Macros)
                    {
                        if (!string.IsNullOrEmpty(macro.Name))
                        {
                            // The macro object goes into the row so RunSelected, StopSelected and
                            // the status handler can get it back from the cell.
                            udsMacros.Rows.Add(new object[] {macro.SimpleStatus, macro});

                            // NEW 2.1.  Fire up this macro's real time data feed
                            IRealTime macroRT = macro as IRealTime;
                            if (macroRT != null)
                            {
                                macroRT.UpdatesEnabled = true;
                            }

                            macro.StatusChanged += macro_StatusChanged;
                        }
                    }
                }

                // A null unit hides the grid and shows the prompt label in its place; both are
                // docked to fill the control.
                grdMacros.Visible = (unit != null);
                lblWarning.Visible = (unit == null);
                grdMacros.ResumeLayout();
            }
            catch (Exception ex)
            {
                ApplicationLog.WriteEntry(ex);
            }
        }

        /// <summary>
        ///     Runs all of the selected macros
        /// </summary>
        public void RunSelected()
        {
            // The "MacroName" cell holds the IMacro itself, so the cast gets the macro back
            // directly.
            foreach (UltraGridRow row in grdMacros.Selected.Rows)
            {
                ((IMacro) row.GetCellValue("MacroName")).Run();
            }
        }

        /// <summary>
        ///     Stops all of the selected macros.
        /// </summary>
        public void StopSelected()
        {
            foreach (UltraGridRow row in grdMacros.Selected.Rows)
            {
                ((IMacro) row.GetCellValue("MacroName")).Stop();
            }
        }

        /// <summary>
        ///     Event handler for when a macro changes its status - we want to update the status display in the grid.
        /// </summary>
        private void macro_StatusChanged(object sender, StatusChangedEventArgs e)
        {
            if (InvokeRequired)
            {
                // Re-posts the same call to the UI thread, because the grid may only be changed
                // there.
                BeginInvoke(new EventHandler<StatusChangedEventArgs>(macro_StatusChanged), new object[] {sender, e});
            }
            else
            {
                IMacro macro = (IMacro) sender;

                // Update the status of this macro
                foreach (UltraDataRow row in udsMacros.Rows)
                {
                    // Reference comparison; each macro is added once, so the loop stops at the
                    // first match.
                    if ((IMacro) row["MacroName"] == macro)
                    {
                        row.SetCellValue("Status", macro.SimpleStatus);
                        grdMacros.Refresh();
                        break;
                    }
                }
            }
        }

        /// <summary>
        ///     This event handler is intended to fire up or shut down the RT updating on macros,
        ///     based on whether we are connected.
        /// </summary>
        private void MyArcPlusSite_ConnectionStateChange(object sender, EventArgs e)
        {
            // Handle the case when called from outside the message thread
            if (InvokeRequired)
            {
                BeginInvoke(new EventHandler(MyArcPlusSite_ConnectionStateChange), new object[] {sender, e});
            }
            else
            {
                // Rebuilds from scratch: when disconnected this turns off updates and
                // unsubscribes, and on reconnect it turns them back on.
                SetUnit(m_unit);
            }
        }

        /// <summary>
        ///     We want to select the row when it is right-clicked.
        /// </summary>
        private void grdMacros_MouseUp(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Right)
            {
                UltraGridRow clickedRow = null;
                // Hit-tests the grid element under the mouse; clicks on headers or empty space
                // give no row and no menu.
                clickedRow = grdMacros.DisplayLayout.UIElement.ElementFromPoint(new Point(e.X, e.Y))
                    .GetContext(typeof (UltraGridRow)) as UltraGridRow;

                // Handle the case where we have clicked on a row.
                if (clickedRow != null)
                {
                    // Clearing first leaves exactly the right-clicked row selected, so RunSelected
                    // and StopSelected act on it alone.
                    grdMacros.Selected.Rows.Clear();
                    clickedRow.Selected = true;
                    grdMacros.ActiveRow = clickedRow;

                    // PointToScreen is called on this control, not the grid; because the grid is
                    // docked at (0,0), a click at (10,20) in the grid maps to the same screen
                    // point.
                    OnContextMenuRequested(new ContextMenuRequestedEventArgs(PointToScreen(new Point(e.X, e.Y))));
                }
            }
        }

        /// <summary>
        ///     Handler for when a site configuration changes - we might need to update the macrolist grid
        /// </summary>
        private void MySite_ConfigurationChanged(object sender, EventArgs e)
        {
            // Handle the case when called from outside the message thread
            if (InvokeRequired)
            {
                BeginInvoke(new EventHandler(MySite_ConfigurationChanged), new object[] {sender, e});
            }
            else
            {
                // Rebuilds the rows, since a configuration change may add, remove or rename
                // macros.
                SetUnit(m_unit);
            }
        }

        protected void OnContextMenuRequested(ContextMenuRequestedEventArgs e)
        {
            // With no subscribers the request is simply dropped.
            if (ContextMenuRequested != null)
            {
                ContextMenuRequested(this, e);
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Passing null unsubscribes from the unit's macros and site, so those objects no
                // longer hold handlers pointing at this control.
                SetUnit(null);
            }

            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary>
        ///     Required method for Designer support - do not modify
        ///     the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            Infragistics.Win.UltraWinDataSource.UltraDataColumn ultraDataColumn1 =
                new Infragistics.Win.UltraWinDataSource.UltraDataColumn("Status");
            Infragistics.Win.UltraWinDataSource.UltraDataColumn ultraDataColumn2 =
                new Infragistics.Win.UltraWinDataSource.UltraDataColumn("MacroName");
            Infragistics.Win.Appearance appearance4 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinGrid.UltraGridBand ultraGridBand1 =
                new Infragistics.Win.UltraWinGrid.UltraGridBand("Band 0", -1);
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn1 =
                new Infragistics.Win.UltraWinGrid.UltraGridColumn("Status", -1, 965015438);
            Infragistics.Win.Appearance appearance9 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn2 =
                new Infragistics.Win.UltraWinGrid.UltraGridColumn("MacroName");
            Infragistics.Win.Appearance appearance21 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance26 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance28 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance32 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance24 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance53 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance37 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance51 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance23 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance49 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance20 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance25 = new Infragistics.Win.Appearance();
            Infragistics.Win.ValueList valueList1 =
                new Infragistics.Win.ValueList(965015438);
            Infragistics.Win.ValueListItem valueListItem1 = new Infragistics.Win.ValueListItem();
            Infragistics.Win.ValueListItem valueListItem2 = new Infragistics.Win.ValueListItem();
            Infragistics.Win.Appearance appearance56 = new Infragistics.Win.Appearance();
            Infragistics.Win.ValueListItem valueListItem3 = new Infragistics.Win.ValueListItem();
            Infragistics.Win.Appearance appearance57 = new Infragistics.Win.Appearance();
            this.udsMacros = new Infragistics.Win.UltraWinDataSource.UltraDataSource(this.components);
            this.grdMacros = new Infragistics.Win.UltraWinGrid.UltraGrid();
            this.lblWarning = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize) (this.udsMacros)).BeginInit();
            ((System.ComponentModel.ISupportInitialize) (this.grdMacros)).BeginInit();
            this.SuspendLayout();
            // 
            // udsMacros
            // 
            ultraDataColumn1.DataType = typeof(int);
            ultraDataColumn2.DataType = typeof(object);
            ultraDataColumn2.ReadOnly = Infragistics.Win.DefaultableBoolean.True;
            this.udsMacros.Band.Columns.AddRange(new object[] {
            ultraDataColumn1,
            ultraDataColumn2});
            // 
            // grdMacros
            // 
            this.grdMacros.DataSource = this.udsMacros;
            appearance4.BackColor = System.Drawing.SystemColors.Window;
            appearance4.BorderColor = System.Drawing.SystemColors.InactiveCaption;
            this.grdMacros.DisplayLayout.Appearance = appearance4;
            this.grdMacros.DisplayLayout.AutoFitStyle = Infragistics.Win.UltraWinGrid.AutoFitStyle.ResizeAllColumns;
            ultraGridColumn1.AutoCompleteMode = Infragistics.Win.AutoCompleteMode.Append;
            appearance20.ImageHAlign = Infragistics.Win.HAlign.Center;
            appearance20.ImageVAlign = Infragistics.Win.VAlign.Middle;
            ultraGridColumn1.CellAppearance = appearance20;
            ultraGridColumn1.Header.Caption = "";
            ultraGridColumn1.Header.VisiblePosition = 0;
            ultraGridColumn1.MaxWidth = 24;
            ultraGridColumn1.MinWidth = 24;
            ultraGridColumn1.Width = 24;
            ultraGridColumn2.AutoCompleteMode = Infragistics.Win.AutoCompleteMode.Append;
            ultraGridColumn2.Header.Caption = "Macro Name";
            ultraGridColumn2.Header.VisiblePosition = 1;
            ultraGridColumn2.Width = 142;
            ultraGridBand1.Columns.AddRange(new object[] {
            ultraGridColumn1,
            ultraGridColumn2});
            this.grdMacros.DisplayLayout.BandsSerializer.Add(ultraGridBand1);
            this.grdMacros.DisplayLayout.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
            this.grdMacros.DisplayLayout.CaptionVisible = Infragistics.Win.DefaultableBoolean.False;
            appearance9.BackColor = System.Drawing.SystemColors.ActiveBorder;
            appearance9.BackColor2 = System.Drawing.SystemColors.ControlDark;
            appearance9.BackGradientStyle = Infragistics.Win.GradientStyle.Vertical;
            appearance9.BorderColor = System.Drawing.SystemColors.Window;
            this.grdMacros.DisplayLayout.GroupByBox.Appearance = appearance9;
            appearance21.ForeColor = System.Drawing.SystemColors.GrayText;
            this.grdMacros.DisplayLayout.GroupByBox.BandLabelAppearance = appearance21;
            this.grdMacros.DisplayLayout.GroupByBox.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
            this.grdMacros.DisplayLayout.GroupByBox.Hidden = true;
            appearance26.BackColor = System.Drawing.SystemColors.ControlLightLight;
            appearance26.BackColor2 = System.Drawing.SystemColors.Control;
            appearance26.BackGradientStyle = Infragistics.Win.GradientStyle.Horizontal;
            appearance26.ForeColor = System.Drawing.SystemColors.GrayText;
            this.grdMacros.DisplayLayout.GroupByBox.PromptAppearance = appearance26;
            this.grdMacros.DisplayLayout.MaxColScrollRegions = 1;
            this.grdMacros.DisplayLayout.MaxRowScrollRegions = 1;
            appearance28.BackColor = System.Drawing.SystemColors.Highlight;
            appearance28.ForeColor = System.Drawing.SystemColors.HighlightText;
            this.grdMacros.DisplayLayout.Override.ActiveCellAppearance = appearance28;
            appearance32.BackColor = System.Drawing.SystemColors.Highlight;
            appearance32.ForeColor = System.Drawing.SystemColors.HighlightText;
            this.grdMacros.DisplayLayout.Override.ActiveRowAppearance = appearance32;
            this.grdMacros.DisplayLayout.Override.AllowAddNew = Infragistics.Win.UltraWinGrid.AllowAddNew.No;
            this.grdMacros.DisplayLayout.Override.AllowColMoving = Infragistics.Win.UltraWinGrid.AllowColMoving.NotAllowed;
            this.grdMacros.DisplayLayout.Override.AllowColSizing = Infragistics.Win.UltraWinGrid.AllowColSizing.Free;
            this.grdMacros.DisplayLayout.Override.AllowDelete = Infragistics.Win.DefaultableBoolean.False;
            this.grdMacros.DisplayLayout.Override.AllowUpdate = Infragistics.Win.DefaultableBoolean.False;
            this.grdMacros.DisplayLayout.Override.BorderStyleCell = Infragistics.Win.UIElementBorderStyle.Dotted;
            this.grdMacros.DisplayLayout.Override.BorderStyleRow = Infragistics.Win.UIElementBorderStyle.Dotted;
            appearance24.BackColor = System.Drawing.SystemColors.Window;
            this.grdMacros.DisplayLayout.Override.CardAreaAppearance = appearance24;
            appearance53.BorderColor = System.Drawing.Color.Silver;
            appearance53.TextTrimming = Infragistics.Win.TextTrimming.Word;
            this.grdMacros.DisplayLayout.Override.CellAppearance = appearance53;
            this.grdMacros.DisplayLayout.Override.CellClickAction = Infragistics.Win.UltraWinGrid.CellClickAction.RowSelect;
            this.grdMacros.DisplayLayout.Override.CellPadding = 0;
            this.grdMacros.DisplayLayout.Override.ColumnAutoSizeMode = Infragistics.Win.UltraWinGrid.ColumnAutoSizeMode.AllRowsInBand;
            appearance37.BackColor = System.Drawing.SystemColors.Control;
            appearance37.BackColor2 = System.Drawing.SystemColors.ControlDark;
            appearance37.BackGradientAlignment = Infragistics.Win.GradientAlignment.Element;
            appearance37.BackGradientStyle = Infragistics.Win.GradientStyle.Horizontal;
            appearance37.BorderColor = System.Drawing.SystemColors.Window;
            this.grdMacros.DisplayLayout.Override.GroupByRowAppearance = appearance37;
            appearance51.TextHAlignAsString = "Left";
            this.grdMacros.DisplayLayout.Override.HeaderAppearance = appearance51;
            appearance23.BackColor = System.Drawing.SystemColors.Window;
            appearance23.BorderColor = System.Drawing.Color.Silver;
            this.grdMacros.DisplayLayout.Override.RowAppearance = appearance23;
            this.grdMacros.DisplayLayout.Override.RowSelectors = Infragistics.Win.DefaultableBoolean.False;
            this.grdMacros.DisplayLayout.Override.SelectTypeCell = Infragistics.Win.UltraWinGrid.SelectType.None;
            this.grdMacros.DisplayLayout.Override.SelectTypeCol = Infragistics.Win.UltraWinGrid.SelectType.None;
            this.grdMacros.DisplayLayout.Override.SelectTypeRow = Infragistics.Win.UltraWinGrid.SelectType.Single;
            appearance49.BackColor = System.Drawing.SystemColors.ControlLight;
            this.grdMacros.DisplayLayout.Override.TemplateAddRowAppearance = appearance49;
            this.grdMacros.DisplayLayout.ScrollBounds = Infragistics.Win.UltraWinGrid.ScrollBounds.ScrollToFill;
            this.grdMacros.DisplayLayout.ScrollStyle = Infragistics.Win.UltraWinGrid.ScrollStyle.Immediate;
            this.grdMacros.DisplayLayout.TabNavigation = Infragistics.Win.UltraWinGrid.TabNavigation.NextControl;
            valueListItem1.DataValue = 0;
            valueListItem1.DisplayText = "Stopped";
            appearance56.Image = global::ValreVex.AutoPilot.Properties.Resources.Play;
            valueListItem2.Appearance = appearance56;
            valueListItem2.DataValue = 1;
            valueListItem2.DisplayText = "Running";
            appearance57.Image = global::ValreVex.AutoPilot.Properties.Resources.Error;
            valueListItem3.Appearance = appearance57;
            valueListItem3.DataValue = 2;
            valueListItem3.DisplayText = "Error";
            valueList1.DisplayStyle = Infragistics.Win.ValueListDisplayStyle.Picture;
            valueList1.Key = "MacroStatus";
            valueList1.ValueListItems.AddRange(new Infragistics.Win.ValueListItem[] {
            valueListItem1,
            valueListItem2,
            valueListItem3});
            this.grdMacros.DisplayLayout.ValueLists.AddRange(new Infragistics.Win.ValueList[] {
            valueList1});
            this.grdMacros.DisplayLayout.ViewStyle = Infragistics.Win.UltraWinGrid.ViewStyle.SingleBand;
            this.grdMacros.Dock = System.Windows.Forms.DockStyle.Fill;
            this.grdMacros.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte) (0)));
            this.grdMacros.Location = new System.Drawing.Point(0, 0);
            this.grdMacros.Name = "grdMacros";
            this.grdMacros.Size = new System.Drawing.Size(168, 375);
            this.grdMacros.TabIndex = 2;
            this.grdMacros.Text = "ultraGrid1";
            this.grdMacros.Visible = false;
            this.grdMacros.MouseUp += new System.Windows.Forms.MouseEventHandler(this.grdMacros_MouseUp);
            // 
            // lblWarning
            // 
            this.lblWarning.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblWarning.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Italic, System.Drawing.GraphicsUnit.Point, ((byte) (0)));
            this.lblWarning.ForeColor = System.Drawing.SystemColors.ControlDark;
            this.lblWarning.Location = new System.Drawing.Point(0, 0);
            this.lblWarning.Name = "lblWarning";
            this.lblWarning.Padding = new System.Windows.Forms.Padding(12);
            this.lblWarning.Size = new System.Drawing.Size(168, 375);
            this.lblWarning.TabIndex = 3;
            this.lblWarning.Text = "Please select a site in the Navigator to view its macros.";
            this.lblWarning.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // MacroList
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.grdMacros);
            this.Controls.Add(this.lblWarning);
            this.Name = "MacroList";
            this.Size = new System.Drawing.Size(168, 375);
            ((System.ComponentModel.ISupportInitialize) (this.udsMacros)).EndInit();
            ((System.ComponentModel.ISupportInitialize) (this.grdMacros)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion
    }
}
