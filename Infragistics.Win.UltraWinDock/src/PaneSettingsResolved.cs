/*
 * Resolves the effective value of each dock setting and each appearance for one dockable pane.
 * Values are looked up in a fixed order: the pane's own Settings, then the parent group's
 * DefaultPaneSettings, then the manager's DefaultPaneSettings, and finally a built-in default. For
 * a group pane, many permission flags fall back to asking its open, pinned children, so a lookup
 * can recurse down through each child's SettingsResolved. The appearance methods fill a shared
 * AppearanceData in layers: the state-specific appearances first, then the normal appearance, then
 * the general Appearance, and finally defaults chosen by window or caption style. Each layer
 * clears the bits it fills from requestedProps. The only state is the pane passed to the
 * constructor, and it is read live on every call.
 */
namespace Infragistics.Win.UltraWinDock
{
    #region Using directives

    using Infragistics.Shared;
	using Infragistics.Win;
	using System.ComponentModel;
	using System.Drawing;
    using System;
    using Infragistics.Win.AppStyling;
    using Infragistics.Win.UltraWinTabs;

    #endregion //Using directives

    /// <summary>
    /// Represents a class for accessing resolved settings from a DockablePaneBase or DockableWindow
    /// </summary>
    public class PaneSettingsResolved
    {
        #region Constants

        internal const UIElementBorderStyle BorderStyleCaptionDefault = UIElementBorderStyle.Solid;
        internal const UIElementBorderStyle BorderStylePaneDefault = UIElementBorderStyle.None;

        #endregion //Constants

        #region Private Members

        /// <summary>
        /// The pane whose settings are resolved. It is assigned only in the constructor, which
        /// rejects null, so the resolution getters dereference it directly.
        /// </summary>
        private DockablePaneBase pane;

        #endregion // Private Members	

        #region Constructor
		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="pane">The pane for which to resolve settings</param>
		public PaneSettingsResolved( DockablePaneBase pane )
		{
			// A null pane is rejected at construction with ArgumentNullException; the message text
			// is looked up by resource key through SR.GetString.
			if ( null == pane )
				throw new ArgumentNullException( SR.GetString( "LE_V2_Exception_31" ) );
			// Only a reference to the pane is stored, so every getter reflects the pane's current
			// settings, parent and manager at the moment it is read.
			this.pane = pane;
		}
        #endregion // Constructor

        #region AllowPin
		/// <summary>
		/// Resolved value of settings property AllowPin
		/// </summary>
		/// <seealso cref="DockablePaneBase.Settings"/>
        [Browsable(false)]
		public DefaultableBoolean AllowPin 
		{
			// The lookup order is: the MDI veto, then the pane, parent defaults and manager
			// defaults, and finally a default that depends on the pane type. The first level whose
			// value is not Default wins, so an explicit False on the pane overrides a True in the
			// manager defaults.
			get
			{
                // A control pane shown as an MDI child resolves to False before any setting is
                // read, so no level of settings can make it pinnable.
                if (this.pane is DockableControlPane && ((DockableControlPane)this.pane).IsMdiChild)
                    return DefaultableBoolean.False;	// Can't pin as children of MDI.

				// Do we have a value in the pane's settings object?
                if (this.pane.Settings.AllowPin != DefaultableBoolean.Default)
                    return this.pane.Settings.AllowPin;

				// Does the parent have default settings that specify a value?
                if (this.pane.Parent != null && this.pane.Parent.DefaultPaneSettings.AllowPin != DefaultableBoolean.Default ) 
					return this.pane.Parent.DefaultPaneSettings.AllowPin;

				// Does the manager have default settings that specify a value?
                if (this.pane.Manager != null && this.pane.Manager.DefaultPaneSettings.AllowPin != DefaultableBoolean.Default)
                    return this.pane.Manager.DefaultPaneSettings.AllowPin;

				// Return the default value
                if (this.pane is DockableGroupPane)
                {
                    // No level supplied a value, so the group takes its answer from its children.
                    // It resolves to True as soon as one child that is neither unpinned nor closed
                    // resolves to True through its own SettingsResolved, which can recurse further
                    // into nested groups.
                    DockableGroupPane p = this.pane as DockableGroupPane;
                    // The loop returns at the first qualifying True child. Example: children A
                    // (closed, resolves True) and B (open, pinned, resolves False) give False,
                    // because A is skipped before its value is asked.
                    foreach (DockablePaneBase child in p.Panes)
                    {
                        // Closed and unpinned children are ignored, so hidden or auto-hidden panes
                        // cannot make the visible group pinnable.
                        if (child.IsUnpinned == false && child.Closed == false)
                        {
                            if (child.SettingsResolved.AllowPin == DefaultableBoolean.True)
                                return DefaultableBoolean.True;
                        }
                    }
                    // This is also reached when the group has no children, or when every child is
                    // closed or unpinned. In that case a group with no visible members resolves to
                    // False.
                    return DefaultableBoolean.False;
                }
                else
                    return DefaultableBoolean.True;
			}
		}
		#endregion // AllowPin

        #region AllowDragging
		/// <summary>
		/// Resolved value of settings property AllowDragging
		/// </summary>
		/// <seealso cref="DockablePaneBase.Settings"/>
        [Browsable(false)]
		public DefaultableBoolean AllowDragging 
		{
			// This getter has the same chain as AllowPin, plus a design-mode override that is
			// placed after the MDI veto.
			get
			{
                // The order of the checks matters. The MDI-child veto runs first, and design mode
                // is checked next and returns True before any setting is read. In the designer,
                // every pane except an MDI child can therefore be dragged, even if a setting says
                // False.
                if (this.pane is DockableControlPane && ((DockableControlPane)this.pane).IsMdiChild)
                    return DefaultableBoolean.False;	// Can't drag as children of MDI.

				// Design-time? - always allow dragging
				if ( null != this.pane.Manager && this.pane.Manager.IsDesignMode )
					return DefaultableBoolean.True;

				// Do we have a value in the pane's settings object?
                if (this.pane.Settings.AllowDragging != DefaultableBoolean.Default)
                    return this.pane.Settings.AllowDragging;

				// Does the parent have default settings that specify a value?
                if (this.pane.Parent != null && this.pane.Parent.DefaultPaneSettings.AllowDragging != DefaultableBoolean.Default )
                    return this.pane.Parent.DefaultPaneSettings.AllowDragging;

				// Does the manager have default settings that specify a value?
                if (this.pane.Manager != null && this.pane.Manager.DefaultPaneSettings.AllowDragging != DefaultableBoolean.Default)
                    return this.pane.Manager.DefaultPaneSettings.AllowDragging;

				// Return the default value
                if (this.pane is DockableGroupPane)
                {
                    // When the group's children decide, each child's resolved AllowDragging is
                    // read. Inside the designer that value is already True from the design-mode
                    // check, so any open, pinned child makes the group draggable.
                    DockableGroupPane p = this.pane as DockableGroupPane;
                    foreach (DockablePaneBase child in p.Panes)
                    {
                        // The same filter as AllowPin applies: only children that are both pinned
                        // and not closed take part.
                        if (child.IsUnpinned == false && child.Closed == false)
                        {
                            if (child.SettingsResolved.AllowDragging == DefaultableBoolean.True)
                                return DefaultableBoolean.True;
                        }
                    }
                    // A group with no open, pinned child that allows dragging resolves to False.
                    // This includes an empty Panes collection.
                    return DefaultableBoolean.False;
                }
                else
                    return DefaultableBoolean.True;
			}
		}
		#endregion // AllowDragging

		#region AllowDockLeft
		/// <summary>
		/// Resolved value of settings property AllowDockLeft
		/// </summary>
		/// <seealso cref="DockablePaneBase.Settings"/>
        [Browsable(false)]
		public DefaultableBoolean AllowDockLeft 
		{
			// Unlike AllowPin and AllowDragging, this getter has no MDI or design-mode override;
			// it is the plain three-level chain plus the type-based default.
			get
			{
				// Do we have a value in the pane's settings object?
                if (this.pane.Settings.AllowDockLeft != DefaultableBoolean.Default)
                    return this.pane.Settings.AllowDockLeft;

				// Does the parent have default settings that specify a value?
                if (this.pane.Parent != null && this.pane.Parent.DefaultPaneSettings.AllowDockLeft != DefaultableBoolean.Default)
                    return this.pane.Parent.DefaultPaneSettings.AllowDockLeft;

				// Does the manager have default settings that specify a value?
                if (this.pane.Manager != null && this.pane.Manager.DefaultPaneSettings.AllowDockLeft != DefaultableBoolean.Default)
                    return this.pane.Manager.DefaultPaneSettings.AllowDockLeft;

				// Return the default value
                if (this.pane is DockableGroupPane)
                {
                    // A leaf pane with nothing set defaults to True. A group defaults to whatever
                    // its first qualifying child yields, and that child may itself be a group that
                    // recurses further.
                    DockableGroupPane p = this.pane as DockableGroupPane;
                    foreach (DockablePaneBase child in p.Panes)
                    {
                        // The filter is the same as for the other permissions, so a group whose
                        // docked children are all unpinned cannot be docked left by default.
                        if (child.IsUnpinned == false && child.Closed == false)
                        {
                            if (child.SettingsResolved.AllowDockLeft == DefaultableBoolean.True)
                                return DefaultableBoolean.True;
                        }
                    }
                    // Reached when no open, pinned child resolves to True, including the
                    // empty-group case.
                    return DefaultableBoolean.False;
                }
                else
                    return DefaultableBoolean.True;
			}
		}
		#endregion // AllowDockLeft
        
        #region AllowDockTop
		/// <summary>
		/// Resolved value of settings property AllowDockTop
		/// </summary>
		/// <seealso cref="DockablePaneBase.Settings"/>
        [Browsable(false)]
		public DefaultableBoolean AllowDockTop 
		{
			// This getter resolves exactly like AllowDockLeft, but reads the AllowDockTop value at
			// each level.
			get
			{
				// Do we have a value in the pane's settings object?
                if (this.pane.Settings.AllowDockTop != DefaultableBoolean.Default)
                    return this.pane.Settings.AllowDockTop;

				// Does the parent have default settings that specify a value?
                if (this.pane.Parent != null && this.pane.Parent.DefaultPaneSettings.AllowDockTop != DefaultableBoolean.Default)
                    return this.pane.Parent.DefaultPaneSettings.AllowDockTop;

				// Does the manager have default settings that specify a value?
                if (this.pane.Manager != null && this.pane.Manager.DefaultPaneSettings.AllowDockTop != DefaultableBoolean.Default)
                    return this.pane.Manager.DefaultPaneSettings.AllowDockTop;

				// Return the default value
                if (this.pane is DockableGroupPane)
                {
                    // Group fallback. Example: a group with one open child whose own settings say
                    // AllowDockTop = False, and a second open child with nothing set anywhere,
                    // resolves True because the second child falls through to the leaf default
                    // True.
                    DockableGroupPane p = this.pane as DockableGroupPane;
                    foreach (DockablePaneBase child in p.Panes)
                    {
                        if (child.IsUnpinned == false && child.Closed == false)
                        {
                            // The recursion returns early, so later children are not evaluated
                            // once a True has been found.
                            if (child.SettingsResolved.AllowDockTop == DefaultableBoolean.True)
                                return DefaultableBoolean.True;
                        }
                    }
                    // Only reached when every qualifying child resolved to False, or when none
                    // qualified.
                    return DefaultableBoolean.False;
                }
                else
                    return DefaultableBoolean.True;
			}
		}
        #endregion // AllowDockTop

        #region AllowDockRight
		/// <summary>
		/// Resolved value of settings property AllowDockRight
		/// </summary>
		/// <seealso cref="DockablePaneBase.Settings"/>
        [Browsable(false)]
		public DefaultableBoolean AllowDockRight 
		{
			// This is the same chain as the other dock-edge permissions, applied to
			// AllowDockRight.
			get
			{
				// Do we have a value in the pane's settings object?
                if (this.pane.Settings.AllowDockRight != DefaultableBoolean.Default)
                    return this.pane.Settings.AllowDockRight;

				// Does the parent have default settings that specify a value?
                if (this.pane.Parent != null && this.pane.Parent.DefaultPaneSettings.AllowDockRight != DefaultableBoolean.Default)
                    return this.pane.Parent.DefaultPaneSettings.AllowDockRight;

				// Does the manager have default settings that specify a value?
                if (this.pane.Manager != null && this.pane.Manager.DefaultPaneSettings.AllowDockRight != DefaultableBoolean.Default)
                    return this.pane.Manager.DefaultPaneSettings.AllowDockRight;

				// Return the default value
                if (this.pane is DockableGroupPane)
                {
                    // For groups, the result is the logical OR of the children that are open and
                    // pinned; an empty set gives False.
                    DockableGroupPane p = this.pane as DockableGroupPane;
                    foreach (DockablePaneBase child in p.Panes)
                    {
                        if (child.IsUnpinned == false && child.Closed == false)
                        {
                            // Each child resolves through its own parent chain, and the parent for
                            // that child is this group, so this group's DefaultPaneSettings can
                            // decide a child's answer.
                            if (child.SettingsResolved.AllowDockRight == DefaultableBoolean.True)
                                return DefaultableBoolean.True;
                        }
                    }
                    // No qualifying child allowed docking right, so the group does not allow it
                    // either.
                    return DefaultableBoolean.False;
                }
                else
                    return DefaultableBoolean.True;
			}
		}
        #endregion // AllowDockRight

        #region AllowDockBottom
		/// <summary>
		/// Resolved value of settings property AllowDockBottom
		/// </summary>
		/// <seealso cref="DockablePaneBase.Settings"/>
        [Browsable(false)]
		public DefaultableBoolean AllowDockBottom 
		{
			// This is the same chain as the other dock-edge permissions, applied to
			// AllowDockBottom.
			get
			{
				// Do we have a value in the pane's settings object?
                if (this.pane.Settings.AllowDockBottom != DefaultableBoolean.Default)
                    return this.pane.Settings.AllowDockBottom;

				// Does the parent have default settings that specify a value?
                if (this.pane.Parent != null && this.pane.Parent.DefaultPaneSettings.AllowDockBottom != DefaultableBoolean.Default)
                    return this.pane.Parent.DefaultPaneSettings.AllowDockBottom;

				// Does the manager have default settings that specify a value?
                if (this.pane.Manager != null && this.pane.Manager.DefaultPaneSettings.AllowDockBottom != DefaultableBoolean.Default)
                    return this.pane.Manager.DefaultPaneSettings.AllowDockBottom;

				// Return the default value
                if (this.pane is DockableGroupPane)
                {
                    // The group's default is derived from its children only after the pane, parent
                    // and manager levels are all Default.
                    DockableGroupPane p = this.pane as DockableGroupPane;
                    foreach (DockablePaneBase child in p.Panes)
                    {
                        if (child.IsUnpinned == false && child.Closed == false)
                        {
                            // A True from any open, pinned descendant bubbles up, and only the
                            // first one found is needed.
                            if (child.SettingsResolved.AllowDockBottom == DefaultableBoolean.True)
                                return DefaultableBoolean.True;
                        }
                    }
                    // This False is the group default when nothing in the chain or the children
                    // yields True.
                    return DefaultableBoolean.False;
                }
                else
                    return DefaultableBoolean.True;
			}
		}
        #endregion // AllowDockBottom
        
		#region AllowClose
		/// <summary>
		/// Resolved value of settings property AllowClose
		/// </summary>
		/// <seealso cref="DockablePaneBase.Settings"/>
        [Browsable(false)]
		public DefaultableBoolean AllowClose
		{
			// There is no MDI or design-mode special case here, so whether the pane may be closed
			// comes only from the settings chain and the type-based default.
			get
			{
				// Do we have a value in the pane's settings object?
                if (this.pane.Settings.AllowClose != DefaultableBoolean.Default)
                    return this.pane.Settings.AllowClose;

				// Does the parent have default settings that specify a value?
                if (this.pane.Parent != null && this.pane.Parent.DefaultPaneSettings.AllowClose != DefaultableBoolean.Default)
                    return this.pane.Parent.DefaultPaneSettings.AllowClose;

				// Does the manager have default settings that specify a value?
                if (this.pane.Manager != null && this.pane.Manager.DefaultPaneSettings.AllowClose != DefaultableBoolean.Default)
                    return this.pane.Manager.DefaultPaneSettings.AllowClose;

				// Return the default value
                if (this.pane is DockableGroupPane)
                {
                    // A group can be closed by default only if at least one of its open, pinned
                    // children can be closed.
                    DockableGroupPane p = this.pane as DockableGroupPane;
                    foreach (DockablePaneBase child in p.Panes)
                    {
                        if (child.IsUnpinned == false && child.Closed == false)
                        {
                            // Children that are already closed are skipped before their AllowClose
                            // is read, so their setting does not affect the group.
                            if (child.SettingsResolved.AllowClose == DefaultableBoolean.True)
                                return DefaultableBoolean.True;
                        }
                    }
                    // A group whose open, pinned children all refuse closing, or that has none,
                    // resolves to False.
                    return DefaultableBoolean.False;
                }
                else
                    return DefaultableBoolean.True;
			}
		}
		#endregion // AllowClose

		#region AllowFloating
		/// <summary>
		/// Resolved value of settings property AllowFloating
		/// </summary>
		/// <seealso cref="DockablePaneBase.Settings"/>
        [Browsable(false)]
		public DefaultableBoolean AllowFloating
		{
			// This is the same three-level chain and group fallback as AllowClose, applied to
			// AllowFloating.
			get
			{
				// Do we have a value in the pane's settings object?
                if (this.pane.Settings.AllowFloating != DefaultableBoolean.Default)
                    return this.pane.Settings.AllowFloating;

				// Does the parent have default settings that specify a value?
                if (this.pane.Parent != null && this.pane.Parent.DefaultPaneSettings.AllowFloating != DefaultableBoolean.Default)
                    return this.pane.Parent.DefaultPaneSettings.AllowFloating;

				// Does the manager have default settings that specify a value?
                if (this.pane.Manager != null && this.pane.Manager.DefaultPaneSettings.AllowFloating != DefaultableBoolean.Default)
                    return this.pane.Manager.DefaultPaneSettings.AllowFloating;

				// Return the default value
                if (this.pane is DockableGroupPane)
                {
                    // This is the group fallback. Example: two open, pinned children with
                    // AllowFloating set False and True on their own settings give True.
                    DockableGroupPane p = this.pane as DockableGroupPane;
                    foreach (DockablePaneBase child in p.Panes)
                    {
                        if (child.IsUnpinned == false && child.Closed == false)
                        {
                            // The recursion uses each child's resolved value, so a child's parent
                            // or manager defaults also count.
                            if (child.SettingsResolved.AllowFloating == DefaultableBoolean.True)
                                return DefaultableBoolean.True;
                        }
                    }
                    // The group cannot float by default when no qualifying child allows it.
                    return DefaultableBoolean.False;
                }
                else
                    return DefaultableBoolean.True;
			}
		}
		#endregion // AllowFloating
        
		#region AllowMaximize
		/// <summary>
		/// Resolved value of settings property AllowMaximize
		/// </summary>
		/// <seealso cref="DockablePaneBase.Settings"/>
        [Browsable(false)]
		public DefaultableBoolean AllowMaximize
		{
			// This getter has no group fallback. A group pane with nothing set anywhere resolves
			// to True, just like a leaf pane.
			get
			{
				// Do we have a value in the pane's settings object?
                if (this.pane.Settings.AllowMaximize != DefaultableBoolean.Default)
                    return this.pane.Settings.AllowMaximize;

				// Does the parent have default settings that specify a value?
                if (this.pane.Parent != null && this.pane.Parent.DefaultPaneSettings.AllowMaximize != DefaultableBoolean.Default)
                    return this.pane.Parent.DefaultPaneSettings.AllowMaximize;

				// Does the manager have default settings that specify a value?
                if (this.pane.Manager != null && this.pane.Manager.DefaultPaneSettings.AllowMaximize != DefaultableBoolean.Default)
                    return this.pane.Manager.DefaultPaneSettings.AllowMaximize;

				// Return the default value
				//
				return DefaultableBoolean.True;
			}
		}
		#endregion // AllowMaximize

		#region AllowMinimize
		/// <summary>
		/// Resolved value of settings property AllowMinimize
		/// </summary>
		/// <seealso cref="DockablePaneBase.Settings"/>
        [Browsable(false)]
		public DefaultableBoolean AllowMinimize
		{
			// This mirrors AllowMaximize: three levels, then True for every pane type.
			get
			{
				// Do we have a value in the pane's settings object?
                if (this.pane.Settings.AllowMinimize != DefaultableBoolean.Default)
                    return this.pane.Settings.AllowMinimize;

				// Does the parent have default settings that specify a value?
                if (this.pane.Parent != null && this.pane.Parent.DefaultPaneSettings.AllowMinimize != DefaultableBoolean.Default)
                    return this.pane.Parent.DefaultPaneSettings.AllowMinimize;

				// Does the manager have default settings that specify a value?
                if (this.pane.Manager != null && this.pane.Manager.DefaultPaneSettings.AllowMinimize != DefaultableBoolean.Default)
                    return this.pane.Manager.DefaultPaneSettings.AllowMinimize;

				// Return the default value
				//
				return DefaultableBoolean.True;
			}
		}
		#endregion // AllowMinimize
        
