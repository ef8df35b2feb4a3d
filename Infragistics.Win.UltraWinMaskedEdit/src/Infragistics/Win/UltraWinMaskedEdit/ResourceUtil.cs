using System.Text;
using Infragistics.Shared;

/// <summary>
/// A single shared customizer, created once when the type is first used. Resources.Customizer
/// returns this same instance.
/// </summary>
internal class ResourceCustomizerLocator
{
	internal static readonly ResourceCustomizer Customizer = new ResourceCustomizer();
}

namespace Infragistics.Win.UltraWinMaskedEdit
{
	using System.Runtime.InteropServices;

	/// <summary>
	/// The private constructor and static-only members mean the class is never instantiated and
	/// only forwards to SR.
	/// </summary>
	[ComVisible(false)]
	public sealed class Resources
	{
		// take the old Customizer off and make the Customizer property
		// return the value from the new type
		// 
		private Resources() 
		{
		
		}

		// static
		public static ResourceCustomizer Customizer
		{
			// Every caller receives the one shared instance, so customizations made through it
			// apply to all resource lookups.
			get { return ResourceCustomizerLocator.Customizer; }
		}

		/// <summary>
		/// The args are passed to SR for substitution into the resource string.
		/// </summary>
		public static string GetString(string name, params object[] args)
		{
			return SR.GetString(name, args);
		}

		public static string GetString(string name)
		{
			return SR.GetString(name);
		}

		public static object GetObject(string name)
		{
			return SR.GetObject(name);
		}
	}

}
