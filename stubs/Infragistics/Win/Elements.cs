// Stand-in for the Infragistics core (Infragistics.Win image, text, button, scroll-button and splitter
// elements): plain System.Drawing elements written from the callers in Infragistics.Win.UltraWinDock and
// Infragistics.Win.UltraWinMaskedEdit, not the maker's code.
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Drawing.Text;
using System.Windows.Forms;

namespace Infragistics.Win
{
	public enum UIElementButtonType { Normal = 0, StateButton, DropDown }

	/// <summary>An element that draws an image in its rectangle.</summary>
	public abstract class ImageUIElementBase : UIElement
	{
		private Image image;

		private bool scaled;
		private ColorMap[] colorMaps;

		protected ImageUIElementBase(UIElement parent) : base(parent) { }

		/// <summary>True to draw the image at the element's size instead of its own.</summary>
		public bool Scaled { get { return this.scaled; } set { this.scaled = value; } }

		/// <summary>Colours of the image that are drawn as other colours.</summary>
		public ColorMap[] ColorMaps { get { return this.colorMaps; } set { this.colorMaps = value; } }

		public virtual Image Image
		{
			get { return this.image; }
			set { this.image = value; }
		}

		protected virtual bool CanRenderDisabled { get { return true; } }

		protected virtual void AdjustImageDisplayRect(ref Rectangle displayRect) { }

		protected override void DrawImage(ref UIElementDrawParams drawParams)
		{
			Image img = this.Image;
			if (img == null)
				return;
			Rectangle r = this.scaled ? this.Rect : new Rectangle(this.Rect.Location, img.Size);
			DrawUtility.AdjustHAlign(HAlign.Center, ref r, this.Rect);
			DrawUtility.AdjustVAlign(VAlign.Middle, ref r, this.Rect);
			this.AdjustImageDisplayRect(ref r);
			ImageAttributes attributes = this.GetImageAttributes(ref drawParams);
			if (attributes == null && this.colorMaps != null && this.colorMaps.Length > 0)
			{
				attributes = new ImageAttributes();
				attributes.SetRemapTable(this.colorMaps);
			}
			if (!this.Enabled && this.CanRenderDisabled)
				ControlPaint.DrawImageDisabled(drawParams.Graphics, img, r.X, r.Y, Color.Empty);
			else if (attributes != null)
				drawParams.Graphics.DrawImage(img, r, 0, 0, img.Width, img.Height, GraphicsUnit.Pixel, attributes);
			else
				drawParams.Graphics.DrawImage(img, r);
		}
	}

	/// <summary>An image element that shows a given image.</summary>
	public class ImageUIElement : ImageUIElementBase
	{
		public ImageUIElement(UIElement parent, Image image) : base(parent)
		{
			this.Image = image;
		}
	}

	/// <summary>An element that draws a text.</summary>
	public class TextUIElementBase : UIElement
	{
		private string text;
		private bool trackCharactersRendered;
		private int charactersRendered;
		private bool multiLine;
		private bool vertical;
		private HotkeyPrefix hotkeyPrefix = HotkeyPrefix.None;

		public TextUIElementBase(UIElement parent, string text) : base(parent)
		{
			this.text = text;
		}

		public string Text
		{
			get { return this.text ?? string.Empty; }
			set { this.text = value; }
		}

		public bool TrackCharactersRendered
		{
			get { return this.trackCharactersRendered; }
			set { this.trackCharactersRendered = value; }
		}

		/// <summary>How many characters fitted when the text was last drawn.</summary>
		public int CharactersRendered { get { return this.charactersRendered; } }

		public bool MultiLine { get { return this.multiLine; } set { this.multiLine = value; } }

		/// <summary>Whether a multi-line text wraps at the element's width.</summary>
		public bool WrapText { get { return this.multiLine; } set { this.multiLine = value; } }

		public bool Vertical { get { return this.vertical; } set { this.vertical = value; } }

		public HotkeyPrefix HotkeyPrefix { get { return this.hotkeyPrefix; } set { this.hotkeyPrefix = value; } }

