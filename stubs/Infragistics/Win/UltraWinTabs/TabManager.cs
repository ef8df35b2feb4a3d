// Stand-in for the Infragistics core (Infragistics.Win.UltraWinTabs): a plain tab strip written from the
// callers in Infragistics.Win.UltraWinDock, not the maker's code. The tab manager measures the visible tabs
// of its provider in one row (or column), lays them out in a tab area element, draws them through
// System.Drawing and selects a tab when it is clicked (or, for a provider that auto-selects, when the mouse
// rests on it).
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Imaging;
using System.Windows.Forms;
using Infragistics.Shared;
using Infragistics.Win.AppStyling;

namespace Infragistics.Win.UltraWinTabs
{
	public enum TabStyle
	{
		Default = 0, Standard, Flat, UltraFlat, VisualStudio, VisualStudio2005, Office2007, ObjectTab, PropertyPage,
		PropertyPageSelected, IE7, Normal = Standard,
	}

	public enum TabSizing { Default = 0, AutoSize, Compressed, Fixed, Justified, SizeToFit, TabsPerRow, Variable = AutoSize }

	[Flags]
	public enum TabState { Normal = 0, Hot = 1, Selected = 2, Active = 4, HotTracked = Hot, HotTracking = Hot, Hovered = Hot, ActiveState = Active }

	public enum TabOrientation { Default = 0, TopLeft, TopRight, BottomLeft, BottomRight, LeftTop, LeftBottom, RightTop, RightBottom }

	public enum TabLayoutStyle
	{
		SingleRowAutoSize = 0, SingleRowCompressed, SingleRowFixed, SingleRowJustified, SingleRowSizeToFit, SingleRowTabsPerRow,
	}

	public enum TextOrientation { Default = 0, Horizontal, VerticalLeftFacing, VerticalRightFacing, VerticalLeftFacing2010, VerticalRightFacing2010 }

	public enum TabLocation { Top = 0, Bottom, Left, Right }

	public enum MultiRowSelectionStyle { Default = 0 }

	public enum ScrollArrowStyle { Default = 0 }

	public enum TabScrollButtons { Auto = 0, None, Always }

	public enum ScrollButtonTypes { Auto = 0, None }

	/// <summary>A tab shown by a tab manager.</summary>
	public interface ITabItem
	{
		bool AllowMoving { get; }
		bool Enabled { get; }
		int FixedWidth { get; }
		bool HotTrack { get; }
		Size ImageSize { get; }
		int Index { get; }
		object Tag { get; set; }
		string Text { get; }
		string ToolTipText { get; }
		bool Visible { get; }
		void ResolveAppearance(TabState state, ref AppearanceData appearance, ref AppearancePropFlags requestedProps);
		AccessibleObject AccessibilityObject { get; }
	}

