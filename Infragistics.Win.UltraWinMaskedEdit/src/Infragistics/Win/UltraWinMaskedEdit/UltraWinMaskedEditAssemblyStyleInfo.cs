namespace Infragistics.Win.UltraWinMaskedEdit
{
    using System;
    using System.Drawing;
    using System.ComponentModel;
    using System.Drawing.Design;
    using Infragistics.Win;
    using System.Windows.Forms;
    using System.Collections;
    using Infragistics.Shared;
	using Infragistics.Win.AppStyling;
	using Infragistics.Win.AppStyling.Definitions;

	/// <summary>
	/// The assembly level AppStyling information for the assembly.
	/// </summary>
	public class UltraWinMaskedEditAssemblyStyleInfo : AssemblyStyleInfo
	{
		/// <summary>
		/// Called to get a set of role definitions for the assembly.
		/// </summary>
		/// <returns>An array of <see cref="UIRoleDefinition"/> objects.</returns>
		/// <remarks>Called seperately from the <see cref="GetComponents"/> since some UIRoles may not be tied to a specific component but rather be used across components. For example, strings for an Infragistics.Win.AppStyling.UIRole may have a RelatedRoles property for each applicable control for which the role could apply.</remarks>
		/// <seealso cref="GetComponents"/>
		public override UIRoleDefinition[] GetRoles( )
		{
			ArrayList list = new ArrayList( );

			// The role name must match StyleUtils.UltraMaskedEditUIRole, which GetComponents lists
			// as the related role.
			UIRoleDefinition uiRole = new UIRoleDefinition( "UltraMaskedEdit", 
				"EditorControl", 
				RoleState.Normal
					| RoleState.Disabled 
					| RoleState.ControlContainerButtonDefault, 
				SupportedRoleProperties.Appearance );

			list.Add( uiRole );

			return (UIRoleDefinition[])list.ToArray( typeof(UIRoleDefinition) );
		}

		/// <summary>
		/// Called to get the component role definitions for the assembly.
		/// </summary>
		/// <returns>An array of <see cref="ComponentRoleDefinition"/> objects.</returns>
		/// <remarks>For the most part, only controls will be UIElements and align themselves with a specific type of control. For each control, a <i>ComponentRoleDefinition</i> should be defined to describe which types of UIRoles it supports.</remarks>
		public override ComponentRoleDefinition[] GetComponents( )
		{
			ComponentRoleDefinition rd = new ComponentRoleDefinition( StyleUtils.UltraMaskedEditComponentRoleName, 
				typeof(UltraMaskedEdit) );

			rd.EditorType = typeof(Infragistics.Win.EditorWithMask);

			// Links the component to the UI role that GetRoles defines.
			rd.RelatedRoles = new string[ ] { StyleUtils.UltraMaskedEditUIRole };

			// with the 12.1 release we have defined a set of extra properties that can be 
			// applied to a role. the following properties are supported by new components
			// and should be passed along to the ComponentRoleDefinition.
			//
			rd.CustomProperties = StyleUtils.GetCustomProperties( );
            
			rd.SupportedProperties = SupportedComponentProperties.Appearance |
				SupportedComponentProperties.BorderStyle |
				SupportedComponentProperties.ButtonStyle |
				SupportedComponentProperties.ThreeStateCheckBox |
                SupportedComponentProperties.HighlightOnFocus;

			return new ComponentRoleDefinition[] { rd };
		}
	}

	/// <summary>
	/// Internal class used to reduce inefficienies in the code. 
	/// This prevents from carrying a lot of state around.
	/// </summary>
	internal sealed class StyleUtils
	{
		private StyleUtils( ) { }

		internal enum CachedProperty
		{
			DisplayStyle,
			BorderStyle,
			SpinButtonStyle,
			/// <summary>
			/// LastValue must track the last member if members are added.
			/// </summary>
			LastValue = SpinButtonStyle
		}

		/// <summary>
		/// The name of the <see cref="UIRole"/>UIRole created by the <see cref="UltraWinMaskedEditAssemblyStyleInfo"/>.
		/// </summary>
		public const string UltraMaskedEditUIRole = "UltraMaskedEdit";

		/// <summary>
		/// The name of the component role for the masked edit control.
		/// </summary>
		public const string UltraMaskedEditComponentRoleName = "UltraMaskedEdit";

		internal static bool UseControlInfo( UltraControlBase ultraCtrl )
		{
			// with resoultion order, the UseControlInfo property is always true
			// for AppStyling, but we still need to check the order to determine
			// if the delegate is being used.
			//
			return StyleUtils.GetResolutionOrder( ultraCtrl ).UseControlInfo;
		}

		internal static ResolutionOrderInfo GetResolutionOrder( UltraControlBase ultraCtrl )
		{
			ComponentRole cr = ultraCtrl.ComponentRole;			
			return ComponentRole.GetResolutionOrderInfo( cr );
		}

		internal static UIRole GetRole( UltraControlBase ultraCtrl, string roleName )
		{
			return GetRole( ultraCtrl.ComponentRole, roleName );
		}

		internal static UIRole GetRole( UltraControlBase ultraCtrl, string roleName, out ResolutionOrderInfo resOrder )
		{
			return GetRole( ultraCtrl.ComponentRole, roleName, out resOrder );
		}

		internal static UIRole GetRole( ComponentRole componentRole, string roleName )
		{
			if ( null == componentRole )
				return null;

			return componentRole.GetRole( roleName );
		}

		internal static UIRole GetRole( ComponentRole componentRole, string roleName, out ResolutionOrderInfo resOrder )
		{
			resOrder = ComponentRole.GetResolutionOrderInfo( componentRole );

			if ( null == componentRole )
				return null;

			return componentRole.GetRole( roleName );
		}

		internal static bool GetCachedPropertyVal( UltraControlBase ultraCtrl, CachedProperty prop, out object val )
		{
			ComponentRole cr = ultraCtrl.ComponentRole;

			if ( null != cr )
				return cr.GetCachedProperty( (int)prop, out val );

			val = null;
			return false;
		}

		private static object ResolveValueHelper( object val, object defVal, object resolveVal )
		{
			// Compares references, so boxed defaults that are equal but separate still resolve.
			// The control value is replaced only when it equals the default.
			if ( defVal != resolveVal
				&& object.Equals( val, defVal ) )
				return resolveVal;

			return val;
		}

		internal static object CachePropertyValue( UltraControlBase ultraCtrl, CachedProperty prop, object controlVal, object defVal, object resolveVal )
		{
			ComponentRole cr = ultraCtrl.ComponentRole;

			if ( null != cr )
				return cr.CachePropertyValue( (int)prop, StyleUtils.GetCustomPropertyName( prop ), controlVal, new object[] { defVal }, resolveVal );

			// Without a component role, the default is resolved directly and nothing is cached.
			return ResolveValueHelper( controlVal, defVal, resolveVal );
		}

		internal static object CachePropertyValue( UltraControlBase ultraCtrl, CachedProperty prop, object styleVal, object controlVal, object defVal, object resolveVal )
		{
			ComponentRole cr = ultraCtrl.ComponentRole;

			if ( null != cr )
				return cr.CachePropertyValue( styleVal, controlVal, defVal, resolveVal, (int)prop );

			// Without a component role, the default is resolved directly and nothing is cached.
			return ResolveValueHelper( controlVal, defVal, resolveVal );
		}

		internal static object ResolveValue( UltraControlBase ultraCtrl, object styleVal, object controlVal, object defVal, object resolveVal )
		{
			return StyleUtilities.CalculateResolvedValue(  ultraCtrl.ComponentRole.ResolutionOrder, styleVal, controlVal, defVal, resolveVal );
		}

		internal static UIElementBorderStyle GetRoleBorderStyle( UltraControlBase ultraCtrl, string roleName )
		{
			UIRole role = GetRole( ultraCtrl, roleName );

			if ( null == role )
				return UIElementBorderStyle.Default;

			return role.BorderStyle;
		}
		
		internal static UIElementButtonStyle GetRoleButtonStyle( UltraControlBase ultraCtrl, string roleName )
		{
			ComponentRole cr = ultraCtrl.ComponentRole;
			UIRole role = GetRole( cr, roleName );

			if ( null == role )
				return UIElementButtonStyle.Default;

			return role.GetButtonStyle( cr );
		}

		internal static UIElementButtonStyle GetComponentRoleButtonStyle( UltraControlBase ultraCtrl )
		{
			ComponentRole cr = ultraCtrl.ComponentRole;

			if ( null == cr )
				return UIElementButtonStyle.Default;

			return cr.ButtonStyle;
		}

		internal static void DirtyCachedPropertyVals( UltraControlBase ultraCtrl )
		{
			ComponentRole cr = ultraCtrl.ComponentRole;

			if ( null != cr )
				cr.ClearCachedPropertyValues( );
		}

		private static string[] cachedCustomPropertyNames;

		private static string[] GetCustomPropertyNames( )
		{
			if ( null != cachedCustomPropertyNames )
				return cachedCustomPropertyNames;

			object[] info = GetCustomPropertiesInfo( );

			// the names are at each array offset of 5
			string[] names = new string[info.Length / 5];

			for ( int i = 0; i < info.Length; i += 5 )
				names[i / 5] = (string)info[i];

			// Caches the names on first call. The table is static, so it never needs rebuilding.
			return cachedCustomPropertyNames = names;
		}

		internal static string GetCustomPropertyName( CachedProperty prop )
		{
			string[] names = GetCustomPropertyNames( );

			// The enum value indexes the name table, so the enum order must match the table order.
			return names[(int)prop];
		}

		private static object[] GetCustomPropertiesInfo( )
		{
			// Must keep five entries per property, in the order read by GetCustomProperties and
			// GetCustomPropertyNames.
			return new object[]
			{
			};
		}

		internal static AppStyleProperty [] GetCustomProperties( )
		{
			object [ ] info = GetCustomPropertiesInfo( );

			ArrayList props = new ArrayList( );

			for ( int i = 0; i < info.Length; i += 5 )
			{
				string name = (string)info[i];
				Type type = (Type)info[1+i];
				object defVal = info[2 + i];
				AppStylePropertyConverter converter = (AppStylePropertyConverter)info[ 3 + i];
				ValueConstraint constraint = (ValueConstraint)info[4 + i];

				AppStyleProperty prop = new AppStyleProperty( name, type, converter);

				prop.DefaultValue = defVal;
				prop.Constraint = constraint;
				props.Add( prop );
			}

			return (AppStyleProperty [])props.ToArray( typeof(AppStyleProperty) );
		}

		internal static void ResolveAppearance(UIRole role, RoleState state, ref AppearanceData appData, ref AppearancePropFlags flags)
		{
			if ( null != role )
				role.ResolveAppearance( ref appData, ref flags, state );
		}

		internal static void ResolveAppearance( UltraControlBase ultraCtrl,
			AppearanceBase controlAppearance, 
			string roleName,
			RoleState state,
			ref AppearanceData appData, 
			ref AppearancePropFlags flags)
		{
			ResolutionOrderInfo order;
			UIRole role = StyleUtils.GetRole( ultraCtrl, roleName, out order );

			ResolveAppearance( controlAppearance, role, state, order, ref appData, ref flags );
		}

		internal static void ResolveAppearance( 
			AppearanceBase controlAppearance, 
			UIRole role, 
			RoleState state,
			ResolutionOrderInfo order,
			ref AppearanceData appData, 
			ref AppearancePropFlags flags)
		{
			// Order matters: data merged first takes priority, so style-before beats the control
			// appearance, which beats style-after.
			if ( order.UseStyleBefore && null != role )
				role.ResolveAppearance( ref appData, ref flags, state );

			if ( order.UseControlInfo && null != controlAppearance )
				controlAppearance.MergeData( ref appData, ref flags );

			if ( order.UseStyleAfter && null != role )
				role.ResolveAppearance( ref appData, ref flags, state );
		}

		internal static bool HasAppearance( UIRole role, RoleState state )
		{
			return role != null && role.HasAppearance( state );
		}

		internal static UIElementButtonStyle ViewStyleToButtonStyle( ViewStyle viewStyle )
		{
			UIElementButtonStyle style = UIElementButtonStyle.Default;

			// View styles not listed fall back to the default button style.
			switch ( viewStyle )
			{
				case ViewStyle.Office2007:
					style = UIElementButtonStyle.Office2007;
					break;
				case ViewStyle.Office2003:
					style = UIElementButtonStyle.Office2003;
					break;
				case ViewStyle.Standard:
					style = UIElementButtonStyle.Default;
					break;
				case ViewStyle.Office2010:
					style = UIElementButtonStyle.Office2010;
					break;
			}

			return style;
		}

		internal static bool IsHottracking( System.Windows.Forms.Control ctrl )
		{
			// Without a handle the point conversion cannot be done, so disabled or unshown
			// controls never report hottracking.
			if ( null == ctrl || !ctrl.Enabled || !ctrl.IsHandleCreated )
				return false;

			Point pt = ctrl.PointToClient( Control.MousePosition );

			return ctrl.ClientRectangle.Contains( pt );
		}
	}
}
