// Stand-in for Microsoft.Toolkit.Forms.UI.Controls.WebViewCompatible, which no registry serves here:
// the members the program calls (Navigate, Refresh, Stop), on the Windows Forms WebBrowser.
using System.Windows.Forms;

namespace Microsoft.Toolkit.Forms.UI.Controls
{
	/// <summary>
	/// A web page view: navigates to a URL, reloads it on Refresh and stops loading on Stop.
	/// </summary>
	public class WebViewCompatible : WebBrowser
	{
		public WebViewCompatible()
		{
			ScriptErrorsSuppressed = true;
		}
	}
}
