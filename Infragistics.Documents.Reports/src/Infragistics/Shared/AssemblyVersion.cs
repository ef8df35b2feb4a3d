/*
 * Gathers version and build values as compile-time string constants, so every composite value is
 * fixed when the code is compiled.
 */
namespace Infragistics.Shared
{

	/// <summary>
	/// Version strings.
	/// </summary>
	internal sealed class AssemblyVersion
	{
		public const string MajorMinor = "16.2";
		public const string Build = "20162";
		public const string Revision = "2111";
		/// <summary>
		/// Constant concatenation joins the parts with dots, so "16.2", "20162" and "2111" give
		/// "16.2.20162.2111".
		/// </summary>
		public const string Version = MajorMinor + "." + Build + "." + Revision;
		public const string FileVersion = MajorMinor + "." + Build + "." + Revision;
		public const string ToolBoxBitmapFolder = "ToolboxBitmaps.CLR1.";
		public const string CompanyName = "Infragistics Inc.";
		public const string EndCopyrightYear = "2016";
		/// <summary>
		/// Only MajorMinor is kept, with ".0.0" added, so a new build or revision leaves this value
		/// unchanged.
		/// </summary>
		public const string SatelliteContractVersion = MajorMinor + ".0.0";
		public const string Configuration = "Release";
		internal const string PublicKeyToken = @"7dd5c3163f2cd0cb";
		[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
		public const string UnitTestPublicKey = @"00240000048000009400000006020000002400005253413100040000010001009d36715990915d884d630c397a6cd086373bc6d2790a6908be054327bad89268a3d5786ab19a7bd6035483894b28ec93e6d70ee3c56dfc9255310bc19efc9fc303e31b5944d2574ec350178d32ce46180f63e1d42cfa11b2e43c0b2d86b765544c8f47e1e94e4c56d3255e9c0440c5c21099226b36c9b9a0839a804d314277c2";

		// Brand
		public const string ProductTitleSuffix = "";

		/// <summary>
		/// The private constructor and sealed class mean no instances are made; only the constants
		/// are used.
		/// </summary>
		private AssemblyVersion()
		{
		}
	}
}
