using System.ComponentModel;

namespace ValreVex.AutoPilot.Controls
{
	partial class FlowchartList
	{
		private IContainer components;
        private Infragistics.Win.UltraWinDataSource.UltraDataSource udsFlowcharts;
        private Infragistics.Win.UltraWinGrid.UltraGrid grdFlowcharts;
	    
		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null) components.Dispose();
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
		    Infragistics.Win.UltraWinDataSource.UltraDataColumn ultraDataColumn1 = new Infragistics.Win.UltraWinDataSource.UltraDataColumn("Status");
		    Infragistics.Win.UltraWinDataSource.UltraDataColumn ultraDataColumn2 = new Infragistics.Win.UltraWinDataSource.UltraDataColumn("Flowchart");
		    Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
		    Infragistics.Win.UltraWinGrid.UltraGridBand ultraGridBand1 = new Infragistics.Win.UltraWinGrid.UltraGridBand("Band 0", -1);
		    Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn3 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Status", -1, 965015438);
		    Infragistics.Win.Appearance appearance2 = new Infragistics.Win.Appearance();
		    Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn4 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Flowchart");
		    Infragistics.Win.Appearance appearance3 = new Infragistics.Win.Appearance();
		    Infragistics.Win.Appearance appearance4 = new Infragistics.Win.Appearance();
		    Infragistics.Win.Appearance appearance5 = new Infragistics.Win.Appearance();
		    Infragistics.Win.Appearance appearance6 = new Infragistics.Win.Appearance();
		    Infragistics.Win.Appearance appearance7 = new Infragistics.Win.Appearance();
		    Infragistics.Win.Appearance appearance8 = new Infragistics.Win.Appearance();
		    Infragistics.Win.Appearance appearance9 = new Infragistics.Win.Appearance();
		    Infragistics.Win.Appearance appearance10 = new Infragistics.Win.Appearance();
		    Infragistics.Win.Appearance appearance11 = new Infragistics.Win.Appearance();
		    Infragistics.Win.Appearance appearance12 = new Infragistics.Win.Appearance();
		    Infragistics.Win.Appearance appearance13 = new Infragistics.Win.Appearance();
		    Infragistics.Win.ValueList valueList1 = new Infragistics.Win.ValueList(965015438);
		    Infragistics.Win.ValueListItem valueListItem1 = new Infragistics.Win.ValueListItem();
		    Infragistics.Win.ValueListItem valueListItem2 = new Infragistics.Win.ValueListItem();
		    Infragistics.Win.Appearance appearance14 = new Infragistics.Win.Appearance();
		    Infragistics.Win.ValueListItem valueListItem3 = new Infragistics.Win.ValueListItem();
		    Infragistics.Win.Appearance appearance15 = new Infragistics.Win.Appearance();
		    Infragistics.Win.ValueListItem valueListItem4 = new Infragistics.Win.ValueListItem();
		    Infragistics.Win.Appearance appearance16 = new Infragistics.Win.Appearance();
		    Infragistics.Win.ValueListItem valueListItem5 = new Infragistics.Win.ValueListItem();
		    Infragistics.Win.Appearance appearance17 = new Infragistics.Win.Appearance();
		    Infragistics.Win.ValueListItem valueListItem6 = new Infragistics.Win.ValueListItem();
		    Infragistics.Win.Appearance appearance18 = new Infragistics.Win.Appearance();
		    Infragistics.Win.ValueListItem valueListItem7 = new Infragistics.Win.ValueListItem();
		    Infragistics.Win.Appearance appearance19 = new Infragistics.Win.Appearance();
		    this.udsFlowcharts = new Infragistics.Win.UltraWinDataSource.UltraDataSource(this.components);
		    this.grdFlowcharts = new Infragistics.Win.UltraWinGrid.UltraGrid();
		    ((System.ComponentModel.ISupportInitialize) (this.udsFlowcharts)).BeginInit();
		    ((System.ComponentModel.ISupportInitialize) (this.grdFlowcharts)).BeginInit();
		    this.SuspendLayout();
		    // 
		    // udsFlowcharts
		    // 
		    ultraDataColumn1.DataType = typeof(int);
		    ultraDataColumn2.DataType = typeof(object);
		    ultraDataColumn2.ReadOnly = Infragistics.Win.DefaultableBoolean.True;
		    this.udsFlowcharts.Band.Columns.AddRange(new object[] {
		            ultraDataColumn1,
		            ultraDataColumn2});
		    // 
		    // grdFlowcharts
		    // 
		    this.grdFlowcharts.DataSource = this.udsFlowcharts;
		    appearance1.BackColor = System.Drawing.SystemColors.Window;
		    appearance1.BorderColor = System.Drawing.SystemColors.InactiveCaption;
		    this.grdFlowcharts.DisplayLayout.Appearance = appearance1;
		    this.grdFlowcharts.DisplayLayout.AutoFitStyle = Infragistics.Win.UltraWinGrid.AutoFitStyle.ResizeAllColumns;
		    ultraGridColumn3.AutoCompleteMode = Infragistics.Win.AutoCompleteMode.Suggest;
		    appearance2.ImageHAlign = Infragistics.Win.HAlign.Center;
		    appearance2.ImageVAlign = Infragistics.Win.VAlign.Middle;
		    ultraGridColumn3.CellAppearance = appearance2;
		    ultraGridColumn3.Header.Caption = "";
		    ultraGridColumn3.Header.VisiblePosition = 0;
		    ultraGridColumn3.MaxWidth = 24;
		    ultraGridColumn3.MinWidth = 24;
		    ultraGridColumn3.Width = 24;
		    ultraGridColumn4.AutoCompleteMode = Infragistics.Win.AutoCompleteMode.Suggest;
		    ultraGridColumn4.Header.Caption = "Active Flowchart";
		    ultraGridColumn4.Header.VisiblePosition = 1;
		    ultraGridColumn4.Width = 237;
		    ultraGridBand1.Columns.AddRange(new object[] {
		            ultraGridColumn3,
		            ultraGridColumn4});
		    this.grdFlowcharts.DisplayLayout.BandsSerializer.Add(ultraGridBand1);
		    this.grdFlowcharts.DisplayLayout.BorderStyle = Infragistics.Win.UIElementBorderStyle.RaisedSoft;
		    this.grdFlowcharts.DisplayLayout.CaptionVisible = Infragistics.Win.DefaultableBoolean.False;
		    appearance3.BackColor = System.Drawing.SystemColors.ActiveBorder;
		    appearance3.BackColor2 = System.Drawing.SystemColors.ControlDark;
		    appearance3.BackGradientStyle = Infragistics.Win.GradientStyle.Vertical;
		    appearance3.BorderColor = System.Drawing.SystemColors.Window;
		    this.grdFlowcharts.DisplayLayout.GroupByBox.Appearance = appearance3;
		    appearance4.ForeColor = System.Drawing.SystemColors.GrayText;
		    this.grdFlowcharts.DisplayLayout.GroupByBox.BandLabelAppearance = appearance4;
		    this.grdFlowcharts.DisplayLayout.GroupByBox.BorderStyle = Infragistics.Win.UIElementBorderStyle.RaisedSoft;
		    this.grdFlowcharts.DisplayLayout.GroupByBox.Hidden = true;
		    appearance5.BackColor = System.Drawing.SystemColors.ControlLightLight;
		    appearance5.BackColor2 = System.Drawing.SystemColors.Control;
		    appearance5.BackGradientStyle = Infragistics.Win.GradientStyle.Horizontal;
		    appearance5.ForeColor = System.Drawing.SystemColors.GrayText;
		    this.grdFlowcharts.DisplayLayout.GroupByBox.PromptAppearance = appearance5;
		    this.grdFlowcharts.DisplayLayout.MaxColScrollRegions = 1;
		    this.grdFlowcharts.DisplayLayout.MaxRowScrollRegions = 1;
		    appearance6.BackColor = System.Drawing.SystemColors.Highlight;
		    appearance6.ForeColor = System.Drawing.SystemColors.HighlightText;
		    this.grdFlowcharts.DisplayLayout.Override.ActiveCellAppearance = appearance6;
		    appearance7.BackColor = System.Drawing.SystemColors.Highlight;
		    appearance7.ForeColor = System.Drawing.SystemColors.HighlightText;
		    this.grdFlowcharts.DisplayLayout.Override.ActiveRowAppearance = appearance7;
		    this.grdFlowcharts.DisplayLayout.Override.AllowAddNew = Infragistics.Win.UltraWinGrid.AllowAddNew.No;
		    this.grdFlowcharts.DisplayLayout.Override.AllowColMoving = Infragistics.Win.UltraWinGrid.AllowColMoving.NotAllowed;
		    this.grdFlowcharts.DisplayLayout.Override.AllowColSizing = Infragistics.Win.UltraWinGrid.AllowColSizing.Free;
		    this.grdFlowcharts.DisplayLayout.Override.AllowDelete = Infragistics.Win.DefaultableBoolean.False;
		    this.grdFlowcharts.DisplayLayout.Override.AllowUpdate = Infragistics.Win.DefaultableBoolean.False;
		    this.grdFlowcharts.DisplayLayout.Override.BorderStyleCell = Infragistics.Win.UIElementBorderStyle.Solid;
		    this.grdFlowcharts.DisplayLayout.Override.BorderStyleRow = Infragistics.Win.UIElementBorderStyle.Solid;
		    appearance8.BackColor = System.Drawing.SystemColors.Window;
		    this.grdFlowcharts.DisplayLayout.Override.CardAreaAppearance = appearance8;
		    appearance9.BorderColor = System.Drawing.Color.Silver;
		    appearance9.TextTrimming = Infragistics.Win.TextTrimming.EllipsisCharacter;
		    this.grdFlowcharts.DisplayLayout.Override.CellAppearance = appearance9;
		    this.grdFlowcharts.DisplayLayout.Override.CellClickAction = Infragistics.Win.UltraWinGrid.CellClickAction.RowSelect;
		    this.grdFlowcharts.DisplayLayout.Override.CellPadding = 0;
		    this.grdFlowcharts.DisplayLayout.Override.ColumnAutoSizeMode = Infragistics.Win.UltraWinGrid.ColumnAutoSizeMode.AllRowsInBand;
		    appearance10.BackColor = System.Drawing.SystemColors.Control;
		    appearance10.BackColor2 = System.Drawing.SystemColors.ControlDark;
		    appearance10.BackGradientAlignment = Infragistics.Win.GradientAlignment.Element;
		    appearance10.BackGradientStyle = Infragistics.Win.GradientStyle.Horizontal;
		    appearance10.BorderColor = System.Drawing.SystemColors.Window;
		    this.grdFlowcharts.DisplayLayout.Override.GroupByRowAppearance = appearance10;
		    appearance11.TextHAlignAsString = "Left";
		    this.grdFlowcharts.DisplayLayout.Override.HeaderAppearance = appearance11;
		    appearance12.BackColor = System.Drawing.SystemColors.Window;
		    appearance12.BorderColor = System.Drawing.Color.Silver;
		    this.grdFlowcharts.DisplayLayout.Override.RowAppearance = appearance12;
		    this.grdFlowcharts.DisplayLayout.Override.RowSelectors = Infragistics.Win.DefaultableBoolean.False;
		    this.grdFlowcharts.DisplayLayout.Override.SelectTypeCell = Infragistics.Win.UltraWinGrid.SelectType.None;
		    this.grdFlowcharts.DisplayLayout.Override.SelectTypeCol = Infragistics.Win.UltraWinGrid.SelectType.None;
		    this.grdFlowcharts.DisplayLayout.Override.SelectTypeRow = Infragistics.Win.UltraWinGrid.SelectType.Single;
		    appearance13.BackColor = System.Drawing.SystemColors.ControlLight;
		    this.grdFlowcharts.DisplayLayout.Override.TemplateAddRowAppearance = appearance13;
		    this.grdFlowcharts.DisplayLayout.ScrollBounds = Infragistics.Win.UltraWinGrid.ScrollBounds.ScrollToFill;
		    this.grdFlowcharts.DisplayLayout.ScrollStyle = Infragistics.Win.UltraWinGrid.ScrollStyle.Immediate;
		    this.grdFlowcharts.DisplayLayout.TabNavigation = Infragistics.Win.UltraWinGrid.TabNavigation.NextControl;
		    valueList1.DisplayStyle = Infragistics.Win.ValueListDisplayStyle.Picture;
		    valueList1.Key = "MacroStatus";
		    valueListItem1.DataValue = 0;
		    valueListItem1.DisplayText = "Stopped";
		    appearance14.Image = global::ValreVex.AutoPilot.Properties.Resources.Play;
		    valueListItem2.Appearance = appearance14;
		    valueListItem2.DataValue = 1;
		    valueListItem2.DisplayText = "Running";
		    appearance15.Image = global::ValreVex.AutoPilot.Properties.Resources.Error;
		    valueListItem3.Appearance = appearance15;
		    valueListItem3.DataValue = 2;
		    valueListItem3.DisplayText = "Error";
		    appearance16.Image = global::ValreVex.AutoPilot.Properties.Resources.FlowchartWaiting;
		    valueListItem4.Appearance = appearance16;
		    valueListItem4.DataValue = 3;
		    valueListItem4.DisplayText = "Waiting";
		    appearance17.Image = global::ValreVex.AutoPilot.Properties.Resources.NavigatorConnecting;
		    valueListItem5.Appearance = appearance17;
		    valueListItem5.DataValue = 4;
		    valueListItem5.DisplayText = "Connecting";
		    appearance18.Image = global::ValreVex.AutoPilot.Properties.Resources.FlowchartRefreshingData;
		    valueListItem6.Appearance = appearance18;
		    valueListItem6.DataValue = 5;
		    valueListItem6.DisplayText = "Reading Data";
		    appearance19.Image = global::ValreVex.AutoPilot.Properties.Resources.Calendar;
		    valueListItem7.Appearance = appearance19;
		    valueListItem7.DataValue = -1;
		    valueListItem7.DisplayText = "Scheduled";
		    valueList1.ValueListItems.AddRange(new Infragistics.Win.ValueListItem[] {
		            valueListItem1,
		            valueListItem2,
		            valueListItem3,
		            valueListItem4,
		            valueListItem5,
		            valueListItem6,
		            valueListItem7});
		    this.grdFlowcharts.DisplayLayout.ValueLists.AddRange(new Infragistics.Win.ValueList[] {
		            valueList1});
		    this.grdFlowcharts.DisplayLayout.ViewStyle = Infragistics.Win.UltraWinGrid.ViewStyle.SingleBand;
		    this.grdFlowcharts.Dock = System.Windows.Forms.DockStyle.Fill;
		    this.grdFlowcharts.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte) (0)));
		    this.grdFlowcharts.Location = new System.Drawing.Point(0, 0);
		    this.grdFlowcharts.Name = "grdFlowcharts";
		    this.grdFlowcharts.Size = new System.Drawing.Size(263, 420);
		    this.grdFlowcharts.TabIndex = 3;
		    this.grdFlowcharts.Text = "ultraGrid1";
		    this.grdFlowcharts.AfterSelectChange += new Infragistics.Win.UltraWinGrid.AfterSelectChangeEventHandler(this.grdFlowcharts_AfterSelectChange);
		    this.grdFlowcharts.MouseUp += new System.Windows.Forms.MouseEventHandler(this.grdMacros_MouseUp);
		    // 
		    // FlowchartList
		    // 
		    this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
		    this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
		    this.Controls.Add(this.grdFlowcharts);
		    this.Name = "FlowchartList";
		    this.Size = new System.Drawing.Size(263, 420);
		    ((System.ComponentModel.ISupportInitialize) (this.udsFlowcharts)).EndInit();
		    ((System.ComponentModel.ISupportInitialize) (this.grdFlowcharts)).EndInit();
		    this.ResumeLayout(false);

		}
	}
}
