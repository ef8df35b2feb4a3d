using System;
using System.Resources;
using System.Reflection;
using System.Globalization;
using System.Threading;
using Infragistics.Documents.Reports;

namespace Infragistics.Shared
{
	// SR.cs: String resource access convenience class - looks up strings in the Infragistics.*.resources assembly
	//

	/// <summary>
	/// Class SR (aka String Resource). Used to load string resources from a specified assembly. 
	/// </summary>
	internal sealed class SR
	{
		// Singleton.
		private static SR	loader = null;

		/// <summary>
		/// One manager per non-empty base name in AssemblyRef.BaseResourceName, searched in array
		/// order.
		/// </summary>
		private ResourceManager [] resources = null;

		private SR()
		{
			string resourceName = AssemblyRef.BaseResourceName;
			// First, parse out resource Names if there is more than one resource
			string[] resourceNames = resourceName.Split(';');
			// Counted first so the array is sized exactly; empty parts from stray ';' separators
			// are skipped in both loops.
			int numResources = 0;
			foreach (string baseName in resourceNames) 
			{
				if (baseName != null && baseName.Length > 0)
				{
					numResources++;
				}
			}
			// This resources array could contain only one resource in which case this is the same as before.
			this.resources = new ResourceManager[numResources];
			// Now, do the real work of creating the resource managers for each resource

			Assembly myAssembly = this.GetType().Assembly;
			{
				// First, parse out resource Names if there is more than one resource
				int resourceIndex = 0;
				foreach (string baseName in resourceNames) 
				{
					if (baseName != null && baseName.Length > 0)
					{
						this.resources[resourceIndex++] = new ResourceManager(baseName, myAssembly);
					}
				}
			}
		}

		/// <summary>
		/// Lazily creates the single loader, locking on typeof(SR) and checking again inside the
		/// lock so concurrent first calls build only one instance.
		/// </summary>
		static private SR GetLoader()
		{
			if (SR.loader == null)
			{
				Type resourceType = typeof(SR);
				System.Threading.Monitor.Enter(resourceType);

				try
				{
					// Double-check.
					if (SR.loader == null)
						SR.loader = new SR();
				}
				finally
				{
					System.Threading.Monitor.Exit(resourceType);
				}
			}

			return SR.loader;
		}

		// these are all wrapper methods that make it easy to directly access the SR member functions. an attempt was made
		// to accurately include the full function signatures, including optional arguments. we tried to overload the functions
		// rather than use optional arguments, but we provide an optional argument overload only in the cases where both
		// the culture and object array arguments must be passed in

		/// <summary>
		/// Gets the string associated with the key, based on the current culture.
		/// </summary>
		/// <param name="name">The key of the string to retrieve</param>
		public static string GetString( string name )
		{
			return GetString( (CultureInfo)null, name );
		}

		/// <summary>
		/// Gets the string associated with the key, based on the current culture.
		/// </summary>
		/// <param name="name">The key of the string to retrieve</param>
		/// <param name="args">The arguments to use</param>
		public static string GetString( string name, params object[] args )
		{
			return GetString( (CultureInfo)null, name, args );
		}

		/// <summary>
		/// Gets a string associated with a key from a specified culture.
		/// </summary>
		/// <param name="culture">The culture to use when retrieving the string</param>
		/// <param name="name">The key of the string to retrieve</param>
		public static string GetString( CultureInfo culture, string name )
		{
			return GetString( culture, name, null );
		}

		/// <summary>
		/// Gets a string associated with a key from a specified culture.
		/// </summary>
		/// <param name="culture">The culture to use when retrieving the string</param>
		/// <param name="name">The key of the string to retrieve</param>
		/// <param name="args">The string format arguments to use</param>
		public static string GetString( System.Globalization.CultureInfo culture, string name, params object[] args )
		{
			return GetStringHelper( true, culture, name, args );
		}

