/*
 * LED that paints a text caption over its rectangular face to show its state. The caption and its
 * color follow Value: OnLabel with OnLabelColor when Value is true, OffLabel with OffLabelColor
 * when it is false. The text becomes NoData when a channel adaptor is attached but offline.
 * Painting runs base painting, the LED fill, an optional reflection, the optional label, and the
 * border last. LabelFont is the control's Font under another name, and SetAutomaticProperties can
 * fill the two captions from the adaptor's LabelOn and LabelOff.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using ValreVex.Core.UI.Design;

namespace ValreVex.AutoPilot.CustomViews.UI
{
  [ToolboxBitmap(typeof(LabelLed), "ToolboxIcons.LabelLed.ico")]
  [ToolboxName("Label LED")]
  public class LabelLed : RectangularLed, ISupportsStatusChannelAdaptor
  {
    /// <summary>
    /// One Font is shared by every LabelLed as the default LabelFont. No instance owns it, so it
    /// must not be disposed through any one control.
    /// </summary>
    private static readonly Font s_labelFont = new Font("Microsoft Sans Serif", 8.25f);

    #region Private Members

    private string m_onLabel;
    private string m_offLabel;
    private bool m_showLabel;
    private Color m_onLabelColor;
    private Color m_offLabelColor;
    private ContentAlignment m_labelAlignment;

    #endregion

    #region Constructor
    public LabelLed()
      : base()
    {
      ResetOnLabel();
      ResetOffLabel();
      ResetShowLabel();
      ResetOnLabelColor();
      ResetOffLabelColor();
      ResetLabelAlignment();
      // LabelFont is reset last and writes Font itself, replacing whatever font the base set or
      // inherited.
      ResetLabelFont();
    }
    #endregion

    #region Protected Methods
    protected override Size DefaultSize
    {
      get
      {
        return (new Size(96, 23));
      }
    }
    #endregion


    #region Public Properties

    [Category("Appearance")]
    [Description("The font used to display text in the control.")]
    [DisplayName("Label Font")]
    public Font LabelFont
    {
      get
      {
        return Font;
      }

      set
      {
        Font = value;
      }
    }
    public virtual Font GetDefaultLabelFont()
    {
      return s_labelFont;
    }
    public virtual void ResetLabelFont()
    {
      LabelFont = GetDefaultLabelFont();
    }
    public virtual bool ShouldSerializeLabelFont()
    {
      // Font does not overload !=, so this compares references. Only the shared s_labelFont counts
      // as the default; an equal font created elsewhere is still serialized.
      return LabelFont != GetDefaultLabelFont();
    }

    [Category("Labels")]
    [Description("The caption displayed on the LED when its value is True (On).  This is read-only if the Automatically Set Related Properties is true.")]
    [DisplayName("On Label")]
    [ReadOnly(false)]
    public string OnLabel
    {
      get
      {
        return m_onLabel;
      }

      set
      {
        m_onLabel = value;
        Invalidate();
      }
    }
    public virtual string GetDefaultOnLabel()
    {
      return "On";
    }
    public virtual void ResetOnLabel()
    {
      OnLabel = GetDefaultOnLabel();
    }
    public virtual bool ShouldSerializeOnLabel()
    {
      return (OnLabel != GetDefaultOnLabel());
    }

    [Category("Labels")]
    [Description("The caption displayed on the LED when its value is False (Off).  This is read-only if the Automatically Set Related Properties is true.")]
    [DisplayName("Off Label")]
    [ReadOnly(false)]
    public string OffLabel
    {
      get
      {
        return m_offLabel;
      }

      set
      {
        m_offLabel = value;
        Invalidate();
      }
    }
    public virtual string GetDefaultOffLabel()
    {
      return "Off";
    }
    public virtual void ResetOffLabel()
    {
      OffLabel = GetDefaultOffLabel();
    }
    public virtual bool ShouldSerializeOffLabel()
    {
      return (OffLabel != GetDefaultOffLabel());
    }

    [Category("Labels")]
    [Description("Displays a label on the LED indicating its value.")]
    [DisplayName("Show Label")]
    public bool ShowLabel
    {
      get
      {
        return m_showLabel;
      }

      set
      {
        m_showLabel = value;
        Invalidate();
      }
    }
    public virtual bool GetDefaultShowLabel()
    {
      return true;
    }
    public virtual void ResetShowLabel()
    {
      ShowLabel = GetDefaultShowLabel();
    }
    public virtual bool ShouldSerializeShowLabel()
    {
      return (ShowLabel != GetDefaultShowLabel());
    }

    [Category("Labels")]
    [Description("The color used to display the caption when the value is True (On).")]
    [DisplayName("On Label Color")]
    public Color OnLabelColor
    {
      get
      {
        return m_onLabelColor;
      }

      set
      {
        m_onLabelColor = value;
        Invalidate();
      }
    }
    public virtual Color GetDefaultOnLabelColor()
    {
      return Color.Black;
    }
    public virtual void ResetOnLabelColor()
    {
      OnLabelColor = GetDefaultOnLabelColor();
    }
    public virtual bool ShouldSerializeOnLabelColor()
    {
      return OnLabelColor != GetDefaultOnLabelColor();
    }

    [Category("Labels")]
    [Description("The color used to display the caption when the value is False (Off).")]
    [DisplayName("Off Label Color")]
    public Color OffLabelColor
    {
      get
      {
        return m_offLabelColor;
      }

      set
      {
        m_offLabelColor = value;
        Invalidate();
      }
    }
    public virtual Color GetDefaultOffLabelColor()
    {
      return Color.White;
    }
    public virtual void ResetOffLabelColor()
    {
      OffLabelColor = GetDefaultOffLabelColor();
    }
    public virtual bool ShouldSerializeOffLabelColor()
    {
      return OffLabelColor != GetDefaultOffLabelColor();
    }

    [Category("Labels")]
    [Description("The alignment of the caption on the LED.")]
    [DisplayName("Label Alignment")]
    public virtual ContentAlignment LabelAlignment
    {
      get
      {
        return m_labelAlignment;
      }

      set
      {
        m_labelAlignment = value;
        Invalidate();
      }
    }
    public virtual ContentAlignment GetDefaultLabelAlignment()
    {
      return ContentAlignment.MiddleCenter;
    }
    public virtual void ResetLabelAlignment()
    {
      LabelAlignment = GetDefaultLabelAlignment();
    }
    public virtual bool ShouldSerializeLabelAlignment()
    {
      return LabelAlignment != GetDefaultLabelAlignment();
    }

    #endregion

    #region Overridden Methods


    protected override void OnPaint(PaintEventArgs e)
    {
      base.OnPaint(e);
      DrawLed(e.Graphics);

      // The reflection is drawn before the label, so the text paints over it.
      if (ShowReflection)
        DrawReflection(e.Graphics);

      if (ShowLabel)
        DrawLabel(e.Graphics);

      DrawBorder(e.Graphics);
    }

    /// <summary>
    /// With an adaptor attached, the On and Off captions are offered its LabelOn and LabelOff;
    /// without one, null is passed for both. The flag given is AutomaticallySetRelatedProperties; b
    /// only goes to the base call.
    /// </summary>
    protected override void SetAutomaticProperties(bool b)
    {
      base.SetAutomaticProperties(b);

      if (ChannelAdaptor != null)
      {
        SetAutomaticProperty("OnLabel", ChannelAdaptor.LabelOn, AutomaticallySetRelatedProperties);
        SetAutomaticProperty("OffLabel", ChannelAdaptor.LabelOff, AutomaticallySetRelatedProperties);
      }

      else
      {
        SetAutomaticProperty("OnLabel", null, AutomaticallySetRelatedProperties);
        SetAutomaticProperty("OffLabel", null, AutomaticallySetRelatedProperties);
      }
    }

    #endregion

    #region Protected Methods


    protected virtual void DrawLabel(Graphics g)
    {
      string labelText = (Value) ? OnLabel : OffLabel;

      // Being offline takes priority over Value for the text, but the color below is still chosen
      // by Value.
      if (ChannelAdaptor != null && !ChannelAdaptor.IsOnline)
        labelText = NoData;

      // The string is measured with the same Font used to draw it, so the point from GetLabelPoint
      // fits the drawn text.
      SizeF stringSize = g.MeasureString(labelText, Font);
      PointF labelPoint = GetLabelPoint(stringSize);

      Color labelColor = (Value) ? OnLabelColor : OffLabelColor;
      using (Brush labelBrush = new SolidBrush(AdjustColor(labelColor)))
        g.DrawString(labelText, Font, labelBrush, labelPoint.X, labelPoint.Y);
    }

    /// <summary>
    /// Returns the top-left point for a string of the given size under LabelAlignment. BorderMargin
    /// is the inset at the top, bottom, left and right edges, and the text is centered otherwise.
    /// In a 96 by 23 control, a 20 by 13 string gives (38, 5) for MiddleCenter, and (74, 8) for
    /// BottomRight with BorderMargin 2. A string larger than the control gets negative coordinates
    /// when centered or aligned right or bottom.
    /// </summary>
    protected PointF GetLabelPoint(SizeF size)
    {
      float x, y;
      switch (LabelAlignment)
      {
        case ContentAlignment.TopLeft:
        case ContentAlignment.TopCenter:
        case ContentAlignment.TopRight:
          y = BorderMargin;
          break;
        case ContentAlignment.MiddleLeft:
        case ContentAlignment.MiddleCenter:
        case ContentAlignment.MiddleRight:
          y = (Height - size.Height) / 2f;
          break;
        // BottomRight is not listed but reaches default, so it and any unnamed value place the
        // text at the bottom.
        case ContentAlignment.BottomLeft:
        case ContentAlignment.BottomCenter:
        default:
          y = Height - (size.Height + BorderMargin);
          break;
      }

      switch (LabelAlignment)
      {
        case ContentAlignment.TopLeft:
        case ContentAlignment.MiddleLeft:
        case ContentAlignment.BottomLeft:
          x = BorderMargin;
          break;
        case ContentAlignment.TopCenter:
        case ContentAlignment.MiddleCenter:
        case ContentAlignment.BottomCenter:
        // Unnamed alignment values fall back to horizontal centering.
        default:
          x = (Width - size.Width) / 2f;
          break;
        case ContentAlignment.TopRight:
        case ContentAlignment.MiddleRight:
        case ContentAlignment.BottomRight:
          x = Width - (size.Width + BorderMargin);
          break;
      }

      return new PointF(x, y);
    }

    #endregion
  }
}
