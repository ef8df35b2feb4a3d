using System.Windows.Forms;

namespace ValreVex.AutoPilot.CustomViews
{
	/// <summary>
	/// Keys a custom view control may be mapped to (Map to Key); each value is that of the
	/// matching <see cref="Keys" /> value, so the viewer compares it with the pressed key.
	/// </summary>
	public enum CVKeyBindings
	{
		None = Keys.None,
		F1 = Keys.F1, F2 = Keys.F2, F3 = Keys.F3, F4 = Keys.F4, F5 = Keys.F5, F6 = Keys.F6,
		F7 = Keys.F7, F8 = Keys.F8, F9 = Keys.F9, F10 = Keys.F10, F11 = Keys.F11, F12 = Keys.F12,
		D0 = Keys.D0, D1 = Keys.D1, D2 = Keys.D2, D3 = Keys.D3, D4 = Keys.D4,
		D5 = Keys.D5, D6 = Keys.D6, D7 = Keys.D7, D8 = Keys.D8, D9 = Keys.D9,
		A = Keys.A, B = Keys.B, C = Keys.C, D = Keys.D, E = Keys.E, F = Keys.F, G = Keys.G,
		H = Keys.H, I = Keys.I, J = Keys.J, K = Keys.K, L = Keys.L, M = Keys.M, N = Keys.N,
		O = Keys.O, P = Keys.P, Q = Keys.Q, R = Keys.R, S = Keys.S, T = Keys.T, U = Keys.U,
		V = Keys.V, W = Keys.W, X = Keys.X, Y = Keys.Y, Z = Keys.Z
	}
}
