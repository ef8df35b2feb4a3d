using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Windows.Forms;
using System.Drawing;
using System.Reflection;
using System.Security;
using System.Security.Permissions;

using Infragistics.Shared;
using Infragistics.Win.UltraWinDock.Design;
using ContentPane = Infragistics.Win.UltraWinDock.DockableControlPane;
using Infragistics.Win.UltraWinTabs;

namespace Infragistics.Win.UltraWinDock
{
    /// <summary>
    /// A component that enables you to add a docking capability at design time or at run time. The UltraDockManager allows users to dock windows either to specific sides of a form or anywhere on a form and drag windows outside of the docked area without losing their docked and inter-dependent positions.
    /// </summary>
    public partial class UltraDockManager : Infragistics.Win.UltraComponentControlManagerBase
    {
		/// <summary>
        /// Called to destroy a control.
        /// </summary>
        /// <param name="control"></param>
        private void DestroyControl(Control control)
        {
            if (control == null)
                return;

            DockControlBase dockControlBase = control as DockControlBase;
            // A DockControlBase that has skipDestroyComponent set is left alone entirely, with no
            // reparenting of its children and no dispose.
            if (dockControlBase != null && dockControlBase.skipDestroyComponent)
                return;

            IDesignerHost host = this.DesignerHost;

            // Children are rescued only while the manager is not disposing, or while in design
            // mode. During a run-time dispose they go down together with the container.
            if ((control is DockableWindow || control is WindowDockingArea || control is AutoHideControl) && (!this.IsDisposing || this.IsDesignMode))
            {
                foreach (Control childControl in new System.Collections.ArrayList(control.Controls))
                {
                    if (childControl != null)
                    {
                        // A DockableWindow nested in the container gets its own children lifted
                        // out first, so a pane's content control lands directly on the host
                        // control and not inside a window that is about to go away.
                        if (childControl is DockableWindow)
                        {
                            // cycle through all the children of a dockwin in win forms we build in control panes into dockwins
                            foreach (Control c in new System.Collections.ArrayList(childControl.Controls))
                            {
                                if (c != null && (!c.Disposing && !c.IsDisposed))
                                    this.ReparentControl(c, this.HostControl);
                            }
                        }

                        if (!childControl.Disposing && !childControl.IsDisposed)
                            this.ReparentControl(childControl, this.HostControl);
                    }

                }
            }

            if (control.IsDisposed == false)
            {
                // Inherited designer components and controls met while loading or initializing
                // collections cannot be destroyed. They are hidden, detached from their pane and
                // parked in the matching unused list so a later create call can reuse them.
                if (this.IsInheritedDesignComponent(control) || this.IsLoadingFromStream || this.initializingCollections)
                {
                    control.Visible = false;

                    if (!this.IsDisposing)
                    {
                        if (control is DockableWindow)
                        {
                            ((DockableWindow)control).ControlPane = null;
                            // The Contains check keeps a control from entering the pool twice when
                            // it is destroyed more than once.
                            if (!this.UnusedDockableWindows.Contains(control))
                                this.UnusedDockableWindows.Add(control);
                        }
                        else if (control is WindowDockingArea)
                        {
                            ((WindowDockingArea)control).DockAreaPane = null;
                            if (!this.UnusedWindowDockingAreas.Contains(control))
                                this.UnusedWindowDockingAreas.Add(control);
                        }
                        else if (control is UnpinnedTabArea)
                        {
                            ((UnpinnedTabArea)control).TabGroups.Clear();
                            if (!this.UnusedUnpinnedTabAreas.Contains(control))
                                this.UnusedUnpinnedTabAreas.Add(control);
                        }

                        // Pooled controls stay parented to the host control so the designer still
                        // sees them as sited children.
                        this.ReparentControl(control, HostControl);
                    }
                }
                else
                {
                    

                    if (host != null)
                    {
                        // A failure from the designer while destroying is swallowed, which leaves
                        // the control in place instead of breaking the caller.
                        try
                        {
                            // The designer destroys a dockablewindow and its parent because it expects
                            // a dockablewindow's parent to be only a dockablewindow. Therefore, if the dockablewindow has a grand parent,
                            // still destroy the dockablewindow, but not its parent, since it will get destroyed when the grand parent gets destroyed.
                            //
                            bool destroy = false;
                            if (!(control is DockableWindow))
                                destroy = true;
                            else
                            {
                                Control parent = Utilities.GetParent(control);

                                // A DockableWindow is destroyed only when it has no parent or has
                                // a grandparent. A window whose parent is top level is skipped,
                                // because destroying it would make the designer take the parent
                                // down as well.
                                if (parent == null || Utilities.GetParent(parent) != null)
                                    destroy = true;
                            }
                            
                            if (destroy)
                                host.DestroyComponent(control);
                        }
                        catch {}
                    }
                    else if (!control.Disposing)
                    {
                        // If there is no designer, then the dockmanager will clean up controls it has created,
                        // e.g. wdas or dockable windows that it created to reparent the panes.
                        //
                        if (this.HostControl.ActiveControl == control)
                            Utilities.SetActiveControl(this.HostControl, null);

                        this.ReparentControl(control, null);

                        // Inside a closing nested host designer, a control that still has a parent
                        // is not disposed, and its owner is left to clean it up.
                        if (Utilities.GetParent(control) == null || !this.IsWithinClosingNestedHostDesigner)
                            control.Dispose();
                    }
                }
            }
        }


