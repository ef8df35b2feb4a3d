using System;

namespace ValreVex.Core.UI.Design
{
    /// <summary>
    /// One per class. Lookups pass inherit as true, so a derived control picks up its base class's
    /// name unless it declares its own.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = false)]
   public sealed class ToolboxNameAttribute : System.Attribute
    {
        public String ToolboxName { get; private set; }
        /// <summary>
        /// Null unless the two-string constructor is used. The toolbox adds it as a second tooltip
        /// line only when it is not empty.
        /// </summary>
        public String ToolTipText { get; private set; }
        /// <summary>
        /// Set only by the string-and-bool constructor. When true, the toolbox blanks the display
        /// name so the control is not listed.
        /// </summary>
        public Boolean Obsolete { get; private set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="ToolboxNameAttribute" /> class.
        /// </summary>
        /// <param name="toolboxName">Name of the toolbox.</param>
        public ToolboxNameAttribute(String toolboxName)
        {
            this.ToolboxName = toolboxName;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ToolboxNameAttribute" /> class.
        /// </summary>
        /// <param name="toolboxName">Name of the toolbox.</param>
        /// <param name="toolTipText">The tool tip text.</param>
        public ToolboxNameAttribute(String toolboxName, String toolTipText) : this(toolboxName)
        {
            this.ToolTipText = toolTipText;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ToolboxNameAttribute" /> class.
        /// </summary>
        /// <param name="toolboxName">Name of the toolbox.</param>
        /// <param name="Obsolete">The obsolete.</param>
        public ToolboxNameAttribute(String toolboxName, Boolean Obsolete) 
        {
            this.ToolboxName = toolboxName;
            // ToolTipText stays null with this constructor.
            this.Obsolete = Obsolete;
        }
    }
}
