/*
 * Represents one end of a connector line on a flowchart control: the control, the side the line
 * attaches to, and whether this end is primary. The side can be given directly or derived from a
 * connector arrow direction. GetNodeLocation turns that side into the screen point where the line
 * meets the control. Line joints use their centre instead, unless the line is routed.
 */
using System;
using System.Drawing;

using Infragistics.Win.UltraWinToolbars;

using ValreVex.AutoPilot.Jet.Design.Controls;

namespace ValreVex.AutoPilot.Jet.Design
{
    public class LineConnection
    {
        #region Public Properties

        public FlowchartControlBase Control
        {
            get;
            set;
        }

        public ControlConnectionSide Side
        {
            get;
            set;
        }

        /// <summary>
        /// Neither constructor sets this, so it stays false until assigned.
        /// </summary>
        public bool IsPrimary
        {
            get;
            set;
        }

        #endregion

        #region Constructors

        public LineConnection(FlowchartControlBase control, ControlConnectionSide side)
        {
            Control = control;
            Side = side;
        }
                
        /// <summary>
        /// Maps each arrow direction to the opposite side, for example Up gives Bottom and Left
        /// gives Right; any other value throws ArgumentException.
        /// </summary>
        public LineConnection(FlowchartControlBase control, ConnectorArrowDirection arrowDirection)
        {
            ControlConnectionSide side;

            switch (arrowDirection)
            {
                case ConnectorArrowDirection.Up:
                    side = ControlConnectionSide.Bottom;
                    break;
                case ConnectorArrowDirection.Down:
                    side = ControlConnectionSide.Top;
                    break;
                case ConnectorArrowDirection.Left:
                    side = ControlConnectionSide.Right;
                    break;
                case ConnectorArrowDirection.Right:
                    side = ControlConnectionSide.Left;
                    break;
                default:
                    throw new ArgumentException("Invalid arrow direction",
                        "arrowDirection");
            }
            
            Control = control;
            Side = side;
        }

        #endregion

        #region Instance Methods

        public Point GetNodeLocation(LineStyle style)
        {
            Point screenPoint;

            // For Routed lines the joint is treated like any other control, so the edge-point
            // branch below runs.
            LineJointControl lineJointControl = 
                style == LineStyle.Routed ? null : Control as LineJointControl;

            if (lineJointControl == null)
            {
                // Halves use integer division. For a 100x40 control, Top gives client point (50,
                // -1), one pixel above the edge, and Bottom gives (50, 39), the last row inside.
                // An unrecognised side returns Point.Empty.
                switch (this.Side)
                {
                    case ControlConnectionSide.Top:
                        screenPoint = Control.PointToScreen(new Point(
                            Control.Width / 2, -1));
                        break;
                    case ControlConnectionSide.Bottom:
                        screenPoint = Control.PointToScreen(new Point(
                            Control.Width / 2, Control.Height - 1));
                        break;
                    case ControlConnectionSide.Left:
                        screenPoint = Control.PointToScreen(new Point(-1,
                            Control.Height / 2));
                        break;
                    case ControlConnectionSide.Right:
                        screenPoint = Control.PointToScreen(new Point(
                            Control.Width - 1, Control.Height / 2));
                        break;
                    default:
                        screenPoint = Point.Empty;
                        break;
                }
            }
            else
            {
                // Non-routed lines meet a joint at its centre, not at one of its edges.
                screenPoint = lineJointControl.GetCenterScreenPoint();
            }

            return screenPoint;
        }

        #endregion
    }
}
