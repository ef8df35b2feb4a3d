using System.Text;

namespace Infragistics.Win.UltraWinDock 
{
	using System.Resources;
	using Infragistics.Shared;

    /// <summary>
    /// Represents the resources used by a control.
    /// </summary>
	/// <remarks>
	/// <p class="body">The resources for a control are stored in a compiled resources file. This compiled file contains the default resource strings. These can be referenced by the element controls in a numbers of ways. See below regarding how to localize these resources.</p>
	/// <p class="body">The following section describes how to reference the information in the compiled resources file. This makes it easy to leverage the resource strings in a variety of ways. The syntax allows you to specify an optional default value, and optional arguments to the acquired formatted resource. Braces (curly brackets) are used to delimit the supported common syntax. Following is, in Backus-Naur (BNF) form, the syntax for the static resources:<br>
	/// <br>
	/// reference := "{0}" | "{" reftype ":" refid [ "," defaultValue ] "}"<br>
	/// reftype := [a-zA-Z][a-zA-Z0-9_+.-]+ <font style="color:#808080">// the name of an Infragistics control that has exposed resources.</font><br>
	/// refid := [a-zA-Z][a-zA-Z0-9_]* <font style="color:#808080">// the name of one of the predefined resource ids</font><br>
	/// defaultValue := ^[^{}]* <font style="color:#808080">// can contain whitespace and commas</font></p>
	/// <p class="body">Some examples of using this (for the UltraGrid):<br>
	/// <br>
	/// "{0}" <font style="color:#808080">// no localization, just display the raw value.</font><br>
	/// "{UltraGridResource:HeaderCaption,Header}" <font style="color:#808080">// display a localized value if specified, otherwise display "Header".</font><br>
	/// "Value: {UltraGridResource:SummaryFormat,{0}}" <font style="color:#808080">// if the localization format is specified, it might look like "Value: {0}", so the resultant might look like "Value: 7.0"; and if there is no localized string, it would default to just {0}.</font></p>
	/// <p class="body">The default values specified in the resource compilation files are treated as the logical default for the resource. The Customizer property can be used to customize the values used for resources to suit the localization needs of your application.</p>
	/// </remarks>
	[InfragisticsResourceCategory(FxCopIgnoreReason.ClassIsPublicForGlobalization)]
	public class Resources
	{
        #region Constructor
		/// <summary>
		/// Private constructor, since there are only static methods defined on this class.
		/// </summary>
		private Resources()
    {
    }
        #endregion	//Constructor

        #region Customizer

        /// <summary>
        /// Exposes a ResourceCustomizer that can be used to load localized resource strings.
        /// </summary>
        /// <remarks>
        /// <p class="body">When the controls need to acquire a default string from the resources, they first call the GetString method on this ResourceCustomizer instance. This allows them to acquire localized strings from a custom source without the need to ship a localized bin directory with the application that overrides the compiled resource strings that are used by default.</p>
        /// <p class="note">The results of calling this memeber while initial setting is in progress is undefined.</p>
        /// </remarks>
        public static Infragistics.Shared.ResourceCustomizer Customizer { get { return ResourceCustomizerLocator.Customizer; } }

        #endregion	//Customizer

        #region Static public methods

        /// <summary>
		/// Retrives a formatted string from the resource pool for this elements component.
		/// </summary>
		/// <param name="name">The name of the string to return (see list of strings below)</param>
		/// <param name="args">Optional arguments to a formatted string.</param>
		/// <remarks>
		/// <para class="body">For more information about the string resources that can be accessed, see the links below:<br>
		/// <a href="Ig_RSUltraWinDockElementGrp.htm">UltraWinDock strings.</a><br>
		/// <a href="Ig_RSUltraLayoutElementGrp.htm">UltraLayout strings.</a><br>
		/// <a href="Ig_RSUltraWinTreeElementGrp.htm">UltraWinTree strings.</a><br>
		/// <a href="Ig_RSUltraWinToolbarsElementGrp.htm">UltraWinToolbars strings.</a><br>
		/// <a href="Ig_RSUltraWinSchedElementGrp.htm">UltraWinSchedule strings.</a><br>
		/// <a href="Ig_RSUltraWinGridElementGrp.htm">UltraWinGrid strings.</a><br>
		/// <a href="Ig_RSUltraWinEditorsElementGrp.htm">UltraWinEditors strings.</a><br>
		/// <a href="Ig_RSUltraWinExplorerElementGrp.htm">UltraWinExplorerBar strings.</a><br>
		/// <a href="Ig_RSUltraWinChartElementGrp.htm">UltraWinChart strings.</a><br>
		/// <a href="Ig_RSUltraWebExplorerElementGrp.htm">UltraWebExplorerBar strings.</a><br>
		/// <a href="Ig_RSUltraWebEditorsElementGrp.htm">UltraWebEditor strings.</a><br>
		/// <a href="Ig_RSUltraWebGridElementGrp.htm">UltraWebGrid strings.</a></para>
        /// <p class="note">The results of calling this memeber while initial setting is in progress is undefined.</p>
	    /// </remarks>
		public static string GetString(string name, params object[] args)
		{
            // Passes straight through; format handling and missing names follow SR's own behavior.
            return SR.GetString(name, args);
		}

