/*
 * Holds a compile-time table of string constants that pair product release numbers with feature
 * and sub-feature names. The static class has no methods and no state, so nothing can change its
 * values at run time. Each #region groups one release: a Version_ constant gives its number as a
 * "major.minor" string, followed by the names listed for that release. Because every member is
 * const, each value is copied into the code that uses it at build time, so an edited value takes
 * effect only once that code is rebuilt.
 */
namespace Infragistics
{
    /// <summary>
    /// The FeatureInfo class provides information about the features (and the
    /// release they where first released in) for each Infragistics feature related product.
    /// </summary>
    internal static class FeatureInfo
    {
        #region 9.2
        /// <summary>
        /// This is the release key for the names below. All sixteen Version_ constants use the same
        /// form: the major and minor numbers joined by a dot, with no third part.
        /// </summary>
        internal const string Version_9_2 = "9.2";

        /// <summary>
        /// Name values in this group are single identifiers. Later groups also use spaces and
        /// underscores, so an ordinal string comparison against them succeeds only on the exact
        /// text, case and spacing included.
        /// </summary>
        internal const string FeatureName_ColumnMovingIndicators                = "ColumnMovingIndicators";
        internal const string FeatureName_ControlContainerEditor                = "ControlContainerEditor";
        internal const string FeatureName_RowSelectorStateSpecificImages        = "RowSelectorStateSpecificImages";
        internal const string FeatureName_UltraTilePanel                        = "UltraTilePanel";
        internal const string FeatureName_UltraTimeLineView = "UltraTimeLineView";
        internal const string FeatureName_CellActiveAppearance = "CellActiveAppearance";
        #endregion // 9.2

        #region 10.1
        internal const string Version_10_1 = "10.1";

        /// <summary>
        /// The constant name and its value share the same text here, but not every entry does, so
        /// search for the value when matching stored or logged names.
        /// </summary>
        internal const string FeatureName_AutoSuggestFilterMode                 = "AutoSuggestFilterMode";
        internal const string FeatureName_UltraGanttView = "UltraGanttView";
        internal const string FeatureName_UltraSplitter = "UltraSplitter";
        internal const string FeatureName_ActivityIndicator = "ActivityIndicator";
        internal const string FeatureName_UltraMessageBox = "UltraMessageBox";

        /// <summary>
        /// The value holds only the sub-feature part. The link to UltraGanttView exists in the
        /// constant name alone; the string "TaskSettings" does not name its parent.
        /// </summary>
        internal const string SubFeatureName_UltraGanttView_TaskSettings = "TaskSettings";
        #endregion
        #region 10.2
        internal const string Version_10_2 = "10.2";

        /// <summary>
        /// Unlike the 10.1 sub-feature, this value carries the parent name inside the string
        /// itself, joined to the rest with an underscore.
        /// </summary>
        internal const string FeatureName_UltraGanttView_TaskWorkingHourMode = "UltraGanttView_TaskWorkingHourMode";
        internal const string FeatureName_UltraFormManager = "UltraGridWordWriter";
        internal const string FeatureName_RuntimeDialogRestyling = "RuntimeDialogRestyling";
        internal const string FeatureName_TimeSpanEditor = "TimeSpanEditor";
        #endregion
        #region 10.3
        internal const string Version_10_3 = "10.3";

        internal const string FeatureName_Office2010BackStage                   = "Office2010BackStage";
        internal const string FeatureName_Editors_WindowsMessages = "Editors_WindowsMessages";
        internal const string FeatureName_Office2010Ribbon                      = "Office2010Ribbon";
		#endregion
		#region 11.1
		internal const string Version_11_1 = "11.1";
		
		internal const string FeatureName_IGWord					 = "IGWord";
		internal const string FeatureName_WinGridWordWriter 		 = "WinGridWordWriter";
		internal const string FeatureName_RibbonCustomizaton 		 = "RibbonCustomization";
		internal const string FeatureName_FormattedTextWordWriter	 = "FormattedTextWordWriter";
		internal const string FeatureName_IGWordDOM					 = "IGWordDOM";