	/// <summary>What a tab manager asks of the object whose tabs it shows.</summary>
	public interface ITabProvider
	{
		bool AllowTabMoving { get; }
		bool AutoSelect { get; }
		int AutoSelectDelay { get; }
		System.Drawing.Text.HotkeyPrefix HotkeyPrefix { get; }
		bool HotTrack { get; }
		ImageList ImageList { get; }
		Size ImageSize { get; }
		Color ImageTransparentColor { get; }
		DefaultableInteger InterRowSpacing { get; }
		DefaultableInteger InterTabSpacing { get; }
		Size MaxAvailableTabAreaSize { get; }
		int MaxTabWidth { get; }
		int MaxVisibleTabRows { get; }
		int MinTabWidth { get; }
		MultiRowSelectionStyle MultiRowSelectionStyle { get; }
		ScaleImage ScaleImages { get; }
		ScrollArrowStyle ScrollArrowStyle { get; }
		TabScrollButtons ScrollButtons { get; }
		UIElementButtonStyle ScrollButtonStyle { get; }
		ScrollButtonTypes ScrollButtonTypes { get; }
		int ScrollTrackExtent { get; }
		bool ShowButtonSeparators { get; }
		bool ShowCloseButton { get; }
		bool ShowFocus { get; }
		bool ShowToolTips { get; }
		TabStyle Style { get; }
		UIElementButtonStyle TabButtonStyle { get; }
		TabLayoutStyle TabLayoutStyle { get; }
		TabOrientation TabOrientation { get; }
		Size TabPadding { get; }
		IList Tabs { get; }
		Size TabSize { get; }
		int TabsPerRow { get; }
		TextOrientation TextOrientation { get; }
		int VisibleTabsCount { get; }
		Font CreateMetricsFont();
		TabState GetTabItemState(ITabItem tab);
		void ResolveClientAreaAppearance(ref AppearanceData appearance, ref AppearancePropFlags requestedProps);
		void ResolveDefaultAppearance(ref AppearanceData appearance, ref AppearancePropFlags requestedProps);
		void ResolveScrollButtonAppearance(ref AppearanceData appearance, ref AppearancePropFlags requestedProps);
		void ResolveScrollTrackAppearance(ref AppearanceData appearance, ref AppearancePropFlags requestedProps);
		Control GetMarshallingControl();
		AccessibleObject GetTabParentAccessibleObject();
	}

	/// <summary>An MDI child form that supplies its own tab.</summary>
	public interface ICustomMdiTab
	{
		void InitializeMenu(ContextMenu menu);
		void ResolveAppearance(TabState tabState, ref AppearanceData appearance, ref AppearancePropFlags requestedProps, UIRole role, ResolutionOrder resolutionOrder);
		bool AllowClose { get; }
		bool IsMdiTab { get; set; }
		void Close();
		int TabWidth { get; }
		object UniqueId { get; }
		DefaultableBoolean HotTrack { get; }
		string Text { get; }
		string ToolTip { get; }
		bool HasTabImage { get; }
		ImageList ImageList { get; }
		Color ImageTransparentColor { get; }
	}

	/// <summary>Measures, lays out and selects the tabs of a provider.</summary>
	public class TabManager : SubObjectBase
	{
		public enum TabRole { TabArea, TabItem, TabItemArea, TabClientArea, ScrollButton, ScrollTrack }

		public class SelectedTabItemChangingEventArgs : CancelEventArgs
		{
			private readonly ITabItem tabItem;

			public SelectedTabItemChangingEventArgs(ITabItem tabItem)
			{
				this.tabItem = tabItem;
			}

			public ITabItem TabItem { get { return this.tabItem; } }
		}

		public class SelectedTabItemChangedEventArgs : EventArgs
		{
			private readonly ITabItem tabItem;
			private readonly ITabItem previous;

			public SelectedTabItemChangedEventArgs(ITabItem tabItem, ITabItem previousSelectedTabItem)
			{
				this.tabItem = tabItem;
				this.previous = previousSelectedTabItem;
			}

			public ITabItem TabItem { get { return this.tabItem; } }
			public ITabItem PreviousSelectedTabItem { get { return this.previous; } }
		}

		public delegate void SelectedTabItemChangingEventHandler(object sender, SelectedTabItemChangingEventArgs e);
		public delegate void SelectedTabItemChangedEventHandler(object sender, SelectedTabItemChangedEventArgs e);

		private readonly ITabProvider provider;
		private ITabItem selectedTabItem;
		private ITabItem hotTrackTabItem;
		private ITabItem firstDisplayedTabItem;
		private bool metricsDirty = true;
		private Size requiredSize;
		private TabGroupUIElement tabAreaElement;
		private Timer autoSelectTimer;

		public event SelectedTabItemChangingEventHandler SelectedTabItemChanging;
		public event SelectedTabItemChangedEventHandler SelectedTabItemChanged;

		public TabManager(ITabProvider tabProvider)
		{
			this.provider = tabProvider;
		}