        #region AllowResize
		/// <summary>
		/// Resolved value of settings property AllowResize
		/// </summary>
		/// <seealso cref="DockablePaneBase.Settings"/>
        [Browsable(false)]
		public DefaultableBoolean AllowResize
		{
			// Design mode is tested before the pane's own setting, so in the designer every pane
			// resolves to True, including a group whose children would otherwise disallow
			// resizing.
			get
			{
				// Design-time?
                if (this.pane.Manager != null && this.pane.Manager.IsDesignMode)
                    return DefaultableBoolean.True;				

				// Do we have a value in the pane's settings object?
                if (this.pane.Settings.AllowResize != DefaultableBoolean.Default)
                    return this.pane.Settings.AllowResize;

				// Does the parent have default settings that specify a value?
                if (this.pane.Parent != null && this.pane.Parent.DefaultPaneSettings.AllowResize != DefaultableBoolean.Default)
                    return this.pane.Parent.DefaultPaneSettings.AllowResize;

				// Does the manager have default settings that specify a value?
                if (this.pane.Manager != null && this.pane.Manager.DefaultPaneSettings.AllowResize != DefaultableBoolean.Default)
                    return this.pane.Manager.DefaultPaneSettings.AllowResize;

				// Return the default value
				//
                if (this.pane is DockableGroupPane)
                {
                    // A direct cast is used here; it cannot fail because the type test has just
                    // succeeded.
                    DockableGroupPane p = (DockableGroupPane)this.pane;
                    foreach (DockablePaneBase child in p.Panes)
                    {
                        // The same child filter as the other permissions is used, with the two
                        // conditions written in the opposite order; the result is identical.
                        if (child.Closed == false && child.IsUnpinned == false)
                        {
                            if (child.SettingsResolved.AllowResize == DefaultableBoolean.True)
                                return DefaultableBoolean.True;
                        }
                    }
                    // False when no open, pinned child allows resizing, including an empty group.
                    return DefaultableBoolean.False;
                }
                else
                    return DefaultableBoolean.True;
			}
		}
		#endregion // AllowResize
        
        #region CanDisplayAsMdiChild
		/// <summary>
        /// Indicates whether the pane should display itself as an MDI child when its parent DockAreaPane is in MdiClient mode. (Also see <see cref="Infragistics.Win.UltraWinDock.UltraDockManager.DisplayMode"/>.)
        /// This setting is normally applied to top-level parent panes for a given DockAreaPane. If false, the pane within the DockAreaPane that contains the pane hierarchy will display itself.
		/// </summary>
        [Browsable(false)]
		public DefaultableBoolean CanDisplayAsMdiChild
		{
			// This is the only chain in this class whose first level is guarded by HasSettings. A
			// pane without a settings object goes straight to the parent defaults.
			get
			{
                // The first level counts only when the pane has a settings object and its
                // CanDisplayAsMdiChild is not Default.
                if (this.pane.HasSettings && this.pane.Settings.CanDisplayAsMdiChild != DefaultableBoolean.Default)
                    return this.pane.Settings.CanDisplayAsMdiChild;

				// Does the parent have default settings that specify a value?
                if (this.pane.Parent != null && this.pane.Parent.DefaultPaneSettings.CanDisplayAsMdiChild != DefaultableBoolean.Default)
                    return this.pane.Parent.DefaultPaneSettings.CanDisplayAsMdiChild;

				// Does the manager have default settings that specify a value?
                if (this.pane.Manager != null && this.pane.Manager.DefaultPaneSettings.CanDisplayAsMdiChild != DefaultableBoolean.Default)
                    return this.pane.Manager.DefaultPaneSettings.CanDisplayAsMdiChild;

				// For a group with nothing set, the result is True if any open, pinned child can
				// display as an MDI child. This lets a top-level group inherit the capability from
				// its contents.
				if (this.pane is DockableGroupPane)
                {
					DockableGroupPane p = (DockableGroupPane)this.pane;
                    foreach (DockablePaneBase child in p.Panes)
                    {
						// Closed or unpinned children cannot make the group an MDI child.
						if (child.Closed == false && child.IsUnpinned == false)
						{
							if (child.SettingsResolved.CanDisplayAsMdiChild == DefaultableBoolean.True)
								return DefaultableBoolean.True;
						}
					}
					// The group resolves to False when none of its open, pinned children can
					// display as an MDI child.
					return DefaultableBoolean.False;
				}

				// Leaf panes with nothing set resolve to True.
				return DefaultableBoolean.True;
			}
		}
		#endregion // CanDisplayAsMdiChild
        
        #region AllowDockAsTab
		/// <summary>
		/// Resolved value of settings property AllowDockAsTab
		/// </summary>
		/// <seealso cref="DockablePaneBase.Settings"/>
        [Browsable(false)]
		public DefaultableBoolean AllowDockAsTab
		{
			// This is the plain three-level chain, with a group fallback for AllowDockAsTab.
			get
			{
				// Do we have a value in the pane's settings object?
                if (this.pane.Settings.AllowDockAsTab != DefaultableBoolean.Default)
                    return this.pane.Settings.AllowDockAsTab;

				// Does the parent have default settings that specify a value?
                if (this.pane.Parent != null && this.pane.Parent.DefaultPaneSettings.AllowDockAsTab != DefaultableBoolean.Default)
                    return this.pane.Parent.DefaultPaneSettings.AllowDockAsTab;

				// Does the manager have default settings that specify a value?
                if (this.pane.Manager != null && this.pane.Manager.DefaultPaneSettings.AllowDockAsTab != DefaultableBoolean.Default)
                    return this.pane.Manager.DefaultPaneSettings.AllowDockAsTab;

                // Docking as a tab is allowed for a group only if one of its open, pinned children
                // allows it.
                if (this.pane is DockableGroupPane)
                {
                    DockableGroupPane p = this.pane as DockableGroupPane;
                    foreach (DockablePaneBase child in p.Panes)
                    {
                        if (child.IsUnpinned == false && child.Closed == false)
                        {
                            // The recursion through the child's SettingsResolved applies that
                            // child's own parent and manager defaults.
                            if (child.SettingsResolved.AllowDockAsTab == DefaultableBoolean.True)
                                return DefaultableBoolean.True;
                        }
                    }
                    // A group with no qualifying child that allows tab docking resolves to False.
                    return DefaultableBoolean.False;
                }
                else
                    return DefaultableBoolean.True;
			}
		}
		#endregion // AllowDockAsTab
        
		#region ShowCaption
		/// <summary>
		/// Resolved value of settings property ShowCaption
		/// </summary>
		/// <seealso cref="DockablePaneBase.Settings"/>
        [Browsable(false)]
		public DefaultableBoolean ShowCaption
		{
			// After the MDI veto and the settings chain, the default comes from
			// ResolveShowCaptionHelper, which looks at the pane type, the floating state and the
			// layout of the group.
			get
			{
                // A control pane shown as an MDI child never shows a caption here, whatever its
                // settings say.
                if (this.pane is DockableControlPane && ((DockableControlPane)this.pane).IsMdiChild)
                    return DefaultableBoolean.False;

				// Do we have a value in the pane's settings object?
                if (this.pane.Settings.ShowCaption != DefaultableBoolean.Default)
                    return this.pane.Settings.ShowCaption;

				// Does the parent have default settings that specify a value?
                if (this.pane.Parent != null && this.pane.Parent.DefaultPaneSettings.ShowCaption != DefaultableBoolean.Default)
                    return this.pane.Parent.DefaultPaneSettings.ShowCaption;

				// Does the manager have default settings that specify a value?
                if (this.pane.Manager != null && this.pane.Manager.DefaultPaneSettings.ShowCaption != DefaultableBoolean.Default)
                    return this.pane.Manager.DefaultPaneSettings.ShowCaption;

				// Return the default value
                return this.ResolveShowCaptionHelper();
			}
		}
		#endregion // ShowCaption

		#region ResolveShowCaptionHelper
		/// <summary>
		/// Computes the default caption visibility when no settings level specifies one. A control
		/// pane returns True. A pane that is neither a control pane nor a group returns False.
		/// Groups are decided by whether the dock area is floating and by how the group lays out
		/// its children.
		/// </summary>
		private DefaultableBoolean ResolveShowCaptionHelper()
		{
			// do the simple things first
			if ( this.pane is DockableControlPane )
				return DefaultableBoolean.True;

            // Everything past this point handles group panes only.
            DockableGroupPane group = this.pane as DockableGroupPane;
			if ( null == group )
				return DefaultableBoolean.False;

			// The dock area that contains the group decides whether the floating rules or the
			// docked rules apply.
			DockAreaPane da = this.pane.DockAreaPane;
			// A floating window shows captions only when it is worth distinguishing several panes,
			// while docked areas follow the child style alone.
			bool isFloating = ( da.DockedState == DockedState.Floating );

			// we've reduced this down to group containing one or more groups and we're looking
			// at one of those child groups
			//
			if ( false == isFloating )
			{
                // In a docked area, the child style alone decides. A SlidingGroup yields True. A
                // TabGroup, and the split styles (which return Default), yield False.
                if (ResolveShowCaptionHelper(group) == DefaultableBoolean.True)
					return DefaultableBoolean.True;

				// if it's not showing a caption then of course children can't either
				//
				return DefaultableBoolean.False;
			}

			// if there are fewer then 2 panes visible, then why show the caption?
			//
			int visiblePanes = da.GetVisibleControlPaneCount();

			// Example: a floating window that holds a single visible control pane returns False
			// for every group in it, whatever the groups' child styles are.
			if ( visiblePanes < 2 )
				return DefaultableBoolean.False;

			// With two or more visible panes, SlidingGroup (True) and TabGroup (False) decide at
			// once. The split styles return Default and fall through to the checks below.
			DefaultableBoolean showCaption = PaneSettingsResolved.ResolveShowCaptionHelper( group );

			if ( DefaultableBoolean.Default != showCaption )
				return showCaption;

			// When the group is the dock area itself, NeedsDockAreaCaptionHelper decides whether
			// the floating window's top-level group shows its own caption.
			if ( da == group )
			{
                // True here means the dock area's caption is shown. Otherwise the method falls
                // through to False below.
                if (this.NeedsDockAreaCaptionHelper(group))
					return DefaultableBoolean.True;
			}
			else
			{
				// A nested group in a floating window shows a caption only when three things hold:
				// the dock area hides its own caption, this group appears as a tab group within
				// its parent (PaneStyle, not ChildPaneStyle), and the group holds more than one
				// visible control pane.
				if ( da.SettingsResolved.ShowCaption == DefaultableBoolean.False && 
					 group.PaneStyle == ChildPaneStyle.TabGroup &&
					 group.GetVisibleControlPaneCount() > 1 )
					return DefaultableBoolean.True;
			}

			// Every other floating case, for example a nested split group, shows no caption.
			return DefaultableBoolean.False;
		}

        /// <summary>
        /// Decides whether a floating dock area's group needs its own caption, recursing through
        /// single-child chains. Example: a split area with two visible children that are tab groups
        /// returns true, because the split style has several visible children.
        /// </summary>
        private bool NeedsDockAreaCaptionHelper (DockableGroupPane group)
        {
			// The count is of visible control panes anywhere under the group, not only of its
			// direct children.
			int visiblePanes = group.GetVisibleControlPaneCount();

			// Zero or one visible control pane always yields true.
			if ( visiblePanes <= 1 )
				return true;

			// we've got a stack of panes here... if only one child is visible then
			// the answer depends on that child
			//
			if ( group.Panes.GetVisibleCount() == 1 )
			{
				// When exactly one direct child is visible, the answer is delegated to that child,
				// so a chain of single-child groups is followed down to the first group that
				// branches.
				DockablePaneBase pane = group.FirstVisiblePane;

                // The child is passed as a DockableGroupPane. The recursion only continues when
                // this group still holds more than one visible control pane, which a single
                // visible child can only provide if it is itself a group.
                return this.NeedsDockAreaCaptionHelper(pane as DockableGroupPane);
			}

			// Tab and sliding groups display their own tabs or headers, so no extra caption is
			// needed.
			if ( group.ChildPaneStyle == ChildPaneStyle.TabGroup || 
				 group.ChildPaneStyle == ChildPaneStyle.SlidingGroup )
				return false;

			// A split layout with several visible children reaches this point and gets a caption.
			return true;
        }

		#region ResolveShowCaptionHelper

		/// <summary>
		/// Maps a group's child layout to a caption default. SlidingGroup gives True, TabGroup
		/// gives False, and the split styles give Default, which means the caller must decide.
		/// </summary>
		static private DefaultableBoolean ResolveShowCaptionHelper( DockableGroupPane group )
		{
			switch ( group.ChildPaneStyle )
			{
				case ChildPaneStyle.HorizontalSplit:
				case ChildPaneStyle.VerticalSplit:
				{
					// Default is returned here deliberately, so that the callers continue to their
					// own rules instead of taking a yes or no answer.
					return DefaultableBoolean.Default;
				}
				case ChildPaneStyle.SlidingGroup:
					return DefaultableBoolean.True;

				case ChildPaneStyle.TabGroup:
					return DefaultableBoolean.False;

			}

			// Any ChildPaneStyle value not listed above is treated like the split styles.
			return DefaultableBoolean.Default;
		}
		#endregion //ResolveShowCaptionHelper
		
		#endregion //ResolveShowCaptionHelper

		#region BorderStylePane
		/// <summary>
		/// Resolved value of settings property BorderStylePane
		/// </summary>
		/// <seealso cref="DockablePaneBase.Settings"/>
        [Browsable(false)]
		public UIElementBorderStyle BorderStylePane
		{
			// This resolves the first non-Default border style up the chain. When a manager
			// exists, the result is passed through the style system; without a manager, Default
			// becomes None.
			get
			{
                // The resolved value is kept in a local instead of being returned, because every
                // result still goes through the style calculation or the None fallback below.
                UIElementBorderStyle resolvedStyle;
                  
				// Do we have a value in the pane's settings object?
                if (this.pane.Settings.BorderStylePane != UIElementBorderStyle.Default)
                    resolvedStyle = this.pane.Settings.BorderStylePane;

				// Does the parent have default settings that specify a value?
                else if (this.pane.Parent != null && this.pane.Parent.DefaultPaneSettings.BorderStylePane != UIElementBorderStyle.Default)
                    resolvedStyle = this.pane.Parent.DefaultPaneSettings.BorderStylePane;

				// Does the manager have default settings that specify a value?
                else if (this.pane.Manager != null && this.pane.Manager.DefaultPaneSettings.BorderStylePane != UIElementBorderStyle.Default)
                    resolvedStyle = this.pane.Manager.DefaultPaneSettings.BorderStylePane;
                else
                    resolvedStyle = UIElementBorderStyle.Default;

                // process through the style, if any
                //
                if (this.pane.Manager != null)
                    return StyleUtils.CalculateBorderStyle(this.pane, this.pane.UIRoleContentArea, this.pane.PropContentAreaBorder, resolvedStyle, UIElementBorderStyle.None);

                // Return the default value
                if (resolvedStyle == UIElementBorderStyle.Default)
                    return UIElementBorderStyle.None;
                else
                    return resolvedStyle;
			}
		}
		#endregion // BorderStylePane

		#region BorderStyleCaption
		/// <summary>
		/// Resolved value of settings property BorderStyleCaption
		/// </summary>
		/// <seealso cref="DockablePaneBase.Settings"/>
        [Browsable(false)]
		public UIElementBorderStyle BorderStyleCaption
		{
			// The structure is the same as BorderStylePane. Here the fallback default depends on
			// the manager's resolved caption style, and the caption role and caption border
			// property are used.
			get
			{
				// The manager is read once and reused for the default-value choice and for the
				// style call.
				UltraDockManager manager = this.pane.Manager;
                UIElementBorderStyle resolvedStyle;
                
				// Do we have a value in the pane's settings object?
                if (this.pane.Settings.BorderStyleCaption != UIElementBorderStyle.Default)
                    resolvedStyle = this.pane.Settings.BorderStyleCaption;

				// Does the parent have default settings that specify a value?
                else if (this.pane.Parent != null && this.pane.Parent.DefaultPaneSettings.BorderStyleCaption != UIElementBorderStyle.Default)
                    resolvedStyle = this.pane.Parent.DefaultPaneSettings.BorderStyleCaption;

				// Does the manager have default settings that specify a value?
                else if (this.pane.Manager != null && this.pane.Manager.DefaultPaneSettings.BorderStyleCaption != UIElementBorderStyle.Default)
                    resolvedStyle = this.pane.Manager.DefaultPaneSettings.BorderStyleCaption;
                else
                    resolvedStyle = UIElementBorderStyle.Default;

                // When no manager exists, or the caption style is not one of the listed styles,
                // the fallback remains Default instead of None.
                UIElementBorderStyle defaultValue = UIElementBorderStyle.Default;
                // Example: with the Office2003 caption style and nothing set at any level, the
                // value passed to the style calculation is Default with a fallback of None, so no
                // caption border is drawn unless the style supplies one.
                if (manager != null)
                    switch (manager.CaptionStyleResolved)
                    {
                        // these styles use no border as default...
                        case CaptionStyle.Windows:
                        case CaptionStyle.VC6:
                        case CaptionStyle.Office2003:
                        case CaptionStyle.VisualStudio2005:
                        case CaptionStyle.Office2007:
                            defaultValue = UIElementBorderStyle.None;
                            break;
                    }
                
                // The style layer sees the resolved settings value together with the fallback
                // chosen above. The manual fallback below is used only when there is no manager.
                if (manager != null)
                    return StyleUtils.CalculateBorderStyle(this.pane, this.pane.UIRoleCaption, this.pane.PropCaptionBorder, resolvedStyle, defaultValue);

                // Return the default value
                if (resolvedStyle == UIElementBorderStyle.Default)
                    return defaultValue;
                else
                    return resolvedStyle;
			}
		}
		#endregion // BorderStyleCaption
        
        #region PaddingLeft
		/// <summary>
		/// Resolved value of settings property PaddingLeft
		/// </summary>
		/// <seealso cref="DockablePaneBase.Settings"/>
        [Browsable(false)]
		public int PaddingLeft
		{
			// A value of -1 marks "not set" at each level, so any value of 0 or more (including 0)
			// set on the pane stops the chain.
			get
			{
				// Do we have a value in the pane's settings object?
                if (this.pane.Settings.PaddingLeft != -1)
                    return this.pane.Settings.PaddingLeft;

				// Does the parent have default settings that specify a value?
                if (this.pane.Parent != null && this.pane.Parent.DefaultPaneSettings.PaddingLeft != -1)
                    return this.pane.Parent.DefaultPaneSettings.PaddingLeft;

				// Does the manager have default settings that specify a value?
                if (this.pane.Manager != null && this.pane.Manager.DefaultPaneSettings.PaddingLeft != -1)
                    return this.pane.Manager.DefaultPaneSettings.PaddingLeft;

				// With no explicit padding, a 2-pixel indent is returned when the caption or the
				// tabs sit on the left. The code's own comment explains that this keeps the
				// graphics from clipping.
				GroupSettingsResolved group = this.pane.ParentGroupSettingsResolved;
				// A pane whose caption is drawn as a floating dock area's caption gets no indent,
				// because its caption belongs to the floating window.
				bool isFloatingCaption = this.pane.Manager != null && 
										 this.pane.Manager.IsFloatingDockAreaCaption( this.pane );

				// if the caption or tabs are on the left then
				// we've got to indent by 2 to keep the graphics from clipping 
				if ( group != null && false == isFloatingCaption )
				{
					// The caption indent applies only when this pane shows its caption, is not
					// itself shown as a sliding group, and the parent group places captions on the
					// left.
					if ( this.ShowCaption == DefaultableBoolean.True && 
						 this.pane.PaneStyle != ChildPaneStyle.SlidingGroup &&
						 group.CaptionLocation == Location.Left )
						 return 2;
					// The tab indent applies when the parent holds more than one visible control
					// pane, this pane is shown as a tab group, and the parent places tabs on the
					// left. Example: two visible panes with tabs on the left give 2.
					if ( this.pane.Parent != null &&
						 this.pane.Parent.GetVisibleControlPaneCount() > 1 &&
						 this.pane.PaneStyle == ChildPaneStyle.TabGroup &&
						 group.TabLocation == Location.Left )
						return 2;
				}

				// otherwise, no padding
				//
                return 0;
			}
		}
		#endregion // PaddingLeft

