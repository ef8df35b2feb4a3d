using System;
using System.Collections;
using System.ComponentModel;
using System.ComponentModel.Design.Serialization;
using System.Diagnostics;
using System.IO;
using System.Drawing;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using System.Drawing.Design;
using System.Collections.Generic;
using System.Configuration;
using System.Runtime.Serialization;

using Infragistics.Win.AppStyling;
using Infragistics.Win.UltraWinDock.Design;
using Infragistics.Shared;

namespace Infragistics.Win.UltraWinDock
{
	/// <summary>
	/// A component that provides the docking capabilities of DockableControlPane objects.
	/// </summary>
	public partial class UltraDockManager : UltraComponentControlManagerBase, IUltraLicensedComponent, ISupportInitialize, ISerializable, IDeserializationCallback, IImageListProvider, IPersistComponentSettings
	{
		internal Image GetPaneButtonImage( PaneButton button, DockablePaneBase pane )
		{
			PaneButtonImage paneButtonImage;
			string resourceName;

			switch ( button )
			{
				case PaneButton.Maximize:
					// Uses the resolved maximized state, so the button shows Restore or the inward
					// VC arrow whenever the pane is shown maximized.
					if (pane.MaximizedResolved)
					{
						if (IsVCStyleCaption)
						{
							paneButtonImage = pane.HasVerticalCaption ? PaneButtonImage.VCExpandRight : PaneButtonImage.VCExpandDown;
							resourceName = "ExpandButtonVC.ico";
						}
						else
						{
							paneButtonImage = PaneButtonImage.Restore;
							resourceName = "RestoreButton.ico";
						}
					}
					else
					{
						if (IsVCStyleCaption)
						{
							paneButtonImage = pane.HasVerticalCaption ? PaneButtonImage.VCExpandLeft : PaneButtonImage.VCExpandUp;
							resourceName = "ExpandButtonVC.ico";
						}
						else
						{
							paneButtonImage = PaneButtonImage.Maximize;
							resourceName = "MaximizeButton.ico";
						}
					}

					break;
				case PaneButton.Minimize:
                    // In VC caption style the minimize button always shows the collapse arrow and
                    // ignores the minimized state, unlike the style role chosen in
                    // GetPaneButtonRole.
                    if (IsVCStyleCaption)
					{
						paneButtonImage = pane.HasVerticalCaption ? PaneButtonImage.VCExpandLeft : PaneButtonImage.VCExpandUp;
						resourceName = "ExpandButtonVC.ico";
					}
					else if (pane.Minimized)
					{
						paneButtonImage = PaneButtonImage.Restore;
						resourceName = "RestoreButton.ico";
					}
					else
					{
						paneButtonImage = PaneButtonImage.Minimize;
						resourceName = "MinimizeButton.ico";
					}
					break;
				case PaneButton.Pin:
					if (pane.IsUnpinned)
					{
						paneButtonImage = PaneButtonImage.Unpin;
						resourceName = "UnpinButton.ico";
					}
					else
					{
						paneButtonImage = PaneButtonImage.Pin;
						resourceName = "PinButton.ico";
					}
					break;
				// Unlisted buttons get the close image. In C# the position of default among the
				// cases does not matter, so Menu still reaches its own case.
				default:
					if (IsVCStyleCaption)
					{
						paneButtonImage = PaneButtonImage.VCClose;
						resourceName = "CloseButtonVC.ico";
					}
					else
					{
						paneButtonImage = PaneButtonImage.Close;
                        // The XP close icon is used only when the XP flag is set and themes are
                        // supported, applied to the application's controls, and currently active.
                        // Otherwise the plain icon is used.
                        if (isXP && Infragistics.Win.XPThemes.ThemesSupported && Infragistics.Win.XPThemes.AppControlsThemeThemed && Infragistics.Win.XPThemes.IsThemeActive)
							resourceName = "CloseButtonXP.ico";
						else
							resourceName = "CloseButton.ico";
					}
					break;
				case PaneButton.Menu:
					paneButtonImage = PaneButtonImage.Menu;
					resourceName = "MenuButton.ico";
					break;
			}

			// The enum value doubles as the cache slot, so each PaneButtonImage maps to exactly
			// one cached image whichever resource it came from.
			int imageIndex = (int)paneButtonImage;
			if ( this.paneButtonImages == null )
			{
				// The cache is sized to the number of enum members, so every PaneButtonImage value
				// used as an index must lie in the range 0 to that count minus 1.
				int len = System.Enum.GetValues( typeof( PaneButtonImage ) ).Length;
				this.paneButtonImages = new Image[len];
				this.paneButtonImageStreams = new System.IO.Stream[len];
			}

			if ( this.paneButtonImages[imageIndex] == null )
			{
				System.IO.Stream stream = typeof( UltraDockManager ).Module.Assembly.GetManifestResourceStream( typeof( UltraDockManager ), resourceName );
				// The stream is kept and not disposed, because GDI+ needs the source stream to
				// stay open for as long as an image made by Image.FromStream is in use.
				this.paneButtonImageStreams[imageIndex] = stream;
				// A button image missing from the resources is shown as a blank placeholder.
				this.paneButtonImages[imageIndex] = stream != null ? Image.FromStream( stream ) : new Bitmap( 16, 16 );

				// All four VC expand images come from the same icon. VCExpandUp uses it as loaded,
				// and the others are rotated or flipped once here, before caching, so a cached
				// image is never rotated twice.
				switch ( paneButtonImage )
				{
					case PaneButtonImage.VCExpandUp:
                        break;
					case PaneButtonImage.VCExpandDown:
						this.paneButtonImages[imageIndex].RotateFlip( RotateFlipType.Rotate180FlipX );
						break;
					case PaneButtonImage.VCExpandLeft:
						this.paneButtonImages[imageIndex].RotateFlip( RotateFlipType.Rotate90FlipX );
						break;
					case PaneButtonImage.VCExpandRight:
						this.paneButtonImages[imageIndex].RotateFlip( RotateFlipType.Rotate90FlipNone );
						break;
				}
			}

			return this.paneButtonImages[imageIndex];
		}

