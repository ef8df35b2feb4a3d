using System;

namespace Infragistics.Documents.Reports.Graphics
{
	/// <summary>
	/// Named colours. Names are the web colour names that System.Drawing knows.
	/// </summary>
	public static class Colors
	{
		public static Color Black
		{
			get { return new Color(0, 0, 0); }
		}

		public static Color White
		{
			get { return new Color(255, 255, 255); }
		}

		/// <summary>
		/// The name of the colour, or null when no named colour has these components.
		/// </summary>
		public static string GetName(Color color)
		{
			foreach (System.Drawing.KnownColor known in Enum.GetValues(typeof(System.Drawing.KnownColor)))
			{
				System.Drawing.Color c = System.Drawing.Color.FromKnownColor(known);
				if (c.IsSystemColor)
					continue;
				if (c.A == color.A && c.R == color.R && c.G == color.G && c.B == color.B)
					return c.Name;
			}
			return null;
		}

		/// <summary>
		/// The colour of the given name (case ignored).
		/// </summary>
		public static Color GetColor(string name)
		{
			System.Drawing.Color c = System.Drawing.Color.FromName(name.Trim());
			if (!c.IsKnownColor || c.IsSystemColor)
				throw new FormatException("Unknown color: " + name);
			return new Color(c);
		}
	}
}
