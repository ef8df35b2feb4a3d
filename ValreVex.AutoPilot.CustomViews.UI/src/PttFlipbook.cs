using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using ValreVex.AutoPilot.Logging;
using ValreVex.Core.UI.Design;

namespace ValreVex.AutoPilot.CustomViews.UI
{
	/// <summary>
	/// Flip-book of the keying (PTT) events of one base station channel: the events logged in the
	/// PTT database are shown one at a time, with the key signal as a strip along the top and the
	/// forward power, reflected power and VSWR of the event drawn against time. Buttons and a
	/// slider page through the events; new points of the channel extend the newest event live.
	/// </summary>
	public class PttFlipbook : CustomViewComponentBase, INonParentControl
	{
		private const int MinimumChartTimeSeconds = 10;
		private const int ChartMargin = 4;

		private readonly List<long> m_eventIds = new List<long>();
		private int m_index = -1;
		private PttEvent m_event = new PttEvent();

		private readonly Panel m_navigation = new Panel();
		private readonly Button m_first = new Button();
		private readonly Button m_previous = new Button();
		private readonly Button m_next = new Button();
		private readonly Button m_last = new Button();
		private readonly TrackBar m_slider = new TrackBar();

		private BaseStationChannelAdaptor m_adaptor;
		private PttChartLine m_vswrChart = new PttChartLine(Color.Green, true, 1);

		public PttFlipbook()
		{
			Title = "";
			ShowRefPower = true;
			ShowVswr = true;
			PttHeight = 12;
			ChartAreaBackColor = GetDefaultChartAreaBackColor();
			ChartBorderColor = GetDefaultChartBorderColor();
			LegendBackColor = Color.White;
			LegendForeColor = Color.Black;
			LegendBorderColor = Color.Black;
			ShowLegend = true;
			ShowLegendBorder = GetDefaultShowLegendBorder();
			ShowSlider = GetDefaultShowSlider();
			ShowButtons = GetDefaultShowButtons();
			MinimumFwdPowerForVswr = 1F;
			PowerAxis = new ChartYPowerAxis();
			VswrAxis = new ChartYVswrAxis();
			XAxis = new ChartXAxisNoTimeFormat();
			XAxisGridLines = new ChartGridLine();
			YAxisGridLines = new ChartGridLine();
			PttChart = new PTTChartBase(Color.Red, true, 1);
			FwdChart = new PttChartLine(Color.Blue, true, 1);
			RefChart = new PttChartLine(Color.Orange, true, 1);

			m_first.Text = "|<";
			m_previous.Text = "<";
			m_next.Text = ">";
			m_last.Text = ">|";
			foreach (Button button in new[] { m_first, m_previous, m_next, m_last })
			{
				button.Width = 32;
				button.Dock = DockStyle.Left;
				button.Click += Navigation_Click;
			}
			m_slider.Dock = DockStyle.Fill;
			m_slider.TickStyle = TickStyle.None;
			m_slider.Minimum = 0;
			m_slider.Maximum = 0;
			m_slider.Scroll += Slider_Scroll;
			m_navigation.Height = 28;
			m_navigation.Dock = DockStyle.Bottom;
			m_navigation.Controls.Add(m_slider);
			m_navigation.Controls.Add(m_last);
			m_navigation.Controls.Add(m_next);
			m_navigation.Controls.Add(m_previous);
			m_navigation.Controls.Add(m_first);
			Controls.Add(m_navigation);
			SetStyle(ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw, true);
		}

		#region Properties

		public virtual Color GetDefaultChartAreaBackColor()
		{
			return Color.White;
		}

		public virtual Color GetDefaultChartBorderColor()
		{
			return Color.Black;
		}

		public virtual bool GetDefaultShowLegendBorder()
		{
			return true;
		}

		public virtual bool GetDefaultShowSlider()
		{
			return true;
		}

		public virtual bool GetDefaultShowButtons()
		{
			return true;
		}

		[Category("Appearance"), Description("Title shown above the chart.")]
		public string Title { get; set; }

		[Category("Chart"), Description("When true, the reflected power is drawn.")]
		public bool ShowRefPower { get; set; }

		[Category("Chart"), Description("When true, the VSWR is drawn.")]
		public bool ShowVswr { get; set; }

