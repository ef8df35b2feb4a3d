/*
 * Resolves and caches app-styling values for the dock manager, its panes and its tab managers, and
 * describes the styling roles and custom properties that the dock manager exposes. Role and
 * custom-property metadata live in flat object arrays built by GetRoleInfo and
 * GetCustomPropertiesInfo, and the step and offset constants are used to walk them. Value lookups
 * combine a style value, a control value, a default and a fallback under a resolution order. The
 * result is stored either in the manager's ComponentRole cache or in a pane's or tab manager's own
 * PropertyCache. The DirtyCachedPropertyVals overloads clear those caches so the next lookup
 * recomputes. CustomProperty and CachedProperty share one index space in the ComponentRole cache,
 * so their numbering must not overlap.
 */
using System;
using System.Text;
using Infragistics.Win.AppStyling;
using Infragistics.Win.AppStyling.Definitions;
using Infragistics.Win.Layout;

namespace Infragistics.Win.UltraWinDock
{
	/// <summary>
	/// Stateless holder of static helpers; the private constructor below keeps it from being
	/// instantiated.
	/// </summary>
	internal class StyleUtils
	{
		# region Private Constructor

		private StyleUtils() { }

		#endregion Private Constructor

		# region Constants

		/// <summary>
		/// Name under which the dock manager's component role is identified for app styling.
		/// </summary>
		internal const string UltraDockManagerRoleName = "UltraDockManager";

		/// <summary>
		/// Member counts of the two cached-property enums, computed once by the static constructor;
		/// with the current enums each is 2.
		/// </summary>
		internal static readonly int TabManagerCachePropertyCount;
		internal static readonly int PaneCachePropertyCount;

		# region Member Variables

		/// <summary>
		/// Each role record in GetRoleInfo occupies ROLES_STEP consecutive slots, and the ROLES_
		/// offsets pick a field within a record; for example, the name of the role at record n is
		/// at n * 5 + 1.
		/// </summary>
		internal const int ROLES_STEP = 5;
		internal const int ROLES_ROLE_ENUM = 0;
		internal const int ROLES_ROLE_NAME = 1;
		internal const int ROLES_BASE_ROLE_NAME = 2;
		internal const int ROLES_STATES = 3;
		internal const int ROLES_SUPPORTED_PROPS = 4;
		/// <summary>
		/// Each custom-property record in GetCustomPropertiesInfo occupies PROPS_STEP slots; for
		/// example, WindowStyle (record 1) has its name at 6 and its description key at 11.
		/// </summary>
		internal const int PROPS_STEP = 6;
		internal const int PROPS_PROP_NAME = 0;
		internal const int PROPS_PROP_TYPE = 1;
		internal const int PROPS_PROP_DEFAULT = 2;
		internal const int PROPS_PROP_CONVERTER = 3;
		internal const int PROPS_PROP_CONSTRAINT = 4;
		internal const int PROPS_PROP_DESC = 5;

		# endregion Member Variables

		# endregion Constants

		# region Static Constructor 

		/// <summary>
		/// Derives the counts from the enums themselves, so adding a member to either enum updates
		/// the matching count without further edits.
		/// </summary>
		static StyleUtils()
		{
			StyleUtils.TabManagerCachePropertyCount = Enum.GetValues(typeof(StyleUtils.TabManagerCachedProperty)).Length;
			StyleUtils.PaneCachePropertyCount = Enum.GetValues(typeof(StyleUtils.PaneCachedProperty)).Length;
		}

		# endregion Static Constructor 

		#region GetCachedPropertyValue methods
		/// <summary>
		/// Takes the button style of the given role from the owning dock manager (Default when that
		/// role is null), then resolves it against the control value with Default as the "unset"
		/// marker and stores the result in the tab manager's own cache under cacheProp.
		/// </summary>
		internal static object CacheButtonStylePropertyValue(TabManagerBase manager, TabManagerCachedProperty cacheProp, StyleUtils.Role roleId, object controlVal, object fallbackVal)
		{
			object styleValue;

			UIElementButtonStyle defaultValue = UIElementButtonStyle.Default;

			styleValue = StyleUtils.GetRoleButtonStyle(manager.Manager, roleId);

			return StyleUtils.CachePropertyValue(manager, cacheProp, styleValue, controlVal, defaultValue, fallbackVal);
		}

		/// <summary>
		/// Unlike the tab-manager overload, this reads the role through GetRole, which dereferences
		/// manager.ComponentRole directly, so the manager must have a component role when it is
		/// called.
		/// </summary>
		internal static object CacheButtonStylePropertyValue(UltraDockManager manager, CachedProperty prop, StyleUtils.Role role, UIElementButtonStyle controlVal, UIElementButtonStyle resolveVal)
		{
			UIElementButtonStyle styleValue = StyleUtils.GetRole(manager, role).GetButtonStyle(manager.ComponentRole);
			return StyleUtils.CachePropertyValue(manager, prop, styleValue, controlVal, UIElementButtonStyle.Default, resolveVal);
		}

		/// <summary>
		/// Border-style counterpart of the method above; GetRoleBorderStyle yields Default when the
		/// role lookup returns null.
		/// </summary>
		internal static object CacheBorderStylePropertyValue(UltraDockManager manager, CachedProperty prop, Role role, UIElementBorderStyle controlVal, UIElementBorderStyle resolveVal)
		{
			UIElementBorderStyle styleValue = StyleUtils.GetRoleBorderStyle(manager, role);
			return StyleUtils.CachePropertyValue(manager, prop, styleValue, controlVal, UIElementBorderStyle.Default, resolveVal);
		}

		/// <summary>
		/// With a component role, the role both resolves and stores the value, using the enum's
		/// integer as the cache slot. Without one, nothing is cached and ResolveValueHelper picks
		/// between the control value and the resolve value.
		/// </summary>
		internal static object CachePropertyValue(UltraDockManager manager, CachedProperty prop, object styleValue, object controlVal, object defVal, object resolveVal)
		{
			ComponentRole role = manager != null ? manager.ComponentRole : null;

			if (role != null)
			{
				return role.CachePropertyValue(styleValue, controlVal, defVal, resolveVal, (int)prop);
			}

			return ResolveValueHelper(controlVal, defVal, resolveVal);
		}

		/// <summary>
		/// Substitutes resolveVal only when val equals defVal and defVal and resolveVal are not the
		/// same object. For example, a control value of Default with a distinct fallback returns
		/// the fallback, and any non-default control value is returned as is. Boxed value types are
		/// separate objects, so passing two equal enums for defVal and resolveVal still lets the
		/// substitution happen.
		/// </summary>
		private static object ResolveValueHelper(object val, object defVal, object resolveVal)
		{
			return !object.ReferenceEquals(defVal, resolveVal) && object.Equals(val, defVal) ? resolveVal : val;
		}

		/// <summary>
		/// The style value is read by name from the role only if the role declares that property;
		/// otherwise null is passed as the style value and the role resolves from the control,
		/// default and resolve values alone.
		/// </summary>
		internal static object CachePropertyValue(UltraDockManager manager, StyleUtils.CustomProperty prop, object controlVal, object defVal, object resolveVal)
		{
			ComponentRole role = manager != null ? manager.ComponentRole : null;

