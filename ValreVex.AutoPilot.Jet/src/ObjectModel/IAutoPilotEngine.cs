namespace ValreVex.AutoPilot.Jet.ObjectModel
{
    /// <summary>
    /// Base interface for an AutoPilot engine. This interface is provided for integration purposes, not for client implementors.
    /// </summary>
    public interface IAutoPilotEngine
    {
        /// <summary>
        /// Gets or sets the delay (in milliseconds) before an subscriber is unsubscribed.
        /// </summary>
        int UnsubscribeDelay { get; set; }
    }
}