		protected override void DrawForeground(ref UIElementDrawParams drawParams)
		{
			AppearanceData app = drawParams.AppearanceData;
			Control control = this.Control;
			Font baseFont = control != null ? control.Font : Control.DefaultFont;
			Font created = app.CreateFont(baseFont);
			Font font = created ?? baseFont;
			try
			{
				using (StringFormat format = AppearanceData.CreateStringFormat(ref app))
				using (Brush brush = new SolidBrush(app.GetForeColor(this.Enabled)))
				{
					format.HotkeyPrefix = this.hotkeyPrefix;
					if (!this.multiLine)
						format.FormatFlags |= StringFormatFlags.NoWrap;
					if (this.vertical)
						format.FormatFlags |= StringFormatFlags.DirectionVertical;
					Rectangle r = this.Rect;
					drawParams.Graphics.DrawString(this.Text, font, brush, r, format);
					if (this.trackCharactersRendered)
					{
						int chars, lines;
						drawParams.Graphics.MeasureString(this.Text, font, r.Size, format, out chars, out lines);
						this.charactersRendered = chars;
					}
				}
			}
			finally
			{
				if (created != null)
					created.Dispose();
			}
		}
	}

	/// <summary>An element that shows an image and a text side by side.</summary>
	public class ImageAndTextUIElement : UIElement
	{
		private object image;
		private string text;
		private TextUIElementBase textElement;
		private ImageUIElement imageElement;
		private HAlign textHAlign = HAlign.Default;
		private VAlign textVAlign = VAlign.Default;
		private HAlign imageHAlign = HAlign.Default;
		private VAlign imageVAlign = VAlign.Default;
		private bool multiLine;
		private bool vertical;
		private Size imagePadding = new Size(2, 0);
		private ScaleImage scaleImage = ScaleImage.Never;
		private HotkeyPrefix hotkeyPrefix = HotkeyPrefix.None;
		private Size scaledImageSize;

		public ImageAndTextUIElement(UIElement parent) : base(parent) { }

		public object Image { get { return this.image; } set { this.image = value; this.DirtyChildElements(false); } }

		public string Text { get { return this.text ?? string.Empty; } set { this.text = value; this.DirtyChildElements(false); } }

		public bool MultiLine { get { return this.multiLine; } set { this.multiLine = value; } }

		public bool WrapText { get { return this.multiLine; } set { this.multiLine = value; } }

		private bool drawsBackColor;

		/// <summary>Whether the element fills its own back colour (else it shows its parent's).</summary>
		public bool DrawsBackColor { get { return this.drawsBackColor; } set { this.drawsBackColor = value; } }

		protected override void DrawBackColor(ref UIElementDrawParams drawParams)
		{
			if (this.drawsBackColor)
				base.DrawBackColor(ref drawParams);
		}

		public bool Vertical { get { return this.vertical; } set { this.vertical = value; } }

		public bool RotateText { get { return this.vertical; } set { this.vertical = value; } }

		public HAlign TextHAlign { get { return this.textHAlign; } set { this.textHAlign = value; } }
		public VAlign TextVAlign { get { return this.textVAlign; } set { this.textVAlign = value; } }
		public HAlign ImageHAlign { get { return this.imageHAlign; } set { this.imageHAlign = value; } }
		public VAlign ImageVAlign { get { return this.imageVAlign; } set { this.imageVAlign = value; } }
		public Size ImagePadding { get { return this.imagePadding; } set { this.imagePadding = value; } }
		public ScaleImage ScaleImage { get { return this.scaleImage; } set { this.scaleImage = value; } }
		public Size ScaledImageSize { get { return this.scaledImageSize; } set { this.scaledImageSize = value; } }
		public HotkeyPrefix HotkeyPrefix { get { return this.hotkeyPrefix; } set { this.hotkeyPrefix = value; } }
		public bool TranslateAlignments { get; set; }
		public bool UseTextPlacement { get; set; }

		public TextUIElementBase TextElement
		{
			get
			{
				if (this.textElement == null)
					this.textElement = new TextUIElementBase(this, this.text);
				return this.textElement;
			}
		}

		/// <summary>The element that shows the image (made on first use; it is shown only when there is an image).</summary>
		public ImageUIElement ImageElement
		{
			get
			{
				if (this.imageElement == null)
					this.imageElement = new ImageUIElement(this, null);
				return this.imageElement;
			}
		}

