using System;
using Infragistics.Win;
using System.Windows.Forms;

namespace Infragistics.Win.UltraWinDock
{
    /// <summary>
    /// Event args for the <see cref="UltraDockManager.InitializeNavigatorItemDescription"/> event
    /// </summary>
    /// <seealso cref="UltraDockManager.InitializeNavigatorItemDescription"/>
    public class InitializeNavigatorItemDescriptionEventArgs : EventArgs
    {
        #region Data Members

        private ValueListItem item;
        private bool isMdiChild = false;
        private NavigatorItemDescriptionInfo navigatorItemDescriptionInfo;

        #endregion Data Members

        #region Constructor

        internal InitializeNavigatorItemDescriptionEventArgs(ValueListItem item, bool isMdiChild )
        {
            this.item = item;
            this.isMdiChild = isMdiChild;
			// The description texts live in the item's Tag. If the Tag is not a
			// NavigatorItemDescriptionInfo this field is null and every text property below
			// throws.
			this.navigatorItemDescriptionInfo = item.Tag as NavigatorItemDescriptionInfo;
        }

        #endregion Constructor

        #region Public Properties

        /// <summary>
        /// Gets or sets the text that is to be displayed in the body region of the description box
        /// </summary>
        public string BodyText
        {
            get
            {
                // Reads and writes go to the shared info object in the Tag, so a handler's change
                // stays on the item after the event returns.
                return this.navigatorItemDescriptionInfo.BodyText;
            }

            set
            {
                this.navigatorItemDescriptionInfo.BodyText = value;
            }
        }

        /// <summary>
        /// Gets or sets the text that is to be displayed in the second body region of the description box
        /// </summary>
        public string BodyText2
        {
            get
            {
                return this.navigatorItemDescriptionInfo.BodyText2;
            }

            set
            {
                this.navigatorItemDescriptionInfo.BodyText2 = value;
            }
        }

        /// <summary>
        /// Gets or sets the text that is to be displayed in the header region of the description box
        /// </summary>
        public string HeaderText
        {
            get
            {
                return this.navigatorItemDescriptionInfo.HeaderText;
            }

            set
            {
                this.navigatorItemDescriptionInfo.HeaderText = value;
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
        /// Gets the MdiChild form that this item represents
        /// </summary>
        public Form MdiChild
        {
            get
            {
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
