// Stand-in for the Infragistics core (Infragistics.Win UI elements): a plain renderer written from the
// callers in Infragistics.Win.UltraWinDock and Infragistics.Win.UltraWinMaskedEdit, not the maker's code. An
// element is a rectangle of a control with child elements; PositionChildElements lays the children out,
// drawing goes through System.Drawing, and the control element routes the control's mouse messages to the
// element under the mouse.
using System;
using System.Collections;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Windows.Forms;

namespace Infragistics.Win
{
	public enum UIElementBorderStyle
	{
		Default = 0, None, Solid, SolidBold, Inset, InsetSoft, Raised, RaisedSoft, RaisedSolid, RecessedSoft,
		RecessedSolid, Etched, Dashed, Dotted, Double, Rounded, Rounded4, Rounded5Filled, RoundedSoft, Square,
		TwoColor, WindowsVista,
	}

	public enum UIElementButtonStyle
	{
		Default = 0, Button, Button3D, Button3DOldStyle, ButtonSoft, Flat, FlatBorderless, FlatBorders,
		Office2003, Office2003ToolbarButton, Office2007, Office2007RibbonButton, Office2010, PopupBorderless,
		VS2005FormDialogButton, VisualStudio2005Button, WindowsVistaButton, WindowsXPCommand, ScenicRibbonButton,
	}

	[Flags]
	public enum UIElementButtonState
	{
		None = 0, MouseOver = 1, MouseDownAndOver = 2, Pressed = 4, StateButtonDown = 8, HotTracked = 16,
		ActiveAndHotTracked = 32,
	}

	public enum AlphaBlendMode { Optimized = 0, Standard, Disabled, OpaqueAlphaOnly }

	/// <summary>Widths of the four borders of an element.</summary>
	public struct UIElementBorderWidths
	{
		public int Left;
		public int Top;
		public int Right;
		public int Bottom;

		public UIElementBorderWidths(int left, int top, int right, int bottom)
		{
			this.Left = left; this.Top = top; this.Right = right; this.Bottom = bottom;
		}
	}

	/// <summary>Limits of a splitter-like adjustment, in the coordinates of the element's control; maxDeltaLeft and maxDeltaUp are negative.</summary>
	public struct UIElementAdjustmentRangeParams
	{
		public int maxDeltaLeft;
		public int maxDeltaRight;
		public int maxDeltaUp;
		public int maxDeltaDown;
		public int deltaInitialX;
		public int deltaInitialY;
		public Rectangle upDownAdjustmentBar;
		public Rectangle leftRightAdjustmentBar;
	}

	/// <summary>What an element draws with: the graphics, the area to draw and the resolved appearance.</summary>
	public struct UIElementDrawParams
	{
		private Graphics graphics;
		private Rectangle invalidRect;
		private UIElement element;
		public AppearanceData AppearanceData;
		private bool usesThemes;

		public UIElementDrawParams(UIElement element, DrawCache drawCache, Rectangle invalidRect, ref AppearanceData appearance,
			bool drawBorders, bool usesThemes, bool isPrinting)
			: this(drawCache.Graphics, invalidRect, element)
		{
			this.AppearanceData = appearance;
			this.usesThemes = usesThemes;
		}

		internal UIElementDrawParams(Graphics graphics, Rectangle invalidRect, UIElement element)
		{
			this.graphics = graphics;
			this.invalidRect = invalidRect;
			this.element = element;
			this.AppearanceData = new AppearanceData();
			this.usesThemes = false;
		}

		public Graphics Graphics { get { return this.graphics; } }
		public Rectangle InvalidRect { get { return this.invalidRect; } }
		public UIElement Element { get { return this.element; } }
		public bool UsesThemes { get { return this.usesThemes; } }

		public Brush CreateSolidBrush(Color color)
		{
			return new SolidBrush(color);
		}

		public Color GetAlphaBlendColor(Color color)
		{
			return color;
		}

		public Pen CreatePen(Color color)
		{
			return new Pen(color);
		}