		internal UIRole GetPaneButtonRole( PaneButton button, DockablePaneBase pane )
		{
			StyleUtils.Role roleName;

			switch ( button )
			{
				case PaneButton.Maximize:
					if (pane.MaximizedResolved)
						roleName = StyleUtils.Role.PaneCaptionButtonRestore;
					else
						roleName = StyleUtils.Role.PaneCaptionButtonMax;
					break;
				case PaneButton.Minimize:
					if (pane.Minimized)
						roleName = StyleUtils.Role.PaneCaptionButtonRestore;
					else
						roleName = StyleUtils.Role.PaneCaptionButtonMin;
					break;
				case PaneButton.Pin:
					if (pane.IsUnpinned)
						roleName = StyleUtils.Role.PaneCaptionButtonUnpin;
					else
						roleName = StyleUtils.Role.PaneCaptionButtonPin;
					break;
				// Unlisted buttons fall back to the close role, the same fallback as
				// GetPaneButtonImage.
				default:
					roleName = StyleUtils.Role.PaneCaptionButtonClose;
					break;

				case PaneButton.Menu:
					roleName = StyleUtils.Role.PaneCaptionButtonMenu;
					break;
			}

			return StyleUtils.GetRole( this, roleName );
		}
    
		internal void RepositionPane(DockablePaneBase paneToReposition, DockableGroupPane newParent, int index, bool flatten, bool removeUnused)
		{
			this.RepositionPane( paneToReposition, newParent, index, flatten, removeUnused, false );
		}

		/// <summary>
		/// Returns the group that received the pane. When a dock area is moved without flattening,
		/// this is the new wrapper group; otherwise it is the result of MovePanes, which is null if
		/// the pane was skipped as hidden.
		/// </summary>
		internal DockableGroupPane RepositionPane( DockablePaneBase paneToReposition, DockableGroupPane newParent, int index, bool flatten, bool removeUnused, bool includeHiddenPanes )
		{
			// First check to see if the pane to move is a DockArea and if we are not
			// trying to flatten it.  If so, we need to create a group and move the dock area contents
			// under that before we actually move them.
			if ( paneToReposition is DockAreaPane && !flatten )
			{
				// The wrapper takes all settings from the dock area, so the area's layout survives
				// once it becomes a nested group.
				DockableGroupPane resultingGroup = new DockableGroupPane();
				resultingGroup.InitializeFrom( paneToReposition, PropertyCategories.All );

				DockAreaPane oldDockArea = (DockAreaPane)paneToReposition;

				// Add the new group pane
				newParent.Panes.Insert( resultingGroup, index );

				// Loop downwards because the MovePanes will remove the child panes from the 
				// original parent pane.
				for ( int i = oldDockArea.Panes.Count - 1; i >= 0; i-- )
				{
					DockablePaneBase passedPane = oldDockArea.Panes[i];

					// Each child is inserted at index 0 while reading from the end, so the
					// original order is rebuilt.
					this.MovePanes( passedPane, resultingGroup, 0, false, includeHiddenPanes );
				}
				newParent = resultingGroup;
			}
			else
			{
				newParent = this.MovePanes( paneToReposition, newParent, index, flatten, includeHiddenPanes );
			}

			if ( removeUnused )
			{
				this.RemoveUnreferencedDockAreas();
			}
			return newParent;
		}
		#region MovePanes

		internal DockableGroupPane MovePanes( DockablePaneBase pane, DockableGroupPane newParent, int index, bool flatten )
		{
			return this.MovePanes( pane, newParent, index, flatten, false );
		}