        /// <summary>
        /// Returns true only under a designer host. The component's own dockable designer is asked
        /// first, and the inheritance service is the fallback when there is no such designer.
        /// </summary>
        internal bool IsInheritedDesignComponent(Component component)
        {
            IDesignerHost host = this.DesignerHost;

            if (host == null) 
                return false;

            IDockableControlDesignerBase designer = host.GetDesigner(component) as IDockableControlDesignerBase;    

            if (designer != null)
                return designer.IsInheritedControl;

            // If there's no designer for the component then we should get the inheritance service.
            IInheritanceService srv = this.GetService( typeof( System.ComponentModel.Design.IInheritanceService ) )
                as IInheritanceService;

            if (srv == null)
                return false;

            InheritanceAttribute attr = srv.GetInheritanceAttribute(component);

            return ( attr == InheritanceAttribute.Inherited || attr == InheritanceAttribute.InheritedReadOnly);
        }

 
		private bool IsInheritedReadOnly
        {
            get
            {
                IInheritanceService srv = this.GetService( typeof( System.ComponentModel.Design.IInheritanceService ) )
                                             as IInheritanceService;

                if (srv == null)
                    return false;

                InheritanceAttribute attr = srv.GetInheritanceAttribute(this);

                return ( attr == InheritanceAttribute.InheritedReadOnly );
            }
        }

        /// <summary>
        /// Returns null when there is no designer host, and callers then construct the control
        /// themselves. An existing UnpinnedTabArea or AutoHideControl with the same site name and
        /// exact type, and not yet claimed by a manager, is reused so a name is never created
        /// twice.
        /// </summary>
        private Control CreateControl(Type type, string name)
        {
            if (type == null || !type.IsSubclassOf(typeof(Control)))
                return null;

            IDesignerHost host = this.DesignerHost;

            if (host != null)
            {
                foreach (IComponent component in host.Container.Components)
                {
                    if (component.Site.Name == name && component.GetType() == type)
                    {
                        // Only these two types are looked up for reuse. A matching component of
                        // any other type just falls through to CreateComponent under the same
                        // name.
                        if (type == typeof(UnpinnedTabArea))
                        {
                            UnpinnedTabArea area = component as UnpinnedTabArea;

                            if (area == null || area.Manager != null)
                                continue;

                            return area;
                        }
                        else if (type == typeof(AutoHideControl))
                        {
                            AutoHideControl ahc = component as AutoHideControl;

                            if (ahc != null && ahc.Manager == null)
                                return ahc;
                        }
                    }
                }

                IComponent newComponent = host.CreateComponent(type, name);

                return newComponent as Control;
            }

            return null;
        }

        private bool HasUnpinnedTabAreas
        {
            get
            {
                foreach (UnpinnedTabArea tabarea in this.tabAreas)
                {
                    if (tabarea != null)
                        return true;
                }
                return false;
            }
        }

        /// <summary>
        /// For example, a host named "Form1" and DockedSide.Left give "_Form1UnpinnedTabAreaLeft".
        /// </summary>
        internal string GetUnpinnedTabAreaName(DockedSide side)
        {
            string name = this.HostControl.Name;

            return string.Format("_{0}UnpinnedTabArea{1}", name, side.ToString());
        }

