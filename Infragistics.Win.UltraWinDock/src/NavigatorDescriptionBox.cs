using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using Infragistics.Win;
using Infragistics.Win.UltraWinDock;

namespace Infragistics.Win.UltraWinDock
{
	internal class NavigatorDescriptionBox : UltraControlBase
	{
		#region Member Variables

		private NavigatorDescriptionBoxUIElement controlUIElement = null;
		private NavigatorForm navigatorForm;

		#endregion Member Variables

		#region Constructor

		public NavigatorDescriptionBox( NavigatorForm navigatorForm )
		{
			this.navigatorForm = navigatorForm;

			// make sure the tabstop is false, so tabbing through controls in the 
			// docked window passes this description box
			this.TabStop = false;

			// Make sure keyboard focus does not go to the description box.
			this.SetStyle( ControlStyles.Selectable, false );

			// Each selection change dirties the child elements, so PositionChildElements runs
			// again and rebuilds the header and body texts for the newly selected item.
			this.navigatorForm.SelectedIndexChanged += new EventHandler( this.OnNavigatorFormSelectedIndexChanged );

			// Set the SupportsTransparentBackColor control style
			// so that user controls will get initialized properly
			this.SetStyle( ControlStyles.SupportsTransparentBackColor, true );

			// we need to set the back color to transparent so that backcolor
			// changes for styling.
			this.BackColor = Color.Transparent;
		}
		#endregion Constructor

		#region Properties

		#region ControlUIElement

		/// <summary>
		/// Returns the outermost UI element associated with this control.
		/// </summary>
		protected override ControlUIElementBase ControlUIElement
		{
			get
			{
				if ( null == this.controlUIElement )
				{
					this.controlUIElement = new NavigatorDescriptionBoxUIElement(this);
				}

				return this.controlUIElement;
			}
		}


		/// <summary>
		/// Returns the associated UltraDockManager ( or null ).
		/// </summary>
		[ Browsable( false ), DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
		public UltraDockManager DockManager
		{
			get
			{
				return this.navigatorForm.DockManager;
			}
		}

		/// <summary>
		/// Returns the associated dockble window ( or null ).
		/// </summary>
		public NavigatorForm NavigatorForm
		{
			get
			{
				return this.navigatorForm;
			}
		}

		/// <summary>
		/// Returns the outermost UIElement associated with this control.
		/// </summary>
		public NavigatorDescriptionBoxUIElement UIElement
		{
			get
			{
				return this.ControlUIElement as NavigatorDescriptionBoxUIElement;
			}
		}
		#endregion ControlUIElement
		#endregion Properties

		/// <summary>
		/// Resolution order: style before, then the description area appearance, then the
		/// navigator's general appearance, then style after. Unset back colors fall back to
		/// transparent and an unset border color falls back to the form's border color.
		/// </summary>
		internal void ResolveAppearance(ref AppearanceData appearance, ref AppearancePropFlags requestedProps)
		{
			Infragistics.Win.AppStyling.ResolutionOrderInfo resolutionOrder;
			AppStyling.UIRole role = StyleUtils.GetRole(this.DockManager, StyleUtils.Role.NavigatorItemDescArea, out resolutionOrder);
			NavigatorSettings settings = this.navigatorForm.NavigatorSettings;

			if (resolutionOrder.UseStyleBefore)
				role.ResolveAppearance(ref appearance, ref requestedProps, AppStyling.RoleState.Normal);

			// if we got here then resolve using the control's appearance
			if (resolutionOrder.UseControlInfo)
			{
				if (settings.ItemDescriptionAreaAppearance != null)
					settings.ItemDescriptionAreaAppearance.MergeData(ref appearance, ref requestedProps);

				// The descendant flags are held back while the general Appearance merges, so only
				// the description area appearance can supply values meant for child elements. They
				// are restored afterward for the later steps.
				AppearancePropFlags desiredPropsSaved = requestedProps & AppearancePropFlags.AllDescendant;
				requestedProps &= ~AppearancePropFlags.AllDescendant;

				if (settings.Appearance != null)
					settings.Appearance.MergeData(ref appearance, ref requestedProps);

				// restore the descendant flags
				requestedProps |= desiredPropsSaved;
			}

			if (resolutionOrder.UseStyleAfter)
				role.ResolveAppearance(ref appearance, ref requestedProps, AppStyling.RoleState.Normal);



			// Each fallback clears its flag once it is met, so later resolution in base
			// InitAppearance does not overwrite it.
			if ((requestedProps & AppearancePropFlags.BackColor) != 0 &&
				!appearance.HasPropertyBeenSet(AppearancePropFlags.BackColor))
			{
				appearance.BackColor = Color.Transparent;
				requestedProps &= ~AppearancePropFlags.BackColor;
			}

			if ((requestedProps & AppearancePropFlags.BackColor2) != 0 &&
				!appearance.HasPropertyBeenSet(AppearancePropFlags.BackColor2))
			{
				appearance.BackColor2 = Color.Transparent;
				requestedProps &= ~AppearancePropFlags.BackColor2;

			}

			if ((requestedProps & AppearancePropFlags.BorderColor) != 0 &&
				!appearance.HasPropertyBeenSet(AppearancePropFlags.BorderColor))
			{
				appearance.BorderColor = navigatorForm.BorderColor;
				requestedProps &= ~AppearancePropFlags.BorderColor;

			}
		}

		#region OnSelectedIndexChanged

		private void OnNavigatorFormSelectedIndexChanged( object sender, EventArgs e )
		{
			this.ControlUIElement.DirtyChildElements();
		}
		#endregion OnSelectedIndexChanged
	}
}
