/*
 * Stores the settings of a PTT flipbook view: title, break between PTT events, visible curves and
 * legend parts, colours, axes, grid lines and chart line objects.
 */
using System;
using System.Drawing;
using ValreVex.AutoPilot.CustomViews;

namespace ValreVex.AutoPilot.CustomViews.UI
{
	public class PttFlipbookData : CustomViewComponentBaseData
	{
		public string Title { get; set; }

		public TimeSpan BreakBetweenPttEvents { get; set; }
		public bool ShowRefPower { get; set; }
		public bool ShowVswr { get; set; }

		public int PttHeight { get; set; }

		public Color ChartAreaBackColor { get; set; }
		public Color ChartBorderColor { get; set; }
		public Color RefPowerColor { get; set; }
		public Color VswrColor { get; set; }

		public BaseStationChannelAdaptor ChannelAdaptor { get; set; }

		public ChartYPowerAxis PowerAxis { get; set; }
		public ChartYVswrAxis VswrAxis { get; set; }

		/// <summary>
		/// PttChart is a PTTChartBase with only a colour and a show flag. The three curves are
		/// PttChartLine objects that also carry a width, matching the converters' constructor
		/// shapes.
		/// </summary>
		public PTTChartBase PttChart { get; set; }
		public PttChartLine FwdChart { get; set; }
		public PttChartLine RefChart { get; set; }
		public PttChartLine VswrChart { get; set; }

		public float MinimumFwdPowerForVswr { get; set; }

		public bool ShowLegend { get; set; }
		public Color LegendBackColor { get; set; }
		public Color LegendForeColor { get; set; }
		public Color LegendBorderColor { get; set; }
		public bool ShowLegendBorder { get; set; }

		public bool ShowSlider { get; set; }
		public bool ShowButtons { get; set; }

		public ChartXAxisNoTimeFormat XAxis { get; set; }

		public ChartGridLine XAxisGridLines { get; set; }
		public ChartGridLine YAxisGridLines { get; set; }
		/// <summary>
		/// With the empty constructor every property starts at its type default: null objects,
		/// false, zero, TimeSpan.Zero and Color.Empty.
		/// </summary>
		public PttFlipbookData()
		{}
	}
}
