/*
 * Implements one clickable item button in the navigator list, tied to a list index. A click
 * selects that index and activates it. Appearance and the UI role are resolved through the owning
 * list and the dock manager. In the VisualStudio2008Vista navigator style, a semi-transparent
 * themed button is painted over the back color for the selected or hot-tracked item.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using Infragistics.Win;
using System.Drawing.Drawing2D;

namespace Infragistics.Win.UltraWinDock
{
	internal class NavigatorListItemUIElement : ImageAndTextButtonExUIElement
	{
		private int index = -1;

		public NavigatorListItemUIElement(NavigatorListColumnUIElement parent, int index)
			: base(parent)
		{
			this.index = index;
			// The index is also stored as the primary context, which ties the element to its list
			// item.
			this.PrimaryContext = index;
		}

		/// <summary>
		/// Called to perform the action associated with a ButtonUIElement when it is clicked.
		/// </summary>
		/// <returns>True if the button was clicked</returns>
		protected override bool ButtonClick()
		{
			// Selection is set first, so ActivateSelectedItem acts on this item's index.
			this.NavigatorList.SelectedIndex = this.Index;
			this.NavigatorList.ActivateSelectedItem();
			return false;
		}

		/// <summary>
		/// Returns a member of the <see cref="Infragistics.Win.UIElementButtonStyle"/> enumeration indicating the style of the button.
		/// </summary>
		public override Infragistics.Win.UIElementButtonStyle ButtonStyle
		{
			get
			{
				return this.NavigatorList.NavigatorForm.ButtonStyleItem;
			}
		}

		/// <summary>
		/// Initializes an AppearanceData object with default resolved property values.
		/// </summary>
		/// <param name="appearanceData">The AppearanceData to be initialized</param>
		/// <param name="requestedProps">The requested AppearancePropFlags</param>
		protected override void InitAppearance(ref Infragistics.Win.AppearanceData appearanceData, ref AppearancePropFlags requestedProps)
		{
			this.NavigatorList.ResolveItemAppearance(ref appearanceData, ref requestedProps, this.Index, this.IsHotTracked);
			base.InitAppearance(ref appearanceData, ref requestedProps);
		}

		/// <summary>
		/// Gets the <see cref="UIRole"/> of this ui-element.
		/// </summary>
		public override Infragistics.Win.AppStyling.UIRole UIRole
		{
			get
			{
				UltraDockManager dockingManager = this.NavigatorList.NavigatorForm.DockManager;

				if (dockingManager == null)
					return null;

				return StyleUtils.GetRole(dockingManager, StyleUtils.Role.NavigatorItem);
			}
		}
		
		protected override Color DefaultBackColor
		{
			get
			{ 
				return Color.Transparent; 
			}
		}
		 
		protected override void DrawBackColor(ref UIElementDrawParams drawParams)
		{		
			base.DrawBackColor(ref drawParams);

			// The overlay is used only in the VisualStudio2008Vista style. The selected item is
			// painted at 0.5 opacity, which takes precedence over hot tracking at 0.2.
			if (this.NavigatorList.NavigatorForm.DockManager.NavigatorSettings.NavigatorStyleResolved == NavigatorStyle.VisualStudio2008Vista)
			{

				Rectangle rect = this.Rect;
				if (this.Index == this.NavigatorList.SelectedIndex)
					this.DrawThemedHotTrackedButton(ref drawParams, rect, 0.5F);
				else if (this.IsHotTracked)
					this.DrawThemedHotTrackedButton(ref drawParams, rect, 0.2F);
			}
		}

		private void DrawThemedHotTrackedButton(ref UIElementDrawParams drawParams, Rectangle rect, float opacity)
		{
			// The themed hot-tracked push button is drawn into an off-screen 24-bit bitmap of the
			// element's size, then blended onto the real surface.
			using (Bitmap bitmap = new Bitmap(rect.Width, rect.Height, System.Drawing.Imaging.PixelFormat.Format24bppRgb))
			{
				using (Graphics g = Graphics.FromImage(bitmap))
				{
					// Translating by the element's location makes drawing at rect land at the
					// bitmap origin.
					g.TranslateTransform(-rect.X, -rect.Y);
					
					using (DrawCache bcache = new DrawCache(g, this, AlphaBlendMode.OpaqueAlphaOnly, false))
					{
						UIElementDrawParams newParams = new UIElementDrawParams(this, bcache, rect, 
							ref drawParams.AppearanceData, false, true, false);

						Infragistics.Win.XPThemes.Button.DrawPushButton(ref newParams, rect, rect, UIElementButtonState.HotTracked, false);
						
					}
				}

				
				System.Drawing.Imaging.ImageAttributes bitmapAttributes = new System.Drawing.Imaging.ImageAttributes();

				try
				{
					System.Drawing.Imaging.ColorMatrix colorMatrix = new System.Drawing.Imaging.ColorMatrix();
					// Matrix33 scales the alpha channel, so every pixel is drawn at the given
					// opacity.
					colorMatrix.Matrix33 = opacity;

					bitmapAttributes.SetColorMatrix(colorMatrix);

					drawParams.Graphics.DrawImage(	
						bitmap, 
						rect,
						0, 0, rect.Width, rect.Height,
						GraphicsUnit.Pixel, 
						bitmapAttributes );
				}
				finally
				{
					bitmapAttributes.Dispose();
				}

			}




		}

        internal NavigatorListColumnUIElement Column
        {
            get
            {
                return this.GetAncestor(typeof(NavigatorListColumnUIElement)) as NavigatorListColumnUIElement;
            }
        }

		internal int Index
		{
			get
			{
				return this.index;
			}
			set
			{
				this.index = value;
			}
		}

		private NavigatorList NavigatorList
		{
			get
			{
				return this.Control as NavigatorList;
			}
		}


        internal int VisibleIndex
		{
			get
			{
				// This is the same slot arithmetic as the column's GetVisibleIndexFromListIndex:
				// the offset from the column's first item, plus one when an up button takes slot
				// 0.
				int result = (this.Index - this.Column.FirstItemIndex);

		        if (this.Column.HasScrollUpButton)
					result++;

				return result;
			}
		}
	}
}