        /// <summary>
        /// An unused area is reused only when it is not disposed and its Dock already matches the
        /// side. A reused area keeps its current parent and Owner, while a new one is given both.
        /// </summary>
        private void CreateUnpinnedTabArea(DockedSide side)
        {
            UnpinnedTabArea area = null;

            if (this.UnusedUnpinnedTabAreas.Count > 0)
            {
                DockStyle dockStyle = UltraDockManager.DockedSideToDockStyle(side);

                foreach (UnpinnedTabArea unusedArea in this.UnusedUnpinnedTabAreas)
                {
                    if (unusedArea.Dock == dockStyle && unusedArea.IsDisposed == false)
                    {
                        area = unusedArea;
                        break;
                    }
                }

                if (area != null)
                {
                    this.UnusedUnpinnedTabAreas.Remove(area);

                    SetTabArea(area);
                    return;
                }
            }

            string typename = this.GetUnpinnedTabAreaName(side);

            area = this.CreateControl(typeof(UnpinnedTabArea), typename) as UnpinnedTabArea;

            // Without a designer host CreateControl returns null, so the area is built directly
            // with the same name.
            if (area == null)
            {
                area = new UnpinnedTabArea();
                area.Name = typename;
            }

            area.Dock = UltraDockManager.DockedSideToDockStyle(side);

            area.Owner = this;

            SetTabArea(area);

            this.ReparentControl(area, this.HostControl);
        }

        /// <summary>
        /// Moves a control to newParent, or detaches it when newParent is null. Nothing happens
        /// while the designer has no root component, when either control is disposed or disposing,
        /// during unhooking in dispose, or when the parent is unchanged.
        /// </summary>
        internal void ReparentControl(Control control, Control newParent)
        {
            if (control == null)
                return;

            if (this.DesignerHost != null && this.DesignerHost.RootComponent == null)
                return;

			// If the Control has been disposed, then we will most likely get an InvalidOperationException when we try to parent it.
			// This most frequently happens when the run-time user tries to close the form
			if (control.Disposing || control.IsDisposed)
				return;

			if (newParent != null)
			{
				if (newParent.IsDisposed || newParent.Disposing)
					return;
			}

			if (this.isUnhookingDuringDispose)
				return;

            Control oldParent = Utilities.GetParent(control);

            if (oldParent == newParent)
                return;

            // If the nested designer is closing then none of the controls that
            // the dock manager created on behalf of the host control should be parented back.
            if (this.IsWithinClosingNestedHostDesigner)
                return;

			// Both values are taken before the move, because afterwards the control's ancestry has
			// already changed.
			bool controlOnActiveForm = this.IsOnActiveForm(control);
			bool newParentOnActiveForm = this.IsOnActiveForm(newParent);

            if (oldParent != null)
            {
                Form oldParentForm = Utilities.FindForm(oldParent);

                if (this.IsDesignMode == false )
                {
                    // We MUST remove the active control from the form first
                    // so that the form knows whats going on.
					if (oldParentForm != null && this.ContainsActiveControl(control, oldParentForm))
					{
						// Focus changes can throw during the move. Failures are ignored so the
						// reparent still goes ahead.
						try
						{
							Control oldActiveControl = Utilities.GetParent(control);

							if (oldActiveControl != oldParentForm)
								Utilities.SetActiveControl(oldParentForm, oldActiveControl);

							IContainerControl innerContainerControl = Utilities.GetContainerControl(control);

							if (innerContainerControl != null && innerContainerControl !=  oldParentForm && UltraDockManager.ContainsActiveControl(control))
								Utilities.SetActiveControl(innerContainerControl, null);
						}
						catch{}
					}
                }

                if (newParent == null)
                    oldParent.Controls.Remove(control);
                else
                {
                    // New code for FontChanged reentrancy
                    DockControlBase dockCtrl = control as DockControlBase;
                    // Setting Parent to null and adding to the new parent raises FontChanged. The
                    // flag keeps that handler from re-entering while the move is in progress.
                    if (dockCtrl != null)
                        dockCtrl.suspendOnFontChanged = true;
                }

                control.Parent = null;
            }

            if (newParent != null)
            {
				// We should suspend layout on the newParent and its containing Form while we reparent the control.
				newParent.SuspendLayout();
				// Layout is suspended on both the new parent and its form so the Add does not lay
				// them out partway through. Both are resumed without an immediate layout.
				Form newParentForm = Utilities.FindForm(newParent);
				if (newParentForm != null)
					newParentForm.SuspendLayout();

				try
				{
                newParent.Controls.Add(control);
				}
				finally
				{
					if (newParentForm != null)
					{
						newParent.ResumeLayout(false);

						newParentForm.ResumeLayout(false);

						// At run time the new form is activated again when the move touched the
						// active form, since the change of parent can take activation away from
						// it.
						if (this.IsDesignMode == false && (controlOnActiveForm || newParentOnActiveForm) && Utilities.ActiveForm != null)
							Utilities.ActivateForm(newParentForm);
					}
					else
					{
						newParent.ResumeLayout(false);
					}
            }
                // Reset the font of DockControlBase objects so that they 
                // are really inheriting from the new parent.
                if (control is DockControlBase)
                    control.Font = null;
            }
            else
                control.Parent = null;


            // TreeView tooltips must be reset after the move, or the tooltips keep showing their
            // old text.
            this.ResetTreeToolTips(control);

            // Toggle the scroll bars so the text box recreates its handle and is displayed correctly.
            TextBox textBox = control as TextBox;
            if (textBox != null && textBox.IsHandleCreated)
            {
                ScrollBars tempScrollBars = textBox.ScrollBars;
                if (tempScrollBars == ScrollBars.None)
                    textBox.ScrollBars = ScrollBars.Both;
                else
                    textBox.ScrollBars = ScrollBars.None;

                textBox.ScrollBars = tempScrollBars;
            }

            // At run time under a UserControl host, native-backed controls get their handles
            // rebuilt after the move.
            if (base.DesignMode == false &&
                this.HostControl is UserControl)
            {
                RecreateControlHandles(control);
            }
        }

