// Stand-in for the Infragistics core (Infragistics.Win tool tip, drop shadow, serialization binder, utilities
// and XP themes): written from the callers in Infragistics.Win.UltraWinDock, not the maker's code.
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Infragistics.Win
{
	/// <summary>A tool tip shown at a point over a control.</summary>
	public class ToolTip : IDisposable
	{
		private readonly Control owner;
		private readonly System.Windows.Forms.ToolTip tip = new System.Windows.Forms.ToolTip();
		private string toolTipText;

		public ToolTip(Control owner)
		{
			this.owner = owner;
		}

		public ToolTip(Control owner, AppStyling.ComponentRole componentRole) : this(owner)
		{
		}

		public string ToolTipText
		{
			get { return this.toolTipText; }
			set { this.toolTipText = value; }
		}

		public void Show(Point screenPoint)
		{
			if (this.owner == null || this.owner.IsDisposed || string.IsNullOrEmpty(this.toolTipText))
				return;
			this.tip.Show(this.toolTipText, this.owner, this.owner.PointToClient(screenPoint));
		}

		public void Show()
		{
			this.Show(Cursor.Position);
		}

		public void Hide()
		{
			if (this.owner != null && !this.owner.IsDisposed)
				this.tip.Hide(this.owner);
		}

		public void Dispose()
		{
			this.tip.Dispose();
		}
	}

	/// <summary>A drop shadow drawn below and right of a form while it is shown.</summary>
	public class ShadowManager : IDisposable
	{
		private readonly Form form;
		private Form shadow;

		public ShadowManager(Form form, Rectangle shadowRect)
		{
			this.form = form;
		}

		public void Show()
		{
			if (this.form == null || this.form.IsDisposed || this.shadow != null)
				return;
			this.shadow = new Form();
			this.shadow.FormBorderStyle = FormBorderStyle.None;
			this.shadow.ShowInTaskbar = false;
			this.shadow.StartPosition = FormStartPosition.Manual;
			this.shadow.BackColor = Color.Black;
			this.shadow.Opacity = 0.25;
			Rectangle b = this.form.Bounds;
			b.Offset(4, 4);
			this.shadow.Bounds = b;
			this.shadow.Show();
			this.form.BringToFront();
		}

		public void Dispose()
		{
			if (this.shadow != null)
			{
				this.shadow.Dispose();
				this.shadow = null;
			}
		}
	}

	/// <summary>XP visual styles: none in this stand-in, so elements draw their plain look.</summary>
	public static class XPThemes
	{
		public static bool ThemesSupported { get { return false; } }
		public static bool IsThemeActive { get { return false; } }
		public static bool AppControlsThemeThemed { get { return false; } }
		public static bool NonClientAreaThemed { get { return false; } }

		/// <summary>The themed drawing of one kind of window part; it draws nothing and says so.</summary>
		public class ThemedPart
		{
			public bool DrawButton(ThemedWindow.SystemButtonType buttonType, UIElementButtonState state, bool isDefault, ref UIElementDrawParams drawParams, Rectangle rect, Rectangle clipRect) { return false; }
			public bool DrawPinButton(bool pinned, UIElementButtonState state, ref UIElementDrawParams drawParams, Rectangle rect, Rectangle clipRect, bool hot) { return false; }
			public bool DrawPushButton(ref UIElementDrawParams drawParams, Rectangle rect, Rectangle clipRect, UIElementButtonState state, bool isDefault) { return false; }
			public bool DrawWindowFrame(bool preview, ThemedWindow.FramePart part, bool active, ref UIElementDrawParams drawParams, Rectangle rect, Rectangle clipRect) { return false; }
			public bool DrawWindowCaption(bool preview, ThemedWindow.WindowState windowState, ThemedWindow.WindowEnabledState enabledState, ref UIElementDrawParams drawParams, Rectangle rect, Rectangle clipRect) { return false; }

			/// <summary>The system colour itself, as no theme is loaded.</summary>
			public Color GetThemeSystemColor(SystemColor color)
			{
				return color == SystemColor.ControlDark ? SystemColors.ControlDark : SystemColors.Control;
			}
		}

		public static readonly ThemedPart Window = new ThemedPart();
		public static readonly ThemedPart Explorer = new ThemedPart();
		public static readonly ThemedPart Button = new ThemedPart();
	}
}

namespace Infragistics.Win.Serialization
{
	/// <summary>Binds serialized type names to the types of the loaded assemblies.</summary>
	public class Binder : System.Runtime.Serialization.SerializationBinder
	{
		public override Type BindToType(string assemblyName, string typeName)
		{
			return Type.GetType(string.Format("{0}, {1}", typeName, assemblyName), false);
		}
	}
}

namespace Infragistics.Win
{
	public enum SystemColor { ButtonFace = 0, ControlDark }
}

namespace Infragistics.Win.ThemedWindow
{
	public enum SystemButtonType { Close = 0, Minimize, Maximize, Restore }

	public enum FramePart { Left = 0, Right, Bottom, Top }

	public enum WindowState { Normal = 0, Minimized, Maximized }

	public enum WindowEnabledState { Normal = 0, Active, Inactive, Disabled }
}