		/// <summary>The provider given to the constructor, else the manager itself when it is one.</summary>
		public ITabProvider TabProvider
		{
			get { return this.provider != null ? this.provider : this as ITabProvider; }
		}

		private IList ProviderTabs
		{
			get
			{
				ITabProvider p = this.TabProvider;
				return p == null ? null : p.Tabs;
			}
		}

		public ITabItem SelectedTabItem
		{
			get
			{
				if (this.selectedTabItem == null)
					this.selectedTabItem = this.DefaultSelectedTabItem;
				return this.selectedTabItem;
			}
			set
			{
				if (value == this.selectedTabItem)
					return;
				SelectedTabItemChangingEventHandler changing = this.SelectedTabItemChanging;
				if (changing != null)
				{
					SelectedTabItemChangingEventArgs args = new SelectedTabItemChangingEventArgs(value);
					changing(this, args);
					if (args.Cancel)
						return;
				}
				ITabItem previous = this.selectedTabItem;
				this.selectedTabItem = value;
				this.Dirty(true, false, false);
				SelectedTabItemChangedEventHandler changed = this.SelectedTabItemChanged;
				if (changed != null)
					changed(this, new SelectedTabItemChangedEventArgs(value, previous));
				this.NotifyPropChange("SelectedTabItem");
			}
		}

		protected virtual ITabItem DefaultSelectedTabItem { get { return this.FirstVisibleTabItem; } }

		public ITabItem HotTrackTabItem
		{
			get { return this.hotTrackTabItem; }
			set
			{
				if (value == this.hotTrackTabItem)
					return;
				ITabItem old = this.hotTrackTabItem;
				this.hotTrackTabItem = value;
				if (old != null) this.InvalidateTabItem(old);
				if (value != null) this.InvalidateTabItem(value);
			}
		}

		public ITabItem FirstVisibleTabItem
		{
			get
			{
				IList tabs = this.ProviderTabs;
				if (tabs != null)
					foreach (ITabItem tab in tabs)
						if (tab != null && tab.Visible)
							return tab;
				return null;
			}
		}

		public ITabItem FirstDisplayedTabItem
		{
			get { return this.firstDisplayedTabItem != null ? this.firstDisplayedTabItem : this.FirstVisibleTabItem; }
			set { this.firstDisplayedTabItem = value; this.Dirty(true, false, false); }
		}

		public TabOrientation TabOrientationResolved
		{
			get
			{
				ITabProvider p = this.TabProvider;
				TabOrientation o = p == null ? TabOrientation.Default : p.TabOrientation;
				return o == TabOrientation.Default ? TabOrientation.TopLeft : o;
			}
		}

		public bool IsVerticalTab
		{
			get
			{
				switch (this.TabOrientationResolved)
				{
					case TabOrientation.LeftTop:
					case TabOrientation.LeftBottom:
					case TabOrientation.RightTop:
					case TabOrientation.RightBottom:
						return true;
				}
				return false;
			}
		}

		public TabStyle StyleResolved
		{
			get
			{
				ITabProvider p = this.TabProvider;
				TabStyle s = p == null ? TabStyle.Default : p.Style;
				return s == TabStyle.Default ? TabStyle.Standard : s;
			}
		}

		/// <summary>The size the tab area needs: one row (or column) of the visible tabs.</summary>
		public Size TabAreaSize
		{
			get
			{
				if (this.FirstVisibleTabItem == null)
					return Size.Empty;
				return this.GetRequiredSize();
			}
		}

		public void Dirty(bool invalidate, bool dirtyCollection, bool dirtyMetrics)
		{
			if (dirtyCollection || dirtyMetrics)
			{
				this.metricsDirty = true;
				if (this.tabAreaElement != null)
					this.tabAreaElement.DirtyChildElements(false);
			}
			if (invalidate && this.tabAreaElement != null)
				this.tabAreaElement.Invalidate();
		}

