/*
 * Holds the layout and display settings of a linear meter on top of GraphicalMeterBase: outer and
 * meter margins, orientation, band width, label and tick placement, label visibility, and the
 * baseline and its color. It stores state only, and subclasses such as LinearMeter read it when
 * painting. Every setting follows the field, property, GetDefault, Reset and ShouldSerialize
 * pattern, and each setter calls Invalidate. The pixel settings Margin, MeterMargin, BandWidth and
 * LabelMargin are stored through SetScaledValue and read back through GetScaledValue.
 */
using System.Drawing;
using System.Drawing.Drawing2D;
using System.ComponentModel;

using ValreVex.Core.UI.Design;


namespace ValreVex.AutoPilot.CustomViews.UI
{
	/// <summary>
	/// Represents a linear meter with the ability to
	/// specify upper and lower limits and also the
	/// colors within these limits.
	/// </summary>
	public class LinearMeterBase : GraphicalMeterBase
	{
		#region MEMBERS
		/// <summary>
		/// These four pixel fields hold values as returned by SetScaledValue, so code must use the
		/// properties rather than the fields to get pixel figures.
		/// </summary>
		private int				m_margin;
		private int				m_meterMargin;
		private Orientation		m_orientation;
		private int				m_bandWidth;
		private LabelPosition	m_labelPosition;
		private int				m_labelMargin;
		private bool			m_showLabels;
		private bool			m_showTicks;
		private LabelPosition	m_tickPosition;
		private bool			m_showBaseline;
		private Color			m_baselineColor;
		#endregion

		#region CONSTRUCTOR
		/// <summary>
		/// Each Reset runs through its property setter, so all eleven fields start at their
		/// defaults and each one triggers an Invalidate.
		/// </summary>
		public LinearMeterBase()
		{
			ResetMargin();
			ResetMeterMargin();
			ResetOrientation();
			ResetBandWidth();
			ResetLabelPosition();
			ResetLabelMargin();
			ResetShowLabels();
			ResetShowTicks();
			ResetTickPosition();
			ResetShowBaseline();
			ResetBaselineColor();
		}
		#endregion

		#region LAYOUT PROPERTIES

		#region MARGIN PROPERTY
		[Category("Layout"), Description("The offset in pixels from the edge of the meter."), DisplayName("Margin")]
		public int Margin
		{
			get	{	return GetScaledValue(m_margin);	}
			set
			{
				m_margin = SetScaledValue(value);
				Invalidate();
			}
		}
		public virtual int GetDefaultMargin()
		{
			return 0;
		}
		public virtual void ResetMargin()
		{
			Margin = GetDefaultMargin();
		}
		public virtual bool ShouldSerializeMargin()
		{
			// Compares the scaled getter result with the default of 0, so whether Margin is
			// serialized depends on the value GetScaledValue returns.
			return	Margin != GetDefaultMargin();
		}
		#endregion

		#region METERMARGIN PROPERTY
		[Category("Layout"), Description("The offset in pixels from the beginning of the meter to the first range value of the meter."), DisplayName("Meter Margin")]
		public int MeterMargin
		{
			get	{	return GetScaledValue(m_meterMargin);	}
			set
			{
				m_meterMargin = SetScaledValue(value);
				Invalidate();
			}
		}
		public virtual int GetDefaultMeterMargin()
		{
			// The default gap of 6 between the start of the meter and its first range value.
			return 6;
		}
		public virtual void ResetMeterMargin()
		{
			MeterMargin = GetDefaultMeterMargin();
		}
		public virtual bool ShouldSerializeMeterMargin()
		{
			return	MeterMargin != GetDefaultMeterMargin();
		}
		#endregion

		#region ORIENTATION PROPERTY
		[Category("Layout"), Description("Determines whether meter is horizontal or vertical.")]
		public virtual Orientation Orientation
		{
			get	{	return m_orientation;	}
			set
			{
				m_orientation = value;
				this.Invalidate();
			}
		}
		public virtual Orientation GetDefaultOrientation()
		{
			return Orientation.Horizontal;
		}
		public virtual void ResetOrientation()
		{
			Orientation = GetDefaultOrientation();
		}
		public virtual bool ShouldSerializeOrientation()
		{
			return	Orientation != GetDefaultOrientation();
		}
		#endregion

		#region BANDWIDTH PROPERTY
		[Category("Layout"), Description("The width of the meter's band."), DisplayName("Band Width")]
		public int BandWidth
		{
			get	{	return GetScaledValue(m_bandWidth);	}
			set
			{
				m_bandWidth = SetScaledValue(value);
				Invalidate();
			}
		}
		/// <summary>
		/// Unlike the other GetDefault methods this one is not virtual, so a subclass cannot change
		/// the default of 16, although ResetBandWidth and ShouldSerializeBandWidth remain
		/// overridable.
		/// </summary>
		public int GetDefaultBandWidth()
		{
			return 16;
		}
		public virtual void ResetBandWidth()
		{
			BandWidth = GetDefaultBandWidth();
		}
		public virtual bool ShouldSerializeBandWidth()
		{
			return	BandWidth != GetDefaultBandWidth();
		}
		#endregion

