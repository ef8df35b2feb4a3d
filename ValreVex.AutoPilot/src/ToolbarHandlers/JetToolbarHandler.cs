using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

using ValreVex.AutoPilot.Controls;
using ValreVex.AutoPilot.Dialogs;
using ValreVex.AutoPilot.Jet.Design;
using ValreVex.AutoPilot.Jet.Engine;
using ValreVex.Core.ApplicationEvents;
using ValreVex.Core.UI.Toolbars;

namespace ValreVex.AutoPilot.ToolbarHandlers
{
	/// <summary>
	/// Custom toolbar for depending on focus of the control window
	/// </summary>
	internal sealed class JetToolbarHandler : ToolBarHandlerBase<MainForm>
	{
		/// <summary>
		/// Makes a toolbar aware of events from the flowchart list control
		/// </summary>
		/// <param name="myForm">Form containing the viewer.</param>
		/// <param name="myToolbar">Toolbar to manipulate.</param>
		/// <param name="myControl">Control this toolbar deals with</param>
		public JetToolbarHandler(MainForm myForm, Infragistics.Win.UltraWinToolbars.UltraToolbarsManager myToolbar, FlowchartList myControl) : base(myForm, myToolbar)
		{
			myControl.ToggleToolbarRequired += myControl_ToggleToolbarRequired;
		}

		/// <summary>
		/// Handles the toggle toolbar required event.
		/// </summary>
		/// <param name="sender">object sending the event.</param>
		/// <param name="e">EventArgs</param>
		private void myControl_ToggleToolbarRequired(object sender, EventArgs e)
		{
			Toggle();
		}

		/// <summary>
		/// Handle toggling any required toolbar items.
		/// </summary>
		public override void Toggle()
		{
			// Toolbar state must be changed on the UI thread; calls from other threads are queued
			// with BeginInvoke and this pass returns without touching the tools.
			if (MyForm.InvokeRequired)
			{
				MyForm.BeginInvoke((MethodInvoker)Toggle);
				return;
			}

			// Toggle the remove button according to whether anything is selected
			bool canModify = MyForm.fclJet.IsFlowchartSelected;
			// canRun is fixed at true here, so Run, Stop and New depend only on selection and the
			// configuration lock.
			bool canRun = true;
			MyToolBar.Tools["Run"].SharedProps.Enabled = canModify && canRun;
			MyToolBar.Tools["Stop"].SharedProps.Enabled = canModify && canRun;
			// Editing, renaming, deleting and creating are blocked while the configuration is
			// locked; Run and Stop stay available.
			MyToolBar.Tools["Edit"].SharedProps.Enabled = canModify && canRun && !MyForm.ConfigurationLocked;
			MyToolBar.Tools["Delete"].SharedProps.Enabled = canModify && !MyForm.ConfigurationLocked;
			MyToolBar.Tools["New"].SharedProps.Enabled = canRun && !MyForm.ConfigurationLocked;
			MyToolBar.Tools["Rename"].SharedProps.Enabled = canModify && canRun && !MyForm.ConfigurationLocked;
		}

		/// <summary>
		/// Rename flowchart event.
		/// </summary>
		/// <param name="sender">object sending the event.</param>
		/// <param name="e">ToolClickEventArgs</param>
		[ToolBarHandler("Rename")]
		public void RenameFlowchart(object sender, Infragistics.Win.UltraWinToolbars.ToolClickEventArgs e)
		{
			try
			{
				// If nothing is selected the lookup can return null and the resulting exception is
				// logged rather than shown.
				MyForm.RenameFile(MyForm.fclJet.GetFirstSelectedFlowchart().FileName);
			}
			catch (Exception thrown)
			{
				ApplicationLog.WriteEntry(thrown, "Error in toolbar handler.");
			}
		}

		/// <summary>
		/// Run flowchart event.
		/// </summary>
		/// <param name="sender">object sending the event.</param>
		/// <param name="e">ToolClickEventArgs</param>
		[ToolBarHandler("Run")]
		public void RunFlowchart(object sender, Infragistics.Win.UltraWinToolbars.ToolClickEventArgs e)
		{
			try
			{
				MyForm.fclJet.RunSelected();
			}
			catch (Exception thrown)
			{
				ApplicationLog.WriteEntry(thrown, "Error in toolbar handler.");
			}
		}

