using System;
using System.Collections.Generic;
using System.Resources;

namespace ValreVex.AutoPilot.DefaultViews
{
    partial class NetworkDeviceDefaultView
    {
        private System.ComponentModel.IContainer components;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Designer Generated Code

        private Infragistics.Win.UltraWinDataSource.UltraDataSource udsReadings;
        private Infragistics.Win.UltraWinGrid.UltraGrid grdReadings;

        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            Infragistics.Win.UltraWinDataSource.UltraDataColumn udsReadings_Column_Parameter = new Infragistics.Win.UltraWinDataSource.UltraDataColumn("Parameter");
            Infragistics.Win.UltraWinDataSource.UltraDataColumn udsReadings_Column_Value = new Infragistics.Win.UltraWinDataSource.UltraDataColumn("Value");
            Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinGrid.UltraGridBand grdReadings_Appearances_B0 = new Infragistics.Win.UltraWinGrid.UltraGridBand("Band 0", -1);
            Infragistics.Win.UltraWinGrid.UltraGridColumn grdReadings_Column_Parameter_0 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Parameter", -1, null, 0, Infragistics.Win.UltraWinGrid.SortIndicator.Ascending, false);
            Infragistics.Win.UltraWinGrid.UltraGridColumn grdReadings_Column_Value_0 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Value");
            Infragistics.Win.Appearance appearance2 = new Infragistics.Win.Appearance();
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
            Infragistics.Win.ValueList valueListResources = new Infragistics.Win.ValueList(5366797);
            Infragistics.Win.ValueListItem valueListItemEmpty = new Infragistics.Win.ValueListItem();
            Infragistics.Win.Appearance appearance13 = new Infragistics.Win.Appearance();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(NetworkDeviceDefaultView));
            Infragistics.Win.ValueListItem valueListItemAlarmOrder = new Infragistics.Win.ValueListItem();
            Infragistics.Win.Appearance appearance14 = new Infragistics.Win.Appearance();
            Infragistics.Win.ValueListItem valueListItemWarning = new Infragistics.Win.ValueListItem();
            Infragistics.Win.Appearance appearance15 = new Infragistics.Win.Appearance();


