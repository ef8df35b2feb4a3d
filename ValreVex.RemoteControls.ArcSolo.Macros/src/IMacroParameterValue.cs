namespace ValreVex.RemoteControls.ArcSolo.Macros
{
    /// <summary>
    /// Defines a single strongly typed macro parameter as part of a macro command.
    /// </summary>
    /// <typeparam name="T">The type of the data in the Value property.</typeparam>
    public interface IMacroParameterValue<T> : IMacroParameter
    {
        /// <summary>
        /// Gets or sets a strongly-typed value for this parameter.
        /// </summary>
        T Value { get; set; }
    }
}
