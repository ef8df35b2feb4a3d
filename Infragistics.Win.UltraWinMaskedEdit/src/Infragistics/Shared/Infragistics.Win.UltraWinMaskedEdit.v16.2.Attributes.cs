/*
 * Declares a class-level attribute that reports which product licenses cover this assembly. A
 * static constructor parses a fixed version string, derives two two-digit codes from its major and
 * minor parts, and builds one shared table of product-info entries. Each entry combines a product
 * name, a backslash-separated path string, a two-digit prefix joined to one of the derived codes,
 * a GUID, a true flag, a shared product type and the major and minor numbers. Instances only pass
 * a component name to the base class, and GetLicensedWithProducts hands back the shared table,
 * which the runtime fills before any instance can ask for it.
 */
using System;

namespace Infragistics.Shared
{
	/// <summary>Provides the products this assembly is licensed with.</summary>
	/// <remarks>UltraLicense attribute is for internal use only and should never be applied to a component.</remarks>
	[AttributeUsage( AttributeTargets.Class )]
	internal sealed class UltraLicenseAttribute : UltraLicenseBaseAttribute
	{
		/// <summary>
		/// Filled once by the static constructor and then only read; it is shared by every instance
		/// of the attribute.
		/// </summary>
		static private readonly UltraProductInfoBase[] products;

