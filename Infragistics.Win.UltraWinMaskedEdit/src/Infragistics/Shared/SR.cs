using System;
using System.Text;
using System.Reflection;
using System.Resources;
using System.Globalization;

namespace Infragistics.Shared 
{
	// This is a SourceFile SR class that will only return strings from the appropriate
	// localization assembly.
	//
	internal sealed class SR
	{
		/// <summary>
		/// Created once on first use by GetLoader and shared by every caller after that.
		/// </summary>
		private static SR loader = null;
		/// <summary>
		/// One manager per non-blank entry of the base name, searched in array order.
		/// </summary>
		private ResourceManager[] resources;

		/// <summary>
		/// Private, so instances come only from GetLoader.
		/// </summary>
		SR()
		{
			// The base name may list several resource sets separated by semicolons.
			// A resource manager is created for each non-blank entry.
			// 
			string baseName = AssemblyRef.BaseResourceName;

			// A name without ';' gives a single entry, so one resource manager is created.
			string[] baseResourceNames = baseName.Split( new char[1] { ';' } );

			int nonBlankResourceCount = 0;

			// Counted first so the array has no null slots for empty entries, which the lookups
			// would otherwise hit.
			foreach ( string n in baseResourceNames )
				if ( null != n && n.Length > 0 )
					nonBlankResourceCount++;

			resources = new ResourceManager[ nonBlankResourceCount ];

			// Resources are read from the assembly that holds this class, not the one that calls
			// it.
			Assembly exectuingAssembly = this.GetType( ).Assembly;

			{
				int idx = 0;

				foreach ( string resName in baseResourceNames )
				{
					if ( resName != null && resName.Length > 0 )
						resources[ idx++ ] = new ResourceManager( resName, exectuingAssembly );
				}
			}
		}

		// Use GetLoader so that the SR class loads lazily and
		// the actual ResourceManager is not loaded untill the first call to GetString(...)
		private static SR GetLoader()
		{
			// Checked again inside the lock so two threads racing here build only one loader.
			if (loader == null) 
			{
				System.Type type = typeof(SR);

                // Locks on the SR type object, so any other code locking typeof(SR) contends with
                // this.
                System.Threading.Monitor.Enter(type);
                try 
				{
					if (loader == null) 
						loader = new SR();
                } 
				finally 
				{
                    // Released in finally so a throwing constructor does not leave the type
                    // locked.
                    System.Threading.Monitor.Exit(type);
                }
            }

			return loader;
		}

		public static string GetString(string name) 
		{
			return GetString(null, name);
		}
		
		public static string GetString(string name, params object[] args) 
		{
			return GetString(null, name, args);
		}
		
		public static string GetString(CultureInfo culture, string name) 
		{
			return GetString(culture, name, null);
		}
		
		public static string GetString(CultureInfo culture, string name, params object[] args) 
		{
            return GetStringHelper(true, culture, name, args);
		}

        /// <summary>
        /// Customized strings win over resource strings when allowed. A missing resource gives an
        /// empty string, never null.
        /// </summary>
        private static string GetStringHelper(bool allowCustomizedStrings, CultureInfo culture, string name, params object[] args)
        {
            string s = null;

            if (allowCustomizedStrings)
                s = ResourceCustomizerLocator.Customizer.GetCustomizedString(name);
			
			if (s == null)
			{			
				SR safething = GetLoader();
				if (safething==null) return string.Empty;
				s = safething.GetString(name, culture); // returns null if not found

				if (s==null) s = string.Empty;
			}

			// Formatting needs arguments and a string over two characters, since no placeholder
			// like "{0}" fits in fewer. A format failure keeps the unformatted text.
			if (args!=null && args.Length > 0 && s.Length > 2) 
				try 
				{
					s = string.Format(null, s, args);
				} 
				catch 
				{
				}
			
			return s;
		}

		/// <summary>
		/// First non-null hit wins, so earlier resource sets shadow later ones with the same name.
		/// </summary>
		private string GetString(string name, CultureInfo culture) 
		{
			// Check all of our resource managers for the resource.
			//
			string rValue;

			foreach( ResourceManager r in resources)
			{
				rValue = r.GetString(name, culture);
				
				if ( null != rValue) return rValue;
			}
			
			return null;	
		}

        // We need a way to lookup items before we have loaded the customized resource
        // strings (e.g. CustomFilterComparisionTypes strings in the grid.
        //
        public static string GetUncustomizedString(string name) 
        {
            // Skips the customizer so it can run before customized strings are loaded.
            return GetUncustomizedString(null, name, null);
        }