        private void RecreateControlHandles(Control control)
        {
            if (IsHandleRecreationNeeded(control))
            {
                // Reflection is tried first. The property toggles are the fallback when that is
                // refused or the method is missing.
                if (!UltraDockManager.ForceRecreateHandle(control))
                    UltraDockManager.ForceRecreateHandleManually(control);
            }
        }

        // Manually recreates the control's handle by toggling one of its properties.
        // This method is called when RecreateHandle cannot be invoked through reflection.
        private static void ForceRecreateHandleManually(Control control)
        {
            // Each branch sets a style property to a different value and then back. For a control
            // type that is not listed, nothing happens.
            if (control is TextBox)
            {
                TextBox textbox = control as TextBox;
                if (textbox != null)
                {
                    ScrollBars tempScrollBars = textbox.ScrollBars;

                    if (tempScrollBars == ScrollBars.None)
                        textbox.ScrollBars = ScrollBars.Both;
                    else
                        textbox.ScrollBars = ScrollBars.None;

					textbox.ScrollBars = tempScrollBars;
                    return;
                }
            }
            else if (control is TreeView)
            {
                ((TreeView)control).CheckBoxes = !((TreeView)control).CheckBoxes;
                ((TreeView)control).CheckBoxes = !((TreeView)control).CheckBoxes;
                return;
            }
            else if (control is TrackBar)
            {
                TickStyle orig = ((TrackBar)control).TickStyle;
                if (orig == TickStyle.None)
                    ((TrackBar)control).TickStyle = TickStyle.Both;
                else
                    ((TrackBar)control).TickStyle = TickStyle.None;
                ((TrackBar)control).TickStyle = orig;
                return;
            }
            else if (control is MonthCalendar)
            {
                ((MonthCalendar)control).MonthlyBoldedDates = ((MonthCalendar)control).MonthlyBoldedDates;
                return;
            }
            else if (control is ListView)
            {
                ((ListView)control).Scrollable = !((ListView)control).Scrollable;
                ((ListView)control).Scrollable = !((ListView)control).Scrollable;
                return;
            }
            else if (control is DateTimePicker)
            {
                ((DateTimePicker)control).ShowCheckBox = !((DateTimePicker)control).ShowCheckBox;
                ((DateTimePicker)control).ShowCheckBox = !((DateTimePicker)control).ShowCheckBox;
                return;
            }
            else if (control is RichTextBox)
            {
                RichTextBox tb = control as RichTextBox;
                if (tb != null)
                {
                    RichTextBoxScrollBars tempScrollBars = tb.ScrollBars;

                    if (tempScrollBars == RichTextBoxScrollBars.None)
                        tb.ScrollBars = RichTextBoxScrollBars.Both;
                    else
                        tb.ScrollBars = RichTextBoxScrollBars.None;

					tb.ScrollBars = tempScrollBars;
                }
                return;
            }
            else if (control is ToolBar)
            {
                ((ToolBar)control).Divider = !((ToolBar)control).Divider;
                ((ToolBar)control).Divider = !((ToolBar)control).Divider;
            }
            else if (control is StatusBar)
            {
                ((StatusBar)control).SizingGrip = !((StatusBar)control).SizingGrip;
                ((StatusBar)control).SizingGrip = !((StatusBar)control).SizingGrip;
            }
        }

        // Determines if the control is one whose handle needs to be recreated.
        private static bool IsHandleRecreationNeeded(Control control)
        {
            // A control without a handle needs no recreation, because its handle is made fresh
            // when it is first shown.
            if (control == null || !control.IsHandleCreated)
                return false;

            return (control is TextBox ||
                control is TrackBar ||
                control is MonthCalendar ||
                control is ListView ||
                control is RichTextBox ||
                control is DateTimePicker ||
                control is StatusBar ||
                control is ToolBar ||
                control is TreeView);
        }