		public void DrawBorders(UIElementBorderStyle borderStyle, Border3DSide sides, Color borderColor, Rectangle rect, Rectangle clipRect)
		{
			DrawUtility.DrawBorders(this.graphics, rect, borderStyle, sides, borderColor);
		}

		public void DrawBorders(UIElementBorderStyle borderStyle, Border3DSide sides, Rectangle rect)
		{
			Color c = this.AppearanceData.BorderColor.IsEmpty ? SystemColors.ControlDark : this.AppearanceData.BorderColor;
			DrawUtility.DrawBorders(this.graphics, rect, borderStyle, sides, c);
		}

		public void DrawBackColor(Rectangle rect)
		{
			DrawUtility.DrawBackColor(this.graphics, rect, ref this.AppearanceData);
		}
	}

	/// <summary>Graphics to draw an element on (drawn straight on the given graphics here).</summary>
	public class DrawCache : IDisposable
	{
		private readonly Graphics graphics;

		public DrawCache(Graphics graphics, UIElement element, AlphaBlendMode alphaBlendMode, bool doubleBuffer)
		{
			this.graphics = graphics;
		}

		public Graphics Graphics { get { return this.graphics; } }

		/// <summary>How far a button's image moves while the button is pressed.</summary>
		public static Size GetButtonImageOffset(UIElementButtonState state, UIElementButtonStyle style, UIElementButtonType type, bool isVertical)
		{
			if ((state & (UIElementButtonState.Pressed | UIElementButtonState.MouseDownAndOver)) != 0
				&& style != UIElementButtonStyle.Flat && style != UIElementButtonStyle.FlatBorderless && style != UIElementButtonStyle.Office2007)
				return new Size(1, 1);
			return Size.Empty;
		}

		public void Dispose() { }
	}

	/// <summary>The child elements of an element.</summary>
	public class UIElementsCollection : ArrayList
	{
		public UIElementsCollection() : base(4) { }

		public UIElementsCollection(int capacity) : base(Math.Max(0, capacity)) { }

		public new UIElement this[int index]
		{
			get { return (UIElement)base[index]; }
			set { base[index] = value; }
		}

		public UIElement[] All { get { return (UIElement[])this.ToArray(typeof(UIElement)); } }
	}

	/// <summary>A rectangle of a control that draws itself and its child elements.</summary>
	public abstract class UIElement : IDisposable
	{
		private UIElement parent;
		protected Rectangle rectValue;
		private object primaryContext;
		private bool childElementsDirty = true;
		private bool disposed;
		protected UIElementsCollection childElementsCollection;

		protected UIElement(UIElement parent)
		{
			this.parent = parent;
		}

		protected UIElement(UIElement parent, object primaryContext) : this(parent)
		{
			this.primaryContext = primaryContext;
		}

		#region Tree

		public UIElement Parent
		{
			get { return this.parent; }
			set { this.parent = value; }
		}

		public virtual UIElementsCollection ChildElements
		{
			get
			{
				if (this.childElementsCollection == null)
					this.childElementsCollection = new UIElementsCollection();
				return this.childElementsCollection;
			}
		}

		public bool HasChildElements
		{
			get { return this.childElementsCollection != null && this.childElementsCollection.Count > 0; }
		}

		/// <summary>The control element at the top of the element tree.</summary>
		public virtual ControlUIElementBase ControlElement
		{
			get
			{
				UIElement e = this;
				while (e.parent != null)
					e = e.parent;
				return e as ControlUIElementBase;
			}
		}

		public virtual Control Control
		{
			get
			{
				ControlUIElementBase c = this.ControlElement;
				return c == null || c == this ? null : c.Control;
			}
		}

		public virtual object PrimaryContext
		{
			get { return this.primaryContext; }
			set { this.primaryContext = value; }
		}

		/// <summary>The primary context of this element or an ancestor that is of the given type.</summary>
		public object GetContext(Type type, bool checkParentElementContexts)
		{
			for (UIElement e = this; e != null; e = e.parent)
			{
				object c = e.primaryContext;
				if (c != null && (type == null || type.IsInstanceOfType(c)))
					return c;
				if (!checkParentElementContexts)
					break;
			}
			return null;
		}

