/*
 * Draws a path shape inside its area by replaying the path's stored commands as one filled and
 * stroked shape. Each command's coordinates are offset by the scene's top-left corner in view
 * coordinates, so the path keeps its own relative coordinates. StartShape opens the shape before
 * the loop and EndShape finishes it afterwards, with pen and brush taken from the path.
 */
namespace Infragistics.Documents.Reports.Report.Projection.Shapes
{
    using Infragistics.Documents.Reports.Graphics;
    using Infragistics.Documents.Reports.Report.Projection;
    using Infragistics.Documents.Reports.Report.Shapes;
    using Path = Infragistics.Documents.Reports.Report.Shapes.Path;
    using System;

    internal class PathArea : Area
    {
        private Path _path;

        public PathArea(Path path)
        {
            this._path = path;
            return;
        }

        public override void Draw(IGraphics graphics)
        {
            if ((base._width <= 0f) || (base._height <= 0f))
            {
                return;
            }
            Point point = base.ClientToView(0f, 0f);
            float originX = point.X + base._scene.Left;
            float originY = point.Y + base._scene.Top;
            graphics.Pen = this._path.Pen;
            graphics.Brush = this._path.Brush;
            // The shape is opened even when the command list is empty, and EndShape after the loop
            // finishes it in every case.
            graphics.StartShape(PaintMode.DrawAndFill);
            foreach (IPathCommand current in this._path.Data.Commands)
            {
                // The command's Type selects the concrete class it is cast to; a type with no case
                // here is skipped.
                switch (current.Type)
                {
                    case CommandType.MoveTo:
                    {
                        MoveToCommand command = (MoveToCommand) current;
                        graphics.MoveTo(originX + command.X, originY + command.Y);
                        break;
                    }
                    case CommandType.LineTo:
                    {
                        LineToCommand command2 = (LineToCommand) current;
                        graphics.LineTo(originX + command2.X, originY + command2.Y);
                        break;
                    }
                    case CommandType.CurveTo:
                    {
                        CurveToCommand command3 = (CurveToCommand) current;
                        // All three control points get the origin offset, just as the single
                        // points of MoveTo and LineTo do.
                        graphics.CurveTo(originX + command3.X1, originY + command3.Y1, originX + command3.X2, originY + command3.Y2, originX + command3.X3, originY + command3.Y3);
                        break;
                    }
                    case CommandType.ClosePath:
                    {
                        // ClosePath takes no coordinates, so nothing is offset.
                        graphics.ClosePath();
                        break;
                    }
                }
            }
            graphics.EndShape();
        }
    }
}