        // Invokes the non-public RecreateHandle method of the control through reflection.
        // Returns false if the required permission is missing or the method cannot be found,
        // in which case the handle has to be recreated manually.
        private static bool ForceRecreateHandle(Control control)
        {
            // The MemberAccess assert covers the non-public InvokeMember call only where
            // Utilities.CanAssert allows asserting. Otherwise the call runs with the caller's
            // permissions.
            ReflectionPermission memberAccessPermission = new ReflectionPermission(ReflectionPermissionFlag.MemberAccess);

            try
            {
                if (Infragistics.Win.Utilities.CanAssert)
                    memberAccessPermission.Assert();

                BindingFlags flags = BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.InvokeMethod;
                control.GetType().InvokeMember("RecreateHandle", flags, null, control, null);
                return true;
            }
            catch (SecurityException)
            {
                return false;
            }
            catch (MissingMethodException)
            {
                return false;
            }
        }

		/// <summary>
		/// Determines if the active control of the specified container control is within the specified control
		/// </summary>
		/// <param name="control">The control in which the active control should be within</param>
		/// <param name="container">The <see cref="ContainerControl"/> whose active control should be checked</param>
		/// <returns>True if the active control is within the specified control; otherwise, false</returns>
		private bool ContainsActiveControl(Control control, ContainerControl container)
        {
			// The search recurses into nested ContainerControls, because a form's ActiveControl
			// can be a container whose own active control is the focused one.
			if (control == null || container == null)
				return false;

			Control activeControl = container.ActiveControl;

			if (control == activeControl || control.Contains(activeControl))
				return true;

			return activeControl is ContainerControl && this.ContainsActiveControl(control, activeControl as ContainerControl);
        }

		/// <summary>
		/// Determines if the specified control or any of its descendant controls have the focus
		/// </summary>
		/// <param name="control">The control whose active control should be checked</param>
		/// <returns>True if the specified control or any of its descendant controls have the focus; otherwise, false</returns>
		private static bool ContainsActiveControl(Control control)
		{
			IContainerControl container = Utilities.GetContainerControl(control);
			
			if (container == null)
				return false;


			// The walk goes up from the focused control, so it finds the control itself or any
			// ancestor of it.
			for (Control activeControl = container.ActiveControl; activeControl != null; activeControl = Utilities.GetParent(activeControl))
			{
				if (activeControl == control)
					return true;
			}

			return false;
		}

		/// <summary>
		/// Resets the tooltips in a TreeView control to get the new toolTip text
		/// </summary>
		/// <param name="control"></param>
		internal void ResetTreeToolTips(Control control)
        {
            // Controls without handles are skipped, and their children are not visited either.
            if (!control.IsHandleCreated)
                return;

            if (control is TreeView)
            {
                NativeWindowMethods.ResetTreeTooltips(control as TreeView);
            }
            else
            {
				foreach (Control ctrl in control.Controls)
                {
                    ResetTreeToolTips(ctrl);
                }
            }
        }



        // Determines whether the control is the active form or is contained in it.
        //
        private bool IsOnActiveForm(Control control)
        {
            // Reading Form.ActiveForm needs the AllWindows UI permission. When that is refused,
            // the method reports false.
            try
            {
                UIPermission perm = new UIPermission(UIPermissionWindow.AllWindows);
                if (Infragistics.Win.Utilities.CanAssert)
                    perm.Assert();

                Form activeForm = Form.ActiveForm;
				
                // The walk goes up the Parent chain, so true means the active form is the control
                // itself or one of its ancestors.
                for (;control != null; control = control.Parent)
                {
                    if (activeForm == control)
                        return true;
                }
            }
            catch (System.Security.SecurityException) { }

            return false;
        }

        internal string GetAutoHideControlName()
        {
            string name = this.HostControl.Name;

            // For example, a host named "Form1" gives "_Form1AutoHideControl".
            return string.Format("_{0}AutoHideControl", name);
        }

        private void CreateAutoHideControl()
        {
            // There is at most one auto-hide control. A live one is kept, and only a missing or
            // disposed one is replaced.
            if (this.AutoHideControl != null &&
				this.AutoHideControl.IsDisposed == false)
				return;

            string typename = this.GetAutoHideControlName();
            this.autoHideControl = this.CreateControl(typeof(AutoHideControl), typename) as AutoHideControl;

            if (this.autoHideControl == null)
            {
                this.autoHideControl = new AutoHideControl();
                this.autoHideControl.Name = typename;
            }

            this.autoHideControl.Owner = this;

            this.autoHideControl.AllowDrop = this.AllowDrop;

            this.ReparentControl(autoHideControl, HostControl);
        }