		public object GetContext(Type type) { return this.GetContext(type, false); }

		/// <summary>Whether the context is this element's (or, if asked, an ancestor's) primary context.</summary>
		public bool HasContext(object context, bool checkParentElementContexts)
		{
			for (UIElement e = this; e != null; e = e.parent)
			{
				if (e.primaryContext != null && e.primaryContext.Equals(context))
					return true;
				if (!checkParentElementContexts)
					break;
			}
			return false;
		}

		protected void SetParent(UIElement newParent)
		{
			this.parent = newParent;
		}

		/// <summary>The working area of the screen that holds most of the rectangle.</summary>
		public static Rectangle GetDeskTopWorkArea(Rectangle rect)
		{
			return Screen.FromRectangle(rect).WorkingArea;
		}

		public object GetContext() { return this.primaryContext; }

		/// <summary>This element or its nearest ancestor of the given type (a hit tab item, which has no child elements, is itself "in" a tab item).</summary>
		public UIElement GetAncestor(Type type)
		{
			for (UIElement e = this; e != null; e = e.parent)
				if (type.IsInstanceOfType(e))
					return e;
			return null;
		}

		public UIElement GetDescendant(Type type)
		{
			return this.GetDescendant(type, null);
		}

		public UIElement GetDescendant(Type type, object context)
		{
			if (this.childElementsCollection == null)
				return null;
			foreach (UIElement child in this.childElementsCollection)
			{
				if (type.IsInstanceOfType(child) && (context == null || child.primaryContext == context))
					return child;
				UIElement found = child.GetDescendant(type, context);
				if (found != null)
					return found;
			}
			return null;
		}

		public static UIElement ExtractExistingElement(ArrayList elements, Type type, bool remove, object context)
		{
			if (elements == null)
				return null;
			for (int i = 0; i < elements.Count; i++)
			{
				UIElement e = elements[i] as UIElement;
				if (e != null && e.GetType() == type && object.Equals(e.primaryContext, context))
				{
					if (remove)
						elements.RemoveAt(i);
					return e;
				}
			}
			return null;
		}

		/// <summary>Takes the first element of the type out of a list of old child elements for reuse.</summary>
		public static UIElement ExtractExistingElement(ArrayList elements, Type type, bool remove)
		{
			if (elements == null)
				return null;
			for (int i = 0; i < elements.Count; i++)
			{
				UIElement e = elements[i] as UIElement;
				if (e != null && e.GetType() == type)
				{
					if (remove)
						elements.RemoveAt(i);
					return e;
				}
			}
			return null;
		}

		/// <summary>The deepest visible element that contains the point.</summary>
		public UIElement ElementFromPoint(Point point)
		{
			return this.ElementFromPoint(point, false);
		}

		public UIElement ElementFromPoint(Point point, bool ignoreClipping)
		{
			if (!this.rectValue.Contains(point))
				return null;
			if (this.childElementsCollection != null)
			{
				for (int i = this.childElementsCollection.Count - 1; i >= 0; i--)
				{
					UIElement found = this.childElementsCollection[i].ElementFromPoint(point, ignoreClipping);
					if (found != null)
						return found;
				}
			}
			return this;
		}

		#endregion

		#region Layout

		public virtual Rectangle Rect
		{
			get { return this.rectValue; }
			set
			{
				if (value == this.rectValue)
					return;
				if (value.Size != this.rectValue.Size)
					this.childElementsDirty = true;
				else if (this.childElementsCollection != null)
				{
					int dx = value.X - this.rectValue.X, dy = value.Y - this.rectValue.Y;
					foreach (UIElement child in this.childElementsCollection)
						child.Offset(dx, dy);
				}
				this.rectValue = value;
			}
		}