		private Image ResolveImage()
		{
			if (this.image is Image)
				return (Image)this.image;
			AppearanceData app = new AppearanceData();
			AppearancePropFlags flags = AppearancePropFlags.Image;
			this.InitAppearance(ref app, ref flags);
			return app.Image as Image;
		}

		protected override void PositionChildElements()
		{
			this.childElementsCollection = null;
			Rectangle r = this.RectInsideBorders;
			Image img = this.ResolveImage();
			if (img != null)
			{
				Size size = this.scaledImageSize.IsEmpty ? img.Size : this.scaledImageSize;
				this.ImageElement.Image = img;
				Rectangle ir = new Rectangle(r.Location, size);
				DrawUtility.AdjustVAlign(this.imageVAlign == VAlign.Default ? VAlign.Middle : this.imageVAlign, ref ir, r);
				this.imageElement.Rect = ir;
				this.ChildElements.Add(this.imageElement);
				int used = size.Width + this.imagePadding.Width;
				r.X += used;
				r.Width = Math.Max(0, r.Width - used);
			}
			TextUIElementBase t = this.TextElement;
			t.Text = this.text;
			t.MultiLine = this.multiLine;
			t.Vertical = this.vertical;
			t.HotkeyPrefix = this.hotkeyPrefix;
			t.Rect = r;
			this.ChildElements.Add(t);
		}

		protected override void InitAppearance(ref AppearanceData appearance, ref AppearancePropFlags requestedProps)
		{
			if (this.textHAlign != HAlign.Default && (requestedProps & AppearancePropFlags.TextHAlign) != 0)
			{
				appearance.TextHAlign = this.textHAlign;
				requestedProps &= ~AppearancePropFlags.TextHAlign;
			}
			if (this.textVAlign != VAlign.Default && (requestedProps & AppearancePropFlags.TextVAlign) != 0)
			{
				appearance.TextVAlign = this.textVAlign;
				requestedProps &= ~AppearancePropFlags.TextVAlign;
			}
			base.InitAppearance(ref appearance, ref requestedProps);
		}

		#region Size calculations

		public static Size CalculateImageSize(Image image, ScaleImage scaleImage, Size imageSize, bool isVertical)
		{
			if (image == null)
				return Size.Empty;
			Size s = imageSize.IsEmpty ? image.Size : imageSize;
			return isVertical ? new Size(s.Height, s.Width) : s;
		}

		public static Size CalculateTextSize(string text, HotkeyPrefix hotkeyPrefix, bool isVertical, Control control, ref AppearanceData appearance)
		{
			if (string.IsNullOrEmpty(text))
				return Size.Empty;
			Font baseFont = control != null ? control.Font : Control.DefaultFont;
			Font created = appearance.CreateFont(baseFont);
			try
			{
				Size s = TextRenderer.MeasureText(text, created ?? baseFont);
				return isVertical ? new Size(s.Height, s.Width) : s;
			}
			finally
			{
				if (created != null)
					created.Dispose();
			}
		}

		public static Size CalculateImageAndTextSize(Size imageSize, Size textSize, Size padding1, Size padding2, Size padding3,
			bool isVertical, UIElementBorderStyle borderStyle, Border3DSide borderSides, ContentAlignment imageAlignment)
		{
			UIElementBorderWidths b = DrawUtility.CalculateBorderWidths(borderStyle, borderSides, null);
			Size s = Combine(imageSize, textSize, isVertical);
			return new Size(s.Width + b.Left + b.Right, s.Height + b.Top + b.Bottom);
		}

		public static Size CalculateButtonImageAndTextSize(Size imageSize, Size textSize, Size padding1, Size padding2, Size padding3,
			bool isVertical, UIElementButtonStyle buttonStyle, UIElementButtonType buttonType, Border3DSide borderSides, ContentAlignment imageAlignment)
		{
			Size s = Combine(imageSize, textSize, isVertical);
			return new Size(s.Width + 6, s.Height + 6);
		}

		private static Size Combine(Size imageSize, Size textSize, bool isVertical)
		{
			int gap = !imageSize.IsEmpty && !textSize.IsEmpty ? 2 : 0;
			if (isVertical)
				return new Size(Math.Max(imageSize.Width, textSize.Width), imageSize.Height + gap + textSize.Height);
			return new Size(imageSize.Width + gap + textSize.Width, Math.Max(imageSize.Height, textSize.Height));
		}

