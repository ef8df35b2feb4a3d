/*
 * Lets the user pick a timer channel on a unit of a network. When the unit combo changes,
 * LoadTimers refills the timer list from that unit's timer channels, but only for an ArcPlusUnit.
 * Choosing a timer writes its channel number to Channel. SetSource loads the adaptor through the
 * base class, then selects the matching timer only if the list already holds it, so the list has
 * to be filled before the selection can show.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using ValreVex.RemoteControls.ArcPlus;
using ValreVex.AutoPilot.Framework;
using ValreVex.AutoPilot.Jet.Engine;
using ValreVex.RemoteControls.ObjectModel;

namespace ValreVex.AutoPilot.CustomViews
{
    /// <summary>
    /// Represents a control allowing selection of a timer channel.
    /// </summary>
    public class TimerChannelSelector : UnitSelector
    {
        private System.ComponentModel.IContainer components;
        private ComboBox cboTimers;
        private Label timerLabel;

        /// <summary>
        /// Initializes a new instance of the <see cref="TimerChannelSelector"/> class.
        /// </summary>
        public TimerChannelSelector()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Wired to the unit combo, so the timer list always follows the selected unit.
        /// </summary>
        private void cboUnit_SelectedIndexChanged(object sender, EventArgs e)
        {
            LoadTimers();
        }

        private void LoadTimers()
        {
            // The list is cleared first, so a network not found in SiteManager.Networks, or a unit
            // that is not an ArcPlusUnit, leaves an empty list instead of the previous unit's
            // timers.
            cboTimers.Items.Clear();
            if (SiteManager.Networks.Contains(Network))
            {
                IUnit unit = SiteManager.Networks[Network].GetUnit(Unit);
                if (unit is ArcPlusUnit)
                {
                    foreach (ArcPlusTimerChannel channel in ((ArcPlusUnit)unit).TimerChannels)
                    {
                        cboTimers.Items.Add(channel);
                    }
                }
            }
        }

        private void cboTimers_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The as-cast gives null when nothing is selected, for example after Items.Clear, and
            // in that case Channel keeps its last value.
            ArcPlusTimerChannel channel = cboTimers.SelectedItem as ArcPlusTimerChannel;
            if (channel != null)
            {
                Channel = channel.ChannelNumber;
            }
        }

        /// <summary>
        /// Sets the current adaptor editor values to those contained in the specified target object.
        /// </summary>
        /// <param name="adaptor"></param>
        public override void SetSource(ChannelAdaptor adaptor)
        {
            base.SetSource(adaptor);

            if (SiteManager.Networks.Contains(Network))
            {
                ArcPlusUnit unit = SiteManager.Networks[Network].GetUnit(Unit) as ArcPlusUnit;
                if (unit != null)
                {
                    // The channel is looked up by the adaptor's channel number. It is only
                    // selected if Items.Contains finds it, which depends on LoadTimers having run
                    // for this unit.
                    ArcPlusTimerChannel target=unit.TimerChannels[adaptor.ChannelNumber];
                    if (cboTimers.Items.Contains(target))
                    {
                        cboTimers.SelectedItem = target;
                    }
                }
            }
        }

        /// <summary>
        /// Releases the unmanaged resources used by the control and optionally releases the managed resources.
        /// </summary>
        /// <param name="disposing">true to release both managed and unmanaged resources; false to release only unmanaged resources.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.cboTimers = new System.Windows.Forms.ComboBox();
            this.timerLabel = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // cboUnit
            // 
            this.cboUnit.Location = new System.Drawing.Point(56, 27);
            this.cboUnit.Size = new System.Drawing.Size(205, 21);
            this.cboUnit.SelectedIndexChanged += new System.EventHandler(this.cboUnit_SelectedIndexChanged);
            // 
            // cboNetwork
            // 
            this.cboNetwork.Size = new System.Drawing.Size(205, 21);
            // 
            // chkAutoSetProperties
            // 
            this.chkAutoSetProperties.Location = new System.Drawing.Point(3, 81);
            // 
            // cboTimers
            // 
            this.cboTimers.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.cboTimers.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboTimers.Location = new System.Drawing.Point(56, 54);
            this.cboTimers.Name = "cboTimers";
            this.cboTimers.Size = new System.Drawing.Size(205, 21);
            this.cboTimers.TabIndex = 0;
            this.cboTimers.SelectedIndexChanged += new System.EventHandler(this.cboTimers_SelectedIndexChanged);
            // 
            // timerLabel
            // 
            this.timerLabel.AutoSize = true;
            this.timerLabel.Location = new System.Drawing.Point(0, 57);
            this.timerLabel.Name = "timerLabel";
            this.timerLabel.Size = new System.Drawing.Size(36, 13);
            this.timerLabel.TabIndex = 1;
            this.timerLabel.Text = "Timer:";
            // 
            // TimerChannelSelector
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.timerLabel);
            this.Controls.Add(this.cboTimers);
            this.Margin = new System.Windows.Forms.Padding(0);
            this.Name = "TimerChannelSelector";
            this.Size = new System.Drawing.Size(266, 110);
            this.Controls.SetChildIndex(this.cboTimers, 0);
            this.Controls.SetChildIndex(this.timerLabel, 0);
            this.Controls.SetChildIndex(this.chkAutoSetProperties, 0);
            this.Controls.SetChildIndex(this.cboUnit, 0);
            this.Controls.SetChildIndex(this.label1, 0);
            this.Controls.SetChildIndex(this.cboNetwork, 0);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
    }
}