		public virtual Rectangle RectInsideBorders
		{
			get
			{
				UIElementBorderWidths w = this.GetBorderWidths(this.BorderStyle, this.BorderSides);
				Rectangle r = this.rectValue;
				r.X += w.Left;
				r.Y += w.Top;
				r.Width = Math.Max(0, r.Width - w.Left - w.Right);
				r.Height = Math.Max(0, r.Height - w.Top - w.Bottom);
				return r;
			}
		}

		public virtual Rectangle ClipRect
		{
			get
			{
				Rectangle r = this.rectValue;
				if (this.parent != null)
					r.Intersect(this.parent.ClipRect);
				return r;
			}
		}

		protected virtual Rectangle ClipRectChildren { get { return this.RectInsideBorders; } }
		protected virtual bool ClipSelf { get { return false; } }
		protected virtual bool ClipChildren { get { return false; } }

		public void Offset(int deltaX, int deltaY)
		{
			this.Offset(deltaX, deltaY, true);
		}

		public void Offset(int deltaX, int deltaY, bool recursive)
		{
			this.rectValue.Offset(deltaX, deltaY);
			if (recursive && this.childElementsCollection != null)
				foreach (UIElement child in this.childElementsCollection)
					child.Offset(deltaX, deltaY, true);
		}

		public void Offset(Size offset) { this.Offset(offset.Width, offset.Height, true); }
		public void Offset(Point offset) { this.Offset(offset.X, offset.Y, true); }

		public bool ChildElementsDirty { get { return this.childElementsDirty; } }

		/// <summary>Marks the children for layout before the next draw or verify.</summary>
		public void DirtyChildElements()
		{
			this.DirtyChildElements(true);
		}

		public virtual void DirtyChildElements(bool invalidate)
		{
			this.childElementsDirty = true;
			ControlUIElementBase c = this.ControlElement;
			if (c != null && c != this)
				c.ElementsChanged = true;
			if (invalidate)
				this.Invalidate();
		}

		/// <summary>Lays the child elements out (the element's own work).</summary>
		protected virtual void PositionChildElements() { }

		public void VerifyChildElements() { this.VerifyChildElements(false); }

		public void VerifyChildElements(bool recursive)
		{
			this.VerifyChildElements(this.ControlElement, recursive);
		}

		protected virtual void VerifyChildElements(ControlUIElementBase controlElement, bool recursive)
		{
			if (this.childElementsDirty)
			{
				this.childElementsDirty = false;
				this.PositionChildElements();
				// the children were placed again, so their own children are laid out again too
				if (this.childElementsCollection != null)
					foreach (UIElement child in this.childElementsCollection.All)
						child.childElementsDirty = true;
				recursive = true;
			}
			if (recursive && this.childElementsCollection != null)
				foreach (UIElement child in this.childElementsCollection.All)
					child.VerifyChildElements(controlElement, true);
		}

		internal void InternalVerify(ControlUIElementBase controlElement, bool recursive)
		{
			this.VerifyChildElements(controlElement, recursive);
		}

		#endregion

		#region Appearance and state

		public virtual UIElementBorderStyle BorderStyle { get { return UIElementBorderStyle.None; } }

		public virtual Border3DSide BorderSides { get { return Border3DSide.All; } }

		public virtual UIElementBorderWidths GetBorderWidths(UIElementBorderStyle style, Border3DSide sides)
		{
			return DrawUtility.CalculateBorderWidths(style, sides, this);
		}

		public virtual AppStyling.UIRole UIRole { get { return null; } }

		/// <summary>The application-styling role of the element's control.</summary>
		public AppStyling.ComponentRole GetComponentRole()
		{
			AppStyling.ISupportAppStyling styled = this.Control as AppStyling.ISupportAppStyling;
			return styled == null ? null : styled.ComponentRole;
		}

		public virtual bool Enabled
		{
			get { return this.parent == null || this.parent.Enabled; }
		}

		public virtual bool IsElementDrawn { get { return true; } }

		public virtual RightToLeft RightToLeft
		{
			get
			{
				Control c = this.Control;
				return c == null ? RightToLeft.No : c.RightToLeft;
			}
		}

		/// <summary>Carries out a keyboard action of the element; true when it was done.</summary>
		protected virtual bool PerformKeyAction(Enum actionCode, bool shift, bool control) { return false; }

