using ValreVex.RemoteControls.ArcSolo;

namespace ValreVex.AutoPilot.DefaultViews
{
	/// <summary>
	/// Default view of an ARC Solo unit: its first 16 channels (the factory gives it no bank).
	/// </summary>
	public class ArcSoloDefaultView : BankDefaultView
	{
		public ArcSoloDefaultView(ArcSoloBaseUnit unit) : base(unit, 0)
		{
		}

		public override bool BankSelectorRequired
		{
			get { return false; }
		}
	}
}