		#region LABELPOSITION PROPERTY
		[Category("Layout"), Description("The position of the labels in relation to the meter."), DisplayName("Label Position")]
		public virtual LabelPosition LabelPosition
		{
			get	{	return m_labelPosition;	}
			set
			{
				m_labelPosition = value;
				Invalidate();
			}
		}
		public virtual LabelPosition GetDefaultLabelPosition()
		{
			return LabelPosition.BeforeMeter;
		}
		public virtual void ResetLabelPosition()
		{
			LabelPosition = GetDefaultLabelPosition();
		}
		public virtual bool ShouldSerializeLabelPosition()
		{
			return	LabelPosition != GetDefaultLabelPosition();
		}
		#endregion

		#region LABELMARGIN PROPERTY
		[Category("Layout"), Description("The margin in pixels between labels and the meter."), DisplayName("Label Margin")]
		public int LabelMargin
		{
			get	{	return GetScaledValue(m_labelMargin);	}
			set
			{
				m_labelMargin = SetScaledValue(value);
				Invalidate();
			}
		}
		public virtual int GetDefaultLabelMargin()
		{
			return 8;
		}
		public virtual void ResetLabelMargin()
		{
			LabelMargin = GetDefaultLabelMargin();
		}
		public virtual bool ShouldSerializeLabelMargin()
		{
			return LabelMargin != GetDefaultLabelMargin();
		}
		#endregion

		#endregion
		#region MISC PROPERTIES

		#region SHOWLABELS PROPERTY
		[Category("Misc"), Description("Controls whether or not to display labels."), DisplayName("Show Labels")]
		public bool ShowLabels
		{
			get	{	return m_showLabels;	}
			set
			{
				m_showLabels = value;
				Invalidate();
			}
		}
		public virtual bool GetDefaultShowLabels()
		{
			return true;
		}
		public virtual void ResetShowLabels()
		{
			ShowLabels = GetDefaultShowLabels();
		}
		public virtual bool ShouldSerializeShowLabels()
		{
			return	ShowLabels != GetDefaultShowLabels();
		}
		#endregion

		#region SHOWTICKS PROPERTY
		[Category("Misc"), Description("Controls whether or not to display the values of the ranges as ticks on the band."), DisplayName("Show Ticks")]
		public bool ShowTicks
		{
			get	{	return m_showTicks;	}
			set
			{
				m_showTicks = value;
				Invalidate();
			}
		}
		public virtual bool GetDefaultShowTicks()
		{
			return true;
		}
		public virtual void ResetShowTicks()
		{
			ShowTicks = GetDefaultShowTicks();
		}
		public virtual bool ShouldSerializeShowTicks()
		{
			return	ShowTicks != GetDefaultShowTicks();
		}
		#endregion

		#region TICKPOSITION PROPERTY
		[Category("Misc"), Description("The position of the ticks in relation to the meter."), DisplayName("Tick Position")]
		public LabelPosition TickPosition
		{
			get	{	return m_tickPosition;	}
			set
			{
				m_tickPosition = value;
				Invalidate();
			}
		}
		public virtual LabelPosition GetDefaultTickPosition()
		{
			return LabelPosition.BeforeMeter;
		}
		public virtual void ResetTickPosition()
		{
			TickPosition = GetDefaultTickPosition();
		}
		public virtual bool ShouldSerializeTickPosition()
		{
			return	TickPosition != GetDefaultTickPosition();
		}
		#endregion

		#region SHOWBASELINE PROPERTY
		[Category("Misc"), Description("Displays a line from the minimum value to the maximum value at the beginning of the pointer."), DisplayName("Show Baseline")]
		public bool ShowBaseline
		{
			get	{	return m_showBaseline;	}
			set
			{
				m_showBaseline = value;
				Invalidate();
			}
		}
		public virtual bool GetDefaultShowBaseline()
		{
			return true;
		}
		public virtual void ResetShowBaseline()
		{
			ShowBaseline = GetDefaultShowBaseline();
		}
		public virtual bool ShouldSerializeShowBaseline()
		{
			return	ShowBaseline!= GetDefaultShowBaseline();
		}
		#endregion

		#region BASELINECOLOR PROPERTY
		[Category("Misc"), Description("The color of the baseline and the ticks."), DisplayName("Baseline Color")]
		public Color BaselineColor
		{
			get	{	return m_baselineColor;	}
			set
			{
				m_baselineColor = value;
				Invalidate();
			}
		}
		public virtual Color GetDefaultBaselineColor()
		{
			return Color.Black;
		}
		public virtual void ResetBaselineColor()
		{
			BaselineColor = GetDefaultBaselineColor();
		}
		public virtual bool ShouldSerializeBaselineColor()
		{
			return BaselineColor != GetDefaultBaselineColor();
		}
		#endregion

		#endregion
	}
}
