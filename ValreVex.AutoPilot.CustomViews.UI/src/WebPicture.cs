/*
 * Shows an image fetched over HTTP and refetches it on a timer. A SimpleTimer calls RunUpdater
 * every 250 milliseconds; once RefreshRate seconds have passed since m_lastUpdate,
 * StartWebImageDownload starts an async WebClient read, and web_OpenReadCompleted hands the stream
 * to SetImage, which decodes it, moves to the UI thread, checks it with IsImageValid and puts a
 * copy in the PictureBox. Status text goes through ShowMessage and ClearMessage into m_message,
 * which pictureBox_Paint draws in place of the update-time stamp. Setting Url, Username or
 * Password resets m_lastUpdate to DateTime.MinValue so the next tick refetches at once.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Design;
using System.Drawing.Imaging;
using System.IO;
using System.Net;
using System.Windows.Forms;
using ValreVex.Core;
using ValreVex.Core.ApplicationEvents;
using ValreVex.Core.UI.Design;

namespace ValreVex.AutoPilot.CustomViews.UI
{
    /// <summary>
    /// Plain property bag holding the same settings WebPicture exposes at design time.
    /// </summary>
    public class WebPictureData : CustomViewComponentBaseData
    {
        public virtual PictureBoxSizeMode SizeMode { get; set; }
        public virtual string Url { get; set; }
        public virtual string Username { get; set; }
        public virtual string Password { get; set; }
        public int RefreshRate { get; set; }
        public bool ShowUpdateTime { get; set; }
    }

    [HideProperty("AntiAliased")]
    [HideProperty("Font")]
    [HideProperty("ForeColor")]
    [CategorizedToolboxItem("General")]
    [HideProperty("AutoSetProperties")]
    [ToolboxBitmap(typeof(WebPicture), "ToolboxIcons.WebPicture.ico")]
    [ToolboxName("Web Picture")]
    public class WebPicture : CustomViewComponentBase
    {
        #region Properties

        #region Design-Time Properties

        /// <summary>
        ///     Default size of this control.
        /// </summary>
        protected override Size DefaultSize => new Size(100, 100);

        /// <summary>
        ///     Background color of this control.
        /// </summary>
        public override Color BackColor
        {
            // The PictureBox covers the whole control, so the back color is kept on it rather than
            // on the control itself.
            get => m_pictureBox.BackColor;
            set
            {
                m_pictureBox.BackColor = value;
                Invalidate();
            }
        }

        /// <summary>
        ///     Gets default value of this property.  Override in device-specific controls if necessary.
        /// </summary>
        public override Color GetDefaultBackColor()
        {
            return SystemColors.Control;
        }

        public override bool ShouldSerializeBackColor()
        {
            return BackColor != GetDefaultBackColor();
        }

        public override void ResetBackColor()
        {
            BackColor = GetDefaultBackColor();
        }

        /// <summary>
        ///     Mode used to size picture displayed in this control.
        /// </summary>
        [Category("Appearance")]
        [Description("Determines how the image is sized inside of the control.")]
        [DisplayName("Size Mode")]
        public virtual PictureBoxSizeMode SizeMode
        {
            get => m_pictureBox.SizeMode;
            set
            {
                // HandleAutoSize runs right after the mode change so the control and the
                // PictureBox follow the new mode at once.
                m_pictureBox.SizeMode = value;
                HandleAutoSize();
                Invalidate();
            }
        }

        /// <summary>
        ///     Gets the default value of this property.  Override in device-specific controls if necessary.
        /// </summary>
        public virtual PictureBoxSizeMode GetDefaultSizeMode()
        {
            return PictureBoxSizeMode.Zoom;
        }

        public virtual void ResetSizeMode()
        {
            SizeMode = GetDefaultSizeMode();
        }

        public virtual bool ShouldSerializeSizeMode()
        {
            return SizeMode != GetDefaultSizeMode();
        }

        /// <summary>
        ///     URL of the picture to display.
        /// </summary>
        [Category("Picture")]
        [Description("URL of the picture to show.")]
        [DisplayName("URL")]
        public virtual string Url
        {
            get => m_url;
            set
            {
                m_url = value;
                if (!m_url.StartsWith("http", StringComparison.OrdinalIgnoreCase))
                {
                    m_url = "http://" + m_url;
                }
                // DateTime.MinValue makes the elapsed time in RunUpdater huge, so the new address
                // is fetched on the next timer tick.
                m_lastUpdate = DateTime.MinValue;
            }
        }

        /// <summary>
        ///     Gets default value of this property.  Override in device-specific controls if necessary.
        /// </summary>
        public virtual string GetDefaultUrl()
        {
            return "";
        }

        public virtual void ResetUrl()
        {
            Url = GetDefaultUrl();
        }

        public virtual bool ShouldSerializeUrl()
        {
            return Url != GetDefaultUrl();
        }

        /// <summary>
        ///     Username for user to access the picture.
        /// </summary>
        [Category("Picture")]
        [Description("Username of account with authorization to view this picture (optional).")]
        public virtual string Username
        {
            get => m_userName;
            set
            {
                m_userName = value;
                // Forces a refetch on the next tick with the new account.
                m_lastUpdate = DateTime.MinValue;
            }
        }

        /// <summary>
        ///     Gets default value of this property.  Override in device-specific controls if necessary.
        /// </summary>
        public virtual string GetDefaultUsername()
        {
            return "";
        }

        public virtual void ResetUsername()
        {
            Username = GetDefaultUsername();
        }

        public virtual bool ShouldSerializeUsername()
        {
            return Username != GetDefaultUsername();
        }

        /// <summary>
        ///     Password for user to access the picture.
        /// </summary>
        [Category("Picture")]
        [Description("Password of account with authorization to view this picture (optional).")]
        public virtual string Password
        {
            get => m_password;
            set
            {
                m_password = value;
                // Forces a refetch on the next tick with the new password.
                m_lastUpdate = DateTime.MinValue;
            }
        }

        /// <summary>
        ///     Gets default value of this property.  Override in device-specific controls if necessary.
        /// </summary>
        public virtual string GetDefaultPassword()
        {
            return "";
        }

        public virtual void ResetPassword()
        {
            Password = GetDefaultPassword();
        }

        public virtual bool ShouldSerializePassword()
        {
            return Password != GetDefaultPassword();
        }

        /// <summary>
        ///     The rate at which to refresh the picture.
        /// </summary>
        [Category("Picture")]
        [Description("The rate (in seconds) at which to refresh the picture.")]
        [DisplayName("Refresh Rate")]
        public int RefreshRate
        {
            get => m_refreshRate;
            // Checked by RunUpdater in seconds; with 0 or less every tick passes the test, and
            // only m_web.IsBusy keeps requests from overlapping.
            set => m_refreshRate = value;
        }

        /// <summary>
        ///     Gets default value of this property.  Override in device-specific controls if necessary.
        /// </summary>
        public virtual int GetDefaultRefreshRate()
        {
            return 60;
        }

        public virtual void ResetRefreshRate()
        {
            RefreshRate = GetDefaultRefreshRate();
        }

        public virtual bool ShouldSerializeRefreshRate()
        {
            return RefreshRate != GetDefaultRefreshRate();
        }

        /// <summary>
        ///     Determines whether or not to show the last update time of the picture.
        /// </summary>
        [Category("Picture")]
        [Description("Shows the time of the last update in the corner of the picture.")]
        [DisplayName("Show Update Time")]
        public bool ShowUpdateTime
        {
            get => m_showUpdateTime;
            set
            {
                m_showUpdateTime = value;
                // Refresh repaints the PictureBox synchronously, so the stamp appears or
                // disappears without waiting for the next image.
                m_pictureBox.Refresh();
            }
        }

        /// <summary>
        ///     Gets default value of this property.  Override in device-specific controls if necessary.
        /// </summary>
        public virtual bool GetDefaultShowUpdateTime()
        {
            return false;
        }

        public virtual void ResetShowUpdateTime()
        {
            ShowUpdateTime = GetDefaultShowUpdateTime();
        }

        public virtual bool ShouldSerializeShowUpdateTime()
        {
            return ShowUpdateTime != GetDefaultShowUpdateTime();
        }

        #endregion

        #endregion

        #region Members

        /// <summary>
        /// Used with Invoke to run ShowMessage on the UI thread.
        /// </summary>
        private delegate void MessageWriter(string message);

        /// <summary>
        /// Used with Invoke and BeginInvoke to run SetImage on the UI thread.
        /// </summary>
        private delegate void ImageUpdater(Image image);

        private SimpleTimer m_refreshTimer;
        /// <summary>
        /// Set under m_lock in Dispose and read under the same lock in RunUpdater, so ticks after
        /// disposal stop before starting a download.
        /// </summary>
        private volatile bool m_shutdown;
        private string m_url;
        private string m_userName;
        private string m_password;
        private int m_refreshRate;
        private bool m_showUpdateTime;
        private readonly PictureBox m_pictureBox = new PictureBox();
        private readonly WebClient m_web;
        /// <summary>
        /// DateTime.MinValue means "fetch on the next tick"; it also hides the update-time stamp in
        /// pictureBox_Paint.
        /// </summary>
        protected DateTime m_lastUpdate = DateTime.MinValue;
        /// <summary>
        /// A non-empty message replaces the time stamp when the PictureBox paints.
        /// </summary>
        private string m_message = "";
        /// <summary>
        /// Compared with Url so "Loading..." is shown only when the address has changed since the
        /// last request.
        /// </summary>
        private string m_lastUrl = "";
        private readonly object m_lock = new object();
        /// <summary>
        /// Counts invalid images in a row; reset to zero by the first valid one.
        /// </summary>
        private int imageErrorCount = 0;
        private const int MaxImageRetries = 10;

        #endregion

        /// <summary>
        ///     Class initialization.
        ///     NOTE: All property defaults should be initialized here (for the designer host).
        /// </summary>
        public WebPicture()
        {
            // The PictureBox is added before the ControlAdded handler is attached, so it stays at
            // index 0 and does not trigger the handler.
            Controls.Add(m_pictureBox);
            m_pictureBox.Location = new Point(0, 0);
            m_pictureBox.Size = Size;
            m_pictureBox.Click += m_pictureBox_Click;
            m_pictureBox.Paint += pictureBox_Paint;
            ControlAdded += M_pictureBox_ControlAdded;

            // The Reset calls go through the property setters, so they need m_pictureBox, which
            // the field initializer has already created.
            ResetBackColor();
            ResetSizeMode();
            ResetUrl();
            ResetUsername();
            ResetPassword();
            ResetRefreshRate();
            ResetShowUpdateTime();

            // The WebClient is created before the timer, because the timer's first tick comes with
            // no delay and may call into m_web.
            m_web = new WebClient();
            m_web.OpenReadCompleted += web_OpenReadCompleted;
            m_refreshTimer = new SimpleTimer(RunUpdater, TimeSpan.Zero, TimeSpan.FromMilliseconds(250));
        }
        private void M_pictureBox_ControlAdded(object sender, ControlEventArgs e)
        {
            // Acts only when a second child has joined the PictureBox, and moves that child into
            // the PictureBox so it is shown over the image.
            if (Controls.Count != 2)
            {
                return;
            }

            Controls[1].Parent = m_pictureBox;
        }
        #region Protected Functions

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            HandleAutoSize();
        }

        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);
            // In AutoSize mode the PictureBox sets the size, so HandleAutoSize snaps the control
            // back to it; in other modes the PictureBox is stretched to the new control size.
            if (SizeMode != PictureBoxSizeMode.AutoSize)
            {
                m_pictureBox.Size = Size;
            }
            else
            {
                HandleAutoSize();
            }
        }

        protected override void InvalidateEx()
        {
            // The PictureBox covers the control and draws the border and text, so it has to be
            // invalidated along with the control.
            m_pictureBox.Invalidate();
            base.InvalidateEx();
        }

        protected void ShowMessage(string message)
        {
            try
            {
                // Timer ticks and download callbacks can arrive during or after disposal; those
                // calls are dropped.
                if (IsDisposed || Disposing)
                {
                    return;
                }

                if (InvokeRequired)
                {
                    Invoke(new MessageWriter(ShowMessage), message);
                    return;
                }

                // Before the control and its form have handles, the image is cleared and the
                // message stored but no repaint is forced; the next paint draws the stored
                // message.
                if (!IsHandleCreated || FindForm() == null || !FindForm().IsHandleCreated)
                {
                    m_pictureBox.Image = null;
                    m_message = message;
                    return;
                }

                // Clearing the image leaves only the border and message visible.
                m_pictureBox.Image = null;
                m_message = message;
                m_pictureBox.Refresh();
            }
            catch
            {
            }
        }

        protected void ClearMessage()
        {
            if (IsDisposed || Disposing)
            {
                return;
            }

            if (InvokeRequired)
            {
                Invoke(new MethodInvoker(ClearMessage));
                return;
            }

            // The message is cleared even when no repaint can be forced yet, so the next paint
            // shows the image or stamp.
            m_message = "";
            if (!IsHandleCreated || FindForm() == null || !FindForm().IsHandleCreated)
            {
                return;
            }

            m_pictureBox.Refresh();
        }

        protected override void Dispose(bool disposing)
        {
            lock (m_lock)
            {
                base.Dispose(disposing);
                m_shutdown = true;
            }

            if (m_web.IsBusy)
            {
                m_web.CancelAsync();
            }

            m_refreshTimer.Dispose();
            m_web.Dispose();
        }

        protected void SetImage(Stream s)
        {
            // The decoded image lives only inside this using block; Invoke, unlike BeginInvoke,
            // waits for SetImage(Image) to finish copying it before it is disposed.
            using (var image = Image.FromStream(s))
            {
                if (InvokeRequired)
                {
                    Invoke(new ImageUpdater(SetImage), image);
                }
                else
                {
                    SetImage(image);
                }
            }
        }

        protected void SetImage(Image image)
        {
            try
            {
                if (IsDisposed || Disposing)
                {
                    return;
                }

                if (InvokeRequired)
                {
                    BeginInvoke(new ImageUpdater(SetImage), image);
                    return;
                }

                // The previous image is disposed before the new one is checked, so an invalid
                // download leaves the box empty rather than showing the old picture.
                var previous = m_pictureBox.Image;
                m_pictureBox.Image = null;
                previous?.Dispose();
                // A copy is kept so the displayed image does not depend on the decoded image,
                // which the caller disposes.
                var clone = (Image) image.Clone();
                if (!IsImageValid(clone))
                {
                    clone.Dispose();
                    imageErrorCount++;
                    // With MaxImageRetries at 10, nine invalid images in a row each start an
                    // immediate new download and the tenth shows the error text instead.
                    if (imageErrorCount >= MaxImageRetries)
                    {
                        ShowMessage("Error Loading Image.");
                    }
                    else
                    {
                        StartWebImageDownload();
                    }
                    return;
                }
                imageErrorCount = 0;
                
                
                m_pictureBox.Image = clone;
                HandleAutoSize();
            }
            catch
            {
            }
        }

        private bool IsImageValid(Image clone)
        {
            // Each failed check writes an informational log entry naming the check and the value
            // seen, then rejects the image.
            if (clone.FrameDimensionsList.Length == 0)
            {
                ApplicationLog.WriteEntry(EventLogEntryType.Information,"Web Picture failed GID check: " + clone.FrameDimensionsList.Length);
                return false;
            }
            if (clone.Height <= 0)
            {
                ApplicationLog.WriteEntry(EventLogEntryType.Information,"Web Picture failed Height check: " + clone.Height);
                return false;
            }

            if (clone.HorizontalResolution <= 0)
            {
                ApplicationLog.WriteEntry(EventLogEntryType.Information,"Web Picture failed HorizontalResolution check: " + clone.HorizontalResolution);
                return false;
            }
            if (clone.PixelFormat == PixelFormat.Undefined || clone.PixelFormat == PixelFormat.DontCare)
            {
                ApplicationLog.WriteEntry(EventLogEntryType.Information,"Web Picture failed PixelFormat check:" + clone.PixelFormat);
                return false;
            }
            // Only BMP, GIF, JPEG, PNG and TIFF data is accepted, judged by the decoder's raw
            // format.
            if (clone.RawFormat.Guid != ImageFormat.Bmp.Guid
                && clone.RawFormat.Guid != ImageFormat.Gif.Guid
                && clone.RawFormat.Guid != ImageFormat.Jpeg.Guid
                && clone.RawFormat.Guid != ImageFormat.Png.Guid
                && clone.RawFormat.Guid != ImageFormat.Tiff.Guid)
            {
                ApplicationLog.WriteEntry(EventLogEntryType.Information,"Web Picture failed RawFormat check: " + clone.RawFormat);
                return false;
            }

            if (clone.VerticalResolution <= 0)
            {
                ApplicationLog.WriteEntry(EventLogEntryType.Information,"Web Picture failed VerticalResolution check: " + clone.VerticalResolution);
                return false;
            }

            return true;
        }

        protected void HandleAutoSize()
        {
            if (IsDisposed || Disposing)
            {
                return;
            }
            if (InvokeRequired)
            {
                Invoke(new MethodInvoker(HandleAutoSize));
                return;
            }

            // Sizes are left alone until the control sits on a form with a handle.
            if (!IsHandleCreated || FindForm() == null || !FindForm().IsHandleCreated)
            {
                return;
            }

            if (!IsInitializing && SizeMode == PictureBoxSizeMode.AutoSize)
            {
                // In AutoSize mode the PictureBox sizes itself to the image, and the control takes
                // that size.
                Size = m_pictureBox.Size;
                return;
            }
            // IsInitializing comes from the base class; while it is true neither size is changed.
            if (!IsInitializing && SizeMode != PictureBoxSizeMode.AutoSize)
            {
                m_pictureBox.Size = Size;
            }
        }

        #endregion

        #region Overridden Control Functions

        private void m_pictureBox_Click(object sender, EventArgs e)
        {
            // Clicks land on the PictureBox because it covers the control, so they are passed on
            // as the control's own Click.
            OnClick(e);
        }

        #endregion

        #region Picture Box Event Handlers

        private void pictureBox_Paint(object sender, PaintEventArgs e)
        {
            // The border is drawn over the PictureBox, since it hides the control's own surface.
            DrawBorder(new Rectangle(0, 0, m_pictureBox.Width, m_pictureBox.Height), e.Graphics);

            if (m_message.Length > 0)
            {
                e.Graphics.DrawString(m_message, Font, SystemBrushes.WindowText, 8, 8);
            }
            else if (ShowUpdateTime && m_lastUpdate != DateTime.MinValue)
            {
                string time = m_lastUpdate.ToShortTimeString();
                SizeF sz = e.Graphics.MeasureString(time, Font);
                // The stamp sits in the bottom-right corner: with a 100x100 control and text
                // measuring 40x15, lft = 100 - 44 = 56 and top = 100 - 19 = 81, giving a 42x17 box
                // that ends 2 pixels inside both edges.
                int lft = (int) (Width - (sz.Width + 4));
                int top = (int) (Height - (sz.Height + 4));
                var r = new Rectangle(lft, top, (int) sz.Width + 2, (int) sz.Height + 2);

                // Alpha 160 gives a half-transparent white backing so the black text stays
                // readable over the picture.
                using (Brush brush = new SolidBrush(Color.FromArgb(160, Color.White)))
                {
                    e.Graphics.FillRectangle(brush, r);
                }
                
                e.Graphics.DrawString(time, Font,
                    Brushes.Black, r.Left + 1, r.Top + 1);
            }
        }

        #endregion

        #region Web Client Functions

        private void RunUpdater()
        {
            try
            {
                // Only the shutdown check is under the lock; the download starts outside it.
                lock (m_lock)
                {
                    if (m_shutdown)
                    {
                        return;
                    }
                }

                TimeSpan tspan = DateTime.Now - m_lastUpdate;
                // Example: with RefreshRate 60 and the last update at 12:00:00, a tick at
                // 12:00:59.9 does nothing and the tick at 12:01:00.1 starts a download.
                if (tspan.TotalSeconds >= RefreshRate)
                {
                    // The timestamp is set before the request, so a failing URL is retried only
                    // after another RefreshRate seconds rather than on every tick.
                    m_lastUpdate = DateTime.Now;
                    StartWebImageDownload();
                }
            }
            catch (UriFormatException)
            {
                // Raised by new Uri in StartWebImageDownload when the address cannot be parsed.
                ShowMessage(string.Format("Invalid URL ({0}).", Url));
            }
            catch (Exception ex)
            {
                ShowMessage("Unable to load picture: " + ex.Message);
            }
        }

        private void StartWebImageDownload()
        {
            if (!string.IsNullOrEmpty(Url) && Url != "http://")
            {
                if (Url != m_lastUrl)
                {
                    ShowMessage("Loading...");
                }

                // The proxy always gets the current user's default credentials.
                m_web.Proxy.Credentials = CredentialCache.DefaultCredentials;
                
                // Site credentials are assigned only when both Username and Password are
                // non-empty.
                if (!string.IsNullOrEmpty(Username) && !string.IsNullOrEmpty(Password))
                {
                    m_web.Credentials = new NetworkCredential(Username, Password);
                }

                m_web.Headers["user-agent"] = "AutoPilot/v" + Application.ProductVersion;

                // m_lastUrl and the headers are updated even when a request is already running; in
                // that case no new request starts, and the next refetch waits for the completion
                // to reset m_lastUpdate.
                m_lastUrl = Url;
                if (!m_web.IsBusy)
                {
                    m_web.OpenReadAsync(new Uri(Url));
                }
            }
            else
            {
                // An empty message clears both the text and the image, and MinValue keeps the next
                // tick checking again.
                ShowMessage("");
                m_lastUpdate = DateTime.MinValue;
            }
        }

        private void web_OpenReadCompleted(object sender, OpenReadCompletedEventArgs e)
        {
            try
            {
                // A cancelled read, as started by Dispose, returns at once without touching the
                // display or m_lastUpdate.
                if (e.Cancelled)
                {
                    return;
                }

                if (e.Error != null)
                {
                    ShowMessage("Unable to load picture: " + e.Error.Message);
                }

                else
                {
                    ClearMessage();
                    // SetImage decodes and copies the stream synchronously, so disposing the
                    // result afterwards is safe.
                    SetImage(e.Result);
                    e.Result.Dispose();
                }

                // Set after success or failure, so the next attempt waits RefreshRate seconds from
                // the end of this one.
                m_lastUpdate = DateTime.Now;
            }
            catch (Exception ex)
            {
                ShowMessage("Unable to load picture: " + ex.Message);
            }
        }

        #endregion
    }
}