        /// <summary>
        /// Returns a string from the associated resx file without applying substitutions (that have been set up elsewhere). 
        /// </summary>
        /// <param name="name">Name of resource</param>
        /// <param name="args">For use with string.Format.</param>
        /// <returns>Raw (unsubstutued) string from resx.</returns>
        public static string GetUncustomizedString(string name, params object[] args) 
        {
            return GetUncustomizedString(null, name, args);
        }

        /// <summary>
        /// Returns a string from the associated resx file without applying substitutions (that have been set up elsewhere). 
        /// </summary>
        /// <param name="culture">Culture used for the lookup.</param>
        /// <param name="name">Name of resource</param>
        /// <returns>Raw (unsubstutued) string from resx.</returns>
        public static string GetUncustomizedString(CultureInfo culture, string name) 
        {
            return GetUncustomizedString(culture, name, null);
        }

        /// <summary>
        /// Returns a string from the associated resx file without applying substitutions (that have been set up elsewhere). 
        /// </summary>
        /// <param name="culture">Culture used for the lookup.</param>
        /// <param name="name">Name of resource</param>
        /// <param name="args">For use with string.Format.</param>
        /// <returns>Raw (unsubstutued) string from resx.</returns>
        public static string GetUncustomizedString(CultureInfo culture, string name, params object[] args) 
        {
            return GetStringHelper(false, culture, name, args);
        }

		public static object GetObject(string name) 
		{
			return GetObject(null, name);
		}
		
		public static object GetObject(CultureInfo culture, string name) 
		{
			SR safething = GetLoader();
			if (safething==null) return null;
			return safething.GetObject(name, culture);
		}

		/// <summary>
		/// Same first-hit order as the string lookup. Returns null when no manager has the name.
		/// </summary>
		object GetObject(string name, CultureInfo culture) 
		{
			// Check all of our resource managers for the resource.
			//
			object rValue;

			foreach( ResourceManager r in resources)
			{
				rValue = r.GetObject(name, culture);
				
				if ( null != rValue) return rValue;
			}
			
			return null;					
		}
	}
}

namespace Infragistics.Shared
{
	using System;
	using System.Drawing.Design;
	using System.Windows.Forms;
	using System.ComponentModel;
	using System.ComponentModel.Design;
	using Infragistics.Shared;
	using System.Drawing.Imaging;
	using Infragistics.Win;
	using System.Globalization;

	[AttributeUsage( AttributeTargets.All, AllowMultiple=false, Inherited=true )]
	internal sealed class LocalizedCategoryAttribute : CategoryAttribute
	{
		public LocalizedCategoryAttribute(string category) : base(category){}
 
		/// <summary>
		/// The category name given to the attribute is used as the resource key.
		/// </summary>
		protected override string GetLocalizedString(string value)
		{
			// The category is only used at design time by the PropertyGrid, so the
			// resource text is returned without any customized strings applied.
			return SR.GetUncustomizedString(null, value);
		}
	}

	// Allows the property's description to be localized.
	[AttributeUsage( AttributeTargets.All, AllowMultiple=false, Inherited=true )]
	internal sealed class LocalizedDescriptionAttribute : DescriptionAttribute
	{
		public LocalizedDescriptionAttribute(string description) : 
			base( description ) {}

		/// <summary>
		/// Set before the lookup so the description text is replaced by its resource at most once.
		/// </summary>
		private bool loaded = false;

		/// <summary>
		/// Returns the description
		/// </summary>
		public override string Description
		{
			get
			{
				if ( !this.loaded )
				{
					this.loaded = true;

					// The stored value is the resource key until this point. A missing resource
					// leaves an empty description.
					this.DescriptionValue = 
						SR.GetUncustomizedString( null, base.Description );
				}

				return base.Description;
			}
		}
	}

	// Allows the property page's tab caption to be localized.
	[AttributeUsage( AttributeTargets.Class, AllowMultiple=true)]
	internal sealed class LocalizedUltraPropertyPageAttribute : UltraPropertyPageAttribute
	{
		public LocalizedUltraPropertyPageAttribute(string tabCaption, Type ultraPropControlType) :
			base(tabCaption, ultraPropControlType) 
		{
		}

		public LocalizedUltraPropertyPageAttribute(string tabCaption, string ultraPropControlType) :
			base(tabCaption, ultraPropControlType) 
		{
		}

		/// <summary>
		/// Gets the Localized tab caption.
		/// </summary>
		public override string TabCaption
		{
			get	
			{
				// Looked up on every read, with the stored caption used as the resource key.
				return SR.GetUncustomizedString( null, base.TabCaption );
			}
		}
	}
}