		public void DirtyFont() { this.Dirty(true, false, true); }

		public void DirtyTabItem(ITabItem tab, bool invalidate, bool dirtyMetrics, bool dirtyFont)
		{
			this.Dirty(invalidate, false, dirtyMetrics || dirtyFont);
		}

		public void InvalidateTabItem(ITabItem tab)
		{
			if (this.tabAreaElement != null)
				this.tabAreaElement.Invalidate();
		}

		#region Measuring

		internal Font GetFont()
		{
			ITabProvider p = this.TabProvider;
			Font f = p == null ? null : p.CreateMetricsFont();
			return f != null ? f : Control.DefaultFont;
		}

		internal int MeasureTab(ITabItem tab, Graphics g, Font font)
		{
			int fixedWidth = tab.FixedWidth;
			if (fixedWidth > 0)
				return fixedWidth;
			ITabProvider p = this.TabProvider;
			Size padding = p == null ? new Size(4, 2) : p.TabPadding;
			int text = (int)Math.Ceiling(g.MeasureString(tab.Text ?? string.Empty, font).Width);
			int image = tab.ImageSize.Width > 0 ? tab.ImageSize.Width + 2 : 0;
			int width = text + image + 2 * Math.Max(padding.Width, 4);
			if (p != null && p.MinTabWidth > 0) width = Math.Max(width, p.MinTabWidth);
			if (p != null && p.MaxTabWidth > 0) width = Math.Min(width, p.MaxTabWidth);
			return width;
		}

		/// <summary>Height of a horizontal tab row (width of a vertical one).</summary>
		public int GetRequiredExtent()
		{
			Font font = this.GetFont();
			ITabProvider p = this.TabProvider;
			Size padding = p == null ? new Size(4, 2) : p.TabPadding;
			int imageHeight = p == null ? 0 : p.ImageSize.Height;
			return Math.Max(font.Height, imageHeight) + 2 * Math.Max(padding.Height, 2) + 2 + this.SelectTabHeightIncrease;
		}

		/// <summary>The size all visible tabs take in one row or column.</summary>
		public Size GetRequiredSize()
		{
			if (!this.metricsDirty)
				return this.requiredSize;
			int length = this.SpaceBeforeTabs + this.SpaceAfterTabs;
			IList tabs = this.ProviderTabs;
			if (tabs != null)
			{
				Font font = this.GetFont();
				using (Bitmap bmp = new Bitmap(1, 1))
				using (Graphics g = Graphics.FromImage(bmp))
					foreach (ITabItem tab in tabs)
						if (tab != null && tab.Visible)
							length += this.MeasureTab(tab, g, font);
			}
			int extent = this.GetRequiredExtent();
			this.requiredSize = this.IsVerticalTab ? new Size(extent, length) : new Size(length, extent);
			this.metricsDirty = false;
			return this.requiredSize;
		}

		#endregion

		/// <summary>Makes the element that shows the tabs.</summary>
		public UIElement CreateTabAreaUIElement(UIElement parent)
		{
			this.tabAreaElement = new TabGroupUIElement(parent, this);
			return this.tabAreaElement;
		}

		public TabState GetTabItemStateInternal(ITabItem tab)
		{
			if (tab == this.SelectedTabItem)
				return TabState.Selected;
			ITabProvider p = this.TabProvider;
			if (tab == this.hotTrackTabItem && p != null && p.HotTrack && tab.HotTrack)
				return TabState.Hot;
			return TabState.Normal;
		}

		#region Overridable behaviour

		protected virtual TextRenderingMode TextRenderingMode { get { return TextRenderingMode.Default; } }
		protected virtual int TabLineHeight { get { return 1; } }
		protected virtual int SpaceBeforeTabs { get { return 2; } }
		protected virtual int SpaceAfterTabs { get { return 2; } }
		protected virtual int SelectedTabOverlapBefore { get { return 0; } }
		protected virtual int SelectedTabOverlapAfter { get { return 0; } }
		protected virtual int SelectTabHeightIncrease { get { return 0; } }
		protected virtual TabState ThemedTabItemState { get { return TabState.Normal; } }
		protected virtual bool AdjustSelectedTabItemZOrder { get { return false; } }
		protected virtual ComponentRole ComponentRole { get { return null; } }