        private void CreateManagedControls()
        {
            // The four side areas are created together, and only when none exists yet.
            if (this.HasUnpinnedTabAreas == false)
            {
                CreateUnpinnedTabArea(DockedSide.Left);
                CreateUnpinnedTabArea(DockedSide.Right);
                CreateUnpinnedTabArea(DockedSide.Top);
                CreateUnpinnedTabArea(DockedSide.Bottom);
            }

            CreateAutoHideControl();
        }


		/// <summary>
		/// A pooled area is taken unless alwaysCreateNew is set. If the pool yields nothing usable,
		/// the method calls itself with alwaysCreateNew set to true so that a new one is made.
		/// Either way the area is set up and registered in WindowDockingAreas.
		/// </summary>
		private WindowDockingArea CreateDockingArea(bool inherited, bool alwaysCreateNew)
		{
			WindowDockingArea wda = null;
 
			if (alwaysCreateNew == false && this.UnusedWindowDockingAreas.Count > 0)
			{
				// Search inside the array list
				wda = this.GetControl(UnusedWindowDockingAreas, inherited) as WindowDockingArea;

				if (wda == null || wda.IsDisposed || wda.Disposing)
					return CreateDockingArea(inherited, true);
			}

			else
			{
				IDesignerHost host = this.DesignerHost;

				if (host != null)
					wda = host.CreateComponent(typeof(WindowDockingArea)) as WindowDockingArea;
				else
					wda = new WindowDockingArea();

			}

			this.InitializeContextMenu(wda);

			if (this.CanSetAllowDrop)
				this.InitializeAllowDrop(wda, this.AllowDrop);

			// On creating a window docking area, copy the Font from the host to
			// the window docking area.    
			if ( this.HostControl != null )
				wda.Font = this.HostControl.Font;


			this.WindowDockingAreas.Add(wda);

			wda.Owner = this;


			return wda;
		}









        private FloatingWindowContainer CreateUnmanagedFloatingWindowContainer()
        {
            return new FloatingWindowContainerEx();
        }

        [SecurityPermission(SecurityAction.LinkDemand, Flags = SecurityPermissionFlag.UnmanagedCode)]
		private FloatingWindowContainer CreateFloatingWindow()
		{
			FloatingWindowContainer floatingWindow = null;

			// Pooled windows are taken from the end of the list. The next step creates the
			// unmanaged container under an UnmanagedCode assert.
			if (this.UnusedFloatingWindows.Count > 0)
			{
				int index = this.UnusedFloatingWindows.Count - 1;

				floatingWindow = this.UnusedFloatingWindows[index] as FloatingWindowContainer;

				this.UnusedFloatingWindows.RemoveAt(index);
			}
			else
			{
				SecurityPermission sectyPermission = new SecurityPermission(SecurityPermissionFlag.UnmanagedCode);

				try
				{
					if (Infragistics.Win.Utilities.CanAssert)
						sectyPermission.Assert();

                    // If the unmanaged container cannot be created, a managed
                    // FloatingWindowContainer is used instead, and only when SafeTopLevelWindows
                    // is granted. Otherwise the method returns null without registering anything,
                    // so callers must handle null.
                    floatingWindow = this.CreateUnmanagedFloatingWindowContainer();
				}
				catch
				{
					// Revert the assert otherwise this code can cause the 
					// designer to fail to render.
					//
					CodeAccessPermission.RevertAssert();
					
					// If we can't create a FloatingWindowContainer which requires unmanaged code permissions, try to create the managed version.
					// First, demand some lower level permissions, such as UIPermissionWindow.SafeTopLevelWindows.  If they fail, then they don't have
					// permissions to create any Floating Window and we should just return null.  If they have permissions to create the
					// managed version, create it and return it.

					UIPermission safeWindowPermission = new UIPermission(UIPermissionWindow.SafeTopLevelWindows);

					try
					{
						if (Infragistics.Win.Utilities.CanAssert)
							safeWindowPermission.Assert();

						safeWindowPermission.Demand();
					}
					catch
					{
						return null;
					}

					floatingWindow = new FloatingWindowContainer();
				}
			}

            if (this.CanSetAllowDrop)
                this.InitializeAllowDrop(floatingWindow, this.AllowDrop);

			this.FloatingWindows.Add(floatingWindow);

			return floatingWindow;
		}


