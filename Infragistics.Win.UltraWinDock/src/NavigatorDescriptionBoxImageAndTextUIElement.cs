/*
 * Draws one region of the navigator's item description box (header, body or body2) as multi-line
 * text with an optional image and a painted background. The region's description type drives both
 * its appearance, which is resolved through the owning NavigatorForm, and its style role. The
 * owning form is found from the host control, which may be either a NavigatorDescriptionBox or a
 * NavigatorPanel.
 */
using System.Drawing;
using System.Windows.Forms;

using Infragistics.Win;
using Infragistics.Shared;

namespace Infragistics.Win.UltraWinDock
{
	internal class NavigatorDescriptionBoxImageAndTextUIElement : ImageAndTextUIElementEx
	{
        // Remembering the type of text element.
        //
        private NavigatorDescriptionType descriptionType;


		public NavigatorDescriptionBoxImageAndTextUIElement( UIElement parent, NavigatorDescriptionType descriptionType, Image image, string text )
            : base( parent )
		{
            this.descriptionType = descriptionType;

			this.Text = text;
			this.Image = image;

			this.MultiLine = true;

			this.DrawsBackColor = true;
		}

		protected override void InitAppearance(ref AppearanceData appearance, ref AppearancePropFlags requestedProps)
		{
            // The descriptionType is passed so that the appearance of the
            // matching region of the item description box is resolved.
            //
			this.NavigatorForm.ResolveItemDescriptionAppearance( ref appearance, ref requestedProps, descriptionType );

			base.InitAppearance( ref appearance, ref requestedProps );
		}

		/// <summary>
		/// Any host control other than those two types yields null.
		/// </summary>
		private NavigatorForm NavigatorForm
		{
			get
			{
				Control control = this.Control;
				if ( control is NavigatorDescriptionBox )
					return ((NavigatorDescriptionBox)control).NavigatorForm;
				if ( control is NavigatorPanel)
					return ((NavigatorPanel)control).NavigatorForm;

				return null;
			}
		}

		public override Infragistics.Win.AppStyling.UIRole UIRole
		{
			get
			{
				UltraDockManager dm = this.NavigatorForm.DockManager;

				// Maps the stored region type to the matching style role, so each region can be
				// styled separately.
				StyleUtils.Role role = Infragistics.Win.UltraWinDock.NavigatorForm.DescriptionTypeToStyleRole(this.descriptionType);

				// A role is returned only when the form has a dock manager; otherwise no style
				// role applies.
				return null != dm
					? StyleUtils.GetRole(dm, role)
					: null;
			}
		}
	}
}