		protected virtual void ShouldDrawGlow(ITabItem tab, out bool shouldDraw, out Color glowColor, out GlowOrientation glowOrientation,
			out int circleExtentPercentage, out int firstFalloff, out int secondFalloff, out bool drawAmbientGlow)
		{
			shouldDraw = false;
			glowColor = Color.Empty;
			glowOrientation = GlowOrientation.Top;
			circleExtentPercentage = firstFalloff = secondFalloff = 0;
			drawAmbientGlow = false;
		}

		protected virtual ColorMap[] GetImageColorMapTable(ITabItem tab, object appearanceImage) { return null; }

		protected virtual UIRole GetRole(TabRole role)
		{
			ComponentRole cr = this.ComponentRole;
			return cr == null ? null : cr.GetRole(role.ToString());
		}

		protected virtual UIRole GetTabItemRole(ITabItem item) { return this.GetRole(TabRole.TabItem); }

		protected virtual UIElement GetTabItemUIElement(ITabItem tab, UIElement parentElement, UIElement newElement, TabState state)
		{
			TabItemUIElement element = newElement as TabItemUIElement;
			if (element == null || element.Tab != tab)
				element = new TabItemUIElement(parentElement, tab, this);
			return element;
		}

		protected virtual void TabClick(ITabItem tab)
		{
			if (tab != null && tab.Enabled)
				this.SelectedTabItem = tab;
		}

		protected virtual void AutoSelectTab(ITabItem tab) { this.TabClick(tab); }

		protected virtual void DoubleClickTab(UIElement element, ITabItem tab) { }

		protected virtual bool AfterMouseDownTab(UIElement element, ITabItem tab, MouseEventArgs e) { return false; }

		protected virtual void MouseEnterTab(ITabItem tab) { this.HotTrackTabItem = tab; }

		protected virtual void MouseLeaveTab(ITabItem tab)
		{
			if (this.hotTrackTabItem == tab)
				this.HotTrackTabItem = null;
		}

		protected virtual void MouseHoverTab(UIElement element, ITabItem tab, bool isAllTextRendered) { }

		internal UIElement InternalGetTabItemUIElement(ITabItem tab, UIElement parent, UIElement old, TabState state) { return this.GetTabItemUIElement(tab, parent, old, state); }
		internal void InternalTabClick(ITabItem tab) { this.TabClick(tab); }
		internal void InternalDoubleClickTab(UIElement e, ITabItem tab) { this.DoubleClickTab(e, tab); }
		internal bool InternalAfterMouseDownTab(UIElement e, ITabItem tab, MouseEventArgs args) { return this.AfterMouseDownTab(e, tab, args); }
		internal void InternalMouseEnterTab(ITabItem tab)
		{
			this.MouseEnterTab(tab);
			if (!this.TabProvider.AutoSelect)
				return;
			// A provider that auto-selects takes the tab the mouse rests on for its AutoSelectDelay
			// (an unpinned pane's tab flies the pane out).
			if (this.autoSelectTimer == null)
			{
				this.autoSelectTimer = new Timer();
				this.autoSelectTimer.Tick += delegate
				{
					this.autoSelectTimer.Stop();
					if (this.hotTrackTabItem != null)
						this.AutoSelectTab(this.hotTrackTabItem);
				};
			}
			this.autoSelectTimer.Stop();
			this.autoSelectTimer.Interval = this.TabProvider.AutoSelectDelay;
			this.autoSelectTimer.Start();
		}
		internal void InternalMouseLeaveTab(ITabItem tab) { this.MouseLeaveTab(tab); }
		internal void InternalMouseHoverTab(UIElement e, ITabItem tab) { this.MouseHoverTab(e, tab, true); }
		internal int InternalSpaceBeforeTabs { get { return this.SpaceBeforeTabs; } }