		/// <summary>
		/// Same pool-then-create pattern as CreateDockingArea. The BindingContext is shared only at
		/// run time, so data bindings on the pane's controls resolve against the host's context.
		/// </summary>
		private DockableWindow CreateDockableWindow(bool inherited, bool alwaysCreateNew)
		{
			DockableWindow dw = null;

			if (alwaysCreateNew == false && this.UnusedDockableWindows.Count > 0)
			{
				dw = this.GetControl(UnusedDockableWindows, inherited) as DockableWindow;

				if (dw == null || dw.IsDisposed || dw.Disposing)
				{
					return CreateDockableWindow(inherited, true);
				}





			}

			else
			{
				IDesignerHost host = this.DesignerHost;

				if (host != null)
					dw = host.CreateComponent(typeof(DockableWindow)) as DockableWindow;
				else
					dw = new DockableWindow();
			}

			this.InitializeContextMenu(dw);

			if (this.CanSetAllowDrop)
				this.InitializeAllowDrop(dw, this.AllowDrop);

			this.DockableWindows.Add(dw);

			dw.Owner = this;

			// We must make sure that the DockableWindow has the same BindingContext as its parent control so its child controls will bind correctly
			// to their data sources.
			if (this.HostControl != null && this.IsDesignMode == false)
				dw.BindingContext = this.HostControl.BindingContext;
			
			return dw;
		}

		/// <summary>
		/// The order matters: the container goes into the docking area first, and then the content
		/// control goes into the container.
		/// </summary>
		private void CreatePaneContainer(DockableControlPane pane, WindowDockingArea dockingArea)
		{
			// create a window docking area to put the pane's content in
			//
			DockableWindow dw = this.GetPaneContainer(pane);

			// make sure the dw is docked to fill its parent
			//
			dw.Dock = DockStyle.None;

			// make sure the dw is visible
			//
			dw.Visible = this.Visible && pane.IsVisible;

			// move the dw into the window docking area
			//
			this.ReparentControl(pane.Container, dockingArea);

			// move the content control into the dw
			//
			this.ReparentControl(pane.Control, pane.Container);
		}

        private MdiChildFormBase CreateUnmanagedMdiChildForm(DockableControlPane pane)
        {
            return new MdiChildForm(pane, this);
        }

		[SecurityPermission(SecurityAction.LinkDemand, Flags=SecurityPermissionFlag.UnmanagedCode)]
		private MdiChildFormBase CreateMdiChildForm(DockableControlPane pane)
		{
			MdiChildFormBase mdiForm = null;

			// As with floating windows, creation falls back to the managed MdiChildFormBase and
			// returns null when even SafeTopLevelWindows is refused.
			SecurityPermission sectyPermission = new SecurityPermission(SecurityPermissionFlag.UnmanagedCode);

			try
			{
				if (Infragistics.Win.Utilities.CanAssert)
					sectyPermission.Assert();

                mdiForm = this.CreateUnmanagedMdiChildForm(pane);
			}
			catch
			{
				CodeAccessPermission.RevertAssert();
				
				// If we can't create a MdiForm which requires unmanaged code permissions, try to create the managed version.
				// First, demand some lower level permissions, such as UIPermissionWindow.SafeTopLevelWindows.  If they fail, then they don't have
				// permissions to create any Mdi Child Form and we should just return null.  If they have permissions to create the
				// managed version, create it and return it.

				UIPermission safeWindowPermission = new UIPermission(UIPermissionWindow.SafeTopLevelWindows);

				try
				{
					if (Infragistics.Win.Utilities.CanAssert)
						safeWindowPermission.Assert();

					safeWindowPermission.Demand();
				}
				catch
				{
					return null;
				}

				mdiForm = new MdiChildFormBase(pane, this);
			}

			this.InitializeContextMenu(mdiForm);

            if (this.CanSetAllowDrop)
                this.InitializeAllowDrop(mdiForm, this.AllowDrop);

			this.MdiChildForms.Add(mdiForm);

			return mdiForm;
		}

		internal bool IsDisposing { get { return this.isDisposing; } }

		/// <summary>
		/// This is called as a control the manager handles is initialized. Controls loaded from
		/// serialization are sorted into either active slots or the unused pools.
		/// </summary>
		protected override void ManagedControlInitialized(Control control)
		{
			if (control == null)
				return;

			// keep track of docking areas so we can destroy them later
			//
			if (control is UnpinnedTabArea)
			{
				// A tab area with Dock set to None has no side and goes to the pool. A docked one
				// takes the slot for its side.
				if (control.Dock == DockStyle.None)
				{
					UnusedUnpinnedTabAreas.Add(control);
				}
				else
				{
					SetTabArea((UnpinnedTabArea)control);
				}
			}

			else if (control is WindowDockingArea)
			{
				// The Contains checks stop a docking area or window from being added twice when
				// initialization runs more than once.
				if (this.WindowDockingAreas.Contains(control) || this.UnusedWindowDockingAreas.Contains(control))
					return;

				this.UnusedWindowDockingAreas.Add(control);

				// Dock should be set to None
				control.Dock = DockStyle.None;
			}

			else if (control is DockableWindow)
			{
                if (this.DockableWindows.Contains(control) || this.UnusedDockableWindows.Contains(control))
					return;

				this.UnusedDockableWindows.Add(control);
			}

			else if (control is AutoHideControl)
			{
				this.autoHideControl = (AutoHideControl)control;
			}
        }

