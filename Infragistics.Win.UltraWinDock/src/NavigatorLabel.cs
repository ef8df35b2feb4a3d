/*
 * Defines a transparent control that cannot take focus and shows a fixed caption as a header for
 * the dock manager's navigator. Its UI element is created on first request, and that element asks
 * ResolveAppearance for its appearance. ResolveAppearance builds the appearance in layers: the
 * NavigatorListHeader style role, then the navigator settings' list-header and general
 * appearances, and last a fixed fore color and bold font.
 */
using System.Windows.Forms;
using Infragistics.Shared;
using Infragistics.Win;
using System.Drawing;

namespace Infragistics.Win.UltraWinDock
{
	internal class NavigatorLabel : UltraControlBase
	{
		#region Private Members

		private NavigatorLabelUIElement controlUIElement;

		private string caption = "";
		private UltraDockManager dockManager;


		#endregion //Private Members

		#region Constructor
		public NavigatorLabel( UltraDockManager dockManager, string caption )
		{
			this.caption = caption;
			this.dockManager = dockManager;

			// Along with clearing the Selectable style below, this keeps the label out of the tab
			// order and unable to take focus.
			this.TabStop = false;

            //NOTE: We need the control to paint it's entire rectangle to maintain 
            // any merged object colors to avoid the color being propagated 
            // to the container control
			this.SetStyle( ControlStyles.Selectable, false );
            this.SetStyle(ControlStyles.SupportsTransparentBackColor, true);
			this.BackColor = Color.Transparent;
        }
		#endregion //Constructor

		#region Base class overrides

		protected override ControlUIElementBase ControlUIElement
		{
			get
			{
				// The element is created once and then reused, with the dock manager passed as its
				// owning IUltraControl.
				if ( null == this.controlUIElement )
					this.controlUIElement = new NavigatorLabelUIElement( this, dockManager );

				return this.controlUIElement;
			}
		}

		#endregion //Base class overrides	
	
		#region Properties

		internal UltraDockManager DockManager
		{
			get { return this.dockManager; }
		}

		internal string Caption
		{
			get { return this.caption; }
		}

		#endregion //Properties

		#region Methods
		public void ResolveAppearance( ref AppearanceData appearance, ref AppearancePropFlags requestedProps )
		{
			// apply WhidbeyStyle to appearance
			Infragistics.Win.AppStyling.ResolutionOrderInfo resInfo;
			// resInfo decides whether the style role is applied before the control's own settings,
			// after them, or both.
			Infragistics.Win.AppStyling.UIRole role = StyleUtils.GetRole( this.DockManager, StyleUtils.Role.NavigatorListHeader, out resInfo );
			if ( resInfo.UseStyleBefore )
			{		
				role.ResolveAppearance( ref appearance, ref requestedProps, Infragistics.Win.AppStyling.RoleState.Normal );	
			}
			if ( resInfo.UseControlInfo )
			{
				NavigatorSettings navigatorSettings = this.dockManager.NavigatorSettings;

				if ( null != navigatorSettings.ListHeaderAppearance )
					navigatorSettings.ListHeaderAppearance.MergeData( ref appearance, ref requestedProps );


				// Only the general Appearance is kept from setting the background here; the
				// list-header appearance merged above can still set it. The flags are restored
				// afterwards so the style role after it, and later defaults, can still resolve
				// them.
				Infragistics.Win.AppearancePropFlags unMergedProps = requestedProps & ( AppearancePropFlags.BackColor | AppearancePropFlags.BackHatchStyle | AppearancePropFlags.BackGradientStyle | AppearancePropFlags.BackColor2 );
				// clear the unmerged ones from propsRequired because we dont want to ever actually merge those props.
				requestedProps &= ~unMergedProps;

				if ( null != navigatorSettings.Appearance )
					navigatorSettings.Appearance.MergeData( ref appearance, ref requestedProps );

				// put back the unresolved props
				requestedProps |= unMergedProps;
			}
			
			if ( resInfo.UseStyleAfter )
			{
				role.ResolveAppearance( ref appearance, ref requestedProps, Infragistics.Win.AppStyling.RoleState.Normal );
			}


			// These are fallback defaults, used only when the flag is still requested and no
			// earlier layer has set it. Each flag is then cleared from the request.
			if ( 0 < ( requestedProps & AppearancePropFlags.ForeColor ) &&
				 !appearance.HasPropertyBeenSet( AppearancePropFlags.ForeColor ) )
			{
				appearance.ForeColor = SystemColors.ControlText;
				requestedProps &= ~Infragistics.Win.AppearancePropFlags.ForeColor;
			}

			if ( 0 < ( requestedProps &
				Infragistics.Win.AppearancePropFlags.FontBold )
				&& !appearance.HasPropertyBeenSet( Infragistics.Win.AppearancePropFlags.FontBold )
				)
			{
				// The header is currently always bold in all modes because
				// the colors get messed up otherwise.
				//
				appearance.FontData.Bold = DefaultableBoolean.True;
				requestedProps &= ~Infragistics.Win.AppearancePropFlags.FontBold;
			}
		} 
		#endregion //Methods
	}
}
