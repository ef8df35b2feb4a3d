#region Using directives

using System;
using System.Drawing;
using System.Reflection;
using System.Diagnostics;
using System.Resources;
using System.Windows.Forms;
using System.Diagnostics.CodeAnalysis;
using System.ComponentModel;
using System.Drawing.Imaging;
using System.Drawing.Design;
using System.ComponentModel.Design;
using Infragistics.Shared;
using Infragistics.Shared.Serialization;
using Infragistics.Win;
using Infragistics.Win.Layout;
using System.Runtime.Serialization.Formatters.Soap;

#endregion // Using directives

namespace Infragistics.Win.UltraWinDock
{
    /// <summary>
    /// Unpinned tab area for the <see cref="UltraDockManager"/>.
    /// </summary>
    [ToolboxItem(false),
    Designer("Infragistics.Win.UltraWinDock.Design.AutoHideContainerDesigner, Infragistics.Win.v11.1.Design, Version=11.1.20111.2111, Culture=neutral, PublicKeyToken=7dd5c3163f2cd0cb", typeof(IDesigner)),
    SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling", Justification="UI classes are expected to be highly coupled when adhering to our composition UI framework."),
    SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity", Justification="UI classes are expected to be highly coupled when adhering to our composition UI framework."),
    SuppressMessage("Microsoft.Naming", "CA1716:IdentifiersShouldNotMatchKeywords", MessageId="Left", Justification="Consistent with Control.Left.")]
    public class AutoHideControl : DockControlBase, IDockingAreaEx, IDockingArea, ILayoutItem
    {
        #region Private Members

        private AutoHideControlUIElement controlElement;
        private DockableControlPane currentFlyoutPane;
        private UnpinnedTabArea tabArea;
        private DockStyle dockLocation;
        private Timer hideTimer;
        private Timer animationTimer;

        private FlyoutState state = FlyoutState.Hidden;
        private EventHandler tabAreaResizeHandler;
        private EventHandler animationTimerTickHandler;
        private EventHandler hideTimerTickHandler;
        private WeakReference hotTrackTabPane;

        private int currentAnimationStep = 0;
        private DateTime mouseLeaveTime = System.DateTime.MaxValue;

        private Size stepOffsetSize = Size.Empty;
        private readonly int firstStep = 1;
        private int lastStep = 10;
        private int animationStepInterval = 0;

        private Size flyoutSize = Size.Empty;

        private bool checkActiveState = true;
        private WeakReference previousActiveControl = null;
        private bool isFirstHideTick = false;

        #endregion

        #region Constructor

        /// <summary>
        /// Constructor
        /// </summary>
        public AutoHideControl()
            : base()
        {

        }

        #endregion

        #region Base Class Override Properties

        /// <summary>
        /// Returns the UI element that will be the base UIElement for the 
        /// control. This is a read-only property.
        /// </summary>
        protected override ControlUIElementBase ControlUIElement
        {
            get
            {
                // The element is created lazily and only once an UltraDockManager owns the
                // control. Before that the property returns null.
                if (this.controlElement == null && this.Owner is UltraDockManager)
                    this.controlElement = new AutoHideControlUIElement(this, this.Owner as UltraDockManager);

                return this.controlElement;
            }
        }

        #endregion

        #region Private Properties

        #region TabAreaResizeHandler

        private EventHandler TabAreaResizeHandler
        {
            get
            {
                if (this.tabAreaResizeHandler == null)
                    this.tabAreaResizeHandler = new EventHandler(this.OnTabAreaResize);

                return this.tabAreaResizeHandler;
            }
        }

        #endregion

        #region HideTimerTickHandler

        private EventHandler HideTimerTickHandler
        {
            get
            {
                if (this.hideTimerTickHandler == null)
                    this.hideTimerTickHandler = new EventHandler(this.OnHideTimerTick);

                return this.hideTimerTickHandler;
            }
        }

        #endregion

        #region AnimationTimerTickHandler

        private EventHandler AnimationTimerTickHandler
        {
            get
            {
                if (this.animationTimerTickHandler == null)
                    this.animationTimerTickHandler = new EventHandler(this.OnAnimationTimerTick);

                return this.animationTimerTickHandler;
            }
        }

        #endregion

        #region DockLocation

        internal DockStyle DockLocation
        {
            get { return this.dockLocation; }
        }

        #endregion

        #region Manager

        internal UltraDockManager Manager
        {
            get { return this.Owner as UltraDockManager; }
        }

        #endregion

        #region IsVertical

        internal bool IsVertical
        {
            get
            {
                switch (this.DockLocation)
                {
                    case DockStyle.Left:
                    case DockStyle.Right:
                        return true;
                }

                return false;
            }
        }

        #endregion

        #region FlyoutPane

        internal DockableControlPane FlyoutPane
        {
            get { return this.currentFlyoutPane; }
        }

        #endregion 

        #region TabArea

        internal UnpinnedTabArea TabArea
        {
            get { return this.tabArea; }
        }
        #endregion

        #region State

        internal FlyoutState State
        {
            get { return this.state; }
        }

        #endregion 

        #region IsMouseOverControl
        /// <summary>
        /// Mouse position is compared with the base display rectangle, which includes the splitter
        /// bar, so hovering over the splitter keeps the flyout open.
        /// </summary>
        private bool IsMouseOverControl
        {
            get
            {
                if (this.Visible == false)
                    return false;

                if (this.IsDisposed || this.Disposing)
                    return false;

                Point loc = System.Windows.Forms.Control.MousePosition;
				loc = this.PointToClient(loc);

                if (base.DisplayRectangle.Contains(loc))
                    return true;

                return false;
            }
        }
        #endregion 