        /// <summary>
        /// Retrives a string from the resource pool for this elements component.
        /// </summary>
		/// <param name="name">The name of the string to return (see list of strings below)</param>
        /// <remarks>
        /// <para class="body">For more information about the string resources that can be accessed, see the links below:<br>
        /// <a href="Ig_RSUltraWinDockElementGrp.htm">UltraWinDock strings.</a><br>
        /// <a href="Ig_RSUltraLayoutElementGrp.htm">UltraLayout strings.</a><br>
        /// <a href="Ig_RSUltraWinTreeElementGrp.htm">UltraWinTree strings.</a><br>
        /// <a href="Ig_RSUltraWinToolbarsElementGrp.htm">UltraWinToolbars strings.</a><br>
        /// <a href="Ig_RSUltraWinSchedElementGrp.htm">UltraWinSchedule strings.</a><br>
        /// <a href="Ig_RSUltraWinGridElementGrp.htm">UltraWinGrid strings.</a><br>
        /// <a href="Ig_RSUltraWinEditorsElementGrp.htm">UltraWinEditors strings.</a><br>
        /// <a href="Ig_RSUltraWinExplorerElementGrp.htm">UltraWinExplorerBar strings.</a><br>
        /// <a href="Ig_RSUltraWinChartElementGrp.htm">UltraWinChart strings.</a><br>
        /// <a href="Ig_RSUltraWebExplorerElementGrp.htm">UltraWebExplorerBar strings.</a><br>
        /// <a href="Ig_RSUltraWebEditorsElementGrp.htm">UltraWebEditor strings.</a><br>
        /// <a href="Ig_RSUltraWebGridElementGrp.htm">UltraWebGrid strings.</a></para>
        /// <p class="note">The results of calling this memeber while initial setting is in progress is undefined.</p>
        /// </remarks>
		public static string GetString(string name)
		{
            // The overload with no args skips formatting, so braces in the resource text are kept
            // as written.
            return SR.GetString(name);
		}

        /// <summary>
        /// Retrives a formatted object from the resource pool for this elements component (i.e. a bitmap or icon).
        /// </summary>
		/// <param name="name">The name of the object to return (see list of strings below)</param>
        /// <remarks>
        /// <para class="body">For more information about the string resources that can be accessed, see the links below:<br>
        /// <a href="Ig_RSUltraWinDockElementGrp.htm">UltraWinDock strings.</a><br>
        /// <a href="Ig_RSUltraLayoutElementGrp.htm">UltraLayout strings.</a><br>
        /// <a href="Ig_RSUltraWinTreeElementGrp.htm">UltraWinTree strings.</a><br>
        /// <a href="Ig_RSUltraWinToolbarsElementGrp.htm">UltraWinToolbars strings.</a><br>
        /// <a href="Ig_RSUltraWinSchedElementGrp.htm">UltraWinSchedule strings.</a><br>
        /// <a href="Ig_RSUltraWinGridElementGrp.htm">UltraWinGrid strings.</a><br>
        /// <a href="Ig_RSUltraWinEditorsElementGrp.htm">UltraWinEditors strings.</a><br>
        /// <a href="Ig_RSUltraWinExplorerElementGrp.htm">UltraWinExplorerBar strings.</a><br>
        /// <a href="Ig_RSUltraWinChartElementGrp.htm">UltraWinChart strings.</a><br>
        /// <a href="Ig_RSUltraWebExplorerElementGrp.htm">UltraWebExplorerBar strings.</a><br>
        /// <a href="Ig_RSUltraWebEditorsElementGrp.htm">UltraWebEditor strings.</a><br>
        /// <a href="Ig_RSUltraWebGridElementGrp.htm">UltraWebGrid strings.</a></para>
        /// <p class="note">The results of calling this memeber while initial setting is in progress is undefined.</p>
        /// </remarks>
		public static object GetObject(string name)
		{
            // Returns the raw resource object; the caller casts it to the expected type.
            return SR.GetObject(name);
		}
        #endregion
    }
}

/// <summary>
/// Holds the single customizer instance that Resources.Customizer exposes.
/// </summary>
internal class ResourceCustomizerLocator
{
	/// <summary>
	/// Created once, in the static initializer, and shared by every caller for the whole process.
	/// </summary>
	internal readonly static Infragistics.Shared.ResourceCustomizer Customizer = new Infragistics.Shared.ResourceCustomizer();
}
