/*
 * Shows a text value from a StringChannelAdaptor as a label caption. Assigning ChannelAdaptor
 * moves four event handlers from the old adaptor to the new one and resolves the adaptor against
 * this control. Resolution waits while IsInitializing is true and is tried again from OnEndInit.
 * DataChanged copies the adaptor's Value into the caption, switching to the control's thread with
 * BeginInvoke when needed, and source appearance changes are passed to SetAutomaticProperties.
 */
using System.ComponentModel;
using System.Drawing;
using ValreVex.AutoPilot.CustomViews;
using ValreVex.Core.UI.Design;

namespace ValreVex.AutoPilot.CustomViews.UI
{
    [ToolboxBitmap(typeof(SnmpStringValue), "ToolboxIcons.SnmpStringValue.ico")]
    [ToolboxName("SNMP String")]
    [CategorizedToolboxItem("Network Management", CategorizedToolboxItemAttribute.AllowedProduct.ArcSolo)]
    [HideProperty("Caption")]
    [HideProperty("AutoSetProperties")]
    public class SnmpStringValue : Label, ISupportsStringChannelAdaptor
    {
        /// <summary>
        /// Current adaptor. In this class, handlers are attached to it or removed from it only in
        /// the ChannelAdaptor setter.
        /// </summary>
        private StringChannelAdaptor m_adaptor;

        public override Color GetDefaultBackColor()
        {
            return SystemColors.Window;
        }

        public override CVBorderStyle GetDefaultBorderStyle()
        {
            return CVBorderStyle.Solid;
        }

        public override string GetDefaultCaption()
        {
            return "SNMP Value";
        }

        [Category("Network Device")]
        [Description("Assigns a specific SNMP value to this control.")]
        [DisplayName("Channel Adaptor")]
        [DefaultValue(null)]
        public virtual StringChannelAdaptor ChannelAdaptor
        {
            get { return m_adaptor; }
            set
            {
                // Detaching from the old adaptor before replacing it stops a discarded adaptor
                // from raising events into this control. Assigning the same adaptor again removes
                // and re-adds each handler, so it stays subscribed once.
                if (m_adaptor != null)
                {
                    m_adaptor.BindingChanged -= new System.EventHandler(m_adaptor_BindingChanged);
                    m_adaptor.DataChanged -= new System.EventHandler(m_adaptor_DataChanged);
                    m_adaptor.ConnectionStateChanged -= new System.EventHandler(m_adaptor_ConnectionStateChanged);
                    m_adaptor.SourceAppearanceChanged -= new System.EventHandler(m_adaptor_SourceAppearanceChanged);
                }

                m_adaptor = value;

                if (m_adaptor != null)
                {
                    m_adaptor.BindingChanged += new System.EventHandler(m_adaptor_BindingChanged);
                    m_adaptor.DataChanged += new System.EventHandler(m_adaptor_DataChanged);
                    m_adaptor.ConnectionStateChanged += new System.EventHandler(m_adaptor_ConnectionStateChanged);
                    m_adaptor.SourceAppearanceChanged += new System.EventHandler(m_adaptor_SourceAppearanceChanged);
                }

                ResolveAdaptor();
                InvalidateEx();
            }
        }

        /// <summary>
        /// Disposes the control.
        /// </summary>

        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);

            // Clearing through the property setter also removes this control's handlers from the
            // adaptor it just disposed.
            if (this.ChannelAdaptor != null)
            {
                this.ChannelAdaptor.Dispose();
                this.ChannelAdaptor = null;
            }
        }

        protected override void OnEndInit()
        {
            base.OnEndInit();
            ResolveAdaptor();
        }

        private void ResolveAdaptor()
        {
            // Skipped during initialization; OnEndInit calls this again afterwards.
            if (m_adaptor != null && !this.IsInitializing)
                m_adaptor.Resolve(this);
        }

        private void m_adaptor_DataChanged(object sender, System.EventArgs e)
        {
            if (this.IsDisposed || this.Disposing) return;
            // The adaptor may raise DataChanged on another thread, so BeginInvoke queues this same
            // handler onto the control's thread and returns at once.
            if (this.InvokeRequired)
            {
                this.BeginInvoke(new System.EventHandler(m_adaptor_DataChanged), sender, e);
                return;
            }
            // InvokeRequired is false while no handle exists, so this branch can run off the
            // control's thread. It writes the base m_caption field directly rather than going
            // through the Caption property.
            if (!this.IsHandleCreated || FindForm() == null || !FindForm().IsHandleCreated)
            {
                if (m_adaptor != null)
                    base.m_caption = m_adaptor.Value;
                return;
            }
            if (m_adaptor != null)
                this.Caption = m_adaptor.Value;
        }

        private void m_adaptor_ConnectionStateChanged(object sender, System.EventArgs e)
        {
            OnConnectionStateChanged();
        }

        private void m_adaptor_BindingChanged(object sender, System.EventArgs e)
        {
            ResolveAdaptor();
        }

        private void m_adaptor_SourceAppearanceChanged(object sender, System.EventArgs e)
        {
            // Passes on the adaptor's own AutoSetProperties flag. This handler is attached only
            // while m_adaptor is the adaptor raising it.
            SetAutomaticProperties(m_adaptor.AutoSetProperties);
        }
    }
}
