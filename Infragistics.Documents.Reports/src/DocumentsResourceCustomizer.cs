using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace Infragistics.Documents.Reports
{
    /// <summary>
    /// Class to customize the internal resources of 
    /// the Infragistics.Documents assemblies.
    /// </summary>
    /// <remarks>
    /// Note: In order to use this class properly, the user 
    /// should customize the messages before they are loaded 
    /// by any of the Report.NET classes.
    /// 
    /// Note: Only the messages defined in the strings
    /// are affected by this class.
    /// </remarks>
    [
        ComVisible(false)
    ]
    public sealed class DocumentsResourceCustomizer
    {
        #region Private Members
        private Dictionary<string, string> customizedStrings;
        #endregion //Private Members

        #region Constructor
        /// <summary>
        /// Initializes a new instance of the DocumentsResourceCustomizer class.
        /// </summary>
        public DocumentsResourceCustomizer()
        {
        }

        /// <summary>
        /// The dictionary is created on first use, so a customizer that is never set allocates
        /// nothing.
        /// </summary>
        private IDictionary CustomizedStrings
        {
            get
            {
                if (this.customizedStrings == null)
                    this.customizedStrings = new Dictionary<string, string>();

                return this.customizedStrings;
            }
        }
        #endregion //Constructor

        #region Methods

        #region GetCustomizedString

        /// <summary>
        /// Returns the customized string for the specified name.
        /// </summary>
        /// <param name="name">The name of the resource whose customized string is to be returned.</param>
        public string GetCustomizedString(string name)
        {
            // Null is returned for names with no customized text, which leaves the built-in string
            // in use.
            if (this.CustomizedStrings.Contains(name))
                return this.CustomizedStrings[name] as string;

            return null;
        }

        #endregion //GetCustomizedString

        #region ResetCustomizedString/ResetAllCustomizedStrings

        /// <summary>
        /// Clears all the customized strings.
        /// </summary>
        public void ResetAllCustomizedStrings() 
        {
            // Does nothing if no string was ever customized.
            if (this.customizedStrings != null)
                this.customizedStrings.Clear();
        }

        /// <summary>
        /// Resets the specified resource to the default value.
        /// </summary>
        /// <param name="name">The name of the resource whose value is to be cleared.</param>
        public void ResetCustomizedString(string name)
        {
            // A null text removes the entry, so the default string applies again.
            this.SetCustomizedString(name, null);
        }

        #endregion //ResetCustomizedString/ResetAllCustomizedStrings

        #region SetCustomizedString

        /// <summary>
        /// Sets the customized text for the specified resource name.
        /// </summary>
        /// <param name="name">The name of the resource whose value is to be customized</param>
        /// <param name="customizedText">The customized text.</param>
        public void SetCustomizedString(string name, string customizedText)
        {
            // if the resource is alread customized, then remove it
            if (this.CustomizedStrings.Contains(name))
                this.CustomizedStrings.Remove(name);

            // when the customized text is not null - add the new text to the collection of customized strings
            if (customizedText != null)
                this.CustomizedStrings.Add(name, customizedText);
        }

        #endregion //SetCustomizedString

        #endregion //Methods	

    }
}
