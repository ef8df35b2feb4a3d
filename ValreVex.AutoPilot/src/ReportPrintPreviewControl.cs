/*
 * Hosts a report print preview under a toolbar for paging, zooming, printing and saving to PDF.
 * Print stores the report and passes it, the PrintDocument and the preview to
 * ReportPrintingService. The document's BeginPrint, PrintPage and EndPrint handlers count pages
 * into m_pageCount and then refresh the toolbar. Toolbar clicks and text-box edits change the
 * preview's StartPage or Zoom, and each change ends in ToggleToolbar. ToggleToolbar recomputes
 * which tools are enabled and rewrites the page and zoom boxes, while two flags stop those writes
 * from being read back as user input.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Printing;
using System.Windows.Forms;
using ValreVex.AutoPilot.Reports;
using Infragistics.Win;
using Infragistics.Win.UltraWinToolbars;
using AutoPilotResources = ValreVex.AutoPilot.Properties.Resources;

namespace ValreVex.AutoPilot
{
	internal class ReportPrintPreviewControl : UserControl
	{
	
		public ReportPrintPreviewControl()
		{
			//This call is required by the Windows.Forms Designer.
			InitializeComponent();

			// The save dialog opens in the user's Personal (documents) folder.
			dlgSaveToPdf.InitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
		}

		public void Print ( IReport report )
		{
			// Kept so the Print and Save to PDF buttons reuse the report.
			m_report = report;
			// This is the only call that passes ppcPreview; the toolbar Print button uses the
			// two-argument overload without it.
			ReportPrintingService.Print( report, pdcDocument, ppcPreview );
		}

		#region Private methods

        private void utbPrintPreview_ToolClick(object sender, ToolClickEventArgs e)
		{
			string key = e.Tool.Key;

			switch ( key )
			{
				case "Print":
					// Anything but Cancel goes ahead, and since printDialog1 is bound to
					// pdcDocument, the chosen printer settings are already on the document being
					// printed.
					if ( printDialog1.ShowDialog() != DialogResult.Cancel )
					{
						// Mono's preview control leaves its own controller on the document, which prints nothing.
						pdcDocument.PrintController = new StandardPrintController();
						ReportPrintingService.Print( m_report, pdcDocument );
					}
					break;
				case "NextPage":
					// Navigation stays in range only because ToggleToolbar disables these buttons
					// on the first and last page.
					ppcPreview.StartPage++;
					break;
				case "PreviousPage":
					ppcPreview.StartPage--;
					break;
				case "FirstPage":
					ppcPreview.StartPage = 0;
					break;
				case "LastPage":
					// StartPage is 0-based, so with 5 pages this lands on index 4.
					ppcPreview.StartPage = m_pageCount - 1;
					break;
				case "SaveToPdf":
					SaveToPdf();
					break;
				case "ZoomIn":
                    // From 100%, 100/10 + 1 = 11, floored to 11, times 10 gives 110, so Zoom
                    // becomes 1.1.
                    SetZoom( RoundToNearestTen( ppcPreview.Zoom * 100, 1 ) / 100 );
					break;
				case "ZoomOut":
					// From 15%, 1.5 - 1 = 0.5 floors to 0, so SetZoom gets 0 and leaves the zoom
					// unchanged even though the button is enabled.
					SetZoom( RoundToNearestTen( ppcPreview.Zoom * 100, -1 ) / 100 );
					break;
				case "AutoSize":
					StateButtonTool tool = (StateButtonTool) e.Tool;
					// ToggleToolbar, called next, disables the manual zoom box and zoom buttons
					// while auto-size is checked.
					ppcPreview.AutoZoom = tool.Checked;
					break;
			}

			// Runs after every click so enabled states and text boxes follow the new page and
			// zoom.
			ToggleToolbar();
		}

		private void SetZoom( double value)
		{
            // Zooming out from 10% yields 0, so non-positive values are ignored and the zoom stays
            // put.
            if (value > 0) { ppcPreview.Zoom = value; }
		}

		private void utbPrintPreview_ToolValueChanged(object sender, ToolEventArgs e)
        {
			int pageNumber;
			switch ( e.Tool.Key )
			{
				case "PageNumber":
                    // The box shows 1-based pages, while StartPage is 0-based. Non-numeric or
                    // out-of-range entries are ignored.
                    if (!m_ignorePageNumber && int.TryParse(((TextBoxTool)e.Tool).Text, out pageNumber) && (pageNumber > 0) && (pageNumber <= m_pageCount))
					{
						// For example, typing 3 gives StartPage 2.
						pageNumber--;
						// Only a real change moves the preview and refreshes the toolbar.
						if ( pageNumber != ppcPreview.StartPage )
						{
							ppcPreview.StartPage = pageNumber;
							ToggleToolbar();
						}
					}
					break;
				case "Zoom":
					double zoom;
                    if (!m_ignoreZoom && double.TryParse(((TextBoxTool)e.Tool).Text, out zoom) && (zoom > 0))
					{
						// The box holds a percentage, and PrintPreviewControl.Zoom is a factor, so
						// 150 becomes 1.5.
						ppcPreview.Zoom = zoom / 100;
						ToggleToolbar();
					}
					break;
			}
        }

		/// <summary>
		/// Pages are counted afresh on every print pass, including the preview render and real
		/// printing.
		/// </summary>
		private void printDocument1_BeginPrint(object sender, PrintEventArgs e)
		{
			m_pageCount = 0;
		}

		private void printDocument1_PrintPage(object sender, PrintPageEventArgs e)
		{
			// By EndPrint this holds the full page count of the pass.
			m_pageCount++;
		}

		/// <summary>
		/// Refreshes the toolbar only once the page count is complete.
		/// </summary>
		private void printDocument1_EndPrint(object sender, PrintEventArgs e)
		{
			ToggleToolbar();
		}

		private void ToggleToolbar()
		{
			ButtonTool nextPageTool = (ButtonTool) utbPrintPreview.Tools["NextPage"];
			ButtonTool previousPageTool = (ButtonTool) utbPrintPreview.Tools["PreviousPage"];
			ButtonTool lastPageTool = (ButtonTool) utbPrintPreview.Tools["LastPage"];
			ButtonTool firstPageTool = (ButtonTool) utbPrintPreview.Tools["FirstPage"];

			bool isFirstPage = (ppcPreview.StartPage == 0);
			// With a single page both flags are true, so all four navigation buttons are disabled.
			bool isLastPage = (ppcPreview.StartPage == m_pageCount - 1);

			nextPageTool.SharedProps.Enabled = ! isLastPage;
			previousPageTool.SharedProps.Enabled = ! isFirstPage;
			firstPageTool.SharedProps.Enabled = ! isFirstPage;
			lastPageTool.SharedProps.Enabled = ! isLastPage;

			TextBoxTool pageNumberTool = (TextBoxTool) utbPrintPreview.Tools["PageNumber"];
			// Writing the text raises ToolValueChanged, so the flag keeps the handler from
			// treating this update as user input.
			m_ignorePageNumber = true;
			pageNumberTool.Text = ( ppcPreview.StartPage + 1).ToString();
			m_ignorePageNumber = false;

			StateButtonTool autoSizeTool = (StateButtonTool) utbPrintPreview.Tools["AutoSize"];
			ButtonTool zoomInTool = (ButtonTool) utbPrintPreview.Tools["ZoomIn"];
			ButtonTool zoomOutTool = (ButtonTool) utbPrintPreview.Tools["ZoomOut"];
			TextBoxTool zoomTool = (TextBoxTool) utbPrintPreview.Tools["Zoom"];
			zoomTool.SharedProps.Enabled = ! autoSizeTool.Checked;
			zoomInTool.SharedProps.Enabled = ! autoSizeTool.Checked;
			// Zoom out is disabled at or below 10%.
			zoomOutTool.SharedProps.Enabled = ! autoSizeTool.Checked && ppcPreview.Zoom > .1;
			utbPrintPreview.Tools["Percent"].SharedProps.Enabled = ! autoSizeTool.Checked;
			// Same guard for the zoom box, whose text is shown as a whole percentage.
			m_ignoreZoom = true;
            zoomTool.Text = Math.Round(ppcPreview.Zoom * 100).ToString();
			m_ignoreZoom = false;

			// Shows the total, for example "of 5" next to the page box.
			utbPrintPreview.Tools["PageCount"].SharedProps.Caption = "of " + m_pageCount;
		}

		/// <summary>
		/// Steps a percentage to the next or previous multiple of ten below value/10 + change. For
		/// example, zoom in from 85 gives floor(8.5 + 1) * 10 = 90, and zoom out from 100 gives
		/// floor(10 - 1) * 10 = 90.
		/// </summary>
		private static double RoundToNearestTen( double value, double change )
		{
            value = value / 10 + change;
			return Math.Floor( value ) * 10;
		}

		private void SaveToPdf()
		{
			// Only OK saves; any other result writes nothing.
			if ( dlgSaveToPdf.ShowDialog() == DialogResult.OK )
			{
				ReportPrintingService.SaveToPdf( m_report, dlgSaveToPdf.FileName, pdcDocument, ppcPreview );
			}
		}

		#endregion

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            components = new System.ComponentModel.Container();
            Infragistics.Win.UltraWinToolbars.UltraToolbar utbMainToolbar = new Infragistics.Win.UltraWinToolbars.UltraToolbar("Main");
            Infragistics.Win.UltraWinToolbars.ButtonTool utbbtnPrint = new Infragistics.Win.UltraWinToolbars.ButtonTool("Print");
            Infragistics.Win.UltraWinToolbars.ButtonTool utbbtnSaveToPdf = new Infragistics.Win.UltraWinToolbars.ButtonTool("SaveToPdf");
            Infragistics.Win.UltraWinToolbars.TextBoxTool ultbPageNumber = new Infragistics.Win.UltraWinToolbars.TextBoxTool("PageNumber");
            Infragistics.Win.UltraWinToolbars.LabelTool lblPageCount = new Infragistics.Win.UltraWinToolbars.LabelTool("PageCount");
            Infragistics.Win.UltraWinToolbars.ButtonTool utbbtnFirstPage = new Infragistics.Win.UltraWinToolbars.ButtonTool("FirstPage");
            Infragistics.Win.UltraWinToolbars.ButtonTool utbbtnPreviousPage = new Infragistics.Win.UltraWinToolbars.ButtonTool("PreviousPage");
            Infragistics.Win.UltraWinToolbars.ButtonTool utbbtnNextPage = new Infragistics.Win.UltraWinToolbars.ButtonTool("NextPage");
            Infragistics.Win.UltraWinToolbars.ButtonTool utbbtnLastPage = new Infragistics.Win.UltraWinToolbars.ButtonTool("LastPage");
            Infragistics.Win.UltraWinToolbars.TextBoxTool ultbZoom = new Infragistics.Win.UltraWinToolbars.TextBoxTool("Zoom");
            Infragistics.Win.UltraWinToolbars.LabelTool lblPercent = new Infragistics.Win.UltraWinToolbars.LabelTool("Percent");
            Infragistics.Win.UltraWinToolbars.ButtonTool utbbtnZoomIn = new Infragistics.Win.UltraWinToolbars.ButtonTool("ZoomIn");
            Infragistics.Win.UltraWinToolbars.ButtonTool utbbtnZoomOut = new Infragistics.Win.UltraWinToolbars.ButtonTool("ZoomOut");
            Infragistics.Win.UltraWinToolbars.StateButtonTool ultbtnAutoSize = new Infragistics.Win.UltraWinToolbars.StateButtonTool("AutoSize", "");
            Infragistics.Win.UltraWinToolbars.ButtonTool appMenuTools = new Infragistics.Win.UltraWinToolbars.ButtonTool("Print");
            Infragistics.Win.Appearance appMenuTools_SmallImage = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool1 = new Infragistics.Win.UltraWinToolbars.ButtonTool("SaveToPdf");
            Infragistics.Win.Appearance buttonTool1_SmallImage = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool3 = new Infragistics.Win.UltraWinToolbars.ButtonTool("NextPage");
            Infragistics.Win.Appearance buttonTool3_SmallImage = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool2 = new Infragistics.Win.UltraWinToolbars.ButtonTool("PreviousPage");
            Infragistics.Win.Appearance buttonTool2_SmallImage = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.TextBoxTool textBoxTool1 = new Infragistics.Win.UltraWinToolbars.TextBoxTool("PageNumber");
            Infragistics.Win.Appearance textBoxTool1_EditAppearance = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.TextBoxTool textBoxTool3 = new Infragistics.Win.UltraWinToolbars.TextBoxTool("Zoom");
            Infragistics.Win.Appearance textBoxTool3_EditAppearance = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool5 = new Infragistics.Win.UltraWinToolbars.ButtonTool("ZoomIn");
            Infragistics.Win.Appearance buttonTool5_SmallImage = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool7 = new Infragistics.Win.UltraWinToolbars.ButtonTool("ZoomOut");
            Infragistics.Win.Appearance buttonTool7_SmallImage = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.StateButtonTool stateButtonTool1 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("AutoSize", "");
            Infragistics.Win.UltraWinToolbars.LabelTool lblPercent1 = new Infragistics.Win.UltraWinToolbars.LabelTool("Percent");
            Infragistics.Win.UltraWinToolbars.LabelTool lblPageCount1 = new Infragistics.Win.UltraWinToolbars.LabelTool("PageCount");
            Infragistics.Win.Appearance lblPageCount1_SmallImage = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool10 = new Infragistics.Win.UltraWinToolbars.ButtonTool("FirstPage");
            Infragistics.Win.Appearance buttonTool10_SmallImage = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool11 = new Infragistics.Win.UltraWinToolbars.ButtonTool("LastPage");
            Infragistics.Win.Appearance buttonTool11_SmallImage = new Infragistics.Win.Appearance();
            this.ReportPrintPreviewControl_Fill_Panel = new System.Windows.Forms.Panel();
            this.ppcPreview = new System.Windows.Forms.PrintPreviewControl();
            this._ReportPrintPreviewControl_Toolbars_Dock_Area_Left = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
            this.utbPrintPreview = new Infragistics.Win.UltraWinToolbars.UltraToolbarsManager(this.components);
            this._ReportPrintPreviewControl_Toolbars_Dock_Area_Right = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
            this._ReportPrintPreviewControl_Toolbars_Dock_Area_Top = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
            this._ReportPrintPreviewControl_Toolbars_Dock_Area_Bottom = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
            this.pdcDocument = new System.Drawing.Printing.PrintDocument();
            this.printDialog1 = new System.Windows.Forms.PrintDialog();
            this.dlgSaveToPdf = new System.Windows.Forms.SaveFileDialog();
            this.ReportPrintPreviewControl_Fill_Panel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.utbPrintPreview)).BeginInit();
            this.SuspendLayout();
            // 
            // ReportPrintPreviewControl_Fill_Panel
            // 
            this.ReportPrintPreviewControl_Fill_Panel.Controls.Add(this.ppcPreview);
            this.ReportPrintPreviewControl_Fill_Panel.Cursor = System.Windows.Forms.Cursors.Default;
            this.ReportPrintPreviewControl_Fill_Panel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ReportPrintPreviewControl_Fill_Panel.Location = new System.Drawing.Point(0, 28);
            this.ReportPrintPreviewControl_Fill_Panel.Name = "ReportPrintPreviewControl_Fill_Panel";
            this.ReportPrintPreviewControl_Fill_Panel.Size = new System.Drawing.Size(620, 441);
            this.ReportPrintPreviewControl_Fill_Panel.TabIndex = 0;
            // 
            // ppcPreview
            // 
            this.ppcPreview.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ppcPreview.Location = new System.Drawing.Point(0, 0);
            this.ppcPreview.Name = "printPreviewControl1";
            this.ppcPreview.Size = new System.Drawing.Size(620, 441);
            this.ppcPreview.TabIndex = 0;
            // 
            // _ReportPrintPreviewControl_Toolbars_Dock_Area_Left
            // 
            this._ReportPrintPreviewControl_Toolbars_Dock_Area_Left.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._ReportPrintPreviewControl_Toolbars_Dock_Area_Left.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(191)))), ((int)(((byte)(219)))), ((int)(((byte)(255)))));
            this._ReportPrintPreviewControl_Toolbars_Dock_Area_Left.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Left;
            this._ReportPrintPreviewControl_Toolbars_Dock_Area_Left.ForeColor = System.Drawing.SystemColors.ControlText;
            this._ReportPrintPreviewControl_Toolbars_Dock_Area_Left.Location = new System.Drawing.Point(0, 28);
            this._ReportPrintPreviewControl_Toolbars_Dock_Area_Left.Name = "_ReportPrintPreviewControl_Toolbars_Dock_Area_Left";
            this._ReportPrintPreviewControl_Toolbars_Dock_Area_Left.Size = new System.Drawing.Size(0, 441);
            this._ReportPrintPreviewControl_Toolbars_Dock_Area_Left.ToolbarsManager = this.utbPrintPreview;
            // 
            // utbPrintPreview
            // 
            this.utbPrintPreview.DesignerFlags = 1;
            this.utbPrintPreview.DockWithinContainer = this;
            this.utbPrintPreview.ShowFullMenusDelay = 500;
            this.utbPrintPreview.Style = Infragistics.Win.UltraWinToolbars.ToolbarStyle.Office2007;
            utbMainToolbar.DockedColumn = 0;
            utbMainToolbar.DockedRow = 0;
            ultbPageNumber.InstanceProps.IsFirstInGroup = true;
            ultbZoom.InstanceProps.IsFirstInGroup = true;
            ultbtnAutoSize.Checked = true;
            utbMainToolbar.NonInheritedTools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            utbbtnPrint,
            utbbtnSaveToPdf,
            ultbPageNumber,
            lblPageCount,
            utbbtnFirstPage,
            utbbtnPreviousPage,
            utbbtnNextPage,
            utbbtnLastPage,
            ultbZoom,
            lblPercent,
            utbbtnZoomIn,
            utbbtnZoomOut,
            ultbtnAutoSize});
            utbMainToolbar.Settings.AllowCustomize = Infragistics.Win.DefaultableBoolean.False;
            utbMainToolbar.Settings.AllowDockBottom = Infragistics.Win.DefaultableBoolean.False;
            utbMainToolbar.Settings.AllowDockLeft = Infragistics.Win.DefaultableBoolean.False;
            utbMainToolbar.Settings.AllowDockRight = Infragistics.Win.DefaultableBoolean.True;
            utbMainToolbar.Settings.AllowFloating = Infragistics.Win.DefaultableBoolean.False;
            utbMainToolbar.Settings.AllowHiding = Infragistics.Win.DefaultableBoolean.False;
            utbMainToolbar.Settings.FillEntireRow = Infragistics.Win.DefaultableBoolean.True;
            utbMainToolbar.Settings.GrabHandleStyle = Infragistics.Win.UltraWinToolbars.GrabHandleStyle.None;
            utbMainToolbar.Text = "Main";
            this.utbPrintPreview.Toolbars.AddRange(new Infragistics.Win.UltraWinToolbars.UltraToolbar[] {
            utbMainToolbar});
            appMenuTools_SmallImage.Image = global::ValreVex.AutoPilot.Properties.Resources.Print;
            appMenuTools.SharedPropsInternal.AppearancesSmall.Appearance = appMenuTools_SmallImage;
            appMenuTools.SharedPropsInternal.Caption = "&Print...";
            appMenuTools.SharedPropsInternal.DisplayStyle = Infragistics.Win.UltraWinToolbars.ToolDisplayStyle.ImageOnlyOnToolbars;
            buttonTool1_SmallImage.Image = global::ValreVex.AutoPilot.Properties.Resources.Save;
            buttonTool1.SharedPropsInternal.AppearancesSmall.Appearance = buttonTool1_SmallImage;
            buttonTool1.SharedPropsInternal.Caption = "&Save to PDF...";
            buttonTool1.SharedPropsInternal.DisplayStyle = Infragistics.Win.UltraWinToolbars.ToolDisplayStyle.ImageOnlyOnToolbars;
            buttonTool3_SmallImage.Image = global::ValreVex.AutoPilot.Properties.Resources.Next;
            buttonTool3.SharedPropsInternal.AppearancesSmall.Appearance = buttonTool3_SmallImage;
            buttonTool3.SharedPropsInternal.Caption = "&Next Page";
            buttonTool3.SharedPropsInternal.Enabled = false;
            buttonTool2_SmallImage.Image = global::ValreVex.AutoPilot.Properties.Resources.Previous;
            buttonTool2.SharedPropsInternal.AppearancesSmall.Appearance = buttonTool2_SmallImage;
            buttonTool2.SharedPropsInternal.Caption = "P&revious Page";
            buttonTool2.SharedPropsInternal.Enabled = false;
            textBoxTool1_EditAppearance.TextHAlignAsString = "Right";
            textBoxTool1.EditAppearance = textBoxTool1_EditAppearance;
            textBoxTool1.SharedPropsInternal.Caption = "Page #";
            textBoxTool1.SharedPropsInternal.DisplayStyle = Infragistics.Win.UltraWinToolbars.ToolDisplayStyle.ImageAndText;
            textBoxTool1.SharedPropsInternal.Width = 92;
            textBoxTool3_EditAppearance.TextHAlignAsString = "Right";
            textBoxTool3.EditAppearance = textBoxTool3_EditAppearance;
            textBoxTool3.SharedPropsInternal.Caption = "Size";
            textBoxTool3.SharedPropsInternal.DisplayStyle = Infragistics.Win.UltraWinToolbars.ToolDisplayStyle.ImageAndText;
            textBoxTool3.SharedPropsInternal.Enabled = false;
            textBoxTool3.SharedPropsInternal.Width = 80;
            buttonTool5_SmallImage.Image = global::ValreVex.AutoPilot.Properties.Resources.ZoomIn;
            buttonTool5.SharedPropsInternal.AppearancesSmall.Appearance = buttonTool5_SmallImage;
            buttonTool5.SharedPropsInternal.Caption = "Zoom &In";
            buttonTool5.SharedPropsInternal.Enabled = false;
            buttonTool7_SmallImage.Image = global::ValreVex.AutoPilot.Properties.Resources.ZoomOut;
            buttonTool7.SharedPropsInternal.AppearancesSmall.Appearance = buttonTool7_SmallImage;
            buttonTool7.SharedPropsInternal.Caption = "Zoom &Out";
            buttonTool7.SharedPropsInternal.Enabled = false;
            stateButtonTool1.Checked = true;
            stateButtonTool1.SharedPropsInternal.Caption = "&Auto";
            stateButtonTool1.SharedPropsInternal.DisplayStyle = Infragistics.Win.UltraWinToolbars.ToolDisplayStyle.ImageAndText;
            lblPercent1.SharedPropsInternal.Caption = "%";
            lblPercent1.SharedPropsInternal.Enabled = false;
            lblPercent1.SharedPropsInternal.MaxWidth = 15;
            lblPercent1.SharedPropsInternal.MinWidth = 15;
            lblPercent1.SharedPropsInternal.Width = 15;
            lblPageCount1_SmallImage.TextHAlignAsString = "Left";
            lblPageCount1.SharedPropsInternal.AppearancesSmall.Appearance = lblPageCount1_SmallImage;
            lblPageCount1.SharedPropsInternal.Caption = "of 000";
            lblPageCount1.SharedPropsInternal.MinWidth = 40;
            lblPageCount1.SharedPropsInternal.Width = 40;
            buttonTool10_SmallImage.Image = global::ValreVex.AutoPilot.Properties.Resources.First;
            buttonTool10.SharedPropsInternal.AppearancesSmall.Appearance = buttonTool10_SmallImage;
            buttonTool10.SharedPropsInternal.Caption = "First Page";
            buttonTool10.SharedPropsInternal.Enabled = false;
            buttonTool11_SmallImage.Image = global::ValreVex.AutoPilot.Properties.Resources.Last;
            buttonTool11.SharedPropsInternal.AppearancesSmall.Appearance = buttonTool11_SmallImage;
            buttonTool11.SharedPropsInternal.Caption = "Last Page";
            buttonTool11.SharedPropsInternal.Enabled = false;
            this.utbPrintPreview.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            appMenuTools,
            buttonTool1,
            buttonTool3,
            buttonTool2,
            textBoxTool1,
            textBoxTool3,
            buttonTool5,
            buttonTool7,
            stateButtonTool1,
            lblPercent1,
            lblPageCount1,
            buttonTool10,
            buttonTool11});
            this.utbPrintPreview.ToolClick += new Infragistics.Win.UltraWinToolbars.ToolClickEventHandler(this.utbPrintPreview_ToolClick);
            this.utbPrintPreview.ToolValueChanged += new Infragistics.Win.UltraWinToolbars.ToolEventHandler(this.utbPrintPreview_ToolValueChanged);
            // 
            // _ReportPrintPreviewControl_Toolbars_Dock_Area_Right
            // 
            this._ReportPrintPreviewControl_Toolbars_Dock_Area_Right.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._ReportPrintPreviewControl_Toolbars_Dock_Area_Right.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(191)))), ((int)(((byte)(219)))), ((int)(((byte)(255)))));
            this._ReportPrintPreviewControl_Toolbars_Dock_Area_Right.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Right;
            this._ReportPrintPreviewControl_Toolbars_Dock_Area_Right.ForeColor = System.Drawing.SystemColors.ControlText;
            this._ReportPrintPreviewControl_Toolbars_Dock_Area_Right.Location = new System.Drawing.Point(620, 28);
            this._ReportPrintPreviewControl_Toolbars_Dock_Area_Right.Name = "_ReportPrintPreviewControl_Toolbars_Dock_Area_Right";
            this._ReportPrintPreviewControl_Toolbars_Dock_Area_Right.Size = new System.Drawing.Size(0, 441);
            this._ReportPrintPreviewControl_Toolbars_Dock_Area_Right.ToolbarsManager = this.utbPrintPreview;
            // 
            // _ReportPrintPreviewControl_Toolbars_Dock_Area_Top
            // 
            this._ReportPrintPreviewControl_Toolbars_Dock_Area_Top.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._ReportPrintPreviewControl_Toolbars_Dock_Area_Top.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(191)))), ((int)(((byte)(219)))), ((int)(((byte)(255)))));
            this._ReportPrintPreviewControl_Toolbars_Dock_Area_Top.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Top;
            this._ReportPrintPreviewControl_Toolbars_Dock_Area_Top.ForeColor = System.Drawing.SystemColors.ControlText;
            this._ReportPrintPreviewControl_Toolbars_Dock_Area_Top.Location = new System.Drawing.Point(0, 0);
            this._ReportPrintPreviewControl_Toolbars_Dock_Area_Top.Name = "_ReportPrintPreviewControl_Toolbars_Dock_Area_Top";
            this._ReportPrintPreviewControl_Toolbars_Dock_Area_Top.Size = new System.Drawing.Size(620, 28);
            this._ReportPrintPreviewControl_Toolbars_Dock_Area_Top.ToolbarsManager = this.utbPrintPreview;
            // 
            // _ReportPrintPreviewControl_Toolbars_Dock_Area_Bottom
            // 
            this._ReportPrintPreviewControl_Toolbars_Dock_Area_Bottom.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._ReportPrintPreviewControl_Toolbars_Dock_Area_Bottom.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(191)))), ((int)(((byte)(219)))), ((int)(((byte)(255)))));
            this._ReportPrintPreviewControl_Toolbars_Dock_Area_Bottom.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Bottom;
            this._ReportPrintPreviewControl_Toolbars_Dock_Area_Bottom.ForeColor = System.Drawing.SystemColors.ControlText;
            this._ReportPrintPreviewControl_Toolbars_Dock_Area_Bottom.Location = new System.Drawing.Point(0, 469);
            this._ReportPrintPreviewControl_Toolbars_Dock_Area_Bottom.Name = "_ReportPrintPreviewControl_Toolbars_Dock_Area_Bottom";
            this._ReportPrintPreviewControl_Toolbars_Dock_Area_Bottom.Size = new System.Drawing.Size(620, 0);
            this._ReportPrintPreviewControl_Toolbars_Dock_Area_Bottom.ToolbarsManager = this.utbPrintPreview;
            // 
            // pdcDocument
            // 
            this.pdcDocument.BeginPrint += new System.Drawing.Printing.PrintEventHandler(this.printDocument1_BeginPrint);
            this.pdcDocument.EndPrint += new System.Drawing.Printing.PrintEventHandler(this.printDocument1_EndPrint);
            this.pdcDocument.PrintPage += new System.Drawing.Printing.PrintPageEventHandler(this.printDocument1_PrintPage);
            // 
            // printDialog1
            // 
            this.printDialog1.Document = this.pdcDocument;
            this.printDialog1.UseEXDialog = true;
            // 
            // dlgSaveToPdf
            // 
            this.dlgSaveToPdf.DefaultExt = "pdf";
            this.dlgSaveToPdf.Filter = "PDF Files|*.pdf";
            this.dlgSaveToPdf.Title = "Save to PDF";
            // 
            // ReportPrintPreviewControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.ReportPrintPreviewControl_Fill_Panel);
            this.Controls.Add(this._ReportPrintPreviewControl_Toolbars_Dock_Area_Left);
            this.Controls.Add(this._ReportPrintPreviewControl_Toolbars_Dock_Area_Right);
            this.Controls.Add(this._ReportPrintPreviewControl_Toolbars_Dock_Area_Top);
            this.Controls.Add(this._ReportPrintPreviewControl_Toolbars_Dock_Area_Bottom);
            this.Name = "ReportPrintPreviewControl";
            this.Size = new System.Drawing.Size(620, 469);
            this.ReportPrintPreviewControl_Fill_Panel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.utbPrintPreview)).EndInit();
            this.ResumeLayout(false);

		}
		#endregion

		#region Global declarations
        /// <summary>
        /// Set by Print and read again by the toolbar's Print and Save to PDF actions.
        /// </summary>
        private IReport m_report;
        /// <summary>
        /// Reset in BeginPrint and raised by one per PrintPage, so it reflects the most recent
        /// pass, whether a preview render or a real print.
        /// </summary>
        private int m_pageCount;
        /// <summary>
        /// True only while ToggleToolbar writes the page box, so ToolValueChanged skips that write.
        /// </summary>
        private bool m_ignorePageNumber;
        /// <summary>
        /// True only while ToggleToolbar writes the zoom box, for the same reason.
        /// </summary>
        private bool m_ignoreZoom;
		#endregion

		#region Windows Form Designer generated code
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private IContainer components;
        private UltraToolbarsManager utbPrintPreview;
        private Panel ReportPrintPreviewControl_Fill_Panel;
        /// <summary>
        /// Its StartPage and Zoom are the state the handlers change and ToggleToolbar reads.
        /// </summary>
        private PrintPreviewControl ppcPreview;
        private UltraToolbarsDockArea _ReportPrintPreviewControl_Toolbars_Dock_Area_Left;
        private UltraToolbarsDockArea _ReportPrintPreviewControl_Toolbars_Dock_Area_Right;
        private UltraToolbarsDockArea _ReportPrintPreviewControl_Toolbars_Dock_Area_Top;
        private UltraToolbarsDockArea _ReportPrintPreviewControl_Toolbars_Dock_Area_Bottom;
        /// <summary>
        /// Its BeginPrint, PrintPage and EndPrint events drive the page count and the toolbar
        /// refresh.
        /// </summary>
        private PrintDocument pdcDocument;
        private PrintDialog printDialog1;
        private SaveFileDialog dlgSaveToPdf;
		#endregion

        protected override void Dispose(bool disposing)
        {
            // The toolbars manager was created with this container, so disposing the container
            // also disposes it.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
	}
}
