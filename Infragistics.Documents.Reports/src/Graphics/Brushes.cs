using System.Collections.Generic;

namespace Infragistics.Documents.Reports.Graphics
{
	/// <summary>
	/// Shared solid brushes of the named colours, made once per name.
	/// </summary>
	public static class Brushes
	{
		private static readonly Dictionary<string, SolidColorBrush> _brushes = new Dictionary<string, SolidColorBrush>(System.StringComparer.OrdinalIgnoreCase);

		public static SolidColorBrush Black
		{
			get { return GetBrush("Black"); }
		}

		/// <summary>
		/// The solid brush of the named colour, or null when the colour has no name.
		/// </summary>
		public static SolidColorBrush GetBrush(string colorName)
		{
			if (string.IsNullOrEmpty(colorName))
				return null;
			lock (_brushes)
			{
				SolidColorBrush brush;
				if (!_brushes.TryGetValue(colorName, out brush))
				{
					brush = new SolidColorBrush(Colors.GetColor(colorName));
					brush.Seal();
					_brushes.Add(colorName, brush);
				}
				return brush;
			}
		}
	}
}