        #region DisplayRectangle

		/// <summary>
		/// Returns the display area of the control excluding the splitter bar.
		/// </summary>
		public override Rectangle DisplayRectangle
        {
		    get
		    {
                Rectangle tempRect = base.DisplayRectangle;

                UnpinnedTabArea tab = this.TabArea;
                if (tab == null)
                    return tempRect;

                UltraDockManager manager = this.Manager;

                if (manager == null)
                    return tempRect;

                int splitterWidth = manager.SplitterBarWidth;
                
                switch (this.DockLocation)
                {
                    case DockStyle.Left:
                        // Decrease the width by the Splitter height
                        tempRect.Width -= splitterWidth;
                        break;

                    case DockStyle.Right:
                        // Decrease the width by the Splitter height
                        // increase the x by the splitter height as well
                        tempRect.X += splitterWidth;
                        tempRect.Width -= splitterWidth;
                        break;

                    case DockStyle.Top:
                        // Decrease the height by the Splitter height
                        tempRect.Height -= splitterWidth;
                        break;

                    case DockStyle.Bottom:
                        // Decrease the height by the Splitter height
                        // increase the y by the splitter height as well
                        tempRect.Height -= splitterWidth;
                        tempRect.Y += splitterWidth;
                        break;
                }

                return tempRect;
			}
		}

        #endregion // DisplayRectangle
        
        #region IsMouseOverTab
        private bool IsMouseOverTab
        {
            get
            {
                UIElement element;
				
                if ( null != this.Manager )
				{
					element = this.Manager.ElementFromPoint( System.Windows.Forms.Control.MousePosition );
					// The mouse counts as over the tab only when a tab item under the cursor
					// belongs to the pane currently shown.
					return ( null != element
							 && null != element.GetAncestor(typeof(Infragistics.Win.UltraWinTabs.TabItemUIElement)) &&
							 this.currentFlyoutPane ==  element.GetContext(typeof(DockablePaneBase)));					
				}
				else 
				{
					// this can happen when the timer fires as part of the unload process  
					DockableControlPane hotTrackedPane = Utilities.GetWeakReferenceTarget( this.hotTrackTabPane ) as DockableControlPane;
					return ( this.currentFlyoutPane == hotTrackedPane );
				}

            }
        }

        #endregion

        #region IsFlyoutPaneActive

        private bool IsFlyoutPaneActive
        {
            get
            {
                if (this.currentFlyoutPane != null)
                {
                    if (this.currentFlyoutPane.IsActive)
                        return true;

                    return UltraDockManager.ContainsOwnedForm(this.currentFlyoutPane.Control);
                }

                return false;
            }
        }

        #endregion

        #region CurrentActiveControl

        private Control CurrentActiveControl
        {
            get
            {
                Form openForm = Utilities.ActiveForm;

                if (openForm != null)
                    return openForm.ActiveControl;

                return null;
            }
        }

        #endregion

        #region HasControlUIElement

        /// <summary>
        /// Returns true if the ControlUIElement has been created; false otherwise.
        /// </summary>
        /// <remarks>
        /// <p class="body">
        /// This property can be used by certain methods that will invoke the ControlUIElement 
        /// property - such as ResetDisplayLayout - to prevent the creation of the element when 
        /// it is not actually needed.
        /// </p>
        /// </remarks>
        protected internal override bool HasControlUIElement
        {
            // Reading the field first avoids creating the element just to answer this query.
            get { return null != this.controlElement && null != this.ControlUIElement; }
        }

        #endregion

        #region PreviousActiveControl

        private Control PreviousActiveControl
        {
            get
            {
                return Utilities.GetWeakReferenceTarget(this.previousActiveControl) as Control;
            }
            set
            {
                this.previousActiveControl = value == null ? null : new WeakReference(value);
            }
        }
        #endregion

        #endregion

        #region Base Class Overrides

        /// <summary>
		/// Disposes unmanaged resources.
        /// </summary>
		protected override void Dispose(bool disposing)
        {
            // Both timers are stopped and their handlers detached before disposal, so no tick runs
            // against a disposed control.
            this.StopHideTimer();
            this.StopAnimationTimer();

            base.Dispose(disposing);
        }

        #endregion

        #region Private Methods

        private void OnTabAreaResize(object sender, EventArgs e)
        {
            this.SyncControlBounds();
        }

        internal void SyncControlBounds()
        {
            // The cross-axis always spans the inner unpinned tab area. The control's current size
            // along the slide axis is kept, anchored to the tab-area edge; e.g. for Right, X =
            // area Right - Width.
            Rectangle tabAreaBounds = this.Manager.InnerUnpinnedTabAreaBounds;
            switch (this.DockLocation)
            {
                case DockStyle.Top:
                    this.Bounds = new Rectangle(
                        tabAreaBounds.X,
                        tabAreaBounds.Y,
                        tabAreaBounds.Width,
                        this.Size.Height);
                    break;
                case DockStyle.Bottom:
                    this.Bounds = new Rectangle(
                        tabAreaBounds.X,
                        tabAreaBounds.Bottom - this.Size.Height,
                        tabAreaBounds.Width,
                        this.Size.Height);
                    break;
                case DockStyle.Left:
                default:
                    this.Bounds = new Rectangle(
                        tabAreaBounds.X,
                        tabAreaBounds.Y,
                        this.Size.Width,
                        tabAreaBounds.Height);
                    break;
                case DockStyle.Right:
                    this.Bounds = new Rectangle(
                        tabAreaBounds.Right - this.Size.Width,
                        tabAreaBounds.Y,
                        this.Size.Width,
                        tabAreaBounds.Height);
                    break;
            }

        }