		#endregion
		#region 11.2
		internal const string Version_11_2 = "11.2";
		/// <summary>
		/// From this release on, several values are phrases with spaces, such as this one, rather
		/// than single identifiers. Code that splits or tokenizes names on whitespace would break
		/// them apart.
		/// </summary>
		internal const string FeatureName_WinGridAsynchronousExporting = "WinGrid Asynchronous Exporting";
		internal const string FeatureName_ExcelAdditions = "ExcelAdditions";
		internal const string FeatureName_GanttViewCustomColumns = "GanttView Custom Columns";
        
		internal const string FeatureName_ExcelShapesSupport                    = "ExcelShapesSupport";
		internal const string FeatureName_IGGrammar                             = "IGGrammar";
		/// <summary>
		/// This value repeats the parent's full text "GanttView Custom Columns" and appends "
		/// Sorting", so the string alone shows which feature it belongs to.
		/// </summary>
		internal const string SubFeatureName_GanttViewCustomColumns_Sorting = "GanttView Custom Columns Sorting";
		#endregion
        #region 12.1
        internal const string Version_12_1 = "12.1";

        /// <summary>
        /// The product part is spelled "UltraGanttView" here but "GanttView" in the 11.2 custom
        /// column values. A prefix match on either spelling does not find all GanttView entries.
        /// </summary>
        internal const string FeatureName_GanttViewPrinting = "UltraGanttView Printing";

        internal const string FeatureName_WinGridExternalSummaryCalculations = "WinGrid External Summary Calculations";

        internal const string FeatureName_ExcelTables                           = "ExcelTables";

        internal const string FeatureName_ExcelCellFormats                      = "ExcelCellFormats";

        internal const string FeatureName_ExcelGetCellByName                    = "ExcelGetCellByName";

        internal const string FeatureName_WinGridEmptyMessage = "WinGrid Empty Message";

        internal const string FeatureName_WinGridExternalFiltering = "WinGrid External Filtering";
        #endregion
        #region 12.2
        internal const string Version_12_2 = "12.2";

        /// <summary>
        /// 12.2 lists a single feature name.
        /// </summary>
        internal const string FeatureName_SetScrollBarHeightAndWidthImplementation = "Set ScrollBar Height and Width Implementation";
        #endregion
        #region 13.1
        internal const string Version_13_1 = "13.1";

        internal const string FeatureName_TouchSupport = "Touch Support";

        /// <summary>
        /// Both touch sub-feature values leave out "Touch Support". Only the constant names tie
        /// them to FeatureName_TouchSupport.
        /// </summary>
        internal const string SubFeatureName_TouchSupport_WindowsTouchFriendlyMetrics = "Touch Friendly Metrics";
        internal const string SubFeatureName_TouchSupport_Panning = "Panning";

        internal const string FeatureName_WinGridGroupByRowHotTracking = "WinGrid GroupByRow HotTracking";

        internal const string FeatureName_WinGridEmptyRowAlternateAppearance = "WinGrid EmptyRow Alternate Appearance";

        internal const string FeatureName_GanttView_TimelineTaskPositioning = "GanttView_TimelineTaskPositioning";

        internal const string FeatureName_DayView_ScrollableAllDayEventArea     = "DayView_ScrollableAllDayEventArea";

        internal const string FeatureName_DesktopAlertOpenWindows               = "DesktopAlert Open Windows";

        internal const string FeatureName_WinGrid_DataErrorInfo                 = "WinGrid_DataErrorInfo";

        internal const string FeatureName_ValueList_AutoSuggestHighlightAppearance                 = "ValueList_AutoSuggestHighlightAppearance";

        internal const string FeatureName_Label_AutoEllipsis                    = "Label AutoEllipsis";
        #endregion
        #region 13.2
        internal const string Version_13_2 = "13.2";

        internal const string FeatureName_UltraRadialMenu                       = "UltraRadialMenu";
        internal const string FeatureName_UltraLiveTileView                     = "UltraLiveTileView";
        /// <summary>
        /// The value drops the "Ribbon" part of the constant name and adds a space, so searching
        /// for the text "Office2013Ribbon" finds only the constant, not its value.
        /// </summary>
        internal const string FeatureName_Office2013Ribbon                      = "Office 2013";
        internal const string FeatureName_WinScrollBar_ScrollTips               = "WinScrollBar_ScrollTips";
        internal const string FeatureName_UltraTreePrinting                     = "Tree Printing";

