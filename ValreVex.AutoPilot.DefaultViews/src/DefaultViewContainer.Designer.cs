namespace ValreVex.AutoPilot.DefaultViews
{
    partial class DefaultViewContainer
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// The UltraToolbarManager.
        /// </summary>
        private Infragistics.Win.UltraWinToolbars.UltraToolbarsManager utbDefaultView;

        /// <summary>
        /// The Fill Panel for the ToolbarsManager.
        /// </summary>
        private System.Windows.Forms.Panel DefaultViewContainer_Fill_Panel;

        /// <summary>
        /// The UltraToolbarsDockArea for Left.
        /// </summary>
        private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _DefaultViewContainer_Toolbars_Dock_Area_Left;

        /// <summary>
        /// The UltraToolbarsDockArea for Right.
        /// </summary>
        private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _DefaultViewContainer_Toolbars_Dock_Area_Right;

        /// <summary>
        /// The UltraToolbarsDockArea for Top.
        /// </summary>
        private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _DefaultViewContainer_Toolbars_Dock_Area_Top;

        /// <summary>
        /// The UltraToolbarsDockArea for Bottom.
        /// </summary>
        private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _DefaultViewContainer_Toolbars_Dock_Area_Bottom;
        private System.Windows.Forms.Panel panLogViewerDateFilter;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.NumericUpDown nudLogViewerDateFilterDays;
        private System.Windows.Forms.DateTimePicker dtpLogViewerDateFilterEnd;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.DateTimePicker dtpLogViewerDateFilterStart;
        private System.Windows.Forms.RadioButton optLogViewerDateFilterRange;
        private System.Windows.Forms.RadioButton optLogViewerDateFilterDays;
        private System.Windows.Forms.CheckedListBox clbLogViewerFilter;



        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            Infragistics.Win.UltraWinToolbars.UltraToolbar DefaultViewToolbar = new Infragistics.Win.UltraWinToolbars.UltraToolbar("DefaultViewToolbar");
            Infragistics.Win.UltraWinToolbars.ComboBoxTool comboBoxTool1 = new Infragistics.Win.UltraWinToolbars.ComboBoxTool("DisplayMode");
            Infragistics.Win.UltraWinToolbars.ComboBoxTool comboBoxTool2 = new Infragistics.Win.UltraWinToolbars.ComboBoxTool("ChannelBank");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool2 = new Infragistics.Win.UltraWinToolbars.ButtonTool("PreviousBank");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool1 = new Infragistics.Win.UltraWinToolbars.ButtonTool("NextBank");
            Infragistics.Win.UltraWinToolbars.PopupControlContainerTool popupControlContainerTool1 = new Infragistics.Win.UltraWinToolbars.PopupControlContainerTool("DateRange");
            Infragistics.Win.UltraWinToolbars.PopupControlContainerTool popupControlContainerTool2 = new Infragistics.Win.UltraWinToolbars.PopupControlContainerTool("Messages");
            Infragistics.Win.UltraWinToolbars.StateButtonTool stateButtonTool1 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("AutoScroll", "");
            Infragistics.Win.UltraWinToolbars.ComboBoxTool comboBoxTool3 = new Infragistics.Win.UltraWinToolbars.ComboBoxTool("ChannelBank");
            Infragistics.Win.ValueList valueList1 = new Infragistics.Win.ValueList(0);
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonToolPrevBank = new Infragistics.Win.UltraWinToolbars.ButtonTool("PreviousBank");
            Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonToolNextBank = new Infragistics.Win.UltraWinToolbars.ButtonTool("NextBank");
            Infragistics.Win.Appearance appearance2 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ComboBoxTool comboBoxToolDisplayMode = new Infragistics.Win.UltraWinToolbars.ComboBoxTool("DisplayMode");
            Infragistics.Win.ValueList valueList2 = new Infragistics.Win.ValueList(0);
            Infragistics.Win.ValueListItem valueListItem1 = new Infragistics.Win.ValueListItem();
            Infragistics.Win.ValueListItem valueListItem2 = new Infragistics.Win.ValueListItem();
            Infragistics.Win.ValueListItem valueListItem3 = new Infragistics.Win.ValueListItem();
            Infragistics.Win.UltraWinToolbars.StateButtonTool stateButtonToolAutoScroll = new Infragistics.Win.UltraWinToolbars.StateButtonTool("AutoScroll", "");
            Infragistics.Win.UltraWinToolbars.PopupControlContainerTool popupControlContainerTool3 = new Infragistics.Win.UltraWinToolbars.PopupControlContainerTool("DateRange");
            Infragistics.Win.UltraWinToolbars.PopupControlContainerTool popupControlContainerTool4 = new Infragistics.Win.UltraWinToolbars.PopupControlContainerTool("Messages");
            this.DefaultViewContainer_Fill_Panel = new System.Windows.Forms.Panel();
            this.panLogViewerDateFilter = new System.Windows.Forms.Panel();
            this.label2 = new System.Windows.Forms.Label();
            this.nudLogViewerDateFilterDays = new System.Windows.Forms.NumericUpDown();
            this.dtpLogViewerDateFilterEnd = new System.Windows.Forms.DateTimePicker();
            this.label1 = new System.Windows.Forms.Label();
            this.dtpLogViewerDateFilterStart = new System.Windows.Forms.DateTimePicker();
            this.optLogViewerDateFilterRange = new System.Windows.Forms.RadioButton();
            this.optLogViewerDateFilterDays = new System.Windows.Forms.RadioButton();
            this.clbLogViewerFilter = new System.Windows.Forms.CheckedListBox();
            this._DefaultViewContainer_Toolbars_Dock_Area_Left = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
            this._DefaultViewContainer_Toolbars_Dock_Area_Right = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
            this._DefaultViewContainer_Toolbars_Dock_Area_Top = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
            this._DefaultViewContainer_Toolbars_Dock_Area_Bottom = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
            this.utbDefaultView = new Infragistics.Win.UltraWinToolbars.UltraToolbarsManager(this.components);
            this.DefaultViewContainer_Fill_Panel.SuspendLayout();
            this.panLogViewerDateFilter.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nudLogViewerDateFilterDays)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.utbDefaultView)).BeginInit();
            this.SuspendLayout();
            // 
            // DefaultViewContainer_Fill_Panel
            // 
            this.DefaultViewContainer_Fill_Panel.Controls.Add(this.panLogViewerDateFilter);
            this.DefaultViewContainer_Fill_Panel.Controls.Add(this.clbLogViewerFilter);
            this.DefaultViewContainer_Fill_Panel.Cursor = System.Windows.Forms.Cursors.Default;
            this.DefaultViewContainer_Fill_Panel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.DefaultViewContainer_Fill_Panel.Location = new System.Drawing.Point(0, 53);
            this.DefaultViewContainer_Fill_Panel.Name = "DefaultViewContainer_Fill_Panel";
            this.DefaultViewContainer_Fill_Panel.Size = new System.Drawing.Size(972, 527);
            this.DefaultViewContainer_Fill_Panel.TabIndex = 0;
            // 
            // panLogViewerDateFilter
            // 
            this.panLogViewerDateFilter.Controls.Add(this.label2);
            this.panLogViewerDateFilter.Controls.Add(this.nudLogViewerDateFilterDays);
            this.panLogViewerDateFilter.Controls.Add(this.dtpLogViewerDateFilterEnd);
            this.panLogViewerDateFilter.Controls.Add(this.label1);
            this.panLogViewerDateFilter.Controls.Add(this.dtpLogViewerDateFilterStart);
            this.panLogViewerDateFilter.Controls.Add(this.optLogViewerDateFilterRange);
            this.panLogViewerDateFilter.Controls.Add(this.optLogViewerDateFilterDays);
            this.panLogViewerDateFilter.Location = new System.Drawing.Point(178, 228);
            this.panLogViewerDateFilter.Name = "panLogViewerDateFilter";
            this.panLogViewerDateFilter.Size = new System.Drawing.Size(168, 96);
            this.panLogViewerDateFilter.TabIndex = 4;
            this.panLogViewerDateFilter.Visible = false;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(108, 10);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(29, 13);
            this.label2.TabIndex = 6;
            this.label2.Text = "days";
            // 
            // nudLogViewerDateFilterDays
            // 
            this.nudLogViewerDateFilterDays.Location = new System.Drawing.Point(56, 8);
            this.nudLogViewerDateFilterDays.Maximum = new decimal(new int[] {
            999,
            0,
            0,
            0});
            this.nudLogViewerDateFilterDays.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.nudLogViewerDateFilterDays.Name = "nudLogViewerDateFilterDays";
            this.nudLogViewerDateFilterDays.Size = new System.Drawing.Size(48, 20);
            this.nudLogViewerDateFilterDays.TabIndex = 5;
            this.nudLogViewerDateFilterDays.Value = new decimal(new int[] {
            30,
            0,
            0,
            0});
            // 
            // dtpLogViewerDateFilterEnd
            // 
            this.dtpLogViewerDateFilterEnd.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            this.dtpLogViewerDateFilterEnd.Location = new System.Drawing.Point(56, 64);
            this.dtpLogViewerDateFilterEnd.Name = "dtpLogViewerDateFilterEnd";
            this.dtpLogViewerDateFilterEnd.Size = new System.Drawing.Size(104, 20);
            this.dtpLogViewerDateFilterEnd.TabIndex = 4;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(32, 66);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(16, 13);
            this.label1.TabIndex = 3;
            this.label1.Text = "to";
            // 
            // dtpLogViewerDateFilterStart
            // 
            this.dtpLogViewerDateFilterStart.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            this.dtpLogViewerDateFilterStart.Location = new System.Drawing.Point(56, 40);
            this.dtpLogViewerDateFilterStart.Name = "dtpLogViewerDateFilterStart";
            this.dtpLogViewerDateFilterStart.Size = new System.Drawing.Size(104, 20);
            this.dtpLogViewerDateFilterStart.TabIndex = 2;
            // 
            // optLogViewerDateFilterRange
            // 
            this.optLogViewerDateFilterRange.AutoSize = true;
            this.optLogViewerDateFilterRange.Location = new System.Drawing.Point(8, 40);
            this.optLogViewerDateFilterRange.Name = "optLogViewerDateFilterRange";
            this.optLogViewerDateFilterRange.Size = new System.Drawing.Size(48, 17);
            this.optLogViewerDateFilterRange.TabIndex = 1;
            this.optLogViewerDateFilterRange.Text = "From";
            this.optLogViewerDateFilterRange.UseVisualStyleBackColor = true;
            this.optLogViewerDateFilterRange.CheckedChanged += new System.EventHandler(this.optLogViewerDateFilterDays_CheckedChanged);
            // 
            // optLogViewerDateFilterDays
            // 
            this.optLogViewerDateFilterDays.AutoSize = true;
            this.optLogViewerDateFilterDays.Checked = true;
            this.optLogViewerDateFilterDays.Location = new System.Drawing.Point(8, 8);
            this.optLogViewerDateFilterDays.Name = "optLogViewerDateFilterDays";
            this.optLogViewerDateFilterDays.Size = new System.Drawing.Size(45, 17);
            this.optLogViewerDateFilterDays.TabIndex = 0;
            this.optLogViewerDateFilterDays.TabStop = true;
            this.optLogViewerDateFilterDays.Text = "Last";
            this.optLogViewerDateFilterDays.UseVisualStyleBackColor = true;
            this.optLogViewerDateFilterDays.CheckedChanged += new System.EventHandler(this.optLogViewerDateFilterDays_CheckedChanged);
            // 
            // clbLogViewerFilter
            // 
            this.clbLogViewerFilter.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.clbLogViewerFilter.FormattingEnabled = true;
            this.clbLogViewerFilter.Items.AddRange(new object[] {
            "Alarms",
            "Events",
            "Status"});
            this.clbLogViewerFilter.Location = new System.Drawing.Point(426, 236);
            this.clbLogViewerFilter.Name = "clbLogViewerFilter";
            this.clbLogViewerFilter.Size = new System.Drawing.Size(80, 60);
            this.clbLogViewerFilter.TabIndex = 3;
            this.clbLogViewerFilter.Visible = false;
            // 
            // _DefaultViewContainer_Toolbars_Dock_Area_Left
            // 
            this._DefaultViewContainer_Toolbars_Dock_Area_Left.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._DefaultViewContainer_Toolbars_Dock_Area_Left.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(191)))), ((int)(((byte)(219)))), ((int)(((byte)(255)))));
            this._DefaultViewContainer_Toolbars_Dock_Area_Left.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Left;
            this._DefaultViewContainer_Toolbars_Dock_Area_Left.ForeColor = System.Drawing.SystemColors.ControlText;
            this._DefaultViewContainer_Toolbars_Dock_Area_Left.Location = new System.Drawing.Point(0, 53);
            this._DefaultViewContainer_Toolbars_Dock_Area_Left.Name = "_DefaultViewContainer_Toolbars_Dock_Area_Left";
            this._DefaultViewContainer_Toolbars_Dock_Area_Left.Size = new System.Drawing.Size(0, 527);
            this._DefaultViewContainer_Toolbars_Dock_Area_Left.ToolbarsManager = this.utbDefaultView;
            // 
            // _DefaultViewContainer_Toolbars_Dock_Area_Right
            // 
            this._DefaultViewContainer_Toolbars_Dock_Area_Right.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._DefaultViewContainer_Toolbars_Dock_Area_Right.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(191)))), ((int)(((byte)(219)))), ((int)(((byte)(255)))));
            this._DefaultViewContainer_Toolbars_Dock_Area_Right.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Right;
            this._DefaultViewContainer_Toolbars_Dock_Area_Right.ForeColor = System.Drawing.SystemColors.ControlText;
            this._DefaultViewContainer_Toolbars_Dock_Area_Right.Location = new System.Drawing.Point(972, 53);
            this._DefaultViewContainer_Toolbars_Dock_Area_Right.Name = "_DefaultViewContainer_Toolbars_Dock_Area_Right";
            this._DefaultViewContainer_Toolbars_Dock_Area_Right.Size = new System.Drawing.Size(0, 527);
            this._DefaultViewContainer_Toolbars_Dock_Area_Right.ToolbarsManager = this.utbDefaultView;
            // 
            // _DefaultViewContainer_Toolbars_Dock_Area_Top
            // 
            this._DefaultViewContainer_Toolbars_Dock_Area_Top.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._DefaultViewContainer_Toolbars_Dock_Area_Top.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(191)))), ((int)(((byte)(219)))), ((int)(((byte)(255)))));
            this._DefaultViewContainer_Toolbars_Dock_Area_Top.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Top;
            this._DefaultViewContainer_Toolbars_Dock_Area_Top.ForeColor = System.Drawing.SystemColors.ControlText;
            this._DefaultViewContainer_Toolbars_Dock_Area_Top.Location = new System.Drawing.Point(0, 0);
            this._DefaultViewContainer_Toolbars_Dock_Area_Top.Name = "_DefaultViewContainer_Toolbars_Dock_Area_Top";
            this._DefaultViewContainer_Toolbars_Dock_Area_Top.Size = new System.Drawing.Size(972, 53);
            this._DefaultViewContainer_Toolbars_Dock_Area_Top.ToolbarsManager = this.utbDefaultView;
            // 
            // _DefaultViewContainer_Toolbars_Dock_Area_Bottom
            // 
            this._DefaultViewContainer_Toolbars_Dock_Area_Bottom.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._DefaultViewContainer_Toolbars_Dock_Area_Bottom.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(191)))), ((int)(((byte)(219)))), ((int)(((byte)(255)))));
            this._DefaultViewContainer_Toolbars_Dock_Area_Bottom.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Bottom;
            this._DefaultViewContainer_Toolbars_Dock_Area_Bottom.ForeColor = System.Drawing.SystemColors.ControlText;
            this._DefaultViewContainer_Toolbars_Dock_Area_Bottom.Location = new System.Drawing.Point(0, 580);
            this._DefaultViewContainer_Toolbars_Dock_Area_Bottom.Name = "_DefaultViewContainer_Toolbars_Dock_Area_Bottom";
            this._DefaultViewContainer_Toolbars_Dock_Area_Bottom.Size = new System.Drawing.Size(972, 0);
            this._DefaultViewContainer_Toolbars_Dock_Area_Bottom.ToolbarsManager = this.utbDefaultView;
            // 
            // utbDefaultView
            // 
            this.utbDefaultView.DesignerFlags = 1;
            this.utbDefaultView.DockWithinContainer = this;
            this.utbDefaultView.ShowFullMenusDelay = 500;
            this.utbDefaultView.Style = Infragistics.Win.UltraWinToolbars.ToolbarStyle.Office2007;
            DefaultViewToolbar.DockedColumn = 0;
            DefaultViewToolbar.DockedRow = 0;
            comboBoxTool2.InstanceProps.IsFirstInGroup = true;
            comboBoxTool2.InstanceProps.Width = 206;
            popupControlContainerTool1.InstanceProps.IsFirstInGroup = true;
            stateButtonTool1.Checked = true;
            stateButtonTool1.InstanceProps.IsFirstInGroup = true;
            DefaultViewToolbar.NonInheritedTools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            comboBoxTool1,
            comboBoxTool2,
            buttonTool2,
            buttonTool1,
            popupControlContainerTool1,
            popupControlContainerTool2,
            stateButtonTool1});
            DefaultViewToolbar.Settings.AllowCustomize = Infragistics.Win.DefaultableBoolean.False;
            DefaultViewToolbar.Settings.AllowDockBottom = Infragistics.Win.DefaultableBoolean.False;
            DefaultViewToolbar.Settings.AllowDockLeft = Infragistics.Win.DefaultableBoolean.False;
            DefaultViewToolbar.Settings.AllowDockRight = Infragistics.Win.DefaultableBoolean.False;
            DefaultViewToolbar.Settings.AllowFloating = Infragistics.Win.DefaultableBoolean.False;
            DefaultViewToolbar.Settings.AllowHiding = Infragistics.Win.DefaultableBoolean.False;
            DefaultViewToolbar.Settings.FillEntireRow = Infragistics.Win.DefaultableBoolean.True;
            DefaultViewToolbar.Settings.GrabHandleStyle = Infragistics.Win.UltraWinToolbars.GrabHandleStyle.None;
            DefaultViewToolbar.Text = "DefaultViewToolbar";
            this.utbDefaultView.Toolbars.AddRange(new Infragistics.Win.UltraWinToolbars.UltraToolbar[] {
            DefaultViewToolbar});
            comboBoxTool3.SharedPropsInternal.Caption = "Bank:";
            comboBoxTool3.SharedPropsInternal.DisplayStyle = Infragistics.Win.UltraWinToolbars.ToolDisplayStyle.ImageAndText;
            comboBoxTool3.ValueList = valueList1;
            appearance1.Image = global::ValreVex.AutoPilot.DefaultViews.Properties.Resources.Previous;
            buttonToolPrevBank.SharedPropsInternal.AppearancesSmall.Appearance = appearance1;
            buttonToolPrevBank.SharedPropsInternal.Caption = "Previous Bank";
            appearance2.Image = global::ValreVex.AutoPilot.DefaultViews.Properties.Resources.Next;
            buttonToolNextBank.SharedPropsInternal.AppearancesSmall.Appearance = appearance2;
            buttonToolNextBank.SharedPropsInternal.Caption = "Next Bank";
            comboBoxToolDisplayMode.SharedPropsInternal.Caption = "Display mode:";
            comboBoxToolDisplayMode.SharedPropsInternal.DisplayStyle = Infragistics.Win.UltraWinToolbars.ToolDisplayStyle.ImageAndText;
            valueListItem1.DataValue = 0;
            valueListItem1.DisplayText = "Graphical";
            valueListItem2.DataValue = 1;
            valueListItem2.DisplayText = "Grid";
            valueListItem3.DataValue = 2;
            valueListItem3.DisplayText = "Logged Data";
            valueList2.ValueListItems.AddRange(new Infragistics.Win.ValueListItem[] {
            valueListItem1,
            valueListItem2,
            valueListItem3});
            comboBoxToolDisplayMode.ValueList = valueList2;
            stateButtonToolAutoScroll.Checked = true;
            stateButtonToolAutoScroll.SharedPropsInternal.Caption = "Auto Scroll";
            stateButtonToolAutoScroll.SharedPropsInternal.DisplayStyle = Infragistics.Win.UltraWinToolbars.ToolDisplayStyle.TextOnlyAlways;
            popupControlContainerTool3.ControlName = "panLogViewerDateFilter";
            popupControlContainerTool3.DropDownArrowStyle = Infragistics.Win.UltraWinToolbars.DropDownArrowStyle.Segmented;
            popupControlContainerTool3.SharedPropsInternal.Caption = "Date range";
            popupControlContainerTool3.SharedPropsInternal.DisplayStyle = Infragistics.Win.UltraWinToolbars.ToolDisplayStyle.TextOnlyAlways;
            popupControlContainerTool4.ControlName = "clbLogViewerFilter";
            popupControlContainerTool4.DropDownArrowStyle = Infragistics.Win.UltraWinToolbars.DropDownArrowStyle.Segmented;
            popupControlContainerTool4.SharedPropsInternal.Caption = "Messages";
            popupControlContainerTool4.SharedPropsInternal.DisplayStyle = Infragistics.Win.UltraWinToolbars.ToolDisplayStyle.TextOnlyAlways;
            this.utbDefaultView.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            comboBoxTool3,
            buttonToolPrevBank,
            buttonToolNextBank,
            comboBoxToolDisplayMode,
            stateButtonToolAutoScroll,
            popupControlContainerTool3,
            popupControlContainerTool4});
            this.utbDefaultView.AfterToolCloseup += new Infragistics.Win.UltraWinToolbars.ToolDropdownEventHandler(this.utbDefaultView_AfterToolCloseup);
            this.utbDefaultView.ToolClick += new Infragistics.Win.UltraWinToolbars.ToolClickEventHandler(this.utbDefaultView_ToolClick);
            this.utbDefaultView.ToolValueChanged += new Infragistics.Win.UltraWinToolbars.ToolEventHandler(this.utbDefaultView_ToolValueChanged);
            // 
            // DefaultViewContainer
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.DefaultViewContainer_Fill_Panel);
            this.Controls.Add(this._DefaultViewContainer_Toolbars_Dock_Area_Left);
            this.Controls.Add(this._DefaultViewContainer_Toolbars_Dock_Area_Right);
            this.Controls.Add(this._DefaultViewContainer_Toolbars_Dock_Area_Bottom);
            this.Controls.Add(this._DefaultViewContainer_Toolbars_Dock_Area_Top);
            this.Name = "DefaultViewContainer";
            this.Size = new System.Drawing.Size(972, 580);
            this.DefaultViewContainer_Fill_Panel.ResumeLayout(false);
            this.panLogViewerDateFilter.ResumeLayout(false);
            this.panLogViewerDateFilter.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nudLogViewerDateFilterDays)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.utbDefaultView)).EndInit();
            this.ResumeLayout(false);

        }
    }
}
