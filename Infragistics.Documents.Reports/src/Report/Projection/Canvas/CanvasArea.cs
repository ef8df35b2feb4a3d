/*
 * Replays a recorded canvas as drawing calls on an IGraphics target. Draw clips the area, paints
 * its background, moves the origin to the scene's top-left corner, then hands the canvas stream to
 * Playback, which reads one command byte at a time and forwards it to the matching graphics call
 * with the operands that follow it. Fonts, brushes, pens and images are stored in the stream as
 * integer indexes into the owning report's collections, and named links are resolved through the
 * report, so the report must hold them when drawing runs. Borders are drawn last, over the
 * replayed content.
 */
namespace Infragistics.Documents.Reports.Report.Projection.Canvas
{
    using Infragistics.Documents.Reports.Graphics;
    using Infragistics.Documents.Reports.Report;
    using Infragistics.Documents.Reports.Report.Projection;
    using System;
    using System.Collections.Generic;
    using System.IO;

    internal class CanvasArea : Area
    {
        /// <summary>
        /// Canvas whose Stream is replayed and whose Report supplies the indexed fonts, brushes,
        /// pens, images and named link targets.
        /// </summary>
        private Infragistics.Documents.Reports.Report.Canvas _canvas;

        public CanvasArea(Infragistics.Documents.Reports.Report.Canvas canvas)
        {
            this._canvas = canvas;
            return;
        }

        public override void Draw(IGraphics graphics)
        {
            // An area with zero or negative width or height draws nothing at all, not even its
            // background or borders.
            if ((base._width <= 0f) || (base._height <= 0f))
            {
                return;
            }
            // Outer save, so that the clip set below is removed again by the final RestoreState
            // and does not reach later areas.
            graphics.SaveState();
            // Converts the area's client origin to view coordinates; every later position in Draw
            // is built from this point.
            Point origin = base.ClientToView(0f, 0f);
            float x = origin.X;
            float y = origin.Y;
            // Clips to the area's width and height, with its borders passed in as well, before
            // anything is painted.
            Area.ClipBounds(graphics, x, y, base._width, base._height, base._borders);
            Area.DrawBackground(graphics, x, y, base._width, base._height, base._background);
            // The scene offset places content inside the area: an area at view (100, 50) with
            // scene left 5 and top 8 replays the canvas from (105, 58).
            float sceneX = x + base._scene.Left;
            float sceneY = y + base._scene.Top;
            // Inner save scopes the translation, so the canvas commands are drawn relative to the
            // scene's own top-left corner.
            graphics.SaveState();
            graphics.Translate(sceneX, sceneY);
            Playback(graphics, this._canvas.Stream, this._canvas.Report);
            graphics.RestoreState();
            // Borders come after the inner restore, so they are drawn in untranslated view
            // coordinates and on top of the replayed content.
            Area.DrawBorders(graphics, x, y, base._width, base._height, base._borders);
            graphics.RestoreState();
        }

