/*
 * Formats a byte count as a short size string, in 1024-based binary units by default or 1000-based
 * SI units when requested.
 */
using System;

namespace ValreVex.AutoPilot
{
	public class HumanReadable
	{
		public static string ToString(long bytes)
		{
			return ToString(bytes, false);
		}

		public static string ToString(long bytes, bool si)
		{
			int unit = si ? 1000 : 1024;
			if (bytes < unit) return bytes + " B";
			// For example, 1536 with si false gives exp 1, prefix "Ki" and 1536/1024 = 1.5, which
			// formats as "1.5 KiB". Values below the unit are printed as plain bytes.
			int exp = (int)(Math.Log(bytes) / Math.Log(unit));
			string pre = (si ? "kMGTPE" : "KMGTPE")[exp - 1] + (si ? "" : "i");
            return String.Format("{0:0.##} {1}B", bytes / Math.Pow(unit, exp), pre);
		}
	}
}
