/*
 * Edits the sun-time calendars held in CalendarManager.Calendars: a toolbar combo lists them, and
 * a grid shows the chosen one as twelve month rows of six times. Grid edits are written straight
 * into the chosen calendar and set the shared dirty flag, which also drives the Save button.
 * PromptSave gates New, closing the form and opening the list, so unsaved edits are saved,
 * reverted or kept before another calendar replaces them. SaveCalendar asks for a file name and Id
 * when needed and adds the calendar to the manager, and DeleteCalendar removes both the file and
 * the manager entry.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Infragistics.Win.UltraWinToolbars;
using Infragistics.Win.UltraWinDataSource;
using ValreVex.AutoPilot.Jet.Calendars;
using System.IO;
using ValreVex.AutoPilot.Framework;
using ValreVex.Core;
using ValreVex.Core.ApplicationEvents;
using System.Globalization;

namespace ValreVex.AutoPilot.Jet.Design
{
	public class CalendarEditor : System.Windows.Forms.Form
	{
		/// <summary>
		/// True while the grid holds edits not yet written to disk, or a new calendar has never
		/// been saved; change it only through SetDirty so the Save button follows it.
		/// </summary>
		private bool m_dirty = false;
		/// <summary>
		/// Null until a calendar is picked or created. When picked from the list it is the same
		/// object held by CalendarManager.Calendars, so edits reach it before any save.
		/// </summary>
		private ICalendar m_calendar;
		private System.ComponentModel.IContainer components;
        private ComboBoxTool m_calendarList;
        private UltraToolbarsManager utbCalendars;
        private Panel CalendarEditor_Fill_Panel;
        private UltraToolbarsDockArea _CalendarEditor_Toolbars_Dock_Area_Left;
        private UltraToolbarsDockArea _CalendarEditor_Toolbars_Dock_Area_Right;
        private UltraToolbarsDockArea _CalendarEditor_Toolbars_Dock_Area_Top;
        private UltraToolbarsDockArea _CalendarEditor_Toolbars_Dock_Area_Bottom;
        private Infragistics.Win.UltraWinDataSource.UltraDataSource udsCalendar;
        private Infragistics.Win.UltraWinGrid.UltraGrid grdCalendar;
        private Infragistics.Win.UltraWinStatusBar.UltraStatusBar usbCalendar;

		public CalendarEditor()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

            // Looked up by key, which must match the combo tool created in InitializeComponent.
            m_calendarList = (ComboBoxTool)this.utbCalendars.Tools["Calendars"];
		}

		private void LoadList()
		{
			// Cleared first so repeated loads do not duplicate entries.
			m_calendarList.ValueList.ValueListItems.Clear();
			// The reader lock is held while enumerating the shared collection.
			using (CalendarManager.Calendars.CreateReaderLock())
			{
				foreach (ICalendar calendar in CalendarManager.Calendars)
				{
					// Each item keeps the calendar object as its value and shows only the bare
					// file name; for example Home.cal is listed as Home.
					m_calendarList.ValueList.ValueListItems.Add(calendar,Path.GetFileNameWithoutExtension(calendar.FileName));
				}
			}
		}

		private void LoadCalendar()
		{
			// Layout stays suspended while the twelve rows are rebuilt and rebound.
			this.grdCalendar.SuspendLayout();
			this.udsCalendar.Rows.Clear();

			// Rows are added in month order, so a row's index equals its month index, which
			// udsCalendar_CellDataUpdated relies on.
			for(int month = 0; month < 12; month++)
			{
				// One slot per data source column: the month name plus six times. Times missing
				// from a month's dictionary stay null and show as empty cells.
				object[] row = new object[7];

				// GetMonthName is 1-based, so month 0 gives the first month.
				row[0] = CultureInfo.CurrentCulture.DateTimeFormat.GetMonthName(month + 1);

				foreach(KeyValuePair<FlowchartCalendarTime,DateTime> kvp in m_calendar[month])
				{
					// Column 0 holds the month name, so each time goes one column right of its
					// enum value; e.g. a key of 0 lands in column 1 (Pre-Sunrise). The enum order
					// must match the grid column order.
					row[(int)kvp.Key + 1] = kvp.Value;
				}

				this.udsCalendar.Rows.Add(row);
			}

			// refresh the grid because the UltraDataSource has bound
			// the data and will use UserObjects by default.
			this.grdCalendar.DataBind();

			this.grdCalendar.ResumeLayout();

			// A freshly loaded calendar counts as unchanged.
			this.SetDirty(false);

			// The grid and Delete start disabled in InitializeComponent and only become usable
			// once a calendar is loaded.
			this.grdCalendar.Enabled = true;
			this.utbCalendars.Tools["Delete"].SharedProps.Enabled = true;
		}

		private void NewCalendar()
		{
			if(this.PromptSave())
			{
				this.m_calendar = new FlowchartCalendar();
				this.LoadCalendar();

				// The new calendar is not in the list yet. Index -1 clears the selection, and the
				// value-changed handler ignores it.
				this.m_calendarList.SelectedIndex = -1;

				// Marks the new calendar as unsaved so Save is enabled and closing prompts.
				this.SetDirty(true);
			}
		}

		private void DeleteCalendar()
		{
			// The file is deleted before the manager entry is removed. If deleting the file
			// throws, the calendar stays listed and on screen.
			if(MessageBox.Show(this,"Are you sure you want to delete this calendar?",this.Text,MessageBoxButtons.YesNo) == DialogResult.Yes)
			{
				try
				{
					// A calendar never saved has no file, and File.Exists returns false for an
					// empty name.
					if(File.Exists(this.m_calendar.FileName))
					{
						File.Delete(this.m_calendar.FileName);
					}

					// A writer lock is needed because the shared collection is changed. The
					// Contains check covers a new calendar that was never added.
					using (CalendarManager.Calendars.CreateWriterLock())
					{
						if (CalendarManager.Calendars.Contains(this.m_calendar))
						{
							CalendarManager.Calendars.Remove(this.m_calendar);
						}
					}

					// unload
					this.grdCalendar.Enabled = false;
					this.utbCalendars.Tools["Delete"].SharedProps.Enabled = false;

					this.udsCalendar.Rows.Clear();

					this.grdCalendar.DataBind();

					// Rebuilt from the manager so the deleted entry disappears.
					this.LoadList();

					this.m_calendarList.SelectedIndex = -1;

					// Clears the flag so closing does not offer to save the deleted calendar.
					this.SetDirty(false);
				}
				catch(IOException ioe)
				{
					MessageBox.Show(this,"Unable to delete calendar.\r\n\r\n" + ioe.Message,this.Text,MessageBoxButtons.OK,MessageBoxIcon.Error);
					ApplicationLog.WriteEntry(ioe,"Error deleting calendar.");
				}
				catch(UnauthorizedAccessException uae)
				{
					MessageBox.Show(this,"Unable to delete calendar.\r\n\r\n" + uae.Message,this.Text,MessageBoxButtons.OK,MessageBoxIcon.Error);
					ApplicationLog.WriteEntry(uae,"Error deleting calendar.");
				}
			}
		}

		/// <summary>
		/// Returns true only when the calendar was written and registered. IO and access errors are
		/// shown, logged and reported as false.
		/// </summary>
		private bool SaveCalendar()
		{
			bool success = false;

			try
			{
				bool needToAdd = false;
				// A calendar that was never saved has no file name, so ask for one. If the dialog
				// is cancelled the name stays empty, nothing is written and false is returned,
				// which also cancels a pending switch or close.
				if(string.IsNullOrEmpty(this.m_calendar.FileName))
				{
					using(SaveFileDialog ofd = new SaveFileDialog())
					{
						ofd.Filter = APFileTypes.CalendarFileFilter;
						ofd.InitialDirectory = APPaths.UserFolders[AutoPilotUserFolder.Calendars];

						if(ofd.ShowDialog(this) == DialogResult.OK)
						{
							this.m_calendar.FileName = ofd.FileName;

							// store this off for adding to the list
							needToAdd = true;
						}
					}
				}

				if(!string.IsNullOrEmpty(this.m_calendar.FileName))
				{
					// An Id of 0 marks a calendar not yet numbered; it gets one before Save so the
					// file holds it.
					if (this.m_calendar.Id == 0)
						this.m_calendar.Id = CalendarManager.FindNextID();
					
					this.m_calendar.Save();

					// Runs only after Save succeeds, so a failed write does not add the calendar
					// to the manager.
					using (CalendarManager.Calendars.CreateWriterLock())
					{
						if (!CalendarManager.Calendars.Contains(this.m_calendar))
						{
							CalendarManager.Calendars.Add(this.m_calendar);
						}
					}
                    
					this.SetDirty(false);

					success = true;

					// Only a newly named calendar is missing from the list; existing ones are
					// already there.
					if(needToAdd)
					{
						this.m_calendarList.ValueList.ValueListItems.Add(this.m_calendar,Path.GetFileNameWithoutExtension(this.m_calendar.FileName));
						// The new item was appended, so it is the last entry.
						this.m_calendarList.SelectedIndex = this.m_calendarList.ValueList.ValueListItems.Count - 1;
					}
				}
			}
			catch(IOException ioe)
			{
				MessageBox.Show(this,"Unable to save calendar.\r\n\r\n" + ioe.Message,this.Text,MessageBoxButtons.OK,MessageBoxIcon.Error);
				ApplicationLog.WriteEntry(ioe,"Error saving calendar.");
			}
			catch(UnauthorizedAccessException uae)
			{
				MessageBox.Show(this,"Unable to save calendar.\r\n\r\n" + uae.Message,this.Text,MessageBoxButtons.OK,MessageBoxIcon.Error);
				ApplicationLog.WriteEntry(uae,"Error saving calendar.");
			}

			return success;
		}

		/// <summary>
		/// Returns whether the caller may go on: true when nothing is dirty, when No is chosen, or
		/// when Yes leads to a successful save.
		/// </summary>
		private bool PromptSave()
		{
			bool okay = true;

			if(this.m_dirty)
			{
				DialogResult dr = MessageBox.Show(this,"Save changes?",this.Text,MessageBoxButtons.YesNoCancel);
				if(dr == DialogResult.Cancel)
				{
					okay = false;
				}
				else if(dr == DialogResult.Yes)
				{
					okay = this.SaveCalendar();
				}
				else if(File.Exists(this.m_calendar.FileName))
				{
					// Edits go straight into the calendar the engine reads, so No puts back the
					// saved times.
					foreach(KeyValuePair<int, IDictionary<FlowchartCalendarTime, DateTime>> month in new FlowchartCalendar(this.m_calendar.FileName))
						this.m_calendar[month.Key] = month.Value;
					// LoadCalendar also clears the dirty flag. For a calendar with no file, No
					// leaves its edits and the flag unchanged.
					this.LoadCalendar();
				}
			}

			return okay;
		}

		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad (e);

			this.LoadList();
		}

		protected override void OnFormClosing(FormClosingEventArgs e)
		{
			// e.Cancel is set after base raises FormClosing, so the prompt's result replaces any
			// value set by handlers.
			base.OnFormClosing (e);

			// The close is cancelled when the user picks Cancel or the save fails.
			e.Cancel = !this.PromptSave();
		}

		private void SetDirty(bool dirty)
		{
			this.m_dirty = dirty;
			// Save is enabled exactly while the flag is true.
			this.utbCalendars.Tools["Save"].SharedProps.Enabled = this.m_dirty;
		}

		private void utbCalendars_ToolClick(object sender, ToolClickEventArgs e)
		{
			// The cases must match the tool keys set in InitializeComponent. Other keys, such as
			// the Calendars combo, fall through and do nothing.
			switch(e.Tool.Key)
			{
				case "New":
					this.NewCalendar();
					break;
				case "Save":
					// The result is ignored here because failures were already shown to the user.
					this.SaveCalendar();
					break;
				case "Delete":
					this.DeleteCalendar();
					break;
				case "Close":
					this.Close();
					break;
			}
		}

		private void utbCalendars_BeforeToolDropdown(object sender, BeforeToolDropdownEventArgs e)
		{
			// Unsaved changes are settled before the list opens, so the new selection cannot
			// discard them unasked.
			e.Cancel = !this.PromptSave();
		}

		private void utbCalendars_ToolValueChanged(object sender, ToolEventArgs e)
		{
			// New and Delete set SelectedIndex to -1, which must not load anything.
			if (e.Tool.Key == "Calendars" && this.m_calendarList.ValueList.SelectedIndex >= 0)
			{
				// The value is the ICalendar stored in the item by LoadList or SaveCalendar.
				this.m_calendar = (ICalendar)this.m_calendarList.Value;
				this.LoadCalendar();
			}
		}

		private void udsCalendar_CellDataUpdated(object sender, Infragistics.Win.UltraWinDataSource.CellDataUpdatedEventArgs e)
		{
			// No calendar is loaded until one is picked or created.
			if (this.m_calendar != null)
			{
				// Reverses the mapping in LoadCalendar: row index is the month 0-11, column index
				// minus one is the time kind. Column 0 is read-only, so it never gets here.
				this.m_calendar[e.Row.Index][(FlowchartCalendarTime)(e.Column.Index - 1)] = (DateTime)e.NewValue;
				this.SetDirty(true);
			}
		}

		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					// This container also holds udsCalendar and utbCalendars, which were created
					// with it.
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		/// <summary>
		/// The data columns are built in the order Month then six time columns, and LoadCalendar
		/// and udsCalendar_CellDataUpdated depend on that order. The tool keys New, Save, Delete,
		/// Calendars and Close are the ones read by the handlers. Save, Delete and the grid start
		/// disabled.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			Infragistics.Win.UltraWinDataSource.UltraDataColumn ultraDataColumn1 = new Infragistics.Win.UltraWinDataSource.UltraDataColumn("Month");
			Infragistics.Win.UltraWinDataSource.UltraDataColumn ultraDataColumn2 = new Infragistics.Win.UltraWinDataSource.UltraDataColumn("Pre-Sunrise");
			Infragistics.Win.UltraWinDataSource.UltraDataColumn ultraDataColumn3 = new Infragistics.Win.UltraWinDataSource.UltraDataColumn("Sunrise");
			Infragistics.Win.UltraWinDataSource.UltraDataColumn ultraDataColumn4 = new Infragistics.Win.UltraWinDataSource.UltraDataColumn("Sunset");
			Infragistics.Win.UltraWinDataSource.UltraDataColumn ultraDataColumn5 = new Infragistics.Win.UltraWinDataSource.UltraDataColumn("Post-Sunset");
			Infragistics.Win.UltraWinDataSource.UltraDataColumn ultraDataColumn6 = new Infragistics.Win.UltraWinDataSource.UltraDataColumn("User 1");
			Infragistics.Win.UltraWinDataSource.UltraDataColumn ultraDataColumn7 = new Infragistics.Win.UltraWinDataSource.UltraDataColumn("User 2");
			Infragistics.Win.Appearance appearance17 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance18 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinGrid.UltraGridBand ultraGridBand1 = new Infragistics.Win.UltraWinGrid.UltraGridBand("Band 0", -1);
			Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn1 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Month");
			Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn2 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Pre-Sunrise");
			Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn3 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Sunrise");
			Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn4 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Sunset");
			Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn5 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Post-Sunset");
			Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn6 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("User 1");
			Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn7 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("User 2");
			Infragistics.Win.Appearance appearance8 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance9 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance10 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance11 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance12 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance13 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance14 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance15 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance16 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance5 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance6 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.UltraToolbar ultraToolbar1 = new Infragistics.Win.UltraWinToolbars.UltraToolbar("UltraToolbar1");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool1 = new Infragistics.Win.UltraWinToolbars.ButtonTool("New");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool2 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Save");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool3 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Delete");
			Infragistics.Win.UltraWinToolbars.ComboBoxTool comboBoxTool1 = new Infragistics.Win.UltraWinToolbars.ComboBoxTool("Calendars");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool4 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Close");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool5 = new Infragistics.Win.UltraWinToolbars.ButtonTool("New");
			Infragistics.Win.Appearance appearance3 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool6 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Save");
			Infragistics.Win.Appearance appearance2 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool7 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Delete");
			Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool8 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Close");
			Infragistics.Win.UltraWinToolbars.ComboBoxTool comboBoxTool2 = new Infragistics.Win.UltraWinToolbars.ComboBoxTool("Calendars");
			Infragistics.Win.ValueList valueList1 = new Infragistics.Win.ValueList(0);
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CalendarEditor));
			this.CalendarEditor_Fill_Panel = new System.Windows.Forms.Panel();
			this.udsCalendar = new Infragistics.Win.UltraWinDataSource.UltraDataSource(this.components);
			this._CalendarEditor_Toolbars_Dock_Area_Left = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
			this._CalendarEditor_Toolbars_Dock_Area_Right = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
			this._CalendarEditor_Toolbars_Dock_Area_Top = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
			this._CalendarEditor_Toolbars_Dock_Area_Bottom = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
			this.usbCalendar = new Infragistics.Win.UltraWinStatusBar.UltraStatusBar();
			this.grdCalendar = new Infragistics.Win.UltraWinGrid.UltraGrid();
			this.utbCalendars = new Infragistics.Win.UltraWinToolbars.UltraToolbarsManager(this.components);
			this.CalendarEditor_Fill_Panel.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.udsCalendar)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.usbCalendar)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.grdCalendar)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.utbCalendars)).BeginInit();
			this.SuspendLayout();
			// 
			// CalendarEditor_Fill_Panel
			// 
			this.CalendarEditor_Fill_Panel.Controls.Add(this.grdCalendar);
			this.CalendarEditor_Fill_Panel.Controls.Add(this.usbCalendar);
			this.CalendarEditor_Fill_Panel.Cursor = System.Windows.Forms.Cursors.Default;
			this.CalendarEditor_Fill_Panel.Dock = System.Windows.Forms.DockStyle.Fill;
			this.CalendarEditor_Fill_Panel.Location = new System.Drawing.Point(0, 28);
			this.CalendarEditor_Fill_Panel.Name = "CalendarEditor_Fill_Panel";
			this.CalendarEditor_Fill_Panel.Size = new System.Drawing.Size(542, 260);
			this.CalendarEditor_Fill_Panel.TabIndex = 0;
			// 
			// udsCalendar
			// 
			ultraDataColumn1.ReadOnly = Infragistics.Win.DefaultableBoolean.True;
			ultraDataColumn2.DataType = typeof(DateTime);
			ultraDataColumn3.DataType = typeof(DateTime);
			ultraDataColumn4.DataType = typeof(DateTime);
			ultraDataColumn5.DataType = typeof(DateTime);
			ultraDataColumn6.DataType = typeof(DateTime);
			ultraDataColumn7.DataType = typeof(DateTime);
			this.udsCalendar.Band.Columns.AddRange(new object[] {
															ultraDataColumn1,
															ultraDataColumn2,
															ultraDataColumn3,
															ultraDataColumn4,
															ultraDataColumn5,
															ultraDataColumn6,
															ultraDataColumn7});
			this.udsCalendar.CellDataUpdated += new Infragistics.Win.UltraWinDataSource.CellDataUpdatedEventHandler(this.udsCalendar_CellDataUpdated);
			// 
			// _CalendarEditor_Toolbars_Dock_Area_Left
			// 
			this._CalendarEditor_Toolbars_Dock_Area_Left.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
			this._CalendarEditor_Toolbars_Dock_Area_Left.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(191)), ((System.Byte)(219)), ((System.Byte)(255)));
			this._CalendarEditor_Toolbars_Dock_Area_Left.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Left;
			this._CalendarEditor_Toolbars_Dock_Area_Left.ForeColor = System.Drawing.SystemColors.ControlText;
			this._CalendarEditor_Toolbars_Dock_Area_Left.Location = new System.Drawing.Point(0, 28);
			this._CalendarEditor_Toolbars_Dock_Area_Left.Name = "_CalendarEditor_Toolbars_Dock_Area_Left";
			this._CalendarEditor_Toolbars_Dock_Area_Left.Size = new System.Drawing.Size(0, 260);
			this._CalendarEditor_Toolbars_Dock_Area_Left.ToolbarsManager = this.utbCalendars;
			// 
			// _CalendarEditor_Toolbars_Dock_Area_Right
			// 
			this._CalendarEditor_Toolbars_Dock_Area_Right.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
			this._CalendarEditor_Toolbars_Dock_Area_Right.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(191)), ((System.Byte)(219)), ((System.Byte)(255)));
			this._CalendarEditor_Toolbars_Dock_Area_Right.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Right;
			this._CalendarEditor_Toolbars_Dock_Area_Right.ForeColor = System.Drawing.SystemColors.ControlText;
			this._CalendarEditor_Toolbars_Dock_Area_Right.Location = new System.Drawing.Point(542, 28);
			this._CalendarEditor_Toolbars_Dock_Area_Right.Name = "_CalendarEditor_Toolbars_Dock_Area_Right";
			this._CalendarEditor_Toolbars_Dock_Area_Right.Size = new System.Drawing.Size(0, 260);
			this._CalendarEditor_Toolbars_Dock_Area_Right.ToolbarsManager = this.utbCalendars;
			// 
			// _CalendarEditor_Toolbars_Dock_Area_Top
			// 
			this._CalendarEditor_Toolbars_Dock_Area_Top.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
			this._CalendarEditor_Toolbars_Dock_Area_Top.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(191)), ((System.Byte)(219)), ((System.Byte)(255)));
			this._CalendarEditor_Toolbars_Dock_Area_Top.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Top;
			this._CalendarEditor_Toolbars_Dock_Area_Top.ForeColor = System.Drawing.SystemColors.ControlText;
			this._CalendarEditor_Toolbars_Dock_Area_Top.Location = new System.Drawing.Point(0, 0);
			this._CalendarEditor_Toolbars_Dock_Area_Top.Name = "_CalendarEditor_Toolbars_Dock_Area_Top";
			this._CalendarEditor_Toolbars_Dock_Area_Top.Size = new System.Drawing.Size(542, 28);
			this._CalendarEditor_Toolbars_Dock_Area_Top.ToolbarsManager = this.utbCalendars;
			// 
			// _CalendarEditor_Toolbars_Dock_Area_Bottom
			// 
			this._CalendarEditor_Toolbars_Dock_Area_Bottom.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
			this._CalendarEditor_Toolbars_Dock_Area_Bottom.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(191)), ((System.Byte)(219)), ((System.Byte)(255)));
			this._CalendarEditor_Toolbars_Dock_Area_Bottom.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Bottom;
			this._CalendarEditor_Toolbars_Dock_Area_Bottom.ForeColor = System.Drawing.SystemColors.ControlText;
			this._CalendarEditor_Toolbars_Dock_Area_Bottom.Location = new System.Drawing.Point(0, 288);
			this._CalendarEditor_Toolbars_Dock_Area_Bottom.Name = "_CalendarEditor_Toolbars_Dock_Area_Bottom";
			this._CalendarEditor_Toolbars_Dock_Area_Bottom.Size = new System.Drawing.Size(542, 0);
			this._CalendarEditor_Toolbars_Dock_Area_Bottom.ToolbarsManager = this.utbCalendars;
			// 
			// usbCalendar
			// 
			appearance17.ForeColor = System.Drawing.Color.White;
			this.usbCalendar.Appearance = appearance17;
			this.usbCalendar.Location = new System.Drawing.Point(0, 237);
			this.usbCalendar.Name = "usbCalendar";
			this.usbCalendar.Size = new System.Drawing.Size(542, 23);
			this.usbCalendar.TabIndex = 3;
			this.usbCalendar.Text = "Enter all times in standard time.";
			this.usbCalendar.ViewStyle = Infragistics.Win.UltraWinStatusBar.ViewStyle.OutlookNavigationBar;
			// 
			// grdCalendar
			// 
			this.grdCalendar.DataSource = this.udsCalendar;
			appearance18.BackColor = System.Drawing.SystemColors.Window;
			appearance18.BorderColor = System.Drawing.SystemColors.InactiveCaption;
			this.grdCalendar.DisplayLayout.Appearance = appearance18;
			this.grdCalendar.DisplayLayout.AutoFitStyle = Infragistics.Win.UltraWinGrid.AutoFitStyle.ExtendLastColumn;
			ultraGridColumn1.Header.VisiblePosition = 0;
			ultraGridColumn2.Format = "";
			ultraGridColumn2.Header.VisiblePosition = 1;
			ultraGridColumn2.Style = Infragistics.Win.UltraWinGrid.ColumnStyle.MaskedDateTimeWithDropDown;
			ultraGridColumn3.Format = "";
			ultraGridColumn3.Header.VisiblePosition = 2;
			ultraGridColumn3.Style = Infragistics.Win.UltraWinGrid.ColumnStyle.MaskedDateTimeWithDropDown;
			ultraGridColumn4.Format = "";
			ultraGridColumn4.Header.VisiblePosition = 3;
			ultraGridColumn4.Style = Infragistics.Win.UltraWinGrid.ColumnStyle.MaskedDateTimeWithDropDown;
			ultraGridColumn5.Format = "";
			ultraGridColumn5.Header.VisiblePosition = 4;
			ultraGridColumn5.Style = Infragistics.Win.UltraWinGrid.ColumnStyle.MaskedDateTimeWithDropDown;
			ultraGridColumn6.Format = "";
			ultraGridColumn6.Header.VisiblePosition = 5;
			ultraGridColumn6.Style = Infragistics.Win.UltraWinGrid.ColumnStyle.MaskedDateTimeWithDropDown;
			ultraGridColumn7.Format = "";
			ultraGridColumn7.Header.VisiblePosition = 6;
			ultraGridColumn7.Style = Infragistics.Win.UltraWinGrid.ColumnStyle.MaskedDateTimeWithDropDown;
			ultraGridBand1.Columns.AddRange(new object[] {
														  ultraGridColumn1,
														  ultraGridColumn2,
														  ultraGridColumn3,
														  ultraGridColumn4,
														  ultraGridColumn5,
														  ultraGridColumn6,
														  ultraGridColumn7});
			this.grdCalendar.DisplayLayout.BandsSerializer.Add(ultraGridBand1);
			this.grdCalendar.DisplayLayout.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
			this.grdCalendar.DisplayLayout.CaptionVisible = Infragistics.Win.DefaultableBoolean.False;
			appearance16.BackColor = System.Drawing.SystemColors.ActiveBorder;
			appearance16.BackColor2 = System.Drawing.SystemColors.ControlDark;
			appearance16.BackGradientStyle = Infragistics.Win.GradientStyle.Vertical;
			appearance16.BorderColor = System.Drawing.SystemColors.Window;
			this.grdCalendar.DisplayLayout.GroupByBox.Appearance = appearance16;
			appearance8.ForeColor = System.Drawing.SystemColors.GrayText;
			this.grdCalendar.DisplayLayout.GroupByBox.BandLabelAppearance = appearance8;
			this.grdCalendar.DisplayLayout.GroupByBox.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
			appearance9.BackColor = System.Drawing.SystemColors.ControlLightLight;
			appearance9.BackColor2 = System.Drawing.SystemColors.Control;
			appearance9.BackGradientStyle = Infragistics.Win.GradientStyle.Horizontal;
			appearance9.ForeColor = System.Drawing.SystemColors.GrayText;
			this.grdCalendar.DisplayLayout.GroupByBox.PromptAppearance = appearance9;
			this.grdCalendar.DisplayLayout.MaxColScrollRegions = 1;
			this.grdCalendar.DisplayLayout.MaxRowScrollRegions = 1;
			appearance10.BackColor = System.Drawing.SystemColors.Window;
			appearance10.ForeColor = System.Drawing.SystemColors.ControlText;
			this.grdCalendar.DisplayLayout.Override.ActiveCellAppearance = appearance10;
			appearance11.BackColor = System.Drawing.SystemColors.Highlight;
			appearance11.ForeColor = System.Drawing.SystemColors.HighlightText;
			this.grdCalendar.DisplayLayout.Override.ActiveRowAppearance = appearance11;
			this.grdCalendar.DisplayLayout.Override.AllowAddNew = Infragistics.Win.UltraWinGrid.AllowAddNew.No;
			this.grdCalendar.DisplayLayout.Override.AllowColMoving = Infragistics.Win.UltraWinGrid.AllowColMoving.WithinBand;
			this.grdCalendar.DisplayLayout.Override.AllowColSizing = Infragistics.Win.UltraWinGrid.AllowColSizing.Free;
			this.grdCalendar.DisplayLayout.Override.AllowColSwapping = Infragistics.Win.UltraWinGrid.AllowColSwapping.WithinBand;
			this.grdCalendar.DisplayLayout.Override.AllowDelete = Infragistics.Win.DefaultableBoolean.False;
			this.grdCalendar.DisplayLayout.Override.AllowUpdate = Infragistics.Win.DefaultableBoolean.True;
			this.grdCalendar.DisplayLayout.Override.BorderStyleCell = Infragistics.Win.UIElementBorderStyle.Dotted;
			this.grdCalendar.DisplayLayout.Override.BorderStyleRow = Infragistics.Win.UIElementBorderStyle.Dotted;
			appearance12.BackColor = System.Drawing.SystemColors.Window;
			this.grdCalendar.DisplayLayout.Override.CardAreaAppearance = appearance12;
			appearance13.BorderColor = System.Drawing.Color.Silver;
			appearance13.TextTrimming = Infragistics.Win.TextTrimming.EllipsisCharacter;
			this.grdCalendar.DisplayLayout.Override.CellAppearance = appearance13;
			this.grdCalendar.DisplayLayout.Override.CellClickAction = Infragistics.Win.UltraWinGrid.CellClickAction.EditAndSelectText;
			this.grdCalendar.DisplayLayout.Override.CellPadding = 0;
			appearance14.BackColor = System.Drawing.SystemColors.Control;
			appearance14.BackColor2 = System.Drawing.SystemColors.ControlDark;
			appearance14.BackGradientAlignment = Infragistics.Win.GradientAlignment.Element;
			appearance14.BackGradientStyle = Infragistics.Win.GradientStyle.Horizontal;
			appearance14.BorderColor = System.Drawing.SystemColors.Window;
			this.grdCalendar.DisplayLayout.Override.GroupByRowAppearance = appearance14;
			appearance15.TextHAlignAsString = "Left";
			this.grdCalendar.DisplayLayout.Override.HeaderAppearance = appearance15;
			appearance5.BackColor = System.Drawing.SystemColors.Window;
			appearance5.BorderColor = System.Drawing.Color.Silver;
			this.grdCalendar.DisplayLayout.Override.RowAppearance = appearance5;
			this.grdCalendar.DisplayLayout.Override.RowSelectors = Infragistics.Win.DefaultableBoolean.False;
			this.grdCalendar.DisplayLayout.Override.RowSizing = Infragistics.Win.UltraWinGrid.RowSizing.Free;
			this.grdCalendar.DisplayLayout.Override.SelectTypeCol = Infragistics.Win.UltraWinGrid.SelectType.None;
			appearance6.BackColor = System.Drawing.SystemColors.ControlLight;
			this.grdCalendar.DisplayLayout.Override.TemplateAddRowAppearance = appearance6;
			this.grdCalendar.DisplayLayout.ScrollBounds = Infragistics.Win.UltraWinGrid.ScrollBounds.ScrollToFill;
			this.grdCalendar.DisplayLayout.ScrollStyle = Infragistics.Win.UltraWinGrid.ScrollStyle.Deferred;
			this.grdCalendar.Dock = System.Windows.Forms.DockStyle.Fill;
			this.grdCalendar.Enabled = false;
			this.grdCalendar.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.grdCalendar.Location = new System.Drawing.Point(0, 0);
			this.grdCalendar.Name = "grdCalendar";
			this.grdCalendar.Size = new System.Drawing.Size(542, 237);
			this.grdCalendar.TabIndex = 4;
			// 
			// utbCalendars
			// 
			this.utbCalendars.DesignerFlags = 1;
			this.utbCalendars.DockWithinContainer = this;
			this.utbCalendars.DockWithinContainerBaseType = typeof(System.Windows.Forms.Form);
			this.utbCalendars.ShowFullMenusDelay = 500;
			this.utbCalendars.Style = Infragistics.Win.UltraWinToolbars.ToolbarStyle.Office2007;
			ultraToolbar1.DockedColumn = 0;
			ultraToolbar1.DockedRow = 0;
			comboBoxTool1.InstanceProps.IsFirstInGroup = true;
			comboBoxTool1.InstanceProps.Width = 280;
			ultraToolbar1.NonInheritedTools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
																		  buttonTool1,
																		  buttonTool2,
																		  buttonTool3,
																		  comboBoxTool1,
																		  buttonTool4});
			ultraToolbar1.Settings.AllowCustomize = Infragistics.Win.DefaultableBoolean.False;
			ultraToolbar1.Settings.AllowDockBottom = Infragistics.Win.DefaultableBoolean.False;
			ultraToolbar1.Settings.AllowDockLeft = Infragistics.Win.DefaultableBoolean.False;
			ultraToolbar1.Settings.AllowDockRight = Infragistics.Win.DefaultableBoolean.False;
			ultraToolbar1.Settings.AllowFloating = Infragistics.Win.DefaultableBoolean.False;
			ultraToolbar1.Settings.AllowHiding = Infragistics.Win.DefaultableBoolean.False;
			ultraToolbar1.Settings.FillEntireRow = Infragistics.Win.DefaultableBoolean.True;
			ultraToolbar1.Settings.GrabHandleStyle = Infragistics.Win.UltraWinToolbars.GrabHandleStyle.Hidden;
			ultraToolbar1.ShowInToolbarList = false;
			ultraToolbar1.Text = "UltraToolbar1";
			this.utbCalendars.Toolbars.AddRange(new Infragistics.Win.UltraWinToolbars.UltraToolbar[] {
																		   ultraToolbar1});
			this.utbCalendars.ToolbarSettings.AllowCustomize = Infragistics.Win.DefaultableBoolean.False;
			appearance3.Image = global::ValreVex.AutoPilot.Jet.Design.Properties.Resources.NewCalendar;
			buttonTool5.SharedPropsInternal.AppearancesSmall.Appearance = appearance3;
			buttonTool5.SharedPropsInternal.Caption = "&New Calendar...";
			buttonTool5.SharedPropsInternal.Shortcut = System.Windows.Forms.Shortcut.CtrlN;
			buttonTool5.SharedPropsInternal.ToolTipText = "New Calendar";
			appearance2.Image = global::ValreVex.AutoPilot.Jet.Design.Properties.Resources.Save;
			buttonTool6.SharedPropsInternal.AppearancesSmall.Appearance = appearance2;
			buttonTool6.SharedPropsInternal.Caption = "&Save";
			buttonTool6.SharedPropsInternal.Enabled = false;
			buttonTool6.SharedPropsInternal.Shortcut = System.Windows.Forms.Shortcut.CtrlS;
			appearance1.Image = global::ValreVex.AutoPilot.Jet.Design.Properties.Resources.DeleteCalendar;
			buttonTool7.SharedPropsInternal.AppearancesSmall.Appearance = appearance1;
			buttonTool7.SharedPropsInternal.Caption = "&Delete Calendar";
			buttonTool7.SharedPropsInternal.Enabled = false;
			buttonTool8.SharedPropsInternal.Caption = "&Close";
			buttonTool8.SharedPropsInternal.DisplayStyle = Infragistics.Win.UltraWinToolbars.ToolDisplayStyle.TextOnlyAlways;
			comboBoxTool2.SharedPropsInternal.Caption = "Calendar:";
			comboBoxTool2.SharedPropsInternal.DisplayStyle = Infragistics.Win.UltraWinToolbars.ToolDisplayStyle.TextOnlyAlways;
			comboBoxTool2.ValueList = valueList1;
			this.utbCalendars.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
				buttonTool5,
				buttonTool6,
				buttonTool7,
				buttonTool8,
				comboBoxTool2});
			this.utbCalendars.BeforeToolDropdown += new Infragistics.Win.UltraWinToolbars.BeforeToolDropdownEventHandler(this.utbCalendars_BeforeToolDropdown);
			this.utbCalendars.ToolClick += new Infragistics.Win.UltraWinToolbars.ToolClickEventHandler(this.utbCalendars_ToolClick);
			this.utbCalendars.ToolValueChanged += new Infragistics.Win.UltraWinToolbars.ToolEventHandler(this.utbCalendars_ToolValueChanged);
			// 
			// CalendarEditor
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(542, 288);
			this.Controls.Add(this.CalendarEditor_Fill_Panel);
			this.Controls.Add(this._CalendarEditor_Toolbars_Dock_Area_Left);
			this.Controls.Add(this._CalendarEditor_Toolbars_Dock_Area_Right);
			this.Controls.Add(this._CalendarEditor_Toolbars_Dock_Area_Bottom);
			this.Controls.Add(this._CalendarEditor_Toolbars_Dock_Area_Top);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MaximizeBox = false;
			this.Name = "CalendarEditor";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Calendar Editor";
			this.CalendarEditor_Fill_Panel.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.udsCalendar)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.usbCalendar)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.grdCalendar)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.utbCalendars)).EndInit();
			this.ResumeLayout(false);
		}
	}
}