		private void InitializeControlPanesCollection()
		{
			this.FindPaneWithCriteria(ControlPanes, new DoesPaneMeetCriteria(DoesControlPaneExist));
		}

		/// <summary>
		/// Positions all the unpinned tab areas
		/// </summary>
		private void InitializeUnpinnedTabAreas()
		{
			// This assumes all four side slots are filled. A null entry would throw here.
			for (int i = 0; i < 4; i++)
			{
				UnpinnedTabArea tabArea = this.UnpinnedTabAreas[i];

				tabArea.Enabled = base.Enabled;

				tabArea.Visible = this.IsUnpinnedTabAreaVisible(tabArea);
			}
		}

		/// <summary>
		/// Determines the visibility of the specified UnpinnedTabArea instance
		/// </summary>
		/// <param name="tabArea">The UnpinnedTabArea instance</param>
		/// <returns>True if the specified UnpinnedTabArea should be visible, false otherwise</returns>
		internal bool IsUnpinnedTabAreaVisible(UnpinnedTabArea tabArea)
		{
			if (tabArea == null)
				return false;

			// An explicit False hides the areas outright. Otherwise an area shows when the manager
			// is visible and either the resolved setting is True or the area holds tab groups.
			if (DefaultableBoolean.False == this.ShowUnpinnedTabAreas)
				return false;

			return this.Visible &&
				(DefaultableBoolean.True == this.ShowUnpinnedTabAreasResolved || tabArea.TabGroups.Count > 0);
		}

		internal UnpinnedTabArea GetUnpinnedAreaForPane(DockableControlPane pane)
		{
			DockAreaPane dockArea = pane.DockAreaPane;

			if (dockArea == null)
				return null;

			// Returns the tab area whose Dock matches the pane's docked side, or null when the
			// pane is not in a docked area.
			DockStyle dockStyle = DockAreaPane.DockedLocationToDockStyle(dockArea.DockedLocation);

			foreach(UnpinnedTabArea tabArea in this.UnpinnedTabAreas)
			{
				if ( tabArea.Dock == dockStyle)
					return tabArea;
			}
			
			return null;
		}

		private void ResetUnpinnedTabAreaVisibility()
		{
			foreach(UnpinnedTabArea tabArea in this.UnpinnedTabAreas)
			{
				if (tabArea != null)
					tabArea.Visible = this.IsUnpinnedTabAreaVisible(tabArea);
			}
		}

		private void ResetFloatingWindowVisibility(bool show)
		{
			try
			{
				// Use caching to avoid gdi leaks.
				DrawUtility.BeginGraphicsCaching();

                // Floating windows are hidden while the host form or its parent form is minimized.
                bool controlFormMinimized = false;
                if (this.hookedHostControlForm != null && this.hookedHostControlForm.WindowState == FormWindowState.Minimized)
                {
                    controlFormMinimized = true;
                }
                else if (this.hookedHostFormParent != null && this.hookedHostFormParent.WindowState == FormWindowState.Minimized)
                {
                    controlFormMinimized = true;
                }

                
				foreach (FloatingWindowContainer floatingWindowContainer in this.FloatingWindows)
				{
					if (floatingWindowContainer != null &&
						floatingWindowContainer.IsDisposed == false &&
						floatingWindowContainer.Disposing == false)
					{
						// If the group is empty then hide it and continue
						// to next floater
						if (show == false || floatingWindowContainer.DockAreaPane == null || controlFormMinimized || floatingWindowContainer.DockAreaPane.IsVisible == false )
						{
							floatingWindowContainer.Visible = false;
							continue;
						}

						// In design mode HideFloatingWindowsAtDesignTime also suppresses them.
						if ( this.IsDesignMode )
							floatingWindowContainer.Visible = show && this.Visible && this.ShowFloatingWindows && !this.HideFloatingWindowsAtDesignTime;
						else
							floatingWindowContainer.Visible = show && this.Visible && this.ShowFloatingWindows;
					}
				}
			}
			finally
			{
				// End cacheing.
				DrawUtility.EndGraphicsCaching();
			}
		}
	}
}
