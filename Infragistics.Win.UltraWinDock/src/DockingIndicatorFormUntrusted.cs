/*
 * Shows one docking indicator as a borderless, top-level form that is hidden from the taskbar
 * while a pane is dragged. Its size, region, painting and dock target all come from a
 * DockingIndicatorDefinition, picked from the dock manager's resolved drag indicator style. The
 * manager calls ProcessMouseMove during the drag. When the definition reports a new DockTarget,
 * the form repaints between the manager's BeforeIndicatorFormPaint and AfterIndicatorFormPaint
 * calls. DockingIndicatorForm adds a layered window with per-pixel alpha through
 * UpdateLayeredWindow, and lets mouse hit tests pass through to the windows below.
 */
using System;

using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

using Infragistics.Win.Layout;


namespace Infragistics.Win.UltraWinDock
{
    #region DockingIndicatorFormUntrusted Class




/// <summary>
/// Base indicator form, which reports IsFullyTrusted as false and has an empty UpdateTransparency.
/// Setting its region tolerates a SecurityException, which leaves the window rectangular.
/// </summary>
internal class DockingIndicatorFormUntrusted : System.Windows.Forms.Form, Infragistics.Win.IOwnedForm
{
        #region Private Vars

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.Container components;

        /// <summary>
        /// Chosen once in the constructor and never replaced. It supplies the size, region,
        /// painting, alpha map and dock target, and it is always handed this form so it can read
        /// the form's state.
        /// </summary>
        private DockingIndicatorDefinition indicatorDefinition;
        /// <summary>
        /// The dock target seen on the last ProcessMouseMove. A repaint happens only when the newly
        /// computed target compares unequal to it.
        /// </summary>
        private DockTarget prevDockTarget;
        private DockingIndicatorPosition position;
        private DockingIndicatorManager manager;

        #endregion //Private Vars

		private void InitializeComponent()
		{
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(292,266);
			this.Name = "DockingIndicatorForm";
		}

        internal DockingIndicatorFormUntrusted( DockingIndicatorManager manager, 
                            DockingIndicatorPosition position,
                            DockingIndicatorFormUntrusted centerIndicatorForm )
        {
            // The default label shares the VS2005 branch, so any style value not listed here falls
            // back to the VS2005 definition, just as Default does.
            switch (manager.DockManager.DragIndicatorStyleResolved)
            {
                default:
                case DragIndicatorStyle.Default:
                case DragIndicatorStyle.VisualStudio2005:
                    this.indicatorDefinition = DockingIndicatorVS2005Definition.Instance;
                    break;

                case DragIndicatorStyle.VisualStudio2008XP:
                    this.indicatorDefinition = DockingIndicatorVS2008XPDefinition.Instance;
                    break;

                case DragIndicatorStyle.VisualStudio2008Vista:
                    this.indicatorDefinition = DockingIndicatorVS2008VistaDefinition.Instance;
                    break;
            }
            
			// AllPaintingInWmPaint suppresses the separate background erase. OnPaint draws the
			// whole surface through the definition.
			this.InitializeComponent();
			this.SetStyle(ControlStyles.AllPaintingInWmPaint, true);
			this.AutoScaleMode = AutoScaleMode.None;

            this.Manager = manager;
            this.position = position;
            this.StartPosition = FormStartPosition.Manual;
            this.FormBorderStyle = FormBorderStyle.None;
            this.ShowInTaskbar = false;
            this.TopLevel = true;
            // Manager and position are assigned above this line. The definition receives the form
            // itself, so those values are already in place when it computes the size.
            this.Size = this.indicatorDefinition.GetIndicatorSize(this);
            this.MinimizeBox = false;
            this.MaximizeBox = false;
            this.ControlBox = false;

            // For the untrusted form the minimum size is pinned to the indicator size. The trusted
            // subclass instead sets a 16x16 minimum track size when it handles WM_GETMINMAXINFO.
            if (!this.IsFullyTrusted)
                this.MinimumSize = this.Size;
        }




        /// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if ( disposing )
			{
				if ( components != null )
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}


    #region Properties

        #region DockTarget

        /// <summary>
        /// Computed afresh by the definition on every read; nothing is cached in the property.
        /// ProcessMouseMove compares it with prevDockTarget to decide whether to repaint.
        /// </summary>
        internal DockTarget DockTarget
        {
            get
            {
                return indicatorDefinition.GetDockTarget(this);
            }
		}
		#endregion //DockTarget

