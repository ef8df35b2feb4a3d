using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using ValreVex.AutoPilot.CustomViews;
using ValreVex.Core;
using ValreVex.Core.UI.Design;
using ApplicationEvents = ValreVex.Core.ApplicationEvents;

namespace ValreVex.AutoPilot.CustomViews.UI
{
    /// <summary>
    /// A timer element for viewing durations of specified values.
    /// </summary>
    [ToolboxBitmap(typeof(TimerChannel), "ToolboxIcons.TextMeter.ico")]
    [ToolboxName("Timer Channel")]
    [CategorizedToolboxItem("Timers")]
    public class TimerChannel : CustomViewComponentBase
    {
        ContentAlignment m_alignment;
        TimerChannelAdaptor m_adaptor;
        /// <summary>
        /// Each entry turns a whole-second duration into the value text for one TimerFormat; see
        /// m_formatConversions.
        /// </summary>
        private delegate string TimeSpanFormat(TimeSpan t);
        uint m_value;
        TimerFormat m_Format;
        /// <summary>
        /// Gets or sets the TimerChannelAdaptor.
        /// </summary>
        [Category("Timer"), DefaultValue(null)]
        [Description("Assigns a specific meter to this control.")]
        [DisplayName("Channel Adaptor")]
        public virtual TimerChannelAdaptor ChannelAdaptor
        {
            get { return m_adaptor; }
            set
            {
                // Unhook the old adaptor before replacing it, or it would keep raising events into
                // this control and keep it alive.
                if (m_adaptor != null)
                {
                    m_adaptor.BindingChanged -= m_adaptor_BindingChanged;
                    m_adaptor.DataChanged -= m_adaptor_DataChanged;
                    m_adaptor.ConnectionStateChanged -= m_adaptor_ConnectionStateChanged;
                    m_adaptor.SourceAppearanceChanged -= m_adaptor_SourceAppearanceChanged;
                }

                m_adaptor = value;

                if (m_adaptor != null)
                {
                    m_adaptor.BindingChanged += m_adaptor_BindingChanged;
                    m_adaptor.DataChanged += m_adaptor_DataChanged;
                    m_adaptor.ConnectionStateChanged += m_adaptor_ConnectionStateChanged;
                    m_adaptor.SourceAppearanceChanged += m_adaptor_SourceAppearanceChanged;
                }

                // Resolve runs on every assignment, including null; ResolveAdaptor itself skips a
                // null adaptor and any call made while initializing.
                ResolveAdaptor();
                InvalidateEx();
            }
        }
        /// <summary>
        /// Gets or sets the value of the meter.
        /// </summary>
        [Category("Timer")]
        [Description("Current value displayed by the control in total number of seconds.")]
        public virtual uint Value
        {
            get { return this.m_value; }
            set
            {
                // Always whole seconds; GetValueString turns it into a TimeSpan, so 3725 means 1
                // hour, 2 minutes and 5 seconds.
                this.m_value = value;
                this.Invalidate();
            }
        }
        /// <summary>
        /// Gets the default size of the control.
        /// </summary>
        protected override Size DefaultSize
        {
            get
            {
                return new Size(72, 24);
            }
        }
        /// <summary>
        /// Gets or sets where inside the meter the value is displayed.
        /// </summary>
        [Category("Appearance"), Description("Determines the position of the value inside the control.")]
        [DisplayName("Alignment")]
        public ContentAlignment Alignment
        {
            get
            {
                return this.m_alignment;
            }
            set
            {
                this.m_alignment = value;
                this.Invalidate();
            }
        }

