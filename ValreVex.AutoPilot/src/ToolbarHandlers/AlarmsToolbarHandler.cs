using System;
using System.Linq;
using ValreVex.AutoPilot.Controls;
using ValreVex.Core.ApplicationEvents;
using ValreVex.Core.UI.Toolbars;
using Infragistics.Win.UltraWinToolbars;

namespace ValreVex.AutoPilot.ToolbarHandlers
{
	/// <summary>
	/// Custom toolbar for alarms viewer
	/// </summary>
	internal sealed class AlarmsToolbarHandler : ToolBarHandlerBase<MainForm>
	{
		/// <summary>
		/// Makes a toolbar aware of events from the Alarm control
		/// </summary>
		/// <param name="myForm">Form containing the viewer.</param>
		/// <param name="myToolbar">Toolbar to manipulate.</param>
		public AlarmsToolbarHandler(MainForm myForm, UltraToolbarsManager myToolbar) : base(myForm, myToolbar)
		{

		}

		/// <summary>
		/// Toggle control
		/// </summary>
		public override void Toggle()
		{ }

		/// <summary>
		/// ClearAll handler
		/// </summary>
		/// <param name="sender">sender</param>
		/// <param name="e">ToolClickEventArgs</param>
		[ToolBarHandler("ClearAll")]
		public void ClearAll(object sender, ToolClickEventArgs e)
		{
			try
			{
				MyForm.almAlarms.ClearAll();
			}
			catch (Exception thrown)
			{
				ApplicationLog.WriteEntry(thrown, "Error in ClearAll.");
			}
		}

		/// <summary>
		/// ShowCleared handler
		/// </summary>
		/// <param name="sender">sender</param>
		/// <param name="e">ToolClickEventArgs</param>
		[ToolBarHandler("ShowCleared")]
		public void ShowCleared(object sender, ToolClickEventArgs e)
		{
			try
			{
				// The cast assumes the ShowCleared tool is a state button; any other tool type
				// throws and is logged.
				StateButtonTool stateButton = (StateButtonTool)e.Tool;
				// The cleared-alarm rows and the time-cleared column are shown or hidden together.
				MyForm.almAlarms.ShowClearedAlarms = stateButton.Checked;
				MyForm.almAlarms.ShowTimeClearedColumn = stateButton.Checked;
			}
			catch (Exception thrown)
			{
				ApplicationLog.WriteEntry(thrown, "Error in ShowCleared.");
			}
		}

		/// <summary>
		/// ShowActiveAlarmsOnly and ShowDuplicateAlarms handler
		/// </summary>
		/// <param name="sender">sender</param>
		/// <param name="e">ToolClickEventArgs</param>
		[ToolBarHandler("ShowActiveAlarmsOnly")]
		[ToolBarHandler("ShowDuplicateAlarms")]
		public void ShowActiveAlarmsOnly(object sender, ToolClickEventArgs e)
		{
			try
			{
				StateButtonTool stateButton = (StateButtonTool)MyToolBar.Tools["ShowActiveAlarmsOnly"];
				StateButtonTool duplicateButton = (StateButtonTool)MyToolBar.Tools["ShowDuplicateAlarms"];

				// The two state buttons are mutually exclusive: checking one unchecks the other,
				// so active-only and duplicates are never shown together.
				if (e.Tool.Key == "ShowActiveAlarmsOnly")
				{
					if (duplicateButton.Checked)
					{
						duplicateButton.Checked = false;
					}
				}
				else if (e.Tool.Key == "ShowDuplicateAlarms")
				{
					if (stateButton.Checked)
					{
						stateButton.Checked = false;
					}
				}

				// Both buttons are read again after the exclusivity step so the alarm view matches
				// the final checked states.
				MyForm.almAlarms.ShowActiveOnly = stateButton.Checked;
				MyForm.almAlarms.ShowUniqueOnly = !duplicateButton.Checked;
				//setting active only also turns off the duration column.  Now we need to restore it as desired
				MyForm.almAlarms.ShowDurationColumn = !stateButton.Checked;
				// The duplicates column is shown only when duplicates are collapsed into unique
				// rows.
				MyForm.almAlarms.ShowDuplicatesColumn = !duplicateButton.Checked;
			}
			catch (Exception thrown)
			{
				ApplicationLog.WriteEntry(thrown, "Error in ShowActiveAlarmsOnly.");
			}
		}

		/// <summary>
		/// ClearSelected handler
		/// </summary>
		/// <param name="sender">sender</param>
		/// <param name="e">ToolClickEventArgs</param>
		[ToolBarHandler("ClearSelected")]
		public void ClearSelected(object sender, ToolClickEventArgs e)
		{
			try
			{
				MyForm.almAlarms.ClearSelected();
			}
			catch (Exception thrown)
			{
				ApplicationLog.WriteEntry(thrown, "Error in ClearSelected.");
			}
		}
	}
}
