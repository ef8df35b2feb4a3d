using System.Text;
using System.Runtime.InteropServices;
using Infragistics.Shared;

#region ResourceCustomizerLocator Class
internal static class ResourceCustomizerLocator
{
    #region Static Variables

    internal static readonly Infragistics.Documents.Reports.DocumentsResourceCustomizer Customizer = new Infragistics.Documents.Reports.DocumentsResourceCustomizer();

    #endregion //Static Variables
}
#endregion //ResourceCustomizerLocator Class

namespace Infragistics.Documents.Reports
{
    /// <summary>
    /// Utility class to access resources in a centralized (and culture-dependent) manner.
    /// </summary>
    /// <example>
    /// 	<p class="body">The following code snippet shows how a resource is obtained</p>
    /// 	<p class="code">string s = Resources.GetString("LE_Key1")</p>
    /// 	<p class="body">The following code snippet shows how a resource is obtained for the French culture.</p>
    /// 	<p class="code">System.Globalization.CultureInfo culture = new System.Globalization.CultureInfo("fr");<br>	System.Globalization.CultureInfo current = Thread.CurrentThread.CurrentCulture;<br>	try<br>	{<br>		Thread.CurrentThread.CurrentCulture = culture;<br>		string s = Resources.GetString("LE_Key1")<br>	}<br>	finally<br>	{<br>		Thread.CurrentThread.CurrentCulture = current;<br>	}	</p>
    /// </example>
    /// <remarks>
    /// 
    /// Note that there is no public constructor.
    /// 
    /// </remarks>
    [
		ComVisible(false)
	]
	public static class Resources
	{
        #region Properties

        #region Public Properties

        /// <summary>
        /// Gets the Resource Customizer that lets the user
        /// customize the internal resource (e.g. the strings.txt files) 
        /// strings by internal key name.
        /// </summary>
        public static DocumentsResourceCustomizer Customizer
        {
            get { return ResourceCustomizerLocator.Customizer; }
        }

        #endregion //Public Properties

        #endregion //Properties

        #region Methods
        /// <summary>
        /// Gets the string representation of the resource with the specified name and using the specified arguments for formatting.
        /// </summary>
        /// <param name="name">The name of the resource for which the string representation is to be returned.</param>
        /// <param name="args">An array containing the arguments used for format the targeted resource.</param>
        /// <returns>The string representation of the requested resource.</returns>
        public static string GetString(string name, params object[] args)
		{
			return SR.GetString(name, args);
		}

		/// <summary>
		/// Gets the string representation of the resource with the specified name.
		/// </summary>
		/// <param name="name">The name of the resource for which the string representation is to be returned.</param>
		/// <returns>The string representation of the requested resource.</returns>
		public static string GetString(string name)
		{
			return SR.GetString(name);
		}

		/// <summary>
		/// Gets the object resource with the specified name.
		/// </summary>
		/// <param name="name">The name of the resource for which the string representation is to be returned.</param>
		/// <returns>The requested object resource.</returns>
		public static object GetObject(string name)
		{
			return SR.GetObject(name);
		}
		#endregion
	}
}
#region Helper classes

namespace Infragistics.Documents.Reports
{
	[System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
	[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
	internal class strings
	{

        private static global::System.Resources.ResourceManager resourceMan;

        private static global::System.Globalization.CultureInfo resourceCulture;

        internal strings()
        {
        }

        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager
        {
            get
            {
                if (object.ReferenceEquals(resourceMan, null))
                {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Infragistics.Documents.Reports.strings", typeof(strings).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }

        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture
        {
            get
            {
                return resourceCulture;
            }
            set
            {
                resourceCulture = value;
            }
        }
        internal static string LE_InvalidOperation_Sealed
        {
            get
            {
                return ResourceManager.GetString("LE_InvalidOperation_Sealed", resourceCulture);
            }
        }
    }
}
#endregion