        internal const string FeatureName_TouchRibbon                           = "Touch Ribbon";        
        internal const string FeatureName_WinGrid_PageBreaksWhenPrinting        = "Page Breaks When Printing";
        internal const string FeatureName_ExcelHyperlinks                       = "ExcelHyperlinks";
        #endregion
        #region 14.1
        internal const string Version_14_1 = "14.1";

        internal const string FeatureName_Editors_SpinButtonAcceleration        = "Editors_SpinButtonAcceleration";
        internal const string FeatureName_RightToLeft                           = "RightToLeft";
        internal const string FeatureName_UltraPivotGrid                        = "UltraPivotGrid";
        internal const string FeatureName_RibbonTabItemDisplayStyle             = "Ribbon_Tab_Item_DisplayStyle";
        /// <summary>
        /// Values in this group put underscores between words, e.g. "Ribbon_Tab_Item_DisplayStyle",
        /// even where the constant name is written in camel case.
        /// </summary>
        internal const string FeatureName_UltraToolbarsManager_ToolSortingPrecedence = "UltraToolbarsManager_Tool_Sorting_Precedence";
        #endregion
        #region 14.2        
        internal const string Version_14_2                                      = "14.2";

        internal const string FeatureName_UltraCarousel = "UltraCarousel";
        internal const string FeatureName_FlatDataSource = "FlatDataSource";
        internal const string FeatureName_ExcelProtection = "ExcelProtection";
        #endregion

        #region 15.1
        internal const string Version_15_1                                      = "15.1";

        /// <summary>
        /// nameof yields the identifier's own text at compile time, so this value is
        /// "FeatureName_AnimatedGIFSupport", prefix included. It also changes whenever the constant
        /// is renamed, which no other entry does.
        /// </summary>
        internal const string FeatureName_AnimatedGIFSupport                    = nameof(FeatureName_AnimatedGIFSupport);
        internal const string FeatureName_WordBulletLists = "WordBulletLists";        
        internal const string FeatureName_UltraDockManagerCloseButtonLocation   = "Dock_CloseButtonLocation";
        #endregion

        #region 15.2
        internal const string Version_15_2                                      = "15.2";

        internal const string FeatureName_DataValidation                        = "DataValidation";
        internal const string FeatureName_Office2013Theming                     = "Office2013_Theming";
        internal const string FeatureName_UltraSpreadsheet                      = "UltraSpreadsheet";
        internal const string FeatureName_WinGrid_SummaryRowHeight              = "WinGrid_SummaryRowHeight";
        /// <summary>
        /// The value names only the property part, "Windows_Location". The UltraMessageBox part
        /// appears in the constant name only, just as "Notifications" below leaves out
        /// UltraToolbarsManager.
        /// </summary>
        internal const string FeatureName_UltraMessageBox_WindowsLocation       = "Windows_Location";
        internal const string FeatureName_OLAP_DataAdapter                      = "OLAP_DataAdapter";
        internal const string FeatureName_UltraToolbarsManager_Notifications    = "Notifications";
        #endregion

        #region 16.1
        internal const string Version_16_1                                      = "16.1";

        internal const string FeatureName_GridExpandCollapseChildBands          = "GridExpandCollapseChildBands";
        internal const string FeatureName_GridCollapsibleColumnGroups           = "GridCollapsibleColumnGroups";
        internal const string FeatureName_AutoEditMode                          = "AutoEditMode";
        #endregion

        #region 16.2
        /// <summary>
        /// 16.2 is the highest release listed. A further release follows the same layout: a new
        /// region whose first member is its Version_ constant, then its feature names.
        /// </summary>
        internal const string Version_16_2                                      = "16.2";

        internal const string FeatureName_UltraOfficeNavBar                     = "UltraOfficeNavBar";
        internal const string FeatureName_NewUltraColorPicker                   = "NewUltraColorPicker";
        internal const string FeatureName_UltraZoomPanel                        = "UltraZoomPanel";
        #endregion
    }
}