		/// <summary>
		/// Moves pane under newParent at index. An index of -1 keeps the pane's current index in
		/// its old parent, or falls back to 0. Hidden panes are skipped (returning null) unless
		/// includeHiddenPanes is set.
		/// </summary>
		private DockableGroupPane MovePanes( DockablePaneBase pane, DockableGroupPane newParent, int index, bool flatten, bool includeHiddenPanes )
		{
			DockableGroupPane greturnPane = newParent;

			// Do not move the pane if it is not visible.
			if ( ! includeHiddenPanes )
			{
				if ( pane.Closed || pane.IsUnpinned )
					return null;
			}

			// Do not move the MdiChild panes if they are not visible.
			if(!includeHiddenPanes && pane is DockableControlPane && (pane as DockableControlPane).IsMdiChild)
				return null;

			Size oldPaneSize = pane.DisplaySize;
			
			// These values must be captured before the pane is removed from its old parent,
			// because removal changes its dock area, size and state.
			bool wasFloatingFromAreaPane = ( pane.DockAreaPane != null && pane.DockedState == DockedState.Floating );
			
			DockableGroupPane oldParentFloating = pane.ParentFloating;

			// Remove the pane from the old parent
			if ( pane.Parent != null && pane is DockableControlPane )
			{
				// Set a flag that this pane is in the middle of being repositioned.  This
				// will prevent a dock area from being removed til the pane is reparented.
				pane.IsBeingRepositioned = true;

				if ( index == -1 )
					index = pane.Parent.Panes.IndexOf( pane );

				pane.Parent.Panes.Remove( pane );

				// Reset the flag that this pane is in the middle of being repositioned.
				// This allows a dock area to be removed if it no longer contains control panes.
				pane.IsBeingRepositioned = false;
			}

			// Bug 1672 - Autoflip issue
			// Bugfix for void indexes
			if ( index == -1 )
				index = 0;

			if ( pane is DockableControlPane )
			{
				newParent.Panes.Insert( pane, index );

				// Bug 6088 - Incorrect child pane sizes.  Yet another gesture bug - when we created
				// the floating area, we were not re-assigning the size of the control pane
				// once we removed it from the DockAreaPane.  As a result, when the control
				// pane was re-added, its size was being adjusted to be the original size minus
				// some factor involving the borders.  NOW, we should use the oldPaneSize to
				// reset the control pane size after adding it back into the floating area.
				//
				if ( wasFloatingFromAreaPane )
				{
					// Restores the floating parent link and the size measured before the move, so
					// the floating group is not shrunk by border adjustments when the pane is
					// re-added.
					if ( pane.DockAreaPane != null && pane.DockAreaPane.DockedState == DockedState.Docked )
					{
						pane.Parent.SetParentFloating( oldParentFloating );
						oldParentFloating.Size = oldPaneSize;
					}
				}
			}
			else if ( pane is DockableGroupPane &&
				( (DockableGroupPane)pane ).HasChildControlPane( true ) )
			{
				// For the case where the pane is a group pane that contains control panes.
				DockableGroupPane originalGroupPane;
				DockableGroupPane newGroupPane;

				// With flatten, the group's children go straight into newParent and the group
				// itself is left behind. Without it, a clone of the group is inserted and the
				// children move into the clone.
				if ( flatten ) // Means this is a CUT operation
				{
					originalGroupPane = (DockableGroupPane)pane;
					newGroupPane = newParent;
				}
				else // Means this is a COPY operation
				{
					originalGroupPane = (DockableGroupPane)pane;
					newGroupPane = ( pane as ICloneable ).Clone() as DockableGroupPane;
					newGroupPane.AutomaticallyGenerated = true;

					newParent.Panes.Insert( newGroupPane, index );

					// Update the ControlPane floating/docked references
					foreach ( DockableControlPane controlPane in this.ControlPanes )
					{
						if ( controlPane.ParentFloating == originalGroupPane )
						{
							controlPane.SetParentFloating( newGroupPane );
						}
						if ( controlPane.ParentDocked == originalGroupPane )
						{
							controlPane.SetParentDocked( newGroupPane );
						}
					}
				}
				
				// Recursively move any panes contained within the group pane.  Loop backward
				// because the MovePanes routine will actually remove the pane panes from the
				// group pane if it isn't flattening the pane.
				for ( int i = originalGroupPane.Panes.Count - 1; i >= 0; i-- )
				{
					DockablePaneBase panePane = originalGroupPane.Panes[i];

					// Each child is inserted at index 0 while reading from the end, so the
					// original order is rebuilt.
					this.MovePanes( panePane, newGroupPane, 0, flatten, includeHiddenPanes );
				}
				greturnPane = newGroupPane;
			}
			return greturnPane;
		}
		#endregion // MovePanes

		#region TogglePanes
		private void TogglePanes( DockablePaneBase pane, bool floatPane )
		{
			// Do not expand panes that are closed or unpinned
			if ( pane.Closed || pane.IsUnpinned )
				return;

			// Only the outermost call suspends and resumes layout, so recursive calls do not
			// resume layout early.
			bool originallySuspended = this.IsLayoutSuspended;
			if ( !originallySuspended )
				this.SuspendLayout();

			// We only want the DockableControlPane's VisibleChanged event to fire
			// once. So, we need to suspend it until the TogglePanes operation is over
			this.SuspendIsInViewEvents();
			try
			{
				if ( pane is DockableGroupPane )
				{
					if ( floatPane && ( (DockableGroupPane)pane ).HasControlPaneWithDockedParent
						||
						!floatPane && ( (DockableGroupPane)pane ).HasControlPaneWithFloatingParent )
					{
						int offset = 0;

						// Work in reverse order because the MovePanes call will actually remove
						// the pane from its parent
						for ( int i = ( (DockableGroupPane)pane ).Panes.Count - 1; i >= 0; i-- )
						{
							// Read at a running offset instead of i, because toggling a control
							// pane removes it from this group and shifts the rest forward. A
							// nested group pane is not removed, so the offset steps past it. For
							// example, with children [control, group, control], the loop reads 0,
							// 0, then 1.
							DockablePaneBase panePane = ( (DockableGroupPane)pane ).Panes[ offset ];

							// If we are expanding a group pane and it has another
							// group pane in its collection then need to move back
							// one position since we want to expand all the controls
							// not just the children of a designated group
							if ( panePane is DockableGroupPane ) 
								offset++;
						
							this.TogglePanes( panePane, floatPane );
						}
					}
				}
				else if ( pane is DockableControlPane )
				{
					// A control pane moves back to its remembered floating or docked parent at the
					// index stored earlier. Panes with no such parent stay where they are.
					if ( floatPane && pane.ParentFloating != null )
						this.MovePanes( pane, pane.ParentFloating, 
							pane.ParentFloatingIndex, false );
					else if ( !floatPane && pane.ParentDocked != null )
					{	
						// The display size is captured before docking and stored as the parent's
						// floating size, so floating again restores the same size.
						Size oldSize = pane.DisplaySize;
						this.MovePanes( pane, pane.ParentDocked, 
							pane.ParentDockedIndex, false );
						pane.Parent.FloatingSize = oldSize;
					}
				}

				if ( !originallySuspended )
					this.ResumeLayout();
			}
			finally
			{
			    // State that we are no longer suspending the firing of 
			    // DockableControlPanes' VisibleChange event.
				this.ResumeIsInViewEvents(true);
			}
		}
		#endregion // TogglePanes

