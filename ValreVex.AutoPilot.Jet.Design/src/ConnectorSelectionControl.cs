/*
 * Overlays a selected flowchart control with four arrow handles that start connector lines. Handle
 * index 0 to 3 stands for top, bottom, left and right. It is cast straight to
 * ConnectorArrowDirection and indexes m_usedNodes by ControlConnectionSide value, so both enums
 * must number their members in that order. Mouse movement picks the handle under the pointer,
 * skipping sides already in use, and a mouse down either starts a connector through the editor or
 * selects the control. OnPaint only invalidates SurfaceControl, and Draw maps the handles into
 * that control's coordinates.
 */
namespace ValreVex.AutoPilot.Jet.Design
{
    using System;
    using System.Collections.Generic;
    using System.Drawing;
    using System.Windows.Forms;
    using System.ComponentModel.Design;
    using ValreVex.Core.UI.Design;
    using ValreVex.AutoPilot.Jet.Design.Controls;
    using System.Drawing.Drawing2D;

    internal class ConnectorSelectionControl : SelectionBoxBase
    {
        /// <summary>
        /// Index of the highlighted handle, or -1 when none; only ForceSelectedArrow can set it to
        /// a used side.
        /// </summary>
        private int m_selectedArrowIndex = -1;

        /// <summary>
        /// Rebuilt by each CalcHandles call, in the same index order as HandleAreas and
        /// m_connectorStartPoints.
        /// </summary>
        private List<Point[]> m_arrows;
        private List<Point> m_connectorStartPoints;
        /// <summary>
        /// Sides that already carry a connector; their handles are neither drawn nor selectable.
        /// </summary>
        private bool[] m_usedNodes = new bool[] { false, false, false, false };

        public const int MarginSize = 12;

        private const int ArrowWidth = 17;
        private const int ArrowHeight = 9;

        public Control SurfaceControl { get; set; }

        protected new JetEditor MyEditor { get { return (JetEditor)base.MyEditor; } set { base.MyEditor = value; } }

        public override bool IsPrimary
        {
            // The control where the connector being drawn began is primary; its arrows point
            // outward, and those on other controls point inward.
            get { return base.Control == MyEditor.ConnectorStartControl; }
        }

        public bool ValidHandleActive
        {
            get { return m_selectedArrowIndex >= 0; }
        }

        public ConnectorArrowDirection EndingArrowDirection
        {
            // Only meaningful while ValidHandleActive is true.
            get { return (ConnectorArrowDirection)m_selectedArrowIndex; }
        }

        public ConnectorSelectionControl(IEditor editor, Control control, Control surfaceControl, bool isStartingPoint) : base(editor, control)
        {
            SurfaceControl = surfaceControl;
            // Positioned before the handlers are attached; later moves and resizes of the control
            // repeat this so the box follows it.
            CalcPosition(MarginSize);
            Control.Move += Control_Move;
            Control.Resize += Control_Resize;

            FlowchartControlBase controlBase = control as FlowchartControlBase;
            if (controlBase != null)
            {
                // Output connectors mark their source side; the destination sides of input
                // connectors are marked only when this control is the starting point.
                foreach (ConnectorControl connector in controlBase.OutputConnectors)
                {
                    m_usedNodes[(int)connector.SourceConnection.Side] = true;
                }
                if (isStartingPoint)
                {
                    foreach (ConnectorControl connector in controlBase.InputConnectors)
                    {
                        m_usedNodes[(int)connector.DestinationConnection.Side] = true;
                    }
                }
            }
        }

        /// <summary>
        /// Sets the handle without checking m_usedNodes, then rebuilds the handles.
        /// </summary>
        public void ForceSelectedArrow(ConnectorArrowDirection direction)
        {
            m_selectedArrowIndex = (int)direction;
            CalcHandles();
        }

        #region Mouse Events

        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            // Releases mouse capture after each button release.
            Capture = false;
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            DetectSelectedHandle(e.Location);
        }

        /// <summary>
        /// Repaints only when the highlighted handle changes; a handle on a used side counts as no
        /// handle.
        /// </summary>
        public void DetectSelectedHandle(Point p)
        {
            int oldIndex = m_selectedArrowIndex;
            m_selectedArrowIndex = FindHandleIndex(p);
            if (m_selectedArrowIndex >= 0 && m_usedNodes[m_selectedArrowIndex])
            {
                m_selectedArrowIndex = -1;
            }
            if (oldIndex != m_selectedArrowIndex)
            {
                Invalidate();
            }
        }

        /// <summary>
        /// With no handle active, a click selects the wrapped control; otherwise the connector
        /// begins at that handle's start point, converted to screen coordinates.
        /// </summary>
        protected override void OnMouseDown(MouseEventArgs e)
        {
            if (m_selectedArrowIndex < 0)
            {
                List<Control> list = new List<Control>();
                list.Add(Control);
                MyEditor.SetSelectedComponents(list, SelectionTypes.Click);
            }
            else
            {
                MyEditor.StartConnectorLine(PointToScreen(m_connectorStartPoints[m_selectedArrowIndex]),
                    (ConnectorArrowDirection)m_selectedArrowIndex);
            }
        }

        public override void StartMouseTracking()
        {
            base.StartMouseTracking();
        }

        #endregion

        protected override void OnPaint(PaintEventArgs e)
        {
            SurfaceControl.Invalidate();
        }

