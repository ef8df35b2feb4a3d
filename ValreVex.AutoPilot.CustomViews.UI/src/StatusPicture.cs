using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Imaging;
using ValreVex.Core.UI.Design;

namespace ValreVex.AutoPilot.CustomViews.UI
{
    /// <summary>
    /// Provides a way to monitor a status condition and display it as an image.
    /// </summary>
    [CategorizedToolboxItem("Status"), HideProperty(nameof(Image))]
    [ToolboxBitmap(typeof(StatusPicture), "ToolboxIcons.StatusPicture.ico"), ToolboxName("Status Picture")]
    public class StatusPicture : Picture, ISupportsStatusChannelAdaptor
    {
        #region - Private fields

        /// <summary>
        /// Backing field; the data handler sets it directly before a handle exists.
        /// </summary>
        private bool m_value;
        private Image m_onImage;
        private Image m_offImage;
        private StatusChannelAdaptor m_adaptor;

        #endregion


        /// <summary>
        /// Gets the current Status Value
        /// </summary>
        [Category("Status"), Description("The current value of the status condition to which this control is attached.")]
        public virtual bool Value
        {
            get => m_value;
            set
            {
                m_value = value;
                if (value)
                    Image = OnImage;
                else
                    Image = OffImage;

                InvalidateEx();
            }
        }

        /// <summary>
        /// Gets the default value for the Value property.
        /// </summary>
        /// <returns></returns>
        public virtual bool GetDefaultValue()
        {
            return false;
        }

        /// <summary>
        /// Resets the value of the Value property to its default value.
        /// </summary>
        public virtual void ResetValue()
        {
            Value = GetDefaultValue();
        }

        /// <summary>
        /// Ensures that the value is never serialized.
        /// </summary>
        /// <returns></returns>
        public virtual bool ShouldSerializeValue()
        {
            return false;
        }


        /// <summary>
        /// Gets or sets the image displayed when the control is On.
        /// </summary>
        [Category("Appearance"), Description("The image displayed by this control when the value is True (On)."), 
         DisplayName("On Image")]
        public Image OnImage
        {
            get { return m_onImage; }
            set
            {
                // Both images are checked against the control's dimensions before they are stored.
                CheckImageDimensions(value);
                m_onImage = value;
                // Only the image for the current state is shown at once; the other one is just
                // stored.
                if (Value) Image = value;
            }
        }

        /// <summary>
        /// Gets the default value for the OnImage property.
        /// </summary>
        /// <returns></returns>
        public virtual Image GetDefaultOnImage()
        {
            return null;
        }

        /// <summary>
        /// Resets the value of the OnImage property to its default value.
        /// </summary>
        public virtual void ResetOnImage()
        {
            OnImage = GetDefaultOnImage();
        }

        /// <summary>
        /// Ensures that the image is not serialized when it is default.
        /// </summary>
        /// <returns></returns>
        public virtual bool ShouldSerializeOnImage()
        {
            return (OnImage != GetDefaultOnImage());
        }

        /// <summary>
        /// Gets or sets the image displayed when the control is Off.
        /// </summary>
        [Category("Appearance"), Description("The image displayed by this control when the value is False (Off)."),
         DisplayName("Off Image")]
        public Image OffImage
        {
            get { return m_offImage; }
            set
            {
                CheckImageDimensions(value);
                m_offImage = value;
                if (Value == false) Image = value;
            }
        }

        /// <summary>
        /// Gets the default value for the OffImage property.
        /// </summary>
        /// <returns></returns>
        public virtual Image GetDefaultOffImage()
        {
            return null;
        }

        /// <summary>
        /// Resets the value of the OffImage property to its default value.
        /// </summary>
        public virtual void ResetOffImage()
        {
            OffImage = GetDefaultOffImage();
        }

        /// <summary>
        /// Ensures that the image is not serialized when it is default.
        /// </summary>
        /// <returns></returns>
        public virtual bool ShouldSerializeOffImage()
        {
            return (OffImage != GetDefaultOffImage());
        }