			if (role != null)
			{
				string propertyName;
				object value = null;

				// get the object's value
				propertyName = GetCustomPropertyName(prop);
				if (role.HasProperty(propertyName))
					value = role.GetProperty(propertyName);

				return role.CachePropertyValue(value, controlVal, defVal, resolveVal, (int)prop);
			}

			return ResolveValueHelper(controlVal, defVal, resolveVal);
		}

		/// <summary>
		/// Resolves with the owning manager's resolution order (Default when the manager or its
		/// role is null) and always writes the result into the tab manager's PropertyCache, even
		/// when there is no component role.
		/// </summary>
		internal static object CachePropertyValue(TabManagerBase manager, TabManagerCachedProperty prop, object styleVal, object controlVal, object defVal, object fallbackVal)
		{
			object obj = StyleUtilities.CalculateResolvedValue(StyleUtils.GetResolutionOrder(manager.Manager), styleVal, controlVal, defVal, fallbackVal);

			// cache the value.
			manager.PropertyCache.CachePropertyValue((int)prop, obj);
			return obj;
		}

		/// <summary>
		/// Same as the tab-manager overload, but the value is stored in the pane's own
		/// PropertyCache under the PaneCachedProperty slot.
		/// </summary>
		internal static object CachePropertyValue(DockablePaneBase pane, PaneCachedProperty prop, object styleVal, object controlVal, object defVal, object fallbackVal)
		{
			object obj = StyleUtilities.CalculateResolvedValue(StyleUtils.GetResolutionOrder(pane.Manager), styleVal, controlVal, defVal, fallbackVal);

			// cache the value.
			pane.PropertyCache.CachePropertyValue((int)prop, obj);
			return obj;
		}

		/// <summary>
		/// The style value comes from the manager's role by custom-property name when the role
		/// declares it, and is null otherwise. The result is cached per pane under prop, not in the
		/// role cache under the CustomProperty index.
		/// </summary>
		internal static object CachePropertyValue(DockablePaneBase pane, PaneCachedProperty prop, StyleUtils.CustomProperty property, object controlVal, object defVal, object fallbackVal)
		{
			object valueFromAppStyling = null;

			ComponentRole role = pane.Manager != null ? pane.Manager.ComponentRole : null;

			if (role != null)
			{
				string propertyName = StyleUtils.GetCustomPropertyName(property);

				if (role.HasProperty(propertyName))
					valueFromAppStyling = role.GetProperty(propertyName);
			}

			return CachePropertyValue(pane, prop, valueFromAppStyling, controlVal, defVal, fallbackVal);
		}
		#endregion GetCachedPropertyValue methods

		#region DirtyCache methods

		/// <summary>
		/// Calls to this method are removed by the compiler unless DEBUG is defined. It gathers the
		/// role-cache slots other than indexBeingSet that have no cached value into a
		/// comma-separated list of enum names.
		/// </summary>
		[System.Diagnostics.Conditional("DEBUG")]
		internal static void OutputUnsetCachedProps(Infragistics.Win.AppStyling.ComponentRole role, int indexBeingSet)
		{
			StringBuilder sb = new StringBuilder();
			for (int i = 0, count = role.PropertiesCacheCount; i < count; i++)
			{
				if (i != indexBeingSet)
				{
					object value;
					if (role.GetCachedProperty(i, out value) == false)
					{
						if (sb.Length > 0)
							sb.Append(",");

						// Slots up to CustomProperty.LastValue (7) are named as CustomProperty,
						// and higher slots as CachedProperty; for example, 3 becomes
						// GroupPaneTabStyle and 8 becomes BorderDockAreaSplitter.
						object asEnum = i <= (int)StyleUtils.CustomProperty.LastValue
							? (object)(StyleUtils.CustomProperty)i
							: (StyleUtils.CachedProperty)i;

						sb.Append(asEnum);
					}
				}
			}

			string s = sb.ToString();
		}

		/// <summary>
		/// The role's own border style is resolved once with a null control value and cached in the
		/// manager's role cache under property. Each call then resolves that cached value against
		/// this caller's controlVal and fallback, so the per-pane part is not cached. The manager
		/// and its ComponentRole must be non-null, since ResolutionOrder is read from the role
		/// directly.
		/// </summary>
		internal static Infragistics.Win.UIElementBorderStyle CalculateBorderStyle(DockablePaneBase pane, UIRole role, CachedProperty property, UIElementBorderStyle controlVal, UIElementBorderStyle fallback)
		{
			UltraDockManager manager = pane.Manager;
			object obj;
			// A false result means the slot is empty, or there is no role, in which case val is
			// null.
			if (false == GetCachedPropertyVal(manager, property, out obj))
				obj = StyleUtils.CachePropertyValue(manager, property, role.BorderStyle, null, UIElementBorderStyle.Default, UIElementBorderStyle.Default);
			return (Infragistics.Win.UIElementBorderStyle)StyleUtilities.CalculateResolvedValue(manager.ComponentRole.ResolutionOrder, obj, controlVal, UIElementBorderStyle.Default, fallback);
		}

		/// <summary>
		/// Button-style counterpart of CalculateBorderStyle. The cached role value comes from
		/// GetButtonStyle with the manager's ComponentRole, and the same non-null role precondition
		/// applies.
		/// </summary>
		internal static Infragistics.Win.UIElementButtonStyle CalculateButtonStyle(DockablePaneBase pane, UIRole role, CachedProperty property, UIElementButtonStyle controlVal, UIElementButtonStyle fallback)
		{
			UltraDockManager manager = pane.Manager;
			object obj;
			if (false == GetCachedPropertyVal(manager, property, out obj))
				obj = StyleUtils.CachePropertyValue(manager, property, role.GetButtonStyle(manager.ComponentRole), null, UIElementButtonStyle.Default, UIElementButtonStyle.Default);
			return (Infragistics.Win.UIElementButtonStyle)StyleUtilities.CalculateResolvedValue(manager.ComponentRole.ResolutionOrder, obj, controlVal, UIElementButtonStyle.Default, fallback);
		}

		/// <summary>
		/// Dirties the property cache of the specified manager and its controlpanes and floating windows; used only internally
		/// </summary>
		internal static void DirtyCachedPropertyVals(UltraDockManager manager)
		{
			// Clears the manager-level role cache first; the tab manager, control pane and dock
			// area caches are cleared next, only when a manager is present.
			ComponentRole role = manager != null ? manager.ComponentRole : null;

			if (role != null)
				role.ClearCachedPropertyValues();

			if (manager != null)
			{
				// Tell the tabmanagers of the docktabgroups to dump all cached values.
				manager.DirtyTabManagers(Utilities.TabManagerChangeType.PropertyCache);

				// Each control pane and each dock area clears its own cache; dock areas are group
				// panes, so the pane overload walks down into their children.
				foreach (DockableControlPane pane in manager.ControlPanes)
					StyleUtils.DirtyCachedPropertyVals(pane);

				foreach (DockAreaPane dockAreaPane in manager.DockAreas)
					StyleUtils.DirtyCachedPropertyVals(dockAreaPane);
			}
		}

		
		