		#region DoesPaneHaveFloatingParent
		/// <summary>
		/// Compares against the pane itself returning false, so a pane never counts as sharing a
		/// floating parent with itself.
		/// </summary>
		private bool DoesPaneHaveFloatingParent( DockablePaneBase paneToCheck, object pane )
		{
			// We don't want to compare a pane with itself.
			if ( paneToCheck == pane )
				return false;

			return ( paneToCheck.ParentFloating == ( (DockablePaneBase)pane ).ParentFloating );
		}
		#endregion // DoesPaneHaveFloatingParent

		#region FloatPane
		/// <summary>
		/// Floats pane into bounds. When toggleState is set and the pane has a remembered floating
		/// parent, it returns there. Otherwise a new floating dock area is created at bounds.
		/// </summary>
		internal void FloatPane( DockablePaneBase pane, bool toggleState, Rectangle bounds )
		{
			// Bug 1739 - Made the check for closed and unpinned panes
			// at the front since that's all we should allow to be floated.
			if ( pane.Closed || pane.IsUnpinned )
				return;

			// A pane that is floated stops being an MDI child, because MovePanes skips MDI child
			// panes.
			if(pane is DockableControlPane && (pane as DockableControlPane).IsMdiChild)
                (pane as DockableControlPane).IsMdiChild = false;
				

			DockableGroupPane groupPane = pane as DockableGroupPane;
			
			// Indexes are stored before any move, so a later toggle can return the pane to the
			// same positions.
			pane.StoreCurrentIndexes();

			// A group with no control pane (counting nested ones) has nothing to show in a
			// floating window.
			if ( groupPane != null && !groupPane.HasChildControlPane( true ) )
				throw new NotSupportedException( Shared.SR.GetString( "LE_V2_Exception_47" ) );

			// Check to see if we need to expand the panes before
			// creating a new float with them.
			if ( toggleState &&				//feature #15
				groupPane != null &&
				!groupPane.HasControlPaneWithFloatingParent )
			{
				toggleState = false;
			}

			if ( pane.ParentFloating == null )
				toggleState = false;

			// Bug 6488 - Performance issue with out-of-view floating windows.  We can prevent them
			// from ever being drawn while they're transforming.  But, we need the DockableControlPane.IsVisibleInUI
			// property to be valid later in the code, so let's delay state updates over to the DockableControlPane's
			// until we're done
			//
			this.SuspendIsInViewEvents();
			try
			{
				if ( toggleState )
				{
					DockAreaPane dockArea = pane as DockAreaPane;

					// Children whose floating parent sits in the same floating window as the
					// area's own floating parent must be toggled in floating-index order. Moving
					// them straight to dgp would lose their nesting.
					if ( dockArea != null && dockArea.ParentFloating != null )
					{
						DockableGroupPane dgp = dockArea.ParentFloating;

						// Panes whose floating parent lives in the same floating window are
						// toggled afterwards; all others are moved straight to the floating parent.
						List<DockablePaneBase> nestedPanes = new List<DockablePaneBase>();

						for ( int i = dockArea.Panes.Count - 1; i >= 0; i-- )
						{
							DockablePaneBase currPane = dockArea.Panes[ i ];
							DockableGroupPane currParentFloating = currPane.ParentFloating;

							if ( currParentFloating != null && currParentFloating.TopLevelParent == dgp.TopLevelParent )
								nestedPanes.Add( currPane );
							else
								this.MovePanes( currPane, dgp, 0, false );
						}

						// Process the nested panes in the order of their floating index.
						nestedPanes.Sort( new Comparison<DockablePaneBase>( delegate( DockablePaneBase a, DockablePaneBase b )
						{
							// Sorts ascending by floating index, so lower indexes are reinserted
							// first and later inserts land at their intended positions.
							return a.ParentFloatingIndex - b.ParentFloatingIndex;
						}) );

						for ( int i = 0; i < nestedPanes.Count; i++ )
						{
							this.TogglePanes( nestedPanes[ i ], true );
						}
					}
					else
					{
						this.TogglePanes( pane, true );
					}
				}

				// If we are not actually expanding the existing group pane,
				// then need to create a new root group to store the float in its
				// own floating window.
				if ( !toggleState || 
					( groupPane != null &&
					groupPane.HasControlPaneWithoutFloatingParent ) )
				{
					DockAreaPane newDockPane;
					if ( groupPane != null )
					{
						newDockPane = new DockAreaPane( DockedLocation.Floating, this );

						// Hook the new group pane up to the same key as the existing
						// floated area
						newDockPane.InitializeFrom( pane, PropertyCategories.All );
						newDockPane.AutomaticallyGenerated = true;

						// Add all of the control panes - including the expansion group and its relatives,
						// to the new area....  They will be linked to any old group peers...
						for ( int i = groupPane.Panes.Count - 1; i >= 0; i-- )
						{
							DockablePaneBase p = groupPane.Panes[ i ];
							this.MovePanes( p, newDockPane, 0, false );
						}
					}
					else
					{
						newDockPane = new DockAreaPane( DockedLocation.Floating, this );
						newDockPane.AutomaticallyGenerated = true;
						
						// Hook up this pane to itself and the floating collection
						if ( pane.Parent != null )
							newDockPane.InitializeFrom( pane.Parent, PropertyCategories.All );

						this.MovePanes( pane, newDockPane, 0, false );
					}

					newDockPane.FloatingLocation = bounds.Location;
					newDockPane.Size = bounds.Size;
					// The area is added only after its location and size are set, so it is first
					// shown with the requested bounds.
					this.DockAreas.Add( newDockPane );
				}
				else
				{
					pane.Size = bounds.Size;
				}
				// Moves can leave empty groups and areas behind. These are cleaned up before the
				// IsInView events resume.
				this.RemoveUnreferencedDockAreas();

			}
			finally
			{
                // We are able to stop suspending the propagation of PaneVisibleChanged to
                // the DockableControlPanes' VisbleChanged event.
				this.ResumeIsInViewEvents(true);
			}
		}
		#endregion // FloatPane