		private static string GetStringHelper( bool allowCustomizedStrings, System.Globalization.CultureInfo culture, string name, params object [] args )
		{
			// First attempt to get the customized string for overriding/localization
			string resourceValue = null;

			// A customized string, when present, replaces the resource value entirely, including
			// before formatting.
			if ( allowCustomizedStrings )
				resourceValue = ResourceCustomizerLocator.Customizer.GetCustomizedString( name );

			// No customized string found - load and use default one.
			if ( resourceValue == null )
			{
				SR loader = SR.GetLoader();
				// A key found in no resource yields an empty string, never null.
				if ( loader == null )
					return string.Empty;

				resourceValue = loader.GetString( name, culture );
				if ( resourceValue == null  )
					resourceValue = string.Empty;
			}

			// Formatting is skipped for strings of two characters or fewer, as no "{0}"
			// placeholder fits. A format error is swallowed and the unformatted text is returned.
			if ( args != null && args.Length > 0 && resourceValue.Length > 2 )
			{
				try
				{
					resourceValue = String.Format( null, resourceValue, args );
				}
				catch{}
			}

			return resourceValue;
		}

        /// <summary>
        /// The first manager that has the key wins; null means no resource contains it.
        /// </summary>
        private string GetString(string name, CultureInfo culture)
        {
            foreach (ResourceManager resource in this.resources)
            {
                string returnString = resource.GetString(name, culture);
                if(returnString != null)
                    return returnString;
            }
            return null;
        }

        #region GetUncustomizedString
        /// <summary>
        /// Gets a non-customized string associated with a key from a specified culture.
        /// </summary>
        /// <param name="name">The key of the string to retrieve</param>
        public static string GetUncustomizedString( string name )
        {
            return GetUncustomizedString( (CultureInfo)null, name );
        }

        /// <summary>
        /// Gets a non-customized string associated with a key from a specified culture.
        /// </summary>
        /// <param name="name">The key of the string to retrieve</param>
        /// <param name="args">The string format arguments to use</param>
        public static string GetUncustomizedString( string name, params object[] args )
        {
            return GetUncustomizedString( (CultureInfo)null, name, args );
        }

        /// <summary>
        /// Gets a non-customized string associated with a key from a specified culture.
        /// </summary>
        /// <param name="culture">The culture to use when retrieving the string</param>
        /// <param name="name">The key of the string to retrieve</param>
        public static string GetUncustomizedString( CultureInfo culture, string name )
        {
            return GetUncustomizedString( culture, name, null );
        }

        /// <summary>
        /// Gets a non-customized string associated with a key from a specified culture.
        /// </summary>
        /// <param name="culture">The culture to use when retrieving the string</param>
        /// <param name="name">The key of the string to retrieve</param>
        /// <param name="args">The string format arguments to use</param>
        public static string GetUncustomizedString( CultureInfo culture, string name, params object[] args )
        {
            // Bypasses the customizer so the built-in text is always returned.
            return GetStringHelper( false, culture, name, args );
        }
        #endregion //GetUncustomizedString

        #region GetObject
        /// <summary>
        /// Gets the value of an object based on the specified key for the current culture
        /// </summary>
        /// <param name="name">The key of the object to retrieve</param>
        /// <returns>The requested object with the specified name or Null if the object was not found.</returns>
        public static object GetObject( string name )
        {
            return GetObject( (CultureInfo)null, name );
        }

        /// <summary>
        /// Gets the value of an object based on the specified key
        /// </summary>
        /// <param name="culture">The culture to use when retrieving the object</param>
        /// <param name="name">The key of the object to retrieve</param>
        public static object GetObject( CultureInfo culture, string name )
        {
            SR loader = SR.GetLoader();
            if ( loader == null )
                return null;

            return loader.GetObject( name, culture );
        }

        /// <summary>
        /// The first non-null object across managers wins; null if the key is in none.
        /// </summary>
        private object GetObject(string name, CultureInfo culture)
        {
            foreach (ResourceManager resource in this.resources)
            {
                object returnValue = resource.GetObject(name, culture);
                if (returnValue != null)
                    return returnValue;
            }
            return null;
        }
        #endregion //GetObject
    }
}