        /// <summary>
        /// Rebuilds the handles first so the arrows match the current size, then draws the arrow of
        /// each unused side after mapping it through the screen into SurfaceControl's coordinates.
        /// The highlighted arrow gets a red outline and light coral fill, the others a gray outline
        /// and misty rose fill.
        /// </summary>
        public void Draw(Graphics g)
        {
            if (g == null) { throw new ArgumentNullException("g"); }
            
            CalcHandles();

            g.SmoothingMode = SmoothingMode.AntiAlias;

            using (Pen borderPen = new Pen(Color.FromArgb(172, 168, 153)))
            {
                using (Pen dangerPen = new Pen(Color.Red))
                {
                    using (SolidBrush borderBrush = new SolidBrush(Color.MistyRose))
                    {
                        using (SolidBrush dangerBrush = new SolidBrush(Color.LightCoral))
                        {
                            for (int i = 0; i < m_arrows.Count; i++)
                            {
                                if (m_usedNodes[i] == false)
                                {
                                    Brush fillBrush;
                                    Pen foregroundPen;
                                    if (i == m_selectedArrowIndex)
                                    {
                                        fillBrush = dangerBrush;
                                        foregroundPen = dangerPen;
                                    }
                                    else
                                    {
                                        fillBrush = borderBrush;
                                        foregroundPen = borderPen;
                                    }
                                    Point[] arrow = new Point[m_arrows[i].Length];
                                    for (int j = 0; j < m_arrows[i].Length; j++)
                                    {
                                        arrow[j] = SurfaceControl.PointToClient(PointToScreen(m_arrows[i][j]));
                                    }
                                    g.FillPolygon(fillBrush, arrow);
                                    g.DrawPolygon(foregroundPen, arrow);
                                }
                            }
                        }
                    }
                }
            }
        }

        protected override void CalcHandles()
        {
            m_arrows = new List<Point[]>();
            // Primary arrows have their tips on the edges and point outward; the others have tips
            // ArrowHeight inside the edge and point inward, e.g. the down arrow's tip at y = 9
            // with its base on y = 0.
            if (IsPrimary)
            {
                m_arrows.Add(CreateUpArrow(new Point(Width / 2, 0)));
                m_arrows.Add(CreateDownArrow(new Point(Width / 2, Height - 1)));
                m_arrows.Add(CreateLeftArrow(new Point(0, Height / 2)));
                m_arrows.Add(CreateRightArrow(new Point(Width - 1, Height / 2)));
            }
            else
            {
                m_arrows.Add(CreateDownArrow(new Point(Width / 2, ArrowHeight)));
                m_arrows.Add(CreateUpArrow(new Point(Width / 2, Height - ArrowHeight - 1)));
                m_arrows.Add(CreateRightArrow(new Point(ArrowHeight, Height / 2)));
                m_arrows.Add(CreateLeftArrow(new Point(Width - ArrowHeight - 1, Height / 2)));
            }
            
            HandleAreas = new List<Rectangle>();
            // The handles are the middle thirds of the four sides.

            int visualWidth = Width / 3;
            int visualHeight = Height / 3;
            int left = (visualWidth);
            int right = Width - visualWidth;
            int top = (visualHeight);
            int bottom = Height - visualHeight;
            // E.g. a 90 by 60 box gives 30 by 20 handles; the top one is (30,0,30,20) and the
            // right one (60,20,30,20).
            HandleAreas.Add(new Rectangle(left, 0, visualWidth, visualHeight));
            HandleAreas.Add(new Rectangle(left, bottom, visualWidth, visualHeight));
            HandleAreas.Add(new Rectangle(0, top, visualWidth, visualHeight));
            HandleAreas.Add(new Rectangle(right, top, visualWidth, visualHeight));

            m_connectorStartPoints = new List<Point>();
            // Start points sit MarginSize in from the middle of each side.
            m_connectorStartPoints.Add(new Point(Width / 2, MarginSize));
            m_connectorStartPoints.Add(new Point(Width / 2, Height - MarginSize));
            m_connectorStartPoints.Add(new Point(MarginSize, Height / 2));
            m_connectorStartPoints.Add(new Point(Width - MarginSize, Height / 2));
        }

        private static Point[] CreateUpArrow(Point peak)
        {
            // Closed triangle with the tip repeated at the end; ArrowWidth / 2 is 8 by integer
            // division, so the base spans 16 pixels.
            return new Point[]
            {
                peak,
                new Point(peak.X - ArrowWidth / 2, peak.Y + ArrowHeight),
                new Point(peak.X + ArrowWidth / 2, peak.Y + ArrowHeight),
                peak,
            };
        }

        private static Point[] CreateDownArrow(Point peak)
        {
            return new Point[]
            {
                peak,
                new Point(peak.X - ArrowWidth / 2, peak.Y - ArrowHeight),
                new Point(peak.X + ArrowWidth / 2, peak.Y - ArrowHeight),
                peak,
            };
        }

        private static Point[] CreateLeftArrow(Point peak)
        {
            return new Point[]
            {
                peak,
                new Point(peak.X + ArrowHeight, peak.Y + ArrowWidth / 2),
                new Point(peak.X + ArrowHeight, peak.Y - ArrowWidth / 2),
                peak,
            };
        }
        private static Point[] CreateRightArrow(Point peak)
        {
            return new Point[]
            {
                peak,
                new Point(peak.X - ArrowHeight, peak.Y + ArrowWidth / 2),
                new Point(peak.X - ArrowHeight, peak.Y - ArrowWidth / 2),
                peak,
            };
        }

        private void Control_Move(object sender, EventArgs e)
        {
            CalcPosition(MarginSize);
        }

        private void Control_Resize(object sender, EventArgs e)
        {
            CalcPosition(MarginSize);
        }

        /// <summary>
        /// Unhooks the wrapped control's Move and Resize events so that control no longer
        /// references or repositions this box.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && Control != null)
            {
                Control.Move -= Control_Move;
                Control.Resize -= Control_Resize;
            }

            base.Dispose(disposing);
        }
    }
}
