using System;

namespace Infragistics.Win.UltraWinDock
{
	/// <summary>
	/// Identifies the events of the dock manager. The values index the event manager's tables; its
	/// BeforeEventIndexes and AfterEventIndexes list the before and after events by these values.
	/// </summary>
	public enum DockManagerEventIds
	{
		InitializePane = 0,
		PaneActivate = 1,
		AfterDockChange = 2,
		AfterPaneButtonClick = 3,
		AfterSplitterDrag = 4,
		BeforeDockChange = 5,
		BeforePaneButtonClick = 6,
		BeforeSplitterDrag = 7,
		PaneDeactivate = 8,
		PaneDisplayed = 9,
		PaneHidden = 10,
		DoubleClickSplitterBar = 11,
		BeforeShowFlyout = 12,
		BeforeToggleDockState = 13,
		AfterHideFlyout = 14,
		BeforeDockChangeStart = 15,
		AfterToggleDockState = 16,
		MouseEnterElement = 17,
		MouseLeaveElement = 18,
		BeforeNavigatorDisplayed = 19,
		AfterNavigatorClosed = 20,
		InitializeNavigatorItem = 21,
		InitializeNavigatorItemDescription = 22,
	}
}