		/// <summary>
		/// The runtime runs this once, before the first instance is created or any static member is
		/// used, so products is never null when GetLicensedWithProducts runs.
		/// </summary>
		static UltraLicenseAttribute()
		{
			// Every code below depends only on this literal, which gives Major 16 and Minor 2; a
			// malformed string makes the Version constructor throw, and that surfaces as a
			// TypeInitializationException on first use of the attribute.
			Version ver = new Version( "16.2.20162.2111" );
			// Both parts fit in a byte, so these casts lose nothing for this version; the same
			// byte values are passed to every entry.
			byte major = (byte)ver.Major;
			byte minor = (byte)ver.Minor;

			// the product codes are derived from the version
			int releaseNumber = major * 2 + minor - 23 + 14;
			// With Major 16 and Minor 2, releaseNumber is 16*2 + 2 - 23 + 14 = 25, and the "00"
			// format yields "25"; a single-digit result would be zero-padded, so 7 would become
			// "07".
			string releaseCode = releaseNumber.ToString( "00" );
			// shiftedNumber trails releaseNumber by 3, so here it is 22 and shiftedCode is "22".
			int shiftedNumber = releaseNumber - 3;
			string shiftedCode = shiftedNumber.ToString( "00" );

			// This single default value is passed to every entry in the table below.
			ProductType productType = default( ProductType );

			// The table has 30 entries: five product names, each paired with three path strings
			// ending in CLR2x, CLR3x and CLR4x, and each name-and-path pair appears twice, once
			// with its own prefix plus shiftedCode and once with a different prefix plus
			// releaseCode. Both entries of a pair carry the same GUID. For this version, the first
			// entry's code is "52" + "22" = "5222" and the fourth's is "91" + "25" = "9125".
			products =
                new UltraProductInfoBase[]
				{
				new UltraProductInfo( "Infragistics Ultimate", 
					"Infragistics\\NetAdvantage\\CLR2x", "52" + shiftedCode, 
					new Guid("{B61E6CFB-CDE6-4E42-9164-0FBCBAA8A7A9}"), true,
					productType, major, minor),

                new UltraProductInfo( "Infragistics Ultimate",
					"Infragistics\\NetAdvantage\\CLR3x", "52" + shiftedCode, 
					new Guid("{0D4F3CEC-1B84-4990-990B-8A4B8159A8B5}"), true,
                    productType, major, minor),

                new UltraProductInfo( "Infragistics Ultimate",
					"Infragistics\\NetAdvantage\\CLR4x", "52" + shiftedCode, 
					new Guid("{FF3F5058-C056-4108-A51A-C46E7473A380}"), true,
                    productType, major, minor),

				new UltraProductInfo( "Infragistics Ultimate", 
					"Infragistics\\NetAdvantage\\CLR2x", "91" + releaseCode, 
					new Guid("{B61E6CFB-CDE6-4E42-9164-0FBCBAA8A7A9}"), true,
					productType, major, minor),

				new UltraProductInfo( "Infragistics Ultimate",
					"Infragistics\\NetAdvantage\\CLR3x", "91" + releaseCode, 
					new Guid("{0D4F3CEC-1B84-4990-990B-8A4B8159A8B5}"), true,
                    productType, major, minor),

                new UltraProductInfo( "Infragistics Ultimate",
					"Infragistics\\NetAdvantage\\CLR4x", "91" + releaseCode, 
					new Guid("{FF3F5058-C056-4108-A51A-C46E7473A380}"), true,
                    productType, major, minor),

				new UltraProductInfo( "Infragistics Professional", 
					"Infragistics\\NetAdvantage\\Net\\CLR2x", "53" + shiftedCode, 
					new Guid("{FCF31B8B-A325-4C88-9D25-889697B7902C}"), true,
                    productType, major, minor),

				new UltraProductInfo( "Infragistics Professional", 
					"Infragistics\\NetAdvantage\\Net\\CLR3x", "53" + shiftedCode, 
					new Guid("{5DEBFEDC-01EA-40c5-8E82-1BC473248E95}"), true,
                    productType, major, minor),

                new UltraProductInfo( "Infragistics Professional",
					"Infragistics\\NetAdvantage\\Net\\CLR4x", "53" + shiftedCode, 
					new Guid("{1A49E383-3A27-4f13-BCEB-7D07AA077E01}"), true,
                    productType, major, minor),

				new UltraProductInfo( "Infragistics Professional",
					"Infragistics\\NetAdvantage\\Net\\CLR2x", "92" + releaseCode, 
					new Guid("{FCF31B8B-A325-4C88-9D25-889697B7902C}"), true,
                    productType, major, minor),

				new UltraProductInfo( "Infragistics Professional",
                    "Infragistics\\NetAdvantage\\Net\\CLR3x", "92" + releaseCode,
					new Guid("{5DEBFEDC-01EA-40c5-8E82-1BC473248E95}"), true,
                    productType, major, minor),

                new UltraProductInfo( "Infragistics Professional",
					"Infragistics\\NetAdvantage\\Net\\CLR4x", "92" + releaseCode, 
					new Guid("{1A49E383-3A27-4f13-BCEB-7D07AA077E01}"), true,
                    productType, major, minor),

                new UltraProductInfo("NetAdvantage Select",
                    "Infragistics\\NetAdvantage\\Net\\Full\\CLR2x", "54" + shiftedCode, 
					new Guid("{65FF9BF3-D092-44AE-8DF9-7538186926DD}"), true,
                    productType, major, minor),

                new UltraProductInfo( "NetAdvantage Select",
					"Infragistics\\NetAdvantage\\Net\\Full\\CLR3x", "54" + shiftedCode, 
					new Guid("{99BEC9DA-FA15-4a26-8095-EC3CF1DEFA2A}"), true,
                    productType, major, minor),

                new UltraProductInfo( "NetAdvantage Select",
					"Infragistics\\NetAdvantage\\Net\\Full\\CLR4x", "54" + shiftedCode, 
					new Guid("{0EAA6A3D-8E4F-40DA-9876-6BFAC3C9659D}"), true,
                    productType, major, minor),

				new UltraProductInfo( "NetAdvantage Select",
					"Infragistics\\NetAdvantage\\Net\\Full\\CLR2x", "93" + releaseCode, 
					new Guid("{65FF9BF3-D092-44AE-8DF9-7538186926DD}"), true,
                    productType, major, minor),

				new UltraProductInfo( "NetAdvantage Select",
					"Infragistics\\NetAdvantage\\Net\\Full\\CLR3x", "93" + releaseCode, 
					new Guid("{99BEC9DA-FA15-4a26-8095-EC3CF1DEFA2A}"), true,
                    productType, major, minor),

                new UltraProductInfo( "NetAdvantage Select",
					"Infragistics\\NetAdvantage\\Net\\Full\\CLR4x", "93" + releaseCode, 
					new Guid("{0EAA6A3D-8E4F-40DA-9876-6BFAC3C9659D}"), true,
                    productType, major, minor),

				new UltraProductInfo( "Infragistics Windows Forms",
					"Infragistics\\NetAdvantage\\Net\\Self\\WinForms\\CLR2x", "28" + shiftedCode, 
					new Guid("{39AE5830-084D-4b09-9C1F-57D29568324A}"), true,
                    productType, major, minor),

				new UltraProductInfo( "Infragistics Windows Forms",
					"Infragistics\\NetAdvantage\\Net\\Self\\WinForms\\CLR3x", "28" + shiftedCode, 
					new Guid("{58C891AB-DD19-447f-A216-ACCC66E89C5D}"), true,
                    productType, major, minor),

                new UltraProductInfo( "Infragistics Windows Forms",
					"Infragistics\\NetAdvantage\\Net\\Self\\WinForms\\CLR4x", "28" + shiftedCode, 
					new Guid("{BDA9BEE1-767F-4AB3-8BA2-A33CC3164FE4}"), true,
                    productType, major, minor),

				new UltraProductInfo( "Infragistics Windows Forms",
					"Infragistics\\NetAdvantage\\Net\\Self\\WinForms\\CLR2x", "48" + releaseCode, 
					new Guid("{39AE5830-084D-4b09-9C1F-57D29568324A}"), true,
                    productType, major, minor),

				new UltraProductInfo( "Infragistics Windows Forms",
					"Infragistics\\NetAdvantage\\Net\\Self\\WinForms\\CLR3x", "48" + releaseCode, 
					new Guid("{58C891AB-DD19-447f-A216-ACCC66E89C5D}"), true,
                    productType, major, minor),

                new UltraProductInfo( "Infragistics Windows Forms",
					"Infragistics\\NetAdvantage\\Net\\Self\\WinForms\\CLR4x", "48" + releaseCode, 
					new Guid("{BDA9BEE1-767F-4AB3-8BA2-A33CC3164FE4}"), true,
                    productType, major, minor),

                new UltraProductInfo( "NetAdvantage Win Client",
					"Infragistics\\NetAdvantage\\Net\\Full\\WinForms\\CLR2x", "57" + shiftedCode, 
					new Guid("{EC1C0DCF-1A52-4AE9-9CDC-CB3A9501AFDD}"), true,
                    productType, major, minor),

				new UltraProductInfo( "NetAdvantage Win Client",
					"Infragistics\\NetAdvantage\\Net\\Full\\WinForms\\CLR3x", "57" + shiftedCode, 
					new Guid("{1F5E9CDC-67B7-456c-AF35-9D79D498BA0A}"), true,
                    productType, major, minor),

                new UltraProductInfo( "NetAdvantage Win Client",
					"Infragistics\\NetAdvantage\\Net\\Full\\WinForms\\CLR4x", "57" + shiftedCode, 
					new Guid("{54AF595E-C8B0-4a16-8CA0-B9E936A8231F}"), true,
                    productType, major, minor),

				new UltraProductInfo( "NetAdvantage Win Client",
					"Infragistics\\NetAdvantage\\Net\\Full\\WinForms\\CLR2x", "95" + releaseCode, 
					new Guid("{EC1C0DCF-1A52-4AE9-9CDC-CB3A9501AFDD}"), true,
                    productType, major, minor),

				new UltraProductInfo( "NetAdvantage Win Client",
					"Infragistics\\NetAdvantage\\Net\\Full\\WinForms\\CLR3x", "95" + releaseCode, 
					new Guid("{1F5E9CDC-67B7-456c-AF35-9D79D498BA0A}"), true,
                    productType, major, minor),

                new UltraProductInfo( "NetAdvantage Win Client",
					"Infragistics\\NetAdvantage\\Net\\Full\\WinForms\\CLR4x", "95" + releaseCode, 
					new Guid("{54AF595E-C8B0-4a16-8CA0-B9E936A8231F}"), true,
                    productType, major, minor)
				};
		}

		/// <summary>
		/// Only stores the component name through the base constructor; the licensed-product table
		/// is per type, not per instance.
		/// </summary>
		internal UltraLicenseAttribute( string componentName ) : base( componentName ) {}
 
		/// <summary>
		/// Returns the array built by the static constructor, so every call and every attribute
		/// instance receives the same array reference with the same 30 entries.
		/// </summary>
		public override UltraProductInfoBase[] GetLicensedWithProducts()
		{
			return products;
		}
	}
}
