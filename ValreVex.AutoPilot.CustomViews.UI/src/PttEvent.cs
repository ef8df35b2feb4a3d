/*
 * Holds PTT database rows and draws them as time charts: forward power, reflected power and VSWR
 * as lines or dots, and the PTT signal as filled bars. Each Draw method picks a value getter.
 * DrawChart or DrawBarChart then fixes the time window, GetPoints maps each row to a pixel under
 * the reader lock, and a static routine renders the points. Nothing is drawn with fewer than two
 * rows.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using ValreVex.AutoPilot.Logging;
using ValreVex.Core;

namespace ValreVex.AutoPilot.CustomViews.UI
{
	public class PttEvent : ThreadSafeCollection<PttDatabaseRow>
	{
		public PttDatabaseRow Newest
		{
			get
			{
				if(this.Count > 0)
					return this[Count - 1];
				else
					return null;
			}
		}
		public delegate float GetValueDelegate(PttDatabaseRow i);
		public float GetFwdPower(PttDatabaseRow pdr)
		{
			return pdr.FwdPower;
		}
		public float GetRefPower(PttDatabaseRow pdr)
		{
			return pdr.RefPower;
		}
		public float GetVswr(PttDatabaseRow pdr)
		{
			return pdr.Vswr;
		}
		/// <summary>
		/// Active rows map to 1, so with min 0 and max 1 they land exactly on the chart top, which
		/// DrawBars tests for.
		/// </summary>
		public float GetPttSignal(PttDatabaseRow pdr)
		{
			if(pdr.PttSignal)
				return 1;
			return 0;
		}
		internal void DrawFwdPowerChart(Graphics g, RectangleF chartArea, float min, float max, int minimumChartTimeSeconds, System.Drawing.Color color, int Width, PttChartLine.PlotStyle style)
		{
			this.DrawChart(g, chartArea, min, max, minimumChartTimeSeconds, color, GetFwdPower, Width, style);
		}
		internal void DrawRefPowerChart(Graphics g, RectangleF chartArea, float min, float max, int minimumChartTimeSeconds, System.Drawing.Color color, int Width, PttChartLine.PlotStyle style)
		{
			this.DrawChart(g, chartArea, min, max, minimumChartTimeSeconds, color, GetRefPower, Width, style);
		}
		internal void DrawVswrChart(Graphics g, RectangleF chartArea, float min, float max, int minimumChartTimeSeconds, System.Drawing.Color color, int Width, PttChartLine.PlotStyle style)
		{
			this.DrawChart(g, chartArea, min, max, minimumChartTimeSeconds, color, GetVswr, Width, style);
		}
		internal void DrawPttChart(Graphics g, RectangleF area, int minimumChartTimeSeconds, System.Drawing.Color color)
		{
			this.DrawBarChart(g, area, 0f, 1f, minimumChartTimeSeconds, color, GetPttSignal);
		}
		internal void DrawBarChart(Graphics g, RectangleF chartArea, float min, float max, int minimumChartTimeSeconds, System.Drawing.Color color, GetValueDelegate GetValue)
		{
			float leftYMin = min;
			float leftYMax = max;
			if(this.Count < 2)
				return;

			DateTime endTime = this.GetNewestTime();
			DateTime startTime = this.GetOldestTime();
			TimeSpan timeRange = endTime - startTime;
			float leftRange = leftYMax - leftYMin;

			// The window is widened to at least minimumChartTimeSeconds, passed through
			// ChartAxis.CalculateRenardValue and truncated to whole seconds. The end is then reset
			// to start plus that window, so the first row lands on the left edge.
			if(timeRange.TotalSeconds < minimumChartTimeSeconds)
				timeRange = new TimeSpan(0, 0, minimumChartTimeSeconds);
			timeRange = new TimeSpan(0, 0, (int)ChartAxis.CalculateRenardValue((float)timeRange.TotalSeconds));
			endTime = startTime + timeRange;

			if(this.Count >= 2)
			{
				List<PointF> points = this.GetPoints(chartArea, GetValue,
					leftYMin,
					endTime, timeRange,
					leftRange);
				DrawBars(g, chartArea, color, points);
			}
		}

		internal void DrawChart(Graphics g, RectangleF chartArea, float min, float max, int minimumChartTimeSeconds, System.Drawing.Color color, GetValueDelegate GetValue, int Width, PttChartLine.PlotStyle style)
		{
			float leftYMin = min;
			float leftYMax = max;
			if(this.Count < 2)
				return;

			DateTime endTime = this.GetNewestTime();
			DateTime startTime = this.GetOldestTime();
			TimeSpan timeRange = endTime - startTime;
			float leftRange = leftYMax - leftYMin;

			// Same window computation as DrawBarChart.
			if(timeRange.TotalSeconds < minimumChartTimeSeconds)
				timeRange = new TimeSpan(0, 0, minimumChartTimeSeconds);
			timeRange = new TimeSpan(0, 0, (int)ChartAxis.CalculateRenardValue((float)timeRange.TotalSeconds));
			endTime = startTime + timeRange;

			if(this.Count >= 2)
			{
				List<PointF> points = this.GetPoints(chartArea, GetValue,
					leftYMin,
					endTime, timeRange,
					leftRange);
				DrawPoints(g, color, Width, points, style);
			}
		}

		/// <summary>
		/// x is how far before endTime a row lies, as a share of the window, counted left from the
		/// right edge. With a 60 s window and a width of 100, a row 30 s before the end sits 50 px
		/// left of Right. y rises from Bottom, and both are clamped into chartArea.
		/// </summary>
		private List<PointF> GetPoints(RectangleF chartArea, GetValueDelegate GetValue,
			float leftYMin,
			DateTime endTime, TimeSpan timeRange,
			float leftRange)
		{
			List<PointF> points = new List<PointF>();
			using(this.CreateReaderLock())
			{
				foreach(PttDatabaseRow i in this)
				{
					TimeSpan span = endTime - i.Time;

					float x = (float)(span.TotalSeconds/timeRange.TotalSeconds*chartArea.Width);
					float y = GetLineY(GetValue(i), leftYMin, leftRange, chartArea.Height);

					x = chartArea.Right - x;
					y = chartArea.Bottom - y;

					if(x < chartArea.Left)
						x = chartArea.Left;
					if(x > chartArea.Right)
						x = chartArea.Right;
					if(y < chartArea.Top)
						y = chartArea.Top;
					if(y > chartArea.Bottom)
						y = chartArea.Bottom;
					points.Add(new PointF(x, y));
				}
			}
			return points;
		}

		public static void DrawPoints(Graphics g, System.Drawing.Color color, int Width, List<PointF> points, PttChartLine.PlotStyle style)
		{
			switch(style)
			{
				case PttChartLine.PlotStyle.Line:
				default:
					PttEvent.DrawPointsAsStaircase(g, color, Width, points);
				break;
				case PttChartLine.PlotStyle.Dots:
					PttEvent.DrawPointsAsDots(g, color, Width, points);
				break;
			}
		}
		/// <summary>
		/// Each value is drawn flat until the next point's X and then steps vertically to it. The
		/// first pass draws zero-length lines from points[0] to itself.
		/// </summary>
		private static void DrawPointsAsStaircase(Graphics g, System.Drawing.Color color, int Width, List<PointF> points)
		{
			// Any exception while drawing is caught and discarded, so drawing stops there without
			// reaching the caller.
			try
			{
				if(points.Count >= 2)
				{
					using(Pen p = new Pen(color))
					{
						p.Width = Width;
						p.DashStyle = Line.GetDashStyle(LineStyle.Solid);
						PointF previous = points[0];
						foreach(PointF next in points)
						{
							PointF step = new PointF(next.X, previous.Y);
							g.DrawLine(p, previous, step);
							g.DrawLine(p, step, next);
							previous = next;
						}
					}
				}
			}
			catch(Exception)
			{}
		}
		private static void DrawPointsAsLines(Graphics g, System.Drawing.Color color, int Width, List<PointF> points)
		{
			try
			{
				if(points.Count >= 2)
				{
					using(Pen p = new Pen(color))
					{
						p.Width = Width;
						p.DashStyle = Line.GetDashStyle(LineStyle.Solid);
						g.DrawLines(p, points.ToArray());
					}
				}
			}
			catch(Exception)
			{}
		}

		/// <summary>
		/// Where a point's Y equals the chart top, a full-height bar is filled from that point to
		/// the next one. The last point starts no bar because it has no successor.
		/// </summary>
		public static void DrawBars(Graphics g, RectangleF chartArea, System.Drawing.Color color, List<PointF> points)
		{
			try
			{
				if(points.Count >= 2)
				{
					using(SolidBrush b = new SolidBrush(color))
					{
						for(int i = 0; i < points.Count - 1; ++i)
						{
							if(points[i].Y == chartArea.Top)
							{
								float x = points[i].X;
								float y = chartArea.Top;
								float width = points[i + 1].X - points[i].X;
								float height = chartArea.Height;
								g.FillRectangle(b, x, y, width, height);
							}
						}
					}
				}
			}
			catch(Exception)
			{}
		}

		/// <summary>
		/// Each point becomes a Width-by-Width square centred on it. Width / 2 is integer division,
		/// so a width of 5 offsets by 2.
		/// </summary>
		private static void DrawPointsAsDots(Graphics g, System.Drawing.Color color, int Width, List<PointF> points)
		{
			using(SolidBrush b = new SolidBrush(color))
			{
				RectangleF[] rects = new RectangleF[points.Count];
				for(int i = 0; i < points.Count; ++i)
				{
					PointF pt = new PointF(points[i].X - Width / 2, points[i].Y - Width / 2);
					rects[i] = new RectangleF(pt, new SizeF(Width, Width));
				}
				g.FillRectangles(b, rects);
			}
		}

		/// <summary>
		/// A zero range puts every value at half height instead of dividing by zero. For example,
		/// value 5, min 0, range 10 and height 200 give 100.
		/// </summary>
		private static float GetLineY(float value, float min, float range, float height)
		{
			float y;
			if(range != 0)
				y = (value - min) / range * height;
			else
				y = height * .5f;
			return y;
		}
		/// <summary>
		/// Indexes the collection directly, so callers check Count first.
		/// </summary>
		private DateTime GetOldestTime()
		{
			return this[0].Time;
		}
		private DateTime GetNewestTime()
		{
			return this[this.Count-1].Time;
		}
	}
}