        /// <summary>
        /// Gets the default value of the <see cref="Alignment"/> property.
        /// </summary>
        /// <returns>A <see cref="ContentAlignment"/> that represents the default <see cref="Alignment"/>. 
        /// The default is <see cref="ContentAlignment.MiddleLeft"/>.</returns>
        public virtual ContentAlignment GetDefaultAlignment()
        {
            return ContentAlignment.MiddleLeft;
        }
        /// <summary>
        /// Resets the <see cref="Alignment"/> property to its default value.
        /// </summary>
        public virtual void ResetAlignment()
        {
            this.Alignment = GetDefaultAlignment();
        }
        /// <summary>
        /// Gets a value indicating whether the <see cref="Alignment"/> property value should be serialized.
        /// </summary>
        /// <returns>Always true.</returns>
        public virtual bool ShouldSerializeAlignment()
        {
            return true;
        }
        /// <summary>
        /// Gets or sets the format of the visible display.
        /// </summary>
        [Category("Appearance")]
        [Description("Determines the format of the timer string.")]
        [DisplayName("Time Format")]
        [TypeConverter(typeof(EnumTypeConverter))]
        public TimerFormat Format
        {
            get
            {
                return this.m_Format;
            }
            set
            {
                // Setting the format also overwrites Label, so a label assigned earlier is lost.
                // An EnumStringAttribute name takes priority over the Description, and with
                // neither the label is cleared.
                m_Format = value;


                Type type = typeof(TimerFormat);
                // Enum.GetName returns null for a value that is not a declared member, and
                // GetField then throws, so only defined TimerFormat values can be set.
                FieldInfo fieldInfo = type.GetField(Enum.GetName(type, value));
                DescriptionAttribute descriptionAttribute = (DescriptionAttribute)Attribute.GetCustomAttribute(fieldInfo, typeof(DescriptionAttribute));
                EnumStringAttribute enumStringAttribute = (EnumStringAttribute)Attribute.GetCustomAttribute(fieldInfo, typeof(EnumStringAttribute));

                if (enumStringAttribute != null)
                {
                    this.Label = enumStringAttribute.Name;
                }
                else if (descriptionAttribute != null)
                {
                    this.Label = descriptionAttribute.Description;
                }
                else
                {
                    this.Label = "";
                }

                this.Invalidate();
            }
        }
        /// <summary>
        /// Gets or sets the text of the title.
        /// </summary>
        [Category("Appearance"), Description("Shows a label for the timer value.")]
        [DisplayName("Label")]
        public string Label { get; set; }

        /// <summary>
        /// Gets the default value of the <see cref="Label"/> property.
        /// </summary>
        /// <returns>A <see cref="String"/> that represents the default <see cref="Label"/>. 
        /// The default is an empty string ("").</returns>
        public virtual string GetDefaultLabel()
        {
            return "";
        }
        /// <summary>
        /// Resets the <see cref="Label"/> property to its default value.
        /// </summary>
        public virtual void ResetLabel()
        {
            this.Label = GetDefaultLabel();
        }
        /// <summary>
        /// Gets a value indicating whether the <see cref="Label"/> property value should be serialized.
        /// </summary>
        /// <returns>Always true.</returns>
        public virtual bool ShouldSerializeLabel()
        {
            return true;
        }
        /// <summary>
        /// Determines whether or not this element is connected to a datasource.
        /// </summary>
        public override bool IsConnected
        {
            get
            {
                return this.ChannelAdaptor != null && ChannelAdaptor.IsConnected;
            }
        }

        private string TimeSpanFormat_D(TimeSpan t)
        {
            // The cast truncates toward zero, so 1.9 days shows as 1.
            int days = (int)t.TotalDays;

            return String.Format("{0}", days);
        }

        private string TimeSpanFormat_HHH_HH(TimeSpan t)
        {
            double hours = t.TotalHours;

            // TotalHours is fractional and the format rounds it, so 5400 seconds (1.5 hours) shows
            // as 1.50.
            return String.Format("{0:0.00}", hours);
        }

        private string TimeSpanFormat_HHH_H(TimeSpan t)
        {
            double hours = t.TotalHours;

            return String.Format("{0:0.0}", hours);
        }

        private string TimeSpanFormat_HHH(TimeSpan t)
        {
            double hours = t.TotalHours;

            // "0." rounds to a whole number instead of truncating, so 5400 seconds shows as 2, not
            // 1.
            return String.Format("{0:0.}", hours);
        }

        private string TimeSpanFormat_MMM(TimeSpan t)
        {
            // Floor keeps partial minutes from rounding up, so 119 seconds shows as 1.
            double minutes = Math.Floor(t.TotalMinutes);

            return String.Format("{0:0.}", minutes);
        }

        private string TimeSpanFormat_SSS(TimeSpan t)
        {
            double seconds = t.TotalSeconds;

            return String.Format("{0:0.}", seconds);
        }

        private string TimeSpanFormat_HHH_MM_SS(TimeSpan t)
        {
            // Hours come from TotalHours and are floored, so 5400 seconds gives 1:30:00; minutes
            // and seconds are only the remainders, within 0 to 59.
            double hours = Math.Floor(t.TotalHours);
            int minutes = t.Minutes;
            int seconds = t.Seconds;
            
            return String.Format("{0:0.}:{1:00}:{2:00}", hours, minutes, seconds);
        }

