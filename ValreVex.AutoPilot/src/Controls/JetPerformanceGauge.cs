using System;
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing;

using ValreVex.AutoPilot.Jet.Engine;

namespace ValreVex.AutoPilot.Controls
{
    /// <summary>
    /// This control displays a meter indicating the maximum latency in the Jet Engine.
    /// </summary>
    public class JetPerformanceGauge : UserControl
	{
		private IContainer components;
		private Timer timer1;
		private ToolTip toolTip1;

		/// <summary>
		/// MinValue means no reading yet. Painting and the tooltip both test for it.
		/// </summary>
		TimeSpan m_value = TimeSpan.MinValue;

        /// <summary>
        /// Initializes a new instance of the <see cref="JetPerformanceGauge"/> class.
        /// </summary>
        public JetPerformanceGauge()
		{
			InitializeComponent();
			
			// Needed because SetValue changes nothing while the engine still reports MinValue,
			// which equals the initial m_value.
			toolTip1.SetToolTip(this, "Max Jet Latency: N/A");
            // Reads the engine at once instead of waiting for the first tick, 2500 ms by default.
            SetValue();
		}

        /// <summary>
        /// Gets or sets the refresh rate in milliseconds.
        /// </summary>
        public int RefreshRate
		{
			// The Windows Forms Timer rejects intervals below 1.
			get { return timer1.Interval; }
			set { timer1.Interval = value; }
		}

		private void timer1_Tick(object sender, EventArgs e)
		{
            SetValue();
		}

        private void SetValue()
        {
            TimeSpan maxRunDelay = JetEngine.Instance.MaxRunDelay;
            // Repaints only when the delay changes, so changed limits are not drawn until the
            // delay changes too.
            if (m_value != maxRunDelay)
            {
                m_value = maxRunDelay;
                if (m_value > TimeSpan.MinValue)
                {
                    this.toolTip1.SetToolTip(this, string.Format("Max Jet Latency: {0}ms", m_value.TotalMilliseconds));
                }
                else
                {
                    this.toolTip1.SetToolTip(this, "Max Jet Latency: N/A");
                }
                this.Invalidate();
            }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);

            // Clearing the whole surface removes the old bar when it shrinks or the reading
            // returns to MinValue.
            e.Graphics.Clear(this.BackColor);
            
            if (m_value != TimeSpan.MinValue)
            {
                TimeSpan runDelayLimit = JetEngine.Instance.RunDelayFailureLimit;
                TimeSpan runDelayWarningLimit = JetEngine.Instance.RunDelayWarningLimit;
                // Delays past the failure limit are drawn as the limit. Example: with a limit of
                // 1000 ms, a delay of 500 ms fills 1 − 500/1100 ≈ 0.55 of the width. At or past
                // the limit it fills 1 − 1/1.1 ≈ 0.09, so a red strip always remains.
                TimeSpan normalRunDelay = m_value < runDelayLimit ? m_value : runDelayLimit;

                // we use an inverse relationship to normal because we want to indicate 
                // small numbers, which would happen if we used the expected ratio.
                double value = 1.0 - (normalRunDelay.TotalMilliseconds / (runDelayLimit.TotalMilliseconds * 1.10));
                Color color;

                // Compares the clamped delay, so red covers everything at or past the failure
                // limit.
                if (normalRunDelay >= runDelayLimit)
                { // very bad latency
                    color = Color.Red;
                }
                else if (normalRunDelay >= runDelayWarningLimit)
                { // not-so-great latency
                    color = Color.Yellow;
                }
                else
                {
                    color = Color.Lime;
                }

                // the chart itself is actually inverted - a small number means a large progress bar.
                Rectangle fillRect = new Rectangle(0, 0, (int)(this.Width * value), this.Height);

                using (SolidBrush fillBrush = new SolidBrush(color))
                {
                    e.Graphics.FillRectangle(fillBrush, fillRect);
                }
            }
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if( components != null )
					components.Dispose();
			}
			base.Dispose( disposing );
		}

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.timer1 = new System.Windows.Forms.Timer(this.components);
			this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
			this.SuspendLayout();
			// 
			// timer1
			// 
			this.timer1.Enabled = true;
			this.timer1.Interval = 2500;
			this.timer1.Tick += new System.EventHandler(this.timer1_Tick);
			// 
			// JetPerformanceGauge
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.Name = "JetPerformanceGauge";
			this.Size = new System.Drawing.Size(383, 169);
			this.ResumeLayout(false);

		}
		#endregion
	}
}