        #region PaddingRight
		/// <summary>
		/// Resolved value of settings property PaddingRight
		/// </summary>
		/// <seealso cref="DockablePaneBase.Settings"/>
        [Browsable(false)]
		public int PaddingRight
		{
			// This mirrors PaddingLeft for the right side: -1 means not set at each level, and the
			// computed default is 0 or 2.
			get
			{
				// Do we have a value in the pane's settings object?
                if (this.pane.Settings.PaddingRight != -1)
                    return this.pane.Settings.PaddingRight;

				// Does the parent have default settings that specify a value?
                if (this.pane.Parent != null && this.pane.Parent.DefaultPaneSettings.PaddingRight != -1)
                    return this.pane.Parent.DefaultPaneSettings.PaddingRight;

				// Does the manager have default settings that specify a value?
                if (this.pane.Manager != null && this.pane.Manager.DefaultPaneSettings.PaddingRight != -1)
                    return this.pane.Manager.DefaultPaneSettings.PaddingRight;

				// The parent group's resolved settings supply the caption and tab locations that
				// are tested against Right.
				GroupSettingsResolved group = this.pane.ParentGroupSettingsResolved;
				bool isFloatingCaption = this.pane.Manager != null && 
										  this.pane.Manager.IsFloatingDockAreaCaption( this.pane );

				// if the caption or tabs are on the right then
				// we've got to indent by 2 to keep the graphics from clipping 
				if ( group != null && false == isFloatingCaption )
				{
					// A visible caption placed on the right, on a pane that is not a sliding
					// group, reserves 2 pixels on that side.
					if ( this.ShowCaption == DefaultableBoolean.True && 
						 this.pane.PaneStyle != ChildPaneStyle.SlidingGroup &&
						 group.CaptionLocation == Location.Right )
						 return 2;
					// Tabs on the right need more than one visible control pane in the parent
					// before the indent applies. With one pane, no tab strip is considered and the
					// result is 0.
					if ( this.pane.Parent != null &&
						 this.pane.Parent.GetVisibleControlPaneCount() > 1 &&
						 this.pane.PaneStyle == ChildPaneStyle.TabGroup &&
						 group.TabLocation == Location.Right )
						return 2;
				}

				// otherwise, no padding
				//
                return 0;
			}
		}
		#endregion // PaddingRight

        #region PaddingTop
		/// <summary>
		/// Resolved value of settings property PaddingTop
		/// </summary>
		/// <seealso cref="DockablePaneBase.Settings"/>
        [Browsable(false)]
		public int PaddingTop
		{
			// This is the top-side version of the padding rules, using the same -1 sentinel and
			// the same 2-pixel default.
			get
			{
				// Do we have a value in the pane's settings object?
                if (this.pane.Settings.PaddingTop != -1)
                    return this.pane.Settings.PaddingTop;

				// Does the parent have default settings that specify a value?
                if (this.pane.Parent != null && this.pane.Parent.DefaultPaneSettings.PaddingTop != -1)
                    return this.pane.Parent.DefaultPaneSettings.PaddingTop;

				// Does the manager have default settings that specify a value?
                if (this.pane.Manager != null && this.pane.Manager.DefaultPaneSettings.PaddingTop != -1)
                    return this.pane.Manager.DefaultPaneSettings.PaddingTop;

				// ParentGroupSettingsResolved may be null, and the indent checks below are skipped
				// in that case.
				GroupSettingsResolved group = this.pane.ParentGroupSettingsResolved;
				bool isFloatingCaption = this.pane.Manager != null && 
										  this.pane.Manager.IsFloatingDockAreaCaption( this.pane );

				// if the caption or tabs are on the top then
				// we've got to indent by 2 to keep the graphics from clipping 
				if ( group != null && false == isFloatingCaption )
				{
					// Example: a docked pane showing its caption with CaptionLocation Top, in a
					// non-sliding style, returns 2 here.
					if ( this.ShowCaption == DefaultableBoolean.True && 
						 this.pane.PaneStyle != ChildPaneStyle.SlidingGroup &&
						 group.CaptionLocation == Location.Top )
						 return 2;
					// The tab-strip indent applies on top only for a tab-group pane whose parent
					// shows at least two visible control panes.
					if ( this.pane.Parent != null &&
						 this.pane.Parent.GetVisibleControlPaneCount() > 1 &&
						 this.pane.PaneStyle == ChildPaneStyle.TabGroup &&
						 group.TabLocation == Location.Top )
						return 2;
				}

				// otherwise, no padding
                return 0;
			}
		}
		#endregion // PaddingTop

        #region PaddingBottom
		/// <summary>
		/// Resolved value of settings property PaddingBottom
		/// </summary>
		/// <seealso cref="DockablePaneBase.Settings"/>
        [Browsable(false)]
		public int PaddingBottom
		{
			// This is the bottom-side version of the padding rules.
			get
			{
				// Do we have a value in the pane's settings object?
                if (this.pane.Settings.PaddingBottom != -1)
                    return this.pane.Settings.PaddingBottom;

				// Does the parent have default settings that specify a value?
                if (this.pane.Parent != null && this.pane.Parent.DefaultPaneSettings.PaddingBottom != -1)
                    return this.pane.Parent.DefaultPaneSettings.PaddingBottom;

				// Does the manager have default settings that specify a value?
                if (this.pane.Manager != null && this.pane.Manager.DefaultPaneSettings.PaddingBottom != -1)
                    return this.pane.Manager.DefaultPaneSettings.PaddingBottom;

				// As on the other sides, a floating dock area caption suppresses the computed
				// indent.
				GroupSettingsResolved group = this.pane.ParentGroupSettingsResolved;
				bool isFloatingCaption = this.pane.Manager != null && 
										  this.pane.Manager.IsFloatingDockAreaCaption( this.pane );

				// if the caption or tabs are on the bottom then
				// we've got to indent by 2 to keep the graphics from clipping 
				if ( group != null && false == isFloatingCaption )
				{
					// The caption indent applies when captions are placed at the bottom.
					if ( this.ShowCaption == DefaultableBoolean.True && 
						 this.pane.PaneStyle != ChildPaneStyle.SlidingGroup &&
						 group.CaptionLocation == Location.Bottom )
						 return 2;
					// The tab indent applies when tabs are at the bottom and the parent has more
					// than one visible control pane.
					if ( this.pane.Parent != null &&
						 this.pane.Parent.GetVisibleControlPaneCount() > 1 &&
						 this.pane.PaneStyle == ChildPaneStyle.TabGroup &&
						 group.TabLocation == Location.Bottom )
						return 2;
				}

				// otherwise, no padding
                return 0;
			}
		}
		#endregion // PaddingBottom

		#region TabWidth
		/// <summary>
		/// Resolved value of settings property TabWidth
		/// </summary>
		/// <seealso cref="DockablePaneBase.Settings"/>
        [Browsable(false)]
		public int TabWidth
		{
			// Here -1 is both the "not set" marker at every level and the final default, so a
			// caller receiving -1 gets no explicit tab width.
			get
			{
				// Do we have a value in the pane's settings object?
                if (this.pane.Settings.TabWidth != -1)
                    return this.pane.Settings.TabWidth;

				// Does the parent have default settings that specify a value?
                if (this.pane.Parent != null && this.pane.Parent.DefaultPaneSettings.TabWidth != -1)
                    return this.pane.Parent.DefaultPaneSettings.TabWidth;

				// Does the manager have default settings that specify a value?
                if (this.pane.Manager != null && this.pane.Manager.DefaultPaneSettings.TabWidth != -1)
                    return this.pane.Manager.DefaultPaneSettings.TabWidth;

				// Return the default value
				//
				return -1;
			}
		}
		#endregion // TabWidth

        #region DoubleClickAction
		/// <summary>
		/// Resolved value of settings property DoubleClickAction
		/// </summary>
		/// <seealso cref="DockablePaneBase.Settings"/>
        [Browsable(false)]
		public PaneDoubleClickAction DoubleClickAction
		{
			// None serves as the unset marker here, so an explicit None on the pane cannot stop a
			// parent or manager value from applying.
			get
			{
				// Do we have a value in the pane's settings object?
                if (this.pane.Settings.DoubleClickAction != PaneDoubleClickAction.None)
                    return this.pane.Settings.DoubleClickAction;

				// Does the parent have default settings that specify a value?
                if (this.pane.Parent != null && this.pane.Parent.DefaultPaneSettings.DoubleClickAction != PaneDoubleClickAction.None)
                    return this.pane.Parent.DefaultPaneSettings.DoubleClickAction;

				// Does the manager have default settings that specify a value?
                if (this.pane.Manager != null && this.pane.Manager.DefaultPaneSettings.DoubleClickAction != PaneDoubleClickAction.None)
                    return this.pane.Manager.DefaultPaneSettings.DoubleClickAction;

				// Return the default value
                if (this.pane is DockableGroupPane)
                {
                    // For a group, the result is ToggleDockedState if any open, pinned child
                    // resolves to it. This mirrors the boolean permissions, with ToggleDockedState
                    // playing the role of True.
                    DockableGroupPane p = this.pane as DockableGroupPane;
                    foreach (DockablePaneBase child in p.Panes)
                    {
                        if (child.IsUnpinned == false && child.Closed == false)
                        {
                            // Only ToggleDockedState is looked for. A child resolving to any other
                            // action does not make the group adopt that action.
                            if (child.SettingsResolved.DoubleClickAction == PaneDoubleClickAction.ToggleDockedState)
                                return PaneDoubleClickAction.ToggleDockedState;
                        }
                    }
                    // A group whose qualifying children never toggle, or that has no qualifying
                    // children, resolves to None.
                    return PaneDoubleClickAction.None;
                }
                else
                    return PaneDoubleClickAction.ToggleDockedState;
			}
		}
		#endregion // DoubleClickAction

        #region HasTabImage
        /// <summary>
        /// True when an image has been set on any of the tab-related appearances of the pane's
        /// settings, the parent's default settings or the manager's default settings. The first
        /// level with an image short-circuits the rest.
        /// </summary>
        internal bool HasTabImage
        {
            get
            {
                // Each settings object is read only when it exists, and null is passed on, which
                // IsTabImageSet treats as "no image".
                PaneSettings settings = this.pane.HasSettings ? this.pane.Settings : null;
                if (IsTabImageSet(settings))
                    return true;

                // The parent's defaults count only when the parent exists and reports
                // HasDefaultPaneSettings.
                PaneSettings parentSettings = this.pane.Parent != null && this.pane.Parent.HasDefaultPaneSettings ? this.pane.Parent.DefaultPaneSettings : null;
                if (IsTabImageSet(parentSettings))
                    return true;

                // The manager-level defaults are checked last, in the same precedence order as the
                // other properties.
                PaneSettings managerSettings = this.pane.Manager != null && this.pane.Manager.HasDefaultPaneSettings ? this.pane.Manager.DefaultPaneSettings : null;
                if (IsTabImageSet(managerSettings))
                    return true;

                // We didn't find the Image property set on any appearance,
                // so we don't have the tab image
                return false;
            }
        }

        /// <summary>
        /// Checks, in order, the active tab, hot-tracking tab, tab and general appearances of one
        /// settings object. Each appearance is examined only when its Has flag is true, and a null
        /// settings object yields false.
        /// </summary>
        private static bool IsTabImageSet(PaneSettings settings)
        {
            if (null == settings)
                return false;

            // HasPropertyBeenSet is used, so an image only counts when it was explicitly assigned
            // on that appearance.
            if (settings.HasActiveTabAppearance && settings.ActiveTabAppearance.HasPropertyBeenSet(AppearancePropFlags.Image))
                return true;

            if (settings.HasHotTrackingTabAppearance && settings.HotTrackingTabAppearance.HasPropertyBeenSet(AppearancePropFlags.Image))
                return true;

            if (settings.HasTabAppearance && settings.TabAppearance.HasPropertyBeenSet(AppearancePropFlags.Image))
                return true;

            // The general Appearance also counts, because the tab appearance resolution merges it
            // after the tab-specific layers.
            if (settings.HasAppearance && settings.Appearance.HasPropertyBeenSet(AppearancePropFlags.Image))
                return true;

            return false;
        }
        #endregion // HasTabImage

		#region MSColors

		/// <summary>
		/// The manager's color table is used when available. Without a manager, the Office2003
		/// color table is used, so callers always get a table.
		/// </summary>
		internal Infragistics.Win.MicrosoftColorTable MSColors
		{
			get
			{
				return null != this.pane && null != this.pane.Manager 
					? this.pane.Manager.MSColors : Infragistics.Win.Office2003ColorTable.Colors;
			}
		}

		#endregion // MSColors

		#region MSColorsCaption

		/// <summary>
		/// This is the caption color table, with the same Office2003 fallback as MSColors when
		/// there is no manager.
		/// </summary>
		internal Infragistics.Win.MicrosoftColorTable MSColorsCaption
		{
			get
			{
				return null != this.pane && null != this.pane.Manager 
					? this.pane.Manager.MSColorsCaption : Infragistics.Win.Office2003ColorTable.Colors;
			}
		}

		#endregion // MSColorsCaption

		#region ThemesActive

		/// <summary>
		/// Delegates to the manager's ThemesActive; the VS2005 and VS2008 default colors below
		/// branch on it.
		/// </summary>
		internal bool ThemesActive
		{
			get 
			{ 
				return this.pane.Manager.ThemesActive; 
			}
		}

		#endregion // ThemesActive

		#region BackGradientStyleForVisualStudio2005

		/// <summary>
		/// Chooses the gradient direction for VisualStudio2005-style tab backgrounds. Unpinned tabs
		/// follow the sliding group orientation. Pinned tabs run across the tab strip: Top or
		/// Bottom tabs give Vertical, and Left or Right tabs give Horizontal.
		/// </summary>
		internal GradientStyle BackGradientStyleForVisualStudio2005
		{
			get
			{
				// Without a pane or parent group settings, Default is returned and the gradient is
				// left to whatever else resolves it.
				if ( null == this.pane )
					return GradientStyle.Default;

				GroupSettingsResolved settings = this.pane.ParentGroupSettingsResolved;

				if ( null == settings )
					return GradientStyle.Default;

				// Default remains the result when the orientation or tab location matches none of
				// the cases below.
				GradientStyle style = GradientStyle.Default;

				// Unpinned panes appear as sliding tabs, so their orientation setting decides
				// instead of the tab location.
				if ( this.pane.IsUnpinned ) 
				{
					switch ( settings.SlidingGroupOrientation )
					{
						case Infragistics.Win.UltraWinDock.DefaultableOrientation.Horizontal:
							style = GradientStyle.Horizontal;
							break;
						case Infragistics.Win.UltraWinDock.DefaultableOrientation.Vertical:
							style = GradientStyle.Vertical;
							break;
					}
				}
				else
				{
					// Example: tabs along the Bottom give a Vertical gradient, and tabs on the
					// Left give a Horizontal one.
					switch ( settings.TabLocation )
					{
						case Location.Top:
						case Location.Bottom:
							style = GradientStyle.Vertical;
							break;
						case Location.Left:
						case Location.Right:
							style = GradientStyle.Horizontal;
							break;
					}
				}

				return style;
			}
		}

		#endregion // BackGradientStyleForVisualStudio2005

		#region GrabHandleStyle

        /// <summary>
        /// The resolved grab handle style is fetched from a per-pane property cache when one is
        /// present. Otherwise it is computed from the settings chain and handed to StyleUtils
        /// together with a default based on the caption style.
        /// </summary>
        [Browsable( false )]
        public CaptionGrabHandleStyle GrabHandleStyle
        {
			get
			{
				object val;

				// The computation below runs only when GetCachedPropertyVal reports no cached
				// value.
				if ( ! StyleUtils.GetCachedPropertyVal( this.pane, StyleUtils.PaneCachedProperty.GrabHandleStyle, out val ) )
				{
					UltraDockManager manager = this.pane.Manager;
					
					// The pane-level setting is taken first. Default here means "look further up".
					CaptionGrabHandleStyle backupVal = this.pane.Settings.GrabHandleStyle ;

					// Parent defaults are preferred over manager defaults. If both are Default,
					// the backup value stays Default.
					if ( CaptionGrabHandleStyle.Default == backupVal )
					{
						if ( null != this.pane.Parent 
							&& CaptionGrabHandleStyle.Default != this.pane.Parent.DefaultPaneSettings.GrabHandleStyle )
							backupVal = this.pane.Parent.DefaultPaneSettings.GrabHandleStyle;
						else if ( null != this.pane.Manager 
							&&  CaptionGrabHandleStyle.Default != this.pane.Manager.DefaultPaneSettings.GrabHandleStyle  )
							backupVal = this.pane.Manager.DefaultPaneSettings.GrabHandleStyle;
						else
							backupVal = CaptionGrabHandleStyle.Default;
					}

					CaptionGrabHandleStyle defaultVal;
					// Only the Office2003 caption style defaults to the Office2003 grab handle.
					// Every other caption style, and a missing manager, defaults to None.
					if ( null != manager && manager.CaptionStyleResolved == CaptionStyle.Office2003 )
                        defaultVal = CaptionGrabHandleStyle.Office2003;
					else
						defaultVal = CaptionGrabHandleStyle.None;

					// CachePropertyValue receives the pane, its cache slot, the style property,
					// the settings value, the value that counts as unset, and the fallback. Its
					// result is the value returned.
					val = StyleUtils.CachePropertyValue( this.pane, 
						StyleUtils.PaneCachedProperty.GrabHandleStyle, StyleUtils.CustomProperty.CaptionGrabHandleStyle, 
						backupVal, CaptionGrabHandleStyle.Default, defaultVal );
				}

				// The stored value is an object, so it is cast back to the enum.
				return (CaptionGrabHandleStyle)val;
			}
        }

		#endregion // GrabHandleStyle

        #region ResolveRemainingDefaults
        /// <summary>
        /// Supplies the last built-in defaults for any property still requested, then stops further
        /// lookups for properties that pane settings do not specify. The appearance resolvers call
        /// it at the end.
        /// </summary>
        private void ResolveRemainingDefaults(ref AppearanceData appearance, ref AppearancePropFlags requestedProps)
        {
            if (!appearance.HasPropertyBeenSet(AppearancePropFlags.TextTrimming) &&
                (requestedProps & AppearancePropFlags.TextTrimming) != 0)
            {
                // Word trimming is the default text trimming. The flag is cleared so later lookups
                // leave it alone.
                appearance.TextTrimming = TextTrimming.Word;
                requestedProps &= ~AppearancePropFlags.TextTrimming;
            }

            // we always force back and fore color
            if (!appearance.HasPropertyBeenSet(AppearancePropFlags.BackColor) &&
                ((requestedProps & AppearancePropFlags.BackColor) == AppearancePropFlags.BackColor))
            {
                // BackColor is filled before BorderColor and BorderColor3DBase, because both of
                // those are derived from it below.
                appearance.BackColor = SystemColors.Control;
                requestedProps &= ~AppearancePropFlags.BackColor;
            }

            if (!appearance.HasPropertyBeenSet(AppearancePropFlags.ForeColor) &&
                ((requestedProps & AppearancePropFlags.ForeColor) == AppearancePropFlags.ForeColor))
            {
                appearance.ForeColor = SystemColors.ControlText;
                requestedProps &= ~AppearancePropFlags.ForeColor;
            }
            // We'll base our border colors on the backcolor if the back is set.
            if (!appearance.HasPropertyBeenSet(AppearancePropFlags.BorderColor) &&
                ((requestedProps & AppearancePropFlags.BorderColor) == AppearancePropFlags.BorderColor))
            {
                // The border is a darker shade of the resolved back color. Example: with nothing
                // set, the back color becomes SystemColors.Control, and the border is
                // DrawUtility.Dark of that color.
                appearance.BorderColor = DrawUtility.Dark(appearance.BackColor);
                requestedProps &= ~AppearancePropFlags.BorderColor;
            }

            if (!appearance.HasPropertyBeenSet(AppearancePropFlags.BorderColor3DBase) &&
                ((requestedProps & AppearancePropFlags.BorderColor3DBase) == AppearancePropFlags.BorderColor3DBase))
            {
                // The 3D border base equals the back color, so bevels are shaded relative to the
                // background.
                appearance.BorderColor3DBase = appearance.BackColor;
                requestedProps &= ~AppearancePropFlags.BorderColor3DBase;
            }

            // Shut all the other bits off.  The settings shouldn't specify them,
            // so by shutting them off we won't go through the hierarchy unnecessarily.
            requestedProps &= ~(AppearancePropFlags.BackGradientAlignment | AppearancePropFlags.BackHatchStyle |
                AppearancePropFlags.FontData | AppearancePropFlags.ImageBackground
                    | AppearancePropFlags.ImageBackgroundOrientation | AppearancePropFlags.ImageBackgroundStyle);
        }
        #endregion //ResolveRemainingDefaults								

		#region ResolvePaneAppearance

		/// <summary>
		/// Entry point that reads the pane's current active state. It leaves the appearance
		/// untouched when the pane is null or disposed.
		/// </summary>
		internal void ResolvePaneAppearance( ref AppearanceData appearance,
											 ref AppearancePropFlags requestedProps  )
		{
			if ( null == this.pane || this.pane.Disposed )
				return;

            // Activity is taken from the pane, so the overload below can also be driven with an
            // explicit state.
            bool isActive   = this.pane.IsActive;

			this.ResolvePaneAppearance(ref appearance, ref requestedProps, isActive);
		}