        private string TimeSpanFormat_HHH_MM(TimeSpan t)
        {
            double hours = Math.Floor(t.TotalHours);
            // TotalHours is floored here too, so 1 hour 45 minutes shows as 1:45.
            int minutes = t.Minutes;
            
            return String.Format("{0:0.}:{1:00}", hours, minutes);
        }

        private string TimeSpanFormat_MMM_SS(TimeSpan t)
        {
            // Minutes are floored, so 125 seconds gives 2:05 and the seconds part stays within 0
            // to 59.
            double minutes = Math.Floor(t.TotalMinutes);
            int seconds = t.Seconds;
            
            return String.Format("{0:0.}:{1:00}", minutes, seconds);
        }

        /// <summary>
        /// Maps every TimerFormat to its formatter. The constructor checks that the map is
        /// complete, so the lookup in GetValueString cannot miss a key.
        /// </summary>
        private Dictionary<TimerFormat, TimeSpanFormat> m_formatConversions = new Dictionary<TimerFormat, TimeSpanFormat>();
        /// <summary>
        /// Creates a new instance of a <see cref="TimerChannel"/>.
        /// </summary>
        public TimerChannel()
        {
            this.ResetAlignment();

            m_formatConversions.Add(TimerFormat.DDD_H_MM_SS, t =>
			{
				// The day count has no upper limit and hours are not zero-padded, so 90061 seconds
				// shows as 1.1:01:01.
				return t.ToString(@"d\.h\:mm\:ss");
			});

            m_formatConversions.Add(TimerFormat.DDD_H_MM, t =>
			{
				return t.ToString(@"d\.h\:mm");
			});

            m_formatConversions.Add(TimerFormat.DDD_H, t =>
			{
				return t.ToString(@"d\.h");
			});

            m_formatConversions.Add(TimerFormat.DDD,           t => TimeSpanFormat_D(t) );
            m_formatConversions.Add(TimerFormat.HHH_HH,        t => TimeSpanFormat_HHH_HH(t));
            m_formatConversions.Add(TimerFormat.HHH_H,         t => TimeSpanFormat_HHH_H(t));
            m_formatConversions.Add(TimerFormat.HHH,           t => TimeSpanFormat_HHH(t));
            m_formatConversions.Add(TimerFormat.MMM,           t => TimeSpanFormat_MMM(t));
            m_formatConversions.Add(TimerFormat.SSS,           t => TimeSpanFormat_SSS(t));
            m_formatConversions.Add(TimerFormat.HHH_MM_SS,     t => TimeSpanFormat_HHH_MM_SS(t));
            m_formatConversions.Add(TimerFormat.HHH_MM,        t => TimeSpanFormat_HHH_MM(t));
            m_formatConversions.Add(TimerFormat.MMM_SS,        t => TimeSpanFormat_MMM_SS(t));

            // Any TimerFormat member added without an entry here makes every construction log an
            // error and throw.
            foreach (TimerFormat format in Enum.GetValues(typeof(TimerFormat)))
            {
                if (!m_formatConversions.ContainsKey(format))
                {
                    ApplicationEvents.ApplicationLog.WriteEntry(EventLogEntryType.Error, "The Timer Channel does not contain all the formats.");
                    throw new MissingMethodException("The Timer Channel does not contain all the formats.");
                }
            }
        }
        /// <summary>
        /// Releases the unmanaged resources used by the <see cref="T:System.Windows.Forms.Control"/>.
        /// </summary>
        /// <param name="disposing">
        /// True if managed resources should be disposed; otherwise, false.
        /// </param>
		protected override void Dispose(bool disposing)
		{
			// The base is disposed first, and the adaptor afterwards. Setting ChannelAdaptor to
			// null also unhooks the handlers, but it runs Invalidate on a control that is already
			// disposed.
			base.Dispose(disposing);

            if (this.ChannelAdaptor != null)
            {
                this.ChannelAdaptor.Dispose();
                this.ChannelAdaptor = null;
            }
		}
        /// <summary>
        /// Raises the <see cref="E:System.Windows.Forms.UserControl.Paint"/> event.
        /// </summary>
        /// <param name="e">
        /// A <see cref="PaintEventArgs"/> that contains the event data.
        /// </param>
		protected override void OnPaint(PaintEventArgs e)
		{
			// Value, label and border are drawn in this order, so the border is painted last over
			// both strings.
			base.OnPaint(e);

            DrawValue(e.Graphics);
            DrawLabel(e.Graphics);
            DrawBorder(e.Graphics);
		}