		#endregion
	}

	/// <summary>The image and text element with the extra layout options.</summary>
	public class ImageAndTextUIElementEx : ImageAndTextUIElement
	{
		public ImageAndTextUIElementEx(UIElement parent) : base(parent) { }
	}

	/// <summary>An element that acts as a button: pressed while the mouse is down on it, clicked on release.</summary>
	public abstract class ButtonUIElementBase : UIElement
	{
		private bool isPressed;
		private bool isMouseOver;
		private bool isChecked;
		protected bool leftButtonDown;

		protected ButtonUIElementBase(UIElement parent) : base(parent) { }

		public virtual UIElementButtonStyle ButtonStyle { get { return UIElementButtonStyle.Default; } }

		public virtual UIElementButtonType ButtonType { get { return UIElementButtonType.Normal; } }

		public bool IsPressed { get { return this.isPressed; } }

		public bool IsMouseDown { get { return this.isPressed; } }

		public bool IsMouseOver { get { return this.isMouseOver; } }

		public bool IsHotTracked { get { return this.isMouseOver && this.Enabled; } }

		/// <summary>Whether a state button is down.</summary>
		public bool IsChecked
		{
			get { return this.isChecked; }
			set { if (this.isChecked != value) { this.isChecked = value; this.Invalidate(); } }
		}

		/// <summary>True while this button holds the mouse capture of its control.</summary>
		public bool HasCapture { get { return this.isPressed; } }

		public void ResetButtonState()
		{
			this.isPressed = false;
			this.isMouseOver = false;
			this.leftButtonDown = false;
			this.Invalidate();
		}

		public Rectangle RectInsideButtonBorders
		{
			get
			{
				Rectangle r = this.Rect;
				r.Inflate(-2, -2);
				return r;
			}
		}

		public UIElementButtonState ButtonState
		{
			get
			{
				UIElementButtonState state = UIElementButtonState.None;
				if (this.isMouseOver) state |= UIElementButtonState.MouseOver;
				if (this.isPressed) state |= UIElementButtonState.Pressed;
				if (this.isChecked) state |= UIElementButtonState.StateButtonDown;
				if (this.isPressed && this.isMouseOver) state |= UIElementButtonState.MouseDownAndOver;
				return state;
			}
		}

		protected virtual bool CanClickButton { get { return this.Enabled; } }

		protected virtual Color DefaultBackColor { get { return SystemColors.Control; } }

		protected virtual void InitializeDefaultAppearance(ref AppearanceData appearanceData, ref AppearancePropFlags requestedProps)
		{
			if ((requestedProps & AppearancePropFlags.BackColor) != 0)
			{
				appearanceData.BackColor = this.DefaultBackColor;
				requestedProps &= ~AppearancePropFlags.BackColor;
			}
		}

		protected override void InitAppearance(ref AppearanceData appearance, ref AppearancePropFlags requestedProps)
		{
			this.InitializeDefaultAppearance(ref appearance, ref requestedProps);
			base.InitAppearance(ref appearance, ref requestedProps);
		}

		public override UIElementBorderStyle BorderStyle
		{
			get { return this.isPressed ? UIElementBorderStyle.Inset : this.isMouseOver ? UIElementBorderStyle.Raised : UIElementBorderStyle.None; }
		}

		/// <summary>Called when the button is clicked; true when the click was handled.</summary>
		protected virtual bool ButtonClick() { return false; }

		protected virtual void OnControlFocus(ref ControlUIElementBase controlElement) { }

		protected override bool OnMouseDown(MouseEventArgs e, bool adjustableArea, ref UIElement captureMouseForElement)
		{
			if (e.Button != MouseButtons.Left || !this.CanClickButton)
				return false;
			this.isPressed = true;
			this.leftButtonDown = true;
			captureMouseForElement = this;
			this.Invalidate();
			return true;
		}

		protected override bool OnMouseUp(MouseEventArgs e)
		{
			if (!this.isPressed)
				return false;
			this.isPressed = false;
			this.Invalidate();
			if (this.Rect.Contains(e.Location) && this.CanClickButton)
			{
				if (!this.ButtonClick())
					this.OnClick();
			}
			this.leftButtonDown = false;
			return true;
		}

