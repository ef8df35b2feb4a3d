// Stand-in for the Infragistics core (Infragistics.Win colour tables of the Office 2003 and Visual Studio
// looks): plain system colours, written from the callers in part 032, not the maker's code.
using System;
using System.Drawing;

namespace Infragistics.Win
{
	/// <summary>The named colours of a look; the stand-in takes them from the system colours.</summary>
	public class MicrosoftColorTable
	{
		public virtual Color DockManagerActiveCaptionButtonActive { get { return SystemColors.ControlLightLight; } }
		public virtual Color DockManagerActiveCaptionButtonActiveBorder { get { return SystemColors.ControlDark; } }
		public virtual Color DockManagerActiveCaptionButtonPressed { get { return SystemColors.ControlLight; } }
		public virtual Color DockManagerActiveCaptionButtonPressedBorder { get { return SystemColors.ControlDarkDark; } }
		public virtual Color DockManagerCaptionActiveGradientDark { get { return SystemColors.ActiveCaption; } }
		public virtual Color DockManagerCaptionActiveGradientLight { get { return SystemColors.GradientActiveCaption; } }
		public virtual Color DockManagerCaptionButtonActive { get { return SystemColors.ControlLight; } }
		public virtual Color DockManagerCaptionButtonActiveBorder { get { return SystemColors.ControlDark; } }
		public virtual Color DockManagerCaptionInactiveGradientDark { get { return SystemColors.InactiveCaption; } }
		public virtual Color DockManagerCaptionInactiveGradientLight { get { return SystemColors.GradientInactiveCaption; } }
		public virtual Color DockManagerCaptionTextActive { get { return SystemColors.ActiveCaptionText; } }
		public virtual Color DockManagerCaptionTextInactive { get { return SystemColors.InactiveCaptionText; } }
		public virtual Color DockManagerTabAreaGradientDark { get { return SystemColors.Control; } }
		public virtual Color DockManagerTabAreaGradientLight { get { return SystemColors.ControlLight; } }
		public virtual Color DockManagerTabBorder { get { return SystemColors.ControlDark; } }
		public virtual Color DockManagerTabGradientDark { get { return SystemColors.Control; } }
		public virtual Color DockManagerTabGradientLight { get { return SystemColors.ControlLightLight; } }
		public virtual Color HighlightPopupMenuItem { get { return SystemColors.Highlight; } }
		public virtual Color ToolBorder { get { return SystemColors.ControlDark; } }
		public virtual Color ToolboxItemHotTrackingAndCheckedBackColor { get { return SystemColors.ControlLight; } }
		public virtual Color ToolboxItemHotTrackingBackColor { get { return SystemColors.ControlLight; } }
		public virtual Color ToolbarGradientDark { get { return SystemColors.Control; } }
		public virtual Color ToolbarGradientLight { get { return SystemColors.ControlLightLight; } }
		public virtual Color HighlightMouseDownGradientDark { get { return SystemColors.ControlDark; } }
		public virtual Color HighlightMouseDownGradientLight { get { return SystemColors.ControlLight; } }
		public virtual Color HighlightNotPressedGradientDark { get { return SystemColors.ControlLight; } }
		public virtual Color HighlightNotPressedGradientLight { get { return SystemColors.ControlLightLight; } }
		public virtual Color OutlookNavPaneLabelItemGradientLight { get { return SystemColors.ControlLightLight; } }
		public virtual Color OutlookNavPaneSelectedGroupHeaderGradientDark { get { return SystemColors.ControlDark; } }
		public virtual Color OutlookNavPaneSelectedGroupHeaderGradientLight { get { return SystemColors.ControlLight; } }
	}

	public static class Office2003ColorTable
	{
		private static readonly MicrosoftColorTable colors = new MicrosoftColorTable();

		public static MicrosoftColorTable Colors { get { return colors; } }
	}

	/// <summary>The colour table of the Visual Studio looks.</summary>
	public class VisualStudioBaseColorTable : MicrosoftColorTable
	{
	}

	public static class VisualStudio2005ColorTable
	{
		private static readonly MicrosoftColorTable colors = new VisualStudioBaseColorTable();

		public static MicrosoftColorTable Colors { get { return colors; } }
	}

	public static class VisualStudio2008ColorTable
	{
		private static readonly MicrosoftColorTable colors = new VisualStudioBaseColorTable();

		public static MicrosoftColorTable Colors { get { return colors; } }
	}

	public static class Office2003Colors
	{
		public static Color GrabHandleDarkSquare { get { return SystemColors.ControlDark; } }
		public static Color FloatingToolbarCaptionText { get { return SystemColors.ActiveCaptionText; } }
	}
}