		/// <summary>
		/// Stop flowchart event.
		/// </summary>
		/// <param name="sender">object sending the event.</param>
		/// <param name="e">ToolClickEventArgs</param>
		[ToolBarHandler("Stop")]
		public void StopFlowchart(object sender, Infragistics.Win.UltraWinToolbars.ToolClickEventArgs e)
		{
			try
			{
				MyForm.fclJet.StopSelected();
			}
			catch (Exception thrown)
			{
				ApplicationLog.WriteEntry(thrown, "Error in toolbar handler.");
			}
		}

		/// <summary>
		/// Edit flowchart event.
		/// </summary>
		/// <param name="sender">object sending the event.</param>
		/// <param name="e">ToolClickEventArgs</param>
		[ToolBarHandler("Edit")]
		public void EditFlowchart(object sender, Infragistics.Win.UltraWinToolbars.ToolClickEventArgs e)
		{
			try
			{
				IList<IFlowchartInformation> selectedFlowcharts = MyForm.fclJet.GetSelectedFlowcharts();
				List<string> fileNames = new List<string>();
				foreach (var flowchart in selectedFlowcharts)
				{
					fileNames.Add(flowchart.FileName);
				}

				// With no selection no designer window is opened.
				if (fileNames.Count > 0)
				{
					// One designer window is opened for all selected flowcharts, inheriting the
					// application's diagnostics setting.
					new JetDesignerForm(fileNames) { DiagnosticsEnabled = Program.MyApplication.DiagnosticsEnabled }.Show();
				}
			}
			catch (Exception thrown)
			{
				ApplicationLog.WriteEntry(thrown, "Error in toolbar handler.");
			}
		}

		/// <summary>
		/// Delete flowchart event.
		/// </summary>
		/// <param name="sender">object sending the event.</param>
		/// <param name="e">ToolClickEventArgs</param>
		[ToolBarHandler("Delete")]
		public void DeleteFlowchart(object sender, Infragistics.Win.UltraWinToolbars.ToolClickEventArgs e)
		{
			try
			{
				// Deletion happens only after the user answers Yes; any other answer leaves the
				// flowcharts untouched.
				if (MessageBox.Show(MyForm, "Are you sure you want to delete the selected Active Flowchart(s)?",
							  "Delete", MessageBoxButtons.YesNo) == DialogResult.Yes)
				{
					MyForm.fclJet.DeleteSelectedFlowcharts();
				}
			}
			catch (Exception thrown)
			{
				ApplicationLog.WriteEntry(thrown, "Error in toolbar handler.");
			}
		}

		/// <summary>
		/// Create new flowchart event.
		/// </summary>
		/// <param name="sender">object sending the event.</param>
		/// <param name="e">ToolClickEventArgs</param>
		[ToolBarHandler("New")]
		public void NewFlowchart(object sender, Infragistics.Win.UltraWinToolbars.ToolClickEventArgs e)
		{
			try
			{
				// Made after Show, as the main menu's New does: Mono hands a failure in OnLoad to the
				// unhandled-exception handler, not to this catch.
				var designer = new JetDesignerForm(false) { DiagnosticsEnabled = Program.MyApplication.DiagnosticsEnabled };
				designer.Show();
				if (!designer.NewFlowchart()) designer.Close();
			}
			catch (Exception thrown)
			{
				ApplicationLog.WriteEntry(thrown, "Error in toolbar handler.");
			}
		}

		/// <summary>
		/// Edit flowchart properties event.
		/// </summary>
		/// <param name="sender">object sending the event.</param>
		/// <param name="e">ToolClickEventArgs</param>
		[ToolBarHandler("Properties")]
		public void FlowchartProperties(object sender, Infragistics.Win.UltraWinToolbars.ToolClickEventArgs e)
		{
			try
			{
				IFlowchartInformation fc = MyForm.fclJet.GetFirstSelectedFlowchart();
				// Properties is not covered by Toggle, so an empty selection is checked here
				// instead.
				if (fc != null)
				{

					using (FlowchartProperties props = new FlowchartProperties(fc))
					{
						props.ShowDialog(MyForm);
					}
				}
			}
			catch (Exception thrown)
			{
				ApplicationLog.WriteEntry(thrown, "Error in toolbar handler.");
			}
		}
	}
}
