// Stand-in for the Infragistics core (Infragistics.Win.AppStyling): written from the callers in
// Infragistics.Win.UltraWinDock and Infragistics.Win.UltraWinMaskedEdit, not the maker's code. No application
// style library is loaded in this stand-in, so a role resolves no values and the control's own settings
// apply.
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

		/// <summary>Whether the role sets any appearance value for the state (none without a style library).</summary>
		public bool HasAppearance(RoleState state) { return false; }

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

		/// <summary>The button style the style gives the component (none without a style library).</summary>
		public UIElementButtonStyle ButtonStyle { get { return UIElementButtonStyle.Default; } }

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

		public bool GetCachedProperty(int index, out object value)
		{
			value = this.cache[index];
			return this.cache.ContainsKey(index);
		}

		/// <summary>Resolves the style and control values in the resolution order, and caches the result.</summary>
		public object CachePropertyValue(object styleValue, object controlValue, object defaultValue, object resolveValue, int index)
		{
			object value = StyleUtilities.CalculateResolvedValue(this.ResolutionOrder, styleValue, controlValue, defaultValue, resolveValue);
			this.cache[index] = value;
			return value;
		}

		/// <summary>Resolves the named style property (none without a style library), the control value and the defaults.</summary>
		public object CachePropertyValue(int index, string propertyName, object controlValue, object[] defaultValues, object resolveValue)
		{
			object styleValue = propertyName == null ? null : this.GetProperty(propertyName);
			object defaultValue = defaultValues != null && defaultValues.Length > 0 ? defaultValues[0] : null;
			return this.CachePropertyValue(styleValue, controlValue, defaultValue, resolveValue, index);
		}

		/// <summary>The role at the position in the component's role definitions.</summary>
		public UIRole GetRole(int roleIndex)
		{
			return this.GetRole("#" + roleIndex.ToString(System.Globalization.CultureInfo.InvariantCulture));
		}

		public void ClearCachedPropertyValues() { this.cache.Clear(); }

		/// <summary>How many property values the component caches.</summary>
		public int PropertiesCacheCount { get; set; }
	}

	public enum SpinButtonTypes { None = 0, RightOrBottomAligned, LeftOrTopAligned }

	/// <summary>Names of the roles shared by several components.</summary>
	public static class UIRoleNames
	{
		public static string[] GetSpinButtonRoles(SpinButtonTypes types)
		{
			if (types == SpinButtonTypes.None)
				return new string[0];
			return new string[] { "SpinButtonItemUp", "SpinButtonItemDown" };
		}
	}

	/// <summary>The style role of a control, named after the control.</summary>
	public class UltraControlRole : ComponentRole
	{
		public UltraControlRole(object control, string name) : base(control, name) { }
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
	using Infragistics.Win.AppStyling;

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
		public object DefaultValue { get; set; }
		public ValueConstraint Constraint { get; set; }
		public string Description { get; set; }
	}

	[Flags]
	public enum SupportedRoleProperties { None = 0, Settings = 1, ButtonStyle = 2, BorderStyle = 4, Appearance = 8 }

	[Flags]
	public enum SupportedComponentProperties { None = 0, BorderStyle = 1, ResizeHandleSize = 2, Sizable = 4, Appearance = 8, ButtonStyle = 16, ThreeStateCheckBox = 32, HighlightOnFocus = 64 }

	/// <summary>Limits a style property's value may take.</summary>
	public class ValueConstraint
	{
		public object MinInclusive { get; set; }
		public object MaxInclusive { get; set; }
	}

	/// <summary>Describes a role a component offers to style libraries.</summary>
	public class UIRoleDefinition
	{
		private readonly string name;
		private readonly string baseRoleName;
		private readonly RoleState supportedStates;
		private readonly SupportedRoleProperties supportedProperties;

		public UIRoleDefinition(string name, string baseRoleName, RoleState supportedStates, SupportedRoleProperties supportedProperties)
		{
			this.name = name;
			this.baseRoleName = baseRoleName;
			this.supportedStates = supportedStates;
			this.supportedProperties = supportedProperties;
		}

		public string Name { get { return this.name; } }
		public string BaseRoleName { get { return this.baseRoleName; } }
		public RoleState SupportedStates { get { return this.supportedStates; } }
		public SupportedRoleProperties SupportedProperties { get { return this.supportedProperties; } }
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
		public string[] RelatedRoles { get; set; }
		public AppStyleProperty[] CustomProperties { get; set; }
		public bool UsesToolTips { get; set; }
		public Type EditorType { get; set; }
		public SupportedComponentProperties SupportedProperties { get; set; }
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

namespace Infragistics.Win.AppStyling
{
	/// <summary>A fixed number of cached resolved property values, each either set or not.</summary>
	public class StylePropertyCache
	{
		private readonly object[] values;
		private readonly bool[] isSet;

		public StylePropertyCache(int count)
		{
			this.values = new object[count];
			this.isSet = new bool[count];
		}

		public bool GetCachedProperty(int index, out object value)
		{
			value = this.values[index];
			return this.isSet[index];
		}

		public void CachePropertyValue(int index, object value)
		{
			this.values[index] = value;
			this.isSet[index] = true;
		}

		public void ClearCachedPropertyValues()
		{
			Array.Clear(this.values, 0, this.values.Length);
			Array.Clear(this.isSet, 0, this.isSet.Length);
		}
	}
}
