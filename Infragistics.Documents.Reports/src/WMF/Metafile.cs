/*
 * Replays a WMF metafile from a stream onto an IGraphics target, and reports its size in points
 * from the header. Playback checks the key and builds a State that maps logical coordinates to
 * points from the header bounds. It then walks the records one by one and dispatches on each
 * record's function number. Records that create pens, brushes and fonts fill an object table,
 * which later selection and deletion records address by index. Save and restore records push and
 * pop State copies in step with the target's own SaveState and RestoreState.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Infragistics.Documents.Reports.Graphics;
using Infragistics.Documents.Reports.Utils;

namespace Infragistics.Documents.Reports.WMF
{
    /// <summary>
    /// Represents a WMF metafile.
    /// </summary>
    class Metafile
    {
        #region Fields

        /// <summary>
        /// GetSize and Playback both set Position to 0 before reading, so the stream must support
        /// seeking and either method can be called more than once.
        /// </summary>
        Stream _stream;
        /// <summary>
        /// Current attributes and coordinate mapping during Playback; replaced by a popped copy on
        /// restore.
        /// </summary>
        State _state;
        /// <summary>
        /// Copies pushed by save records and popped by restore records.
        /// </summary>
        Stack<State> _states;
        /// <summary>
        /// Object table in the order the metafile numbers its objects. Deleted slots hold null, and
        /// Add reuses them.
        /// </summary>
        List<Object> _objects;

        #endregion Fields

        #region Constructors
        /// <summary>
        /// Initializes a new instance of the Metafile class.
        /// </summary>
        /// <param name="stream">Stream that contains the metafile data.</param>
        public Metafile(Stream stream)
        {
            if (stream == null)
            {
                throw new ArgumentNullException("stream");
            }

            _stream = stream;
        }

        #endregion Constructors

        #region Methods

        /// <summary>
        /// Returns the size of the metafile.
        /// </summary>
        /// <returns>Size of metafile in points.</returns>
        public Size GetSize()
        {
            Reader reader = new Reader(_stream);

            // Rewinds so the header is read from the start even after an earlier Playback.
            _stream.Position = 0;

            float width = 0, height = 0;

            // If the first section has 9AC6CDD7 key, it's WMF format.
            if (reader.ReadUInt() == 0x9AC6CDD7)
            {
                // Skips the same two bytes that Playback skips before the bounding box.
                _stream.Position += 2;

                // In Placeable WMF files, the bounding rectangle is specified in
                // ICM-mapped logical coordinates, and the Inch member specifies
                // the number of logical points per inch.
                float left = reader.ReadShort();
                float top = reader.ReadShort();
                float right = reader.ReadShort();
                float bottom = reader.ReadShort();
                float inch = reader.ReadShort();
                // A zero units-per-inch value leaves the size at 0 x 0, as does a stream without
                // the key.
                if (inch != 0)
                {
                    // Logical units become points at 72 per inch: left 0, right 2880 and inch 1440
                    // give a width of 144 points.
                    width = (right - left) / inch * 72;
                    height = (bottom - top) / inch * 72;
                }
            }

            return new Size(width, height);
        }

        /// <summary>
        /// Plays the recorded operations to the specified graphics.
        /// </summary>
        /// <param name="graphics">Target IGraphics.</param>
        /// <param name="x">X-coordinate of the metafile rectangle.</param>
        /// <param name="y">Y-coordinate of the metafile rectangle.</param>
        /// <param name="scale">Scale factor.</param>
        /// <param name="fontMapper">Font mapper.</param>
        public void Playback(IGraphics graphics, float x, float y, float scale, IFontMapper fontMapper)
        {
            Reader reader = new Reader(_stream);

            _stream.Position = 0;

            // A specific constant key indicates if it's WMF format.
            if (reader.ReadUInt() != 0x9AC6CDD7)
            {
                // A stream without the key draws nothing.
                return;
            }

            // State object stores all graphics attributes.
            _state = new State();
            // Font, brush and pen start as defaults, so a record drawn before any selection still
            // has attributes to use.
            _state.Font = new Font();
            _state.Brush = new Brush();
            _state.Pen = new Pen();
            _state.X = x;
            _state.Y = y;

            // The stack and the object table are new on each call, so a second Playback does not
            // see objects or saved states from the first.
            _states = new Stack<State>();

            // Allocates 100 elements capacity.
            // Since there are less than 100 pens, brushes, and fonts in general,
            // it is unlikely for the List<T> to run out of capacity.
            _objects = new List<Object>(100);

            // Handle is not used.
            _stream.Position += 2;

            // Bounding box in logical units; its width and height become the first extents.
            float left = reader.ReadShort();
            float top = reader.ReadShort();
            float right = reader.ReadShort();
            float bottom = reader.ReadShort();

            float width = right - left;
            float height = bottom - top;
            float inch = reader.ReadShort();

            // A degenerate box or zero units-per-inch would cause divisions by zero below, so
            // nothing is drawn.
            if (width == 0 || height == 0 || inch == 0)
            {
                return;
            }

            // Logical (left, top) maps to the target point (x, y) through State.TranslateX and
            // TranslateY.
            _state.OffsetX = left;
            _state.OffsetY = top;
            _state.ExtentX = width;
            _state.ExtentY = height;
            // Maps a full extent to its size in points times scale / 100, so scale 100 reproduces
            // GetSize. Width 1440 and inch 1440 give ScaleX 72, and TranslateX(1440) with OffsetX
            // 0 is x + 72.
            _state.ScaleX = width / inch * 72 / 100 * scale;
            _state.ScaleY = height / inch * 72 / 100 * scale;

            // Reserved, checksum and the standard header are skipped.
            _stream.Position += 24;

            // Processes the records.
            while (_stream.Position < _stream.Length)
            {
                // Each record starts with its size in 16-bit words and a function number. The
                // first record begins at byte 40: 4 key, 2 skipped, 8 bounds, 2 inch and 24
                // skipped bytes.
                long recordPosition = _stream.Position;
                int size = reader.ReadInt();

                // A zero or negative size would never move the position forward, so playback stops
                // here.
                if (size <= 0)
                {
                    return;
                }

                // Cases read only the fields they need, and unknown functions read nothing.
                // Resetting to nextPosition after the switch keeps the next record aligned either
                // way; a size of 5 puts the next record 10 bytes on.
                short function = reader.ReadShort();

                // The next record position based on the size.
                long nextPosition = recordPosition + (long)size * 2;

                // Processes the current record.
                switch (function)
                {
                    // Construction.
                    case 0x06FE:
                        // Objects not used for drawing still take a placeholder slot. The metafile
                        // refers to objects by table index and Add fills the lowest free slot, so
                        // skipping them would shift later indexes.
                        Add(new Object());
                        break;
                    case 0x02FD:
                        Add(new Object());
                        break;
                    case 0x02FC:
                        Brush brush = new Brush();
                        brush.Load(reader);
                        Add(brush);
                        break;
                    // Also loaded through Brush, so it is stored and selected like the brush
                    // above.
                    case 0x0142:
                        Brush patternBrush = new Brush();
                        patternBrush.Load(reader);
                        Add(patternBrush);
                        break;
                    case 0x02FB:
                        Font font = new Font();
                        font.Load(reader);
                        Add(font);
                        break;
                    case 0x00F7:
                        Add(new Object());
                        break;
                    case 0x01F9:
                        Add(new Object());
                        break;
                    case 0x02FA:
                        Pen pen = new Pen();
                        pen.Load(reader);
                        Add(pen);
                        break;
                    case 0x06FF:
                        Add(new Object());
                        break;

                    // Deletion.
                    case 0x01F0:
                        // Clears the slot so Add can reuse it; an out-of-range index is ignored.
                        Remove(reader.ReadShort());
                        break;

                    // Drawing.
                    case 0x0418:
                        {
                            // Bottom right.
                            float boxBottom = _state.TranslateY(reader.ReadShort());
                            // Box coordinates come in reverse order (bottom, right, top, left),
                            // each y before its x. The other box-based records below use the same
                            // layout.
                            float boxRight = _state.TranslateX(reader.ReadShort());

                            // Top left.
                            float boxTop = _state.TranslateY(reader.ReadShort());
                            float boxLeft = _state.TranslateX(reader.ReadShort());

                            // Brush and pen are rebuilt from State for each shape, so drawing uses
                            // the latest selection and mapping.
                            graphics.Brush = _state.Brush.GetBrush(_state);
                            graphics.Pen = _state.Pen.GetPen(_state);
                            graphics.DrawEllipse(boxLeft, boxTop, boxRight - boxLeft, boxBottom - boxTop, PaintMode.Both);
                            break;
                        }
                    case 0x0213:
                        {
                            // The new point is kept in logical units; both ends are translated
                            // only for drawing.
                            float y1 = reader.ReadShort();
                            float x1 = reader.ReadShort();

                            float y2 = _state.TranslateY(_state.Position.Y);
                            float x2 = _state.TranslateX(_state.Position.X);
                            float y3 = _state.TranslateY(y1);
                            float x3 = _state.TranslateX(x1);

                            // Update state position.
                            _state.Position = new Point(x1, y1);

                            // Only the pen is set, so a line uses no brush.
                            graphics.Pen = _state.Pen.GetPen(_state);
                            graphics.DrawLine(x2, y2, x3, y3);
                            break;
                        }
                    case 0x0214:
                        {
                            float toY = reader.ReadShort();
                            float toX = reader.ReadShort();
                            // Moves the current position without drawing; later line and text
                            // records start from it.
                            _state.Position = new Point(toX, toY);
                            break;
                        }
                    case 0x0817:
                        {
                            // End point.
                            float endY = _state.TranslateY(reader.ReadShort());
                            float endX = _state.TranslateX(reader.ReadShort());

                            // Start point.
                            float startY = _state.TranslateY(reader.ReadShort());
                            float startX = _state.TranslateX(reader.ReadShort());

                            // Bottom right.
                            float boxBottom = _state.TranslateY(reader.ReadShort());
                            float boxRight = _state.TranslateX(reader.ReadShort());

                            // Top left.
                            float boxTop = _state.TranslateY(reader.ReadShort());
                            float boxLeft = _state.TranslateX(reader.ReadShort());

                            // Angles are measured around the box centre with y flipped, so a point
                            // above the centre gives a positive angle. A start point right of and
                            // above the centre by equal amounts gives 45 degrees.
                            float centerX = (boxLeft + boxRight) / 2;
                            float centerY = (boxTop + boxBottom) / 2;
                            float startAngle = CalculateAngle(0, 0, startX - centerX,
                                centerY - startY);
                            float sweepAngle = CalculateAngle(0, 0, endX - centerX,
                                centerY - endY);

                            // This arc is drawn with stroke only, unlike the two variants below,
                            // which also fill.
                            graphics.Pen = _state.Pen.GetPen(_state);
                            graphics.DrawArc(boxLeft, boxTop, boxRight - boxLeft, boxBottom - boxTop,
                                startAngle, sweepAngle, PaintMode.Stroke);
                            break;
                        }
                    case 0x0830:
                        {
                            // End point 1.
                            float endY = _state.TranslateY(reader.ReadShort());
                            float endX = _state.TranslateX(reader.ReadShort());

                            // Start point 1.
                            float startY = _state.TranslateY(reader.ReadShort());
                            float startX = _state.TranslateX(reader.ReadShort());

                            // Bottom right.
                            float boxBottom = _state.TranslateY(reader.ReadShort());
                            float boxRight = _state.TranslateX(reader.ReadShort());

                            // Top left.
                            float boxTop = _state.TranslateY(reader.ReadShort());
                            float boxLeft = _state.TranslateX(reader.ReadShort());

                            float centerX = (boxLeft + boxRight) / 2;
                            float centerY = (boxTop + boxBottom) / 2;
                            float startAngle = CalculateAngle(0, 0, startX - centerX,
                                centerY - startY);
                            float sweepAngle = CalculateAngle(0, 0, endX - centerX,
                                centerY - endY);

                            // Same field layout and angles as the arc record, drawn as a chord
                            // with fill and stroke.
                            graphics.Brush = _state.Brush.GetBrush(_state);
                            graphics.Pen = _state.Pen.GetPen(_state);
                            graphics.DrawChord(boxLeft, boxTop, boxRight - boxLeft, boxBottom - boxTop,
                                startAngle, sweepAngle, PaintMode.Both);
                            break;
                        }
                    case 0x081A:
                        {
                            // End point 2.
                            float endY = _state.TranslateY(reader.ReadShort());
                            float endX = _state.TranslateX(reader.ReadShort());

                            // Start point 2.
                            float startY = _state.TranslateY(reader.ReadShort());
                            float startX = _state.TranslateX(reader.ReadShort());

                            // Bottom right.
                            float boxBottom = _state.TranslateY(reader.ReadShort());
                            float boxRight = _state.TranslateX(reader.ReadShort());

                            // Top left.
                            float boxTop = _state.TranslateY(reader.ReadShort());
                            float boxLeft = _state.TranslateX(reader.ReadShort());

                            float centerX = (boxLeft + boxRight) / 2;
                            float centerY = (boxTop + boxBottom) / 2;
                            float startAngle = CalculateAngle(0, 0, startX - centerX,
                                centerY - startY);
                            float sweepAngle = CalculateAngle(0, 0, endX - centerX,
                                centerY - endY);

                            // Same layout again, passed to DrawArc with fill and stroke.
                            graphics.Brush = _state.Brush.GetBrush(_state);
                            graphics.Pen = _state.Pen.GetPen(_state);
                            graphics.DrawArc(boxLeft, boxTop, boxRight - boxLeft, boxBottom - boxTop,
                                startAngle, sweepAngle, PaintMode.Both);
                            break;
                        }
                    case 0x0324:
                        {
                            // A negative count skips the record. Each point is then x followed by
                            // y, the opposite of the box records.
                            short length = reader.ReadShort();
                            if (length < 0)
                            {
                                break;
                            }
                            Point[] points = new Point[length];
                            for (short i = 0; i < length; i++)
                            {
                                short pointX = reader.ReadShort();
                                short pointY = reader.ReadShort();
                                // The first vertex becomes the current position, in logical units.
                                if (i == 0)
                                {
                                    _state.Position = new Point(pointX, pointY);
                                }
                                points[i] = new Point(_state.TranslateX(pointX), _state.TranslateY(pointY));
                            }
                            graphics.Brush = _state.Brush.GetBrush(_state);
                            graphics.Pen = _state.Pen.GetPen(_state);
                            graphics.DrawPolygon(points, PaintMode.Both);
                            break;
                        }
                    case 0x0325:
                        {
                            short length = reader.ReadShort();
                            if (length < 0)
                            {
                                break;
                            }
                            Point[] points = new Point[length];
                            for (short i = 0; i < length; i++)
                            {
                                short pointX = reader.ReadShort();
                                short pointY = reader.ReadShort();
                                // Here the last vertex becomes the current position. Only the pen
                                // is set below, so the path is stroked and not filled.
                                if (i == length - 1)
                                {
                                    _state.Position = new Point(pointX, pointY);
                                }
                                points[i] = new Point(_state.TranslateX(pointX), _state.TranslateY(pointY));
                            }
                            graphics.Pen = _state.Pen.GetPen(_state);
                            graphics.DrawLines(points);
                            break;
                        }
                    case 0x0538:
                        {
                            // Layout: the polygon count, then each polygon's vertex count, then
                            // all vertices as x, y pairs.
                            short ploys = reader.ReadShort();
                            if (ploys < 0)
                            {
                                break;
                            }
                            short[] lengths = new short[ploys];
                            bool negativeLength = false;
                            for (short i = 0; i < ploys; i++)
                            {
                                lengths[i] = reader.ReadShort();
                                if (lengths[i] < 0)
                                {
                                    negativeLength = true;
                                }
                            }
                            // All counts are checked before anything is drawn, so a bad count
                            // leaves the target untouched and no shape started.
                            if (negativeLength)
                            {
                                break;
                            }

                            graphics.Brush = _state.Brush.GetBrush(_state);
                            graphics.Pen = _state.Pen.GetPen(_state);

                            // Every polygon is added between StartShape and EndShape, and
                            // StartShape carries the fill-and-stroke mode for the whole group.
                            graphics.StartShape(PaintMode.Both);

                            for (short i = 0; i < ploys; i++)
                            {
                                short length = lengths[i];
                                Point[] points = new Point[length];
                                for (short j = 0; j < length; j++)
                                {
                                    short tempX = reader.ReadShort();
                                    short tempY = reader.ReadShort();
                                    // The first vertex of each polygon becomes the current
                                    // position, so after the loop it holds the last polygon's
                                    // first vertex.
                                    if (j == 0)
                                    {
                                        _state.Position = new Point(tempX, tempY);
                                    }
                                    points[j] = new Point(_state.TranslateX(tempX), _state.TranslateY(tempY));
                                }
                                graphics.DrawPolygon(points, PaintMode.Stroke);
                            }

                            graphics.EndShape();
                            break;
                        }
                    case 0x041B:
                        {
                            // Bottom right.
                            float boxBottom = _state.TranslateY(reader.ReadShort());
                            // Rectangle from the same reversed box layout, filled and stroked.
                            float boxRight = _state.TranslateX(reader.ReadShort());

                            // Top left.
                            float boxTop = _state.TranslateY(reader.ReadShort());
                            float boxLeft = _state.TranslateX(reader.ReadShort());

                            graphics.Brush = _state.Brush.GetBrush(_state);
                            graphics.Pen = _state.Pen.GetPen(_state);
                            graphics.DrawRectangle(boxLeft, boxTop, boxRight - boxLeft, boxBottom - boxTop, PaintMode.Both);
                            break;
                        }
                    case 0x0127:
                        {
                            // A negative value counts levels back from the top, and a non-negative
                            // one names the depth to return to. With three saved states, -1 pops
                            // one and 1 pops two; -5 is capped at the stack depth of three.
                            short savedDC = reader.ReadShort();
                            int limit = 0;
                            if (savedDC < 0)
                            {
                                limit = Math.Min((short)-savedDC, (short)_states.Count);
                            }
                            else
                            {
                                limit = Math.Max(_states.Count - savedDC, 0);
                            }

                            if (limit == 0)
                            {
                                return;
                            }

                            for (short i = 0; i < limit; i++)
                            {
                                // Each pop is matched by a RestoreState on the target, so both
                                // stacks stay at the same depth as the save records left them.
                                graphics.RestoreState();
                                _state = _states.Pop();
                            }

                            break;
                        }
                    case 0x061C:
                        {
                            // Corner sizes are lengths, height first, so they are scaled without
                            // the offset that TranslateX and TranslateY subtract.
                            float cornerHeight = reader.ReadShort() * _state.ScaleY / _state.ExtentY;
                            float cornerWidth = reader.ReadShort() * _state.ScaleX / _state.ExtentX;

                            // Bottom right.
                            float boxBottom = _state.TranslateY(reader.ReadShort());
                            float boxRight = _state.TranslateX(reader.ReadShort());

                            // Top left.
                            float boxTop = _state.TranslateY(reader.ReadShort());
                            float boxLeft = _state.TranslateX(reader.ReadShort());

                            graphics.Brush = _state.Brush.GetBrush(_state);
                            graphics.Pen = _state.Pen.GetPen(_state);
                            graphics.DrawRoundedRect(boxLeft, boxTop, boxRight - boxLeft, boxBottom - boxTop,
                                cornerWidth, cornerHeight, PaintMode.Both);
                            break;
                        }
                    case 0x001E:
                        // Saves the target's state and pushes a copy of the current State. The
                        // copy shares its font, brush and pen objects with the current State.
                        graphics.SaveState();
                        State state = new State();
                        state.Assign(_state);
                        _states.Push(state);
                        break;

                    // Selection.
                    case 0x012D:
                        // Makes a table object current; Select ignores out-of-range indexes and
                        // empty slots.
                        Select(reader.ReadShort());
                        break;

                    // Settings.
                    case 0x0201:
                        _state.BackColor = reader.ReadRGBColor();
                        break;
                    case 0x0102:
                        // A value of 2 makes DrawText fill the text background with BackColor.
                        _state.BackMode = reader.ReadShort();
                        break;
                    case 0x041F:
                        {
                            // Colour comes first, then y and x. The point becomes the current
                            // position and is drawn as a filled square half a point wide.
                            Color color = reader.ReadRGBColor();
                            float yValue = reader.ReadShort();
                            float xValue = reader.ReadShort();
                            _state.Position = new Point(xValue, yValue);

                            // Convert to point.
                            yValue = _state.TranslateY(yValue);
                            xValue = _state.TranslateX(xValue);

                            graphics.Brush = new SolidColorBrush(color);
                            graphics.DrawRectangle(xValue, yValue, 0.5f, 0.5f, PaintMode.Fill);
                            break;
                        }
                    case 0x0106:
                        short alternateFill = reader.ReadShort();
                        // Only 1 turns alternate filling on; any other value turns it off.
                        if (alternateFill == 1)
                        {
                            graphics.AlternateFill = true;
                        }
                        else
                        {
                            graphics.AlternateFill = false;
                        }
                        break;
                    case 0x012E:
                        // The text records test bit value 1 to use the current position, and
                        // DrawText tests masks 2, 6, 8 and 24 for alignment.
                        _state.TextAlignment = reader.ReadShort();
                        break;
                    case 0x0108:
                        // Extra spacing in logical units, scaled in DrawText.
                        _state.CharacterExtra = reader.ReadShort();
                        break;
                    case 0x0209:
                        _state.TextColor = reader.ReadRGBColor();
                        break;
                    case 0x020F:
                        // Moves the offsets relative to their current values, y before x.
                        _state.OffsetY += reader.ReadShort();
                        _state.OffsetX += reader.ReadShort();
                        break;
                    case 0x020C:
                        // Only the extents change, and ScaleX and ScaleY keep their header values,
                        // so a smaller extent enlarges drawing. With ScaleX 72, setting ExtentX to
                        // 720 makes 720 logical units span 72 points.
                        _state.ExtentY = reader.ReadShort();
                        _state.ExtentX = reader.ReadShort();
                        break;
                    case 0x020B:
                        // Sets the offsets outright, replacing the header's left and top.
                        _state.OffsetY = reader.ReadShort();
                        _state.OffsetX = reader.ReadShort();
                        break;

                    // Bitmaps.
                    case 0x0B41:
                    case 0x0F43:
                        {
                            // Skips fixed fields before the destination size; the second function
                            // has two more bytes before them.
                            _stream.Position += 12;
                            if (function == 0x0F43)
                            {
                                _stream.Position += 2;
                            }

                            // Calculate the actual size of the image.
                            float actualHeight = reader.ReadShort() * _state.ScaleY / _state.ExtentY;
                            // Destination height and width are lengths, scaled without offset.
                            float actualWidth = reader.ReadShort() * _state.ScaleX / _state.ExtentX;

                            // Top left.
                            float imageTop = _state.TranslateY(reader.ReadShort());
                            float imageLeft = _state.TranslateX(reader.ReadShort());

                            // Image.Load reads the bitmap data that follows the destination
                            // corner.
                            Image image = new Image();
                            image.Load(reader);
                            graphics.DrawImage(image.GetImage(), imageLeft, imageTop, actualWidth, actualHeight);
                            break;
                        }

                    // Text.
                    case 0x0521:
                        {
                            // A negative byte count skips the record.
                            short count = reader.ReadShort();
                            if (count < 0)
                            {
                                break;
                            }
                            byte[] text = new byte[count];
                            for (short i = 0; i < count; i++)
                            {
                                text[i] = (byte)reader.ReadByte();
                            }

                            if (count != 0)
                            {
                                // Nothing is drawn for an empty string or for a single byte of
                                // value 32 or less.
                                if (count != 1 || text[0] > 32)
                                {
                                    // Text bytes are padded to an even count: 5 bytes take 6, so
                                    // one byte is skipped before the y and x fields.
                                    int length = (count + 1) & 0xFFFE;
                                    _stream.Position += length - count;
                                    float yValue = reader.ReadShort();
                                    float xValue = reader.ReadShort();

                                    // With alignment bit 1 set, the stored current position
                                    // replaces the record's coordinates.
                                    if ((_state.TextAlignment & 1) == 1)
                                    {
                                        yValue = _state.Position.Y;
                                        xValue = _state.Position.X;
                                    }

                                    // Convert to point.
                                    yValue = _state.TranslateY(yValue);
                                    xValue = _state.TranslateX(xValue);

                                    DrawText(graphics, xValue, yValue, text, fontMapper);
                                }
                            }
                            break;
                        }
                    case 0x0A32:
                        {
                            // This record puts y and x before the length, and the options word
                            // follows the length.
                            float yValue = reader.ReadShort();
                            float xValue = reader.ReadShort();

                            if ((_state.TextAlignment & 1) == 1)
                            {
                                yValue = _state.Position.Y;
                                xValue = _state.Position.X;
                            }

                            // Convert to point.
                            yValue = _state.TranslateY(yValue);
                            xValue = _state.TranslateX(xValue);

                            short length = reader.ReadShort();
                            short options = reader.ReadShort();

                            // When options has either bit of mask 6 set, 8 bytes sit before the
                            // text and are skipped.
                            if ((options & 6) != 0)
                            {
                                _stream.Position += 8;
                            }

                            if (length < 0)
                            {
                                break;
                            }

                            byte[] text = new byte[length];
                            for (short i = 0; i < length; i++)
                            {
                                text[i] = (byte)reader.ReadByte();
                            }

                            // Same rule as the other text record: empty text, or a single byte of
                            // 32 or less, draws nothing.
                            if (length == 0 || (length == 1 && text[0] <= 32))
                            {
                                break;
                            }

                            DrawText(graphics, xValue, yValue, text, fontMapper);

                            break;
                        }
                }
                // Jumps to the next record no matter how much the case consumed.
                _stream.Position = nextPosition;
            }
        }

        #endregion Methods

        #region Helpers

        /// <summary>
        /// Returns the angle in degrees from (x1, y1) to (x2, y2), counterclockwise from the
        /// positive x axis with y pointing up. (1, 1) gives 45, (-1, 1) 135, (-1, -1) 225 and (1,
        /// -1) 315.
        /// </summary>
        static float CalculateAngle(float x1, float y1, float x2, float y2)
        {
            float xDifference = x2 - x1;
            float yDifference = y2 - y1;
            // Vertical vectors are handled apart because the slope below would divide by zero.
            // Straight down returns -90 rather than 270.
            if (xDifference == 0 && yDifference > 0)
            {
                return 90;
            }
            else if (xDifference == 0 && yDifference < 0)
            {
                return -90;
            }
            else
            {
                // Atan of the absolute slope gives the first-quadrant angle, which the checks
                // below move into the right quadrant.
                double angle = Math.Atan(Math.Abs(yDifference / xDifference));
                if (yDifference > 0 && xDifference < 0)
                {
                    angle = Math.PI - angle;
                }
                if (yDifference < 0 && xDifference < 0)
                {
                    angle = Math.PI + angle;
                }
                if (yDifference < 0 && xDifference > 0)
                {
                    angle = Math.PI * 2 - angle;
                }
                return (float)(angle * 180 / Math.PI);
            }
        }

        /// <summary>
        /// Fills the lowest null slot left by Remove, or else appends. With slots A, null, C, a new
        /// object lands at index 1.
        /// </summary>
        void Add(Object obj)
        {
            for (int i = _objects.Count, j = 0; j < i; j++)
            {
                if (_objects[j] == null)
                {
                    _objects[j] = obj;
                    return;
                }
            }
            _objects.Add(obj);
        }

        void DrawText(IGraphics graphics, float x, float y, byte[] buffer, IFontMapper fontMapper)
        {
            // Font and spacing are read from the current State on each call, so they follow the
            // latest selection and mapping.
            graphics.Font = _state.Font.GetFont(_state, fontMapper);
            // The bytes are decoded with the encoding for the font's charset.
            string text = TextEncoding.GetEncoding(_state.Font.Charset).Encode(buffer);
            // Character extra is scaled as a length, without offset.
            graphics.CharSpacing = _state.CharacterExtra * _state.ScaleX / _state.ExtentX;

            // Get the size and text alignment.
            short textAlignment = _state.TextAlignment;
            float width = graphics.GetStringWidth(text);
            // Width, line height and ascent drive the alignment offsets below.
            FontMetrics metrics = graphics.FontMetrics;
            float height = metrics.Height;
            float emHeight = metrics.Ascent;

            float deltaX = 0.0f;
            // Mask 6 is tested before 2 because centred text also has the 2 bit set. A
            // 40-point-wide string centred at x moves left by 20.
            if ((textAlignment & 6) == 6)
            {
                // Center
                deltaX = width / 2;
            }
            else if ((textAlignment & 2) == 2)
            {
                // Right
                deltaX = width;
            }
            // Convert X to the point that points to the top-left corner of the text.
            x -= deltaX;

            // Text with neither vertical bit set is drawn with y as its top.
            float deltaY = 0.0f;
            // Baseline (24) includes the bottom bit (8), so it is checked before bottom alone.
            if ((textAlignment & 24) == 24)
            {
                // Base line
                deltaY = emHeight;
            }
            else if ((textAlignment & 8) == 8)
            {
                // Bottom
                deltaY = height;
            }
            // Convert Y to the point that points to the top-left corner of the text.
            y -= deltaY;

            // Angle 0 draws directly. Any other angle rotates inside SaveState and RestoreState so
            // the rotation does not carry into later drawing.
            float angle = _state.Font.Angle;

            // If BackMode is 2, Fill the whole bounding rect with a specific color from the top-left corner.
            if (_state.BackMode == 2)
            {
                // The background box covers the measured width and the font's full height from the
                // adjusted corner.
                graphics.Brush = new SolidColorBrush(_state.BackColor);
                if (angle == 0)
                {
                    graphics.DrawRectangle(x, y, width, height, PaintMode.Fill);
                }
                else
                {
                    graphics.SaveState();

                    // Rotate the brush rect.
                    // Translate the rotating point by the alignment margin.
                    graphics.Rotate(x + deltaX, y + deltaY, angle);

                    graphics.DrawRectangle(x, y, width, height, PaintMode.Fill);

                    graphics.RestoreState();
                }
            }

            // The brush is set to TextColor after any background fill.
            graphics.Brush = new SolidColorBrush(_state.TextColor);
            if (angle == 0)
            {
                // Draw the text.
                graphics.DrawString(x, y, text);
            }
            else
            {
                graphics.SaveState();

                // Rotate the text.
                // Translate the rotating point by the alignment margin.
                graphics.Rotate(x + deltaX, y + deltaY, angle);

                // Draw the text.
                graphics.DrawString(x, y, text);

                graphics.RestoreState();
            }
        }

        void Remove(int index)
        {
            // Out-of-range indexes are ignored.
            if (index >= 0 && index < _objects.Count)
            {
                _objects[index] = null;
            }
        }

        void Select(int index)
        {
            // Out-of-range indexes and deleted slots leave State unchanged.
            if (index >= 0 && index < _objects.Count)
            {
                Object obj = _objects[index];
                if (obj == null)
                {
                    return;
                }

                // Only fonts, brushes and pens change State; any other type is ignored.
                switch (obj.Type)
                {
                    case ObjectType.Font:
                        _state.Font = (Font)obj;
                        break;
                    case ObjectType.Brush:
                        _state.Brush = (Brush)obj;
                        break;
                    case ObjectType.Pen:
                        _state.Pen = (Pen)obj;
                        break;
                }
            }
        }

        #endregion Helpers
    }
}
