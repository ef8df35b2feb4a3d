using System;
using System.Reflection;
using System.Security.Permissions;
using System.Runtime.CompilerServices;
namespace Infragistics.Win.UltraWinDock.Serialization {
	/// <summary>
	/// A binder that allows 6.3 files to be deserialized in future versions.
	/// </summary>
	public class Binder : Infragistics.Win.Serialization.Binder {
		/// <summary>
		/// A binder method that allows any 6.3 file to be deserialized in a future version.
		/// </summary>
		[SecurityPermissionAttribute(SecurityAction.Demand, SerializationFormatter=true)] 
		public override Type BindToType( string assemblyName, string typeName ) {
			// If we are attempting to deserialize something from a previous version,
			// rebind it to the current one

			if (assemblyName == null || !assemblyName.StartsWith("Infragistics.Win.UltraWinDock"))
			{
				// Only types from this docking assembly are remapped; all others go to the base
				// binder.
				return base.BindToType(assemblyName, typeName);
			}
			Type type = null;
			try
			{
				// Any version of the docking assembly is mapped to the one that is loaded now, so
				// data saved by older versions still finds its types.
				assemblyName = typeof(Infragistics.Win.UltraWinDock.UltraDockManager).Assembly.FullName;
			}
			catch { assemblyName = AssemblyRef.BinderAssemblyName; }

			type = Type.GetType(string.Format("{0}, {1}", typeName, assemblyName));

            if (null == type)
            {
				// When the type is not in the current assembly, the base binder tries again with
				// the rewritten assembly name.
				return base.BindToType(assemblyName, typeName);
            }

            return type;
        }
	}
}
