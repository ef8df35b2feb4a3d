using System.ComponentModel;

namespace ValreVex.AutoPilot.CustomViews
{
	/// <summary>
	/// Finds a service (such as the report or default view service) for a view's component through
	/// the site the viewer or the editor gave it.
	/// </summary>
	public static class DataLinkService
	{
		/// <summary>
		/// The service of type T of the component's site, or null when the component has no site or
		/// the site has no such service.
		/// </summary>
		public static T GetService<T>(IComponent component) where T : class
		{
			if (component == null || component.Site == null)
			{
				return null;
			}
			return component.Site.GetService(typeof(T)) as T;
		}
	}
}