        private void OnHideTimerTick(object sender, EventArgs e)
        {
			// While a drop down is open, we should not allow the flyout to close. 
			// Also, make sure that the active pane is not in a DropDown.
			if ( null != this.Manager && this.Manager.IsDropDownOpen
                 ||

                 // PropertyGrid drop downs are handled as well.
                 //
                 IsPropertyGridDropDownOpenOnActivePane())

				return;
			
            bool isMouseOverActivePane = this.checkActiveState ? this.IsFlyoutPaneActive : false;

            if (false == this.isFirstHideTick &&
                false == this.checkActiveState &&
                this.PreviousActiveControl != this.CurrentActiveControl)
            {
                // If checkActiveState is false, that means that the active state of a flyout pane
                // was honored at the time of the showing of the flyout. If the active control then
                // changes from what it was when the flyout was popped up, that means that the user
                // is most likely trying to change the active state of a flyout pane as well as a 
                // bunch of sub objects of the flyout pane (like docked or window dropdown pane, 
                // value list etc...). So temporarily set checkActiveState to true so we wouldn't
                // close the flyout until after this tick.
                this.checkActiveState = true;
                isMouseOverActivePane = this.IsFlyoutPaneActive;
                this.PreviousActiveControl = this.CurrentActiveControl;
            }

            this.isFirstHideTick = false;
            switch (this.State)
            {
                case FlyoutState.Hidden:
                    this.StopHideTimer();
                    break;
                    
                case FlyoutState.Closing:
                    if (this.IsMouseOverTab || this.IsMouseOverControl
                    || isMouseOverActivePane )
                        this.state = FlyoutState.OpeningMouseHover;
                    break;
                case FlyoutState.OpeningMouseHover:
                    if (!this.IsMouseOverTab && !this.IsMouseOverControl && !isMouseOverActivePane)
                        this.state = FlyoutState.Closing;
                    break;
                case FlyoutState.Displayed:
                    if (isMouseOverActivePane || 
                        this.IsMouseOverTab || 
                        this.IsMouseOverControl)
                    {
                        // do nothing
                    }
                    else
                    {
                        this.mouseLeaveTime = DateTime.Now;
                        this.state = FlyoutState.DisplayedPotentialHide;

                        if (false == this.checkActiveState)
                            this.PreviousActiveControl = this.CurrentActiveControl;
                    }
                    break;
                case FlyoutState.DisplayedPotentialHide:
                    // If check active state is false, reset it to true if the previous active 
                    // control has changed. See the comment about checkActiveState above. The 
                    // PreviousActiveControl is reset when the flyout is popped up (if the 
                    // activate state is honored).
                    if (false == this.checkActiveState &&
                        this.PreviousActiveControl != this.CurrentActiveControl)
                    {
                        this.checkActiveState = true;
                        isMouseOverActivePane = this.IsFlyoutPaneActive;
                    }

                    if (this.IsMouseOverTab || this.IsMouseOverControl || isMouseOverActivePane)
                    {
                        this.state = FlyoutState.Displayed;
                    }
                    else
                    {
						// We need to check whether a drag is in progress because we already know we weren't
						// over either the tab or the contents. The drag manager may have captured the mouse.
						//
						if ( this.Manager.DragManager.IsDragging || this.Capture )
                            this.state = FlyoutState.Displayed;
                        else
                        {
                            // mouseLeaveTime is stamped when the state moves to
                            // DisplayedPotentialHide. The flyout hides only after AutoHideDelay
                            // has passed since then, not after a single tick, so every return into
                            // the flyout restarts the wait.
                            TimeSpan elapsedTime = DateTime.Now.Subtract(this.mouseLeaveTime);
                            if (elapsedTime.TotalMilliseconds >= this.Manager.AutoHideDelay)
                            {
                                this.HideFlyoutPane(this.Manager.AnimationEnabled);
                            }
                        }
                    }
                    break;
                        
            }
        }

        private void OnAnimationTimerTick(object sender, EventArgs e)
        {
            if (this.Manager.DragManager.IsDragging)
            {
                return;
            }

            // stretch the window by the increment

            Size increment = this.stepOffsetSize;
            int sign1 = 1; 
            switch (this.State)
            {
                case FlyoutState.Closing:
                case FlyoutState.ForceClosing:
                    increment.Width *= -1;
                    increment.Height *= -1;
                    sign1 = -1;
                    // Closing reuses the opening code with the increment negated, so both
                    // directions move the same edge by the same amount per tick.
                    goto case FlyoutState.Opening;
                
                case FlyoutState.Opening:
                case FlyoutState.OpeningMouseHover:
                {
                    // get the rectangle for the animation control
                    // grow it by the step size in the particular direction
                    Rectangle animRect = this.Bounds;
                    switch (this.DockLocation)
                    {
                        case DockStyle.Left:
                            animRect.Width += increment.Width;
                            break;
                        case DockStyle.Right:
                            animRect.Width += increment.Width;
                            animRect.X -= increment.Width;
                            break;
                        case DockStyle.Top:
                            animRect.Height += increment.Height;
                            break;
                        case DockStyle.Bottom:
                            animRect.Height += increment.Height;
                            animRect.Y -= increment.Height;
                            break;
                    }

                    // Opening counts the step up towards lastStep and closing counts it down
                    // towards firstStep. Reaching either end replaces the interpolated bounds with
                    // the exact final state, so rounding in the increment never leaves the flyout
                    // short or oversized.
                    this.currentAnimationStep += sign1;

                    if (this.currentAnimationStep <= firstStep)
                    {
                        this.HideFlyoutImmediately();
                    }
                    else if (this.currentAnimationStep >= this.lastStep)
                    {
                        // set the bounds one last time
                        this.ShowFlyoutImmediately();
                        this.StopAnimationTimer();
                    }
                    else
                    {
                        this.BringToFront();
                        this.Visible = true;
                        this.Bounds = animRect;
                    }

                    break;
                }
                default:
                    this.StopAnimationTimer();
                    break;
            }
        }

