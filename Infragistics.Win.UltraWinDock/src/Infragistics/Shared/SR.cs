using System;
using System.ComponentModel;
using System.Globalization;
using System.Resources;

namespace Infragistics.Shared
{
	/// <summary>
	/// Reads this assembly's resource strings and objects. A string set on the resource customizer wins
	/// over the compiled one; a name found in neither gives an empty string.
	/// </summary>
	internal sealed class SR
	{
		private static ResourceManager resources;

		private static ResourceManager Resources
		{
			get
			{
				if (resources == null)
					resources = new ResourceManager(AssemblyRef.BaseResourceName, typeof(SR).Assembly);
				return resources;
			}
		}

		private SR()
		{
		}

		public static string GetString(string name)
		{
			return GetString(name, null);
		}

		public static string GetString(string name, params object[] args)
		{
			string s = ResourceCustomizerLocator.Customizer.GetCustomizedString(name);

			if (s == null)
				s = GetUncustomizedString(name);

			if (args != null && args.Length > 0 && s.Length > 0)
			{
				try
				{
					s = string.Format(CultureInfo.CurrentCulture, s, args);
				}
				catch (FormatException)
				{
				}
			}

			return s;
		}

		public static string GetUncustomizedString(string name)
		{
			string s = null;

			try
			{
				s = Resources.GetString(name, CultureInfo.CurrentUICulture);
			}
			catch (MissingManifestResourceException)
			{
			}

			return s == null ? string.Empty : s;
		}

		public static object GetObject(string name)
		{
			try
			{
				return Resources.GetObject(name, CultureInfo.CurrentUICulture);
			}
			catch (MissingManifestResourceException)
			{
				return null;
			}
		}
	}

	/// <summary>
	/// A category whose name is looked up in the resources.
	/// </summary>
	[AttributeUsage(AttributeTargets.All, AllowMultiple = false, Inherited = true)]
	internal sealed class LocalizedCategoryAttribute : CategoryAttribute
	{
		public LocalizedCategoryAttribute(string category) : base(category)
		{
		}

		protected override string GetLocalizedString(string value)
		{
			return SR.GetUncustomizedString(value);
		}
	}

	/// <summary>
	/// A description whose text is looked up in the resources the first time it is read.
	/// </summary>
	[AttributeUsage(AttributeTargets.All, AllowMultiple = false, Inherited = true)]
	internal sealed class LocalizedDescriptionAttribute : DescriptionAttribute
	{
		private bool loaded;

		public LocalizedDescriptionAttribute(string description) : base(description)
		{
		}

		public override string Description
		{
			get
			{
				if (!this.loaded)
				{
					this.loaded = true;
					this.DescriptionValue = SR.GetUncustomizedString(base.Description);
				}

				return base.Description;
			}
		}
	}

	/// <summary>
	/// A designer property page whose tab caption is looked up in the resources.
	/// </summary>
	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	internal sealed class LocalizedUltraPropertyPageAttribute : UltraPropertyPageAttribute
	{
		public LocalizedUltraPropertyPageAttribute(string tabCaption, Type ultraPropControlType)
			: base(tabCaption, ultraPropControlType)
		{
		}

		public override string TabCaption
		{
			get { return SR.GetUncustomizedString(base.TabCaption); }
		}
	}

	/// <summary>
	/// Names the component that a licence of this assembly is for.
	/// </summary>
	[AttributeUsage(AttributeTargets.Class)]
	internal sealed class UltraLicenseAttribute : UltraLicenseBaseAttribute
	{
		internal UltraLicenseAttribute(string componentName) : base(componentName)
		{
		}

		public override UltraProductInfoBase[] GetLicensedWithProducts()
		{
			return new UltraProductInfoBase[0];
		}
	}
}