		#region DockPane
		/// <summary>
		/// Docks pane on side as a new dock area inserted at index, and returns that area. Unlike
		/// the toggle overload, closed or unpinned panes are not filtered out first.
		/// </summary>
		internal DockAreaPane DockPane( DockablePaneBase pane, DockedSide side, int index, System.Drawing.Size size )
		{
			// Holds the new pane to add to the dock areas collection
			DockAreaPane newDockPane = null;
			DockableGroupPane groupPane = pane as DockableGroupPane;

			DockedLocation dockedLocation = DockAreaPane.DockedSideToDockedLocation( side );

			pane.StoreCurrentIndexes();

			// Bug 6520 - Controlbox disappears after dock.  When we transform the floating window into a dock area,
			// we were leaving the control box visible.  This needs to happen after we cancel the suspend because
			// the control visiblity calculation happens at the time of that call.
			//
			this.SuspendIsInViewEvents();
			try
			{
				// Need to create a new root group to store the float in its own docked area
				if ( groupPane != null )
				{
					newDockPane = new DockAreaPane( dockedLocation, this );

					// Hook the new group pane up to the same key as the existing
					// floated area
					newDockPane.InitializeFrom( pane, PropertyCategories.All );
					newDockPane.AutomaticallyGenerated = true;

					// Add all of the control panes - including the expansion group and its relatives,
					// to the new area....  They will be linked to any old group peers...
					for ( int i = groupPane.Panes.Count - 1; i >= 0; i-- )
					{
						DockablePaneBase p = groupPane.Panes[ i ];
						this.MovePanes( p, newDockPane, 0, false );
					}
				}
				else
				{
					newDockPane = new DockAreaPane( dockedLocation, this );
					newDockPane.AutomaticallyGenerated = true;

					// Hook up this pane to itself and the floating collection
					if ( pane.Parent != null )
					{
						newDockPane.InitializeFrom( pane.Parent, PropertyCategories.All );
					}

					this.MovePanes( pane, newDockPane, index, false );
				}

				// The size comes from the sending pane.
				// Bug 358 - the control pane information is lost when we reload serialization
				newDockPane.Size = size;
				
				// The same index is used for both the pane inside the new area and the area in
				// DockAreas.
				this.DockAreas.Insert( newDockPane, index );
				
				this.RemoveUnreferencedDockAreas();

				// Force an update to the pane so that we get the new size immediately.  
				// Otherwise, in some cases the sizes don't get fixed up correctly.
				object mainElement = ( (IUltraControlElement)newDockPane.Container ).MainUIElement;

				return newDockPane;
			}
			finally
			{
				this.ResumeIsInViewEvents(true);
			}
		}
		#endregion // DockPane

