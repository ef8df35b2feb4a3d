/*
 * Holds one shared float array per named line pattern; Solid is empty, and each of the other
 * arrays has an even number of entries.
 */
namespace Infragistics.Documents.Reports.Graphics
{
    internal static class DashStylePattern
	{
		public static float[] Solid = new float[ ] { };
		/// <summary>
		/// 0.4f * 10 evaluates to 4, so this array holds { 10, 4 }.
		/// </summary>
		public static float[] Dash = new float[ ] { 10.0f, 0.4f * 10 };
		public static float[] DashDot = new float[ ] { 10.0f, 0.4f * 10, 1.0f, 0.4f * 10 };
		public static float[] DashDotDot = new float[ ] { 10.0f, 0.4f * 10, 1.0f, 0.2f * 10, 1.0f, 0.4f * 10 };
		public static float[] Dot = new float[ ] { 1.0f, 0.2f * 10 };
    }
}
