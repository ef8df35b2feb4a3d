using System.Drawing;

namespace ValreVex.AutoPilot.CustomViews
{
    /// <summary>
    /// Identifies a custom view control that scales its children controls to fit
    /// within a screen that has different dimensions from the DesignerSize
    /// </summary>
    public interface IExtentsOfScreen
    {
        /// <summary>
        /// Gets the size of the screen the controls will be scaled to fit on
        /// </summary>
        Size ExtentSize { get; }

        /// <summary>
        /// Specifies whether or not the controls should used native sizes and the associated scrollbars
        /// or scale to fit the ExtentSize
        /// </summary>
        bool ScaleOneToOne { get; }
    }
}