		[Category("Chart"), Description("Height in pixels of the key (PTT) strip.")]
		public int PttHeight { get; set; }

		[Category("Chart"), Description("Forward power below which no VSWR is worked out.")]
		public float MinimumFwdPowerForVswr { get; set; }

		[Category("Chart")]
		public Color ChartAreaBackColor { get; set; }

		[Category("Chart")]
		public Color ChartBorderColor { get; set; }

		[Category("Legend")]
		public bool ShowLegend { get; set; }

		[Category("Legend")]
		public bool ShowLegendBorder { get; set; }

		[Category("Legend")]
		public Color LegendBackColor { get; set; }

		[Category("Legend")]
		public Color LegendForeColor { get; set; }

		[Category("Legend")]
		public Color LegendBorderColor { get; set; }

		[Category("Navigation"), Description("When true, the slider through the events is shown.")]
		public bool ShowSlider
		{
			get { return m_slider.Visible; }
			set { m_slider.Visible = value; UpdateNavigation(); }
		}

		[Category("Navigation"), Description("When true, the buttons through the events are shown.")]
		public bool ShowButtons
		{
			get { return m_first.Visible; }
			set
			{
				foreach (Button button in new[] { m_first, m_previous, m_next, m_last })
				{
					button.Visible = value;
				}
				UpdateNavigation();
			}
		}

		[Category("Chart Axis")]
		public ChartYPowerAxis PowerAxis { get; set; }

		[Category("Chart Axis")]
		public ChartYVswrAxis VswrAxis { get; set; }

		[Category("Chart Axis")]
		public ChartXAxisNoTimeFormat XAxis { get; set; }

		[Category("Chart Axis")]
		public ChartGridLine XAxisGridLines { get; set; }

		[Category("Chart Axis")]
		public ChartGridLine YAxisGridLines { get; set; }

		[Category("Chart")]
		public PTTChartBase PttChart { get; set; }

		[Category("Chart")]
		public PttChartLine FwdChart { get; set; }

		[Category("Chart")]
		public PttChartLine RefChart { get; set; }

		[Category("Chart")]
		public virtual PttChartLine VswrChart
		{
			get { return m_vswrChart; }
			set { m_vswrChart = value; Invalidate(); }
		}

		/// <summary>
		/// The base station channel whose events are shown.
		/// </summary>
		[Category("Data"), DefaultValue(null), DisplayName("Channel Adaptor")]
		public virtual BaseStationChannelAdaptor ChannelAdaptor
		{
			get { return m_adaptor; }
			set
			{
				if (m_adaptor != null)
				{
					m_adaptor.NewPttValue -= Adaptor_NewPttValue;
					m_adaptor.BindingChanged -= Adaptor_BindingChanged;
				}
				m_adaptor = value;
				if (m_adaptor != null)
				{
					m_adaptor.NewPttValue += Adaptor_NewPttValue;
					m_adaptor.BindingChanged += Adaptor_BindingChanged;
				}
				ResolveAdaptor();
			}
		}

		#endregion

		#region Events of the channel

		protected override void OnEndInit()
		{
			base.OnEndInit();
			ResolveAdaptor();
		}

		private void Adaptor_BindingChanged(object sender, EventArgs e)
		{
			ResolveAdaptor();
		}

		/// <summary>
		/// Binds the adaptor and loads the list of the channel's events, showing the newest.
		/// </summary>
		private void ResolveAdaptor()
		{
			m_eventIds.Clear();
			m_index = -1;
			m_event = new PttEvent();
			if (m_adaptor != null && !IsInitializing && !DesignMode)
			{
				m_adaptor.Resolve(this);
				if (Logger.Instance.PrimaryDatabase != null)
				{
					Logger.Instance.PrimaryDatabase.LoadListOfPttEvents(m_adaptor.UnitNumber, m_adaptor.ChannelNumber, m_eventIds);
				}
				ShowEvent(m_eventIds.Count - 1);
			}
			UpdateNavigation();
			Invalidate();
		}

