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

        /// <summary>
        /// Paints no background where the window system honours WS_EX_TRANSPARENT. Mono's windows
        /// are opaque, so there the parent and the controls behind this one are drawn instead.
        /// </summary>
        protected override void OnPaintBackground(PaintEventArgs pevent)
        {
            if (Type.GetType("Mono.Runtime") == null || Parent == null)
            {
                return;
            }
            base.OnPaintBackground(pevent);
            for (int i = Parent.Controls.Count - 1; i > Parent.Controls.GetChildIndex(this); i--)
            {
                PaintBeneath(pevent.Graphics, Parent.Controls[i], Parent.Controls[i].Left - Left, Parent.Controls[i].Top - Top);
            }
        }

        /// <summary>
        /// Draws the control and its children at (x, y). Of a transparent control only its own
        /// painting is drawn, as what lies behind it is drawn already.
        /// </summary>
        private static void PaintBeneath(Graphics graphics, Control control, int x, int y)
        {
            if (!control.Visible || control.Width <= 0 || control.Height <= 0)
            {
                return;
            }
            if (control is TransparentControl)
            {
                GraphicsState state = graphics.Save();
                graphics.TranslateTransform(x, y);
                ((TransparentControl)control).OnPaint(new PaintEventArgs(graphics, control.ClientRectangle));
                graphics.Restore(state);
            }
            else
            {
                using (Bitmap bitmap = new Bitmap(control.Width, control.Height))
                {
                    control.DrawToBitmap(bitmap, new Rectangle(Point.Empty, control.Size));
                    graphics.DrawImage(bitmap, x, y);
                }
            }
            for (int i = control.Controls.Count - 1; i >= 0; i--)
            {
                PaintBeneath(graphics, control.Controls[i], x + control.Controls[i].Left, y + control.Controls[i].Top);
            }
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