        private void StartHideTimer()
        {
            // Only one hide timer exists at a time. A second Start while one is running is ignored
            // and does not reset isFirstHideTick.
            if (this.hideTimer != null)
                return;

            this.isFirstHideTick = true;
            this.hideTimer = Infragistics.Win.Utilities.CreateTimer();
            int delay = this.Manager.AutoHideDelay;
            // A zero or negative AutoHideDelay becomes a 1 ms interval, because a timer interval
            // must be positive. The tick then compares elapsed time against the raw delay, so
            // hiding happens on the first eligible tick.
            this.hideTimer.Interval = delay <= 0 ? 1 : delay;
                
            this.hideTimer.Tick += this.HideTimerTickHandler;
            this.hideTimer.Start();
        }

        private void StopHideTimer()
        {
            if (null == this.hideTimer)
                return;

            this.hideTimer.Stop(); 
            this.hideTimer.Tick -= this.HideTimerTickHandler;
            this.hideTimer.Dispose();
            this.hideTimer = null;
        }

        private void StartAnimationTimer()
        {
            // Only one animation timer runs at a time. Reversing direction just changes state and
            // reuses the running timer.
            if (this.animationTimer != null)
                return;

            this.animationTimer = Infragistics.Win.Utilities.CreateTimer();
            this.animationTimer.Interval = this.animationStepInterval;

            this.animationTimer.Tick += this.AnimationTimerTickHandler;
            this.animationTimer.Start();
        }

        private void StopAnimationTimer()
        {
            if (this.animationTimer == null)
                return;

            this.animationTimer.Stop(); 
            this.animationTimer.Tick -= this.AnimationTimerTickHandler;
            this.animationTimer.Dispose();
            this.animationTimer = null;
        }
        #endregion

        #region Internal Methods

        internal bool IsPaneDisplayed(DockableControlPane pane)
        {
            return pane == this.currentFlyoutPane;
        }

        internal void MouseEnterAutoHideTab(DockableControlPane pane)
        {
            this.hotTrackTabPane = new WeakReference(pane);
        }

        internal void MouseLeaveAutoHideTab(DockableControlPane pane)
        {
            this.hotTrackTabPane = null;
        }

        #endregion 

        #region OnSubObjectPropChanged

        // Get notified when the control gets closed and hide the flyout if it's displayed
        // in the auto hide container.
        //
        /// <summary>
        /// This has the same signature as ControlUIElementBase.OnSubObjectPropChanged so 
        /// derived classes can override it to monitor changes to props of any owned 
        /// sub objects.
		/// </summary>
		/// <param name="propChange">PropChangeInfo object that contains the collection of SubPropChangeEventArgs 
		/// which represent the properties that are changing and how they are changing.</param>
		protected override void OnSubObjectPropChanged( PropChangeInfo propChange )
		{
			// currentFlyoutPane is dereferenced without a null check. The handler is attached only
			// while a pane is shown and removed in HideFlyoutImmediately before the field is
			// cleared.
			if ( this.currentFlyoutPane.Closed )
			{
				this.HideFlyoutPane( false );
			}
		}

        #endregion // OnSubObjectPropChanged

        #region ShowFlyoutPane