        #region CurrentMousePosition

        /// <summary>
        /// Falls back to the screen-wide Control.MousePosition when no manager is attached.
        /// Otherwise it uses the position the manager tracks for the drag.
        /// </summary>
        public Point CurrentMousePosition
        {
            get
            {
                if (this.manager == null)
                    return System.Windows.Forms.Control.MousePosition;

                return this.manager.CurrentMousePosition;
            }
        }
        #endregion //CurrentMousePosition

        #region IsCenterIndicator

        internal bool IsCenterIndicator
        {
            get
            {
                return this.Position == DockingIndicatorPosition.Center;
            }
        }
        #endregion //IsCenterIndicator
        
        #region IsFullyTrusted

        /// <summary>
        /// The constructor reads this value to decide whether to pin MinimumSize.
        /// DockingIndicatorForm overrides it to return true.
        /// </summary>
        internal virtual bool IsFullyTrusted
        {
            get
            {
                return false;
            }
        }
        #endregion //IsFullyTrusted

        #region Manager

        internal DockingIndicatorManager Manager
        {
            get
            {
                return this.manager;
            }
            set
            {
                this.manager = value;
            }
        }
        #endregion //Manager

        #region Position

        internal DockingIndicatorPosition Position
        {
            get
            {
                return this.position;
            }
        }
        #endregion //Position
    
        #region IndicatorDefinition

        protected DockingIndicatorDefinition IndicatorDefinition
        {
            get
            {
                return indicatorDefinition;
            }
        }
        #endregion //IndicatorDefinition

    #endregion //Properties

    #region Methods

        #region ProcessMouseMove

        /// <summary>
        /// Does nothing unless the dock target under the mouse has changed. This keeps repeated
        /// mouse moves over the same target from repainting.
        /// </summary>
        internal void ProcessMouseMove()
        {
            DockTarget dockTarget = this.DockTarget;

            if (prevDockTarget != dockTarget)
            {
                // Stored before painting so the definition's drawing and the next comparison both
                // see the new target.
                this.prevDockTarget = dockTarget;

                // The manager is notified before the repaint and again after it, with the repaint
                // steps bracketed between the two calls.
                this.manager.BeforeIndicatorFormPaint();

                this.Invalidate(); //force repaint

                // Only definitions that support transparency push a new layered image. In the base
                // class the call does nothing.
                if ( indicatorDefinition.SupportsTransparency )
                    this.UpdateTransparency();

                // Without layered windows, Update forces the pending WM_PAINT to run now rather
                // than waiting for the message loop. With layered windows, the visible content
                // comes from UpdateTransparency instead.
                if (!this.manager.DockManager.DragManager.UseLayeredWindows)
                    this.Update();

                this.manager.AfterIndicatorFormPaint();
            }
        }
        #endregion //ProcessMouseMove	

        #region UpdateTransparency

        protected virtual void UpdateTransparency()
        {
            
        }
        #endregion //UpdateTransparency

    #endregion //Methods

    #region Base Class Overrides

        #region OnPaint

        /// <summary>
        /// base.OnPaint is not called. The definition draws the entire indicator onto the supplied
        /// Graphics.
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            this.indicatorDefinition.DrawIndicator(this, e.Graphics);
        }
        #endregion //OnPaint

        #region CreateHandle

        /// <summary>
        /// The region needs the definition and runs after the handle exists. A null region from the
        /// definition leaves the window rectangular.
        /// </summary>
        protected override void CreateHandle()
        {
            base.CreateHandle();

            Region newRegion = this.indicatorDefinition.CreateIndicatorRegion(this);
            
            #region Indicators with no region
            if (null == newRegion)
                return;
            #endregion // Indicators with no region


            // If assigning Region throws a SecurityException, the exception is swallowed and the
            // form keeps its rectangular shape.
            try
            {
                this.Region = newRegion;
            }
            catch (System.Security.SecurityException) 
            { 
            }            
	    }
        #endregion //CreateHandle

    #endregion //Base Class Overrides

        #region IsHottrackingAllowed

        /// <summary>
        /// True when no manager is attached. Otherwise the manager decides whether this indicator
        /// takes part.
        /// </summary>
        internal bool IsHottrackingAllowed
        {
            get
            {
                return 
                    this.Manager == null || 
                    this.Manager.CanIndicatorParticipate(this);
            }
        }
        #endregion //IsHottrackingAllowed

