namespace Infragistics.Win.UltraWinDock
{
	internal class NavigatorFormUIElement : ControlUIElementBase
	{
		public NavigatorFormUIElement( NavigatorForm form, Infragistics.Win.IUltraControl ultraControl )
			: base( form, ultraControl )
		{
		}

		private NavigatorForm NavigatorForm
		{
			get
			{
				return this.Control as NavigatorForm;
			}
		}

		public override UIElementBorderStyle BorderStyle
		{
			get
			{
				// Any style other than the two 2008 styles falls to the default branch and gets a
				// solid border, so a newly added style is bordered unless it is listed below.
				switch( this.NavigatorForm.NavigatorSettings.NavigatorStyleResolved )
				{
					case NavigatorStyle.VisualStudio2005:
					default:
						// only show the form border in Navigator 2005 mode. 
						// the border is painted too transparently in the vista mode for it to look any good
						// and the xp mode doesn's have a border anyway.
						return UIElementBorderStyle.Solid;
					case NavigatorStyle.VisualStudio2008XP:
					case NavigatorStyle.VisualStudio2008Vista:
						return UIElementBorderStyle.None;
				}
			}
		}


		protected override void InitAppearance( ref Infragistics.Win.AppearanceData appearance, ref Infragistics.Win.AppearancePropFlags requestedProps )
		{
			// Each colour is filled from the form only when it was requested and nothing earlier
			// set it; clearing the flag then stops later resolution from overwriting it.
			if ( 0 < ( requestedProps & Infragistics.Win.AppearancePropFlags.BackColor ) && !appearance.HasPropertyBeenSet( Infragistics.Win.AppearancePropFlags.BackColor ) )
			{
				appearance.BackColor = this.NavigatorForm.BackColor;
				requestedProps &= ~Infragistics.Win.AppearancePropFlags.BackColor;
			}
			if ( 0 < ( requestedProps & Infragistics.Win.AppearancePropFlags.BorderColor ) && !appearance.HasPropertyBeenSet( Infragistics.Win.AppearancePropFlags.BorderColor ) )
			{
				appearance.BorderColor = this.NavigatorForm.BorderColor;
				requestedProps &= ~Infragistics.Win.AppearancePropFlags.BorderColor;
			}
		}

	}
}
