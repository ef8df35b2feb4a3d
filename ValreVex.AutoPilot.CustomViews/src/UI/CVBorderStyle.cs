using Infragistics.Win;

namespace ValreVex.AutoPilot.CustomViews.UI
{
    /// <summary>
    /// Specifies the border style of a component.
    /// </summary>
    public enum CVBorderStyle
    {
        /// <summary>
        /// Specifies a control without a border.
        /// </summary>
        None,

        /// <summary>
        /// This choice is recommended because it gives a 3D look to the control.
        /// </summary>
        XPStyle,

        /// <summary>
        /// Specifies that the component displays with a flat border
        /// </summary>
        Flat,

        /// <summary>
        /// Specifies that the component displays with a raised border
        /// </summary>
        Raised,

        /// <summary>
        /// Specifies that the component displays with a sunken border
        /// </summary>
        Sunken,

        // Styles that single controls draw themselves (their own DrawBorder); the base draws none
        // for them. They follow the styles above so saved views keep their numbers.
        Dark,
        FixedSingle,
        Fixed3D,
        Fixed3DBeveled,
        Fixed3DReverse,
        Inset,
        Outset,
        Recessed,
        Solid,
        BlackThick,
        Single,
        ThreeD
    }
}
