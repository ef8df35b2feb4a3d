// Stand-in for the Infragistics core (Infragistics.Win colour tables of the Office 2003, Office 2007 and
// Visual Studio looks): plain colours, written from the callers in Infragistics.Win.UltraWinDock, not the
// maker's code.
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

	public enum Office2007ColorScheme { Blue, Black, Silver }

	/// <summary>The colours of the Office 2007 look, by colour scheme.</summary>
	public class Office2007ColorTable
	{
		private static Office2007ColorScheme colorScheme;
		private static readonly Office2007ColorTable colors = new Office2007ColorTable();

		/// <summary>Raised when the colour scheme changes.</summary>
		public static event EventHandler ColorSchemeChanged;

		/// <summary>The colour scheme that Office 2007 styled controls draw with.</summary>
		public static Office2007ColorScheme ColorScheme
		{
			get { return colorScheme; }
			set
			{
				if (colorScheme == value)
					return;
				colorScheme = value;
				EventHandler h = ColorSchemeChanged;
				if (h != null)
					h(null, EventArgs.Empty);
			}
		}

		public static Office2007ColorScheme ColorSchemeResolved { get { return colorScheme; } }

		public static Office2007ColorTable Colors { get { return colors; } }

		private static Color Pick(Color blue, Color black, Color silver)
		{
			switch (colorScheme)
			{
				case Office2007ColorScheme.Black: return black;
				case Office2007ColorScheme.Silver: return silver;
				default: return blue;
			}
		}

		public Color DockManagerCaptionActiveGradientLight { get { return Pick(Color.FromArgb(255, 231, 162), Color.FromArgb(255, 231, 162), Color.FromArgb(255, 231, 162)); } }
		public Color DockManagerCaptionActiveGradientDark { get { return Pick(Color.FromArgb(255, 197, 96), Color.FromArgb(255, 197, 96), Color.FromArgb(255, 197, 96)); } }
		public Color DockManagerCaptionInactiveGradientLight { get { return Pick(Color.FromArgb(227, 239, 255), Color.FromArgb(240, 240, 240), Color.FromArgb(243, 244, 250)); } }
		public Color DockManagerCaptionInactiveGradientDark { get { return Pick(Color.FromArgb(175, 210, 255), Color.FromArgb(190, 190, 190), Color.FromArgb(200, 204, 216)); } }
		public Color TabBorderColor { get { return Pick(Color.FromArgb(141, 178, 227), Color.FromArgb(145, 145, 145), Color.FromArgb(165, 172, 181)); } }
		public Color TabGlowBorderColor { get { return Color.FromArgb(255, 197, 96); } }
		public Color TabHeaderAreaBackColor { get { return Pick(Color.FromArgb(191, 219, 255), Color.FromArgb(83, 83, 83), Color.FromArgb(208, 212, 221)); } }
		public Color TabNonSelectedForeColor { get { return Pick(Color.FromArgb(21, 66, 139), Color.White, Color.Black); } }
		public Color TabSelectedForeColor { get { return Color.Black; } }
		public Color TabNonSelectedHotTrackedBackColor { get { return Pick(Color.FromArgb(227, 239, 255), Color.FromArgb(200, 200, 200), Color.FromArgb(243, 244, 250)); } }
		public Color TabNonSelectedHotTrackedBackColor2 { get { return Pick(Color.FromArgb(196, 221, 255), Color.FromArgb(170, 170, 170), Color.FromArgb(220, 223, 232)); } }
		public Color TabNonSelectedHotTrackedBorderColor { get { return Pick(Color.FromArgb(141, 178, 227), Color.FromArgb(145, 145, 145), Color.FromArgb(165, 172, 181)); } }
		public Color TabNonSelectedHotTrackedGlowColor { get { return Color.FromArgb(255, 231, 162); } }
		public Color TabSelectedGradientLight { get { return Color.White; } }
		public Color TabSelectedGradientDark { get { return Pick(Color.FromArgb(227, 239, 255), Color.FromArgb(240, 240, 240), Color.FromArgb(243, 244, 250)); } }
		public Color TabSelectedInnerBorderColor { get { return Color.White; } }
		public Color ScrollBarButtonHighlightBorderColor { get { return Color.FromArgb(255, 189, 105); } }
	}
}
