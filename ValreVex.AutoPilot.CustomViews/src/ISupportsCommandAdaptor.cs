namespace ValreVex.AutoPilot.CustomViews
{
    /// <summary>
    /// Identifies a control that supports a command adaptor, necessary for those components that are
    /// contained in CustomViews but do not directly implement IStatusSource and/or ICommandSource.
    /// </summary>
    public interface ISupportsCommandAdaptor
    {
        /// <summary>
        /// The command adaptor run by the control; it may be null when no command is set.
        /// </summary>
        CommandChannelAdaptor CommandAdaptor { get; set; }
    }
}