        /// <summary>
        /// Gets or sets the image displayed by the control.  Outside design mode the image is grayed while the control is disconnected or muted.
        /// </summary>
        public override Image Image
        {
            get => base.Image;
            set
            {
                // Change the image (it will be the correct one for the current config)
                if (!DesignMode)
                    if ((m_adaptor == null) || (!m_adaptor.IsConnected) || (m_adaptor.IsMuted)) value = GetGrayscale(value);
                // Any image assigned at run time goes through this setter, so the state images are
                // greyed while there is no adaptor, it is disconnected or muted.
                base.Image = value;
            }
        }

        /// <summary>
        /// Gets whether the control is connected.
        /// </summary>
        public override bool IsConnected => (this.ChannelAdaptor != null) && (this.ChannelAdaptor.IsConnected);

        /// <summary>
        /// Gets whether the control is muted.
        /// </summary>
        public override bool IsMuted => (this.ChannelAdaptor != null) && (this.ChannelAdaptor.IsMuted);

        /// <summary>
        /// Creates a new instance of this type.
        /// </summary>
        public StatusPicture()
        {
            // Value is reset before the images; the Off image reset then sets Image, because Value
            // is false.
            ResetValue();
            ResetOnImage();
            ResetOffImage();
        }

        /// <summary>
        /// Cleans up the control and it's StatusChannelAdaptor.
        /// </summary>
        /// <param name="disposing">Whether we are disposing or not.</param>
        protected override void Dispose(bool disposing)
        {
            // Base first, then the adaptor is disposed and its handlers detached through the
            // setter.
            base.Dispose(disposing);

            if (ChannelAdaptor != null)
            {
                ChannelAdaptor.Dispose();
                ChannelAdaptor = null;
            }

        }

        /// <summary>
        /// Converts the default image to a grayscale image.
        /// </summary>
        /// <param name="image">The image to convert.</param>
        /// <returns>The resulting image.</returns>
        protected Image GetGrayscale(Image image)
        {
            // A null image stays null; in design mode the original is returned unconverted.
            if (image == null) return null;
            if (DesignMode) return image;

            Image img = null;
            try
            {
                // The clone is changed, not the source, so OnImage and OffImage keep their
                // colours.
                img = (Image)image.Clone();
                // The cast assumes a Bitmap; for any other Image type it throws, the catch
                // swallows it and the unconverted clone is returned.
                Bitmap bmp = (Bitmap)img;

                // Locked as 24 bit RGB, so each pixel is three bytes in blue, green, red order.
                BitmapData data = bmp.LockBits(new Rectangle(0, 0, bmp.Width, bmp.Height), ImageLockMode.ReadWrite,
                    PixelFormat.Format24bppRgb);

                // Get width and height of bitmap 
                int width = bmp.Width;
                int height = bmp.Height;

                // overall width of one line in bytes 
                int datawidth = data.Stride;

                // pointer to first pixel 
                unsafe
                {
                    // Needs unsafe compilation; p walks the locked buffer row by row.
                    byte* p = (byte*)data.Scan0;

                    // Number of unused space at the end of a line. 
                    int offset = datawidth - width * 3;
                    int red, green, blue;

                    // pixel processing 
                    for (int y = 0; y < height; y++)
                    {
                        for (int x = 0; x < width; x++)
                        {
                            //Get the pixels
                            blue = p[0];
                            green = p[1];
                            red = p[2];
                            //Convert to a shade of gray, then make it 66% gray for dimmer presentation
                            p[0] = p[1] = p[2] = (byte)(((0.299 * red) + (0.587 * green) + (0.114 * blue)) * .66);
                            p += 3;
                        }
                        p += offset;
                    }
                }
                // The bits must be unlocked before the bitmap is used or drawn.
                bmp.UnlockBits(data);
                img = bmp;
            }
            catch { }
            // Returns the clone, converted if no exception occurred.
            return img;
        }

        #region - Channel Binding