        /// <summary>
        /// Reads commands until the stream ends. Each command is one byte followed by its operands,
        /// read in a fixed order, so the stream must lay them out in exactly that order; one
        /// misread operand shifts every later command. A byte with no matching case is passed over
        /// with no operands read.
        /// </summary>
        private static void Playback(IGraphics graphics, Stream stream, Report report)
        {
            Infragistics.Documents.Reports.Report.Canvas.Reader reader = new Infragistics.Documents.Reports.Report.Canvas.Reader(stream);
            // Rewinds to the start, so every call replays from the first command whatever position
            // an earlier write or replay left the stream at.
            reader.Stream.Position = 0L;
            while (true)
            {
                int command = reader.ReadByte();
                // A result of -1 from ReadByte marks the end of the stream and ends playback.
                if (command == -1)
                {
                    return;
                }
                switch (command)
                {
                    case 1:
                        // The operand is an index into the report's fonts; cases 3 and 5 do the
                        // same for brushes and pens, and cases 2, 4 and 6 set each one back to
                        // null.
                        graphics.Font = report.Fonts[reader.ReadInt()];
                        break;

                    case 2:
                        graphics.Font = null;
                        break;

                    case 3:
                        graphics.Brush = report.Brushes[reader.ReadInt()];
                        break;

                    case 4:
                        graphics.Brush = null;
                        break;

                    case 5:
                        graphics.Pen = report.Pens[reader.ReadInt()];
                        break;

                    case 6:
                        graphics.Pen = null;
                        break;

                    case 7:
                    {
                        float x = reader.ReadFloat();
                        float y = reader.ReadFloat();
                        // Sets where the next text is placed; x is read before y here and in every
                        // coordinate pair below.
                        graphics.TextPosition = new Point(x, y);
                        break;
                    }
                    case 8:
                        graphics.CharSpacing = reader.ReadFloat();
                        break;

                    case 9:
                        graphics.AlternateFill = reader.ReadBoolean();
                        break;

                    case 10:
                    {
                        float x = reader.ReadFloat();
                        float y = reader.ReadFloat();
                        float width = reader.ReadFloat();
                        float height = reader.ReadFloat();
                        // Case 11 undoes this clip with RestoreClip; cases 12 and 13 save and
                        // restore the whole graphics state the same way.
                        graphics.SaveClip(x, y, width, height);
                        break;
                    }
                    case 11:
                        graphics.RestoreClip();
                        break;

                    case 12:
                        graphics.SaveState();
                        break;

                    case 13:
                        graphics.RestoreState();
                        break;

                    case 14:
                    {
                        float m11 = reader.ReadFloat();
                        float m12 = reader.ReadFloat();
                        float m21 = reader.ReadFloat();
                        float m22 = reader.ReadFloat();
                        float dx = reader.ReadFloat();
                        float dy = reader.ReadFloat();
                        // The six floats are read in the order m11, m12, m21, m22, dx, dy and
                        // passed to Transform as a Matrix.
                        graphics.Transform(new Matrix(m11, m12, m21, m22, dx, dy));
                        break;
                    }
                    case 15:
                    {
                        string link = reader.ReadString();
                        // A link not starting with '#' is external and goes straight to the string
                        // overload of StartHyperlink; a leading '#' marks an internal link and is
                        // stripped before the checks below.
                        if (link[0] != '#')
                        {
                            graphics.StartHyperlink(link);
                            break;
                        }
                        link = link.Substring(1);
                        if (link.StartsWith("Page:"))
                        {
                            // The text after "Page:" is split into parts: one part gives the page,
                            // two give page and vertical offset, three give page, horizontal and
                            // vertical offset. Offsets go through ToPoints, and any other part
                            // count keeps page 1 at offset (0, 0).
                            string[] parts = Utils.Converter.Split(link.Substring(5));
                            int page = 1;
                            float markX = 0f;
                            float markY = 0f;
                            switch (parts.Length)
                            {
                                case 1:
                                    page = Utils.Converter.ToInt(parts[0]);
                                    break;

                                case 2:
                                    page = Utils.Converter.ToInt(parts[0]);
                                    markY = Utils.Converter.ToPoints(parts[1]);
                                    break;

                                case 3:
                                    page = Utils.Converter.ToInt(parts[0]);
                                    markX = Utils.Converter.ToPoints(parts[1]);
                                    markY = Utils.Converter.ToPoints(parts[2]);
                                    break;
                            }
                            // Page numbers in the link text count from 1, so one is subtracted:
                            // "#Page:3" with no offsets starts a link to page index 2 at (0, 0).
                            graphics.StartHyperlink((page - 1), markX, markY);
                            break;
                        }
                        // Any other internal link is looked up as a named target. A null result
                        // starts no hyperlink; otherwise each returned target starts one at its
                        // destination page's absolute index and position.
                        List<Infragistics.Documents.Reports.Report.Targets.ReportTarget> targets = report.GetTarget(link);
                        if (targets == null)
                        {
                            break;
                        }
                        for (int i = 0; i < targets.Count; i += 1)
                        {
                            Infragistics.Documents.Reports.Report.Targets.ReportTarget target = targets[i];
                            graphics.StartHyperlink(target.Destination.Page.AbsoluteIndex, target.Destination.X, target.Destination.Y);
                        }
                        break;
                    }
                    case 16:
                    {
                        // This page index comes straight from the stream and, unlike the "Page:"
                        // form, has nothing subtracted.
                        int pageIndex = reader.ReadInt();
                        float x = reader.ReadFloat();
                        float y = reader.ReadFloat();
                        graphics.StartHyperlink(pageIndex, x, y);
                        break;
                    }
                    case 17:
                        // Cases 17 to 19 pause, resume and end the current hyperlink; case 20 adds
                        // a rectangle to it through AddHyperlinkArea.
                        graphics.PauseHyperlink();
                        break;

                    case 18:
                        graphics.ResumeHyperlink();
                        break;

                    case 19:
                        graphics.EndHyperlink();
                        break;

                    case 20:
                    {
                        float x = reader.ReadFloat();
                        float y = reader.ReadFloat();
                        float width = reader.ReadFloat();
                        float height = reader.ReadFloat();
                        graphics.AddHyperlinkArea(x, y, width, height);
                        break;
                    }
                    case 21:
                    {
                        float x = reader.ReadFloat();
                        float y = reader.ReadFloat();
                        string text = reader.ReadString();
                        // Text is drawn at (x, y) with the font, brush and character spacing set
                        // by earlier commands.
                        graphics.DrawString(x, y, text);
                        break;
                    }
                    case 22:
                    {
                        float spacing = reader.ReadFloat();
                        graphics.DrawSpacing(spacing);
                        break;
                    }
                    case 23:
                    {
                        float x = reader.ReadFloat();
                        float y = reader.ReadFloat();
                        float width = reader.ReadFloat();
                        float height = reader.ReadFloat();
                        // The paint mode is stored as a single byte and cast to PaintMode; the
                        // other fillable shape commands end with the same byte.
                        PaintMode mode = (PaintMode) reader.ReadByte();
                        graphics.DrawRectangle(x, y, width, height, mode);
                        break;
                    }
                    case 24:
                    {
                        float x = reader.ReadFloat();
                        float y = reader.ReadFloat();
                        float width = reader.ReadFloat();
                        float height = reader.ReadFloat();
                        float radiusX = reader.ReadFloat();
                        float radiusY = reader.ReadFloat();
                        PaintMode mode = (PaintMode) reader.ReadByte();
                        graphics.DrawRoundedRect(x, y, width, height, radiusX, radiusY, mode);
                        break;
                    }
                    case 25:
                    {
                        float x1 = reader.ReadFloat();
                        float y1 = reader.ReadFloat();
                        float x2 = reader.ReadFloat();
                        float y2 = reader.ReadFloat();
                        graphics.DrawLine(x1, y1, x2, y2);
                        break;
                    }
                    case 26:
                        // ReadPoints reads a whole point array in one call, as cases 27, 32, 33
                        // and 35 also do.
                        graphics.DrawLines(reader.ReadPoints());
                        break;

                    case 27:
                    {
                        Point[] points = reader.ReadPoints();
                        PaintMode mode = (PaintMode) reader.ReadByte();
                        graphics.DrawPolygon(points, mode);
                        break;
                    }
                    case 28:
                    {
                        float x = reader.ReadFloat();
                        float y = reader.ReadFloat();
                        float width = reader.ReadFloat();
                        float height = reader.ReadFloat();
                        PaintMode mode = (PaintMode) reader.ReadByte();
                        graphics.DrawEllipse(x, y, width, height, mode);
                        break;
                    }
                    case 29:
                    {
                        float x = reader.ReadFloat();
                        float y = reader.ReadFloat();
                        float width = reader.ReadFloat();
                        float height = reader.ReadFloat();
                        float startAngle = reader.ReadFloat();
                        float endAngle = reader.ReadFloat();
                        PaintMode mode = (PaintMode) reader.ReadByte();
                        graphics.DrawArc(x, y, width, height, startAngle, endAngle, mode);
                        break;
                    }
                    case 30:
                    {
                        float x = reader.ReadFloat();
                        float y = reader.ReadFloat();
                        float width = reader.ReadFloat();
                        float height = reader.ReadFloat();
                        float startAngle = reader.ReadFloat();
                        float endAngle = reader.ReadFloat();
                        PaintMode mode = (PaintMode) reader.ReadByte();
                        graphics.DrawPie(x, y, width, height, startAngle, endAngle, mode);
                        break;
                    }
                    case 31:
                    {
                        float x = reader.ReadFloat();
                        float y = reader.ReadFloat();
                        float width = reader.ReadFloat();
                        float height = reader.ReadFloat();
                        float startAngle = reader.ReadFloat();
                        float endAngle = reader.ReadFloat();
                        PaintMode mode = (PaintMode) reader.ReadByte();
                        graphics.DrawChord(x, y, width, height, startAngle, endAngle, mode);
                        break;
                    }
                    case 32:
                    {
                        Point[] points = reader.ReadPoints();
                        float tension = reader.ReadFloat();
                        graphics.DrawCurve(points, tension);
                        break;
                    }
                    case 33:
                    {
                        Point[] points = reader.ReadPoints();
                        float tension = reader.ReadFloat();
                        PaintMode mode = (PaintMode) reader.ReadByte();
                        graphics.DrawClosedCurve(points, tension, mode);
                        break;
                    }
                    case 34:
                    {
                        float x1 = reader.ReadFloat();
                        float y1 = reader.ReadFloat();
                        float x2 = reader.ReadFloat();
                        float y2 = reader.ReadFloat();
                        float x3 = reader.ReadFloat();
                        float y3 = reader.ReadFloat();
                        float x4 = reader.ReadFloat();
                        float y4 = reader.ReadFloat();
                        graphics.DrawBezier(x1, y1, x2, y2, x3, y3, x4, y4);
                        break;
                    }
                    case 35:
                    {
                        Point[] points = reader.ReadPoints();
                        PaintMode mode = (PaintMode) reader.ReadByte();
                        graphics.DrawBeziers(points, mode);
                        break;
                    }
                    case 36:
                    {
                        PaintMode mode = (PaintMode) reader.ReadByte();
                        // Cases 36 to 41 build a path: StartShape opens it with a paint mode,
                        // MoveTo, LineTo and CurveTo add segments, ClosePath closes the current
                        // figure and EndShape finishes the shape.
                        graphics.StartShape(mode);
                        break;
                    }
                    case 37:
                    {
                        float x = reader.ReadFloat();
                        float y = reader.ReadFloat();
                        graphics.MoveTo(x, y);
                        break;
                    }
                    case 38:
                    {
                        float x = reader.ReadFloat();
                        float y = reader.ReadFloat();
                        graphics.LineTo(x, y);
                        break;
                    }
                    case 39:
                    {
                        float x1 = reader.ReadFloat();
                        float y1 = reader.ReadFloat();
                        float x2 = reader.ReadFloat();
                        float y2 = reader.ReadFloat();
                        float x3 = reader.ReadFloat();
                        float y3 = reader.ReadFloat();
                        graphics.CurveTo(x1, y1, x2, y2, x3, y3);
                        break;
                    }
                    case 40:
                        graphics.ClosePath();
                        break;

                    case 41:
                        graphics.EndShape();
                        break;

                    case 42:
                    {
                        // Operand order for an image is the report image index, the bounds, a flag
                        // for an optional transparent colour, then opacity.
                        Infragistics.Documents.Reports.Graphics.Image image = report.Images[reader.ReadInt()];
                        float x = reader.ReadFloat();
                        float y = reader.ReadFloat();
                        float width = reader.ReadFloat();
                        float height = reader.ReadFloat();
                        // The transparent colour stays null unless the flag read next is true, in
                        // which case a colour follows in the stream.
                        Infragistics.Documents.Reports.Graphics.Color transparentColor = null;
                        if (reader.ReadBoolean())
                        {
                            transparentColor = reader.ReadColor();
                        }
                        float opacity = reader.ReadFloat();
                        graphics.DrawImage(image, x, y, width, height, transparentColor, opacity);
                        break;
                    }
                }
            }
        }
    }
}