		/// <summary>
		/// Clears this pane's cache and then recurses depth-first through DockableGroupPane
		/// children; any other pane ends the recursion.
		/// </summary>
		internal static void DirtyCachedPropertyVals(DockablePaneBase pane)
		{
			pane.PropertyCache.ClearCachedPropertyValues();

			DockableGroupPane grp = pane as DockableGroupPane;
			if (grp != null)
			{
				foreach (DockablePaneBase childPane in grp.Panes)
					StyleUtils.DirtyCachedPropertyVals(childPane);
			}
		}
		#endregion

		#region GetCachedProp methods
		/// <summary>
		/// Reads the tab manager's own cache at the enum's integer slot; false means no value has
		/// been cached there since the last clear.
		/// </summary>
		internal static bool GetCachedPropertyVal(TabManagerBase tabManager, TabManagerCachedProperty prop, out object val)
		{
			int i = (int)prop;
			return tabManager.PropertyCache.GetCachedProperty(i, out val);
		}

		/// <summary>
		/// Pane-level lookup in the pane's own PropertyCache, indexed by PaneCachedProperty, which
		/// is a separate index space from the role cache.
		/// </summary>
		internal static bool GetCachedPropertyVal(DockablePaneBase pane, PaneCachedProperty prop, out object val)
		{
			int i = (int)prop;
			return pane.PropertyCache.GetCachedProperty(i, out val);
		}

		/// <summary>
		/// CustomProperty and CachedProperty both go through the int overload into the same role
		/// cache, which is why CachedProperty numbering starts after CustomProperty.LastValue.
		/// </summary>
		internal static bool GetCachedPropertyVal(UltraDockManager manager, StyleUtils.CustomProperty prop, out object val)
		{
			return StyleUtils.GetCachedPropertyVal(manager, (int)prop, out val);
		}

		internal static bool GetCachedPropertyVal(UltraDockManager manager, CachedProperty prop, out object val)
		{
			return StyleUtils.GetCachedPropertyVal(manager, (int)prop, out val);
		}

		/// <summary>
		/// With no manager or no component role, val is set to null and the assignment expression
		/// compares null with null, so false is returned.
		/// </summary>
		private static bool GetCachedPropertyVal(UltraDockManager manager, int prop, out object val)
		{
			ComponentRole role = manager != null ? manager.ComponentRole : null;

			return role != null
				? role.GetCachedProperty(prop, out val)
				: (val = null) != null;
		}

		/// <summary>
		/// Variant that takes an explicit style value instead of reading it from the role by name;
		/// caching and the no-role fallback match the CachedProperty overload.
		/// </summary>
		internal static object CachePropertyValue(UltraDockManager manager, StyleUtils.CustomProperty prop, object styleValue, object controlVal, object defVal, object resolveVal)
		{
			ComponentRole role = manager != null ? manager.ComponentRole : null;

			if (role != null)
				return role.CachePropertyValue(styleValue, controlVal, defVal, resolveVal, (int)prop);

			return ResolveValueHelper(controlVal, defVal, resolveVal);
		}

		/// <summary>
		/// Returns the cached role value when one exists and otherwise computes and caches it.
		/// Without a component role nothing is cached, so every call recomputes through
		/// ResolveValueHelper.
		/// </summary>
		internal static object GetCachedPropertyVal(UltraDockManager manager, CustomProperty prop, object controlVal, object defVal, object resolveVal)
		{
			object val;

			if (!StyleUtils.GetCachedPropertyVal(manager, prop, out val))
				val = StyleUtils.CachePropertyValue(manager, prop, controlVal, defVal, resolveVal);

			return val;
		}
		#endregion GetCachedProp methods

		#region Resolution Order

		/// <summary>
		/// A missing manager or a manager without a component role yields ResolutionOrder.Default,
		/// so callers need not check either.
		/// </summary>
		internal static ResolutionOrder GetResolutionOrder(ISupportAppStyling manager)
		{
			if (manager == null || manager.ComponentRole == null)
				return ResolutionOrder.Default;
			else
				return manager.ComponentRole.ResolutionOrder;
		}

		internal static ResolutionOrderInfo GetResolutionOrderInfo(ISupportAppStyling manager)
		{
			return new ResolutionOrderInfo(StyleUtils.GetResolutionOrder(manager));
		}

		/// <summary>
		/// A null pane is passed on as a null manager, which yields the default resolution order.
		/// </summary>
		internal static ResolutionOrderInfo GetResolutionOrderInfo(DockablePaneBase pane)
		{
			return StyleUtils.GetResolutionOrderInfo(pane != null ? pane.Manager : null);
		}

		#endregion Resolution Order
		# region UIRole, UIElementButtonStyle

		/// <summary>
		/// Convenience overloads below discard the resolution-order info and forward to the core
		/// overload.
		/// </summary>
		internal static UIRole GetRole(UltraDockManager manager, Role role)
		{
			ResolutionOrderInfo resOrder;
			return GetRole(manager, role, out resOrder);
		}

		/// <summary>
		/// SplitterRole members carry the same numbers as their Role counterparts, so the cast
		/// selects the matching role; for example, DockAreaSplitterVert maps to 29.
		/// </summary>
		internal static UIRole GetRole(UltraDockManager manager, SplitterRole role)
		{
			ResolutionOrderInfo resOrder;
			return GetRole(manager, (Role)role, out resOrder);
		}

		internal static UIRole GetRole(DockablePaneBase pane, Role role)
		{
			ResolutionOrderInfo resOrder;
			return GetRole(pane, role, out resOrder);
		}

		internal static UIRole GetRole(DockablePaneBase pane, Role role, out ResolutionOrderInfo resOrder)
		{
			return GetRole(pane.Manager, role, out resOrder);
		}

		internal static UIRole GetRole(DockablePaneBase pane, SplitterRole role, out ResolutionOrderInfo resOrder)
		{
			return GetRole(pane, (Role)role, out resOrder);
		}

		internal static UIRole GetRole(UltraDockManager manager, SplitterRole role, out ResolutionOrderInfo resOrder)
		{
			return GetRole(manager, (Role)role, out resOrder);
		}

		/// <summary>
		/// Core lookup: reads the role's resolution-order info and fetches the UIRole by the Role
		/// enum's integer value. The manager and its ComponentRole must both be non-null.
		/// </summary>
		internal static UIRole GetRole(UltraDockManager manager, Role role, out ResolutionOrderInfo resOrder)
		{
			ComponentRole cr = manager.ComponentRole;
			resOrder = cr.GetResolutionOrderInfo();
			return cr.GetRole((int)role);
		}

		internal static UIRole GetRole(UnpinnedTabArea unpinnedTabArea)
		{
			ResolutionOrderInfo resOrder;
			return StyleUtils.GetRole(unpinnedTabArea, out resOrder);
		}

