using System.Windows.Forms;
using ValreVex.AutoPilot.Jet.ObjectSettings;

namespace ValreVex.AutoPilot.Jet.Engine
{
	/// <summary>
	/// Describes the load-bearing methods that the display mechanism must implement.
	/// </summary>
	public interface ICustomViewDisplayer
	{
			/// <summary>
			/// Opens the given view file in a new window.
			/// </summary>
			/// <param name="fileName"></param>
			/// <param name="state"></param>
			/// <param name="SetLocationAndSize"></param>
			/// <param name="Top"></param>
			/// <param name="Left"></param>
			/// <param name="Width"></param>
			/// <param name="Height"></param>
			void DisplayCustomView(string fileName, CustomViewWindowState state, bool SetLocationAndSize, int Top, int Left, int Width, int Height);

			/// <summary>
			/// Determines if a CustomView is open already and returns it if so.
			/// </summary>
			/// <param name="fileName"></param>
			/// <returns></returns>
			Form FindCustomViewWindow(string fileName);

			/// <summary>
			/// Switches the window showing the view between full screen and normal.
			/// </summary>
			void ToggleFullScreen();
	}
}
