using System;
using Infragistics.Win;
using System.Windows.Forms;

namespace Infragistics.Win.UltraWinDock
{
    /// <summary>
    /// Event args for the <see cref="UltraDockManager.InitializeNavigatorItem"/> event
    /// </summary>
    /// <seealso cref="UltraDockManager.InitializeNavigatorItem"/>
    public class InitializeNavigatorItemEventArgs : EventArgs
    {
        #region Data Members

        private ValueListItem item;
        private bool isMdiChild = false;

        #endregion Data Members

        #region Constructor

        /// <summary>
        /// Wraps the live value list item rather than copying it, so handler edits to DisplayText
        /// and ItemAppearance go straight onto the item the navigator shows.
        /// </summary>
        internal InitializeNavigatorItemEventArgs(ValueListItem item, bool isMdiChild )
        {
            this.item = item;
            this.isMdiChild = isMdiChild;
        }

        #endregion Constructor

        #region Public Properties

        /// <summary>
        /// Gets or sets the text that is to be displayed for the item
        /// </summary>
        public string DisplayText
        {
            get
            {
                return this.item.DisplayText;
            }

            set
            {
                this.item.DisplayText = value;
            }
        }

        /// <summary>
        /// Indicates whether this item represents an Mdi child form
        /// </summary>

        public bool IsMdiChild
        {
            get
            {
                return this.isMdiChild;
            }
        }

        /// <summary>
        /// Gets the appearance that will be used for this item.
        /// </summary>
        /// <value>An <see cref="AppearanceBase"/> instance.</value>
        /// <remarks>
        /// <para class="body">
        /// The ItemAppearance property allows you to access the 
        /// <see cref="Infragistics.Win.AppearanceBase"/> object through which you may adjust the 
        /// appearance attributes of the navigator item being initialized. 
        /// </para>
        /// </remarks>
        public Infragistics.Win.AppearanceBase ItemAppearance
        {
            get
            {
                return this.item.Appearance;
            }
        }

        /// <summary>
        /// Gets the MdiChild form that this item represents
        /// </summary>
        public Form MdiChild
        {
            get
            {
                // DataValue holds either a Form or a DockablePaneBase; the "as" cast returns null
                // when the item is the other kind, so MdiChild and Pane are never both non-null.
                return this.item.DataValue as Form;
            }
        }

        /// <summary>
        /// Gets the <see cref="DockablePaneBase"/> that this item represents
        /// </summary>
        public DockablePaneBase Pane
        {
            get
            {
                return this.item.DataValue as DockablePaneBase;
            }
        }

        #endregion Public Properties
    }

}
