using System;
using System.Linq;
using System.Windows.Forms;
using ValreVex.AutoPilot.Framework.Navigator;
using ValreVex.Core.ApplicationEvents;
using ValreVex.Core.UI.Toolbars;
using Infragistics.Win.UltraWinToolbars;

namespace ValreVex.AutoPilot.ToolbarHandlers
{
	/// <summary>
	/// Custom toolbar for depending on focus of the control window
	/// </summary>
	internal sealed class MacroToolbarHandler : ToolBarHandlerBase<MainForm>
	{
		/// <summary>
		/// Makes a toolbar aware of events from the macro control
		/// </summary>
		/// <param name="myForm">Form containing the viewer.</param>
		/// <param name="myToolbar">Toolbar to manipulate.</param>
		public MacroToolbarHandler(MainForm myForm, UltraToolbarsManager myToolbar) : base(myForm, myToolbar)
		{
		}

		/// <summary>
		/// Handle toggling any required toolbar items.
		/// </summary>
		public override void Toggle()
		{
			// Toolbar state must be changed on the UI thread; other threads re-post this call and
			// return.
			if (MyForm.InvokeRequired)
			{
				MyForm.BeginInvoke((MethodInvoker)Toggle);
				return;
			}

			// The navigator's selection takes precedence; the other manager's selection is used
			// only when the navigator has none.
			UnitNodeBase unit = (MyForm.Navigator.SelectedNode ?? MyForm.FlexManager.SelectedNode) as UnitNodeBase;
			// Run and Stop stay disabled unless the selected node is a unit that reports it can
			// run macros.
			bool canRun = unit != null && unit.CanRunMacro;
			MyToolBar.Tools["Run"].SharedProps.Enabled = canRun;
			MyToolBar.Tools["Stop"].SharedProps.Enabled = canRun;
		}

		/// <summary>
		/// Run macro event.
		/// </summary>
		/// <param name="sender">object sending the event.</param>
		/// <param name="e">ToolClickEventArgs</param>
		[ToolBarHandler("Run")]
		public void RunMacro(object sender, ToolClickEventArgs e)
		{
			try
			{
				MyForm.mlMacros.RunSelected();
			}
			catch (Exception thrown)
			{
				ApplicationLog.WriteEntry(thrown, "Error in toolbar handler.");
			}
		}

		/// <summary>
		/// Stop macro event.
		/// </summary>
		/// <param name="sender">object sending the event.</param>
		/// <param name="e">ToolClickEventArgs</param>
		[ToolBarHandler("Stop")]
		public void StopMacro(object sender, ToolClickEventArgs e)
		{
			try
			{
				MyForm.mlMacros.StopSelected();
			}
			catch (Exception thrown)
			{
				ApplicationLog.WriteEntry(thrown, "Error in toolbar handler.");
			}
		}
	}
}
