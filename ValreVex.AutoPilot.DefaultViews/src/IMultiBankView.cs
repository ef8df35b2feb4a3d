using System.Collections.Generic;
using ValreVex.RemoteControls.ObjectModel;

namespace ValreVex.AutoPilot.DefaultViews
{
	/// <summary>
	/// A view that shows one bank of a unit's channels; DefaultViewContainer offers the banks in
	/// its ChannelBank selector and rebuilds the view on the chosen one.
	/// </summary>
	public interface IMultiBankView
	{
		/// <summary>Whether the container shows the bank selector for this view.</summary>
		bool BankSelectorRequired { get; }

		/// <summary>The banks of the unit, in selector order.</summary>
		IEnumerable<ChannelBank> CreateChannelSelectorList(IUnit unit);

		/// <summary>Creates the view of the given bank.</summary>
		ViewBase CreateNewView(int bank);

		/// <summary>The bank shown, as its index in the selector list.</summary>
		int Bank { get; }
	}
}
