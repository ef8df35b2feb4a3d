/*
 * Plain data holder for a custom view component's appearance, layout, command, key and visibility
 * settings, with only auto-properties and no logic or validation. Most members are virtual so
 * derived data classes can override them; BackColor, ForeColor and Visibility are not.
 */
using System.Drawing;
using System.Windows.Forms;


namespace ValreVex.AutoPilot.CustomViews.UI
{
    public class CustomViewComponentBaseData
    {

        /// <summary>
        /// No initializer, so this reads Color.Empty until assigned.
        /// </summary>
        public Color BackColor
        {
            get;
            set;
        }

        /// <summary>
        /// Defaults to CVBorderStyle.None, the enum's zero value.
        /// </summary>
        public virtual CVBorderStyle BorderStyle
        {
            get;
            set;
        }


        public virtual CommandChannelAdaptor CommandAdaptor
        {
            get;
            set;
        }

        /// <summary>
        /// Starts null; no empty-string fallback is supplied here.
        /// </summary>
        public virtual string Comment
        {
            get;
            set;
        }

        public virtual DockStyle Dock
        {
            get;
            set;
        }

        /// <summary>
        /// Starts null until assigned, so readers must handle a missing font.
        /// </summary>
        public virtual Font Font
        {
            get;
            set;
        }

        public Color ForeColor
        {
            get;
            set;
        }

        public virtual Point Location
        {
            get;
            set;
        }


        public virtual CVKeyBindings MapToKey
        {
            get;
            set;
        }

        public virtual bool RequireCtrlClick
        {
            get;
            set;
        }

        public virtual Size Size
        {
            get;
            set;
        }

        public virtual string VerificationMessage
        {
            get;
            set;
        }

        /// <summary>
        /// Defines when this status control should be visible:
        /// - Always
        /// - When On
        /// - When Off
        /// </summary>
        public StatusVisibility Visibility
        {
            // Defaults to StatusVisibility.Always, the enum's zero value.
            get;
            set;
        }
        /// <summary>
        /// Gets or sets the adaptor and condition to use when calculating the visibility of this component
        /// </summary>
        public virtual StatusChannelAdaptor VisibilityAdaptor
        {
            get;
            set;
        }

        /// <summary>
        /// No initializer, so this reads 0 until assigned.
        /// </summary>
        public virtual float MyScale
        {
            get;
            set;
        }

        /// <summary>
        /// Defaults to SizeF.Empty, 0 by 0.
        /// </summary>
        public virtual SizeF BaseSize
        {
            get;
            set;
        }
    }
}
