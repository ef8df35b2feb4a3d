/*
 * Abstract base for meters that draw a scale with major and minor tick marks, and optionally a
 * pointer, between MinimumValue and MaximumValue. Each setting is a virtual property whose setter
 * stores the field and calls Invalidate. Each is paired with GetDefaultX, ResetX and
 * ShouldSerializeX methods, the naming pattern the Windows Forms designer uses for reset and code
 * generation, and the constructor runs every Reset so the fields start at those defaults. OnPaint
 * draws the meter, then the pointer when ShowPointer is true, then the border, with subclasses
 * supplying DrawMeter and DrawPointer. SetAutomaticProperties ties the range to an attached
 * channel adaptor's limits.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;
using ValreVex.Core.ApplicationEvents;

namespace ValreVex.AutoPilot.CustomViews.UI
{
  [HideProperty("ShowPointer")]
  public abstract class GraphicalMeterBase : MeterBase
  {
    #region Private Members
    /// <summary>
    /// MinimumValue and MaximumValue are stored independently; nothing here orders them, and
    /// TruncateValue tests the lower bound first.
    /// </summary>
    private float m_minimumValue;
    private float m_maximumValue;
    private Color m_pointerColor;
    /// <summary>
    /// The length and width fields hold values as returned by SetScaledValue, and their properties
    /// read them back through GetScaledValue. So a field may differ from what its property reports.
    /// </summary>
    private int m_pointerLength;
    private int m_pointerWidth;
    /// <summary>
    /// ShowPointer has no Reset method, so the constructor leaves it to this initializer and it
    /// starts true.
    /// </summary>
    private bool m_showPointer = true;
    private int m_majorTickCount;
    private int m_minorTickCount;
    private Color m_majorTickColor;
    private Color m_minorTickColor;
    private int m_majorTickLength;
    private int m_minorTickLength;
    private int m_tickDecimalPlaces;

    #endregion

    #region Constructor
    /// <summary>
    /// The properties are virtual, so a subclass override of any of them already runs here, before
    /// the subclass constructor body. Each Reset also calls Invalidate through the setter.
    /// </summary>
    protected GraphicalMeterBase()
      : base()
    {
      ResetMinimumValue();
      ResetMaximumValue();
      ResetPointerColor();
      ResetPointerLength();
      ResetPointerWidth();
      ResetMajorTickCount();
      ResetMinorTickCount();
      ResetMajorTickColor();
      ResetMinorTickColor();
      ResetMajorTickLength();
      ResetMinorTickLength();
      ResetTickDecimalPlaces();
    }

    #endregion

    #region Public Properties

    [Category("Meter")]
    [Description("The lowest value displayed by the meter.  This is read-only if the Automatically Set Related Properties is true.")]
    [DisplayName("Minimum Value")]
    [ReadOnly(false)]
    public virtual float MinimumValue
    {
      get
      {
        return m_minimumValue;
      }

      set
      {
        m_minimumValue = value;
        // Invalidate only queues a repaint, so several property changes in a row are drawn
        // together from their latest values.
        Invalidate();
      }
    }
    public virtual float GetDefaultMinimumValue()
    {
      return 0;
    }
    public virtual void ResetMinimumValue()
    {
      MinimumValue = GetDefaultMinimumValue();
    }
    public virtual bool ShouldSerializeMinimumValue()
    {
      // The comparison is on floats, so only an exact match with 0 leaves the value out of
      // serialization.
      return (MinimumValue != GetDefaultMinimumValue());
    }

    [Category("Meter")]
    [Description("The highest value displayed by the meter.  This is read-only if the Automatically Set Related Properties is true.")]
    [DisplayName("Maximum Value")]
    [ReadOnly(false)]
    public virtual float MaximumValue
    {
      get
      {
        return m_maximumValue;
      }

      set
      {
        m_maximumValue = value;
        Invalidate();
      }
    }
    public virtual float GetDefaultMaximumValue()
    {
      return 100;
    }
    public virtual void ResetMaximumValue()
    {
      MaximumValue = GetDefaultMaximumValue();
    }
    public virtual bool ShouldSerializeMaximumValue()
    {
      return (MaximumValue != GetDefaultMaximumValue());
    }

    [Category("Pointer")]
    [Description("The length in pixels of the meter pointer.")]
    [DisplayName("Pointer Length")]
    public virtual int PointerLength
    {
      get
      {
        return GetScaledValue(m_pointerLength);
      }

      set
      {
        m_pointerLength = SetScaledValue(value);
        Invalidate();
      }
    }
    public virtual int GetDefaultPointerLength()
    {
      return 210;
    }
    public virtual void ResetPointerLength()
    {
      PointerLength = GetDefaultPointerLength();
    }
    /// <summary>
    /// This compares the scaled value the getter returns, not the stored field, with 210; the other
    /// length and width properties do the same with their defaults.
    /// </summary>
    public virtual bool ShouldSerializePointerLength()
    {
      return (PointerLength != GetDefaultPointerLength());
    }

    [Category("Pointer")]
    [Description("The color of the meter pointer.")]
    [DisplayName("Pointer Color")]
    public virtual Color PointerColor
    {
      get
      {
        return m_pointerColor;
      }

      set
      {
        m_pointerColor = value;
        Invalidate();
      }
    }
    public virtual Color GetDefaultPointerColor()
    {
      return Color.Red;
    }
    public virtual void ResetPointerColor()
    {
      PointerColor = GetDefaultPointerColor();
    }
    public virtual bool ShouldSerializePointerColor()
    {
      return (PointerColor != GetDefaultPointerColor());
    }

    [Category("Pointer")]
    [Description("The width in pixels of the meter pointer.")]
    [DisplayName("Pointer Width")]
    public virtual int PointerWidth
    {
      get
      {
        return GetScaledValue(m_pointerWidth);
      }

      set
      {
        m_pointerWidth = SetScaledValue(value);
        Invalidate();
      }
    }
    public virtual int GetDefaultPointerWidth()
    {
      return 1;
    }
    public virtual void ResetPointerWidth()
    {
      PointerWidth = GetDefaultPointerWidth();
    }
    public virtual bool ShouldSerializePointerWidth()
    {
      return (PointerWidth != GetDefaultPointerWidth());
    }

    [Category("ShowPointer")]
    [Description("Determines if the control will display a pointer indicating the current value.")]
    [DisplayName("Show Pointer")]
    public virtual bool ShowPointer
    {
      get
      {
        return m_showPointer;
      }

      set
      {
        m_showPointer = value;
        Invalidate();
      }
    }


    [Category("Tick Marks")]
    [Description("The number of major (large) tick marks show on the meter.")]
    [DisplayName("Major Tick Count")]
    public virtual int MajorTickCount
    {
      get
      {
        return m_majorTickCount;
      }

      set
      {
        m_majorTickCount = value;
        Invalidate();
      }
    }
    public virtual int GetDefaultMajorTickCount()
    {
      return 6;
    }
    public virtual void ResetMajorTickCount()
    {
      MajorTickCount = GetDefaultMajorTickCount();
    }
    public virtual bool ShouldSerializeMajorTickCount()
    {
      return (MajorTickCount != GetDefaultMajorTickCount());
    }

    [Category("Tick Marks")]
    [Description("Number of decimal places to show in the tick labels.")]
    [DisplayName("Tick Label Decimal Places")]
    public virtual int TickDecimalPlaces
    {
      get
      {
        return m_tickDecimalPlaces;
      }

      set
      {
        m_tickDecimalPlaces = value;
        Invalidate();
      }
    }
    public virtual int GetDefaultTickDecimalPlaces()
    {
      return 0;
    }
    public virtual void ResetTickDecimalPlaces()
    {
      TickDecimalPlaces = GetDefaultTickDecimalPlaces();
    }
    public virtual bool ShouldSerializeTickDecimalPlaces()
    {
      return (TickDecimalPlaces != GetDefaultTickDecimalPlaces());
    }

    [Category("Tick Marks")]
    [Description("The number of minor (small) tick marks shown between each major tick mark.")]
    [DisplayName("Minor Tick Count")]
    public virtual int MinorTickCount
    {
      get
      {
        return m_minorTickCount;
      }

      set
      {
        m_minorTickCount = value;
        Invalidate();
      }
    }
    /// <summary>
    /// MinorTickCount counts the ticks between two major ticks, not across the whole scale; their
    /// spacing is left to DrawMeter.
    /// </summary>
    public virtual int GetDefaultMinorTickCount()
    {
      return 5;
    }
    public virtual void ResetMinorTickCount()
    {
      MinorTickCount = GetDefaultMinorTickCount();
    }
    public virtual bool ShouldSerializeMinorTickCount()
    {
      return (MinorTickCount != GetDefaultMinorTickCount());
    }

    [Category("Tick Marks")]
    [Description("The color used to draw the major (large) tick marks.")]
    [DisplayName("Major Tick Color")]
    public virtual Color MajorTickColor
    {
      get
      {
        return m_majorTickColor;
      }

      set
      {
        m_majorTickColor = value;
        Invalidate();
      }
    }
    public virtual Color GetDefaultMajorTickColor()
    {
      return Color.Black;
    }
    public virtual void ResetMajorTickColor()
    {
      MajorTickColor = GetDefaultMajorTickColor();
    }
    public virtual bool ShouldSerializeMajorTickColor()
    {
      return (MajorTickColor != GetDefaultMajorTickColor());
    }

    [Category("Tick Marks")]
    [Description("The color used to draw the minor (small) tick marks.")]
    [DisplayName("Minor Tick Color")]

    public virtual Color MinorTickColor
    {
      get
      {
        return m_minorTickColor;
      }

      set
      {
        m_minorTickColor = value;
        Invalidate();
      }
    }
    public virtual Color GetDefaultMinorTickColor()
    {
      return Color.Black;
    }
    public virtual void ResetMinorTickColor()
    {
      MinorTickColor = GetDefaultMinorTickColor();
    }
    public virtual bool ShouldSerializeMinorTickColor()
    {
      return (MinorTickColor != GetDefaultMinorTickColor());
    }

    [Category("Tick Marks")]
    [Description("The length in pixels of the major (large) tick marks.")]
    [DisplayName("Major Tick Length")]
    public virtual int MajorTickLength
    {
      get
      {
        return GetScaledValue(m_majorTickLength);
      }

      set
      {
        m_majorTickLength = SetScaledValue(value);
        Invalidate();
      }
    }
    public virtual int GetDefaultMajorTickLength()
    {
      return 16;
    }
    public virtual void ResetMajorTickLength()
    {
      MajorTickLength = GetDefaultMajorTickLength();
    }
    public virtual bool ShouldSerializeMajorTickLength()
    {
      return (MajorTickLength != GetDefaultMajorTickLength());
    }

    [Category("Tick Marks")]
    [Description("The length in pixels of the minor (small) tick marks.")]
    [DisplayName("Minor Tick Length")]
    public virtual int MinorTickLength
    {
      get
      {
        return GetScaledValue(m_minorTickLength);
      }

      set
      {
        m_minorTickLength = SetScaledValue(value);
        Invalidate();
      }
    }
    public virtual int GetDefaultMinorTickLength()
    {
      return 8;
    }
    public virtual void ResetMinorTickLength()
    {
      MinorTickLength = GetDefaultMinorTickLength();
    }
    public virtual bool ShouldSerializeMinorTickLength()
    {
      return (MinorTickLength != GetDefaultMinorTickLength());
    }

    #endregion

    #region Event Handling

    /// <summary>
    /// The border is drawn last so it lies over the meter and the pointer. Any exception from base
    /// painting or from a drawing step is logged and not rethrown. A throw in DrawMeter therefore
    /// skips the pointer and border for that paint but does not leave OnPaint.
    /// </summary>
    protected override void OnPaint(PaintEventArgs e)
    {
      try
      {
        base.OnPaint(e);
        DrawMeter(e.Graphics);
        if (ShowPointer)
          DrawPointer(e.Graphics);
        DrawBorder(e.Graphics);
      }
      catch (Exception ex)
      {
        ApplicationLog.WriteEntry(ex);
      }
    }

    #endregion

    #region Protected Methods


    /// <summary>
    /// Clamps the caller's variable in place to the current range: with 0 and 100, 130 becomes 100
    /// and -5 becomes 0. The lower bound is tested first, so a value below MinimumValue is never
    /// compared with MaximumValue.
    /// </summary>
    protected void TruncateValue(ref float meterValue)
    {
      if (meterValue < MinimumValue)
        meterValue = MinimumValue;
      else if (meterValue > MaximumValue)
        meterValue = MaximumValue;
    }

    /// <summary>
    /// With an adaptor attached, MaximumValue and MinimumValue are offered the adaptor's limits;
    /// without one, null is passed for both. The flag on every call is
    /// AutomaticallySetRelatedProperties; b only reaches the base call.
    /// </summary>
    protected override void SetAutomaticProperties(bool b)
    {
      base.SetAutomaticProperties(b);

      if (ChannelAdaptor != null)
      {
        SetAutomaticProperty("MaximumValue", ChannelAdaptor.MaximumValue, AutomaticallySetRelatedProperties);
        SetAutomaticProperty("MinimumValue", ChannelAdaptor.MinimumValue, AutomaticallySetRelatedProperties);
      }

      else
      {
        SetAutomaticProperty("MaximumValue", null, AutomaticallySetRelatedProperties);
        SetAutomaticProperty("MinimumValue", null, AutomaticallySetRelatedProperties);
      }
    }
    #endregion

    #region Abstract Methods

    /// <summary>
    /// Both are called from OnPaint, meter first, inside its try block, so an exception from either
    /// is logged there.
    /// </summary>
    protected abstract void DrawMeter(Graphics g);
    protected abstract void DrawPointer(Graphics g);

    #endregion
  }
}
