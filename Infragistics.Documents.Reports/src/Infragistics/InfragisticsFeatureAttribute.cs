/*
 * Declares a marker attribute that tags the assembly, types and members with a feature name,
 * subfeature name, version string and exclude flag, and only stores these four values.
 */
using System;
using System.Diagnostics;

namespace Infragistics
{
	using System.ComponentModel;

	/// <summary>
	/// With Conditional("DEBUG"), the compiler keeps a use of this attribute in metadata only when
	/// DEBUG is defined where it is applied, and Inherited = false keeps it off derived classes and
	/// overriding members.
	/// </summary>
	[AttributeUsage(AttributeTargets.Assembly
		| AttributeTargets.Class
		| AttributeTargets.Struct
		| AttributeTargets.Enum
		| AttributeTargets.Constructor
		| AttributeTargets.Method
		| AttributeTargets.Property
		| AttributeTargets.Field
		| AttributeTargets.Event
		| AttributeTargets.Interface
		| AttributeTargets.Delegate, Inherited = false)]
	[Conditional("DEBUG")]
	[EditorBrowsable(EditorBrowsableState.Never)]
	[Serializable()]
	internal class InfragisticsFeatureAttribute : Attribute
	{
		private bool exclude = false;
		private string featureName = null;
		private string subfeatureName = null;
		private string version = null;

		public InfragisticsFeatureAttribute()
		{
		}

		public bool Exclude
		{
			get
			{
				return this.exclude;
			}
			set
			{
				this.exclude = value;
			}
		}

		public string FeatureName
		{
			get
			{
				return this.featureName;
			}
			set
			{
				this.featureName = value;
			}
		}

		public string SubFeatureName
		{
			get
			{
				return this.subfeatureName;
			}
			set
			{
				this.subfeatureName = value;
			}
		}

		public string Version
		{
			get
			{
				return this.version;
			}
			set
			{
				this.version = value;
			}
		}
	}
}
