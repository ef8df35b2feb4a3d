// Stand-in for the Infragistics core (Infragistics.Shared licensing types): written from the callers
// in parts 032 and 033, not the maker's code. The provider hands out a licence object that names the
// component and the products its attribute lists; it reads no key and checks none.
using System;
using System.ComponentModel;

namespace Infragistics.Shared
{
	public enum ProductType
	{
		Default = 0,
	}

	/// <summary>A product that an assembly is licensed with.</summary>
	public abstract class UltraProductInfoBase
	{
		private readonly string name;

		protected UltraProductInfoBase(string name)
		{
			this.name = name;
		}

		public string Name { get { return this.name; } }
	}

	public sealed class UltraProductInfo : UltraProductInfoBase
	{
		private readonly string registryPath;
		private readonly string productCode;
		private readonly Guid id;

		public UltraProductInfo(string name, string registryPath, string productCode, Guid id, bool isSuite,
			ProductType productType, byte major, byte minor) : base(name)
		{
			this.registryPath = registryPath;
			this.productCode = productCode;
			this.id = id;
		}

		public UltraProductInfo(string name, string registryPath, string productCode,
			string registryPath2, string productCode2, Guid id, bool isSuite,
			ProductType productType, byte major, byte minor)
			: this(name, registryPath, productCode, id, isSuite, productType, major, minor)
		{
		}
	}

	/// <summary>Names the component a licence is for.</summary>
	[AttributeUsage(AttributeTargets.Class)]
	public abstract class UltraLicenseBaseAttribute : Attribute
	{
		private readonly string componentName;

		protected UltraLicenseBaseAttribute(string componentName)
		{
			this.componentName = componentName;
		}

		public string ComponentName { get { return this.componentName; } }

		public abstract UltraProductInfoBase[] GetLicensedWithProducts();
	}

	/// <summary>The licence a component holds.</summary>
	public class UltraLicense : License
	{
		private readonly Type type;
		private readonly string componentName;

		public UltraLicense(Type type, string componentName)
		{
			this.type = type;
			this.componentName = componentName;
		}

		public string ComponentName { get { return this.componentName; } }

		public override string LicenseKey { get { return string.Empty; } }

		public override void Dispose() { }
	}

	public interface IUltraLicensedComponent
	{
		UltraLicense License { get; }
	}

	/// <summary>Gives a component its licence object from the component's licence attribute.</summary>
	public class UltraLicenseProvider : LicenseProvider
	{
		public override License GetLicense(LicenseContext context, Type type, object instance, bool allowExceptions)
		{
			UltraLicenseBaseAttribute attribute =
				(UltraLicenseBaseAttribute)Attribute.GetCustomAttribute(type, typeof(UltraLicenseBaseAttribute), true);
			return new UltraLicense(type, attribute != null ? attribute.ComponentName : type.Name);
		}
	}
}
