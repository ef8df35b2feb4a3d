namespace ValreVex.AutoPilot.CustomViews
{
    /// <summary>
    /// Identifies a custom view control that scales its children controls to fit
    /// within a screen that has different dimensions from the DesignerSize
    /// </summary>
    public interface INonScalingCustomViewControl
    {
        /// <summary>
        /// Called so that the control lays out its own children instead of being scaled by its
        /// container.
        /// </summary>
        void ScaleChildrenControls();
    }
}