		/// <summary>
		/// Builds the pane's content-area appearance in three layers: the active pane appearance
		/// (only while active), the pane appearance, and the general appearance. For each layer the
		/// style role is consulted before or after the settings, as the resolution order says, and
		/// style-specific defaults follow.
		/// </summary>
		internal void ResolvePaneAppearance(ref AppearanceData appearance,
											ref AppearancePropFlags requestedProps,
                                            bool isActive)
		{
			// Missing settings levels become null, so the merges below simply skip them.
			UltraDockManager manager    = this.pane.Manager;
            PaneSettings settings = this.pane.HasSettings ? this.pane.Settings: null;
			PaneSettings parentSettings = null != this.pane.Parent && this.pane.Parent.HasDefaultPaneSettings ? this.pane.Parent.DefaultPaneSettings : null;
            PaneSettings managerSettings = null != manager && manager.HasDefaultPaneSettings ?  manager.DefaultPaneSettings : null;

			// cache the style as we use it a few times
			//
			WindowStyle			windowStyle	 = manager != null ? manager.WindowStyleResolved : WindowStyle.Default;
			// The window style is cached in booleans because several default blocks below test it.
			bool				isOffice2003 = windowStyle == WindowStyle.Office2003;
			bool				isVSNet		 = windowStyle == WindowStyle.VisualStudio2005;
            bool isOffice2007 = windowStyle == WindowStyle.Office2007;

            // Call the ResolveAppearance methods on the UIRole object before or after
            // the control settings, as specified by the resolution order.
            //
            Infragistics.Win.AppStyling.ResolutionOrderInfo order = Infragistics.Win.AppStyling.ComponentRole.GetResolutionOrderInfo( null != manager ? manager.ComponentRole : null );
            // The content-area role styles the pane-specific layers, and the pane's general role
            // styles the final Appearance layer.
            Infragistics.Win.AppStyling.UIRole topUiRole = this.pane.UIRoleContentArea;
            Infragistics.Win.AppStyling.UIRole bottomUiRole = this.pane.UIRole;

			// Resolve ActivePaneAppearance if active
			//
			if ( isActive )
			{
                // UseStyleBefore lets the application style take precedence over the control
                // settings for this layer. UseStyleAfter lets the settings win, and the style then
                // fills only what the settings left.
                if ( order.UseStyleBefore )
                    topUiRole.ResolveAppearance( ref appearance, ref requestedProps, RoleState.Active );

                // resolve against settings
				//
                if (order.UseControlInfo)
                {
                    // The pane, parent and manager levels are merged in that order, so the pane's
                    // own ActivePaneAppearance is offered first.
                    if (null != settings && settings.HasActivePaneAppearance)
                        settings.ActivePaneAppearance.MergeData(ref appearance, ref requestedProps);

                    // resolve against default parent settings
                    //
                    if (null != parentSettings && parentSettings.HasActivePaneAppearance)
                        parentSettings.ActivePaneAppearance.MergeData(ref appearance, ref requestedProps);

                    // resolve against default  settings
                    //
                    if (null != managerSettings && managerSettings.HasActivePaneAppearance)
                        managerSettings.ActivePaneAppearance.MergeData(ref appearance, ref requestedProps);
                }

                if ( order.UseStyleAfter )
                    topUiRole.ResolveAppearance( ref appearance, ref requestedProps, RoleState.Active );
			}

            // The normal (non-active) content-area layer runs for every pane, so active panes fall
            // back to it for anything the active layer did not supply.
            if ( order.UseStyleBefore )
                topUiRole.ResolveAppearance( ref appearance, ref requestedProps, RoleState.Normal );

			// resolve against settings
			//
            if (order.UseControlInfo)
            {
                // PaneAppearance is merged from the pane, then the parent defaults, then the
                // manager defaults.
                if (null != settings && settings.HasPaneAppearance)
                    settings.PaneAppearance.MergeData(ref appearance, ref requestedProps);

                // resolve against default parent settings
                //
                if (null != parentSettings && parentSettings.HasPaneAppearance)
                    parentSettings.PaneAppearance.MergeData(ref appearance, ref requestedProps);

                // resolve against default  settings
                //
                if (null != managerSettings && managerSettings.HasPaneAppearance)
                    managerSettings.PaneAppearance.MergeData(ref appearance, ref requestedProps);
            }

            if ( order.UseStyleAfter )
                topUiRole.ResolveAppearance( ref appearance, ref requestedProps, RoleState.Normal );

            // The last layer is the general Appearance shared with captions and tabs, styled by
            // the pane's base role.
            if ( order.UseStyleBefore )
                bottomUiRole.ResolveAppearance( ref appearance, ref requestedProps, RoleState.Normal );

			// resolve against settings
			//
			if ( order.UseControlInfo )
			{
				if ( null != settings && settings.HasAppearance )
					settings.Appearance.MergeData( ref appearance, ref requestedProps );

				// resolve against default parent settings
				//
				if ( null != parentSettings && parentSettings.HasAppearance )
					parentSettings.Appearance.MergeData( ref appearance, ref requestedProps );

				// resolve against default  settings
				//
				if ( null != managerSettings && managerSettings.HasAppearance )
					managerSettings.Appearance.MergeData( ref appearance, ref requestedProps );
			}

            if ( order.UseStyleAfter )
                bottomUiRole.ResolveAppearance( ref appearance, ref requestedProps, RoleState.Normal );
	
			// if there's no backcolor then we need to set it to the system colors
			//
			if ( isOffice2003 || isVSNet )
			{
				// For the Office2003 and VisualStudio2005 window styles, an unfilled background
				// becomes a vertical gradient from ControlLightLight to Control.
				if ( !appearance.HasPropertyBeenSet( AppearancePropFlags.BackColor ) &&
					( ( requestedProps & AppearancePropFlags.BackColor ) == AppearancePropFlags.BackColor ) )
				{
					appearance.BackColor = SystemColors.ControlLightLight;
	                requestedProps &= ~AppearancePropFlags.BackColor;
				}
                
				if ( !appearance.HasPropertyBeenSet( AppearancePropFlags.BackColor2 ) &&
					( ( requestedProps & AppearancePropFlags.BackColor2 ) == AppearancePropFlags.BackColor2 ) )
				{
					appearance.BackColor2 = SystemColors.Control;
	                requestedProps &= ~AppearancePropFlags.BackColor2;
				}

				if ( !appearance.HasPropertyBeenSet( AppearancePropFlags.BackGradientStyle ) &&
					( ( requestedProps & AppearancePropFlags.BackGradientStyle ) == AppearancePropFlags.BackGradientStyle ) )
				{
					appearance.BackGradientStyle = Infragistics.Win.GradientStyle.Vertical;
	                requestedProps &= ~AppearancePropFlags.BackGradientStyle;
				}

				// Only the VisualStudio2005 style also defaults the border color, to ControlDark.
				// Office2003 leaves it for ResolveRemainingDefaults.
				if ( isVSNet && !appearance.HasPropertyBeenSet( AppearancePropFlags.BorderColor )
					&& ( 0 != ( requestedProps & AppearancePropFlags.BorderColor ) ) )
				{
					appearance.BorderColor = SystemColors.ControlDark;
	                requestedProps &= ~AppearancePropFlags.BorderColor;
				}
			}
			else if ( isOffice2007 )
			{
				// The Office2007 style uses the selected-tab gradient colors from the Office2007
				// color table as the pane background, also with a vertical gradient.
				if ( !appearance.HasPropertyBeenSet( AppearancePropFlags.BackColor ) &&
					( ( requestedProps & AppearancePropFlags.BackColor ) == AppearancePropFlags.BackColor ) )
				{
					appearance.BackColor = Office2007ColorTable.Colors.TabSelectedGradientLight;
	                requestedProps &= ~AppearancePropFlags.BackColor;
				}
                
				if ( !appearance.HasPropertyBeenSet( AppearancePropFlags.BackColor2 ) &&
					( ( requestedProps & AppearancePropFlags.BackColor2 ) == AppearancePropFlags.BackColor2 ) )
				{
					appearance.BackColor2 = Office2007ColorTable.Colors.TabSelectedGradientDark;
	                requestedProps &= ~AppearancePropFlags.BackColor2;
				}

				if ( !appearance.HasPropertyBeenSet( AppearancePropFlags.BackGradientStyle ) &&
					( ( requestedProps & AppearancePropFlags.BackGradientStyle ) == AppearancePropFlags.BackGradientStyle ) )
				{
					appearance.BackGradientStyle = Infragistics.Win.GradientStyle.Vertical;
	                requestedProps &= ~AppearancePropFlags.BackGradientStyle;
				}
			}

			// Anything still requested gets the generic defaults.
			this.ResolveRemainingDefaults( ref appearance, ref requestedProps );
		}
		#endregion // ResolvePaneAppearance

		#region ResolveCaptionAppearance

		/// <summary>
		/// Entry point that reads the pane's active and caption hot-tracking state, and does
		/// nothing for a null or disposed pane.
		/// </summary>
		internal void ResolveCaptionAppearance ( ref AppearanceData appearance, 
												 ref AppearancePropFlags requestedProps )
		{
			if ( null == this.pane || this.pane.Disposed )
				return;

			bool isActive		= this.pane.IsActive;
			// Hot tracking is checked for the caption area specifically, so hovering over a tab
			// does not highlight the caption.
			bool isHot			= this.pane.IsHotTracking( HotTrackPaneArea.Caption );

			this.ResolveCaptionAppearance( ref appearance, ref requestedProps, isActive, isHot );
		}