		/// <summary>
		/// Picks the unpinned tab area role from the area's docking side, e.g. Top maps to
		/// UnpinnedTabAreaTop; any other dock value falls back to the left role.
		/// </summary>
		internal static UIRole GetRole(UnpinnedTabArea unpinnedTabArea, out ResolutionOrderInfo resOrder)
		{
			StyleUtils.Role role;

			switch (unpinnedTabArea.Dock)
			{
				case System.Windows.Forms.DockStyle.Left:
					role = StyleUtils.Role.UnpinnedTabAreaLeft;
					break;
				case System.Windows.Forms.DockStyle.Right:
					role = StyleUtils.Role.UnpinnedTabAreaRight;
					break;
				case System.Windows.Forms.DockStyle.Top:
					role = StyleUtils.Role.UnpinnedTabAreaTop;
					break;
				case System.Windows.Forms.DockStyle.Bottom:
					role = StyleUtils.Role.UnpinnedTabAreaBottom;
					break;
				default:
					role = StyleUtils.Role.UnpinnedTabAreaLeft;
					break;
			}

			return StyleUtils.GetRole(unpinnedTabArea.Manager, role, out resOrder);
		}

		/// <summary>
		/// Gives Default when the role lookup returns null, so callers always receive a usable
		/// border style.
		/// </summary>
		internal static UIElementBorderStyle GetRoleBorderStyle(UltraDockManager manager, StyleUtils.Role eRole)
		{
			UIRole role = GetRole(manager, eRole);
			return role == null ? UIElementBorderStyle.Default : role.BorderStyle;
		}

		/// <summary>
		/// Passes null rather than a component role to GetButtonStyle, and gives Default when the
		/// role lookup returns null.
		/// </summary>
		internal static UIElementButtonStyle GetRoleButtonStyle(UltraDockManager manager, StyleUtils.Role eRole)
		{
			UIRole role = StyleUtils.GetRole(manager, eRole);
			return role == null ? UIElementButtonStyle.Default : role.GetButtonStyle(null);
		}

		# endregion UIRole, UIElementButtonStyle

		# region UIRole, Custom Prop Helpers

		/// <summary>
		/// Each value serves two purposes: it is the record number in GetCustomPropertiesInfo
		/// (value * PROPS_STEP) and it is a slot in the role cache. Values 0 to 7 must therefore
		/// stay in the same order as the records.
		/// </summary>
		internal enum CustomProperty
		{
			CaptionStyle = 0,
			WindowStyle = 1,
			CaptionGrabHandleStyle = 2,
			GroupPaneTabStyle = 3,
			HorizontalCaptionGrabHandleWidth = 4,
			VerticalCaptionGrabHandleHeight = 5,
			UnpinnedTabStyle = 6,
			DragIndicatorStyle = 7,

			LastValue = DragIndicatorStyle
		}

		/// <summary>
		/// Slots in a pane's own PropertyCache; PaneCachePropertyCount is derived from this enum.
		/// </summary>
		internal enum PaneCachedProperty
		{
			GrabHandleStyle = 0,
			TabStyle = 1,
		}

		/// <summary>
		/// Slots in a tab manager's own PropertyCache; TabManagerCachePropertyCount is derived from
		/// this enum.
		/// </summary>
		internal enum TabManagerCachedProperty
		{
			TabButtonStyleVert = 0,
			TabButtonStyleHorz = 1,
		}

		/// <summary>
		/// Continues numbering at CustomProperty.LastValue + 1 (8) so the role cache holds both
		/// kinds without collision. The border entries run 8 to 18, the button-style entries 19 to
		/// 23, and LastValue is 23.
		/// </summary>
		internal enum CachedProperty
		{
			BorderDockAreaSplitter = CustomProperty.LastValue + 1,
			BorderFlyoutSplitter = BorderDockAreaSplitter + 1,
			BorderGroupPaneSplitter = BorderFlyoutSplitter + 1,
			BorderControlPane = BorderGroupPaneSplitter + 1,
			BorderGroupPane = BorderControlPane + 1,
			BorderDockArea = BorderGroupPane + 1,
			BorderCaptionVert = BorderDockArea + 1,
			BorderCaptionHorz = BorderCaptionVert + 1,
			BorderFloatingCaptionVert = BorderCaptionHorz + 1,
			BorderFloatingCaptionHorz = BorderFloatingCaptionVert + 1,
			BorderUnpinnedTabArea = BorderFloatingCaptionHorz + 1,

			ButtonStyleNavigatorItem = BorderUnpinnedTabArea + 1,
			ButtonStyleNavigatorScrollButton = ButtonStyleNavigatorItem + 1,
			ButtonStyleCaptionButton = ButtonStyleNavigatorScrollButton + 1,
			ButtonStyleSlidingGroupHeaderVert = ButtonStyleCaptionButton + 1,
			ButtonStyleSlidingGroupHeaderHorz = ButtonStyleSlidingGroupHeaderVert + 1,

			// Should always be greater than the others
			LastValue = ButtonStyleSlidingGroupHeaderHorz
		}

		/// <summary>
		/// Builds a new flat array on each call, with six slots per property in the PROPS_ offset
		/// order: name, type, default, converter, constraint and resource key for the description.
		/// The single constraint, with a minimum of 0, is shared by the two int properties.
		/// </summary>
		private static object[] GetCustomPropertiesInfo()
		{
			ValueConstraint constraint = new ValueConstraint();
			constraint.MinInclusive = 0;

			return new object[]{
				"CaptionStyle", // CustomProperty.CaptionStyle
				typeof(CaptionStyle), CaptionStyle.Default, null, null, "LD_UltraDockManager_P_CaptionStyle",

				"WindowStyle", // CustomProperty.WindowStyle
				typeof(WindowStyle), WindowStyle.Default, null, null, "LD_UltraDockManager_P_WindowStyle",
				
				"CaptionGrabHandleStyle", // CustomProperty.CaptionGrabHandleStyle
				typeof(CaptionGrabHandleStyle), CaptionGrabHandleStyle.Default, null, null, "LD_PaneSettings_P_GrabHandleStyle",

				"GroupPaneTabStyle", // CustomProperty.GroupPaneTabStyle
				typeof(Infragistics.Win.UltraWinTabs.TabStyle), Infragistics.Win.UltraWinTabs.TabStyle.Default, null, null, "LD_GroupSettings_P_TabStyle",

				"HorizontalCaptionGrabHandleWidth", // CustomProperty.HorizontalCaptionGrabHandleWidth
				typeof(int), 0, null, constraint, "LD_UltraDockManager_P_HorizontalCaptionGrabHandleWidth",

				"VerticalCaptionGrabHandleHeight", // CustomProperty.VerticalCaptionGrabHandleHeight
				typeof(int), 0, null, constraint, "LD_UltraDockManager_P_VerticalCaptionGrabHandleHeight",

				"UnpinnedTabStyle", // CustomProperty.UnpinnedTabStyle
				typeof(Infragistics.Win.UltraWinTabs.TabStyle), Infragistics.Win.UltraWinTabs.TabStyle.Default, null, null, "LD_UltraDockManager_P_UnpinnedTabStyle",

				"DragIndicatorStyle",
				typeof(DragIndicatorStyle), DragIndicatorStyle.Default, null, null, "LD_UltraDockManager_P_DragIndicatorStyle",
			};
		}

