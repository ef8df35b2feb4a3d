using ValreVex.RemoteControls.ArcPlus;

namespace ValreVex.AutoPilot.DefaultViews
{
	/// <summary>
	/// Default view of an ARC Plus unit, one bank of 16 channels at a time.
	/// </summary>
	public class ArcDefaultView : BankDefaultView
	{
		public ArcDefaultView(ArcUnit unit, int bank) : base(unit, bank)
		{
		}
	}
}