		/// <summary>
		/// Resolves the caption appearance. Hot-tracking and active layers come first, each
		/// followed by style-specific defaults, then the normal caption layer and the general
		/// appearance. Finally, inactive defaults, alignment, alpha and font defaults are applied
		/// per caption style.
		/// </summary>
		internal void ResolveCaptionAppearance ( ref AppearanceData appearance, 
												 ref AppearancePropFlags requestedProps,
                                                 bool isActive, bool isHot )
		{
            PaneSettings settings = this.pane.HasSettings ? this.pane.Settings : null;
			PaneSettings parentSettings = null != this.pane.Parent && this.pane.Parent.HasDefaultPaneSettings ? this.pane.Parent.DefaultPaneSettings : null;
			UltraDockManager manager    = this.pane.Manager;
			PaneSettings managerSettings = null != manager && this.pane.Manager.HasDefaultPaneSettings ? this.pane.Manager.DefaultPaneSettings : null;

			// Without a manager, the Windows caption style is assumed. The style flags below are
			// all false in that case.
			CaptionStyle captionStyle   = null != manager ? manager.CaptionStyleResolved : Infragistics.Win.UltraWinDock.CaptionStyle.Windows;
			DockAreaPane dockAreaPane   = this.pane.DockAreaPane;
			// A pane not yet in a dock area is treated as floating.
			DockedLocation location     = null != dockAreaPane ? dockAreaPane.DockedLocation : DockedLocation.Floating;
			DockedState state			= location == DockedLocation.Floating ? DockedState.Floating : DockedState.Docked;
			// True only for a floating pane whose caption the manager reports as the floating dock
			// area's caption. Many of the defaults below switch to system caption colors for it.
			bool isActiveFloatingCaption = null != manager && 
				state == DockedState.Floating &&
				manager.IsFloatingDockAreaCaption( this.pane ); 

			// cache the styles as we use them a few times
			//
			bool isVc6					= null != manager && manager.IsVCStyleCaption;
			// Each caption-style flag requires a manager, so none of them is true for an unmanaged
			// pane.
			bool isOffice2003			= null != manager && manager.CaptionStyleResolved == CaptionStyle.Office2003;
			bool isVSNet				= null != manager && manager.CaptionStyleResolved == Infragistics.Win.UltraWinDock.CaptionStyle.VisualStudio2005;
            bool isOffice2007 = null != manager && manager.CaptionStyleResolved == Infragistics.Win.UltraWinDock.CaptionStyle.Office2007;
			bool isVS2008 = null != manager && manager.CaptionStyleResolved == Infragistics.Win.UltraWinDock.CaptionStyle.VisualStudio2008;

			// Turning hot tracking off on the manager suppresses the hot layer even when the
			// caller passes isHot = true.
			if ( null != this.pane.Manager && false == this.pane.Manager.HotTracking )
				isHot = false;

            // The caption role styles the caption-specific layers. The pane's base role styles the
            // general Appearance layer.
            Infragistics.Win.AppStyling.UIRole uiRole = this.pane.UIRoleCaption;
            Infragistics.Win.AppStyling.ResolutionOrderInfo order = Infragistics.Win.AppStyling.ComponentRole.GetResolutionOrderInfo( null != manager ? manager.ComponentRole : null );
            Infragistics.Win.AppStyling.UIRole bottomUiRole = this.pane.UIRole;

			// Resolve HotTrackingCaptionAppearance if hot
			//
			if ( isHot )
			{
                // Hot-tracking appearances are merged before active ones, so a hot caption's
                // settings win over its active settings for the same property.
                if ( order.UseStyleBefore )
                    uiRole.ResolveAppearance( ref appearance, ref requestedProps, RoleState.HotTracking );

				// resolve against settings
                //
                if ( order.UseControlInfo )
                {
                    if (null != settings && settings.HasHotTrackingCaptionAppearance)
                        settings.HotTrackingCaptionAppearance.MergeData(ref appearance, ref requestedProps);

                    // resolve against default parent settings
                    //
                    if (null != parentSettings && parentSettings.HasHotTrackingCaptionAppearance)
                        parentSettings.HotTrackingCaptionAppearance.MergeData(ref appearance, ref requestedProps);

                    // resolve against default  settings
                    //
                    if (null != managerSettings && managerSettings.HasHotTrackingCaptionAppearance)
                        managerSettings.HotTrackingCaptionAppearance.MergeData(ref appearance, ref requestedProps);
                }

                if ( order.UseStyleAfter )
                    uiRole.ResolveAppearance( ref appearance, ref requestedProps, RoleState.HotTracking );
			}

			// Resolve ActiveCaptionAppearance if active
			//
			if ( isActive )
			{
                // The active caption layer: the style role and the ActiveCaptionAppearance
                // settings at all three levels.
                if ( order.UseStyleBefore )
                    uiRole.ResolveAppearance( ref appearance, ref requestedProps, RoleState.Active );

				// resolve against settings
                //
                if ( order.UseControlInfo )
                {
                    if (null != settings && settings.HasActiveCaptionAppearance)
                        settings.ActiveCaptionAppearance.MergeData(ref appearance, ref requestedProps);

                    // resolve against default parent settings
                    //
                    if (null != parentSettings && parentSettings.HasActiveCaptionAppearance)
                        parentSettings.ActiveCaptionAppearance.MergeData(ref appearance, ref requestedProps);

                    // resolve against default  settings
                    //
                    if (null != managerSettings && managerSettings.HasActiveCaptionAppearance)
                        managerSettings.ActiveCaptionAppearance.MergeData(ref appearance, ref requestedProps);
                }

                if ( order.UseStyleAfter )
                    uiRole.ResolveAppearance( ref appearance, ref requestedProps, RoleState.Active );

				// For the VisualStudio2005 caption style, an active caption with no colors set
				// gets the active gradient colors from the VisualStudio2005 table when themes are
				// on, and the dark variant as a solid color when they are off.
				if ( isVSNet )
				{
					if ( !appearance.HasPropertyBeenSet( AppearancePropFlags.BackColor ) &&
						( ( requestedProps & AppearancePropFlags.BackColor ) == AppearancePropFlags.BackColor ) )
					{
						if ( ThemesActive )
						{
							appearance.BackColor = VisualStudio2005ColorTable.Colors.DockManagerCaptionActiveGradientLight;
						}
						else
						{
							appearance.BackColor = VisualStudio2005ColorTable.Colors.DockManagerCaptionActiveGradientDark;
						}
					
						requestedProps &= ~AppearancePropFlags.BackColor;
					}

					if ( !appearance.HasPropertyBeenSet( AppearancePropFlags.BackColor2 ) &&
						( ( requestedProps & AppearancePropFlags.BackColor2 ) == AppearancePropFlags.BackColor2 ) )
					{
						// Without themes, BackColor2 comes from the system active caption gradient
						// color. If that color is empty, BackColor2 remains requested for the
						// later steps.
						if ( ! ThemesActive )
						{
							Color activeCaptionGradient = Infragistics.Win.NativeWindowMethods.ActiveCaptionGradient;
							if ( ! activeCaptionGradient.IsEmpty )
							{
								appearance.BackColor2 = activeCaptionGradient;
								requestedProps &= ~AppearancePropFlags.BackColor2;
							}
						}
						else
						{
							appearance.BackColor2 = VisualStudio2005ColorTable.Colors.DockManagerCaptionActiveGradientDark;
							requestedProps &= ~AppearancePropFlags.BackColor2;
						}
					}

					// Example: an active docked VisualStudio2005 caption with themes off gets
					// GradientStyle.None, so only BackColor is painted.
					if ( !appearance.HasPropertyBeenSet( AppearancePropFlags.BackGradientStyle ) &&
						( ( requestedProps & AppearancePropFlags.BackGradientStyle ) == AppearancePropFlags.BackGradientStyle ) )
					{
						if ( ThemesActive )
						{
							appearance.BackGradientStyle = GradientStyle.Vertical;
						}
						else if ( isActiveFloatingCaption )
						{
							appearance.BackGradientStyle = GradientStyle.Horizontal;
						}
						else
						{
							appearance.BackGradientStyle = GradientStyle.None;
						}
					
						requestedProps &= ~AppearancePropFlags.BackGradientStyle;
					}
				}

                // The VisualStudio2008 caption style follows the same three rules, using the
                // VisualStudio2008 color table.
                if ( isVS2008 )
                {
                    if (!appearance.HasPropertyBeenSet(AppearancePropFlags.BackColor) &&
                        ((requestedProps & AppearancePropFlags.BackColor) == AppearancePropFlags.BackColor))
                    {
                        if (ThemesActive)
                        {
                            appearance.BackColor = VisualStudio2008ColorTable.Colors.DockManagerCaptionActiveGradientLight;
                        }
                        else
                        {
                            appearance.BackColor = VisualStudio2008ColorTable.Colors.DockManagerCaptionActiveGradientDark;
                        }

                        requestedProps &= ~AppearancePropFlags.BackColor;
                    }

                    if (!appearance.HasPropertyBeenSet(AppearancePropFlags.BackColor2) &&
                        ((requestedProps & AppearancePropFlags.BackColor2) == AppearancePropFlags.BackColor2))
                    {
                        if (!ThemesActive)
                        {
                            Color color = NativeWindowMethods.ActiveCaptionGradient;

                            if (!color.IsEmpty)
                            {
                                appearance.BackColor2 = color;
                                requestedProps &= ~AppearancePropFlags.BackColor2;
                            }
                        }
                        else
                        {
                            appearance.BackColor2 = VisualStudio2008ColorTable.Colors.DockManagerCaptionActiveGradientDark;
                            requestedProps &= ~AppearancePropFlags.BackColor2;
                        }
                    }

                    if (!appearance.HasPropertyBeenSet(AppearancePropFlags.BackGradientStyle) &&
                        ((requestedProps & AppearancePropFlags.BackGradientStyle) == AppearancePropFlags.BackGradientStyle))
                    {
                        if (ThemesActive)
                        {
                            appearance.BackGradientStyle = GradientStyle.Vertical;
                        }
                        else if (isActiveFloatingCaption)
                        {
                            appearance.BackGradientStyle = GradientStyle.Horizontal;
                        }
                        else
                        {
                            appearance.BackGradientStyle = GradientStyle.None;
                        }

                        requestedProps &= ~AppearancePropFlags.BackGradientStyle;
                    }
                }

                // The Office2007 active caption gets its gradient from the caption-location
                // helper, with the dark active color as the first color and the light one as the
                // second.
                if (isOffice2007)
                {
                    AdjustAppearancePropertiesForCaptionLocation(location,
                        Office2007ColorTable.Colors.DockManagerCaptionActiveGradientDark,
                        Office2007ColorTable.Colors.DockManagerCaptionActiveGradientLight,
                        ref appearance, ref requestedProps);
                }

				// if there's no backcolor then we need to set it to the system colors
				//
				if ( !appearance.HasPropertyBeenSet( AppearancePropFlags.BackColor ) &&
					( ( requestedProps & AppearancePropFlags.BackColor ) == AppearancePropFlags.BackColor ) &&
					!isOffice2003 && !isVSNet && !isVS2008 )
				{
					// The generic active back color applies to the remaining caption styles. A VC6
					// caption that is not a floating caption uses Control, and all others use
					// ActiveCaption.
					if ( isVc6 && !isActiveFloatingCaption )
						appearance.BackColor = SystemColors.Control;
					else
						appearance.BackColor = SystemColors.ActiveCaption;

					requestedProps &= ~AppearancePropFlags.BackColor;
				}

				// if there's no forecolor then we need to set it to the system colors
				//
				if ( !appearance.HasPropertyBeenSet( AppearancePropFlags.ForeColor ) &&
					( requestedProps & AppearancePropFlags.ForeColor ) == AppearancePropFlags.ForeColor )
				{
					// Active fore colors per style. The Office styles use WindowText. The
					// VisualStudio styles use their table's active text color when docked and
					// ActiveCaptionText when floating.
					if (isOffice2003 || isOffice2007)
					{
						appearance.ForeColor = SystemColors.WindowText;
					}
                    else if (isVSNet)
                    {
                        if (state == DockedState.Docked)
                        {
                            appearance.ForeColor = VisualStudio2005ColorTable.Colors.DockManagerCaptionTextActive;
                        }
                        else
                        {
                            appearance.ForeColor = SystemColors.ActiveCaptionText;
                        }
                    }
                    else if (isVS2008)
                    {
                        if (state == DockedState.Docked)
                        {
                            appearance.ForeColor = VisualStudio2008ColorTable.Colors.DockManagerCaptionTextActive;
                        }
                        else
                        {
                            appearance.ForeColor = SystemColors.ActiveCaptionText;
                        }
                    }
					else if (isVc6 && !isActiveFloatingCaption)
					{
						appearance.ForeColor = SystemColors.ControlText;
					}
					else
					{
						appearance.ForeColor = SystemColors.ActiveCaptionText;
					}

					requestedProps &= ~AppearancePropFlags.ForeColor;
				}

				// border color
				if ( !appearance.HasPropertyBeenSet( AppearancePropFlags.BorderColor ) &&
					( ( requestedProps & AppearancePropFlags.BorderColor ) == AppearancePropFlags.BorderColor ) )
				{
					// The border is transparent for the Office2003 and VisualStudio styles. The
					// CaptionStyle.VSNet branch is a separate enum value from VisualStudio2005 and
					// uses ActiveCaption.
					if (isOffice2003 || isVSNet || isVS2008)
					{
						appearance.BorderColor = Color.Transparent;
					}
					else if (isVc6 && !isActiveFloatingCaption)
					{
						appearance.BorderColor = SystemColors.ControlText;
					}
					else if (captionStyle == CaptionStyle.VSNet)
					{
						appearance.BorderColor = SystemColors.ActiveCaption;
					}
					else
					{
						appearance.BorderColor = SystemColors.ActiveBorder;
					}

	                requestedProps &= ~AppearancePropFlags.BorderColor;
				}

				// The 3D border base follows the same VC6 split: Control for a non-floating VC6
				// caption, and ActiveBorder otherwise.
				if ( !appearance.HasPropertyBeenSet( AppearancePropFlags.BorderColor3DBase ) &&
					( ( requestedProps & AppearancePropFlags.BorderColor3DBase ) == AppearancePropFlags.BorderColor3DBase ) )
				{
					if (isVc6 && !isActiveFloatingCaption)
					{
						appearance.BorderColor3DBase = SystemColors.Control;
					}
					else
					{
						appearance.BorderColor3DBase = SystemColors.ActiveBorder;
					}

					requestedProps &= ~AppearancePropFlags.BorderColor3DBase;
				}

				// A floating active caption takes the system active caption gradient color as
				// BackColor2, except under Office2003. The gradient style is Vertical for vertical
				// captions and for Office2003, and Horizontal otherwise.
				if ( isActiveFloatingCaption && 
					!appearance.HasPropertyBeenSet( AppearancePropFlags.BackColor2 ) &&
					( ( requestedProps & AppearancePropFlags.BackColor2 ) == AppearancePropFlags.BackColor2 ) )
				{
					Color captionGradientColor = NativeWindowMethods.ActiveCaptionGradient;

					if ( ! captionGradientColor.IsEmpty )
					{
						// Office2003 keeps its own BackColor2, which is filled later from the
						// caption color table, but it still gets the gradient style set here.
						if ( ! isOffice2003 )
						{
							appearance.BackColor2 = captionGradientColor;
							requestedProps &= ~AppearancePropFlags.BackColor2;
						}

						// Also set the gradient style to the vertical gradient if we're
						// oriented vertically.
						//
						if ( !appearance.HasPropertyBeenSet( AppearancePropFlags.BackGradientStyle ) &&
							( ( requestedProps & AppearancePropFlags.BackGradientStyle ) == AppearancePropFlags.BackGradientStyle ) )
						{
							if ( pane.HasVerticalCaption || isOffice2003 )
							{
								appearance.BackGradientStyle = GradientStyle.Vertical;
							}
							else
							{
								appearance.BackGradientStyle = GradientStyle.Horizontal;
							}

							requestedProps &= ~AppearancePropFlags.BackGradientStyle;
						}
					}
				}
			}

            // The normal caption layer applies to both active and inactive captions and fills only
            // what the state layers left.
            if ( order.UseStyleBefore )
                uiRole.ResolveAppearance( ref appearance, ref requestedProps, RoleState.Normal );

			// resolve against caption appearance
			//
			if ( order.UseControlInfo )
			{
				if ( null != settings && settings.HasCaptionAppearance )
					settings.CaptionAppearance.MergeData( ref appearance, ref requestedProps );

				// resolve against default parent settings
				//
				if ( null != parentSettings && parentSettings.HasCaptionAppearance )
					parentSettings.CaptionAppearance.MergeData( ref appearance, ref requestedProps );

				// resolve against default  settings
				//
				if ( null != managerSettings && managerSettings.HasCaptionAppearance )
					managerSettings.CaptionAppearance.MergeData( ref appearance, ref requestedProps );
			}

            if ( order.UseStyleAfter )
                uiRole.ResolveAppearance( ref appearance, ref requestedProps, RoleState.Normal );

            // The general Appearance comes last among the merges, styled by the pane's base role.
            if ( order.UseStyleBefore )
                bottomUiRole.ResolveAppearance( ref appearance, ref requestedProps, RoleState.Normal );

			// resolve against appearance
			//
			if ( order.UseControlInfo )
			{
				if ( null != settings && settings.HasAppearance )
					settings.Appearance.MergeData( ref appearance, ref requestedProps );

				// resolve against default parent settings
				//
				if ( null != parentSettings && parentSettings.HasAppearance )
					parentSettings.Appearance.MergeData( ref appearance, ref requestedProps );

				// resolve against default  settings
				//
				if ( null != managerSettings && managerSettings.HasAppearance )
					managerSettings.Appearance.MergeData( ref appearance, ref requestedProps );
			}

            if ( order.UseStyleAfter )
                bottomUiRole.ResolveAppearance( ref appearance, ref requestedProps, RoleState.Normal );
				
			// if there's no backcolor then we need to set it to the system colors
			//
			if ( !appearance.HasPropertyBeenSet( AppearancePropFlags.BackColor ) &&
				( ( requestedProps & AppearancePropFlags.BackColor ) == AppearancePropFlags.BackColor ) &&
				!isOffice2003 && !isVSNet && !isOffice2007 && !isVS2008 )
			{
				// Inactive back color defaults for the generic styles. A floating caption uses
				// ActiveCaption under VC6 and InactiveCaption otherwise. The Windows style uses
				// InactiveCaption, and other styles use Control.
				if ( isActiveFloatingCaption )
				{
					if ( isVc6 )
						appearance.BackColor = SystemColors.ActiveCaption;
					else
						appearance.BackColor = SystemColors.InactiveCaption;
				}
				else if ( captionStyle == Infragistics.Win.UltraWinDock.CaptionStyle.Windows )
				{
					// not floating windows - use InactiveCaption because that's what windows uses
					//
					appearance.BackColor = SystemColors.InactiveCaption;
				}
				else 
				{
					appearance.BackColor = SystemColors.Control;
				}

				requestedProps &= ~AppearancePropFlags.BackColor;
			}

			// if there's no forecolor then we need to set it to the system colors
			//
			if ( !appearance.HasPropertyBeenSet( AppearancePropFlags.ForeColor ) &&
				( requestedProps & AppearancePropFlags.ForeColor ) == AppearancePropFlags.ForeColor )
			{
				// Under high contrast, the Office styles use HighlightText for caption text
				// instead of WindowText.
				if (isOffice2003 || isOffice2007)
				{
					if (Infragistics.Win.Utilities.IsHighContrast)
					{
						appearance.ForeColor = SystemColors.HighlightText;
					}
					else
					{
						appearance.ForeColor = SystemColors.WindowText;
					}
				}
				else if (isVSNet)
				{
					if (state == DockedState.Docked)
					{
						appearance.ForeColor = VisualStudio2005ColorTable.Colors.DockManagerCaptionTextInactive;
					}
					else
					{
						appearance.ForeColor = SystemColors.InactiveCaptionText;
					}
				}
				else if (isVS2008)
				{
					if (state == DockedState.Docked)
					{
						appearance.ForeColor = VisualStudio2008ColorTable.Colors.DockManagerCaptionTextInactive;
					}
					else
					{
						appearance.ForeColor = SystemColors.InactiveCaptionText;
					}
				}
				else if ( isActiveFloatingCaption )
				{
					if ( isVc6 )
						appearance.ForeColor = SystemColors.ActiveCaptionText;
					else
						appearance.ForeColor = SystemColors.InactiveCaptionText;
				}
				else if (captionStyle == Infragistics.Win.UltraWinDock.CaptionStyle.Windows)
				{
					appearance.ForeColor = SystemColors.InactiveCaptionText;
				}
				else
				{
					appearance.ForeColor = SystemColors.ControlText;
				}
				requestedProps &= ~AppearancePropFlags.ForeColor;
			}

			// The inactive border uses the system border colors for a floating caption and
			// ControlDark everywhere else.
			if ( !appearance.HasPropertyBeenSet( AppearancePropFlags.BorderColor ) &&
				( ( requestedProps & AppearancePropFlags.BorderColor ) == AppearancePropFlags.BorderColor ) )
			{
				if ( isActiveFloatingCaption )
				{
					if ( isVc6 )
						appearance.BorderColor = SystemColors.ActiveBorder;
					else
						appearance.BorderColor = SystemColors.InactiveBorder;
				}
				else 
				{
					appearance.BorderColor = SystemColors.ControlDark;
				}
				requestedProps &= ~AppearancePropFlags.BorderColor;
			}

			if ( !appearance.HasPropertyBeenSet( AppearancePropFlags.BorderColor3DBase ) &&
				( ( requestedProps & AppearancePropFlags.BorderColor3DBase ) == AppearancePropFlags.BorderColor3DBase ) )
			{
				// A floating DockAreaPane borrows InactiveBorder so its edges match the floating
				// form. Every other caption shades its 3D border from the resolved back color.
				if ( this.pane is DockAreaPane && state == DockedState.Floating )
				{
					// The borders of the windows should match the border color
					// of the inactive floating form.
					//
					appearance.BorderColor3DBase = SystemColors.InactiveBorder;
				}
				else
				{
					appearance.BorderColor3DBase = appearance.BackColor;
				}
				requestedProps &= ~AppearancePropFlags.BorderColor3DBase;
			}

			if ( !appearance.HasPropertyBeenSet( AppearancePropFlags.TextHAlign ) &&
				( requestedProps & AppearancePropFlags.TextHAlign ) == AppearancePropFlags.TextHAlign )
			{
				// Caption text and images default to left, vertically centered alignment, whereas
				// tabs below default to centered text.
				appearance.TextHAlign = Infragistics.Win.HAlign.Left;
				requestedProps &= ~AppearancePropFlags.TextHAlign;
			}

			if ( !appearance.HasPropertyBeenSet( AppearancePropFlags.TextVAlign ) &&
				( requestedProps & AppearancePropFlags.TextVAlign ) == AppearancePropFlags.TextVAlign )
			{
				appearance.TextVAlign = Infragistics.Win.VAlign.Middle;
				requestedProps &= ~AppearancePropFlags.TextVAlign;
			}

			// Set the default image alignment
			//
			if ( !appearance.HasPropertyBeenSet( AppearancePropFlags.ImageHAlign ) &&
				(requestedProps & AppearancePropFlags.ImageHAlign) == AppearancePropFlags.ImageHAlign)
			{
				appearance.ImageHAlign = Infragistics.Win.HAlign.Left;
				requestedProps &= ~AppearancePropFlags.ImageHAlign;
			}

			if ( !appearance.HasPropertyBeenSet( AppearancePropFlags.ImageVAlign ) &&
				(requestedProps & AppearancePropFlags.ImageVAlign) == AppearancePropFlags.ImageVAlign)
			{
				appearance.ImageVAlign = Infragistics.Win.VAlign.Middle;
				requestedProps &= ~AppearancePropFlags.ImageVAlign;
			}

			// use inactive caption gradient colors
			if ( isActiveFloatingCaption &&
				!appearance.HasPropertyBeenSet( AppearancePropFlags.BackColor2 ) &&
				( ( requestedProps & AppearancePropFlags.BackColor2 ) == AppearancePropFlags.BackColor2 ) &&
				 !Infragistics.Win.Utilities.IsHighContrast )
			{
				// The inactive gradient is added for floating captions only when high contrast is
				// off and the system inactive gradient color is not empty.
				Color captionGradientColor = NativeWindowMethods.InactiveCaptionGradient;
				if ( ! captionGradientColor.IsEmpty )
				{
					if ( ! isOffice2003 )
					{
						appearance.BackColor2 = captionGradientColor;
						requestedProps &= ~AppearancePropFlags.BackColor2;
					}

					// Also set the gradient style to the vertical gradient if we're
					// oriented vertically.
					//
					if ( !appearance.HasPropertyBeenSet( AppearancePropFlags.BackGradientStyle ) &&
						( ( requestedProps & AppearancePropFlags.BackGradientStyle ) == AppearancePropFlags.BackGradientStyle ) )
					{
						if ( pane.HasVerticalCaption || isOffice2003)
						{
							appearance.BackGradientStyle = GradientStyle.Vertical;
						}
						else
						{
							appearance.BackGradientStyle = GradientStyle.Horizontal;
						}
						requestedProps &= ~AppearancePropFlags.BackGradientStyle;
					}
				}
			}

            // The VisualStudio2005 inactive defaults. BackColor is the dark inactive gradient
            // color. BackColor2 is the system inactive gradient without themes, or the light table
            // color with themes.
            if ( isVSNet )
            {
                if (!appearance.HasPropertyBeenSet(AppearancePropFlags.BackColor) &&
                    ((requestedProps & AppearancePropFlags.BackColor) == AppearancePropFlags.BackColor))
                {
                    appearance.BackColor = VisualStudio2005ColorTable.Colors.DockManagerCaptionInactiveGradientDark;
                    requestedProps &= ~AppearancePropFlags.BackColor;
                }

                if (!appearance.HasPropertyBeenSet(AppearancePropFlags.BackColor2) &&
                    ((requestedProps & AppearancePropFlags.BackColor2) == AppearancePropFlags.BackColor2))
                {
                    if ( !ThemesActive )
                    {
						Color captionGradientColor = NativeWindowMethods.InactiveCaptionGradient;
                        if ( ! captionGradientColor.IsEmpty )
                        {
                            appearance.BackColor2 = captionGradientColor;
                            requestedProps &= ~AppearancePropFlags.BackColor2;
                        }
                    }
                    else
                    {
                        appearance.BackColor2 = VisualStudio2005ColorTable.Colors.DockManagerCaptionInactiveGradientLight;
                        requestedProps &= ~AppearancePropFlags.BackColor2;
                    }
                }

                if (!appearance.HasPropertyBeenSet(AppearancePropFlags.BackGradientStyle) &&
                    ((requestedProps & AppearancePropFlags.BackGradientStyle) == AppearancePropFlags.BackGradientStyle) &&
                    !isActiveFloatingCaption)
                {
                    // A floating caption is excluded here, because its gradient style was chosen
                    // by the floating-caption step above.
                    appearance.BackGradientStyle = ThemesActive ? GradientStyle.Horizontal : GradientStyle.None;
                    requestedProps &= ~AppearancePropFlags.BackGradientStyle;
                }
            }

            // The VisualStudio2008 inactive defaults always use table colors with a vertical
            // gradient, and do not depend on the theme state.
            if ( isVS2008 )
            {
                if (!appearance.HasPropertyBeenSet(AppearancePropFlags.BackColor) &&
                    ((requestedProps & AppearancePropFlags.BackColor) == AppearancePropFlags.BackColor))
                {
                    appearance.BackColor = VisualStudio2008ColorTable.Colors.DockManagerCaptionInactiveGradientDark;
                    requestedProps &= ~AppearancePropFlags.BackColor;
                }

                if (!appearance.HasPropertyBeenSet(AppearancePropFlags.BackColor2) &&
                    ((requestedProps & AppearancePropFlags.BackColor2) == AppearancePropFlags.BackColor2))
                {
                    appearance.BackColor2 = VisualStudio2008ColorTable.Colors.DockManagerCaptionInactiveGradientLight;
                    requestedProps &= ~AppearancePropFlags.BackColor2;
                }

                if (!appearance.HasPropertyBeenSet(AppearancePropFlags.BackGradientStyle) &&
                    ((requestedProps & AppearancePropFlags.BackGradientStyle) == AppearancePropFlags.BackGradientStyle) &&
                    !isActiveFloatingCaption)
                {
                    appearance.BackGradientStyle = GradientStyle.Vertical;
                    requestedProps &= ~AppearancePropFlags.BackGradientStyle;
                }
            }

            // The Office2007 inactive caption gradient is chosen by the caption-location helper,
            // using the inactive table colors.
            if ( isOffice2007 )
            {
                AdjustAppearancePropertiesForCaptionLocation(location,
                    Office2007ColorTable.Colors.DockManagerCaptionInactiveGradientDark,
                    Office2007ColorTable.Colors.DockManagerCaptionInactiveGradientLight,
                    ref appearance, ref requestedProps);
            }

            // Set transparency if it hasn't been set explicitly and it applies
            if (
                !appearance.HasPropertyBeenSet(AppearancePropFlags.ThemedElementAlpha) &&
                ((requestedProps & AppearancePropFlags.ThemedElementAlpha) == AppearancePropFlags.ThemedElementAlpha)
                )
            {
                // The condition groups as: Office2003, or (a VisualStudio style and not a floating
                // caption), or Office2007. In those cases themed backgrounds are made fully
                // transparent.
                if (
                    isOffice2003 ||
                    ((isVSNet || isVS2008) && !isActiveFloatingCaption ||
                    isOffice2007))
                {
                    appearance.ThemedElementAlpha = Alpha.Transparent;

                    // and make sure that we don't consider this property again
                    requestedProps &= ~AppearancePropFlags.ThemedElementAlpha;
                }
            }

            // Set a bold font if it hasn't been set explicitly and it applies
            if (
                !appearance.HasPropertyBeenSet(AppearancePropFlags.FontData) &&
                    ((requestedProps & AppearancePropFlags.FontData) == AppearancePropFlags.FontData))
            {
                // The condition groups as: Office2003, or (a VisualStudio style on a floating
                // caption), or (Office2007 and active). In those cases the caption text is bold.
                if (isOffice2003 ||
                        ((isVSNet || isVS2008) && isActiveFloatingCaption ||
                        (isOffice2007 && isActive)))
                {
                    // Only the Bold flag of FontData is set, and the whole FontData bit is
                    // cleared, so ResolveRemainingDefaults does not clear it a second time.
                    appearance.FontData.Bold = DefaultableBoolean.True;

                    // and make sure that we don't consider this property again
                    requestedProps &= ~AppearancePropFlags.FontData;
                }
            }

            // Office2003 was excluded from every back color default above, so its caption gradient
            // is supplied here. Active captions use the selected group header colors, and inactive
            // captions use the toolbar gradient.
            if (isOffice2003)
            {
                Color color1 = isActive ? this.MSColorsCaption.OutlookNavPaneSelectedGroupHeaderGradientLight : this.MSColorsCaption.ToolbarGradientLight;
                Color color2 = isActive ? this.MSColorsCaption.OutlookNavPaneSelectedGroupHeaderGradientDark : this.MSColorsCaption.ToolbarGradientDark;

                this.AdjustAppearancePropertiesForCaptionLocation(
                    location,
                    color1,
                    color2,
                    ref appearance, ref requestedProps);
            }

            // Generic defaults run last, so any style-specific choice made above takes precedence.
            this.ResolveRemainingDefaults(ref appearance, ref requestedProps);
		}

		#endregion // ResolveCaptionAppearance

		#region ResolveTabAppearance
		/// <summary>
		/// Entry point that reads the pane's active and tab hot-tracking state, then determines
		/// whether the tab is selected.
		/// </summary>
		internal void ResolveTabAppearance	( ref AppearanceData appearance, 
											  ref AppearancePropFlags requestedProps  )
		{
			if ( null == this.pane || this.pane.Disposed )
				return;

			bool isActive		= this.pane.IsActive;
			bool isHot			= this.pane.IsHotTracking( HotTrackPaneArea.Tab );

			this.ResolveTabAppearance( ref appearance, ref requestedProps, isActive, isHot );
		}
		#endregion // ResolveTabAppearance

		#region ResolveTabAppearance

		/// <summary>
		/// A tab is selected when the owning tab manager's SelectedTabItem is this same pane.
		/// Without a manager, the tab counts as unselected.
		/// </summary>
		internal void ResolveTabAppearance ( ref AppearanceData appearance, 
											 ref AppearancePropFlags requestedProps,
											 bool isActive, bool isHot )
		{
			TabManagerBase tabInfo = null;
			if ( this.pane != null  && this.pane.Manager != null )
				tabInfo = this.pane.Manager.GetOwningTabInfo( this.pane );

			bool isSelected = tabInfo != null && tabInfo.SelectedTabItem == this.pane;

			// The final argument requests the built-in defaults, so callers of this overload
			// receive fully resolved tab colors.
			this.ResolveTabAppearance( ref appearance, ref requestedProps, 
										isActive, isHot, isSelected, true );
		}
		#endregion // ResolveTabAppearance