        #region IOwnedForm.Owner

        /// <summary>
        /// Returns the dock manager's host control as the owning control, or null when there is no
        /// manager.
        /// </summary>
        System.Windows.Forms.Control IOwnedForm.Owner
        {
            get
            {
                return 
                    this.Manager == null ? 
                    null : 
                    this.Manager.DockManager.HostControl;
            }
        }
        #endregion //IOwnedForm.Owner
}
	#endregion //DockingIndicatorFormUntrusted Class

    #region DockingIndicatorForm Class
    /// <summary>
    /// Fully trusted indicator form. It creates a layered window when the definition supports
    /// transparency and the OS offers layered windows. It also makes the form transparent to hit
    /// tests and sets its minimum track size.
    /// </summary>
    internal class DockingIndicatorForm : DockingIndicatorFormUntrusted
    {
        #region Constructor

        internal DockingIndicatorForm( DockingIndicatorManager manager, 
                                        DockingIndicatorPosition position,
                                        DockingIndicatorFormUntrusted centerIndicatorForm )
            : base(manager, position, centerIndicatorForm)
        {
        
        }
        #endregion //Constructor

    #region Base Class Overrides

        #region CreateHandle

        /// <summary>
        /// Runs after the base sets the region, so a transparent indicator gets its layered image
        /// as soon as its handle exists.
        /// </summary>
        protected override void CreateHandle()
        {
            base.CreateHandle();

            if (this.IndicatorDefinition.SupportsTransparency)
                this.UpdateTransparency();
	    }
        #endregion //CreateHandle

        #region CreateParams

        /// <summary>
        /// WS_EX_LAYERED is added only when the definition exists, supports transparency and the OS
        /// supports layered windows. UpdateTransparency likewise returns early when layered windows
        /// are unsupported.
        /// </summary>
        protected override System.Windows.Forms.CreateParams CreateParams
        {
            get
            {
                System.Windows.Forms.CreateParams createParams = base.CreateParams;

                if ( this.IndicatorDefinition != null && 
                    this.IndicatorDefinition.SupportsTransparency &&
                    LayeredWindowsSupported )
                {
                    createParams.ExStyle |= NativeWindowMethods.WS_EX_LAYERED;
                }

                return createParams;
            }
        }
        #endregion //CreateParams

    #endregion //Base Class Overrides

    #region Methods

        #region UpdateTransparency

        /// <summary>
        /// Builds a 32bpp ARGB image and hands it to UpdateLayeredWindow. The colours come from the
        /// form's normal painting and the alpha from the definition's alpha map. The image is
        /// placed at the form's current location and size, read once at the start.
        /// </summary>
        protected override void UpdateTransparency()
        {
            if ( !LayeredWindowsSupported )
                return;

            Bitmap bitmap = null;
            IntPtr screenDC = IntPtr.Zero;
            IntPtr targetDC = IntPtr.Zero;
            IntPtr hbitmap = IntPtr.Zero;
            IntPtr oldhbitmap = IntPtr.Zero;

			Point location = this.Location;
            Size newSize = this.Size;
            try
			{
                // DrawToBitmap renders the form's own painting into this 24bpp bitmap, which holds
                // colour only.
                using (Bitmap image = new Bitmap(newSize.Width, newSize.Height, System.Drawing.Imaging.PixelFormat.Format24bppRgb))
                {
                    using (Bitmap alphaMap = new Bitmap(newSize.Width, newSize.Height, System.Drawing.Imaging.PixelFormat.Format32bppArgb))
                    {
                        //Paint the content into the bitmap
                        this.DrawToBitmap(
                            image,
                            new Rectangle(Point.Empty, image.Size));
                       
                        // The definition draws into a separate 32bpp bitmap, and only its alpha
                        // bytes are used by the combining step.
                        using (Graphics g = Graphics.FromImage(alphaMap))
                        {
                            this.IndicatorDefinition.DrawAlphaMap(this, g);
                        }

                        // Both source bitmaps are disposed when the using blocks end. Only the
                        // combined bitmap survives, and the finally block disposes it.
                        bitmap = CombineImageWithAlphaMap(image, alphaMap);
                    }
                }

                NativeWindowMethods.SIZE wsize = NativeWindowMethods.SIZE.FromSize(newSize);
                NativeWindowMethods.POINT ptSrc = new NativeWindowMethods.POINT(0, 0);
                NativeWindowMethods.POINT currentLocation = NativeWindowMethods.POINT.FromPoint(location);

                IntPtr hwnd = this.Handle;

                // A SourceConstantAlpha of 255 adds no extra fade. AC_SRC_ALPHA makes
                // UpdateLayeredWindow use each pixel's own alpha.
                NativeWindowMethods.BLENDFUNCTION blend = new NativeWindowMethods.BLENDFUNCTION();;
                blend.BlendOp = NativeWindowMethods.AC_SRC_OVER;
                blend.BlendFlags = (byte)0;
                blend.SourceConstantAlpha = (byte)255;
                blend.AlphaFormat = NativeWindowMethods.AC_SRC_ALPHA;

                // GetDC with a zero handle returns the screen DC. The finally block releases it
                // with ReleaseDC.
                targetDC = NativeWindowMethods.GetDC(IntPtr.Zero);

                hbitmap = bitmap.GetHbitmap(Color.Black);

                screenDC = NativeWindowMethods.CreateCompatibleDC(targetDC);
                // The memory DC's previous bitmap is kept so it can be selected back before
                // cleanup.
                oldhbitmap = NativeWindowMethods.SelectObject(screenDC, hbitmap);

                // Replaces the layered window's contents. It copies from the memory DC starting at
                // source point (0,0), with the saved location and size, using per-pixel alpha
                // blending.
                NativeWindowMethods.UpdateLayeredWindow( hwnd, 
                                                        targetDC, 
                                                        ref currentLocation, 
                                                        ref wsize, 
                                                        screenDC, 
                                                        ref ptSrc, 
                                                        0, 
                                                        ref blend, 
                                                        NativeWindowMethods.ULW_ALPHA );

			}
            finally
            {
                //CLEANUP
                if ( screenDC != IntPtr.Zero )
                {
                    // Selects the original bitmap back into the memory DC first, so hbitmap is no
                    // longer selected when it is deleted below.
                    NativeWindowMethods.SelectObject( screenDC, oldhbitmap );
                    NativeWindowMethods.DeleteObject( screenDC );
                }
                if ( hbitmap != IntPtr.Zero )
                {
                    NativeWindowMethods.DeleteObject( hbitmap );
                }
                if ( targetDC != IntPtr.Zero )
                {
                    NativeWindowMethods.ReleaseDC( IntPtr.Zero, targetDC );
                }
                // The combined bitmap is owned here and disposed even if a native call above
                // failed.
                if ( bitmap != null )
                {
                    bitmap.Dispose();
                }
            }
        }
        #endregion //UpdateTransparency

    #endregion //Methods

    #region Properties

        #region IsFullyTrusted

        internal override bool IsFullyTrusted
        {
            get
            {
                return true;
            }
        }
        #endregion //IsFullyTrusted

    #endregion //Properties

    #region WndProc

        /// <summary>
        /// Customises two messages; all others go to the base handler.
        /// </summary>
        protected override void WndProc(ref Message m)
        {        
            switch (m.Msg)
            {

                // The base fills MINMAXINFO first. Only ptMinTrackSize is then overwritten with
                // 16x16, and the struct is written back to LParam.
                case NativeWindowMethods.WM_GETMINMAXINFO:
                    base.WndProc(ref m);
                    NativeWindowMethods.MINMAXINFO mmi = (NativeWindowMethods.MINMAXINFO) System.Runtime.InteropServices.Marshal.PtrToStructure(m.LParam, typeof(NativeWindowMethods.MINMAXINFO));
                    Size minSize = new Size(16, 16);
                    mmi.ptMinTrackSize = new NativeWindowMethods.POINT(minSize.Width, minSize.Height);
                    System.Runtime.InteropServices.Marshal.StructureToPtr(mmi, m.LParam, true);
                    m.Result = IntPtr.Zero;
                    break;

                // HTTRANSPARENT passes mouse hit tests to the window beneath, so the indicator
                // never takes the mouse during a drag.
                case NativeWindowMethods.WM_NCHITTEST:
					m.Result = (IntPtr)NativeWindowMethods.HTTRANSPARENT;
                    break;

                default:
                    base.WndProc(ref m);
                    break;
            }
        }
    #endregion // WndProc

    #region CombineImageWithAlphaMap

        /// <summary>
        /// Returns a new 32bpp ARGB bitmap that takes its colour from image and its alpha from
        /// alphaMap. The caller owns the result. Both inputs must have the same size.
        /// </summary>
        private static Bitmap CombineImageWithAlphaMap( Bitmap image, Bitmap alphaMap )
        {
            Bitmap resultImage = new Bitmap( image.Width, image.Height, System.Drawing.Imaging.PixelFormat.Format32bppArgb);

            try
            {
                //Lock the bitmap bits
                System.Drawing.Imaging.BitmapData data = image.LockBits(
                                new Rectangle(Point.Empty, image.Size),
                                System.Drawing.Imaging.ImageLockMode.ReadOnly,
                                System.Drawing.Imaging.PixelFormat.Format24bppRgb);

                System.Drawing.Imaging.BitmapData destData = alphaMap.LockBits(
                                    new Rectangle(Point.Empty, alphaMap.Size),
                                    System.Drawing.Imaging.ImageLockMode.ReadOnly,
                                    System.Drawing.Imaging.PixelFormat.Format32bppArgb);

                // Each buffer holds whole locked rows, padding included, so the rows are addressed
                // with Stride rather than width.
                byte[] bytes = new byte[data.Height * data.Stride];
                byte[] destBytes = new byte[destData.Height * destData.Stride];

                //Because the image does not have an alpha channel, we need to maintain
                // an extra alpha array to transfer into the Graphtics/Bitmap object's 
                // alpha components
                System.Runtime.InteropServices.Marshal.Copy(data.Scan0, bytes, 0, bytes.Length);
                System.Runtime.InteropServices.Marshal.Copy(destData.Scan0, destBytes, 0, destBytes.Length);

                // The colour bytes are copied over the alpha map's bytes, and each pixel's fourth
                // byte keeps the alpha map's value. For example, pixel 2 of a row has i=8 and
                // index=6. Source bytes 6 to 8 go to destination bytes 8 to 10, and byte 11 keeps
                // the alpha.
                for (int j = 0; j < data.Height; j++)
                {
                    int tindex = j * data.Stride;
                    int alphaMapIndex = j * destData.Stride;

                    int i = 0;
                    int index = 0;
                    // A 32bpp row's stride is exactly width times 4, so each four-byte step is one
                    // pixel. The 24bpp source advances three bytes per pixel.
                    while (i < destData.Stride)
                    {
                        System.Buffer.BlockCopy(
                            bytes, tindex + index, 
                            destBytes, alphaMapIndex + i, 
                            3);
                        i += 4; index += 3;
                    }
                }

                //Assign the destination bits
                System.Drawing.Imaging.BitmapData imgData = resultImage.LockBits(
                                    new Rectangle(Point.Empty, alphaMap.Size),
                                    System.Drawing.Imaging.ImageLockMode.WriteOnly,
                                    System.Drawing.Imaging.PixelFormat.Format32bppArgb);

                // The merged buffer is written into the result in one copy, then UnlockBits
                // commits it.
                System.Runtime.InteropServices.Marshal.Copy(
                    destBytes,
                    0,
                    imgData.Scan0,
                    destBytes.Length);

                resultImage.UnlockBits(imgData);
            }
            catch (System.Security.SecurityException)
            {
                // Slower fallback for when the locked-bits path throws a SecurityException. It
                // builds each result pixel from the alpha map's alpha and the image's colour
                // through GetPixel and SetPixel.
                for (int x = 0; x < image.Width; ++x)
                {
                    for (int y = 0; y < image.Height; ++y)
                    {   
                        Color alphaPixel = alphaMap.GetPixel(x, y);
                        Color pixel = image.GetPixel(x, y);

                        resultImage.SetPixel(x, y, Color.FromArgb(alphaPixel.A, pixel));
                    }
                }
            }

            return resultImage;
        }
        #endregion //CombineImageWithAlphaMap	

        #region LayeredWindowsSupported
        /// <summary>
        /// Asks Windows Forms whether the OS supports layered windows. Both CreateParams and
        /// UpdateTransparency depend on this check.
        /// </summary>
        internal static bool LayeredWindowsSupported
        {
            get
            {
                return System.Windows.Forms.OSFeature.Feature.IsPresent(System.Windows.Forms.OSFeature.LayeredWindows);
            }
        }
        #endregion //LayeredWindowsSupported
    }
    #endregion //DockingIndicatorForm Class
}
