using System;
using System.Linq;
using System.Windows.Forms;
using ValreVex.AutoPilot.Controls;
using ValreVex.AutoPilot.Dialogs;
using ValreVex.Core.UI.Toolbars;

namespace ValreVex.AutoPilot.ToolbarHandlers
{
	/// <summary>
	/// Custom toolbar for depending on focus of the control window
	/// </summary>
	internal sealed class VirtualChannelToolbarHandler : ToolBarHandlerBase<MainForm>
	{
		/// <summary>
		/// Makes a toolbar aware of events from the virtual channel list control
		/// </summary>
		/// <param name="myForm">Form containing the viewer.</param>
		/// <param name="myToolbar">Toolbar to manipulate.</param>
		/// <param name="myControl">Control this toolbar deals with</param>
		public VirtualChannelToolbarHandler(MainForm myForm, Infragistics.Win.UltraWinToolbars.UltraToolbarsManager myToolbar, VirtualChannelList myControl) : base(myForm, myToolbar)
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
			// Toolbar state must be changed on the UI thread; other threads re-post this call and
			// return.
			if (MyForm.InvokeRequired)
			{
				MyForm.BeginInvoke((MethodInvoker)Toggle);
				return;
			}

			// canModify is always true, so only licensing and the configuration lock decide which
			// tools are enabled.
			bool canModify = true;
			// Any one of the Jet, Demo or site licenses is enough to allow creating, editing,
			// renaming and logging.
			bool canRun = (AutoPilotLicenseManager.Instance.ValidLicenseExists(AutoPilotLicenseType.Jet) || AutoPilotLicenseManager.Instance.ValidLicenseExists(AutoPilotLicenseType.Demo) || AutoPilotLicenseManager.Instance.ValidLicenseExists(AutoPilotLicenseType.SiteLicense));
			MyToolBar.Tools["Edit"].SharedProps.Enabled = canModify && canRun && !MyForm.ConfigurationLocked;
			// Delete ignores licensing so channels can still be removed without a valid license.
			MyToolBar.Tools["Delete"].SharedProps.Enabled = canModify && !MyForm.ConfigurationLocked;
			MyToolBar.Tools["New"].SharedProps.Enabled = canRun && !MyForm.ConfigurationLocked;
			MyToolBar.Tools["Rename"].SharedProps.Enabled = canModify && canRun && !MyForm.ConfigurationLocked;
			MyToolBar.Tools["Logging"].SharedProps.Enabled = canRun && !MyForm.ConfigurationLocked;
		}

		/// <summary>
		/// Rename virtual channel event.
		/// </summary>
		/// <param name="sender">object sending the event.</param>
		/// <param name="e">ToolClickEventArgs</param>
		[ToolBarHandler("Rename")]
		public void RenameFlowchart(object sender, Infragistics.Win.UltraWinToolbars.ToolClickEventArgs e)
		{
			// Unlike the flowchart handlers these handlers have no try/catch, so a failure such as
			// an empty selection propagates to the caller.
			MyForm.RenameFile(MyForm.vclVirtualChannels.GetFirstSelectedVirtualChannel().FileName);
		}

		/// <summary>
		/// Edit logging event.
		/// </summary>
		/// <param name="sender">object sending the event.</param>
		/// <param name="e">ToolClickEventArgs</param>
		[ToolBarHandler("Logging")]
		public void ConfigureLogging(object sender, Infragistics.Win.UltraWinToolbars.ToolClickEventArgs e)
		{
			new EditLoggingDialog(VirtualChannels.VirtualChannelEngine.Instance).ShowDialog(MyForm);
		}

		/// <summary>
		/// Edit virtual channel event.
		/// </summary>
		/// <param name="sender">object sending the event.</param>
		/// <param name="e">ToolClickEventArgs</param>
		[ToolBarHandler("Edit")]
		public void EditFlowchart(object sender, Infragistics.Win.UltraWinToolbars.ToolClickEventArgs e)
		{
			new VirtualChannelEditor(MyForm.vclVirtualChannels.GetFirstSelectedVirtualChannel()).Show();
		}

		/// <summary>
		/// Delete virtual channel event.
		/// </summary>
		/// <param name="sender">object sending the event.</param>
		/// <param name="e">ToolClickEventArgs</param>
		[ToolBarHandler("Delete")]
		public void DeleteFlowchart(object sender, Infragistics.Win.UltraWinToolbars.ToolClickEventArgs e)
		{
			// Deletion happens only after the user answers Yes.
			if (MessageBox.Show(MyForm, "Are you sure you want to delete the selected Virtual Channel(s)?",
						  "Delete", MessageBoxButtons.YesNo) == DialogResult.Yes)
			{
				MyForm.vclVirtualChannels.DeleteSelectedVirtualChannels();
			}
		}

		/// <summary>
		/// Create new virtual channel event.
		/// </summary>
		/// <param name="sender">object sending the event.</param>
		/// <param name="e">ToolClickEventArgs</param>
		[ToolBarHandler("New")]
		public void NewFlowchart(object sender, Infragistics.Win.UltraWinToolbars.ToolClickEventArgs e)
		{
			new VirtualChannelEditor().Show();
		}
	}
}