		public virtual Cursor Cursor { get { return null; } }

		protected virtual void InitAppearance(ref AppearanceData appearance, ref AppearancePropFlags requestedProps)
		{
			if (this.parent != null)
				this.parent.InitAppearance(ref appearance, ref requestedProps);
			else
			{
				Control c = this.Control;
				if (c != null)
				{
					if ((requestedProps & AppearancePropFlags.BackColor) != 0) appearance.BackColor = c.BackColor;
					if ((requestedProps & AppearancePropFlags.ForeColor) != 0) appearance.ForeColor = c.ForeColor;
				}
			}
		}

		/// <summary>Resolves the element's appearance for the requested values.</summary>
		public void ResolveAppearance(ref AppearanceData appearance, ref AppearancePropFlags requestedProps)
		{
			this.InitAppearance(ref appearance, ref requestedProps);
		}

		internal void InternalInitAppearance(ref AppearanceData appearance, ref AppearancePropFlags requestedProps)
		{
			this.InitAppearance(ref appearance, ref requestedProps);
		}

		#endregion

		#region Drawing

		public void Invalidate()
		{
			Control c = this.Control;
			if (c != null && !c.IsDisposed)
				c.Invalidate(this.rectValue);
		}

		public void Invalidate(bool invalidateChildren)
		{
			this.Invalidate();
		}

		private bool isDrawing;

		/// <summary>True while the element is being drawn.</summary>
		public bool IsDrawing { get { return this.isDrawing; } }

		/// <summary>True while this element holds the mouse capture of its control.</summary>
		public bool HasCapture
		{
			get
			{
				ControlUIElementBase c = this.ControlElement;
				return c != null && c.CaptureElement == this;
			}
		}

		/// <summary>Lays out and draws the element and its children on the graphics.</summary>
		public void Draw(Graphics graphics, Rectangle invalidRect, bool doubleBuffer, AlphaBlendMode alphaBlendMode)
		{
			this.VerifyChildElements(true);
			this.DrawElement(graphics, invalidRect);
		}

		/// <summary>Draws the element and its children on the graphics.</summary>
		public void DrawElement(Graphics graphics, Rectangle invalidRect)
		{
			bool wasDrawing = this.isDrawing;
			this.isDrawing = true;
			try
			{
				this.DrawElementCore(graphics, invalidRect);
			}
			finally
			{
				this.isDrawing = wasDrawing;
			}
		}

		private void DrawElementCore(Graphics graphics, Rectangle invalidRect)
		{
			if (!this.IsElementDrawn || this.rectValue.Width <= 0 || this.rectValue.Height <= 0)
				return;
			if (!invalidRect.IsEmpty && !invalidRect.IntersectsWith(this.rectValue))
				return;
			UIElementDrawParams drawParams = new UIElementDrawParams(graphics, invalidRect, this);
			AppearancePropFlags requested = AppearancePropFlags.AllRender;
			this.InitAppearance(ref drawParams.AppearanceData, ref requested);
			Region oldClip = null;
			if (this.ClipSelf)
			{
				oldClip = graphics.Clip;
				graphics.SetClip(this.rectValue, CombineMode.Intersect);
			}
			try
			{
				if (!this.DrawTheme(ref drawParams))
				{
					this.DrawBackColor(ref drawParams);
					this.DrawImageBackground(ref drawParams);
					this.DrawBorders(ref drawParams);
				}
				this.DrawImage(ref drawParams);
				this.DrawForeground(ref drawParams);
				this.DrawChildElements(ref drawParams);
			}
			finally
			{
				if (oldClip != null)
					graphics.Clip = oldClip;
			}
		}

		protected virtual bool DrawTheme(ref UIElementDrawParams drawParams) { return false; }

		protected virtual void DrawBackColor(ref UIElementDrawParams drawParams)
		{
			drawParams.DrawBackColor(this.rectValue);
		}