		protected override void OnMouseEnter() { this.isMouseOver = true; this.Invalidate(); }
		protected override void OnMouseLeave() { this.isMouseOver = false; this.Invalidate(); }

		protected override void OnCaptureAborted()
		{
			this.isPressed = false;
			this.leftButtonDown = false;
			this.Invalidate();
		}
	}

	/// <summary>A button element that shows an image and a text.</summary>
	public class ImageAndTextButtonUIElement : ButtonUIElementBase
	{
		private ImageAndTextUIElement imageAndTextElement;

		public ImageAndTextButtonUIElement(UIElement parent) : base(parent) { }

		public ImageAndTextUIElement ImageAndTextElement
		{
			get
			{
				if (this.imageAndTextElement == null)
					this.imageAndTextElement = new ImageAndTextUIElementEx(this);
				return this.imageAndTextElement;
			}
		}

		public string Text
		{
			get { return this.ImageAndTextElement.Text; }
			set { this.ImageAndTextElement.Text = value; }
		}

		public object Image
		{
			get { return this.ImageAndTextElement.Image; }
			set { this.ImageAndTextElement.Image = value; }
		}

		public bool Vertical { get { return this.ImageAndTextElement.Vertical; } set { this.ImageAndTextElement.Vertical = value; } }
		public bool RotateText { get { return this.ImageAndTextElement.RotateText; } set { this.ImageAndTextElement.RotateText = value; } }
		public bool UseTextPlacement { get { return this.ImageAndTextElement.UseTextPlacement; } set { this.ImageAndTextElement.UseTextPlacement = value; } }
		public ScaleImage ScaleImage { get { return this.ImageAndTextElement.ScaleImage; } set { this.ImageAndTextElement.ScaleImage = value; } }
		public Size ScaledImageSize { get { return this.ImageAndTextElement.ScaledImageSize; } set { this.ImageAndTextElement.ScaledImageSize = value; } }

		protected override void PositionChildElements()
		{
			this.childElementsCollection = null;
			ImageAndTextUIElement e = this.ImageAndTextElement;
			e.Rect = this.RectInsideBorders;
			this.ChildElements.Add(e);
		}
	}

	/// <summary>The image and text button with the extra layout options.</summary>
	public class ImageAndTextButtonExUIElement : ImageAndTextButtonUIElement
	{
		public ImageAndTextButtonExUIElement(UIElement parent) : base(parent) { }
	}

	/// <summary>A button that scrolls up or down (or left or right).</summary>
	public class ScrollButtonUIElement : ButtonUIElementBase
	{
		private readonly ScrollButton scrollButton;

		public ScrollButtonUIElement(UIElement parent, ScrollButton scrollButton) : base(parent)
		{
			this.scrollButton = scrollButton;
		}

		public ScrollButton ScrollButtonType { get { return this.scrollButton; } }

		protected override void DrawForeground(ref UIElementDrawParams drawParams)
		{
			Rectangle r = this.RectInsideBorders;
			if (r.Width < 3 || r.Height < 3)
				return;
			int cx = r.Left + r.Width / 2, cy = r.Top + r.Height / 2, s = Math.Max(2, Math.Min(r.Width, r.Height) / 4);
			Point[] pts;
			switch (this.scrollButton)
			{
				case ScrollButton.Up: pts = new[] { new Point(cx - s, cy + s / 2), new Point(cx + s, cy + s / 2), new Point(cx, cy - s / 2) }; break;
				case ScrollButton.Down: pts = new[] { new Point(cx - s, cy - s / 2), new Point(cx + s, cy - s / 2), new Point(cx, cy + s / 2) }; break;
				case ScrollButton.Left: pts = new[] { new Point(cx + s / 2, cy - s), new Point(cx + s / 2, cy + s), new Point(cx - s / 2, cy) }; break;
				default: pts = new[] { new Point(cx - s / 2, cy - s), new Point(cx - s / 2, cy + s), new Point(cx + s / 2, cy) }; break;
			}
			using (Brush b = new SolidBrush(drawParams.AppearanceData.GetForeColor(this.Enabled)))
				drawParams.Graphics.FillPolygon(b, pts);
		}
	}

