using System.Linq;

namespace ValreVex.AutoPilot.Jet.ObjectModel
{
    /// <summary>
    /// Defines a type that can be subscribed to. AutoPilot client implementors should implement this interface for data sources returned from
    /// their engine-type objects. If this is implement objects of this type can be used within expressions and will be automatically subscribed
    /// to. Polling for data is a waste of resources, and most clients should provide subscription features for all providable data.
    /// </summary>
    public interface ISubscriptionTarget
    {
        /// <summary>
        /// Returns whether or not any subscribing processor should continue processing.
        /// </summary>
        bool IsObsolete();

        /// <summary>
        /// Gets the unique key for this subscription target.
        /// </summary>
        object Key { get; }

        /// <summary>
        /// Implementors must insure that their implementations of unsubscription will be efficient and process quickly due to
        /// fact that this method gets called inside of a locked region.
        /// </summary>
        void Unsubscribe();
    }
}