            // Initialze child controls.
            udsReadings = new Infragistics.Win.UltraWinDataSource.UltraDataSource(components);
            grdReadings = new Infragistics.Win.UltraWinGrid.UltraGrid();
            ((System.ComponentModel.ISupportInitialize)(this.udsReadings)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.grdReadings)).BeginInit();
            SuspendLayout();

            // Setup page view.
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;

            // Setup your ultraDataSource.
            udsReadings_Column_Parameter.ReadOnly = Infragistics.Win.DefaultableBoolean.True;
            udsReadings_Column_Value.ReadOnly = Infragistics.Win.DefaultableBoolean.True;
            udsReadings.Band.Columns.AddRange(new object[] { udsReadings_Column_Parameter, udsReadings_Column_Value });

            // Setup ultraGrid.
            grdReadings.DataSource = udsReadings;
			
            appearance1.BackColor = System.Drawing.SystemColors.Window;
            appearance1.BorderColor = System.Drawing.SystemColors.InactiveCaption;
            grdReadings.DisplayLayout.Appearance = appearance1;
            grdReadings.DisplayLayout.AutoFitStyle = Infragistics.Win.UltraWinGrid.AutoFitStyle.ExtendLastColumn;
            grdReadings_Column_Parameter_0.AutoCompleteMode = Infragistics.Win.AutoCompleteMode.Append;
            grdReadings_Column_Parameter_0.Header.VisiblePosition = 0;
            grdReadings_Column_Parameter_0.Width = 168;
            grdReadings_Column_Value_0.AutoCompleteMode = Infragistics.Win.AutoCompleteMode.Append;
            grdReadings_Column_Value_0.Header.VisiblePosition = 1;
            grdReadings_Appearances_B0.Columns.AddRange(new object[] { grdReadings_Column_Parameter_0, grdReadings_Column_Value_0 });
            grdReadings.DisplayLayout.BandsSerializer.Add(grdReadings_Appearances_B0);
            grdReadings.DisplayLayout.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
            grdReadings.DisplayLayout.CaptionVisible = Infragistics.Win.DefaultableBoolean.False;
            appearance2.BackColor = System.Drawing.SystemColors.ActiveBorder;
            appearance2.BackColor2 = System.Drawing.SystemColors.ControlDark;
            appearance2.BackGradientStyle = Infragistics.Win.GradientStyle.Horizontal;
            appearance2.BorderColor = System.Drawing.SystemColors.Window;
            grdReadings.DisplayLayout.GroupByBox.Appearance = appearance2;
            appearance3.ForeColor = System.Drawing.SystemColors.GrayText;
            grdReadings.DisplayLayout.GroupByBox.BandLabelAppearance = appearance3;
            grdReadings.DisplayLayout.GroupByBox.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
            appearance4.BackColor = System.Drawing.SystemColors.ControlLightLight;
            appearance4.BackColor2 = System.Drawing.SystemColors.Control;
            appearance4.BackGradientStyle = Infragistics.Win.GradientStyle.ForwardDiagonal;
            appearance4.ForeColor = System.Drawing.SystemColors.GrayText;
            grdReadings.DisplayLayout.GroupByBox.PromptAppearance = appearance4;
            grdReadings.DisplayLayout.MaxColScrollRegions = 1;
            grdReadings.DisplayLayout.MaxRowScrollRegions = 1;
            appearance5.BackColor = System.Drawing.SystemColors.Window;
            appearance5.ForeColor = System.Drawing.SystemColors.ControlText;
            grdReadings.DisplayLayout.Override.ActiveCellAppearance = appearance5;
            appearance6.BackColor = System.Drawing.SystemColors.Highlight;
            appearance6.ForeColor = System.Drawing.SystemColors.HighlightText;
            grdReadings.DisplayLayout.Override.ActiveRowAppearance = appearance6;
            grdReadings.DisplayLayout.Override.AllowAddNew = Infragistics.Win.UltraWinGrid.AllowAddNew.No;
            grdReadings.DisplayLayout.Override.AllowDelete = Infragistics.Win.DefaultableBoolean.False;
            grdReadings.DisplayLayout.Override.AllowUpdate = Infragistics.Win.DefaultableBoolean.False;
            grdReadings.DisplayLayout.Override.BorderStyleCell = Infragistics.Win.UIElementBorderStyle.Dotted;
            grdReadings.DisplayLayout.Override.BorderStyleRow = Infragistics.Win.UIElementBorderStyle.Dotted;
            appearance7.BackColor = System.Drawing.SystemColors.Window;
            grdReadings.DisplayLayout.Override.CardAreaAppearance = appearance7;
            appearance8.BorderColor = System.Drawing.Color.Silver;
            appearance8.TextTrimming = Infragistics.Win.TextTrimming.EllipsisCharacter;
            grdReadings.DisplayLayout.Override.CellAppearance = appearance8;
            grdReadings.DisplayLayout.Override.CellClickAction = Infragistics.Win.UltraWinGrid.CellClickAction.RowSelect;
            grdReadings.DisplayLayout.Override.CellPadding = 0;
            grdReadings.DisplayLayout.Override.ColumnAutoSizeMode = Infragistics.Win.UltraWinGrid.ColumnAutoSizeMode.AllRowsInBand;
            appearance9.BackColor = System.Drawing.SystemColors.Control;
            appearance9.BackColor2 = System.Drawing.SystemColors.ControlDark;
            appearance9.BackGradientAlignment = Infragistics.Win.GradientAlignment.Element;
            appearance9.BackGradientStyle = Infragistics.Win.GradientStyle.ForwardDiagonal;
            appearance9.BorderColor = System.Drawing.SystemColors.Window;
            grdReadings.DisplayLayout.Override.GroupByRowAppearance = appearance9;
            appearance10.TextHAlignAsString = "Left";
            grdReadings.DisplayLayout.Override.HeaderAppearance = appearance10;
            grdReadings.DisplayLayout.Override.HeaderClickAction = Infragistics.Win.UltraWinGrid.HeaderClickAction.SortSingle;
            appearance11.BackColor = System.Drawing.SystemColors.Window;
            appearance11.BorderColor = System.Drawing.Color.Silver;
            grdReadings.DisplayLayout.Override.RowAppearance = appearance11;
            grdReadings.DisplayLayout.Override.RowSelectors = Infragistics.Win.DefaultableBoolean.False;
            grdReadings.DisplayLayout.Override.SelectTypeCell = Infragistics.Win.UltraWinGrid.SelectType.None;
            grdReadings.DisplayLayout.Override.SelectTypeCol = Infragistics.Win.UltraWinGrid.SelectType.None;
            grdReadings.DisplayLayout.Override.SelectTypeRow = Infragistics.Win.UltraWinGrid.SelectType.Single;
            appearance12.BackColor = System.Drawing.SystemColors.ControlLight;
            grdReadings.DisplayLayout.Override.TemplateAddRowAppearance = appearance12;
            grdReadings.DisplayLayout.ScrollBounds = Infragistics.Win.UltraWinGrid.ScrollBounds.ScrollToFill;
            grdReadings.DisplayLayout.ScrollStyle = Infragistics.Win.UltraWinGrid.ScrollStyle.Immediate;
            grdReadings.DisplayLayout.TabNavigation = Infragistics.Win.UltraWinGrid.TabNavigation.NextControl;
            valueListResources.Key = "EventTypes";
            appearance13.Image = ((object)(resources.GetObject("appearance13.Image")));
            valueListItemEmpty.Appearance = appearance13;
            valueListItemEmpty.DataValue = 4;
            valueListItemEmpty.DisplayText = "Information";
            appearance14.Image = ((object)(resources.GetObject("appearance14.Image")));
            valueListItemAlarmOrder.Appearance = appearance14;
            valueListItemAlarmOrder.DataValue = 2;
            valueListItemAlarmOrder.DisplayText = "Warning";
            appearance15.Image = ((object)(resources.GetObject("appearance15.Image")));
            valueListItemWarning.Appearance = appearance15;
            valueListItemWarning.DataValue = 1;
            valueListItemWarning.DisplayText = "Error";
            valueListResources.ValueListItems.AddRange(new Infragistics.Win.ValueListItem[] {
            valueListItemEmpty,
            valueListItemAlarmOrder,
            valueListItemWarning});
            grdReadings.DisplayLayout.ValueLists.AddRange(new Infragistics.Win.ValueList[] {
            valueListResources});
            grdReadings.DisplayLayout.ViewStyle = Infragistics.Win.UltraWinGrid.ViewStyle.SingleBand;
            grdReadings.Dock = System.Windows.Forms.DockStyle.Fill;
            grdReadings.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            grdReadings.Location = new System.Drawing.Point(0, 0);
            grdReadings.Name = "grdReadings";
            grdReadings.Size = new System.Drawing.Size(653, 455);
            grdReadings.TabIndex = 1;
            grdReadings.Text = "ultraGrid1";

            // Add the child controls to the parent control's child control collection.
            Controls.Add(grdReadings);
            Name = "NetworkDeviceDefaultView";
            Size = new System.Drawing.Size(653, 455);

            // Exit.
            ((System.ComponentModel.ISupportInitialize)(this.udsReadings)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.grdReadings)).EndInit();
            ResumeLayout(false);
        }

        #endregion // Windows Designer Generated Code
    }
}