        protected override void OnEndInit()
        {
            base.OnEndInit();

            // ResolveAdaptor does nothing while IsInitializing, so resolving waits until
            // initialization ends; an adaptor assigned during designer loading only resolves here.
            this.ResolveAdaptor();
        }

        /// <summary>
        /// Draws the value of the meter element.
        /// </summary>
        /// <param name="g">
        /// The <see cref="Graphics"/> to use for drawing.
        /// </param>
        protected void DrawValue(Graphics g)
        {
            string str = GetValueString();

            // The value string is still formatted before this check, so a format with no entry
            // would throw even while disconnected.
            if (!this.IsConnected)
            {
                str = NoData;
            }

            DrawAlignedString(g, str, this.Font, AdjustColor(this.ForeColor), new Rectangle(0, 0, Width, Height), this.BorderMargin, this.Alignment);
        }
        /// <summary>
        /// Draws the title of the meter.
        /// </summary>
        /// <param name="g">The surface to draw on.</param>
        protected void DrawLabel(Graphics g)
        {
            string str = this.Label;

            if (!this.IsConnected)
            {
                str = "";
            }

            // The label is always right-aligned, whatever Alignment is, and with a left alignment
            // it shares the same rectangle as the value.
            DrawAlignedString(g, str, this.Font, AdjustColor(this.ForeColor), new Rectangle(0, 0, Width, Height), this.BorderMargin, ContentAlignment.MiddleRight);
        }
        /// <summary>
        /// Gets the display string for the control.
        /// </summary>
        /// <returns>The resulting display <see cref="String"/>.</returns>
        protected virtual String GetValueString()
        {
            // The cast to long comes before the multiply, so even uint.MaxValue seconds fits
            // within the TimeSpan tick range without overflow.
            TimeSpan t = new TimeSpan((long)this.Value * TimeSpan.TicksPerSecond);

            return this.m_formatConversions[this.Format](t);
        }

        /// <summary>
        /// Handles data refreshes from the surface. The invalidate method should be called in
        /// an event handler. <paramref name="e"/> can be null for that event because the information
        /// is available from the binding.
        /// </summary>
        protected virtual void m_adaptor_DataChanged(object sender, EventArgs e)
        {
            // BeginInvoke can deliver a queued call after disposal, so the marshalled call is
            // checked again here.
            if (this.IsDisposed || this.Disposing) 
            {
                return;
            }

            // Events can come from a non-UI thread; the call is posted back to the UI thread with
            // the same arguments.
            if (this.InvokeRequired)
            {
                this.BeginInvoke(new EventHandler(m_adaptor_DataChanged), sender, e);
                return;
            }

            // Until the control and its form have handles, only the field is stored, so nothing is
            // invalidated; the value is painted once the form appears.
            if (!this.IsHandleCreated || this.FindForm() == null || !this.FindForm().IsHandleCreated)
            {
                if (m_adaptor != null)
                {
                    m_value = m_adaptor.Value;
                }
            }
            else
            {
                if (this.m_adaptor != null)
                {
                    this.Value = m_adaptor.Value;
                }
            }
        }

        private void m_adaptor_ConnectionStateChanged(object sender, EventArgs e)
        {
            if (this.IsDisposed || this.Disposing)
            {
                return;
            }

            if (this.InvokeRequired)
            {
                this.BeginInvoke(new EventHandler(m_adaptor_ConnectionStateChanged), sender, e);
                return;
            }

            // Resetting to zero on disconnect keeps a stale reading from showing again after
            // reconnection, before fresh data arrives.
            if (this.m_adaptor != null && !m_adaptor.IsConnected)
            {
                this.Value = 0;
            }

            OnConnectionStateChanged();
        }
        private void m_adaptor_BindingChanged(object sender, EventArgs e)
        {
            ResolveAdaptor();
        }
        private void m_adaptor_SourceAppearanceChanged(object sender, EventArgs e)
        {
            if (m_adaptor.AutoSetProperties)
            {
                SetAutomaticProperties();
            }
        }
        /// <summary>
        /// Resolve the adapter so it has all the device information before setting the control properties.
        /// </summary>
        protected virtual void ResolveAdaptor()
        {
            if (m_adaptor != null && !IsInitializing)
            {
                this.m_adaptor.Resolve(this);

                if (this.m_adaptor.AutoSetProperties)
                {
                    SetAutomaticProperties();
                }
            }
        }
    }
}
