// Stand-in for the Infragistics core (Infragistics.Win control bases): a plain replacement written from the
// callers in Infragistics.Win.UltraWinDock and Infragistics.Win.UltraWinMaskedEdit, not the maker's code. A
// control element fills its control, lays its children out before it draws, and takes the control's mouse
// events to the element under the mouse.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Infragistics.Win
{
	/// <summary>A control or component that owns control elements.</summary>
	public interface IUltraControl
	{
	}

	/// <summary>A control whose drawing and mouse handling go through a control element.</summary>
	public interface IUltraControlElement
	{
		ControlUIElementBase MainUIElement { get; }
	}

	/// <summary>A control that takes mouse messages forwarded by another window.</summary>
	public interface IReceiveMouseMessage
	{
		void MouseDown(MouseEventArgs e);
		void MouseMove(MouseEventArgs e);
		void MouseUp(MouseEventArgs e);
		void DoubleClick(MouseEventArgs e);
	}

	/// <summary>A control that takes key messages forwarded by another window.</summary>
	public interface IReceiveKeyMessage
	{
		void KeyDown(KeyEventArgs e);
		void KeyUp(KeyEventArgs e);
	}

	/// <summary>A form that belongs to another control (floating windows, drop-downs).</summary>
	public interface IOwnedForm
	{
		Control Owner { get; }
	}

	public class UIElementEventArgs : EventArgs
	{
		private readonly UIElement element;

		public UIElementEventArgs(UIElement element)
		{
			this.element = element;
		}

		public UIElement Element { get { return this.element; } }
	}

	public delegate void UIElementEventHandler(object sender, UIElementEventArgs e);

	/// <summary>The element at the top of a control's element tree; it covers the control's client area.</summary>
	public abstract class ControlUIElementBase : UIElement
	{
		private readonly Control control;
		private readonly IUltraControl ultraControl;
		private bool elementsChanged = true;
		private UIElement captureElement;
		private UIElement lastElementEntered;
		private UIElement mouseDownElement;

		protected ControlUIElementBase(Control control, IUltraControl ultraControl) : base(null)
		{
			this.control = control;
			this.ultraControl = ultraControl;
			if (control != null)
			{
				this.rectValue = control.ClientRectangle;
				control.MouseDown += this.OnControlMouseDown;
				control.MouseMove += this.OnControlMouseMove;
				control.MouseUp += this.OnControlMouseUp;
				control.MouseLeave += this.OnControlMouseLeave;
				control.MouseHover += this.OnControlMouseHover;
				control.DoubleClick += this.OnControlDoubleClick;
				control.Click += this.OnControlClick;
			}
		}

		public override Control Control { get { return this.control; } }

		public override ControlUIElementBase ControlElement { get { return this; } }

		public IUltraControl UltraControl { get { return this.ultraControl; } }

		public override bool Enabled { get { return this.control == null || this.control.Enabled; } }

		/// <summary>True while some element below needs its children laid out again.</summary>
		public bool ElementsChanged
		{
			get { return this.elementsChanged || this.ChildElementsDirty; }
			set { this.elementsChanged = value; }
		}

		public UIElement LastElementEntered { get { return this.lastElementEntered; } }

		internal UIElement CaptureElement { get { return this.captureElement; } }

		public Cursor CurrentCursor
		{
			get
			{
				for (UIElement e = this.lastElementEntered; e != null; e = e.Parent)
				{
					Cursor c = e.Cursor;
					if (c != null)
						return c;
				}
				return null;
			}
		}

		public override void DirtyChildElements(bool invalidate)
		{
			this.elementsChanged = true;
			base.DirtyChildElements(invalidate);
		}

		protected override void VerifyChildElements(ControlUIElementBase controlElement, bool recursive)
		{
			base.VerifyChildElements(controlElement, recursive || this.elementsChanged);
			this.elementsChanged = false;
		}

		/// <summary>Lays out and draws the whole element tree on the graphics.</summary>
		public void Draw(Graphics graphics, Rectangle invalidRectangle, bool doubleBuffer, AlphaBlendMode alphaBlendMode)
		{
			this.Draw(graphics, invalidRectangle, doubleBuffer, alphaBlendMode, Size.Empty);
		}

		public void Draw(Graphics graphics, Rectangle invalidRectangle, bool doubleBuffer, AlphaBlendMode alphaBlendMode, Size elementSize)
		{
			if (this.control != null)
				this.Rect = elementSize.IsEmpty ? this.control.ClientRectangle : new Rectangle(Point.Empty, elementSize);
			this.VerifyChildElements(true);
			this.DrawElement(graphics, invalidRectangle);
		}

		#region Mouse routing

		public void CaptureMouseForElement(UIElement element)
		{
			this.captureElement = element;
			if (this.control != null && element != null)
				this.control.Capture = true;
		}

		public void TerminateCapture()
		{
			UIElement old = this.captureElement;
			this.captureElement = null;
			if (this.control != null)
				this.control.Capture = false;
			if (old != null)
				old.RaiseCaptureAborted();
		}

		private UIElement Hit(Point pt)
		{
			if (this.ElementsChanged)
				this.VerifyChildElements(true);
			return this.ElementFromPoint(pt);
		}

		private void SetEntered(UIElement element)
		{
			if (element == this.lastElementEntered)
				return;
			UIElement old = this.lastElementEntered;
			this.lastElementEntered = element;
			if (old != null)
				old.RaiseMouseLeave();
			if (element != null)
				element.RaiseMouseEnter();
		}

		public void ProcessMouseDown(object sender, MouseEventArgs e)
		{
			UIElement element = this.Hit(e.Location);
			this.mouseDownElement = element;
			UIElement capture = null;
			for (UIElement el = element; el != null; el = el.Parent)
			{
				bool adjustable = el.PointInAdjustableArea(e.Location);
				if (el.RaiseMouseDown(e, adjustable, ref capture))
					break;
			}
			if (capture != null)
				this.CaptureMouseForElement(capture);
		}

		public void ProcessMouseMove(object sender, MouseEventArgs e)
		{
			if (this.captureElement != null)
			{
				this.captureElement.RaiseMouseMove(e);
				return;
			}
			UIElement element = this.Hit(e.Location);
			this.SetEntered(element);
			if (element != null)
				element.RaiseMouseMove(e);
		}

		public void ProcessMouseUp(object sender, MouseEventArgs e)
		{
			UIElement target = this.captureElement != null ? this.captureElement : this.Hit(e.Location);
			this.captureElement = null;
			for (UIElement el = target; el != null; el = el.Parent)
				if (el.RaiseMouseUp(e))
					break;
		}

		public void ProcessKeyDown(KeyEventArgs e)
		{
		}

		private void OnControlMouseDown(object sender, MouseEventArgs e) { this.ProcessMouseDown(sender, e); }
		private void OnControlMouseMove(object sender, MouseEventArgs e) { this.ProcessMouseMove(sender, e); }
		private void OnControlMouseUp(object sender, MouseEventArgs e) { this.ProcessMouseUp(sender, e); }
		private void OnControlMouseLeave(object sender, EventArgs e) { if (this.captureElement == null) this.SetEntered(null); }

		private void OnControlMouseHover(object sender, EventArgs e)
		{
			if (this.lastElementEntered != null)
				this.lastElementEntered.RaiseMouseHover();
		}

		private void OnControlClick(object sender, EventArgs e)
		{
			UIElement element = this.mouseDownElement;
			if (element != null)
				element.RaiseClick();
		}

		private void OnControlDoubleClick(object sender, EventArgs e)
		{
			UIElement element = this.mouseDownElement;
			if (element != null)
				element.RaiseDoubleClick(element.PointInAdjustableArea(this.control.PointToClient(Control.MousePosition)));
		}

		#endregion

		protected override void Dispose(bool disposing)
		{
			if (this.control != null)
			{
				this.control.MouseDown -= this.OnControlMouseDown;
				this.control.MouseMove -= this.OnControlMouseMove;
				this.control.MouseUp -= this.OnControlMouseUp;
				this.control.MouseLeave -= this.OnControlMouseLeave;
				this.control.MouseHover -= this.OnControlMouseHover;
				this.control.DoubleClick -= this.OnControlDoubleClick;
				this.control.Click -= this.OnControlClick;
			}
			base.Dispose(disposing);
		}
	}

	/// <summary>A control drawn by its control element.</summary>
	public abstract class UltraControlBase : Control, IUltraControl, IUltraControlElement
	{
		protected UltraControlBase()
		{
			this.SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.UserPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw, true);
		}

		/// <summary>The appearance values a preview image of a control is drawn with.</summary>
		public const AppearancePropFlags PreviewAppearanceFlags =
			AppearancePropFlags.BackColor | AppearancePropFlags.BackColor2 | AppearancePropFlags.BackGradientStyle
			| AppearancePropFlags.ForeColor | AppearancePropFlags.BorderColor;

		protected abstract ControlUIElementBase ControlUIElement { get; }

		ControlUIElementBase IUltraControlElement.MainUIElement { get { return this.ControlUIElement; } }

		private AppStyling.ComponentRole componentRole;
		private AppearancesCollection appearances;
		private ImageList imageList;
		private Color imageTransparentColor = Color.Transparent;
		private PropertyChangedEventHandler propertyChanged;

		public event PropertyChangedEventHandler PropertyChanged
		{
			add { this.propertyChanged += value; }
			remove { this.propertyChanged -= value; }
		}

		/// <summary>The application-styling role of the control (made on first use).</summary>
		public AppStyling.ComponentRole ComponentRole
		{
			get
			{
				if (this.componentRole == null)
					this.componentRole = this.CreateComponentRole();
				return this.componentRole;
			}
		}

		protected virtual AppStyling.ComponentRole CreateComponentRole() { return new AppStyling.ComponentRole(this); }

		/// <summary>The named appearances that the control's appearance properties may share.</summary>
		public AppearancesCollection Appearances
		{
			get
			{
				if (this.appearances == null)
					this.appearances = new AppearancesCollection(this);
				return this.appearances;
			}
		}

		public ImageList ImageList
		{
			get { return this.imageList; }
			set { this.imageList = value; this.Invalidate(); }
		}

		public Color ImageTransparentColor
		{
			get { return this.imageTransparentColor; }
			set { this.imageTransparentColor = value; this.Invalidate(); }
		}

		/// <summary>The control is drawn at its own size; it is not zoomed.</summary>
		protected virtual bool SupportsZooming { get { return false; } }

		protected float ZoomFactor { get { return 1f; } }

		protected void NotifyPropChange(object propId)
		{
			this.NotifyPropChange(propId, null);
		}

		/// <summary>Raises PropertyChanged for the property (and the sub-object change that caused it).</summary>
		protected void NotifyPropChange(object propId, Infragistics.Shared.PropChangeInfo trigger)
		{
			PropertyChangedEventHandler h = this.propertyChanged;
			if (h != null)
				h(this, new PropertyChangedEventArgs(new Infragistics.Shared.PropChangeInfo(this, propId, trigger)));
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			ControlUIElementBase element = this.ControlUIElement;
			if (element != null)
				element.Draw(e.Graphics, e.ClipRectangle, false, AlphaBlendMode.Disabled);
			base.OnPaint(e);
		}

		protected override void OnResize(EventArgs e)
		{
			ControlUIElementBase element = this.ControlUIElement;
			if (element != null)
			{
				element.Rect = this.ClientRectangle;
				element.DirtyChildElements(false);
			}
			base.OnResize(e);
			this.Invalidate();
		}
	}

	/// <summary>A component whose look may come from an application style.</summary>
	public abstract class UltraStylableComponent : Component, AppStyling.ISupportAppStyling
	{
		private AppStyling.ComponentRole componentRole;

		/// <summary>The application-styling role of the component (made on first use).</summary>
		public AppStyling.ComponentRole ComponentRole
		{
			get
			{
				if (this.componentRole == null)
					this.componentRole = this.CreateComponentRole();
				return this.componentRole;
			}
		}

		protected virtual AppStyling.ComponentRole CreateComponentRole() { return null; }
	}

	/// <summary>A container control created and owned by a component manager (the dock areas).</summary>
	public abstract class ManagedContainerControlBase : ContainerControl, IUltraControlElement
	{
		private UltraComponentControlManagerBase owner;

		protected ManagedContainerControlBase()
		{
			this.SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.UserPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw, true);
		}

		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public UltraComponentControlManagerBase Owner
		{
			get { return this.owner; }
			set
			{
				if (this.owner == value)
					return;
				this.owner = value;
				this.OwnerChanged();
				if (value != null)
					value.InternalManagedControlInitialized(this);
			}
		}

		protected virtual void OwnerChanged() { }

		private Infragistics.Shared.SubObjectPropChangeEventHandler subObjectPropChangeHandler;

		/// <summary>Handler the control hooks into the sub-objects it shows.</summary>
		protected Infragistics.Shared.SubObjectPropChangeEventHandler SubObjectPropChangeHandler
		{
			get
			{
				if (this.subObjectPropChangeHandler == null)
					this.subObjectPropChangeHandler = new Infragistics.Shared.SubObjectPropChangeEventHandler(this.OnSubObjectPropChanged);
				return this.subObjectPropChangeHandler;
			}
		}

		protected virtual void OnSubObjectPropChanged(Infragistics.Shared.PropChangeInfo propChange) { }

		protected abstract ControlUIElementBase ControlUIElement { get; }

		ControlUIElementBase IUltraControlElement.MainUIElement { get { return this.ControlUIElement; } }

		public ControlUIElementBase MainUIElement { get { return this.ControlUIElement; } }

		protected override void OnPaint(PaintEventArgs e)
		{
			ControlUIElementBase element = this.ControlUIElement;
			if (element != null)
				element.Draw(e.Graphics, e.ClipRectangle, false, AlphaBlendMode.Disabled);
			base.OnPaint(e);
		}

		protected override void OnLayout(LayoutEventArgs e)
		{
			ControlUIElementBase element = this.ControlUIElement;
			if (element != null)
			{
				element.Rect = this.ClientRectangle;
				element.VerifyChildElements(true);
			}
			base.OnLayout(e);
		}

		protected override void OnResize(EventArgs e)
		{
			ControlUIElementBase element = this.ControlUIElement;
			if (element != null)
			{
				element.Rect = this.ClientRectangle;
				element.DirtyChildElements(false);
			}
			base.OnResize(e);
			this.Invalidate();
		}
	}

	public class PropertyChangedEventArgs : EventArgs
	{
		private readonly Infragistics.Shared.PropChangeInfo changeInfo;

		public PropertyChangedEventArgs(Infragistics.Shared.PropChangeInfo changeInfo)
		{
			this.changeInfo = changeInfo;
		}

		public Infragistics.Shared.PropChangeInfo ChangeInfo { get { return this.changeInfo; } }
	}

	public delegate void PropertyChangedEventHandler(object sender, PropertyChangedEventArgs e);

	/// <summary>A component that creates and looks after controls on a host control (the dock manager).</summary>
	public abstract class UltraComponentControlManagerBase : UltraStylableComponent, IUltraControl
	{
		private bool enabled = true;
		private bool visible = true;
		private DefaultableBoolean useFlatMode = DefaultableBoolean.Default;
		private DefaultableBoolean useOsThemes = DefaultableBoolean.Default;
		private AlphaBlendMode alphaBlendMode = AlphaBlendMode.Optimized;
		private PropertyChangedEventHandler propertyChanged;
		private Cursor cursor;
		private int updateCount;
		private TextRenderingMode textRenderingMode = TextRenderingMode.Default;
		private UIElementEventHandler mouseEnterElement;
		private UIElementEventHandler mouseLeaveElement;

		protected UltraComponentControlManagerBase() { }

		public event PropertyChangedEventHandler PropertyChanged
		{
			add { this.propertyChanged += value; }
			remove { this.propertyChanged -= value; }
		}

		public event UIElementEventHandler MouseEnterElement
		{
			add { this.mouseEnterElement += value; }
			remove { this.mouseEnterElement -= value; }
		}

		public event UIElementEventHandler MouseLeaveElement
		{
			add { this.mouseLeaveElement += value; }
			remove { this.mouseLeaveElement -= value; }
		}

		[DefaultValue(true)]
		public virtual bool Enabled
		{
			get { return this.enabled; }
			set
			{
				if (this.enabled == value)
					return;
				this.enabled = value;
				this.ChangeControlsEnabledState();
			}
		}

		[DefaultValue(true)]
		public virtual bool Visible
		{
			get { return this.visible; }
			set
			{
				if (this.visible == value)
					return;
				this.visible = value;
				this.ChangeControlsVisibleState();
			}
		}

		public virtual DefaultableBoolean UseFlatMode
		{
			get { return this.useFlatMode; }
			set { this.useFlatMode = value; this.InvalidateControls(); }
		}

		public virtual DefaultableBoolean UseOsThemes
		{
			get { return this.useOsThemes; }
			set { this.useOsThemes = value; this.InvalidateControls(); }
		}

		public virtual AlphaBlendMode AlphaBlendMode
		{
			get { return this.alphaBlendMode; }
			set { this.alphaBlendMode = value; this.InvalidateControls(); }
		}

		public new bool DesignMode { get { return base.DesignMode; } }

		public bool UseFlatModeResolved { get { return this.useFlatMode == DefaultableBoolean.True; } }

		public bool UseOsThemesResolved { get { return this.useOsThemes != DefaultableBoolean.False; } }

		[DefaultValue(TextRenderingMode.Default)]
		public TextRenderingMode TextRenderingMode
		{
			get { return this.textRenderingMode; }
			set { this.textRenderingMode = value; this.InvalidateControls(); }
		}

		/// <summary>The cursor shown over the component's controls (none: the controls' own).</summary>
		public virtual Cursor Cursor
		{
			get { return this.cursor; }
			set { this.cursor = value; }
		}

		protected bool ShouldSerializeCursor() { return this.cursor != null; }

		/// <summary>True between BeginUpdate and the matching EndUpdate.</summary>
		public bool IsUpdating { get { return this.updateCount > 0; } }

		public void BeginUpdate() { this.updateCount++; }

		/// <summary>Ends an update; the last one redraws the controls.</summary>
		public void EndUpdate()
		{
			if (this.updateCount > 0 && --this.updateCount == 0)
			{
				this.DirtyChildElements();
				this.InvalidateControls();
			}
		}

		/// <summary>Tells the designer that the component changed (no designer at run time).</summary>
		protected void NotifyDesignEnvironmentOfChange()
		{
			System.ComponentModel.Design.IComponentChangeService changes =
				this.GetService(typeof(System.ComponentModel.Design.IComponentChangeService)) as System.ComponentModel.Design.IComponentChangeService;
			if (changes != null)
				changes.OnComponentChanged(this, null, null, null);
		}

		protected void NotifyPropChange(object propId)
		{
			this.NotifyPropChange(propId, null);
		}

		/// <summary>Raises PropertyChanged for the property (and the sub-object change that caused it).</summary>
		protected void NotifyPropChange(object propId, Infragistics.Shared.PropChangeInfo trigger)
		{
			this.OnPropertyChanged(new PropertyChangedEventArgs(new Infragistics.Shared.PropChangeInfo(this, propId, trigger)));
		}

		/// <summary>Creates a control of the type through the designer host; null when there is none.</summary>
		protected Control CreateControl(Type type, string name)
		{
			System.ComponentModel.Design.IDesignerHost host =
				this.GetService(typeof(System.ComponentModel.Design.IDesignerHost)) as System.ComponentModel.Design.IDesignerHost;
			if (host == null)
				return null;
			return host.CreateComponent(type, name) as Control;
		}

		protected virtual void ChangeControlsEnabledState() { }
		protected virtual void ChangeControlsVisibleState() { }
		protected virtual void InvalidateControls() { }
		protected virtual void DirtyChildElements() { }
		protected virtual void ManagedControlInitialized(Control control) { }

		internal void InternalManagedControlInitialized(Control control) { this.ManagedControlInitialized(control); }

		protected virtual void OnPropertyChanged(PropertyChangedEventArgs e)
		{
			PropertyChangedEventHandler h = this.propertyChanged;
			if (h != null)
				h(this, e);
		}

		protected virtual void OnMouseEnterElement(UIElementEventArgs e)
		{
			UIElementEventHandler h = this.mouseEnterElement;
			if (h != null)
				h(this, e);
		}

		protected virtual void OnMouseLeaveElement(UIElementEventArgs e)
		{
			UIElementEventHandler h = this.mouseLeaveElement;
			if (h != null)
				h(this, e);
		}

		internal void FireMouseEnterElement(UIElement element) { this.OnMouseEnterElement(new UIElementEventArgs(element)); }
		internal void FireMouseLeaveElement(UIElement element) { this.OnMouseLeaveElement(new UIElementEventArgs(element)); }
	}

	/// <summary>
	/// Application settings kept per component under a settings key. Mono's settings provider
	/// ignores the key, so each value is kept under a name that begins with it.
	/// </summary>
	public abstract class UltraApplicationSettingsBase : System.Configuration.ApplicationSettingsBase
	{
		private readonly string key;

		protected UltraApplicationSettingsBase(IComponent owner, string settingsKey) : base(owner, settingsKey)
		{
			this.key = settingsKey + ".";
			foreach (System.Configuration.SettingsProperty property in new System.Collections.ArrayList(this.Properties))
				this.Properties.Add(new System.Configuration.SettingsProperty(property) { Name = this.key + property.Name });
		}

		public override object this[string propertyName]
		{
			get { return base[this.key + propertyName]; }
			set { base[this.key + propertyName] = value; }
		}
	}
}
