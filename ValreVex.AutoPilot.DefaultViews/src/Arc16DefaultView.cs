using ValreVex.RemoteControls.Arc16;

namespace ValreVex.AutoPilot.DefaultViews
{
	/// <summary>
	/// Default view of an ARC-16 unit: its 16 channels.
	/// </summary>
	public class Arc16DefaultView : BankDefaultView
	{
		public Arc16DefaultView(Arc16Unit unit) : base(unit, 0)
		{
		}

		public override bool BankSelectorRequired
		{
			get { return false; }
		}
	}
}