		/// <summary>
		/// The result has one name per role record; for example, the loop index 10 is record 2,
		/// whose name is at 11 and lands in result[2].
		/// </summary>
		internal static string[] GetRoleNames()
		{
			object[] roleInfo = StyleUtils.GetRoleInfo();
			// Integer division assumes the array length is a whole multiple of ROLES_STEP; a short
			// final record would end the array early.
			string[] result = new string[roleInfo.Length / StyleUtils.ROLES_STEP];
			for (int i = 0; i < roleInfo.Length; i += StyleUtils.ROLES_STEP)
			{
				string roleName = (string)roleInfo[i + StyleUtils.ROLES_ROLE_NAME];
				result[i / StyleUtils.ROLES_STEP] = roleName;
			}
			return result;
		}

		/// <summary>
		/// Turns each six-slot record into an AppStyleProperty, looking up the description text
		/// from the resource key.
		/// </summary>
		internal static AppStyleProperty[] GetCustomProperties()
		{
			object[] propStructs = StyleUtils.GetCustomPropertiesInfo();
			System.Collections.ArrayList properties = new System.Collections.ArrayList();
			// The index jumps a whole record per pass, so offsets are added to i rather than to a
			// record number.
			for (int i = 0; i < propStructs.Length;
				i += StyleUtils.PROPS_STEP)
			{
				string propName = (string)propStructs[i + StyleUtils.PROPS_PROP_NAME];
				Type propType = (Type)propStructs[i + StyleUtils.PROPS_PROP_TYPE];
				object propDefVal = propStructs[i + StyleUtils.PROPS_PROP_DEFAULT];
				AppStylePropertyConverter propConverter = (AppStylePropertyConverter)
					propStructs[i + StyleUtils.PROPS_PROP_CONVERTER];
				ValueConstraint propConstraint = (ValueConstraint)propStructs[i + StyleUtils.PROPS_PROP_CONSTRAINT];
				string propDesc = (string)propStructs[i + StyleUtils.PROPS_PROP_DESC];
				AppStyleProperty asp = new AppStyleProperty(propName, propType, propConverter);
				asp.DefaultValue = propDefVal;
				asp.Constraint = propConstraint;
				asp.Description = Shared.SR.GetString(propDesc);
				properties.Add(asp);
			}
			return (AppStyleProperty[])properties.ToArray(typeof(AppStyleProperty));
		}

		/// <summary>
		/// Produces one UIRoleDefinition per record, in array order, with each base role given by
		/// name.
		/// </summary>
		internal static UIRoleDefinition[] GetRoleDefinitions()
		{
			System.Collections.ArrayList result = new System.Collections.ArrayList();
			object[] roleInfo = StyleUtils.GetRoleInfo();
			for (int i = 0; i < roleInfo.Length; i += StyleUtils.ROLES_STEP)
			{

				StyleUtils.Role role = (StyleUtils.Role)roleInfo[i + StyleUtils.ROLES_ROLE_ENUM];
				string roleName = (string)roleInfo[i + StyleUtils.ROLES_ROLE_NAME];
				string roleBase = (string)roleInfo[i + StyleUtils.ROLES_BASE_ROLE_NAME];
				RoleState[] roleStates = (RoleState[])roleInfo[i + StyleUtils.ROLES_STATES];

				SupportedRoleProperties supportedProps =
					(SupportedRoleProperties)roleInfo[i + StyleUtils.ROLES_SUPPORTED_PROPS];

				// Starts with no flags and ORs in each listed state; for example, Normal,
				// MouseOver and Selected combine into a single flags value holding all three.
				RoleState state = (RoleState)0;
				for (int j = 0; j < roleStates.Length; j++)
				{
					state = (RoleState)(state | roleStates[j]);
				}
				result.Add(new UIRoleDefinition(roleName, roleBase,
					state, supportedProps));
			}
			return (UIRoleDefinition[])result.ToArray(typeof(UIRoleDefinition));
		}

		// Helper function for info shown in the AppStyleSetter
		// 
		internal static object GetWindowStyle(ISupportAppStyling stylableObj, CustomProperty windowStyleProp)
		{
			// Stays null when the object has no component role.
			object result = null;
			ComponentRole role = stylableObj.ComponentRole;
			if (role != null)
			{
				string propName = StyleUtils.GetCustomPropertyName(windowStyleProp);
				if (role.HasProperty(propName))
					result = role.GetProperty(propName);

				// If window style is not set then show default window style based on the view style
				//
				if (result == null || result.Equals(WindowStyle.Default))
				{
					// View styles not listed here leave the result as it was, which is Default or
					// null when the property is unset.
					switch (role.ViewStyle)
					{
						case ViewStyle.Office2007:
							result = WindowStyle.Office2007;
							break;
						case ViewStyle.Office2003:
							result = WindowStyle.Office2003;
							break;
						case ViewStyle.VisualStudio2005:
							result = WindowStyle.VisualStudio2005;
							break;
					}
				}
			}
			return result;
		}
 
		// Enumeration order matches the order of the entries in the role info array.
		//
		internal enum Role
		{
			/// <summary>
			/// Members take consecutive values from 0, and the integer is passed to
			/// ComponentRole.GetRole. For example, PaneCaptionButton is 9 and DockAreaSplitterVert
			/// is 29, so inserting a member shifts every later value.
			/// </summary>
			PaneCaption = 0,
			PaneCaptionVert,
			PaneCaptionHorz,
			FloatingWindowCaption,
			FloatingWindowCaptionVert,
			FloatingWindowCaptionHorz,
			SlidingGroupHeader,
			SlidingGroupHeaderVert,
			SlidingGroupHeaderHorz,
			PaneCaptionButton,
			PaneCaptionButtonMax,
			PaneCaptionButtonMin,
			PaneCaptionButtonRestore,
			PaneCaptionButtonClose,
			PaneCaptionButtonMenu,
			PaneCaptionButtonPin,
			PaneCaptionButtonUnpin,
			UnpinnedTabItemVertLeft,
			UnpinnedTabItemVertRight,
			UnpinnedTabItemHorzTop,
			UnpinnedTabItemHorzBottom,
			GroupPaneTabItemVertLeft,
			GroupPaneTabItemVertRight,
			GroupPaneTabItemHorzTop,
			GroupPaneTabItemHorzBottom,
			DockMgrSplitter,
			DockAreaSplitter,
			FlyoutPaneSplitter,
			GroupPaneSplitter,
			DockAreaSplitterVert,
			FlyoutPaneSplitterVert,
			GroupPaneSplitterVert,
			DockAreaSplitterHorz,
			FlyoutPaneSplitterHorz,
			GroupPaneSplitterHorz,
			DockMgrPane,
			ControlPane,
			GroupPane,
			DockAreaPane,
			DockMgrPaneContent,
			ControlPaneContent,
			GroupPaneContent,
			DockAreaPaneContent,
			UnpinnedTabArea,
			UnpinnedTabAreaVert,
			UnpinnedTabAreaHorz,
			UnpinnedTabAreaTop,
			UnpinnedTabAreaBottom,
			UnpinnedTabAreaLeft,
			UnpinnedTabAreaRight,
			UnpinnedTabItemAreaVertLeft,
			UnpinnedTabItemAreaVertRight,
			UnpinnedTabItemAreaHorzTop,
			UnpinnedTabItemAreaHorzBottom,
			GroupPaneTabAreaVertLeft,
			GroupPaneTabAreaVertRight,
			GroupPaneTabAreaHorzTop,
			GroupPaneTabAreaHorzBottom,
			GroupPaneTabClientAreaVert,
			GroupPaneTabClientAreaHorz,
			NavigatorItemBase,
			NavigatorItem,
			NavigatorScrollButtonItem,
			NavigatorItemArea,
			NavigatorItemDescArea,
			NavigatorItemDescBody,
			NavigatorItemDescBody2,
			NavigatorItemDescHeader,
			NavigatorListHeader,
			NavigatorDialogFooter,
			NavigatorDialogHeader,
			NavigatorDialog,