		#region DockPane TOGGLE VERSION
		internal DockAreaPane DockPane( DockablePaneBase pane, bool toggleState, DockedSide side, System.Drawing.Size size )
		{
			// Don't process the pane if it is closed or unpinned
			if ( pane.Closed || pane.IsUnpinned )
				return null;


			pane.StoreCurrentIndexes();

			DockableGroupPane groupPane = pane as DockableGroupPane;

			if ( groupPane != null && !groupPane.HasChildControlPane( true ) )
				throw new NotSupportedException( Shared.SR.GetString( "LE_V2_Exception_47" ) );

			// Check to see if we need to expand the panes before
			// creating a new float with them.
			if ( toggleState && groupPane != null && !groupPane.HasControlPaneWithDockedParent )
			{
				toggleState = false;
			}

			// A control pane with no remembered docked parent cannot toggle back and gets a new
			// dock area instead.
			if ( pane is DockableControlPane && pane.ParentDocked == null )
				toggleState = false;

			// This method should declare and return the new DockAreaPane object, not
			// the result of TogglePanes
			DockAreaPane newDockPane = null;

			// We need to suspend the isInView events before referencing the dock area so its
			// IsInViewResolved will be in the correct state.
			this.SuspendIsInViewEvents();
			try
			{
				if ( toggleState )
					this.TogglePanes( pane, false );

				if ( !toggleState || 
					( groupPane != null &&
					groupPane.HasControlPaneWithoutDockedParent ) )
				{
					DockedLocation dockedLocation = DockAreaPane.DockedSideToDockedLocation( side );

					// Need to create a new root group to store the float in its own docked area
					if ( groupPane != null )
					{
						newDockPane = new DockAreaPane( dockedLocation, this );

						// Hook the new group pane up to the same key as the existing
						// floated area
						newDockPane.InitializeFrom( pane, PropertyCategories.All );
						newDockPane.AutomaticallyGenerated = true;

						// Add all of the control panes - including the expansion group and its relatives,
						// to the new area....  They will be linked to any old group peers...
						for ( int i = groupPane.Panes.Count - 1; i >= 0; i-- )
						{
							DockablePaneBase p = groupPane.Panes[ i ];
							// Each child is inserted at index 0 while reading from the end, so the
							// original order is rebuilt.
							this.MovePanes( p, newDockPane, 0, false );
						}
					}
					else
					{
						newDockPane = new DockAreaPane( dockedLocation, this );
						newDockPane.AutomaticallyGenerated = true;

						// Hook up this pane to itself and the floating collection
						if ( pane.Parent != null )
						{
							newDockPane.InitializeFrom( pane.Parent, PropertyCategories.All );
						}


						this.MovePanes( pane, newDockPane, 0, false );
					}

					// The bounds are from the sending pane.
					// Bug 358 - control pane information is lost when reloading layout.
					newDockPane.Size = size;

					this.DockAreas.Add( newDockPane );

					// Bug 799 - VC Style pane captions still missing.  We need to notify the container that the
					// caption should be rotated updown after it has been transitioned.  Since this is an extremely
					// edge case, we will only verifypanecontrolelements on this pass, not every one...
					//
					this.VerifyPaneControlElements( (Control)newDockPane.Container, true );
				}
				this.RemoveUnreferencedDockAreas();
			}
			finally
			{
			    // State that we are no longer suspending the firing of 
			    // DockableControlPanes' VisibleChange event.
				this.ResumeIsInViewEvents(true);
			}

			return newDockPane;
		}
		#endregion // DockPane TOGGLE VERSION

		#region RemoveUnreferencedGroupPanes

