/*
 * A channel carrying a settable text value and label, with an event for new values.
 */
using System;

namespace ValreVex.RemoteControls.ObjectModel
{
    public interface IStringChannel : IChannel, IUnitValueProvider
    {
		string Label { get; set; }
		string Value { get; set; }
		event EventHandler<NewStringValueEventArgs> NewValue;
    }
}