		/// <summary>
		/// A point of the channel: a new event joins the list (and is shown when the newest was
		/// on show); a point of the event on show is added to it.
		/// </summary>
		private void Adaptor_NewPttValue(object sender, PttDataPointArgs e)
		{
			if (IsDisposed)
			{
				return;
			}
			if (InvokeRequired)
			{
				BeginInvoke(new EventHandler<PttDataPointArgs>(Adaptor_NewPttValue), sender, e);
				return;
			}
			bool showingNewest = m_index == m_eventIds.Count - 1;
			if (!m_eventIds.Contains(e.PttEventId))
			{
				m_eventIds.Add(e.PttEventId);
				if (showingNewest)
				{
					m_index = m_eventIds.Count - 1;
					m_event = new PttEvent();
				}
			}
			if (m_index >= 0 && m_eventIds[m_index] == e.PttEventId)
			{
				m_event.Add(new PttDatabaseRow(e.Timestamp, e.FwdPower, e.RefPower, e.PttStatus, MinimumFwdPowerForVswr));
			}
			UpdateNavigation();
			Invalidate();
		}

		#endregion

		#region Navigation

		private void ShowEvent(int index)
		{
			if (index < 0 || index >= m_eventIds.Count)
			{
				return;
			}
			m_index = index;
			PttEvent pttEvent = new PttEvent();
			if (Logger.Instance.PrimaryDatabase != null)
			{
				Logger.Instance.PrimaryDatabase.LoadSinglePttEvent(m_eventIds[index], pttEvent, MinimumFwdPowerForVswr);
			}
			m_event = pttEvent;
			UpdateNavigation();
			Invalidate();
		}

		private void Navigation_Click(object sender, EventArgs e)
		{
			if (sender == m_first)
			{
				ShowEvent(0);
			}
			else if (sender == m_previous)
			{
				ShowEvent(m_index - 1);
			}
			else if (sender == m_next)
			{
				ShowEvent(m_index + 1);
			}
			else if (sender == m_last)
			{
				ShowEvent(m_eventIds.Count - 1);
			}
		}

		private void Slider_Scroll(object sender, EventArgs e)
		{
			ShowEvent(m_slider.Value);
		}

		private void UpdateNavigation()
		{
			m_navigation.Visible = ShowSlider || ShowButtons;
			m_slider.Maximum = Math.Max(0, m_eventIds.Count - 1);
			m_slider.Value = Math.Max(0, Math.Min(m_index, m_slider.Maximum));
			m_first.Enabled = m_previous.Enabled = m_index > 0;
			m_next.Enabled = m_last.Enabled = m_index < m_eventIds.Count - 1;
		}

		#endregion

		#region Drawing

		/// <summary>
		/// The highest forward (and, when shown, reflected) power of the event on show.
		/// </summary>
		private float GetMaxPower()
		{
			float max = 0;
			foreach (PttDatabaseRow row in m_event)
			{
				max = Math.Max(max, row.FwdPower);
				if (ShowRefPower)
				{
					max = Math.Max(max, row.RefPower);
				}
			}
			return max;
		}