        internal void ShowFlyoutPane(DockableControlPane pane, UnpinnedTabArea tabArea, bool slide, DefaultableBoolean honorActiveState )
        {
			// Showing the pane that is already displayed does nothing. Any other pane first hides
			// the current one without animation.
			if ( this.IsPaneDisplayed( pane ) )
				return;

            // hide the current one
            this.HideFlyoutPane(false);

			// Allow the flyout to be prevented from popping up.
			//
			if ( null != pane )
			{
                CancelableControlPaneEventArgs e = new CancelableControlPaneEventArgs( pane );
                this.Manager.FireEvent(DockManagerEventIds.BeforeShowFlyout, e);

				// A cancelled BeforeShowFlyout leaves the flyout hidden, since the current pane
				// was already hidden above.
				if ( e.Cancel )
					return;
			}

            // By default the active state is checked only when the pane was not already active. An
            // unpinned pane that is active at show time instead stays open until focus moves
            // elsewhere, as handled below and in the hide tick.
            this.checkActiveState = pane.IsUnpinned && !pane.IsActive;

			switch ( honorActiveState )
			{
				case DefaultableBoolean.True:
					this.checkActiveState = true; break;
				case DefaultableBoolean.False:
					this.checkActiveState = false; break;
			}

            this.PreviousActiveControl = this.CurrentActiveControl;
            
            // A docking-area control as the previous active control would always differ from the
            // focus inside the flyout. Tracking the pane's own control avoids a spurious
            // active-control change on the first ticks.
            if (this.PreviousActiveControl is WindowDockingArea)
            {
                this.PreviousActiveControl = pane.Control;
            }
            
			// With checkActiveState false and PreviousActiveControl null, any non-null active
			// control on a later tick differs from it. That change switches the active check back
			// on.
			if ( pane.IsUnpinned && pane.IsActive && honorActiveState == DefaultableBoolean.Default )
            {
                this.checkActiveState = false;
                this.PreviousActiveControl = null;
            }

            this.state = FlyoutState.Opening;
            
			this.tabArea = tabArea;

            this.currentFlyoutPane = pane;
            this.dockLocation = tabArea.Dock;

            // A pane with no owning tab info cannot be shown, so the flyout is hidden and the tab
            // area events are never attached.
            TabManagerBase tabInfo = this.Manager.GetOwningTabInfo(pane);
            if (tabInfo == null)
            {
                this.HideFlyoutImmediately();
                return;
            }

            tabInfo.SelectedTabItem = pane;
            tabInfo.Dirty(true, false, true);

            // Resize and LocationChanged share one handler so the flyout follows the tab area
            // whether it grows or moves. Both are detached in HideFlyoutImmediately.
            this.tabArea.Resize += this.TabAreaResizeHandler;
			this.tabArea.LocationChanged += this.TabAreaResizeHandler;
            this.currentFlyoutPane.SubObjectPropChanged += this.SubObjectPropChangeHandler;

            // Use a method that will cache the flyout size
            this.UpdateFlyoutSizeFromPane();

            bool vertical = this.IsVertical;
            int splitterWidth = this.Manager.SplitterBarWidth;

			// Set size to Empty prior to syncing bounds because syncing bounds depends
			// on the size and has proper code to assume Empty when the height or width
			// is 0 or smaller.
			//
			this.Size = Size.Empty;
			
			this.SyncControlBounds();
			
			// Increase the flyout size by the splitter width.
			//
			if ( vertical )
				this.flyoutSize.Width += splitterWidth;
			else 
				this.flyoutSize.Height += splitterWidth;
			
			this.PrepareAnimationInfo();

            // reset the animation step
            this.currentAnimationStep = firstStep;

            // prepare the container for the animation
            pane.InitializePinnedState(false);

			// Verify the locations of auto-hide flyouts after showing the flyout.
			//
			pane.VerifyIsInViewState( );

            // Done after the flyout size has been calculated.
            //
            pane.Container.Visible = true;

            // In the slide case the control is made visible at its collapsed size and the timer
            // grows it. Otherwise it jumps straight to the full flyout size.
            if ( slide )
            {
                this.Visible = true;
                this.StartAnimationTimer();
            }
            else
                this.ShowFlyoutImmediately();

            // The hide timer runs during the opening animation too, so a mouse leaving before the
            // slide finishes is seen as soon as Displayed is reached.
            this.StartHideTimer();
        }
        #endregion 

        #region ShowFlyoutImmediately

		/// <summary>
		/// Called to show the flyout immediately without any animation.
		/// </summary>
		private void ShowFlyoutImmediately	()
        {
            this.state = FlyoutState.Displayed;

            if (null != this.currentFlyoutPane)
                this.currentFlyoutPane.Container.Dock = DockStyle.Fill;

            this.Size = this.flyoutSize;
            this.SyncControlBounds();

            this.Visible = true;
            this.BringToFront();
        }

        #endregion 