        #region ResolveTabAppearance

        /// <summary>
        /// Splits a combined TabState into flags. Example: Active | Selected gives isActive true,
        /// isHot false and isSelected true.
        /// </summary>
        internal void ResolveTabAppearance(ref AppearanceData appearance,
                                              ref AppearancePropFlags requestedProps,
                                              Infragistics.Win.UltraWinTabs.TabState state, bool resolveDefaults)
        {
            ResolveTabAppearance(ref appearance,
                                              ref requestedProps,
                                              ((state & TabState.Active) != 0),
                                              ((state & TabState.HotTracking) != 0),
                                              ((state & TabState.Selected) != 0),
                                              resolveDefaults);
        }
        #endregion ResolveTabAppearance

		#region ResolveTabAppearance

        /// <summary>
        /// Picks the application-style role that matches the tab's position, then resolves with
        /// that role.
        /// </summary>
        internal void ResolveTabAppearance(ref AppearanceData appearance,
                                              ref AppearancePropFlags requestedProps,
                                              bool isActive, bool isHot, bool isSelected, 
                                              bool resolveDefaults)
        {
            Infragistics.Win.AppStyling.UIRole role;
            Infragistics.Win.AppStyling.ResolutionOrderInfo order;

            // A tab for an MDI-child control pane gets no role and a ControlOnly resolution order,
            // so only the pane settings take part.
            if (this.pane is DockableControlPane && ((DockableControlPane)this.pane).IsMdiChild)
            {
                role = null;
                order = new Infragistics.Win.AppStyling.ResolutionOrderInfo(Infragistics.Win.AppStyling.ResolutionOrder.ControlOnly);
            }
            else
            {
                StyleUtils.Role roleId;

                // there are specific roles for pinned tabs based on the tab location,
                // and for unpinned (sliding) tabs based on which edge we're docked to
                if (false == pane.IsUnpinned)
                {
                    // Pinned tabs choose a role from the parent group's tab location. Any
                    // unmatched location uses the top horizontal role.
                    Location tabLocation = this.pane.ParentGroupSettingsResolved.TabLocation;

                    switch (tabLocation)
                    {
                        // top/bottom uses horizontal tabs
                        case Location.Top: roleId = StyleUtils.Role.GroupPaneTabItemHorzTop; break;
                        case Location.Bottom: roleId = StyleUtils.Role.GroupPaneTabItemHorzBottom; break;

                        // left/right uses vertical tabs
                        case Location.Left: roleId = StyleUtils.Role.GroupPaneTabItemVertLeft; break;
                        case Location.Right: roleId = StyleUtils.Role.GroupPaneTabItemVertRight; break;
                        default: roleId = StyleUtils.Role.GroupPaneTabItemHorzTop; break;
                    }
                }
                else if (null == this.pane.DockAreaPane)
                    roleId = StyleUtils.Role.UnpinnedTabItemHorzTop;
                else switch (pane.DockAreaPane.DockedLocation)
                    {
                        // Unpinned tabs choose a role from the docked edge of their dock area.
                        // Left maps to the vertical right role, right to the vertical left role,
                        // bottom to the horizontal top role, and everything else to the horizontal
                        // bottom role.
                        case DockedLocation.DockedLeft: roleId = StyleUtils.Role.UnpinnedTabItemVertRight; break;
                        case DockedLocation.DockedRight: roleId = StyleUtils.Role.UnpinnedTabItemVertLeft; break;
                        case DockedLocation.DockedBottom: roleId = StyleUtils.Role.UnpinnedTabItemHorzTop; break;
                        default: roleId = StyleUtils.Role.UnpinnedTabItemHorzBottom; break; // whether top or floating, use horizontal bottom tabs
                    }

                // GetRole also returns the resolution order that goes with the role.
                role = StyleUtils.GetRole(this.pane.Manager, roleId, out order);
            }

            this.ResolveTabAppearance(ref appearance, ref requestedProps, isActive, isHot, isSelected, resolveDefaults, false, role, order);
        }

        /// <summary>
        /// Resolves a tab appearance in layers: hot, active, selected, normal tab, then general
        /// appearance, each with its role and settings. resolveSpecificPhase stops after the first
        /// state layer that runs, and resolveDefaults controls whether the built-in defaults are
        /// applied.
        /// </summary>
        internal void ResolveTabAppearance(ref AppearanceData appearance,
                                              ref AppearancePropFlags requestedProps,
                                              bool isActive, bool isHot, bool isSelected,
                                              bool resolveDefaults, bool resolveSpecificPhase, 
                                              Infragistics.Win.AppStyling.UIRole tabRole,
                                              Infragistics.Win.AppStyling.ResolutionOrderInfo order
                                             )
        {
            UltraDockManager manager = this.pane.Manager;
            // Settings levels that do not exist become null, so the merges skip them.
            PaneSettings settings = this.pane.HasSettings ? this.pane.Settings : null;
            PaneSettings parentSettings = null != this.pane.Parent && this.pane.Parent.HasDefaultPaneSettings ? this.pane.Parent.DefaultPaneSettings : null;
            PaneSettings managerSettings = null != manager && manager.HasDefaultPaneSettings ? manager.DefaultPaneSettings : null;

			// cache the style as we use it a few times
			//
			WindowStyle			windowStyle	 = manager != null ? manager.WindowStyleResolved : WindowStyle.Default;
			bool				isOffice2003 = windowStyle == WindowStyle.Office2003;
			bool				isVSNet		 = windowStyle == WindowStyle.VisualStudio2005;
			bool				isUnpinned	 = this.pane.IsUnpinned;
			// Vertical means the parent group's captions are on the left or right. The Office2003
			// defaults use this to choose gradient direction.
			Location			captionLocation
								= this.pane.ParentGroupSettingsResolved.CaptionLocation;
			bool				isVertical
								= captionLocation == Location.Left || captionLocation == Location.Right;
			bool				isOffice2007 = windowStyle == WindowStyle.Office2007;
			bool				isVS2008	 = windowStyle == WindowStyle.VisualStudio2008;

            // If the active phase is requested on a tab that isn't selected,
            // ignore the active phase.
            //
            if ( isActive && ! isSelected && ! resolveSpecificPhase )
                isActive = false;

			// When hot tracking is disabled on the manager, a hot tab is resolved as not hot.
			if ( manager != null && !manager.HotTracking )
				isHot = false;

            Infragistics.Win.AppStyling.UIRole topUiRole = tabRole;
            Infragistics.Win.AppStyling.UIRole bottomUiRole = this.pane.UIRole;

            Color color1, color2;

			// Resolve HotTrackingTabAppearance if hot
			//
			if ( isHot )
			{
                // The hot tab layer applies the style role in the HotTracking state and the
                // HotTrackingTabAppearance settings.
                if ( order.UseStyleBefore )
                    topUiRole.ResolveAppearance( ref appearance, ref requestedProps, RoleState.HotTracking );

				// resolve against settings
				//
                if ( order.UseControlInfo )
                {
                    if (null != settings && settings.HasHotTrackingTabAppearance)
                        settings.HotTrackingTabAppearance.MergeData(ref appearance, ref requestedProps);

                    // resolve against default parent settings
                    //
                    if (null != parentSettings && parentSettings.HasHotTrackingTabAppearance)
                        parentSettings.HotTrackingTabAppearance.MergeData(ref appearance, ref requestedProps);

                    // resolve against default  settings
                    //
                    if (null != managerSettings && managerSettings.HasHotTrackingTabAppearance)
                        managerSettings.HotTrackingTabAppearance.MergeData(ref appearance, ref requestedProps);
                }

                if ( order.UseStyleAfter )
                    topUiRole.ResolveAppearance( ref appearance, ref requestedProps, RoleState.HotTracking );

				// Built-in hot defaults exist only for Office2003 and Office2007, because those
				// styles have no hot-tracking tab appearance of their own.
				if ( resolveDefaults )
				{
					// Since there are no Hot tracking tab appearance for Office2003 we'll resolve the 
					// properties ourselves
					//
					if ( isOffice2003 )
					{
						// Unpinned or vertical Office2003 tabs use the orientation helper. A
						// selected hot tab passes the mouse-down colors dark-first, and an
						// unselected hot tab passes the not-pressed colors light-first.
						if ( isUnpinned || isVertical )
						{
							color1 = isSelected 
								? MSColors.HighlightMouseDownGradientDark 
								: MSColors.HighlightNotPressedGradientLight;
							color2 = isSelected 
								? MSColors.HighlightMouseDownGradientLight 
								: MSColors.HighlightNotPressedGradientDark;

							this.AdjustAppearancePropertiesForTabOrientation( 
                                color1, 
                                color2, 
                                ref appearance, 
                                ref requestedProps );
						}
						else
						{
							// Horizontal pinned Office2003 tabs get a vertical gradient: light to
							// dark when selected, and dark to light otherwise.
							if ( !appearance.HasPropertyBeenSet( AppearancePropFlags.BackColor ) &&
								( ( requestedProps & AppearancePropFlags.BackColor ) == AppearancePropFlags.BackColor ) )
							{
								appearance.BackColor = 
                                    isSelected 
                                    ? MSColors.HighlightMouseDownGradientLight
									: MSColors.HighlightNotPressedGradientDark;
	                            requestedProps &= ~AppearancePropFlags.BackColor;
							}

							if ( !appearance.HasPropertyBeenSet( AppearancePropFlags.BackColor2 ) &&
								( ( requestedProps & AppearancePropFlags.BackColor2 ) == AppearancePropFlags.BackColor2 ) )
							{
								appearance.BackColor2 = 
                                    isSelected 
                                    ? MSColors.HighlightMouseDownGradientDark
									: MSColors.HighlightNotPressedGradientLight;
	                            requestedProps &= ~AppearancePropFlags.BackColor2;
							}

							if ( !appearance.HasPropertyBeenSet( AppearancePropFlags.BackGradientStyle ) &&
								( ( requestedProps & AppearancePropFlags.BackGradientStyle ) == AppearancePropFlags.BackGradientStyle ) )
							{
								appearance.BackGradientStyle = Infragistics.Win.GradientStyle.Vertical;
	                            requestedProps &= ~AppearancePropFlags.BackGradientStyle;
							}
						} 
						
						if ( !appearance.HasPropertyBeenSet( AppearancePropFlags.ForeColor ) &&
							( ( requestedProps & AppearancePropFlags.ForeColor ) == AppearancePropFlags.ForeColor ) )
						{
							appearance.ForeColor = SystemColors.WindowText;
							requestedProps &= ~AppearancePropFlags.ForeColor;
						}
					}

					// Office2007 hot tabs use the selected gradient when selected. Otherwise they
					// use the hot-tracked non-selected colors, plus a matching border.
					if ( isOffice2007 )
					{
						if ( isSelected )
						{
							this.AdjustAppearancePropertiesForTabOrientation( 
								Office2007ColorTable.Colors.TabSelectedGradientLight, 
								Office2007ColorTable.Colors.TabSelectedGradientDark, 
								ref appearance, 
								ref requestedProps );
						}
						else
						{
							this.AdjustAppearancePropertiesForTabOrientation( 
								Office2007ColorTable.Colors.TabNonSelectedHotTrackedBackColor, 
								Office2007ColorTable.Colors.TabNonSelectedHotTrackedBackColor2, 
								ref appearance, 
								ref requestedProps );

							if ( ( requestedProps & AppearancePropFlags.BorderColor ) == AppearancePropFlags.BorderColor
								&& ! appearance.HasPropertyBeenSet( AppearancePropFlags.BorderColor ) )
							{
								appearance.BorderColor = Office2007ColorTable.Colors.TabNonSelectedHotTrackedBorderColor;
								requestedProps &= ~AppearancePropFlags.BorderColor;
							}

							if ( ( 0 != ( requestedProps & AppearancePropFlags.ForeColor ) )
								&& ! appearance.HasPropertyBeenSet( AppearancePropFlags.ForeColor )
								&& Infragistics.Win.Utilities.IsHighContrast && !isSelected )
							{
								appearance.ForeColor = SystemColors.HighlightText;
								// The exclusive-or clears the ForeColor bit here, because the test
								// above has already confirmed that the bit is set.
								requestedProps ^= AppearancePropFlags.ForeColor;
							}
						}
					}

					// With resolveSpecificPhase, the method stops after the hot layer and its
					// defaults, so the caller sees only that phase. This return is reached only
					// when resolveDefaults is also true.
					if ( resolveSpecificPhase )
						return;
				}
			}

            // Resolve ActiveTabAppearance if active
            //
            if ( isActive )
            {
                // The active layer is reached only for a selected tab, or when
                // resolveSpecificPhase keeps isActive for an unselected one.
                if ( order.UseStyleBefore )
                    topUiRole.ResolveAppearance( ref appearance, ref requestedProps, RoleState.Active );

                if ( order.UseControlInfo )
                {
                    // resolve against settings
                    //
                    if (null != settings && settings.HasActiveTabAppearance)
                        settings.ActiveTabAppearance.MergeData(ref appearance, ref requestedProps);

                    // resolve against default parent settings
                    //
                    if (null != parentSettings && parentSettings.HasActiveTabAppearance)
                        parentSettings.ActiveTabAppearance.MergeData(ref appearance, ref requestedProps);

                    // resolve against default  settings
                    //
                    if (null != managerSettings && managerSettings.HasActiveTabAppearance)
                        managerSettings.ActiveTabAppearance.MergeData(ref appearance, ref requestedProps);
                }

                if ( order.UseStyleAfter )
                    topUiRole.ResolveAppearance( ref appearance, ref requestedProps, RoleState.Active );

                // With resolveSpecificPhase, an active tab returns after this layer and skips the
                // selected, normal and default steps.
                if ( resolveSpecificPhase )
                    return;
            }

			// Resolve SelectedTabAppearance if selected
			//
			if (isSelected)
			{
                // The selected layer uses the Selected role state and SelectedTabAppearance at all
                // three levels.
                if ( order.UseStyleBefore )
                    topUiRole.ResolveAppearance( ref appearance, ref requestedProps, RoleState.Selected );

				// resolve against settings
				//
                if ( order.UseControlInfo )
                {
                    if (null != settings && settings.HasSelectedTabAppearance)
                        settings.SelectedTabAppearance.MergeData(ref appearance, ref requestedProps);

                    // resolve against default parent settings
                    //
                    if (null != parentSettings && parentSettings.HasSelectedTabAppearance)
                        parentSettings.SelectedTabAppearance.MergeData(ref appearance, ref requestedProps);

                    // resolve against default  settings
                    //
                    if (null != managerSettings && managerSettings.HasSelectedTabAppearance)
                        managerSettings.SelectedTabAppearance.MergeData(ref appearance, ref requestedProps);
                }

                if ( order.UseStyleAfter )
                    topUiRole.ResolveAppearance( ref appearance, ref requestedProps, RoleState.Selected );
			    
				if ( resolveSpecificPhase )
					return;
			}

            // The normal tab layer always runs unless a specific phase has already returned.
            if ( order.UseStyleBefore )
                topUiRole.ResolveAppearance( ref appearance, ref requestedProps, RoleState.Normal );

			// resolve against tab appearance
			//
			if ( order.UseControlInfo )
			{
				if ( null != settings && settings.HasTabAppearance )
					settings.TabAppearance.MergeData( ref appearance, ref requestedProps );

				// resolve against default parent settings
				//
				if ( null != parentSettings && parentSettings.HasTabAppearance )
					parentSettings.TabAppearance.MergeData( ref appearance, ref requestedProps );

				// resolve against default  settings
				//
				if ( null != managerSettings && managerSettings.HasTabAppearance )
					managerSettings.TabAppearance.MergeData( ref appearance, ref requestedProps );
			}

            if ( order.UseStyleAfter )
                topUiRole.ResolveAppearance( ref appearance, ref requestedProps, RoleState.Normal );

            // The general appearance is styled by the pane's base role, the same as for captions
            // and the content area.
            if ( order.UseStyleBefore )
                bottomUiRole.ResolveAppearance( ref appearance, ref requestedProps, RoleState.Normal );

			if ( order.UseControlInfo )
			{
				// resolve against settings
				//
				if ( null != settings && settings.HasAppearance )
					settings.Appearance.MergeData( ref appearance, ref requestedProps );

				// resolve against default parent settings
				//
				if ( null != parentSettings && parentSettings.HasAppearance )
					parentSettings.Appearance.MergeData( ref appearance, ref requestedProps );

				// resolve against default  settings
				//
				if ( null != managerSettings && managerSettings.HasAppearance )
					managerSettings.Appearance.MergeData( ref appearance, ref requestedProps );
			}

            if ( order.UseStyleAfter )
                bottomUiRole.ResolveAppearance( ref appearance, ref requestedProps, RoleState.Normal );

            // Without resolveDefaults, the caller receives only what roles and settings supplied,
            // and the unresolved flags remain set.
            if ( ! resolveDefaults )
                return;

			// The owning tab manager is needed to know the tab style for several defaults below.
			TabManagerBase tabInfo = null;
			if ( null != this.pane && null != this.pane.Manager )
				tabInfo = this.pane.Manager.GetOwningTabInfo( this.pane );

			// An active pinned tab drawn in the VisualStudio tab style, or one with no tab
			// manager, gets solid system defaults for its colors.
			if ( isActive && ! this.pane.IsUnpinned )
			{
				if ( null == tabInfo || TabStyle.VisualStudio == ((ITabProvider)tabInfo).Style )
				{
					if ( !appearance.HasPropertyBeenSet( AppearancePropFlags.BackColor ) &&
						( ( requestedProps & AppearancePropFlags.BackColor ) == AppearancePropFlags.BackColor ) )
					{
						// Office2003 and VisualStudio2005 take the toolbar dark color from the
						// color table, VisualStudio2008 uses Window, and other styles use Control.
						if ( isOffice2003 || isVSNet )
							appearance.BackColor = MSColors.ToolbarGradientDark;
						else if ( isVS2008 )
							appearance.BackColor = SystemColors.Window;
						else
							appearance.BackColor = SystemColors.Control;

						requestedProps &= ~AppearancePropFlags.BackColor;
					}

					if ( !appearance.HasPropertyBeenSet( AppearancePropFlags.ForeColor ) &&
						( ( requestedProps & AppearancePropFlags.ForeColor ) == AppearancePropFlags.ForeColor ) )
					{
						if ( isVS2008 )
							appearance.ForeColor = SystemColors.ControlDarkDark;
						else
							appearance.ForeColor = SystemColors.ControlText;

						requestedProps &= ~AppearancePropFlags.ForeColor;
					}

					if ( !appearance.HasPropertyBeenSet( AppearancePropFlags.BorderColor ) &&
						( ( requestedProps & AppearancePropFlags.BorderColor ) == AppearancePropFlags.BorderColor ) )
					{
						appearance.BorderColor = SystemColors.ControlDark;
						requestedProps &= ~AppearancePropFlags.BorderColor;
					}

					if ( !appearance.HasPropertyBeenSet( AppearancePropFlags.BorderColor3DBase ) &&
						( ( requestedProps & AppearancePropFlags.BorderColor3DBase ) == AppearancePropFlags.BorderColor3DBase ) )
					{
						// windows doesn't use border colors so we're mimicking it here
						// to keep the selected caption consistent with the unselected ones
						appearance.BorderColor3DBase = SystemColors.Control;
						requestedProps &= ~AppearancePropFlags.BorderColor3DBase;
					}
				}
			}

            if (isVSNet)
            {
				if (isSelected)
				{
                    if (!isUnpinned)
                    {
                        if (!appearance.HasPropertyBeenSet(AppearancePropFlags.BackColor) &&
                             ((requestedProps & AppearancePropFlags.BackColor) == AppearancePropFlags.BackColor))
                        {
                            // A selected pinned VisualStudio2005 tab is plain White with themes,
                            // and the Window color without themes.
                            appearance.BackColor = ThemesActive
                                ? System.Drawing.Color.White
                                : SystemColors.Window;

                            requestedProps &= ~AppearancePropFlags.BackColor;
                        }
                    }
					else
					{
						// A selected unpinned VisualStudio2005 tab gets the table's tab gradient
						// with themes, or solid Control without themes. Its direction comes from
						// BackGradientStyleForVisualStudio2005.
						if (!appearance.HasPropertyBeenSet(AppearancePropFlags.BackColor) &&
							((requestedProps & AppearancePropFlags.BackColor) == AppearancePropFlags.BackColor))
						{
							appearance.BackColor = ThemesActive
								? VisualStudio2005ColorTable.Colors.DockManagerTabGradientDark
								: SystemColors.Control;

							requestedProps &= ~AppearancePropFlags.BackColor;
						}

						if (!appearance.HasPropertyBeenSet(AppearancePropFlags.BackColor2) &&
							((requestedProps & AppearancePropFlags.BackColor2) == AppearancePropFlags.BackColor2))
						{
							appearance.BackColor2 = ThemesActive
								? VisualStudio2005ColorTable.Colors.DockManagerTabGradientLight
								: SystemColors.Control;

							requestedProps &= ~AppearancePropFlags.BackColor2;
						}

                        if (!appearance.HasPropertyBeenSet(AppearancePropFlags.BackGradientStyle) &&
                             ((requestedProps & AppearancePropFlags.BackGradientStyle) == AppearancePropFlags.BackGradientStyle))
                        {
                            appearance.BackGradientStyle = this.BackGradientStyleForVisualStudio2005;
                            requestedProps &= ~AppearancePropFlags.BackGradientStyle;
                        }
                    }
                }
			}

			// Unselected VisualStudio2005 tabs. The back color uses the dark gradient color only
			// when themes are on and the tab is unpinned, and Control otherwise.
			if ( isVSNet && false == isSelected )
			{
				if ( !appearance.HasPropertyBeenSet( AppearancePropFlags.BackColor ) &&
					( ( requestedProps & AppearancePropFlags.BackColor ) == AppearancePropFlags.BackColor ) )
				{
					appearance.BackColor = ThemesActive && isUnpinned 
						? VisualStudio2005ColorTable.Colors.DockManagerTabGradientDark 
						: SystemColors.Control;
					requestedProps &= ~AppearancePropFlags.BackColor;
				}

				if ( !appearance.HasPropertyBeenSet( AppearancePropFlags.BackColor2 ) &&
					( ( requestedProps & AppearancePropFlags.BackColor2 ) == AppearancePropFlags.BackColor2 ) )
				{
					appearance.BackColor2 = ThemesActive 
						? VisualStudio2005ColorTable.Colors.DockManagerTabGradientLight 
						: SystemColors.Control;
					requestedProps &= ~AppearancePropFlags.BackColor2;
				}

				if ( !appearance.HasPropertyBeenSet( AppearancePropFlags.BackGradientStyle ) &&
					( ( requestedProps & AppearancePropFlags.BackGradientStyle ) == AppearancePropFlags.BackGradientStyle ) )
				{
					// A gradient direction is set only for unpinned tabs. For pinned tabs the flag
					// stays requested.
					if ( isUnpinned )
					{
						appearance.BackGradientStyle = this.BackGradientStyleForVisualStudio2005;
						requestedProps &= ~AppearancePropFlags.BackGradientStyle; 
					}
				}

				if ( ! appearance.HasPropertyBeenSet( AppearancePropFlags.ForeColor ) &&
					( ( requestedProps & AppearancePropFlags.ForeColor ) == AppearancePropFlags.ForeColor ) 
					&& !isUnpinned
					)
				{
					// Unselected pinned VisualStudio2005 tabs have dimmer ControlDarkDark text.
					appearance.ForeColor = SystemColors.ControlDarkDark;
					requestedProps &= ~AppearancePropFlags.ForeColor;
				}
			}

            // The Office2007 defaults. Selected tabs get the selected gradient and fore color.
            // Unselected tabs get a transparent back color and the non-selected fore color.
            if (isOffice2007)
			{
				if ( isSelected )
				{
					AdjustAppearancePropertiesForTabOrientation(
						Office2007ColorTable.Colors.TabSelectedGradientLight,
						Office2007ColorTable.Colors.TabSelectedGradientDark,
						ref appearance,
						ref requestedProps);

					if ( ! appearance.HasPropertyBeenSet( AppearancePropFlags.ForeColor ) &&
						( ( requestedProps & AppearancePropFlags.ForeColor ) == AppearancePropFlags.ForeColor ) )
					{
						appearance.ForeColor = Office2007ColorTable.Colors.TabSelectedForeColor;
						requestedProps &= ~AppearancePropFlags.ForeColor;
					}
				}
				else
				{
					if ( 0 != ( requestedProps & AppearancePropFlags.BackColor ) 
						&& ! appearance.HasPropertyBeenSet( AppearancePropFlags.BackColor ) )
					{
						appearance.BackColor = Color.Transparent;
						requestedProps &= ~AppearancePropFlags.BackColor;
					} 

					if ( ! appearance.HasPropertyBeenSet( AppearancePropFlags.ForeColor ) &&
						( ( requestedProps & AppearancePropFlags.ForeColor ) == AppearancePropFlags.ForeColor ) )
					{
						appearance.ForeColor = Office2007ColorTable.Colors.TabNonSelectedForeColor;
						requestedProps &= ~AppearancePropFlags.ForeColor;
					}
				}

				if ( ( requestedProps & AppearancePropFlags.BorderColor2 ) == AppearancePropFlags.BorderColor2
					&& ! appearance.HasPropertyBeenSet( AppearancePropFlags.BorderColor2 ) )
				{
					// The inner border uses the glow color while hot, and the selected inner
					// border color otherwise.
					if ( isHot )
						appearance.BorderColor2 = Office2007ColorTable.Colors.TabGlowBorderColor;
					else
						appearance.BorderColor2 = Office2007ColorTable.Colors.TabSelectedInnerBorderColor;

					requestedProps &= ~AppearancePropFlags.BorderColor2;
				}
			}

            // A selected VisualStudio2008 tab is a flat Window-colored tab with WindowText text.
            if ( isVS2008 )
            {
                if ( isSelected )
                {
                    if (!appearance.HasPropertyBeenSet(AppearancePropFlags.BackColor) &&
                        ((requestedProps & AppearancePropFlags.BackColor) == AppearancePropFlags.BackColor))
                    {
                        appearance.BackColor = SystemColors.Window;
                        requestedProps &= ~AppearancePropFlags.BackColor;
                    }

                    if (!appearance.HasPropertyBeenSet(AppearancePropFlags.BackGradientStyle) &&
                        ((requestedProps & AppearancePropFlags.BackGradientStyle) == AppearancePropFlags.BackGradientStyle))
                    {
                        appearance.BackGradientStyle = GradientStyle.None;
                        requestedProps &= ~AppearancePropFlags.BackGradientStyle;
                    }

                    if (!appearance.HasPropertyBeenSet(AppearancePropFlags.ForeColor) &&
                        ((requestedProps & AppearancePropFlags.ForeColor) == AppearancePropFlags.ForeColor))
                    {
                        appearance.ForeColor = SystemColors.WindowText;
                        requestedProps &= ~AppearancePropFlags.ForeColor;
                    }
                }
            }

            if ( isVS2008 )
            {
                if ( !appearance.HasPropertyBeenSet ( AppearancePropFlags.BackColor ) &&
                    ( ( requestedProps & AppearancePropFlags.BackColor ) == AppearancePropFlags.BackColor ) )
                {                
                    // For VisualStudio2008 tabs not already filled above, the back color is Window
                    // while hot and transparent otherwise, flat, with ControlDarkDark text.
                    appearance.BackColor = isHot ? SystemColors.Window : Color.Transparent;
                    requestedProps &= ~AppearancePropFlags.BackColor;
                }

                if ( !appearance.HasPropertyBeenSet( AppearancePropFlags.BackGradientStyle ) &&
                    ( ( requestedProps & AppearancePropFlags.BackGradientStyle ) == AppearancePropFlags.BackGradientStyle ) )
                {
                    appearance.BackGradientStyle = GradientStyle.None;
                    requestedProps &= ~AppearancePropFlags.BackGradientStyle;
                }

                if ( !appearance.HasPropertyBeenSet( AppearancePropFlags.ForeColor ) &&
                    ( ( requestedProps & AppearancePropFlags.ForeColor ) == AppearancePropFlags.ForeColor ) )
                {
					appearance.ForeColor = SystemColors.ControlDarkDark;
                    requestedProps &= ~AppearancePropFlags.ForeColor;
                }
            }

            if (isOffice2003)
			{
                // Office2003 tabs that are unpinned or vertical use the orientation helper with
                // toolbar colors. Horizontal pinned tabs get a vertical gradient from dark to
                // light.
                if (isUnpinned || isVertical)
				{
					AdjustAppearancePropertiesForTabOrientation(
                                MSColors.ToolbarGradientLight,
                                MSColors.ToolbarGradientDark,
                                ref appearance,
                                ref requestedProps);
				}
				else
				{
					if ( !appearance.HasPropertyBeenSet( AppearancePropFlags.BackColor ) &&
						( ( requestedProps & AppearancePropFlags.BackColor ) == AppearancePropFlags.BackColor ) )
					{
                        appearance.BackColor = MSColors.ToolbarGradientDark;
	                    requestedProps &= ~AppearancePropFlags.BackColor;
					}

					if ( !appearance.HasPropertyBeenSet( AppearancePropFlags.BackColor2 ) &&
						( ( requestedProps & AppearancePropFlags.BackColor2 ) == AppearancePropFlags.BackColor2 ) )
					{
                        appearance.BackColor2 = MSColors.ToolbarGradientLight;
	                    requestedProps &= ~AppearancePropFlags.BackColor2;
					}

					if ( !appearance.HasPropertyBeenSet( AppearancePropFlags.BackGradientStyle ) &&
						( ( requestedProps & AppearancePropFlags.BackGradientStyle ) == AppearancePropFlags.BackGradientStyle ) )
					{
						appearance.BackGradientStyle = Infragistics.Win.GradientStyle.Vertical;
	                    requestedProps &= ~AppearancePropFlags.BackGradientStyle;
					}

				}

			}
			else if ( isVSNet == false )
			{
				// For styles other than Office2003 and VisualStudio2005, the back color is
				// Control, except for an unselected pinned tab in the VisualStudio tab style,
				// which is transparent.
				if ( !appearance.HasPropertyBeenSet( AppearancePropFlags.BackColor ) &&
					( ( requestedProps & AppearancePropFlags.BackColor ) == AppearancePropFlags.BackColor ) )
				{
					if ( isSelected || pane.IsUnpinned )
						appearance.BackColor = SystemColors.Control;
					else
					{
						if ( tabInfo != null && ((ITabProvider)tabInfo).Style == Infragistics.Win.UltraWinTabs.TabStyle.VisualStudio )
							appearance.BackColor = Color.Transparent;
						else
							appearance.BackColor = SystemColors.Control;
					}

					requestedProps &= ~AppearancePropFlags.BackColor;
				}
			}

            if ( ! appearance.HasPropertyBeenSet( AppearancePropFlags.ForeColor ) &&
                 ( ( requestedProps & AppearancePropFlags.ForeColor ) == AppearancePropFlags.ForeColor ) )
            {
				if (isOffice2003)
				{
					// Office2003 tabs use WindowText for text, whatever their state.
					appearance.ForeColor = SystemColors.WindowText;
				}
                else if ( tabInfo != null && ! this.pane.IsUnpinned && ! isSelected )
                {
                    // Unselected pinned tabs have their text color chosen by the tab style:
                    // VisualStudio2005 uses ControlDark, and the default case uses ControlText.
                    switch ( ((ITabProvider)tabInfo).Style )
                    {
                        case TabStyle.VisualStudio:

                            Color colorDark = SystemColors.ControlDark;

                            // darken the unselected tab
                            float lum = colorDark.GetBrightness() * 0.8F;

                            Infragistics.Shared.XPItemColor.ColorFromHLS(
                                colorDark.GetHue(),
                                Math.Max(lum, 0),
                                colorDark.GetSaturation());

                            appearance.ForeColor = colorDark;
                            break;

                        case TabStyle.VisualStudio2005:
                            appearance.ForeColor = SystemColors.ControlDark;
                            break;

                        default:
                            appearance.ForeColor = SystemColors.ControlText;
                            break;
                    }
                }
                else
                    appearance.ForeColor = SystemColors.ControlText;

                requestedProps &= ~AppearancePropFlags.ForeColor;
            }

			if ( !appearance.HasPropertyBeenSet( AppearancePropFlags.BorderColor ) &&
				( ( requestedProps & AppearancePropFlags.BorderColor ) == AppearancePropFlags.BorderColor ) )
			{
				if (isOffice2003)
				{
					// The tab border color per window style. Office2003 uses the tool border, the
					// other named styles use their own table colors, and everything else uses
					// ControlDark.
					appearance.BorderColor = MSColors.ToolBorder;
				}
				else if (isVSNet)
				{
					appearance.BorderColor = VisualStudio2005ColorTable.Colors.DockManagerTabBorder;
				}
                else if (isOffice2007)
				{
					appearance.BorderColor = Office2007ColorTable.Colors.TabBorderColor;
				}
				else
				{
					appearance.BorderColor = SystemColors.ControlDark;
				}

				requestedProps &= ~AppearancePropFlags.BorderColor;
			}

			// The 3D base follows the back color only if a back color was set by some step.
			// Otherwise it uses ControlLight.
			if ( !appearance.HasPropertyBeenSet( AppearancePropFlags.BorderColor3DBase ) &&
				( ( requestedProps & AppearancePropFlags.BorderColor3DBase ) == AppearancePropFlags.BorderColor3DBase ) )
			{
                // Only use the back color if the back color has been set.
                // 
                if ( appearance.HasPropertyBeenSet ( AppearancePropFlags.BackColor ) )
                    appearance.BorderColor3DBase = appearance.BackColor;
                else
                    appearance.BorderColor3DBase = SystemColors.ControlLight;

				requestedProps &= ~AppearancePropFlags.BorderColor3DBase;
			}

			if ( !appearance.HasPropertyBeenSet( AppearancePropFlags.TextHAlign ) &&
				( ( requestedProps & AppearancePropFlags.TextHAlign ) == AppearancePropFlags.TextHAlign ) )
			{
                // Tab text is centered horizontally by default, while images stay on the left.
                appearance.TextHAlign = Infragistics.Win.HAlign.Center;
				requestedProps &= ~AppearancePropFlags.TextHAlign;
			}

			if ( !appearance.HasPropertyBeenSet( AppearancePropFlags.TextVAlign ) &&
				( ( requestedProps & AppearancePropFlags.TextVAlign ) == AppearancePropFlags.TextVAlign ) )
			{
				appearance.TextVAlign = Infragistics.Win.VAlign.Middle;
				requestedProps &= ~AppearancePropFlags.TextVAlign;
			}

			if ( !appearance.HasPropertyBeenSet( AppearancePropFlags.ImageHAlign ) &&
				(requestedProps & AppearancePropFlags.ImageHAlign) == AppearancePropFlags.ImageHAlign)
			{
				appearance.ImageHAlign = Infragistics.Win.HAlign.Left;
				requestedProps &= ~AppearancePropFlags.ImageHAlign;
			}

			if ( !appearance.HasPropertyBeenSet( AppearancePropFlags.ImageVAlign ) &&
				(requestedProps & AppearancePropFlags.ImageVAlign) == AppearancePropFlags.ImageVAlign)
			{
				appearance.ImageVAlign = Infragistics.Win.VAlign.Middle;
				requestedProps &= ~AppearancePropFlags.ImageVAlign;
			}

            if ( !appearance.HasPropertyBeenSet ( AppearancePropFlags.ThemedElementAlpha ) &&
                ( (requestedProps & AppearancePropFlags.ThemedElementAlpha) == AppearancePropFlags.ThemedElementAlpha) )
            {
				// Themed backgrounds are made transparent for Office2003, VisualStudio2005 and
				// Office2007 tabs. VisualStudio2008 is not included.
				if ( isOffice2003 || isVSNet || isOffice2007 )
                {
                    appearance.ThemedElementAlpha = Alpha.Transparent;

                    // and make sure that we don't consider this property again
                    requestedProps &= ~AppearancePropFlags.ThemedElementAlpha;
                }
            }

            // Generic defaults finish the tab resolution.
            this.ResolveRemainingDefaults(ref appearance, ref requestedProps);
		}
        #endregion ResolveTabAppearance