		private static void GetRange(ChartYAxis axis, float autoMax, out float min, out float max)
		{
			if (axis.AutoScale)
			{
				min = 0;
				max = autoMax > 0 ? ChartAxis.CalculateRenardValue(autoMax * 1.1F) : 1;
			}
			else
			{
				min = axis.Min;
				max = axis.Max > axis.Min ? axis.Max : axis.Min + 1;
			}
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint(e);
			Graphics g = e.Graphics;
			float charHeight = Font.Height;
			float top = ChartMargin;
			using (Brush foreBrush = new SolidBrush(ForeColor))
			{
				string caption = Title;
				if (m_index >= 0 && m_event.Newest != null)
				{
					caption = (caption.Length > 0 ? caption + "  " : "") + string.Format("Event {0} of {1}: {2}", m_index + 1, m_eventIds.Count, m_event[0].Time.ToLocalTime());
				}
				if (!string.IsNullOrEmpty(caption))
				{
					g.DrawString(caption, Font, foreBrush, ChartMargin, top);
					top += charHeight + ChartMargin;
				}

				float bottom = (m_navigation.Visible ? m_navigation.Top : Height) - ChartMargin - (XAxis.Visible && XAxis.ShowLabels ? charHeight + XAxis.LabelMargin + XAxis.TickLength : 0);
				float labelWidth = g.MeasureString("0000.0", Font).Width;
				float left = ChartMargin + (PowerAxis.Visible && PowerAxis.ShowLabels ? labelWidth + PowerAxis.LabelMargin + PowerAxis.TickLength : 0);
				bool vswrShown = ShowVswr && VswrChart.Show && VswrAxis.Visible;
				float right = Width - ChartMargin - (vswrShown && VswrAxis.ShowLabels ? labelWidth + VswrAxis.LabelMargin + VswrAxis.TickLength : 0);
				if (right - left < 10 || bottom - top < PttHeight + 10)
				{
					return;
				}

				RectangleF strip = new RectangleF(left, top, right - left, PttHeight);
				RectangleF area = new RectangleF(left, top + PttHeight + ChartMargin, right - left, bottom - top - PttHeight - ChartMargin);
				using (Brush back = new SolidBrush(ChartAreaBackColor))
				{
					g.FillRectangle(back, strip);
					g.FillRectangle(back, area);
				}

				float powerMin, powerMax, vswrMin, vswrMax;
				GetRange(PowerAxis, GetMaxPower(), out powerMin, out powerMax);
				GetRange(VswrAxis, 0, out vswrMin, out vswrMax);
				DrawGrid(g, area);
				DrawValueAxis(g, area, PowerAxis, powerMin, powerMax, true, foreBrush);
				if (vswrShown)
				{
					DrawValueAxis(g, area, VswrAxis, vswrMin, vswrMax, false, foreBrush);
				}
				DrawTimeAxis(g, area, foreBrush);

				if (PttChart.Show)
				{
					m_event.DrawPttChart(g, strip, MinimumChartTimeSeconds, PttChart.Color);
				}
				if (FwdChart.Show)
				{
					m_event.DrawFwdPowerChart(g, area, powerMin, powerMax, MinimumChartTimeSeconds, FwdChart.Color, FwdChart.Width, FwdChart.Style);
				}
				if (ShowRefPower && RefChart.Show)
				{
					m_event.DrawRefPowerChart(g, area, powerMin, powerMax, MinimumChartTimeSeconds, RefChart.Color, RefChart.Width, RefChart.Style);
				}
				if (vswrShown)
				{
					m_event.DrawVswrChart(g, area, vswrMin, vswrMax, MinimumChartTimeSeconds, VswrChart.Color, VswrChart.Width, VswrChart.Style);
				}

				using (Pen border = new Pen(ChartBorderColor))
				{
					g.DrawRectangle(border, strip.X, strip.Y, strip.Width, strip.Height);
					g.DrawRectangle(border, area.X, area.Y, area.Width, area.Height);
				}
				if (ShowLegend)
				{
					DrawLegend(g, area);
				}
			}
		}

		private void DrawGrid(Graphics g, RectangleF area)
		{
			int ticks = Math.Max(2, PowerAxis.TickCount);
			if (YAxisGridLines.Visible)
			{
				using (Pen pen = new Pen(YAxisGridLines.Color))
				{
					for (int i = 1; i < ticks - 1; i++)
					{
						float y = area.Top + (area.Height * i / (ticks - 1));
						g.DrawLine(pen, area.Left, y, area.Right, y);
					}
				}
			}
			int xTicks = Math.Max(2, XAxis.TickCount);
			if (XAxisGridLines.Visible)
			{
				using (Pen pen = new Pen(XAxisGridLines.Color))
				{
					for (int i = 1; i < xTicks - 1; i++)
					{
						float x = area.Left + (area.Width * i / (xTicks - 1));
						g.DrawLine(pen, x, area.Top, x, area.Bottom);
					}
				}
			}
		}

		private void DrawValueAxis(Graphics g, RectangleF area, ChartYAxis axis, float min, float max, bool left, Brush brush)
		{
			if (!axis.Visible)
			{
				return;
			}
			int ticks = Math.Max(2, axis.TickCount);
			float x = left ? area.Left : area.Right;
			using (Pen pen = new Pen(axis.Color))
			using (Pen tickPen = new Pen(axis.TickColor))
			{
				g.DrawLine(pen, x, area.Top, x, area.Bottom);
				for (int i = 0; i < ticks; i++)
				{
					float y = area.Top + (area.Height * i / (ticks - 1));
					float value = max - ((max - min) * i / (ticks - 1));
					if (axis.ShowTicks)
					{
						g.DrawLine(tickPen, x, y, left ? x - axis.TickLength : x + axis.TickLength, y);
					}
					if (axis.ShowLabels)
					{
						string label = axis.FormatValue(value);
						SizeF size = g.MeasureString(label, Font);
						float labelX = left ? x - axis.TickLength - axis.LabelMargin - size.Width : x + axis.TickLength + axis.LabelMargin;
						g.DrawString(label, Font, brush, labelX, y - (size.Height / 2));
					}
				}
			}
			if (axis.UnitsLabel.Length > 0)
			{
				SizeF size = g.MeasureString(axis.UnitsLabel, Font);
				g.DrawString(axis.UnitsLabel, Font, brush, left ? area.Left : area.Right - size.Width, area.Top - size.Height);
			}
		}