        /// <summary>
        /// Gets or sets the channel and adaptor to use to communicate to the ChartManager.
        /// If this is omitted, the control will not do anything.
        /// </summary>
        [Category("Status"), Description("Assigns a specific status condition to this control."), DisplayName("Channel Adaptor"),
         DefaultValue(null)]
        public virtual StatusChannelAdaptor ChannelAdaptor
        {
            get { return m_adaptor; }
            set
            {
                //Remove the current binding request.
                if (m_adaptor != null)
                {
                    m_adaptor.BindingChanged -= m_adaptor_BindingChanged;
                    m_adaptor.DataChanged -= m_adaptor_DataChanged;
                    m_adaptor.ConnectionStateChanged -= m_adaptor_ConnectionStateChanged;
                    m_adaptor.SourceAppearanceChanged -= m_adaptor_SourceAppearanceChanged;
                }

                //Setup the new channel adaptor
                m_adaptor = value;

                //If this is a valid adaptor, assign it
                if (m_adaptor != null)
                {
                    m_adaptor.BindingChanged += m_adaptor_BindingChanged;
                    m_adaptor.DataChanged += m_adaptor_DataChanged;
                    m_adaptor.ConnectionStateChanged += m_adaptor_ConnectionStateChanged;
                    m_adaptor.SourceAppearanceChanged += m_adaptor_SourceAppearanceChanged;
                }

                // Resolving also reassigns Image, so the greyscale state follows the new adaptor
                // at once.
                ResolveAdaptor();
                InvalidateEx();
            }
        }

        //There are no related properties to set for this, since it will just display the image.

        #endregion

        #region - Event Handling

        /// <summary>
        /// Invoked when the control is initialized
        /// </summary>
        protected override void OnEndInit()
        {
            base.OnEndInit();
            ResolveAdaptor();
        }

        /// <summary>
        /// Ensures that any changes to the related channel adaptor are propagated to the control binding.
        /// </summary>
        private void ResolveAdaptor()
        {
            if ((m_adaptor != null) && (!IsInitializing))
            {
                m_adaptor.Resolve(this);
                SetAutomaticProperties(m_adaptor.AutoSetProperties);
            }

            // Reassigned every time so the grey or full-colour version matches the current
            // connection state.
            Image = (Value) ? OnImage : OffImage;
        }



        private void m_adaptor_DataChanged(object sender, EventArgs e)
        {
            //If the control is or about to be disposed, don't update.
            if (IsDisposed || Disposing) return;
            //Defer the editing of the control to the appropriate thread
            if (InvokeRequired)
            {
                BeginInvoke(new EventHandler(m_adaptor_DataChanged), sender, e);
                return;
            }

            //If the handler is not created, just update the value directly.
            if ((!IsHandleCreated) || (FindForm() == null) || (!FindForm().IsHandleCreated))
            {
                // Without a handle the field is set directly and the image swapped without
                // invalidating.
                if (m_adaptor != null)
                {
                    m_value = m_adaptor.Value;
                    if (m_value)
                        Image = OnImage;
                    else
                        Image = OffImage;
                }
                return;
            }

            //Update the real property
            if (m_adaptor != null) Value = m_adaptor.Value;
        }

        private void m_adaptor_ConnectionStateChanged(object sender, EventArgs e)
        {
            //If the control is or about to be disposed, don't update.
            if (IsDisposed || Disposing || !IsHandleCreated) return;
            //Defer the editing of the control to the appropriate thread
            if (InvokeRequired)
            {
                // Synchronous, unlike the data handler; the calling thread waits for the UI
                // update.
                Invoke(new EventHandler(m_adaptor_ConnectionStateChanged), sender, e);
                return;
            }

            // Connection change runs first, then disconnect forces Off, which reassigns Image
            // greyed.
            OnConnectionStateChanged();

            //When we disconnect, we need to set the value back to false.
            if (!m_adaptor.IsConnected) Value = false;
        }

        private void m_adaptor_BindingChanged(object sender, EventArgs e)
        {
            ResolveAdaptor();
        }

        private void m_adaptor_SourceAppearanceChanged(object sender, EventArgs e)
        {
            // Assumes the adaptor is still attached; the handler is detached whenever it is
            // cleared.
            SetAutomaticProperties(m_adaptor.AutoSetProperties);
        }


        #endregion
    }
}