		/// <summary>
		/// Returns true if any group was removed or merged. The caller loops until it returns
		/// false, because flattening one level can leave a parent that is now removable.
		/// </summary>
		private bool RemoveUnreferencedGroupPanes()
		{
			// No cleanup happens while unhooking, while layout is suspended, while loading from a
			// stream, or while disposing at design time, because the tree may be partly built at
			// those times.
			if ( this.IsUnhooking || this.IsLayoutSuspended || ( this.IsDesignMode && this.IsDisposing ) || this.isLoadingFromStream )
				return false;

			// Bump the version to re-build the GroupPane collections.
			this.IncrementPanesCollectionVersion();
			this.UpdatePanesCollection();

			bool originallySuspended = this.SuspendLayout();

			bool removedUnreferencedGroupPanes = false;

			// Copy out the objects so that updating the panes collection will not be a problem
			DictionaryEntry[] entries = new DictionaryEntry[this.panesCollection.Count];
			this.panesCollection.CopyTo( entries, 0 );

			foreach ( System.Collections.DictionaryEntry entry in entries )
			{
				// Iterate through all of the actual group panes.
				if ( entry.Value is DockableGroupPane && !((DockableGroupPane)entry.Value).Disposed )
				{
					DockableGroupPane groupPane = (DockableGroupPane)entry.Value;

					bool isDockAreaPane = groupPane is DockAreaPane;
					DockableGroupPane parentGroup = groupPane.Parent;

					if ( parentGroup != null ||
						isDockAreaPane )
					{
						// Find out how many control panes still exist in this group pane.
						int numControlPanesInParentsCollection = 0;
						foreach ( DockableControlPane controlPane in this.ControlPanes )
						{
							// Counts control panes that remember this group as their docked or
							// floating parent, not the panes physically inside it.
							if ( controlPane.ParentDocked == groupPane || controlPane.ParentFloating == groupPane )
								numControlPanesInParentsCollection++;
						}

						// No unreferenced panes
						if ( numControlPanesInParentsCollection >= 2 &&
							( isDockAreaPane || 
							groupPane.ChildPaneStyle != groupPane.Parent.ChildPaneStyle ) )
							continue;

						// If this is not a dock area pane, remove any group pane with no children or only one
						// child is a control pane, which means the group was empty.
						if ( !isDockAreaPane )
						{
							// If there is only one child and it is a control pane, then we should
							// remove the group pane and move the contents to the parent group.
							if ( groupPane.Panes.Count == 1 && numControlPanesInParentsCollection == 1 &&
								groupPane.Panes[ 0 ] is DockableControlPane )
							{
								// We only want to remove the group which were automatically generated
								// when the control panes were moved.
								if ( String.IsNullOrEmpty( groupPane.Key ) )
								{
									// Grab the old index of the group pane so the pane that will be there will be moved
									// in the correct index
									int originalGroupIndex = groupPane.Parent.Panes.IndexOf( groupPane );
									
									this.MovePanes( groupPane.Panes[ 0 ], parentGroup, originalGroupIndex, false, true );
									groupPane.Parent.Panes.Remove( groupPane );

									this.FixUnpinnedAreasForRemovedGroup( groupPane );

									removedUnreferencedGroupPanes = true;
								}
							}
							// If there are no panes and there is only one control pane, it means the control pane
							// used to be in this group pane but is not any longer, so this group pane should
							// be removed.
							else if ( groupPane.Panes.Count == 0 && numControlPanesInParentsCollection == 1 )
							{
								// Save off the original docked state to know whether the control pane's reference
								// should be moved
								DockedState originalGroupDockedState = groupPane.DockedState;
                                foreach (DockableControlPane controlPane in this.ControlPanes)
								{
									// Only control panes whose state differs from the group's have
									// their remembered link to this group in that other state
									// handed to the parent, so they stay referenced once the group
									// is removed.
									if ( controlPane.DockAreaPane != null && 
										originalGroupDockedState != controlPane.DockedState )
									{
										if ( originalGroupDockedState == DockedState.Docked )
										{
											if ( controlPane.ParentDocked == groupPane )
												controlPane.SetParentDocked( parentGroup );
										}
										else
										{
											if ( controlPane.ParentFloating == groupPane )
												controlPane.SetParentFloating( parentGroup );
										}
									}
								}
								
								groupPane.Parent.Panes.Remove( groupPane );
								
								this.FixUnpinnedAreasForRemovedGroup( groupPane );

								removedUnreferencedGroupPanes = true;
							}
							// If there are no panes and there are no control panes, it means the control pane's
							// reference has been moved somewhere else, so this group pane can be removed.
							else if ( groupPane.Panes.Count == 0 && numControlPanesInParentsCollection == 0 )
							{
								groupPane.Parent.Panes.Remove( groupPane );
								
								this.FixUnpinnedAreasForRemovedGroup( groupPane );

								removedUnreferencedGroupPanes = true;
							}

							// Remove groups that are using the same child pane style as the
							// parent as long as they don't have any settings and are not
							// tab or sliding groups.
							else if ( groupPane.ChildPaneStyle == groupPane.Parent.ChildPaneStyle &&
								!groupPane.Settings.ShouldSerialize() &&
                                groupPane.ChildPaneStyle != ChildPaneStyle.TabGroup &&
                                groupPane.ChildPaneStyle != ChildPaneStyle.SlidingGroup)
							{
								// Move the child panes to the parent collection and remove them from
								// the group.
								int index = parentGroup.Panes.IndexOf( groupPane );

								// Suspend the layout of the parent group while the child panes are moved.
								parentGroup.SuspendPaneLayout();
   
								for ( int i = groupPane.Panes.Count - 1; i >= 0; i-- )
								{
									DockablePaneBase panePane = groupPane.Panes[ i ];
									// The flag marks the move as a promotion into the parent group
									// while the pane is moved.
									panePane.IsPromotingToParentGroup = true;
									this.MovePanes( panePane, parentGroup, index, false, true );
									panePane.IsPromotingToParentGroup = false;
								}

                                parentGroup.ResumePaneLayout();

								// The flag is true when the group is docked. The branches below
								// choose which remembered parent link (floating or docked) moves
								// to parentGroup.
								bool groupFloated = groupPane.DockedState == DockedState.Docked;
								
								// Re-build the references...
								foreach ( DockableControlPane controlPane in this.ControlPanes )
								{
									if ( controlPane.DockAreaPane != null )
									{
										bool controlPaneDocked = controlPane.DockedState == DockedState.Docked;

										// Inherit down if the old group was floating...
										if ( !groupFloated && controlPaneDocked != false && controlPane.ParentFloating == groupPane )
										{
											controlPane.SetParentFloating( parentGroup );
										}
											// inherit 'up' if the original was floating...
										else
											if ( groupFloated )
										{
											if(controlPaneDocked && controlPane.ParentDocked == groupPane)
											{
												controlPane.SetParentDocked( parentGroup );
											}
										}
									}
								}

								// Remove the group
								parentGroup.Panes.Remove( groupPane );
								
								this.FixUnpinnedAreasForRemovedGroup( groupPane );

								removedUnreferencedGroupPanes = true;
							}
						}
						// For dock areas who have children that are groups which could be
						// moved into the dock area itself.  We want to move them into the dock area
						// if:
						// * The dock area pane no longer contains any control panes.
						// * The dock area pane only has one child pane and is a group.
						else if ( isDockAreaPane &&
							numControlPanesInParentsCollection == 0 &&
							groupPane.Panes.Count == 1 &&
							groupPane.Panes[ 0 ] is DockableGroupPane)
						{
							DockableGroupPane os = groupPane.Panes[ 0 ] as DockableGroupPane;
							Size originalGroupSize = groupPane.Size;

							// Record the info from the osPane before deleting...
							groupPane.InitializeFrom( os, PropertyCategories.All );
							groupPane.SuspendPaneLayout();
							// InitializeFrom copied the child's properties, so the area's own size
							// is restored afterwards.
							groupPane.Size = originalGroupSize;

							// Move the child to this group
							for ( int i = os.Panes.Count - 1; i >= 0; i-- )
							{
								DockablePaneBase child = os.Panes[ i ];
								child.IsPromotingToParentGroup = true;
								this.MovePanes( child, groupPane, 0, false, true );
								child.IsPromotingToParentGroup = false;
							}

							// Bind back to parents (if any)...
							if ( os.ParentFloating != null )
								groupPane.SetParentFloating( os.ParentFloating );

							groupPane.ResumePaneLayout();

							bool groupFloated = groupPane.DockedState == DockedState.Docked;

							// Reparent the control panes...
							foreach ( DockableControlPane controlPane in this.ControlPanes )
							{
								if ( controlPane.DockAreaPane != null )
								{
									bool controlPaneFloated = controlPane.DockedState == DockedState.Docked;

									// Inherit down if the old group was floating...
									if ( !groupFloated &&  controlPaneFloated != false && controlPane.ParentFloating == os )
									{
										controlPane.SetParentFloating( groupPane );
									}
										// inherit 'up' if the original was docked...
									else
										if ( groupFloated &&
										!controlPaneFloated && 
										controlPane.ParentDocked == os )
									{
										controlPane.SetParentDocked( groupPane );
									}
								}
							}
							// The emptied child group is removed only after the references have
							// been redirected to the area.
							groupPane.Panes.Remove( os );
							
							this.FixUnpinnedAreasForRemovedGroup( os );

							removedUnreferencedGroupPanes = true;
						}
					}
				}
			}

			// Invoke the resume layout if it wasn't in one before we started this, 
			// to ensure that the new layout done by this method gets applied the 
			// properties before we end.
			if ( !originallySuspended )
				this.ResumeLayout();

			// If any group pane was removed, then AT LEAST one level will have been flattened.
			return removedUnreferencedGroupPanes;
		}

