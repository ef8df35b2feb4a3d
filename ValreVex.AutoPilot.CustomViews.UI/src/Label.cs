/*
 * Text control that paints a caption over its own background, built on TransparentControlBase.
 * Caption holds the string and Text reads and writes through it. Setting Caption or
 * CaptionAlignment repaints through InvalidateEx. Painting fills the client area with BackColor,
 * then draws the caption aligned within the control's bounds, then draws the border on top.
 */
using System.Drawing;
using System.Windows.Forms;
using ValreVex.Core.UI.Design;
using System.ComponentModel;

namespace ValreVex.AutoPilot.CustomViews.UI
{
  [CategorizedToolboxItem("General")]
  [HideProperty("AntiAliased")]
  [ToolboxBitmap(typeof(Label), "ToolboxIcons.Label.ico")]
  [ToolboxName("Label")]
  public class Label : TransparentControlBase
  {
    #region Protected Members

    /// <summary>
    /// Protected, so subclasses can read the caption directly; writing this field bypasses the
    /// InvalidateEx call in the Caption setter.
    /// </summary>
    protected string m_caption;
    private ContentAlignment m_ContentAlignment;

    /// <summary>
    /// Exposes the protected DesignMode flag publicly; Browsable(false) keeps it out of the
    /// property grid.
    /// </summary>
    [Browsable(false)]
    public bool MyDesignMode
    {
      get
      {
        return DesignMode;
      }
    }

    #endregion


    #region Protected Methods

    protected override Size DefaultSize
    {
      get
      {
        return (new Size(100, 16));
      }
    }

    #endregion

    #region Public Properties
    /// <summary>
    /// Labels default to no border, overriding the base default.
    /// </summary>
    public override CVBorderStyle GetDefaultBorderStyle()
    {
      return CVBorderStyle.None;
    }

    [Category("Appearance")]
    [Description("The caption displayed on the label.  This is read-only if the Automatically Set Related Properties is true.")]
    [ReadOnly(false)]
    public virtual string Caption
    {
      get
      {
        return m_caption;
      }

      set
      {
        m_caption = value;
        InvalidateEx();
      }
    }
    public virtual string GetDefaultCaption()
    {
      return "Label";
    }
    public virtual void ResetCaption()
    {
      Caption = GetDefaultCaption();
    }
    public virtual bool ShouldSerializeCaption()
    {
      // Strings compare by value, so only the exact text "Label" counts as the default; a null
      // caption is serialized.
      return (Caption != GetDefaultCaption());
    }

    public override string Text
    {
      get
      {
        // Empty, as Control.Text gives, while no caption is set: the handle is made in the base constructor, and Mono refuses a null window text.
        return Caption ?? "";
      }

      set
      {
        Caption = value;
      }
    }

    [Category("Appearance")]
    [Description("The position of the caption on the label.")]
    [DisplayName("Caption Alignment")]
    public virtual ContentAlignment CaptionAlignment
    {
      get
      {
        return m_ContentAlignment;
      }

      set
      {
        m_ContentAlignment = value;
        InvalidateEx();
      }
    }
    public virtual ContentAlignment GetDefaultCaptionAlignment()
    {
      return ContentAlignment.TopLeft;
    }
    public virtual void ResetCaptionAlignment()
    {
      CaptionAlignment = GetDefaultCaptionAlignment();
    }
    public virtual bool ShouldSerializeCaptionAlignment()
    {
      return (CaptionAlignment != GetDefaultCaptionAlignment());
    }

    #endregion


    #region Constructor
    /// <summary>
    /// The caption is reset last and stays null until then.
    /// </summary>
    public Label()
      : base()
    {
      BackColor = Color.Transparent;
      ResetCaptionAlignment();
      ResetCaption();
    }
    #endregion

    #region Event Handlers

    protected override void OnPaint(PaintEventArgs e)
    {
      base.OnPaint(e);
      
      Size size = Size;
      Rectangle bounds = new Rectangle(new Point(0, 0), size);
      using (Brush brush = new SolidBrush(BackColor))
      {
        // The fill extends one pixel past each edge: a 100 by 16 control is filled from (-1,-1) at
        // 102 by 18.
        e.Graphics.FillRectangle(brush, bounds.X - 1, bounds.Y - 1, bounds.Width + 2, bounds.Height + 2);
        brush.Dispose();
      }

      DrawCaption(e.Graphics);
      DrawBorder(e.Graphics);
    }

    #endregion


    #region Non-designable Methods

    protected virtual void DrawCaption(Graphics graphics)
    {

      Size size = Size;
      Rectangle bounds = new Rectangle(new Point(0, 0), size);

      // The alignment is applied within the full client rectangle, with no inset for a border.
      CustomViewComponentBase.DrawAlignedString(graphics, Caption, Font, ForeColor, bounds, 0, CaptionAlignment);

    }

    #endregion

    /// <summary>
    /// Re-raises a click as this control's own Click, with the same event arguments.
    /// </summary>
    private void m_label_Click(object sender, System.EventArgs e)
    {
      this.OnClick(e);
    }

  }
}
