// Stand-in for the Infragistics core (Infragistics.Win.AppStyling): written from the callers in parts 032
// and 033, not the maker's code. No application style library is loaded in this stand-in, so a role
// resolves no values and the control's own settings apply.
using System;
using System.Collections;
using System.ComponentModel;

namespace Infragistics.Win.AppStyling
{
	public enum RoleState
	{
		Normal = 0, Active, Selected, HotTracked, HotTracking = HotTracked, MouseOver, Pressed, PressedActive,
		Disabled, ReadOnly, EditorInEditMode, ControlContainerButtonDefault,
	}

	public enum ResolutionOrder { Default = 0, ControlOnly, StyleOnly, ControlThenStyle, StyleThenControl }

	/// <summary>Whether style values come before, after or instead of the control's own values.</summary>
	public struct ResolutionOrderInfo
	{
		private readonly ResolutionOrder order;

		public ResolutionOrderInfo(ResolutionOrder order)
		{
			this.order = order;
		}

		public ResolutionOrder ResolutionOrder { get { return this.order; } }

		public bool UseStyleBefore { get { return this.order == ResolutionOrder.Default || this.order == ResolutionOrder.StyleThenControl || this.order == ResolutionOrder.StyleOnly; } }
		public bool UseStyleAfter { get { return this.order == ResolutionOrder.ControlThenStyle; } }
		public bool UseControlInfo { get { return this.order != ResolutionOrder.StyleOnly; } }
	}

	public enum ViewStyle { Standard = 0, Office2003, Office2007, Office2010, VisualStudio2005 }

	/// <summary>A role an element plays in a component's style (named, with its style values).</summary>
	public class UIRole
	{
		private readonly string name;
		private readonly Hashtable properties = new Hashtable();

		public UIRole(string name)
		{
			this.name = name;
		}

		public string Name { get { return this.name; } }

		/// <summary>Merges the role's values for the state into the appearance (none without a style library).</summary>
		public void ResolveAppearance(ref AppearanceData appearance, ref AppearancePropFlags requestedProps, RoleState state)
		{
		}

		public void ResolveAppearance(ref AppearanceData appearance, ref AppearancePropFlags requestedProps, RoleState state, ResolutionOrderInfo order)
		{
		}

		public UIElementButtonStyle GetButtonStyle(ComponentRole componentRole) { return UIElementButtonStyle.Default; }

		public UIElementBorderStyle BorderStyle { get { return UIElementBorderStyle.Default; } }

		public bool HasProperty(string name) { return this.properties.ContainsKey(name); }

		public object GetProperty(string name) { return this.properties[name]; }

		public override string ToString() { return this.name; }
	}

	/// <summary>The style of one component: its roles by name and how style values combine with its own.</summary>
	public class ComponentRole
	{
		private readonly object component;
		private readonly string name;
		private readonly Hashtable roles = new Hashtable(StringComparer.OrdinalIgnoreCase);
		private readonly Hashtable properties = new Hashtable();
		private readonly Hashtable cache = new Hashtable();

		public ComponentRole(object component, string name)
		{
			this.component = component;
			this.name = name;
		}

		public ComponentRole(object component) : this(component, component == null ? string.Empty : component.GetType().Name) { }

		public string Name { get { return this.name; } }

		public object Component { get { return this.component; } }

		public ResolutionOrder ResolutionOrder { get { return ResolutionOrder.Default; } }

		public ViewStyle ViewStyle { get { return ViewStyle.Standard; } }

		public ResolutionOrderInfo GetResolutionOrderInfo() { return new ResolutionOrderInfo(this.ResolutionOrder); }

		public static ResolutionOrderInfo GetResolutionOrderInfo(ComponentRole role)
		{
			return role == null ? new ResolutionOrderInfo(ResolutionOrder.Default) : role.GetResolutionOrderInfo();
		}

		public UIRole GetRole(string roleName)
		{
			UIRole role = (UIRole)this.roles[roleName];
			if (role == null)
			{
				role = new UIRole(roleName);
				this.roles[roleName] = role;
			}
			return role;
		}