        #region PrepareAnimationInfo
        /// <summary>
        /// This methods does the following:
        /// 1. Calculates the final display size of the pane being animated
        /// 2. Sets the animation step size based on the manager's AnimationSpeed setting
        /// 3. Calculates the total # of steps required to do the animation
        /// </summary>
        private void PrepareAnimationInfo()
        {
            DockableControlPane flyoutPane = this.currentFlyoutPane; 
            if (null == flyoutPane)
                return;

            if (null == flyoutPane.Container)
            {
                this.HideFlyoutImmediately();
                return;
            }

            Size size = this.flyoutSize;

            if (this.IsVertical)
                size.Width -= this.Manager.SplitterBarWidth;
            else
                size.Height -= this.Manager.SplitterBarWidth;


            // depends on the tab's dock location, we need to dock a
            // sibling container of the flyout pane one another side
            switch (this.DockLocation)
            {
                case DockStyle.Left:
                    flyoutPane.Container.Dock = DockStyle.Right;
                    break;
                case DockStyle.Right:
                    flyoutPane.Container.Dock = DockStyle.Left;
                    break;
                case DockStyle.Top:
                    flyoutPane.Container.Dock = DockStyle.Bottom;
                    break;
                case DockStyle.Bottom:
                    flyoutPane.Container.Dock = DockStyle.Top;
                    break;
            }

            // The container keeps its full final size during animation. Only the AutoHideControl's
            // bounds change, which clips the content rather than reflowing it each step.
            flyoutPane.Container.Size = size;                
        
            // Since we have multiple panes in the flyout, 
            // calculate region size based on the dock location of the tab
            int regionSize = this.IsVertical ? this.flyoutSize.Width : this.flyoutSize.Height;

            // Set default increment and interval
            int sizeIncrement = 5;
            switch (this.Manager.AnimationSpeed)
            {
                case AnimationSpeed.StandardSpeedPlus5:
                    sizeIncrement = 40;
                    this.animationStepInterval = 10;
                    break;

                case AnimationSpeed.StandardSpeedPlus4:
                    sizeIncrement = 31;
                    this.animationStepInterval = 10;
                    break;

                case AnimationSpeed.StandardSpeedPlus3:
                    sizeIncrement = 25;
                    this.animationStepInterval = 10;
                    break;

                case AnimationSpeed.StandardSpeedPlus2:
                    sizeIncrement = 19;
                    this.animationStepInterval = 10;
                    break;

                case AnimationSpeed.StandardSpeedPlus1:
                    sizeIncrement = 14;
                    this.animationStepInterval = 10;
                    break;

                case AnimationSpeed.StandardSpeed:
                    sizeIncrement = 10;
                    this.animationStepInterval = 10;
                    break;

                case AnimationSpeed.StandardSpeedMinus1:
                    sizeIncrement = 8;
                    this.animationStepInterval = 10;
                    break;

                case AnimationSpeed.StandardSpeedMinus2:
                    sizeIncrement = 6;
                    this.animationStepInterval = 10;
                    break;

                case AnimationSpeed.StandardSpeedMinus3:
                    sizeIncrement = 5;
                    this.animationStepInterval = 12;
                    break;

                case AnimationSpeed.StandardSpeedMinus4:
                    sizeIncrement = 3;
                    this.animationStepInterval = 20;
                    break;

                case AnimationSpeed.StandardSpeedMinus5:
                    sizeIncrement = 2;
                    this.animationStepInterval = 30;
                    break;
                
                case AnimationSpeed.NoAnimation:
                    Debug.Assert(false);
                    break;

                default:
                    Debug.Assert(false);
                    break;
            }

            // The region size can't be smaller than the size increment. If the region size
            // is smaller than the size increment, we don't do any inbetween steps. 
            regionSize = Math.Max(sizeIncrement, regionSize);

            // now calculate the last inbetween step
            this.lastStep = (regionSize / sizeIncrement) + 1;

            // now calculate the increment
            this.stepOffsetSize = new Size(sizeIncrement, sizeIncrement);
        }

        #endregion

        #region HideFlyoutPane

        internal void HideFlyoutPane(bool slide)
        {
            this.HideFlyoutPane(slide, false);
        }

        internal void HideFlyoutPane(bool slide, bool force)
        {
            if (!slide || null == this.currentFlyoutPane)
            {
                this.HideFlyoutImmediately();
                return;
            }

            this.PrepareAnimationInfo();

            if (force)
            {
                // A separate state is used so the OpeningMouseHover state is not set
                // since that would reverse the direction of the animation.
                //
                this.state = FlyoutState.ForceClosing;
            }
            else
            {
                this.state = FlyoutState.Closing;
            }
  
            // Closing counts down from lastStep; each animation tick shrinks the bounds by one
            // increment and the flyout hides once the step reaches firstStep.
            this.currentAnimationStep = this.lastStep;
            this.StartAnimationTimer();
        }

        internal void HideFlyoutImmediately()
		{
            DockableControlPane pane = this.currentFlyoutPane;
            UnpinnedTabArea tabArea = this.TabArea;

            this.state = FlyoutState.Hidden;
            this.StopAnimationTimer();
            this.StopHideTimer();
            
			UltraDockManager manager = this.Manager;
            // The control is hidden unless it holds the manager's active pane. In that case it
            // only collapses to zero size, because hiding the parent of the focused control could
            // move focus away.
            if (null == manager ||
                null == manager.ActivePane || 
                null == manager.ActivePane.Container ||
                false == this.Contains(manager.ActivePane.Container))
            {
                this.Visible = false;
            }
            else
            {
                this.Size = Size.Empty;
            }

            this.currentFlyoutPane = null;

            if (null != pane)
            {
                pane.SubObjectPropChanged -= this.SubObjectPropChangeHandler;

                // Set the Dock to None to prevent docking the pane in the flyout again when
                // it gets reset below.
                // 
                if ( this.Contains( pane.Container ) )
                {
                    pane.Container.Dock = DockStyle.None;

                    // An active pane is moved off-screen instead of hidden, so keyboard focus is
                    // not lost. Inactive panes are hidden before HideControls runs.
                    if ( pane.IsActive )
                    {
                        // Move if off-screen so that the pane doesn't get focus.
                        //
                        pane.Container.Left = -10000;
                    }
                    else
                    {
                        // Hide the control before calling HideControls on the pane.
                        // 
                        pane.Container.Visible = false;

                        pane.HideControls( );
                    }
                }
            }

            // tabArea is cleared before the handlers are detached, using the local copy taken at
            // entry.
            this.tabArea = null;
            if (null != tabArea)
            {
                tabArea.Resize -= this.TabAreaResizeHandler;
				// We get notified of tab area's location change as well as resizing of tab
				// area.
				//
				tabArea.LocationChanged -= this.TabAreaResizeHandler;
            }

            if (null != pane)
            {
                ControlPaneEventArgs args = new ControlPaneEventArgs(pane);
                // AfterHideFlyout fires only when a pane was actually shown. This runs after all
                // state is reset, so handlers see the flyout already hidden.
                this.Manager.FireEvent(DockManagerEventIds.AfterHideFlyout, args);
            }

			if ( null != pane )
				pane.VerifyIsInViewState( );
		}

		#endregion //HideFlyoutImmediately

		#region OnControlRemoved