		#endregion // RemoveUnreferencedGroupPanes

		#region RemoveUnreferencedDockAreas
		internal void RemoveUnreferencedDockAreas()
		{
			// Prevent re-entrance.
			if ( this.isRemovingUnreferencedDockAreas )
				return;

			try
			{
				// The flag is set before the helper runs and cleared in finally, so nested calls
				// made by MovePanes during cleanup return at once, even if the helper throws.
				this.isRemovingUnreferencedDockAreas = true;
				this.RemoveUnreferencedDockAreasHelper( );
			}
			finally
			{
				this.isRemovingUnreferencedDockAreas = false;
			}
		}

		private void RemoveUnreferencedDockAreasHelper( )
		{
			if ( this.IsUnhooking || this.IsLayoutSuspended || ( this.IsDesignMode && this.IsDisposing ) )
				return;

			if ( ! this.IsDisposing )
			{
				while ( this.RemoveUnreferencedGroupPanes() );
			}

			this.IncrementPanesCollectionVersion();

			Infragistics.Win.UltraWinDock.UltraDockManager.DoesPaneMeetCriteria getUnreferencedPane = new DoesPaneMeetCriteria( this.DoesDockAreaHaveControlPaneReferenced );

			// Loops backwards because areas are removed from DockAreas during the loop.
			for ( int i = this.DockAreas.Count - 1; i >= 0; i-- )
			{
				DockAreaPane area = this.DockAreas[ i ];

				DockablePaneBase c = null;
				// An area with no manager is never searched, so it is always removed.
				if ( area.Manager != null )
					c = this.FindPaneWithCriteria( area, getUnreferencedPane );

				if ( c == null )
					this.DockAreas.Remove( area );
			}
		}

		private bool DoesDockAreaHaveControlPaneReferenced( DockablePaneBase pane, object dockArea )
		{
			// Can't be referenced by a group pane..
			if ( pane is DockAreaPane)
				return false;

			DockAreaPane dap = (DockAreaPane)dockArea;

			// Matches by InternalId as well as by object, so references that hold only an id still
			// keep the area alive.
			if ( pane.ParentDocked == dap || pane.ParentDockedId == dap.InternalId )
				return true;

			if ( pane.ParentFloating == dap || pane.ParentFloatingId == dap.InternalId )
				return true;

			// A reference to any group nested inside the area also counts as a reference to the
			// area.
			if ( ( pane.ParentDocked != null && pane.ParentDocked.DockAreaPane == dap ) ||
				( pane.ParentFloating != null && pane.ParentFloating.DockAreaPane == dap ) )
				return true;

			return false;
		}

		#endregion

		#region FixUnpinnedAreasForRemovedGroup

		/// <summary>
		/// Iterates the the unpinned tab areas and calls the ProcessRemovedGroupPane method for each tab area
		/// with the removed group.
		/// </summary>
		/// <param name="oldGroup">The removed DockableGroupPane</param>
		private void FixUnpinnedAreasForRemovedGroup( DockableGroupPane oldGroup )
		{
			foreach ( UnpinnedTabArea unpinnedTab in this.UnpinnedTabAreas )
			{
				// Stops at the first unpinned tab area that reports it handled the removed group.
				if ( null != unpinnedTab && unpinnedTab.ProcessRemovedGroupPane( oldGroup ) )
					break;
			}
		}
		#endregion // FixUnpinnedAreasForRemovedGroup

		#region AfterDragChange

		internal void AfterDragChange()
		{
			// Update the scroll visibility of the floating windows...
			foreach ( FloatingWindowContainer fwc in this.FloatingWindows )
				fwc.EnsureCaptionIsVisible();
		}
		#endregion // AfterDragChange
	}
}