		#region ResolveSlidingGroupAppearance

		/// <summary>
		/// Entry point for sliding group headers. It reads the active, hot and selected state, and
		/// does nothing for a null or disposed pane.
		/// </summary>
		internal void ResolveSlidingGroupAppearance ( ref AppearanceData appearance, 
													  ref AppearancePropFlags requestedProps, bool isButton )
		{
			if ( null == this.pane || this.pane.Disposed )
				return;

			bool isActive		= this.pane.IsActive;
			// Hot tracking is tested for the sliding group area, separately from the caption and
			// the tab.
			bool isHot			= this.pane.IsHotTracking( HotTrackPaneArea.SlidingGroup );
			
			TabManagerBase tabInfo = null;
			if ( null != this.pane && null != this.pane.Manager )
				tabInfo = this.pane.Manager.GetOwningTabInfo( this.pane );
			
			// Selection comes from the owning tab manager, just as for tabs.
			bool isSelected = tabInfo != null && tabInfo.SelectedTabItem == this.pane;

			this.ResolveSlidingGroupAppearance( ref appearance, ref requestedProps, isActive, isHot, 
													isSelected, isButton );
		}
		#endregion // ResolveSlidingGroupAppearance

		#region ResolveSlidingGroupAppearance

		/// <summary>
		/// Resolves a sliding group header or button in layers: hot, active, selected, normal
		/// sliding group, then general appearance. Centered text follows, with Office2007 button
		/// defaults, and generic defaults apply only to non-buttons.
		/// </summary>
		internal void ResolveSlidingGroupAppearance ( ref AppearanceData appearance, 
													  ref AppearancePropFlags requestedProps,
													  bool isActive, bool isHot, bool isSelected, bool isButton )
		{
			UltraDockManager manager    = this.pane.Manager;
            PaneSettings settings = this.pane.HasSettings ? this.pane.Settings : null;
            PaneSettings parentSettings = null != this.pane.Parent && this.pane.Parent.HasDefaultPaneSettings ? this.pane.Parent.DefaultPaneSettings : null;
            PaneSettings managerSettings = null != manager && manager.HasDefaultPaneSettings ? manager.DefaultPaneSettings : null;

			// Disabled hot tracking on the manager suppresses the hot layer.
			if ( null != manager && false == manager.HotTracking )
				isHot = false;

            Infragistics.Win.AppStyling.ResolutionOrderInfo order = Infragistics.Win.AppStyling.ComponentRole.GetResolutionOrderInfo( null != manager ? manager.ComponentRole : null );
            // The sliding group header role styles the state layers. The base role styles the
            // general appearance.
            Infragistics.Win.AppStyling.UIRole topUiRole = this.pane.UIRoleSlidingGroupHeader;
            Infragistics.Win.AppStyling.UIRole bottomUiRole = this.pane.UIRole;

			// Resolve HotSlidingGroupAppearance if hot
			//
			if ( isHot )
			{
                // Hot sliding group appearances are merged first, so they win over the active and
                // selected ones.
                if ( order.UseStyleBefore )
                    topUiRole.ResolveAppearance( ref appearance, ref requestedProps, RoleState.HotTracking );

				// resolve against settings
                //
                if ( order.UseControlInfo )
                {
                    if (null != settings && settings.HasHotTrackingSlidingGroupAppearance)
                        settings.HotTrackingSlidingGroupAppearance.MergeData(ref appearance, ref requestedProps);

                    // resolve against default parent settings
                    //
                    if (null != parentSettings && parentSettings.HasHotTrackingSlidingGroupAppearance)
                        parentSettings.HotTrackingSlidingGroupAppearance.MergeData(ref appearance, ref requestedProps);

                    // resolve against default  settings
                    //
                    if (null != managerSettings && managerSettings.HasHotTrackingSlidingGroupAppearance)
                        managerSettings.HotTrackingSlidingGroupAppearance.MergeData(ref appearance, ref requestedProps);
                }

                if ( order.UseStyleAfter )
                    topUiRole.ResolveAppearance( ref appearance, ref requestedProps, RoleState.HotTracking );
			}

			// The active layer uses ActiveSlidingGroupAppearance at all three levels.
			if ( isActive )
			{
                if ( order.UseStyleBefore )
                    topUiRole.ResolveAppearance( ref appearance, ref requestedProps, RoleState.Active );

                // resolve against settings
				//
                if ( order.UseControlInfo )
                {
                    if (null != settings && settings.HasActiveSlidingGroupAppearance)
                        settings.ActiveSlidingGroupAppearance.MergeData(ref appearance, ref requestedProps);

                    // resolve against default parent settings
                    //
                    if (null != parentSettings && parentSettings.HasActiveSlidingGroupAppearance)
                        parentSettings.ActiveSlidingGroupAppearance.MergeData(ref appearance, ref requestedProps);

                    // resolve against default  settings
                    //
                    if (null != managerSettings && managerSettings.HasActiveSlidingGroupAppearance)
                        managerSettings.ActiveSlidingGroupAppearance.MergeData(ref appearance, ref requestedProps);
                }

                if ( order.UseStyleAfter )
                    topUiRole.ResolveAppearance( ref appearance, ref requestedProps, RoleState.Active );
			}

			// The selected layer uses SelectedSlidingGroupAppearance at all three levels.
			if (isSelected)
			{
                if ( order.UseStyleBefore )
                    topUiRole.ResolveAppearance( ref appearance, ref requestedProps, RoleState.Selected );

                // resolve against settings
				//
                if ( order.UseControlInfo )
                {
                    if (null != settings && settings.HasSelectedSlidingGroupAppearance)
                        settings.SelectedSlidingGroupAppearance.MergeData(ref appearance, ref requestedProps);

                    // resolve against default parent settings
                    //
                    if (null != parentSettings && parentSettings.HasSelectedSlidingGroupAppearance)
                        parentSettings.SelectedSlidingGroupAppearance.MergeData(ref appearance, ref requestedProps);

                    // resolve against default  settings
                    //
                    if (null != managerSettings && managerSettings.HasSelectedSlidingGroupAppearance)
                        managerSettings.SelectedSlidingGroupAppearance.MergeData(ref appearance, ref requestedProps);
                }

                if ( order.UseStyleAfter )
                    topUiRole.ResolveAppearance( ref appearance, ref requestedProps, RoleState.Selected );
			}

            // The normal sliding group layer fills whatever the state layers left.
            if ( order.UseStyleBefore )
                topUiRole.ResolveAppearance( ref appearance, ref requestedProps, RoleState.Normal );

			// resolve against sliding group appearance
			//
			if ( order.UseControlInfo )
			{
				if ( null != settings && settings.HasSlidingGroupAppearance )
					settings.SlidingGroupAppearance.MergeData( ref appearance, ref requestedProps );

				// resolve against default parent settings
				//
				if ( null != parentSettings && parentSettings.HasSlidingGroupAppearance )
					parentSettings.SlidingGroupAppearance.MergeData( ref appearance, ref requestedProps );

				// resolve against default  settings
				//
				if ( null != managerSettings && managerSettings.HasSlidingGroupAppearance )
					managerSettings.SlidingGroupAppearance.MergeData( ref appearance, ref requestedProps );
			}

            if ( order.UseStyleAfter )
                topUiRole.ResolveAppearance( ref appearance, ref requestedProps, RoleState.Normal );

            // The general appearance uses the same three levels and base role as everywhere else.
            if ( order.UseStyleBefore )
                bottomUiRole.ResolveAppearance( ref appearance, ref requestedProps, RoleState.Normal );

			// resolve against appearance object
			//
			if ( order.UseControlInfo )
			{
				if ( null != settings && settings.HasAppearance )
					settings.Appearance.MergeData( ref appearance, ref requestedProps );

				// resolve against default parent settings
				//
				if ( null != parentSettings && parentSettings.HasAppearance )
					parentSettings.Appearance.MergeData( ref appearance, ref requestedProps );

				// resolve against default  settings
				//
				if ( null != managerSettings && managerSettings.HasAppearance )
					managerSettings.Appearance.MergeData( ref appearance, ref requestedProps );
			}

            if ( order.UseStyleAfter )
                bottomUiRole.ResolveAppearance( ref appearance, ref requestedProps, RoleState.Normal );

            // Default to center, this is the standard behavior
			//
			if ( !appearance.HasPropertyBeenSet( AppearancePropFlags.TextHAlign ) &&
				( requestedProps & AppearancePropFlags.TextHAlign ) == AppearancePropFlags.TextHAlign )
			{
				appearance.TextHAlign = Infragistics.Win.HAlign.Center;
				requestedProps &= ~AppearancePropFlags.TextHAlign;
			}

			// Default to center, this is the standard behavior
			//
			if ( !appearance.HasPropertyBeenSet( AppearancePropFlags.TextVAlign ) &&
				( requestedProps & AppearancePropFlags.TextVAlign ) == AppearancePropFlags.TextVAlign )
			{
				appearance.TextVAlign = Infragistics.Win.VAlign.Middle;
				requestedProps &= ~AppearancePropFlags.TextVAlign;
			}

			// When the parent group requests Office2007 sliding buttons and a button is being
			// resolved, glass gradients and a highlight border are supplied.
			if ( isButton && this.pane.HasParent 
				&& Infragistics.Win.UIElementButtonStyle.Office2007 ==
				this.pane.ParentGroupSettingsResolved.SlidingGroupButtonStyle )
			{
				Office2007ColorTable color = Office2007ColorTable.Colors;

				if ( ( 0 != ( requestedProps & AppearancePropFlags.BackGradientStyle ) )
					&& ! appearance.HasPropertyBeenSet( AppearancePropFlags.BackGradientStyle ) )
				{
					// A horizontal sliding orientation uses a top-half glass gradient, and any
					// other orientation uses the left-half one.
					if ( Infragistics.Win.UltraWinDock.DefaultableOrientation.Horizontal == 
						this.pane.ParentGroupSettingsResolved.SlidingGroupOrientation )
					{
						appearance.BackGradientStyle = GradientStyle.GlassTop50;
					}
					else
					{
						appearance.BackGradientStyle = GradientStyle.GlassLeft50;
					}

					requestedProps &= ~AppearancePropFlags.BackGradientStyle;
				}

				// The highlight border is given only when the button is not hot, so a hot button's
				// border stays unresolved here.
				if ( ( 0 != ( requestedProps & AppearancePropFlags.BorderColor ) )
					&& ! appearance.HasPropertyBeenSet( AppearancePropFlags.BorderColor )
					&& ! isHot )
				{
					appearance.BorderColor = color.ScrollBarButtonHighlightBorderColor;
					requestedProps &= ~AppearancePropFlags.BorderColor;
				}

				if ( ( 0 != ( requestedProps & AppearancePropFlags.ForeColor ) )
					&& ! appearance.HasPropertyBeenSet( AppearancePropFlags.ForeColor ) )
				{
					appearance.ForeColor = System.Drawing.SystemColors.ControlText;
					requestedProps &= ~AppearancePropFlags.ForeColor;
				}
			}

			// Buttons skip ResolveRemainingDefaults, so their other requested flags are left for
			// the caller.
			if ( ! isButton )
                this.ResolveRemainingDefaults( ref appearance, ref requestedProps );
		}
		#endregion // ResolveSlidingGroupAppearance

