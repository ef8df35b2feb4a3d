/*
 * Derives ready-made TextMeter variants: one moves the value text to the right, and one counts as
 * connected only when both of its two inputs have been marked connected.
 */
using System.Drawing;
using ValreVex.Core.UI.Design;

namespace ValreVex.AutoPilot.CustomViews.UI
{
    [ToolboxBitmap(typeof(TextMeter), "ToolboxIcons.TextMeter.ico")]
    [ToolboxName("Text Meter")]
    public class TextMeter2 : TextMeter
    {
        public TextMeter2()
        {
            // Goes through the Alignment setter after the base constructor, so the value ends at
            // MiddleRight and the label stays at MiddleLeft.
            Alignment = ContentAlignment.MiddleRight;
        }
    }

    public class TextMeterDualInputsData : TextMeter2Data
    {
    }

    [ToolboxName("")]
    public class TextMeterDualInputs : TextMeter2
    {
        private bool m_IsConnectedA;
        private bool m_IsConnectedB;

        /// <summary>
        /// Both flags start false, so the meter shows NoData until SetIsConnectedA and
        /// SetIsConnectedB have both been called with true. Neither setter calls Invalidate.
        /// </summary>
        public override bool IsConnected
        {
            get
            {
                if (!m_IsConnectedA)
                {
                    return false;
                }
                else if (!m_IsConnectedB)
                {
                    return false;
                }

                return true;
            }
        }

        public void SetIsConnectedA(bool b)
        {
            m_IsConnectedA = b;
        }

        public void SetIsConnectedB(bool b)
        {
            m_IsConnectedB = b;
        }
    }
}
