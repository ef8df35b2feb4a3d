using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Runtime;
using System.Security.Permissions;
using System.Windows.Forms;

namespace ValreVex.Core.UI.Design
{
    /// <summary>
    /// Represents a transparent control in the design surface 
    /// </summary>
    public class TransparentControl : Control
    {
        public TransparentControl()
        {
            SetStyle(ControlStyles.UserPaint, true);
            // This style must be set before BackColor is set to Transparent, otherwise Windows
            // Forms rejects the transparent colour.
            SetStyle(ControlStyles.SupportsTransparentBackColor, true);
            this.BackColor = Color.Transparent;
        }

        /// <summary>
        /// Extended window style that makes windows beneath this one paint first, so their pixels
        /// show through.
        /// </summary>
        private const Int32 WS_EX_TRANSPARENT = 0x20;

        /// <summary>
        /// Read when the window handle is created. A change only takes effect after the handle is
        /// recreated.
        /// </summary>
        protected override CreateParams CreateParams
        {
            [SecurityPermission(SecurityAction.LinkDemand, Flags = SecurityPermissionFlag.UnmanagedCode)]
            get
            {
                CreateParams cp = base.CreateParams;
                cp.ExStyle |= WS_EX_TRANSPARENT; // send WM_PAINT to below controls
                return cp;
            }
        }

        protected override void OnPaintBackground(PaintEventArgs pevent)
        {
            // don't paint background
        }

        /// <summary>
        /// Nothing is drawn, so the controls underneath remain visible through this one.
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            // don't paint anything
        }
    }
} 
