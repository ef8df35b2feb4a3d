/*
 * Turns a grid's layout into a storable string and back. The layout XML is Base64-encoded behind a
 * three-digit version prefix. Loading restores the layout only when that prefix equals the
 * caller's version. Overloads cover UltraGrid, through its DisplayLayout, and IPersistableGrid.
 */
using System;
using System.IO;
using Infragistics.Win.UltraWinGrid;

namespace ValreVex.AutoPilot
{
	internal static class GridLayout
	{
		/// <summary>The layout versions the alarm and event grids are saved with.</summary>
		public static class Types
		{
			public const int Events = 0;
			public const int Alarms = 1;
		}

		public static string Save(UltraGrid grid, int version)
		{
			using (MemoryStream stream = new MemoryStream())
			{
				grid.DisplayLayout.SaveAsXml(stream);
				// Version 1 yields "001", the three characters that Load later parses.
				return (version.ToString("000") + Convert.ToBase64String(stream.ToArray()));
			}
		}

		public static string Save(IPersistableGrid grid, int version)
		{
			using (MemoryStream stream = new MemoryStream())
			{
				grid.SaveAsXml(stream);
				return (version.ToString("000") + Convert.ToBase64String(stream.ToArray()));
			}
		}

		public static void Load(UltraGrid grid, int version, string settings)
		{
			if (String.IsNullOrEmpty(settings))
			{
				return;
			}

			try
			{
				// If the saved version differs, the grid keeps its current layout.
				if (version == Int32.Parse(settings.Substring(0, 3)))
				{
					using (MemoryStream stream = new MemoryStream(Convert.FromBase64String(settings.Substring(3))))
					{
						grid.DisplayLayout.LoadFromXml(stream);
					}
				}
			}
			catch (FormatException)
			{
				// A non-numeric prefix or invalid Base64 is ignored, the same as empty settings.
				return;
			}
		}

		public static void Load(IPersistableGrid grid, int version, string settings)
		{
			if (String.IsNullOrEmpty(settings))
			{
				return;
			}

			try
			{
				if (version == Int32.Parse(settings.Substring(0, 3)))
				{
					using (MemoryStream stream = new MemoryStream(Convert.FromBase64String(settings.Substring(3))))
					{
						grid.LoadFromXml(stream);
					}
				}
			}
			catch (FormatException)
			{
				return;
			}
		}
	}
}
