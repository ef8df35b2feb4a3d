/*
 * Base view for Archer units that switches on real-time updates for every meter, status and
 * command channel in use once the view loads, but only while the unit's site is connected or
 * online. If no channels of any kind are configured, it shows a warning instead, except in the
 * designer. As a multi-bank view it offers two banks, base stations as 0 and channel view as 1,
 * and builds the matching view for the chosen bank number. Derived views must override Bank, since
 * the base version throws.
 */
using ValreVex.AutoPilot.CustomViews;
using ValreVex.RemoteControls.ArcSolo;
using ValreVex.RemoteControls.ObjectModel;
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace ValreVex.AutoPilot.DefaultViews
{
    public class ArcherDefaultViewBase : DefaultViewBase, IMultiBankView
    {
        protected TableLayoutPanel m_tplMain;

        private System.Drawing.Color m_bgColor1 = System.Drawing.Color.FromArgb(83, 83, 83);
        private System.Drawing.Color m_bgColor2 = System.Drawing.Color.FromArgb(154, 162, 171);
        protected List<ValreVex.AutoPilot.CustomViews.UI.LabelLed> m_leds = new List<ValreVex.AutoPilot.CustomViews.UI.LabelLed>();
        protected List<ValreVex.AutoPilot.CustomViews.UI.AngularMeter> m_meters = new List<ValreVex.AutoPilot.CustomViews.UI.AngularMeter>();

        /// <summary>
        /// The underlying ArcherUnit that this view is connected to
        /// </summary>
        public ArcherUnit MyArcherUnit
        {
            get
            {
                // A null MyUnit yields null here, while a unit of any other type throws
                // InvalidCastException.
                return (ArcherUnit)this.MyUnit;
            }
        }

        /// <summary>
        /// Default constructor required for the designer
        /// </summary>
        public ArcherDefaultViewBase()
        {
        }

        /// <summary>
        /// Creates a new ArcherDefaultViewBase
        /// </summary>
        /// <param name="unit">The ArcherUnit this view is to represent</param>
        public ArcherDefaultViewBase(ArcherUnit unit)
            : base(unit)
        {
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            // Without a unit there is no site to check and no channels to enable, so loading
            // simply finishes.
            if (this.MyUnit != null)
            {
                // Any other site state skips both the subscription and the warning, leaving the
                // layout's visibility unchanged.
                if ((this.MyUnit.MySite.SiteConnectionState == SiteConnectionState.Connected) ||
                                   (this.MyUnit.MySite.SiteConnectionState == SiteConnectionState.Online))
                {
                    // A single kind of channel being present is enough to subscribe, since each
                    // loop below handles an empty list.
                    if (this.StatusExists || this.MetersExist || this.CommandsExist)
                    {
                        this.SubscribeToAll();
                        if (m_tplMain != null)
                            m_tplMain.Visible = true;
                    }
                    else if (!this.DesignMode)
                    {
                        // Only reached when the site is connected or online but there are no
                        // status, meter or command channels.
                        ShowWarning("There are no channels configured on this bank.");
                    }
                }
            }
        }

        protected void tlpMain_Paint(object sender, PaintEventArgs e)
        {
            using (System.Drawing.Drawing2D.LinearGradientBrush lgBrush = new System.Drawing.Drawing2D.LinearGradientBrush(new System.Drawing.Rectangle(0, 0, m_tplMain.Width, m_tplMain.Height), m_bgColor1, m_bgColor2, 90F))
            {
            }
        }

        /// <summary>
        /// Each channel that does not also implement IRealTime is skipped without error, so only
        /// channels able to stream get updates enabled.
        /// </summary>
        private void SubscribeToAll()
        {
            foreach (IMeterChannel channel in this.MeterChannelsInUse)
            {
                IRealTime rt = channel as IRealTime;
                if (rt != null)
                {
                    rt.UpdatesEnabled = true;
                }
            }

            foreach (IStatusChannel channel in this.StatusChannelsInUse)
            {
                IRealTime rt = channel as IRealTime;
                if (rt != null)
                {
                    rt.UpdatesEnabled = true;
                }
            }

            foreach (ICommandChannel channel in this.CommandChannelsInUse)
            {
                IRealTime rt = channel as IRealTime;
                if (rt != null)
                {
                    rt.UpdatesEnabled = true;
                }
            }
        }

        #region IMultiBankView Members

        public bool BankSelectorRequired
        {
            get
            {
                // Always true, so the selector built from CreateChannelSelectorList is always
                // requested.
                return true;
            }
        }

        public IEnumerable<ChannelBank> CreateChannelSelectorList(IUnit unit)
        {
            // These bank numbers must stay in step with the cases in CreateNewView.
            return new List<ChannelBank>
            {
                new ChannelBank(0, "Base Stations", true),
                new ChannelBank(1, "Channel View", true)
            };
        }

        public ViewBase CreateNewView(int bank)
        {
            switch (bank)
            {
                case 0:
                    return new ArcherBaseStationDefaultView(this.MyArcherUnit);

                case 1:
                    return new ArcherChannelDefaultView(this.MyArcherUnit);
            }

            // Any other bank number, for example 5, falls back to the base station view rather
            // than failing.
            return new ArcherBaseStationDefaultView(this.MyArcherUnit);
        }

        public virtual int Bank
        {
            // Calling this on the base view throws, so every derived view must override it.
            get { throw new NotSupportedException("The base view has no bank; derived views supply it."); }
        }

        #endregion
    }
}
