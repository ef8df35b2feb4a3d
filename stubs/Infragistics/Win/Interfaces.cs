// Stand-in for the Infragistics core (Infragistics.Win interfaces shared by docking components): written from
// the callers in Infragistics.Win.UltraWinDock, not the maker's code.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Infragistics.Win
{
	/// <summary>An object that supplies an image list.</summary>
	public interface IImageListProvider
	{
		ImageList ImageList { get; }
	}

	/// <summary>
	/// A control docked to a host's side together with other components' docked controls; the lower
	/// priority level is docked nearer the edge.
	/// </summary>
	public interface IDockingArea
	{
		int PriorityLevel { get; }
	}

	public enum DockingAreaPosition { Default = 0, AutoHide }

	public interface IDockingAreaEx : IDockingArea
	{
		DockingAreaPosition Position { get; }
	}
}

namespace Infragistics.Win.Layout
{
	/// <summary>An item that a layout manager sizes.</summary>
	public interface ILayoutItem
	{
		bool IsVisible { get; }
		Size MinimumSize { get; }
		Size PreferredSize { get; }
	}
}

namespace Infragistics.Win.IGControls
{
	public enum MenuStyle
	{
		Custom = 0, StandardMenu, Office2000, OfficeXP, Office2003, Office2007, VisualStudio2005, VisualStudio2008,
	}

	/// <summary>A context menu whose items are drawn in the chosen style (drawn by the system here).</summary>
	public class IGContextMenu : ContextMenu
	{
		private MenuStyle style = MenuStyle.OfficeXP;

		public MenuStyle Style
		{
			get { return this.style; }
			set { this.style = value; }
		}
	}

	/// <summary>An item of an IGContextMenu.</summary>
	public class IGMenuItem : MenuItem
	{
		public IGMenuItem() { }

		public IGMenuItem(string text) : base(text) { }

		public IGMenuItem(string text, EventHandler onClick) : base(text, onClick) { }
	}
}