		#endregion

		protected override void OnDispose()
		{
			if (this.autoSelectTimer != null)
				this.autoSelectTimer.Dispose();
			this.tabAreaElement = null;
		}
	}

	/// <summary>The row of tab item elements inside a tab group element.</summary>
	public class TabRowUIElement : UIElement
	{
		public TabRowUIElement(UIElement parent) : base(parent) { }
	}

	/// <summary>A button shown on a tab (such as its close button).</summary>
	public class TabItemButtonUIElement : ButtonUIElementBase
	{
		public TabItemButtonUIElement(UIElement parent) : base(parent) { }
	}

	/// <summary>The line drawn between the tabs and the tabbed area.</summary>
	public class TabLineUIElement : UIElement
	{
		public TabLineUIElement(UIElement parent) : base(parent) { }
	}

	/// <summary>The element that holds a tab manager's tab item elements.</summary>
	public class TabGroupUIElement : UIElement
	{
		private readonly TabManager manager;

		public TabGroupUIElement(UIElement parent, TabManager manager) : base(parent)
		{
			this.manager = manager;
		}

		public TabManager TabManager { get { return this.manager; } }

		protected override void InitAppearance(ref AppearanceData appearance, ref AppearancePropFlags requestedProps)
		{
			ITabProvider p = this.manager.TabProvider;
			if (p != null)
				p.ResolveDefaultAppearance(ref appearance, ref requestedProps);
			base.InitAppearance(ref appearance, ref requestedProps);
		}

		protected override void PositionChildElements()
		{
			UIElementsCollection old = this.childElementsCollection;
			this.childElementsCollection = null;
			ITabProvider p = this.manager.TabProvider;
			IList tabs = p == null ? null : p.Tabs;
			Rectangle area = this.RectInsideBorders;
			if (tabs == null)
				return;
			bool vertical = this.manager.IsVerticalTab;
			int pos = (vertical ? area.Top : area.Left) + this.manager.InternalSpaceBeforeTabs;
			// Tabs that need more room than the strip has share it, each shortened alike.
			int room = vertical ? area.Height : area.Width;
			int need = vertical ? this.manager.GetRequiredSize().Height : this.manager.GetRequiredSize().Width;
			Font font = this.manager.GetFont();
			using (Bitmap bmp = new Bitmap(1, 1))
			using (Graphics g = Graphics.FromImage(bmp))
			{
				foreach (ITabItem tab in tabs)
				{
					if (tab == null || !tab.Visible)
						continue;
					int length = this.manager.MeasureTab(tab, g, font);
					if (need > room)
						length = length * room / need;
					UIElement reuse = null;
					if (old != null)
						foreach (UIElement e in old)
							if (e is TabItemUIElement && ((TabItemUIElement)e).Tab == tab)
								reuse = e;
					UIElement element = this.manager.InternalGetTabItemUIElement(tab, this, reuse, this.manager.GetTabItemStateInternal(tab));
					element.Rect = vertical
						? new Rectangle(area.Left, pos, area.Width, length)
						: new Rectangle(pos, area.Top, length, area.Height);
					this.ChildElements.Add(element);
					pos += length;
				}
			}
		}
	}

	/// <summary>The element of one tab: draws the tab's text and selects it on a click.</summary>
	public class TabItemUIElement : UIElement
	{
		private ITabItem tab;
		private readonly TabManager manager;

		public TabItemUIElement(UIElement parent, ITabItem tab, TabManager tabManager) : base(parent, tab)
		{
			this.tab = tab;
			this.manager = tabManager;
		}

		public ITabItem Tab { get { return this.tab; } }