		/// <summary>
		/// Called when a control is removed from the AutoHideControl
		/// </summary>
		/// <param name="e"></param>
		protected override void OnControlRemoved(ControlEventArgs e)
		{
			base.OnControlRemoved (e);

			// When we remove the last flyout pane, we need to re-layout
			// the flyout container
			if (this.Disposing == false && 
                this.IsDisposed == false &&
                this.currentFlyoutPane == null &&
                this.Manager != null && this.Manager.IsDisposing == false)
				this.PerformLayout();
		}

		#endregion // OnControlRemoved

		#region OnSizeChanged

		/// <summary>
		/// Called after the size of the auto hide control has been changed
		/// </summary>
		/// <param name="e">Event arguments. Never null.</param>
		protected override void OnSizeChanged(EventArgs e)
		{
			// once the animation is complete (or if we weren't animating) we'll adjust the stored
			// size of the pane since the user could have adjusted the animation
			if (this.State == FlyoutState.Displayed ||
				this.State == FlyoutState.DisplayedPotentialHide)
			{
				// A resize while the mouse is away (e.g. from the splitter) returns the state to
				// Displayed, restarting the leave countdown.
				this.state = FlyoutState.Displayed;

				if (null != this.currentFlyoutPane)
				{
					// Only the width or height of the flyout size should be effected depending on the orientation
					// of the autohide (e.g. adjusting the height in a vertical container is ignored).
					//
					// We need to verify that the size we set accounts for the Inner size of the tabarea.
					//
					Size size = this.currentFlyoutPane.FlyoutSize;

					// Only the slide-axis dimension is written back to the pane. It comes from
					// DisplayRectangle, which excludes the splitter bar, so the stored size
					// matches what UpdateFlyoutSizeFromPane expects before it adds the splitter
					// again.
					if (this.IsVertical)
					{
						Rectangle innerSize = this.DisplayRectangle;
						size.Width = innerSize.Width;
					}
					else
					{
						size.Height = this.DisplayRectangle.Height;
					}

					this.currentFlyoutPane.InternalSetFlyoutSize(size);
					this.flyoutSize = this.Size;
				}
			}

			base.OnSizeChanged(e);

			UltraDockManager manager = this.Manager;

			if (manager != null)
				manager.DelayInvalidateOverlayControl();
		}

		#endregion //OnSizeChanged

		#region Reset
		/// <summary>
		/// Returns the fields to their initial values. Timers and event handlers are not touched.
		/// </summary>
		internal void Reset()
        {
            this.currentFlyoutPane = null;
            this.state = FlyoutState.Hidden;
            this.hotTrackTabPane = null;
            this.mouseLeaveTime = System.DateTime.MaxValue;
            this.stepOffsetSize = Size.Empty;
            this.currentAnimationStep = 0;
            this.lastStep = 10;
            this.flyoutSize = Size.Empty;
            this.animationStepInterval = 0;
            this.checkActiveState = true;
            this.previousActiveControl = null;
            this.isFirstHideTick = false;

        }
        #endregion

        #region UpdateFlyoutSizeFromPane

		private void UpdateFlyoutSizeFromPane()
		{
            DockableControlPane flyoutPane = this.currentFlyoutPane; 
            if (null == flyoutPane)
                return;

            Size paneSize = flyoutPane.FlyoutSize;

            // If the height is negative, then use the DisplaySize to figure out the 
            // height.
            //
            bool vertical = this.IsVertical;
            int splitterWidth = this.Manager.SplitterBarWidth;
            // A negative stored flyout size means none has been set, so the pane's display size is
            // used along the slide axis.
            if ( vertical && paneSize.Width < 0 )
            {
                Size ds = flyoutPane.DisplaySize;
                paneSize.Width = ds.Width;
            }
            else if ( !vertical && paneSize.Height < 0 )
            {
                paneSize.Height = flyoutPane.DisplaySize.Height;
            }
            
            // The width could exceed the size of the auto-hide container. Prevent that.
            // 
            Rectangle rc = this.Manager.InnerUnpinnedTabAreaBounds;
            // The cross-axis always spans the whole inner tab area. Along the slide axis the size
            // is capped so pane plus splitter fit inside it; e.g. a 500 pixel wide area with a 4
            // pixel splitter allows at most 496.
            if ( vertical )
                paneSize.Height = rc.Height;
            else
                paneSize.Width = rc.Width;

            // Ensure the width is within the width of inner unpinned tab area.
            //
            if ( vertical && paneSize.Width > rc.Width - splitterWidth )
                paneSize.Width = rc.Width - splitterWidth;
            else if ( !vertical && paneSize.Height > rc.Height - splitterWidth )
                paneSize.Height = rc.Height - splitterWidth;

            this.flyoutSize = paneSize;
        }
        #endregion

        #region ResynchronizeFlyoutSize
        internal void ResynchronizeFlyoutSize()
        {
            if (null == this.currentFlyoutPane)
                return;

            this.UpdateFlyoutSizeFromPane();

            if (this.IsVertical)
                this.flyoutSize.Width += this.Manager.SplitterBarWidth;
            else
                this.flyoutSize.Height += this.Manager.SplitterBarWidth;

            // Reapplies the pane's stored size at once, without animation, and marks the flyout
            // Displayed.
            this.ShowFlyoutImmediately();
        }
        #endregion

        #region IsPropertyGridDropDownOpenOnActivePane

