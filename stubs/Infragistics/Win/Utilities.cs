// Stand-in for the Infragistics core (Infragistics.Win.Utilities): helpers written from the callers in
// Infragistics.Win.UltraWinDock, not the maker's code.
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Text;
using System.Windows.Forms;

namespace Infragistics.Win
{
	public static class Utilities
	{
		/// <summary>Whether the code may assert permissions (it runs with full trust).</summary>
		public static bool CanAssert { get { return true; } }

		public static bool IsHighContrast { get { return SystemInformation.HighContrast; } }

		public static Brush CreateSolidBrush(Color color) { return new SolidBrush(color); }

		public static Pen CreatePen(Color color, float width) { return new Pen(color, width); }

		/// <summary>A colour with the same value that does not follow system colour changes.</summary>
		public static Color GetNonSystemColor(Color color)
		{
			return color.IsSystemColor ? Color.FromArgb(color.ToArgb()) : color;
		}

		public static Timer CreateTimer() { return new Timer(); }

		public static void AddMessageFilter(IMessageFilter filter) { Application.AddMessageFilter(filter); }

		public static void RemoveMessageFilter(IMessageFilter filter) { Application.RemoveMessageFilter(filter); }

		public static InheritanceAttribute GetInheritanceAttribute(IComponent component)
		{
			if (component == null)
				return InheritanceAttribute.NotInherited;
			return (InheritanceAttribute)TypeDescriptor.GetAttributes(component)[typeof(InheritanceAttribute)] ?? InheritanceAttribute.NotInherited;
		}

		/// <summary>Whether the form, or one of the given forms it owns, is the active form.</summary>
		public static bool IsFormOrOwnedFormActive(Form form, IList ownedForms)
		{
			Form active = Form.ActiveForm;
			if (active == null || form == null)
				return false;
			if (active == form)
				return true;
			if (ownedForms != null)
				foreach (object o in ownedForms)
					if (o == active)
						return true;
			return false;
		}

		public static Screen ScreenFromRectangle(Rectangle rect) { return Screen.FromRectangle(rect); }

		public static Control GetParent(Control control) { return control == null ? null : control.Parent; }

		/// <summary>The back colour: the appearance's, else the control's own.</summary>
		public static Color ResolveControlBackColor(AppStyling.UIRole role, AppStyling.ResolutionOrderInfo order, AppearanceBase appearance, Color controlBackColor)
		{
			AppearanceData data = new AppearanceData();
			AppearancePropFlags flags = AppearancePropFlags.BackColor;
			if (role != null && order.UseStyleBefore)
				role.ResolveAppearance(ref data, ref flags, AppStyling.RoleState.Normal);
			if (appearance != null && order.UseControlInfo)
				appearance.MergeData(ref data, ref flags);
			if (role != null && order.UseStyleAfter)
				role.ResolveAppearance(ref data, ref flags, AppStyling.RoleState.Normal);
			return (flags & AppearancePropFlags.BackColor) == 0 && !data.BackColor.IsEmpty ? data.BackColor : controlBackColor;
		}

		/// <summary>The text without its mnemonic ampersands ("&&" stays one "&").</summary>
		public static string StripMnemonics(string text)
		{
			if (string.IsNullOrEmpty(text) || text.IndexOf('&') < 0)
				return text;
			StringBuilder sb = new StringBuilder(text.Length);
			for (int i = 0; i < text.Length; i++)
			{
				if (text[i] == '&')
				{
					if (i + 1 < text.Length && text[i + 1] == '&')
					{
						sb.Append('&');
						i++;
					}
					continue;
				}
				sb.Append(text[i]);
			}
			return sb.ToString();
		}

		public static string GetLocalizedShortcutString(Shortcut shortcut)
		{
			if (shortcut == Shortcut.None)
				return string.Empty;
			return TypeDescriptor.GetConverter(typeof(Keys)).ConvertToString((Keys)(int)shortcut);
		}

		/// <summary>The largest of the fonts the appearances make from the base font (a new font).</summary>
		public static Font CreateLargestFont(AppearanceData[] appearances, Font baseFont, int gdiFlags)
		{
			Font largest = null;
			if (appearances != null)
			{
				foreach (AppearanceData a in appearances)
				{
					Font f = a.CreateFont(baseFont);
					if (f == null)
						continue;
					if (largest == null || f.Height > largest.Height)
					{
						if (largest != null)
							largest.Dispose();
						largest = f;
					}
					else
						f.Dispose();
				}
			}
			if (largest == null || (baseFont != null && baseFont.Height >= largest.Height))
			{
				if (largest != null)
					largest.Dispose();
				return baseFont == null ? null : (Font)baseFont.Clone();
			}
			return largest;
		}
	}
}