		public ITabItem TabItem
		{
			get { return this.tab; }
			set { this.tab = value; this.PrimaryContext = value; }
		}

		public TabManager TabManager { get { return this.manager; } }

		public TabState State { get { return this.manager.GetTabItemStateInternal(this.tab); } }

		/// <summary>The state the tab is drawn in by a theme.</summary>
		protected virtual TabState ThemedTabItemState { get { return this.State; } }

		public override UIElementBorderStyle BorderStyle { get { return UIElementBorderStyle.Solid; } }

		public override Border3DSide BorderSides
		{
			get
			{
				switch (this.manager.TabOrientationResolved)
				{
					case TabOrientation.BottomLeft:
					case TabOrientation.BottomRight:
						return Border3DSide.Left | Border3DSide.Right | Border3DSide.Bottom;
					case TabOrientation.LeftTop:
					case TabOrientation.LeftBottom:
						return Border3DSide.Left | Border3DSide.Top | Border3DSide.Bottom;
					case TabOrientation.RightTop:
					case TabOrientation.RightBottom:
						return Border3DSide.Right | Border3DSide.Top | Border3DSide.Bottom;
				}
				return Border3DSide.Left | Border3DSide.Right | Border3DSide.Top;
			}
		}

		public override bool Enabled { get { return this.tab.Enabled && base.Enabled; } }

		protected override void InitAppearance(ref AppearanceData appearance, ref AppearancePropFlags requestedProps)
		{
			TabState state = this.State;
			this.tab.ResolveAppearance(state, ref appearance, ref requestedProps);
			if ((requestedProps & AppearancePropFlags.BackColor) != 0)
			{
				appearance.BackColor = state == TabState.Selected ? SystemColors.Window : SystemColors.Control;
				requestedProps &= ~AppearancePropFlags.BackColor;
			}
			base.InitAppearance(ref appearance, ref requestedProps);
		}

		protected override void DrawForeground(ref UIElementDrawParams drawParams)
		{
			AppearanceData app = drawParams.AppearanceData;
			Rectangle r = this.RectInsideBorders;
			Font font = this.manager.GetFont();
			using (StringFormat f = new StringFormat())
			using (Brush b = new SolidBrush(app.GetForeColor(this.Enabled)))
			{
				f.Alignment = StringAlignment.Center;
				f.LineAlignment = StringAlignment.Center;
				f.Trimming = StringTrimming.EllipsisCharacter;
				f.FormatFlags = StringFormatFlags.NoWrap;
				Graphics g = drawParams.Graphics;
				System.Drawing.Drawing2D.GraphicsState saved = g.Save();
				if (this.manager.IsVerticalTab)
				{
					// Turned a quarter turn, reading downwards: libgdiplus draws DirectionVertical text only in part.
					g.TranslateTransform(r.Right, r.Top);
					g.RotateTransform(90);
					r = new Rectangle(0, 0, r.Height, r.Width);
				}
				g.DrawString(this.tab.Text ?? string.Empty, font, b, r, f);
				g.Restore(saved);
			}
		}

		protected override bool OnMouseDown(MouseEventArgs e, bool adjustableArea, ref UIElement captureMouseForElement)
		{
			if (this.manager.InternalAfterMouseDownTab(this, this.tab, e))
				return true;
			if (e.Button == MouseButtons.Left)
				this.manager.InternalTabClick(this.tab);
			return true;
		}

		protected override void OnDoubleClick(bool adjustableArea) { this.manager.InternalDoubleClickTab(this, this.tab); }
		protected override void OnMouseEnter() { this.manager.InternalMouseEnterTab(this.tab); }
		protected override void OnMouseLeave() { this.manager.InternalMouseLeaveTab(this.tab); }
		protected override bool WantsMouseHoverNotification { get { return true; } }
		protected override void OnMouseHover() { this.manager.InternalMouseHoverTab(this, this.tab); }
	}
}
