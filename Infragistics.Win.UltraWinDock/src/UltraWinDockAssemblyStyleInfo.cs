/*
 * Describes the dock manager to the application styling framework by returning the shared role
 * definitions and one UltraDockManager component entry that lists its related roles, custom
 * properties, tooltip use and supported border, resize handle and sizing properties.
 */
using System.Collections;
using Infragistics.Win.AppStyling;
using Infragistics.Win.AppStyling.Definitions;

namespace Infragistics.Win.UltraWinDock
{
	public class UltraWinDockAssemblyStyleInfo : AssemblyStyleInfo
	{
		public override UIRoleDefinition[] GetRoles()
		{
			return StyleUtils.GetRoleDefinitions();
		}

		public override ComponentRoleDefinition[] GetComponents()
		{
			ComponentRoleDefinition component = new ComponentRoleDefinition("UltraDockManager", typeof(UltraDockManager));
			ArrayList dockManagerRoles = new ArrayList(StyleUtils.GetRoleNames());
			
			// Spin button roles are added on top of the shared role names so that styles can reach
			// them through this component.
			dockManagerRoles.Add("SpinButton");
			dockManagerRoles.AddRange(UIRoleNames.GetSpinButtonRoles(SpinButtonTypes.RightOrBottomAligned));

			component.RelatedRoles = (string[])dockManagerRoles.ToArray(typeof(string));
			component.CustomProperties = StyleUtils.GetCustomProperties();
			component.UsesToolTips = true;

			component.SupportedProperties =
				  SupportedComponentProperties.BorderStyle
				| SupportedComponentProperties.ResizeHandleSize
				| SupportedComponentProperties.Sizable;

			return new ComponentRoleDefinition[] { component };
		}
	}
}