		#region AdjustAppearancePropertiesForTabOrientation

        /// <summary>
        /// Chooses the gradient direction and color order for a tab so that the gradient runs away
        /// from the edge the tab is attached to. It then fills BackColor, BackColor2 and
        /// BackGradientStyle only where they are requested and still unset.
        /// </summary>
        internal void AdjustAppearancePropertiesForTabOrientation(Color topColor,
                                                                    Color bottomColor,
                                                                    ref AppearanceData appearance,
                                                                    ref AppearancePropFlags requestedProps)
		{
            // A horizontal pinned tab outside Office2007 reaches the end with gradient None and
            // the colors in the order given.
            GradientStyle       gradientStyle   = GradientStyle.None;
            Color               color1          = topColor;
            Color               color2          = bottomColor;
			DockedLocation		location		= this.pane.DockAreaPane.DockedLocation;
			GroupSettingsResolved settings		= this.pane.ParentGroupSettingsResolved;
			Location			captionLocation		
												= settings.CaptionLocation;
			bool				isVertical			
												= captionLocation == Location.Left 
												|| captionLocation == Location.Right;
			WindowStyle			windowStyle	= this.pane.Manager != null ? this.pane.Manager.WindowStyleResolved : WindowStyle.Default;

			// Use the tab location rather than the caption location since the
			// caption may be on top while the tabs are on the side.
			//
			Location locationVert = settings.TabLocation;
			// Selection is looked up again here, because it changes the Office2007 gradient
			// choice.
			TabManagerBase tabInfo = this.pane.Manager.GetOwningTabInfo( this.pane );
			bool isSelected = tabInfo != null && tabInfo.SelectedTabItem == this.pane;

			// Office2007 tabs follow the tab location. Selected tabs get a plain gradient.
			// Unselected tabs under the Black color scheme get a 20 glass gradient toward that
			// edge. Other schemes use the plain gradient.
			if ( WindowStyle.Office2007 == windowStyle )
			{
				switch ( locationVert )
				{
					case Location.Left:
					{
						if ( isSelected )
							gradientStyle = GradientStyle.Horizontal;
						else if ( Infragistics.Win.Office2007ColorTable.ColorSchemeResolved == Office2007ColorScheme.Black )
							gradientStyle = GradientStyle.GlassLeft20;
						else
							gradientStyle = GradientStyle.Horizontal;

						// Left and Top keep the colors in the order given. Right and Bottom swap
						// them, so the first color always lies at the same relative position to
						// the tab edge.
						color1 = topColor; 
						color2 = bottomColor;
						break;
					}
					case Location.Right:
					{
						if ( isSelected )
							gradientStyle = GradientStyle.Horizontal;
						else if ( Infragistics.Win.Office2007ColorTable.ColorSchemeResolved == Office2007ColorScheme.Black )
							gradientStyle = GradientStyle.GlassRight20;
						else
							gradientStyle = GradientStyle.Horizontal;

						// Right tabs swap the colors: bottomColor becomes the first color.
						color1 = bottomColor; 
						color2 = topColor;
						break;
					}
					case Location.Top:
					{
						if ( isSelected )
							gradientStyle = GradientStyle.Vertical;
						else if ( Infragistics.Win.Office2007ColorTable.ColorSchemeResolved == Office2007ColorScheme.Black )
							gradientStyle = GradientStyle.GlassTop20;
						else
							gradientStyle = GradientStyle.Vertical;
						
						color1 = topColor;
						color2 = bottomColor;
						break;
					}
					case Location.Bottom:
					{
						if ( isSelected )
							gradientStyle = GradientStyle.Vertical;
						else if ( Infragistics.Win.Office2007ColorTable.ColorSchemeResolved == Office2007ColorScheme.Black )
							gradientStyle = GradientStyle.GlassBottom20;
						else
							gradientStyle = GradientStyle.Vertical;

						// Bottom tabs swap the colors in the same way as right tabs.
						color1 = bottomColor;
						color2 = topColor;
						break;
					}
					default:
						break;
				}
			}
			else
			{
				// For other styles, unpinned tabs follow the docked edge of the dock area.
				// Example: a pane unpinned from the right edge gets a Horizontal gradient from
				// bottomColor to topColor.
				if ( this.pane.IsUnpinned )
				{
					switch ( location )
					{
						// sliding group on the left has these settings
						case DockedLocation.DockedLeft:
						{
							gradientStyle = GradientStyle.Horizontal;
							color1 = topColor;
							color2 = bottomColor;
							break;
						}
						// sliding group on the right has these settings
						case DockedLocation.DockedRight:
						{
							gradientStyle = GradientStyle.Horizontal;
							color1 = bottomColor;
							color2 = topColor;
							break;
						}
						// sliding group on the top has these settings
						case DockedLocation.DockedTop:
						{
							gradientStyle = GradientStyle.Vertical;
							color1 = topColor;
							color2 = bottomColor;
							break;

						}
						// sliding group on the bottom has these settings
						case DockedLocation.DockedBottom:
						{
							gradientStyle = GradientStyle.Vertical;
							color1 = bottomColor;
							color2 = topColor;
							break;
						}
						default:
							break;
					}
				}
				else
				{
					// Pinned tabs change only when the caption is vertical. A left caption swaps
					// the colors, and a right caption keeps them.
					if (isVertical)
					{
						switch ( captionLocation )
						{
							case Location.Left:
							{
								// tabs on the left
								gradientStyle = GradientStyle.Horizontal;
								color1 = bottomColor;
								color2 = topColor;
								break;
							}
							case Location.Right:
							{
								// tabs on the right
								gradientStyle = GradientStyle.Horizontal;
								color1 = topColor;
								color2 = bottomColor;
								break;
							}
						}
					}
				}
			}

			// The results are applied only to requested properties that no earlier layer has set.
			if ( 0 != ( requestedProps & AppearancePropFlags.BackColor ) )
			{
				if ( ! appearance.HasPropertyBeenSet( AppearancePropFlags.BackColor ) )
				{
					appearance.BackColor = color1;
	                requestedProps &= ~AppearancePropFlags.BackColor;
				}
			}

			if ( 0 != ( requestedProps & AppearancePropFlags.BackColor2 ) )
			{
				if ( ! appearance.HasPropertyBeenSet( AppearancePropFlags.BackColor2 ) )
				{
					appearance.BackColor2 = color2;
	                requestedProps &= ~AppearancePropFlags.BackColor2;
				}
			}

			if ( 0 != ( requestedProps & AppearancePropFlags.BackGradientStyle ) )
			{
				if ( ! appearance.HasPropertyBeenSet( AppearancePropFlags.BackGradientStyle ) )
				{
					appearance.BackGradientStyle = gradientStyle;
	                requestedProps &= ~AppearancePropFlags.BackGradientStyle;
				}
			}
		}

        /// <summary>
        /// Chooses the caption gradient. Docked captions get a Vertical gradient from the first
        /// color to the second, or None under high contrast. Floating captions change the direction
        /// by caption location. The back colors and style are then filled where requested and
        /// unset.
        /// </summary>
        internal void AdjustAppearancePropertiesForCaptionLocation(DockedLocation dockedLocation,
                                                                    Color topColor,
                                                                    Color bottomColor,
                                                                    ref AppearanceData appearance,
                                                                    ref AppearancePropFlags requestedProps)
        {
            // High contrast disables the gradient for the docked case.
            GradientStyle gradientStyle = Infragistics.Win.Utilities.IsHighContrast ? GradientStyle.None : GradientStyle.Vertical;
            Color color1 = topColor;
            Color color2 = bottomColor;
            GroupSettingsResolved settings = this.pane.ParentGroupSettingsResolved;
            Location captionLocation = settings.CaptionLocation;
            bool isVertical = captionLocation == Location.Left || captionLocation == Location.Right;

            // floating captions get a gradient based on the caption location
            if (dockedLocation == DockedLocation.Floating)
            {
                // The floating rules depend on the window style and on whether the pane is
                // currently active.
                WindowStyle windowStyle = this.pane.Manager != null ? this.pane.Manager.WindowStyleResolved : WindowStyle.Default;
                bool paneIsActive = this.pane.IsActive;

                if (WindowStyle.Office2007 == windowStyle)
                {
                    // In high contrast mode don't paint the glass gradients.
                    //
                    if (Infragistics.Win.Utilities.IsHighContrast)
                    {
                        // High contrast also suppresses the Office2007 glass gradient on floating
                        // captions.
                        gradientStyle = GradientStyle.None;
                    }
                    else
                    {
                        switch (captionLocation)
                        {
                            case Location.Left:
                                if (paneIsActive)
                                {
                                    // Office2007 floating captions use a 50 glass gradient toward
                                    // the caption side, with the Bright variant while the pane is
                                    // active. Right and Bottom swap the colors.
                                    gradientStyle = GradientStyle.GlassLeft50Bright;
                                }
                                else
                                {
                                    gradientStyle = GradientStyle.GlassLeft50;
                                }
                                color1 = topColor;
                                color2 = bottomColor;
                                break;
                            case Location.Right:
                                if (paneIsActive)
                                {
                                    gradientStyle = GradientStyle.GlassRight50Bright;
                                }
                                else
                                {
                                    gradientStyle = GradientStyle.GlassRight50;
                                }
                                color1 = bottomColor;
                                color2 = topColor;
                                break;
                            case Location.Top:
                                if (paneIsActive)
                                {
                                    gradientStyle = GradientStyle.GlassTop50Bright;
                                }
                                else
                                {
                                    gradientStyle = GradientStyle.GlassTop50;
                                }
                                color1 = topColor;
                                color2 = bottomColor;
                                break;
                            case Location.Bottom:
                                if (paneIsActive)
                                {
                                    gradientStyle = GradientStyle.GlassBottom50Bright;
                                }
                                else
                                {
                                    gradientStyle = GradientStyle.GlassBottom50;
                                }
                                color1 = bottomColor;
                                color2 = topColor;
                                break;
                            default:
                                break;
                        }
                    }
                }
                else
                {
                    // Other styles' floating captions use a Horizontal gradient for left or right
                    // captions, and a Vertical one otherwise.
                    if (isVertical)
                        gradientStyle = GradientStyle.Horizontal;
                    else
                        gradientStyle = GradientStyle.Vertical;
                }
            }

            // The chosen values apply only to requested properties that are still unset, just as
            // in the tab helper.
            if (0 != (requestedProps & AppearancePropFlags.BackColor))
            {
                if (!appearance.HasPropertyBeenSet(AppearancePropFlags.BackColor))
                {
                    appearance.BackColor = color1;
                    requestedProps &= ~AppearancePropFlags.BackColor;
                }
            }

            if (0 != (requestedProps & AppearancePropFlags.BackColor2))
            {
                if (!appearance.HasPropertyBeenSet(AppearancePropFlags.BackColor2))
                {
                    appearance.BackColor2 = color2;
                    requestedProps &= ~AppearancePropFlags.BackColor2;
                }
            }

            if (0 != (requestedProps & AppearancePropFlags.BackGradientStyle))
            {
                if (!appearance.HasPropertyBeenSet(AppearancePropFlags.BackGradientStyle))
                {
                    appearance.BackGradientStyle = gradientStyle;
                    requestedProps &= ~AppearancePropFlags.BackGradientStyle;
                }
            }
        }

        #endregion // AdjustAppearancePropertiesForTabOrientation

		#region ResolveCaptionGrabHandleAppearance

		/// <summary>
		/// Resolves a caption grab handle. It picks a vertical or horizontal grab handle role and
		/// the matching settings appearances by caption orientation, and then defaults the colors.
		/// It does nothing for a null or disposed pane.
		/// </summary>
		internal void ResolveCaptionGrabHandleAppearance( ref AppearanceData appearance, 
														  ref AppearancePropFlags requestedProps )
		{
			if ( null == this.pane || this.pane.Disposed )
				return;

			PaneSettings		settings		= this.pane.HasSettings ? this.pane.Settings : null;
            PaneSettings parentSettings = null != this.pane.Parent && this.pane.Parent.HasDefaultPaneSettings ? this.pane.Parent.DefaultPaneSettings : null;
			UltraDockManager	manager			= this.pane.Manager;
            PaneSettings managerSettings = null != manager && this.pane.Manager.HasDefaultPaneSettings ? this.pane.Manager.DefaultPaneSettings : null;

            // A left or right caption selects the vertical role and the
            // VerticalCaptionGrabHandleAppearance. Any other location selects the horizontal ones.
            Location captionLocation = this.pane.CaptionLocation;
            bool isVertical = captionLocation == Location.Left 
                           || captionLocation == Location.Right;

            Infragistics.Win.AppStyling.ResolutionOrderInfo order;
            // StyleUtils.GetRole returns the role and its resolution order together, and the role
            // is used both before and after the settings.
            Infragistics.Win.AppStyling.UIRole topUiRole = StyleUtils.GetRole( this.pane, isVertical ? StyleUtils.Role.DockCaptionGrabHandleVert : StyleUtils.Role.DockCaptionGrabHandleHorz, out order );
            if ( order.UseStyleBefore )
                topUiRole.ResolveAppearance( ref appearance, ref requestedProps, RoleState.Normal );

			// resolve against settings
			//
			if ( order.UseControlInfo )
			{
				// Only the orientation-matching appearance is merged at each of the three levels.
				if ( isVertical )
				{
					if ( null != settings && settings.HasVerticalCaptionGrabHandleAppearance ) 
						settings.VerticalCaptionGrabHandleAppearance.MergeData( ref appearance, ref requestedProps );

					// resolve against default parent settings
					//
					if ( null != parentSettings && parentSettings.HasVerticalCaptionGrabHandleAppearance )
						parentSettings.VerticalCaptionGrabHandleAppearance.MergeData( ref appearance, ref requestedProps );

					// resolve against default  settings
					//
					if ( null != managerSettings && managerSettings.HasVerticalCaptionGrabHandleAppearance )
						managerSettings.VerticalCaptionGrabHandleAppearance.MergeData( ref appearance, ref requestedProps );
				}
				else
				{
					if ( null != settings && settings.HasHorizontalCaptionGrabHandleAppearance ) 
						settings.HorizontalCaptionGrabHandleAppearance.MergeData( ref appearance, ref requestedProps );

					// resolve against default parent settings
					//
					if ( null != parentSettings && parentSettings.HasHorizontalCaptionGrabHandleAppearance )
						parentSettings.HorizontalCaptionGrabHandleAppearance.MergeData( ref appearance, ref requestedProps );

					// resolve against default  settings
					//
					if ( null != managerSettings && managerSettings.HasHorizontalCaptionGrabHandleAppearance )
						managerSettings.HorizontalCaptionGrabHandleAppearance.MergeData( ref appearance, ref requestedProps );
				}
			}

			if ( order.UseStyleAfter )
				topUiRole.ResolveAppearance( ref appearance, ref requestedProps, RoleState.Normal );
 
			// if there's no backcolor then default to transparent
			//
			if ( ( requestedProps & AppearancePropFlags.BackColor ) == AppearancePropFlags.BackColor )
			{
				// Unlike the other resolvers, these final defaults test only the requested bit,
				// not HasPropertyBeenSet. A remaining BackColor request becomes transparent.
				appearance.BackColor = System.Drawing.Color.Transparent;
				requestedProps &= ~AppearancePropFlags.BackColor;
			}

			// if there's no forecolor then we need to set it to the system colors
			//
			if ( ( requestedProps & AppearancePropFlags.ForeColor ) == AppearancePropFlags.ForeColor )
			{
				// A remaining ForeColor request becomes ControlDark. No other defaults are
				// applied, and ResolveRemainingDefaults is not called.
				appearance.ForeColor = System.Drawing.SystemColors.ControlDark;
				requestedProps &= ~AppearancePropFlags.ForeColor;
			}
 		}
		#endregion // ResolveCaptionGrabHandleAppearance
    }
}
