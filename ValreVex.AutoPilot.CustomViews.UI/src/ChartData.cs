/*
 * Holds the settings for a chart shown inside a custom view package: its data lines, duration,
 * title text and styling, the X axis and two Y axes, grid lines, legend appearance and chart area
 * background. Every member is an auto-property, and this class assigns no starting values of its
 * own.
 */
namespace ValreVex.AutoPilot.CustomViews.UI
{
    /// <summary>
    /// Grabs the chart settings when a chart is used within a custom view package
    /// </summary>
    public class ChartData : CustomViewComponentBaseData
    {
        #region Public Properties

        public ChartLineCollection Lines { get; set; }
        public int Duration { get; set; }

        #region Title

        public string Title { get; set; }
        public System.Drawing.Color TitleColor { get; set; }
        public System.Drawing.Font TitleFont { get; set; }
        #endregion

        #region XAxis

        /// <summary>
        /// ChartXAxis can be used wherever ChartYAxis is constrained in the axis converter, so the
        /// X axis shares the Y axis settings.
        /// </summary>
        public ChartXAxis XAxis { get; set; }
        #endregion

        #region LeftYAxis
        public ChartYAxis LeftYAxis { get; set; }
        #endregion

        #region RightYAxis
        public ChartYAxis RightYAxis { get; set; }
        #endregion

        #region Grid Lines

        /// <summary>
        /// A ChartGridLine made with its parameterless constructor starts visible, Silver and Dot
        /// styled.
        /// </summary>
        public ChartGridLine XAxisGridLines { get; set; }
        public ChartGridLine YAxisGridLines { get; set; }
        #endregion

        #region Legend

        public bool ShowLegend { get; set; }
        public ChartLegendAlignment LegendAlignment { get; set; }
        public System.Drawing.Color LegendBackColor { get; set; }
        public System.Drawing.Color LegendForeColor { get; set; }
        public System.Drawing.Color LegendBorderColor { get; set; }
        public bool ShowLegendBorder { get; set; }

        #endregion

        public System.Drawing.Color ChartAreaBackColor { get; set; }

        #endregion
    }
}