		protected virtual void DrawImageBackground(ref UIElementDrawParams drawParams)
		{
			Image img = drawParams.AppearanceData.ImageBackground;
			if (img != null)
				drawParams.Graphics.DrawImage(img, this.rectValue);
		}

		protected virtual void DrawBorders(ref UIElementDrawParams drawParams)
		{
			UIElementBorderStyle style = this.BorderStyle;
			if (style != UIElementBorderStyle.None && style != UIElementBorderStyle.Default)
				drawParams.DrawBorders(style, this.BorderSides, this.rectValue);
		}

		protected virtual void DrawImage(ref UIElementDrawParams drawParams) { }

		protected virtual void DrawForeground(ref UIElementDrawParams drawParams) { }

		protected virtual void DrawFocus(ref UIElementDrawParams drawParams) { }

		protected virtual void DrawChildElements(ref UIElementDrawParams drawParams)
		{
			if (this.childElementsCollection == null)
				return;
			Graphics g = drawParams.Graphics;
			Region oldClip = null;
			if (this.ClipChildren)
			{
				oldClip = g.Clip;
				g.SetClip(this.ClipRectChildren, CombineMode.Intersect);
			}
			try
			{
				foreach (UIElement child in this.childElementsCollection)
					child.DrawElement(g, drawParams.InvalidRect);
			}
			finally
			{
				if (oldClip != null)
					g.Clip = oldClip;
			}
		}

		protected virtual ImageAttributes GetImageAttributes(ref UIElementDrawParams drawParams) { return null; }

		#endregion

		#region Mouse and adjustment

		public virtual bool Adjustable { get { return false; } }

		public virtual bool PointInAdjustableArea(Point point) { return this.Adjustable && this.rectValue.Contains(point); }

		public virtual Cursor GetAdjustableCursor(Point point) { return null; }

		public virtual void GetAdjustmentRange(Point point, out UIElementAdjustmentRangeParams range)
		{
			range = new UIElementAdjustmentRangeParams();
		}

		public virtual void ApplyAdjustment(Point delta) { }

		public virtual void OnElementAdjustmentAborted() { }

		protected virtual bool WantsMouseHoverNotification { get { return false; } }

		protected virtual bool OnMouseDown(MouseEventArgs e, bool adjustableArea, ref UIElement captureMouseForElement)
		{
			return false;
		}

		protected virtual bool OnMouseUp(MouseEventArgs e) { return false; }
		protected virtual void OnMouseMove(MouseEventArgs e) { }
		protected virtual void OnMouseEnter() { }
		protected virtual void OnMouseLeave() { }
		protected virtual void OnMouseHover() { }
		protected virtual void OnClick() { }
		protected virtual void OnDoubleClick(bool adjustableArea) { }
		protected virtual void OnCaptureAborted() { }

		internal bool RaiseMouseDown(MouseEventArgs e, bool adjustableArea, ref UIElement capture) { return this.OnMouseDown(e, adjustableArea, ref capture); }
		internal bool RaiseMouseUp(MouseEventArgs e) { return this.OnMouseUp(e); }
		internal void RaiseMouseMove(MouseEventArgs e) { this.OnMouseMove(e); }
		internal void RaiseMouseEnter() { this.OnMouseEnter(); }
		internal void RaiseMouseLeave() { this.OnMouseLeave(); }
		internal void RaiseMouseHover() { if (this.WantsMouseHoverNotification) this.OnMouseHover(); }
		internal void RaiseClick() { this.OnClick(); }
		internal void RaiseDoubleClick(bool adjustableArea) { this.OnDoubleClick(adjustableArea); }
		internal void RaiseCaptureAborted() { this.OnCaptureAborted(); }

		#endregion

		public bool Disposed { get { return this.disposed; } }

		protected virtual void Dispose(bool disposing)
		{
			if (this.childElementsCollection != null)
			{
				foreach (UIElement child in this.childElementsCollection)
					child.Dispose();
				this.childElementsCollection = null;
			}
		}

		public void Dispose()
		{
			if (this.disposed)
				return;
			this.disposed = true;
			this.Dispose(true);
		}
	}
}