		/// <summary>
		/// Labels are the time since the start of the event, over the span the event is drawn in.
		/// </summary>
		private void DrawTimeAxis(Graphics g, RectangleF area, Brush brush)
		{
			if (!XAxis.Visible)
			{
				return;
			}
			int ticks = Math.Max(2, XAxis.TickCount);
			double seconds = MinimumChartTimeSeconds;
			if (m_event.Count >= 2)
			{
				seconds = Math.Max(seconds, (m_event.Newest.Time - m_event[0].Time).TotalSeconds);
			}
			seconds = (int)ChartAxis.CalculateRenardValue((float)seconds);
			using (Pen pen = new Pen(XAxis.Color))
			using (Pen tickPen = new Pen(XAxis.TickColor))
			{
				g.DrawLine(pen, area.Left, area.Bottom, area.Right, area.Bottom);
				for (int i = 0; i < ticks; i++)
				{
					float x = area.Left + (area.Width * i / (ticks - 1));
					if (XAxis.ShowTicks)
					{
						g.DrawLine(tickPen, x, area.Bottom, x, area.Bottom + XAxis.TickLength);
					}
					if (XAxis.ShowLabels)
					{
						string label = DateTime.MinValue.AddSeconds(seconds * i / (ticks - 1)).ToString(XAxis.GetTimeFormat());
						SizeF size = g.MeasureString(label, Font);
						g.DrawString(label, Font, brush, x - (size.Width / 2), area.Bottom + XAxis.TickLength + XAxis.LabelMargin);
					}
				}
			}
		}

		private void DrawLegend(Graphics g, RectangleF area)
		{
			List<KeyValuePair<string, Color>> entries = new List<KeyValuePair<string, Color>>();
			if (FwdChart.Show)
			{
				entries.Add(new KeyValuePair<string, Color>("Forward", FwdChart.Color));
			}
			if (ShowRefPower && RefChart.Show)
			{
				entries.Add(new KeyValuePair<string, Color>("Reflected", RefChart.Color));
			}
			if (ShowVswr && VswrChart.Show)
			{
				entries.Add(new KeyValuePair<string, Color>("VSWR", VswrChart.Color));
			}
			if (entries.Count == 0)
			{
				return;
			}
			float line = Font.Height;
			float width = g.MeasureString("Reflected", Font).Width + line + 8;
			RectangleF box = new RectangleF(area.Right - width - ChartMargin, area.Top + ChartMargin, width, (line * entries.Count) + 4);
			using (Brush back = new SolidBrush(LegendBackColor))
			using (Brush fore = new SolidBrush(LegendForeColor))
			{
				g.FillRectangle(back, box);
				for (int i = 0; i < entries.Count; i++)
				{
					float y = box.Top + 2 + (line * i);
					using (Brush swatch = new SolidBrush(entries[i].Value))
					{
						g.FillRectangle(swatch, box.Left + 2, y + 2, line - 4, line - 4);
					}
					g.DrawString(entries[i].Key, Font, fore, box.Left + line + 2, y);
				}
			}
			if (ShowLegendBorder)
			{
				using (Pen pen = new Pen(LegendBorderColor))
				{
					g.DrawRectangle(pen, box.X, box.Y, box.Width, box.Height);
				}
			}
		}

		#endregion

		protected override void Dispose(bool disposing)
		{
			if (disposing && m_adaptor != null)
			{
				m_adaptor.NewPttValue -= Adaptor_NewPttValue;
				m_adaptor.BindingChanged -= Adaptor_BindingChanged;
				m_adaptor.Dispose();
			}
			base.Dispose(disposing);
		}
	}
}