			/// <summary>
			/// The grab handle roles are the last records in GetRoleInfo, matching their position
			/// at the end of the enum.
			/// </summary>
			DockCaptionGrabHandle,
			DockCaptionGrabHandleVert,
			DockCaptionGrabHandleHorz
		}

		/// <summary>
		/// A subset of Role limited to the six oriented splitter roles (29 to 34), so splitter code
		/// can only request those roles.
		/// </summary>
		internal enum SplitterRole
		{
			DockAreaSplitterVert = Role.DockAreaSplitterVert,
			FlyoutPaneSplitterVert = Role.FlyoutPaneSplitterVert,
			GroupPaneSplitterVert = Role.GroupPaneSplitterVert,
			DockAreaSplitterHorz = Role.DockAreaSplitterHorz,
			FlyoutPaneSplitterHorz = Role.FlyoutPaneSplitterHorz,
			GroupPaneSplitterHorz = Role.GroupPaneSplitterHorz
		}

		/// <summary>
		/// Builds a new flat array on each call, with five slots per role in the ROLES_ offset
		/// order: enum value, role name, base role name, states and supported properties. A base
		/// name is either a role defined earlier in this array, such as DockPaneCaption for its
		/// vertical and horizontal variants, or a name defined outside this array, such as Base or
		/// Button.
		/// </summary>
		private static object[] GetRoleInfo()
		{
			return new object[]{
				StyleUtils.Role.PaneCaption, "DockPaneCaption", "Base",
				new RoleState[]{RoleState.Normal, RoleState.MouseOver,RoleState.Selected},
				SupportedRoleProperties.Settings,

				StyleUtils.Role.PaneCaptionVert, "DockPaneCaptionVertical", "DockPaneCaption",
				new RoleState[]{RoleState.Normal, RoleState.MouseOver,RoleState.Selected},
				SupportedRoleProperties.Settings,

				StyleUtils.Role.PaneCaptionHorz, "DockPaneCaptionHorizontal", "DockPaneCaption",
				new RoleState[]{RoleState.Normal, RoleState.MouseOver,RoleState.Selected},
				SupportedRoleProperties.Settings,

				StyleUtils.Role.FloatingWindowCaption, "DockFloatingWindowCaption", "DockPaneCaption",
				new RoleState[]{RoleState.Normal, RoleState.MouseOver,RoleState.Selected},
				SupportedRoleProperties.Settings,

				StyleUtils.Role.FloatingWindowCaptionVert, "DockFloatingWindowCaptionVertical", "DockFloatingWindowCaption",
				new RoleState[]{RoleState.Normal, RoleState.MouseOver,RoleState.Selected},
				SupportedRoleProperties.Settings,

				StyleUtils.Role.FloatingWindowCaptionHorz, "DockFloatingWindowCaptionHorizontal", "DockFloatingWindowCaption",
				new RoleState[]{RoleState.Normal, RoleState.MouseOver,RoleState.Selected},
				SupportedRoleProperties.Settings,

				StyleUtils.Role.SlidingGroupHeader, "DockSlidingGroupHeader", "Header",
				new RoleState[]{RoleState.Normal, RoleState.MouseOver,RoleState.Selected, RoleState.Disabled},
				SupportedRoleProperties.ButtonStyle,

				StyleUtils.Role.SlidingGroupHeaderVert, "DockSlidingGroupHeaderVertical", "DockSlidingGroupHeader",
				new RoleState[]{RoleState.Normal, RoleState.MouseOver,RoleState.Selected, RoleState.Disabled},
				SupportedRoleProperties.ButtonStyle,

				StyleUtils.Role.SlidingGroupHeaderHorz, "DockSlidingGroupHeaderHorizontal", "DockSlidingGroupHeader",
				new RoleState[]{RoleState.Normal, RoleState.MouseOver,RoleState.Selected, RoleState.Disabled},
				SupportedRoleProperties.ButtonStyle,

				StyleUtils.Role.PaneCaptionButton, "DockPaneCaptionButton", "Button",
				new RoleState[]{RoleState.Normal, RoleState.MouseOver,RoleState.PressedActive},
				SupportedRoleProperties.ButtonStyle,

				StyleUtils.Role.PaneCaptionButtonMax, "DockPaneMaximizeButton", "DockPaneCaptionButton",
				new RoleState[]{RoleState.Normal, RoleState.MouseOver,RoleState.PressedActive},
				SupportedRoleProperties.None,

				StyleUtils.Role.PaneCaptionButtonMin, "DockPaneMinimizeButton", "DockPaneCaptionButton",
				new RoleState[]{RoleState.Normal, RoleState.MouseOver,RoleState.PressedActive},
				SupportedRoleProperties.None,

				StyleUtils.Role.PaneCaptionButtonRestore, "DockPaneRestoreButton", "DockPaneCaptionButton",
				new RoleState[]{RoleState.Normal, RoleState.MouseOver,RoleState.PressedActive},
				SupportedRoleProperties.None,

				StyleUtils.Role.PaneCaptionButtonClose, "DockPaneCloseButton", "DockPaneCaptionButton",
				new RoleState[]{RoleState.Normal, RoleState.MouseOver,RoleState.PressedActive},
				SupportedRoleProperties.None,

				StyleUtils.Role.PaneCaptionButtonMenu, "DockPaneMenuButton", "DockPaneCaptionButton",
				new RoleState[]{RoleState.Normal, RoleState.MouseOver,RoleState.PressedActive},
				SupportedRoleProperties.None,

				StyleUtils.Role.PaneCaptionButtonPin, "DockPanePinButton", "DockPaneCaptionButton",
				new RoleState[]{RoleState.Normal, RoleState.MouseOver,RoleState.PressedActive},
				SupportedRoleProperties.None,

				StyleUtils.Role.PaneCaptionButtonUnpin, "DockPaneUnpinButton", "DockPaneCaptionButton",
				new RoleState[]{RoleState.Normal, RoleState.MouseOver,RoleState.PressedActive},
				SupportedRoleProperties.None,

				StyleUtils.Role.UnpinnedTabItemVertLeft, "UnpinnedTabItemVerticalLeft", "TabItemVerticalLeft",
				new RoleState[]{RoleState.Normal, RoleState.MouseOver,RoleState.Selected,RoleState.Disabled},
				SupportedRoleProperties.ButtonStyle,

				StyleUtils.Role.UnpinnedTabItemVertRight, "UnpinnedTabItemVerticalRight", "TabItemVerticalRight",
				new RoleState[]{RoleState.Normal, RoleState.MouseOver,RoleState.Selected,RoleState.Disabled},
				SupportedRoleProperties.ButtonStyle,

				StyleUtils.Role.UnpinnedTabItemHorzTop, "UnpinnedTabItemHorizontalTop", "TabItemHorizontalTop",
				new RoleState[]{RoleState.Normal, RoleState.MouseOver,RoleState.Selected,RoleState.Disabled},
				SupportedRoleProperties.ButtonStyle,

				StyleUtils.Role.UnpinnedTabItemHorzBottom, "UnpinnedTabItemHorizontalBottom", "TabItemHorizontalBottom",
				new RoleState[]{RoleState.Normal, RoleState.MouseOver,RoleState.Selected,RoleState.Disabled},
				SupportedRoleProperties.ButtonStyle,

				StyleUtils.Role.GroupPaneTabItemVertLeft, "GroupPaneTabItemVerticalLeft", "TabItemVerticalLeft",
				new RoleState[]{RoleState.Normal, RoleState.MouseOver,RoleState.Selected,RoleState.Disabled},
				SupportedRoleProperties.ButtonStyle,

				StyleUtils.Role.GroupPaneTabItemVertRight, "GroupPaneTabItemVerticalRight", "TabItemVerticalRight",
				new RoleState[]{RoleState.Normal, RoleState.MouseOver,RoleState.Selected,RoleState.Disabled},
				SupportedRoleProperties.ButtonStyle,

				StyleUtils.Role.GroupPaneTabItemHorzTop, "GroupPaneTabItemHorizontalTop", "TabItemHorizontalTop",
				new RoleState[]{RoleState.Normal, RoleState.MouseOver,RoleState.Selected,RoleState.Disabled},
				SupportedRoleProperties.ButtonStyle,

				StyleUtils.Role.GroupPaneTabItemHorzBottom, "GroupPaneTabItemHorizontalBottom", "TabItemHorizontalBottom",
				new RoleState[]{RoleState.Normal, RoleState.MouseOver,RoleState.Selected,RoleState.Disabled},
				SupportedRoleProperties.ButtonStyle,

				StyleUtils.Role.DockMgrSplitter, "DockManagerSplitterBar", "SplitterBar",
				new RoleState[]{RoleState.Normal },
				SupportedRoleProperties.Settings,

				StyleUtils.Role.DockAreaSplitter, "DockAreaSplitterBar", "DockManagerSplitterBar",
				new RoleState[]{RoleState.Normal },
				SupportedRoleProperties.Settings,

				StyleUtils.Role.FlyoutPaneSplitter, "FlyoutPaneSplitterBar", "DockManagerSplitterBar",
				new RoleState[]{RoleState.Normal },
				SupportedRoleProperties.Settings,

				StyleUtils.Role.GroupPaneSplitter, "GroupPaneSplitterBar", "DockManagerSplitterBar",
				new RoleState[]{RoleState.Normal },
				SupportedRoleProperties.Settings,

				StyleUtils.Role.DockAreaSplitterVert, "DockAreaSplitterBarVertical", "DockAreaSplitterBar",
				new RoleState[]{RoleState.Normal },
				SupportedRoleProperties.None,

				StyleUtils.Role.FlyoutPaneSplitterVert, "FlyoutPaneSplitterBarVertical", "FlyoutPaneSplitterBar",
				new RoleState[]{RoleState.Normal },
				SupportedRoleProperties.None,

				StyleUtils.Role.GroupPaneSplitterVert, "GroupPaneSplitterBarVertical", "GroupPaneSplitterBar",
				new RoleState[]{RoleState.Normal },
				SupportedRoleProperties.None,

				StyleUtils.Role.DockAreaSplitterHorz, "DockAreaSplitterBarHorizontal", "DockAreaSplitterBar",
				new RoleState[]{RoleState.Normal },
				SupportedRoleProperties.None,

				StyleUtils.Role.FlyoutPaneSplitterHorz, "FlyoutPaneSplitterBarHorizontal", "FlyoutPaneSplitterBar",
				new RoleState[]{RoleState.Normal },
				SupportedRoleProperties.None,

				StyleUtils.Role.GroupPaneSplitterHorz, "GroupPaneSplitterBarHorizontal", "GroupPaneSplitterBar",
				new RoleState[]{RoleState.Normal },
				SupportedRoleProperties.None,

				StyleUtils.Role.DockMgrPane, "DockManagerPane", "Base",
				new RoleState[]{RoleState.Normal },
				SupportedRoleProperties.None,

				StyleUtils.Role.ControlPane, "DockControlPane", "DockManagerPane",
				new RoleState[]{RoleState.Normal },
				SupportedRoleProperties.None,

				StyleUtils.Role.GroupPane, "DockGroupPane", "DockManagerPane",
				new RoleState[]{RoleState.Normal },
				SupportedRoleProperties.None,

				StyleUtils.Role.DockAreaPane, "DockAreaPane", "DockManagerPane",
				new RoleState[]{RoleState.Normal },
				SupportedRoleProperties.None,

				StyleUtils.Role.DockMgrPaneContent, "DockManagerPaneContentArea", "Base",
				new RoleState[]{RoleState.Normal, RoleState.Selected},
				SupportedRoleProperties.Settings,

				StyleUtils.Role.ControlPaneContent, "DockControlPaneContentArea", "DockManagerPaneContentArea",
				new RoleState[]{RoleState.Normal, RoleState.Selected},
				SupportedRoleProperties.Settings,

				StyleUtils.Role.GroupPaneContent, "DockGroupPaneContentArea", "DockManagerPaneContentArea",
				new RoleState[]{RoleState.Normal, RoleState.Selected},
				SupportedRoleProperties.Settings,

				StyleUtils.Role.DockAreaPaneContent, "DockAreaPaneContentArea", "DockManagerPaneContentArea",
				new RoleState[]{RoleState.Normal, RoleState.Selected},
				SupportedRoleProperties.Settings,

				StyleUtils.Role.UnpinnedTabArea, "UnpinnedTabArea", "ControlArea",
				new RoleState[]{RoleState.Normal},
				SupportedRoleProperties.Settings,

				StyleUtils.Role.UnpinnedTabAreaVert, "UnpinnedTabAreaVertical","UnpinnedTabArea",
				new RoleState[]{RoleState.Normal},
				SupportedRoleProperties.None,

				StyleUtils.Role.UnpinnedTabAreaHorz, "UnpinnedTabAreaHorizontal","UnpinnedTabArea",
				new RoleState[]{RoleState.Normal},
				SupportedRoleProperties.None,

				StyleUtils.Role.UnpinnedTabAreaTop, "UnpinnedTabAreaTop", "UnpinnedTabAreaHorizontal",
				new RoleState[]{RoleState.Normal},
				SupportedRoleProperties.None,

				StyleUtils.Role.UnpinnedTabAreaBottom, "UnpinnedTabAreaBottom", "UnpinnedTabAreaHorizontal",
				new RoleState[]{RoleState.Normal},
				SupportedRoleProperties.None,

				StyleUtils.Role.UnpinnedTabAreaLeft, "UnpinnedTabAreaLeft", "UnpinnedTabAreaVertical",
				new RoleState[]{RoleState.Normal},
				SupportedRoleProperties.None,

				StyleUtils.Role.UnpinnedTabAreaRight, "UnpinnedTabAreaRight", "UnpinnedTabAreaVertical",
				new RoleState[]{RoleState.Normal},
				SupportedRoleProperties.None,

				StyleUtils.Role.UnpinnedTabItemAreaVertLeft, "UnpinnedTabItemAreaVerticalLeft", "TabItemAreaVerticalLeft",
				new RoleState[]{RoleState.Normal },
				SupportedRoleProperties.None,

				StyleUtils.Role.UnpinnedTabItemAreaVertRight, "UnpinnedTabItemAreaVerticalRight", "TabItemAreaVerticalRight",
				new RoleState[]{RoleState.Normal },
				SupportedRoleProperties.None,

				StyleUtils.Role.UnpinnedTabItemAreaHorzTop, "UnpinnedTabItemAreaHorizontalTop", "TabItemAreaHorizontalTop",
				new RoleState[]{RoleState.Normal },
				SupportedRoleProperties.None,

				StyleUtils.Role.UnpinnedTabItemAreaHorzBottom, "UnpinnedTabItemAreaHorizontalBottom", "TabItemAreaHorizontalBottom",
				new RoleState[]{RoleState.Normal },
				SupportedRoleProperties.None,

				StyleUtils.Role.GroupPaneTabAreaVertLeft, "GroupPaneTabItemAreaVerticalLeft", "TabItemAreaVerticalLeft",
				new RoleState[]{RoleState.Normal },
				SupportedRoleProperties.None,

				StyleUtils.Role.GroupPaneTabAreaVertRight, "GroupPaneTabItemAreaVerticalRight", "TabItemAreaVerticalRight",
				new RoleState[]{RoleState.Normal },
				SupportedRoleProperties.None,

				StyleUtils.Role.GroupPaneTabAreaHorzTop, "GroupPaneTabItemAreaHorizontalTop", "TabItemAreaHorizontalTop",
				new RoleState[]{RoleState.Normal },
				SupportedRoleProperties.None,

				StyleUtils.Role.GroupPaneTabAreaHorzBottom, "GroupPaneTabItemAreaHorizontalBottom", "TabItemAreaHorizontalBottom",
				new RoleState[]{RoleState.Normal },
				SupportedRoleProperties.None,

				StyleUtils.Role.GroupPaneTabClientAreaVert, "GroupPaneTabClientAreaVertical", "TabClientAreaVertical",
				new RoleState[]{RoleState.Normal },
				SupportedRoleProperties.None,

				StyleUtils.Role.GroupPaneTabClientAreaHorz, "GroupPaneTabClientAreaHorizontal", "TabClientAreaHorizontal",
				new RoleState[]{RoleState.Normal },
				SupportedRoleProperties.None,

				StyleUtils.Role.NavigatorItemBase, "DockNavigatorItemBase", "Base",
				new RoleState[]{RoleState.Normal, RoleState.MouseOver},
				SupportedRoleProperties.ButtonStyle,

				StyleUtils.Role.NavigatorItem, "DockNavigatorItem", "DockNavigatorItemBase",
				new RoleState[]{RoleState.Normal, RoleState.MouseOver, RoleState.Disabled},
				SupportedRoleProperties.ButtonStyle,

				StyleUtils.Role.NavigatorScrollButtonItem, "DockNavigatorScrollButtonItem", "DockNavigatorItemBase",
				new RoleState[]{RoleState.Normal, RoleState.MouseOver},
				SupportedRoleProperties.ButtonStyle,

				StyleUtils.Role.NavigatorItemArea, "DockNavigatorItemArea", "Base",
				new RoleState[]{RoleState.Normal },
				SupportedRoleProperties.None,

				StyleUtils.Role.NavigatorItemDescArea, "DockNavigatorItemDescriptionArea", "Base",
				new RoleState[]{RoleState.Normal },
				SupportedRoleProperties.None,

				StyleUtils.Role.NavigatorItemDescBody, "DockNavigatorItemDescriptionBody", "Base",
				new RoleState[]{RoleState.Normal },
				SupportedRoleProperties.None,

				StyleUtils.Role.NavigatorItemDescBody2, "DockNavigatorItemDescriptionBody2", "DockNavigatorItemDescriptionBody",
				new RoleState[]{RoleState.Normal },
				SupportedRoleProperties.None,

				StyleUtils.Role.NavigatorItemDescHeader, "DockNavigatorItemDescriptionHeader", "Base",
				new RoleState[]{RoleState.Normal },
				SupportedRoleProperties.None,

				StyleUtils.Role.NavigatorListHeader, "DockNavigatorListHeader", "Base",
				new RoleState[] { RoleState.Normal },
				SupportedRoleProperties.None,

				StyleUtils.Role.NavigatorDialogFooter, "NavigatorDialogFooter", "Base",
				new RoleState[] { RoleState.Normal },
				SupportedRoleProperties.None,

				StyleUtils.Role.NavigatorDialogHeader, "NavigatorDialogHeader", "Base",
				new RoleState[] { RoleState.Normal },
				SupportedRoleProperties.None,

				StyleUtils.Role.NavigatorDialog, "NavigatorDialog", "Base",
				new RoleState[] { RoleState.Normal },
				SupportedRoleProperties.None,

				StyleUtils.Role.DockCaptionGrabHandle, "DockCaptionGrabHandle", "Base",
				new RoleState[] { RoleState.Normal },
				SupportedRoleProperties.None,

				StyleUtils.Role.DockCaptionGrabHandleVert, "DockCaptionGrabHandleVertical", "DockCaptionGrabHandle",
				new RoleState[] { RoleState.Normal },
				SupportedRoleProperties.None,

				StyleUtils.Role.DockCaptionGrabHandleHorz, "DockCaptionGrabHandleHorizontal", "DockCaptionGrabHandle",
				new RoleState[] { RoleState.Normal },
				SupportedRoleProperties.None,
			};
		}

		/// <summary>
		/// Finds the name slot of the property's record by multiplying its value by PROPS_STEP; for
		/// example, DragIndicatorStyle (7) is read from index 42. The whole info array is rebuilt
		/// on every call.
		/// </summary>
		internal static string GetCustomPropertyName(StyleUtils.CustomProperty prop)
		{
			string propName;
			object[] propertiesInfo = StyleUtils.GetCustomPropertiesInfo();
			propName = (string)propertiesInfo[(int)prop * StyleUtils.PROPS_STEP + StyleUtils.PROPS_PROP_NAME];
			return propName;
		}

		# endregion UIRole, Custom Prop Helpers
	}
}