        // Support for PropertyGrid drop downs similar to how we do it for
        // ComboBoxes.
        //
        private bool IsPropertyGridDropDownOpenOnActivePane()
        {
            if (null == this.currentFlyoutPane)
                return false;

            Form openForm = Utilities.ActiveForm;

            if (openForm == null)
                return false;

            Type type = openForm.GetType();

            // PropertyGridView has a DropDownHolder which derives from form
            // and we need to check if the active form is owned by our flyout
            if (type.FullName != "System.Windows.Forms.PropertyGridInternal.PropertyGridView+DropDownHolder")
                return false;

            try
            {
                FieldInfo fieldInfo = type.GetField("gridView", BindingFlags.Instance | BindingFlags.NonPublic);

                if (fieldInfo == null)
                    return false;

                Control control = fieldInfo.GetValue(openForm) as Control;
                while (control != null)
                {
                    if (control == this.currentFlyoutPane.Control)
                        return true;

                    control = Utilities.GetParent(control);
                }
            }
            catch (System.Security.SecurityException)
            {
            }

            return false;
        }

        #endregion //IsPropertyGridDropDownOpenOnActivePane

		#region IDockingArea Implementation

		int IDockingArea.PriorityLevel
		{
			get
			{
				// Fixed priority returned for every auto-hide area.
				return 1000;
			}
		}

		#endregion // IDockingArea Implementation

		#region IDockingAreaEx Members

		DockingAreaPosition IDockingAreaEx.Position
		{
			get { return DockingAreaPosition.AutoHide; }
		}

		#endregion IDockingAreaEx Members

		#region ILayoutItem Members

		bool ILayoutItem.IsVisible
		{
			// The layout manager never reserves space for this area; the flyout overlays the other
			// docked content.
			get { return false; }
		}

		Size ILayoutItem.MinimumSize
		{
			get { return Size.Empty; }
		}

		Size ILayoutItem.PreferredSize
		{
			get { return Size.Empty; }
		}

		#endregion ILayoutItem Members
	}

	#region UIElements

	/// <summary>
	/// The UI element associated with the <see cref="AutoHideControl"/>.
	/// </summary>
	public class AutoHideControlUIElement : ControlUIElementBase
	{
		#region Costructor
		/// <summary>
		/// A constructor
		/// </summary>
		public AutoHideControlUIElement( AutoHideControl control,
										 UltraDockManager manager )
			: base(control, manager)
		{
		}
		#endregion

		#region Manager
        /// <summary>
        /// Returns the associated manager
        /// </summary>
		public UltraDockManager Manager
		{
			get { return this.UltraControl as UltraDockManager; }
		}
		#endregion

		#region AutoHideControl
		internal AutoHideControl AutoHideControl
		{
			get { return this.Control as AutoHideControl; }
		}
		#endregion

		#region PositionChildElements
		/// <summary>
		/// Protected override. Positions the child element(s) of this element if any exist.
		/// </summary>
		protected override void PositionChildElements()
		{
			UIElementsCollection oldChildren = this.ChildElements;

			// clear the current list so new elements can be generated - the array of children
			// will be retrieved using ExtractExistingElement to try to improve performance
			this.childElementsCollection = null;

			DockableControlPane flyoutPane = this.AutoHideControl.FlyoutPane;
            
			if ( null != flyoutPane && null != this.Manager)
			{
				Rectangle rect = this.RectInsideBorders;
				this.PositionSplitterBar(ref rect, flyoutPane, oldChildren);
			}
		}
		#endregion

		#region PositionSplitterBar

        private void PositionSplitterBar(ref Rectangle workRect, DockableControlPane pane, UIElementsCollection oldElements)
        {                        
            // splitter height depends on how the splitter bars are set up
            // either vertically of horizontally
            int height = pane.Manager.SplitterBarWidth;
            // A zero splitter width means no splitter element is added.
            if (height == 0)
                return;

			bool vertical = this.AutoHideControl.IsVertical;
            
			// An existing splitter element is reused only when its orientation matches. Otherwise
			// a new one is created so a dock-side change gets a correctly oriented bar.
			AutoHideSplitterUIElement splitterBar = UIElement.ExtractExistingElement(oldElements, typeof(AutoHideSplitterUIElement), true) as AutoHideSplitterUIElement;
			if (null == splitterBar || splitterBar.IsVerticalSplitterBar != vertical)
				splitterBar = new AutoHideSplitterUIElement(this, vertical);

			Point loc;
			Size size = new Size(height, height);
			// The splitter sits on the edge away from the tab strip, matching the DisplayRectangle
			// override: at the right for Left, at the left for Right, at the bottom for Top and at
			// the top for Bottom.
			switch (this.AutoHideControl.TabArea.Dock)
			{
				case DockStyle.Bottom:
					loc = workRect.Location;
					size.Width = workRect.Width;
					workRect.Height -= height;
					workRect.Y += height;
					break;
				
				case DockStyle.Left:
					loc = new Point(workRect.Right - height, workRect.Y);
					size.Height = workRect.Height;
					workRect.Width -= height;
					break;
				
				case DockStyle.Right:
					loc = workRect.Location;
					size.Height = workRect.Height;
					workRect.Width -= height;
					workRect.X += height;
					break;

				case DockStyle.Top:
				default:
					loc = new Point(workRect.X, workRect.Bottom - height);
					size.Width = workRect.Width;
					workRect.Height -= height;
					break;
			}

			splitterBar.Rect = new Rectangle(loc, size);
			this.ChildElements.Add(splitterBar);
        }

		#endregion
	}
	#endregion
}