		public bool HasProperty(string propertyName) { return this.properties.ContainsKey(propertyName); }

		public object GetProperty(string propertyName) { return this.properties[propertyName]; }

		public object GetCachedProperty(int index) { return this.cache[index]; }

		public void CachePropertyValue(int index, object value) { this.cache[index] = value; }

		public void ClearCachedPropertyValues() { this.cache.Clear(); }
	}

	/// <summary>An object whose look may come from an application style.</summary>
	public interface ISupportAppStyling
	{
		ComponentRole ComponentRole { get; }
	}

	/// <summary>Combines a style value with the control's value in the resolution order.</summary>
	public static class StyleUtilities
	{
		public static object CalculateResolvedValue(ResolutionOrder order, object styleValue, object controlValue, object defaultValue, object fallbackValue)
		{
			bool styleSet = styleValue != null && !object.Equals(styleValue, defaultValue);
			bool controlSet = controlValue != null && !object.Equals(controlValue, defaultValue);
			if (order == ResolutionOrder.ControlOnly)
				return controlSet ? controlValue : fallbackValue;
			if (order == ResolutionOrder.StyleOnly)
				return styleSet ? styleValue : fallbackValue;
			if (order == ResolutionOrder.ControlThenStyle)
				return controlSet ? controlValue : styleSet ? styleValue : fallbackValue;
			return styleSet ? styleValue : controlSet ? controlValue : fallbackValue;
		}

		public static EmbeddableElementDisplayStyle ViewStyleToEditorDisplayStyle(ComponentRole role)
		{
			return role != null && role.ViewStyle == ViewStyle.VisualStudio2005
				? EmbeddableElementDisplayStyle.VisualStudio2005 : EmbeddableElementDisplayStyle.Default;
		}
	}
}

namespace Infragistics.Win.AppStyling.Definitions
{
	/// <summary>Converts a style property's text form.</summary>
	public class AppStylePropertyConverter : TypeConverter
	{
	}

	/// <summary>A custom property a component offers to style libraries.</summary>
	public class AppStyleProperty
	{
		private readonly string name;
		private readonly Type type;
		private readonly AppStylePropertyConverter converter;

		public AppStyleProperty(string name, Type type, AppStylePropertyConverter converter)
		{
			this.name = name;
			this.type = type;
			this.converter = converter;
		}

		public string Name { get { return this.name; } }
		public Type PropertyType { get { return this.type; } }
	}

	/// <summary>Describes a role a component offers to style libraries.</summary>
	public class UIRoleDefinition
	{
		private readonly string name;
		private readonly string baseRoleName;

		public UIRoleDefinition(string name, string baseRoleName, AppearancePropFlags supportedProps, RoleState supportedStates)
		{
			this.name = name;
			this.baseRoleName = baseRoleName;
		}

		public UIRoleDefinition(string name, string baseRoleName, AppearancePropFlags supportedProps, RoleState supportedStates, AppStyleProperty[] customProperties)
			: this(name, baseRoleName, supportedProps, supportedStates)
		{
		}

		public string Name { get { return this.name; } }
		public string BaseRoleName { get { return this.baseRoleName; } }
	}

	/// <summary>Describes a component to style libraries.</summary>
	public class ComponentRoleDefinition
	{
		private readonly string name;
		private readonly Type componentType;

		public ComponentRoleDefinition(string name, Type componentType)
		{
			this.name = name;
			this.componentType = componentType;
		}

		public string Name { get { return this.name; } }
		public Type ComponentType { get { return this.componentType; } }
	}

	/// <summary>The style information an assembly offers.</summary>
	public abstract class AssemblyStyleInfo
	{
		public abstract ComponentRoleDefinition[] GetComponents();
		public abstract UIRoleDefinition[] GetRoles();
	}
}

namespace Infragistics.Win.AppStyling.Runtime
{
	/// <summary>Placeholder namespace of the runtime style loader (no loader in this stand-in).</summary>
	internal static class RuntimeNamespace
	{
	}
}