	/// <summary>A bar that is dragged to resize what is beside it.</summary>
	public abstract class SplitterUIElement : UIElement
	{
		private readonly bool verticalSplit;

		protected SplitterUIElement(UIElement parent, bool verticalSplit) : base(parent)
		{
			this.verticalSplit = verticalSplit;
		}

		private bool adjusting;
		private Point adjustStart;
		private Point lastDelta;
		private UIElementAdjustmentRangeParams range;

		/// <summary>True when the bar is vertical (it splits left from right).</summary>
		public bool VerticalSplit { get { return this.verticalSplit; } }

		/// <summary>True when the bar moves left and right.</summary>
		public bool SupportsLeftRightAdjustments { get { return this.verticalSplit; } }

		public bool SupportsUpDownAdjustments { get { return !this.verticalSplit; } }

		private Rectangle GhostRect(Point delta)
		{
			Rectangle r = this.Rect;
			r.Offset(delta);
			return r;
		}

		private Point ClampDelta(Point pt)
		{
			if (this.verticalSplit)
			{
				int dx = pt.X - this.adjustStart.X;
				dx = Math.Max(this.range.maxDeltaLeft, Math.Min(this.range.maxDeltaRight, dx));
				return new Point(dx, 0);
			}
			int dy = pt.Y - this.adjustStart.Y;
			dy = Math.Max(this.range.maxDeltaUp, Math.Min(this.range.maxDeltaDown, dy));
			return new Point(0, dy);
		}

		/// <summary>Starts dragging the bar: the range comes from GetAdjustmentRange.</summary>
		protected override bool OnMouseDown(MouseEventArgs e, bool adjustableArea, ref UIElement captureMouseForElement)
		{
			if (e.Button != MouseButtons.Left || !this.Adjustable)
				return false;
			this.GetAdjustmentRange(e.Location, out this.range);
			this.adjusting = true;
			this.adjustStart = e.Location;
			this.lastDelta = Point.Empty;
			this.InvertRect(this.GhostRect(this.lastDelta));
			captureMouseForElement = this;
			return true;
		}

		protected override void OnMouseMove(MouseEventArgs e)
		{
			if (!this.adjusting)
				return;
			Point delta = this.ClampDelta(e.Location);
			if (delta == this.lastDelta)
				return;
			this.InvertRect(this.GhostRect(this.lastDelta));
			this.lastDelta = delta;
			this.InvertRect(this.GhostRect(delta));
		}

		protected override bool OnMouseUp(MouseEventArgs e)
		{
			if (!this.adjusting)
				return false;
			this.adjusting = false;
			this.InvertRect(this.GhostRect(this.lastDelta));
			Point delta = this.ClampDelta(e.Location);
			if (delta != Point.Empty)
				this.ApplyAdjustment(delta);
			return true;
		}

		protected override void OnCaptureAborted()
		{
			if (!this.adjusting)
				return;
			this.adjusting = false;
			this.InvertRect(this.GhostRect(this.lastDelta));
			this.OnElementAdjustmentAborted();
		}

		public override bool Adjustable { get { return true; } }

		public override Cursor GetAdjustableCursor(Point point)
		{
			return this.verticalSplit ? Cursors.VSplit : Cursors.HSplit;
		}

		public override Cursor Cursor { get { return this.verticalSplit ? Cursors.VSplit : Cursors.HSplit; } }

		/// <summary>Shows where the bar would go while it is dragged.</summary>
		protected virtual void InvertRect(Rectangle rect)
		{
			Control c = this.Control;
			if (c != null)
				ControlPaint.FillReversibleRectangle(c.RectangleToScreen(rect), Color.Black);
		}

		protected virtual void InvertLine(Rectangle rect)
		{
			this.InvertRect(rect);
		}
	}
}

namespace Infragistics.Win
{
	/// <summary>The region of a bitmap's pixels that are not the transparent colour.</summary>
	public class ImageRegion : IDisposable
	{
		private Region region;

		public ImageRegion(Bitmap bitmap, Color transparentColor)
		{
			this.region = ImageManager.CreateBitmapRegion(bitmap, transparentColor);
		}

		public Region Region { get { return this.region; } }

		public void Dispose()
		{
			if (this.region != null)
			{
				this.region.Dispose();
				this.region = null;
			}
		}
	}
}
