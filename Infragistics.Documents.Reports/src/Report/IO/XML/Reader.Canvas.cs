/*
 * Rebuilds canvas drawings, chains of report items, named colors and conditional content from an
 * XML report description, working directly against the report object model. Each loader starts
 * with the shared _reader on its element's start tag and advances with Next. It maps tag names to
 * small numeric codes through a per-element symbol table and returns when it meets the end tag
 * whose code is 1. Nested elements are handed to other Load methods on the same partial Reader,
 * and each of those consumes its own subtree before control returns to the caller's loop. Colors
 * are stored in _linkedColors keyed by their Id. Conditions look up containers by name in
 * _containers.
 */
using System;
using System.Xml;
using System.Collections.Generic;

using Infragistics.Documents.Reports;
using Infragistics.Documents.Reports.Graphics;
using Infragistics.Documents.Reports.Report;
using Infragistics.Documents.Reports.Report.List;
using Infragistics.Documents.Reports.Report.Flow;
using Infragistics.Documents.Reports.Report.Band;
using Infragistics.Documents.Reports.Report.Grid;
using Infragistics.Documents.Reports.Report.Table;
using Infragistics.Documents.Reports.Utils;

namespace Infragistics.Documents.Reports.Report.IO.XML
{
    using Image = Infragistics.Documents.Reports.Graphics.Image;
    using Metafile = Infragistics.Documents.Reports.Graphics.Metafile;
    internal partial class Reader
    {
        /// <summary>
        /// Expects the reader on a canvas start tag. It applies the size first, then runs each
        /// recognised child element at once as a state change or drawing call on the canvas, in
        /// document order. Box properties gathered from attributes and children are applied only
        /// after the loop ends.
        /// </summary>
        private void LoadCanvas(ICanvas canvas)
        {
            // The canvas's current width and height are passed into LoadWidth and LoadHeight, and
            // whatever they return is written back.
            canvas.Width = this.LoadWidth(canvas.Width);
            canvas.Height = this.LoadHeight(canvas.Height);

            // One collection gathers borders, margins, paddings and background from both
            // attributes and nested elements, so all sources are combined before any object is
            // built from it.
            PropertyCollection properties = new PropertyCollection();
            // Each box property is read twice: from its attribute value split by Converter.Split,
            // then through the overload taking two names. Both calls write into the same
            // collection.
            this.LoadBorders("Borders", properties, Converter.Split(this.GetAttribute("Borders")));
            this.LoadBorders("Borders", "Borders", properties);
            this.LoadMargins("Margins", properties, Converter.Split(this.GetAttribute("Margins")));
            this.LoadMargins("Margins", "Margins", properties);
            this.LoadPaddings("Paddings", properties, Converter.Split(this.GetAttribute("Paddings")));
            this.LoadPaddings("Paddings", "Paddings", properties);
            this.LoadBackground("Background", properties, Converter.Split(this.GetAttribute("Background")));
            this.LoadBackground("Background", "Background", properties);

            // A self-closing canvas has no end tag. Entering the loop would then read on into the
            // parent's content, so the loop runs only for elements with a body.
            if (!_reader.IsEmptyElement) {
                bool canvasLoop = true;
                while(canvasLoop) {
                    // Running out of input returns at once, which also skips the step below that
                    // applies the collected borders, margins, paddings and background.
                    if (!this.Next())
                        return;
                    // Tag names missing from _canvasSymbols are ignored. For known names, node
                    // types other than start and end tags fall through the switch without effect.
                    if (_canvasSymbols.ContainsKey(_reader.Name))
                    {
                        short nodeName = _canvasSymbols[_reader.Name];
                        switch (_reader.NodeType)
                        {
                            case XmlNodeType.Element:
                                switch (nodeName)
                                {
                                // Nested box-property elements pass an empty second name and feed
                                // the same collection that the attributes filled above.
                                case 2: // Borders
                                        this.LoadBorders("Borders", "", properties);
                                        break;
                                    case 3: // Margins
                                        this.LoadMargins("Margins", "", properties);
                                        break;
                                    case 4: // Paddings
                                        this.LoadPaddings("Paddings", "", properties);
                                        break;
                                    case 5: // Background
                                        this.LoadBackground("Background", "", properties);
                                        break;
                                    case 6: // Font
                                        // Each Font element builds its font from a fresh
                                        // collection, so its settings are not merged with those of
                                        // an earlier Font element.
                                        PropertyCollection font = new PropertyCollection();
                                        this.LoadFont("Font", "", font);
                                        canvas.Font = this.GetFont("Font", font);
                                        break;
                                    case 7: // Clear Font
                                        // The Clear elements set the font, brush or pen back to
                                        // null instead of reading any attributes.
                                        canvas.Font = null;
                                        break;
                                    case 8: // Brush
                                        PropertyCollection brush = new PropertyCollection();
                                        this.LoadBrush("Brush", "", brush);
                                        canvas.Brush = this.GetBrush("Brush", brush);
                                        break;
                                    case 9: // Clear Brush
                                        canvas.Brush = null;
                                        break;
                                    case 10: // Pen
                                        PropertyCollection pen = new PropertyCollection();
                                        this.LoadPen("Pen", "", pen);
                                        canvas.Pen = this.GetPen("Pen", pen);
                                        break;
                                    case 11: // Clear Pen
                                        canvas.Pen = null;
                                        break;

                                    case 12: // TextPosition
                                        // Missing coordinates default to zero here, as in most
                                        // drawing cases below.
                                        float x = this.GetAttribute("X", 0F);
                                        float y = this.GetAttribute("Y", 0F);
                                        canvas.TextPosition = new Point(x, y);
                                        break;

                                    case 13: // CharSpacing
                                        // CharSpacing falls back to 0 when Value is absent.
                                        canvas.CharSpacing = this.GetAttribute("Value", 0F);
                                        break;

                                    case 14: // AlternateFill
                                        // Unlike most flags here, AlternateFill defaults to true
                                        // when Value is absent.
                                        canvas.AlternateFill = this.GetAttribute("Value", true);
                                        break;

                                    case 15: // SaveClip
                                        // The clip rectangle defaults to 0 in every field, so a
                                        // SaveClip with no attributes passes a zero-sized
                                        // rectangle.
                                        float clipX = this.GetAttribute("X", 0F);
                                        float clipY = this.GetAttribute("Y", 0F);
                                        float clipWidth = this.GetAttribute("Width", 0F);
                                        float clipHeight = this.GetAttribute("Height", 0F);
                                        canvas.SaveClip(clipX, clipY, clipWidth, clipHeight);
                                        break;

                                    case 16: // RestoreClip
                                        // RestoreClip, SaveState and RestoreState carry no
                                        // attributes and are passed straight to the canvas. Their
                                        // pairing is left entirely to the order of elements in the
                                        // document.
                                        canvas.RestoreClip();
                                        break;

                                    case 17: // SaveState
                                        canvas.SaveState();
                                        break;

                                    case 18: // RestoreState
                                        canvas.RestoreState();
                                        break;

                                    case 19: // Transform
                                        // The defaults form the identity matrix: M11 and M22 are
                                        // 1, the shear terms and offsets are 0. A Transform with
                                        // only OffsetX="10" therefore translates by 10 without
                                        // scaling or shearing.
                                        float m11 = GetAttribute("M11", 1F);
                                        float m12 = GetAttribute("M12", 0F);
                                        float m21 = GetAttribute("M21", 0F);
                                        float m22 = GetAttribute("M22", 1F);
                                        float dx = GetAttribute("OffsetX", 0F);
                                        float dy = GetAttribute("OffsetY", 0F);
                                        canvas.Transform(new Matrix(m11, m12,
                                                                    m21, m22,
                                                                    dx,  dy));
                                        break;

                                    case 20: // StartHyperink
                                        // A Reference attribute takes precedence and starts a
                                        // named-reference hyperlink.
                                        string referenceName = GetAttribute("Reference");
                                        if (referenceName != null)
                                        {
                                            canvas.StartHyperlink(referenceName);
                                        }
                                        else
                                        {
                                            // When Reference is absent, the page form is used,
                                            // with page index 0 and point (0,0) as defaults.
                                            int pageIndex = GetAttribute("PageIndex", 0);
                                            float pointX = GetAttribute("X", 0F);
                                            float pointY = GetAttribute("Y", 0F);
                                            canvas.StartHyperlink(pageIndex, pointX, pointY);
                                        }
                                        break;

                                    case 21: // PauseHyperlink
                                        // Pause, Resume and End take no attributes and act on
                                        // whatever hyperlink the canvas currently holds.
                                        canvas.PauseHyperlink();
                                        break;

                                    case 22: // ResumeHyperlink
                                        canvas.ResumeHyperlink();
                                        break;

                                    case 23: // EndHyperlink
                                        canvas.EndHyperlink();
                                        break;

                                    case 24: // AddHyperlinkArea
                                        // The hyperlink area uses the same zero defaults as the
                                        // other rectangles.
                                        float areaX = GetAttribute("X", 0F);
                                        float areaY = GetAttribute("Y", 0F);
                                        float areaWidth = GetAttribute("Width", 0F);
                                        float areaHeight = GetAttribute("Height", 0F);
                                        canvas.AddHyperlinkArea(areaX, areaY, areaWidth, areaHeight);
                                        break;

                                    case 25: // DrawString
                                        // Text is read before the position check, so both
                                        // overloads receive the same string.
                                        string text = GetAttribute("Text");
                                        // The positioned overload needs both X and Y. With either
                                        // one missing, the text goes through the overload without
                                        // coordinates.
                                        if (this.ContainsAttribute("X") && this.ContainsAttribute("Y"))
                                        {
                                            float textX = GetAttribute("X", 0F);
                                            float textY = GetAttribute("Y", 0F);
                                            canvas.DrawString(textX, textY, text);
                                        }
                                        else
                                        {
                                            canvas.DrawString(text);
                                        }
                                        break;

                                    case 26: // DrawSpacing
                                        // DrawSpacing passes the Value attribute directly,
                                        // defaulting to 0.
                                        canvas.DrawSpacing(GetAttribute("Value", 0F));
                                        break;

                                    case 27: // DrawRectangle
                                        float rectX = GetAttribute("X", 0F);
                                        float rectY = GetAttribute("Y", 0F);
                                        float rectWidth = GetAttribute("Width", 0F);
                                        float rectHeight = GetAttribute("Height", 0F);
                                        // Enum.Parse is called with ignoreCase false, so Mode must
                                        // match a PaintMode name exactly, and an unknown name
                                        // throws ArgumentException. A missing Mode means Stroke.
                                        // Every Mode attribute below follows the same rule.
                                        PaintMode rectPaintMode = (PaintMode)Enum.Parse(typeof(PaintMode), GetAttribute("Mode", "Stroke"), false);
                                        canvas.DrawRectangle(rectX, rectY, rectWidth, rectHeight, rectPaintMode);
                                        break;

                                    case 28: // DrawRoundedRect
                                        float rrectX = GetAttribute("X", 0F);
                                        float rrectY = GetAttribute("Y", 0F);
                                        float rrectWidth = GetAttribute("Width", 0F);
                                        float rrectHeight = GetAttribute("Height", 0F);
                                        // EW and EH default to 0 like the other measurements.
                                        float rrectEw = GetAttribute("EW", 0F);
                                        float rrectEh = GetAttribute("EH", 0F);
                                        PaintMode rrectPaintMode = (PaintMode)Enum.Parse(typeof(PaintMode), GetAttribute("Mode", "Stroke"), false);
                                        canvas.DrawRoundedRect(rrectX, rrectY, rrectWidth, rrectHeight, rrectEw, rrectEh, rrectPaintMode);
                                        break;

                                    case 29: // DrawLine
                                        // Each endpoint defaults to 0, so a DrawLine with only X2
                                        // and Y2 starts at the origin.
                                        float lineX1 = GetAttribute("X1", 0F);
                                        float lineY1 = GetAttribute("Y1", 0F);
                                        float lineX2 = GetAttribute("X2", 0F);
                                        float lineY2 = GetAttribute("Y2", 0F);
                                        canvas.DrawLine(lineX1, lineY1, lineX2, lineY2);
                                        break;

                                    case 30: // DrawLines
                                        // The Points attribute is parsed by PointCollection.Parse
                                        // and passed as an array. Every point-list case below
                                        // reads it the same way.
                                        PointCollection linesPoints = PointCollection.Parse(GetAttribute("Points"));
                                        canvas.DrawLines(linesPoints.ToArray());
                                        break;

                                    case 31: // DrawPolygon
                                        PointCollection polygonPoints = PointCollection.Parse(GetAttribute("Points"));
                                        PaintMode polygonPaintMode = (PaintMode)Enum.Parse(typeof(PaintMode), GetAttribute("Mode", "Stroke"), false);
                                        canvas.DrawPolygon(polygonPoints.ToArray(), polygonPaintMode);
                                        break;

                                    case 32: // DrawEllipse
                                        float ellipseX = GetAttribute("X", 0F);
                                        float ellipseY = GetAttribute("Y", 0F);
                                        float ellipseWidth = GetAttribute("Width", 0F);
                                        float ellipseHeight = GetAttribute("Height", 0F);
                                        PaintMode ellipsePaintMode = (PaintMode)Enum.Parse(typeof(PaintMode), GetAttribute("Mode", "Stroke"), false);
                                        canvas.DrawEllipse(ellipseX, ellipseY, ellipseWidth, ellipseHeight, ellipsePaintMode);
                                        break;

                                    case 33: // DrawArc
                                        float arcX = GetAttribute("X", 0F);
                                        float arcY = GetAttribute("Y", 0F);
                                        float arcWidth = GetAttribute("Width", 0F);
                                        float arcHeight = GetAttribute("Height", 0F);
                                        float arcStartAngle = GetAttribute("StartAngle", 0F);
                                        // Start and end angles default to 0, as they do for
                                        // DrawPie and DrawChord.
                                        float arcEndAngle = GetAttribute("EndAngle", 0F);
                                        PaintMode arcPaintMode = (PaintMode)Enum.Parse(typeof(PaintMode), GetAttribute("Mode", "Stroke"), false);
                                        canvas.DrawArc(arcX, arcY, arcWidth, arcHeight, arcStartAngle, arcEndAngle, arcPaintMode);
                                        break;

                                    case 34: // DrawPie
                                        float pieX = GetAttribute("X", 0F);
                                        float pieY = GetAttribute("Y", 0F);
                                        float pieWidth = GetAttribute("Width", 0F);
                                        float pieHeight = GetAttribute("Height", 0F);
                                        float pieStartAngle = GetAttribute("StartAngle", 0F);
                                        float pieEndAngle = GetAttribute("EndAngle", 0F);
                                        PaintMode piePaintMode = (PaintMode)Enum.Parse(typeof(PaintMode), GetAttribute("Mode", "Stroke"), false);
                                        canvas.DrawPie(pieX, pieY, pieWidth, pieHeight, pieStartAngle, pieEndAngle, piePaintMode);
                                        break;

                                    case 35: // DrawChord
                                        float chordX = GetAttribute("X", 0F);
                                        float chordY = GetAttribute("Y", 0F);
                                        float chordWidth = GetAttribute("Width", 0F);
                                        float chordHeight = GetAttribute("Height", 0F);
                                        float chordStartAngle = GetAttribute("StartAngle", 0F);
                                        float chordEndAngle = GetAttribute("EndAngle", 0F);
                                        PaintMode chordPaintMode = (PaintMode)Enum.Parse(typeof(PaintMode), GetAttribute("Mode", "Stroke"), false);
                                        canvas.DrawChord(chordX, chordY, chordWidth, chordHeight, chordStartAngle, chordEndAngle, chordPaintMode);
                                        break;

                                    case 36: // DrawCurve
                                        PointCollection curvePoints = PointCollection.Parse(GetAttribute("Points"));
                                        // Tension defaults to 0 when the attribute is absent, and
                                        // DrawClosedCurve uses the same default.
                                        float curveTension = GetAttribute("Tension", 0F);
                                        canvas.DrawCurve(curvePoints.ToArray(), curveTension);
                                        break;

                                    case 37: // DrawClosedCurve
                                        PointCollection closedCurvePoints = PointCollection.Parse(GetAttribute("Points"));
                                        float closedCurveTension = GetAttribute("Tension", 0F);
                                        PaintMode closedCurvePaintMode = (PaintMode)Enum.Parse(typeof(PaintMode), GetAttribute("Mode", "Stroke"), false);
                                        canvas.DrawClosedCurve(closedCurvePoints.ToArray(), closedCurveTension, closedCurvePaintMode);
                                        break;

                                    case 38: // DrawBezier
                                        // The four control points arrive as eight floats in X1,Y1
                                        // through X4,Y4 order. Each defaults to 0.
                                        float bez1 = GetAttribute("X1", 0F);
                                        float bez2 = GetAttribute("Y1", 0F);
                                        float bez3 = GetAttribute("X2", 0F);
                                        float bez4 = GetAttribute("Y2", 0F);
                                        float bez5 = GetAttribute("X3", 0F);
                                        float bez6 = GetAttribute("Y3", 0F);
                                        float bez7 = GetAttribute("X4", 0F);
                                        float bez8 = GetAttribute("Y4", 0F);
                                        canvas.DrawBezier(bez1, bez2, bez3, bez4, bez5, bez6, bez7, bez8);

                                        break;

                                    case 39: // DrawBeziers
                                        PointCollection bezierPoints = PointCollection.Parse(GetAttribute("Points"));
                                        PaintMode bezierPaintMode = (PaintMode)Enum.Parse(typeof(PaintMode), GetAttribute("Mode", "Stroke"), false);
                                        // DrawBeziers takes its points from the single Points
                                        // attribute plus a PaintMode, while DrawBezier above uses
                                        // separate coordinates.
                                        canvas.DrawBeziers(bezierPoints.ToArray(), bezierPaintMode);
                                        break;

                                    case 40: // StartShape
                                        PaintMode shapePaintMode = (PaintMode)Enum.Parse(typeof(PaintMode), GetAttribute("Mode", "Stroke"), false);
                                        // StartShape, MoveShapeTo, LineShapeTo, CurveShapeTo,
                                        // CloseShapePath and EndShape are each forwarded as they
                                        // appear. This loop does not check that path elements sit
                                        // between a StartShape and an EndShape.
                                        canvas.StartShape(shapePaintMode);
                                        break;

                                    case 41: // MoveShapeTo
                                        float moveX = GetAttribute("X", 0F);
                                        float moveY = GetAttribute("Y", 0F);
                                        // Both MoveTo and LineTo default missing coordinates to 0.
                                        canvas.MoveTo(moveX, moveY);
                                        break;

                                    case 42: // LineShapeTo
                                        float lineToX = GetAttribute("X", 0F);
                                        float lineToY = GetAttribute("Y", 0F);
                                        canvas.LineTo(lineToX, lineToY);
                                        break;

                                    case 43: // CurveShapeTo
                                        float curveToX1 = GetAttribute("X1", 0F);
                                        float curveToY1 = GetAttribute("Y1", 0F);
                                        float curveToX2 = GetAttribute("X2", 0F);
                                        float curveToY2 = GetAttribute("Y2", 0F);
                                        float curveToX3 = GetAttribute("X3", 0F);
                                        float curveToY3 = GetAttribute("Y3", 0F);
                                        // CurveTo takes three points as six floats in X1,Y1
                                        // through X3,Y3 order.
                                        canvas.CurveTo(curveToX1, curveToY1, curveToX2, curveToY2, curveToX3, curveToY3);
                                        break;

                                    case 44: // CloseShapePath
                                        canvas.ClosePath();
                                        break;

                                    case 45: // EndShape
                                        canvas.EndShape();
                                        break;

                                    case 46: // DrawImage
                                        string source = GetAttribute("Source");

                                        // The converter and compressor are built from their split
                                        // attributes first because GetImage needs them to produce
                                        // the image.
                                        ImageConverter converter1 = this.LoadImageConverter(Converter.Split(GetAttribute("Converter")));
                                        ImageCompressor compressor1 = this.LoadImageCompressor(Converter.Split(GetAttribute("Compressor")));

                                        Image image1 = this.GetImage(source, converter1, compressor1);

                                        float imageX = GetAttribute("X", 0F);
                                        float imageY = GetAttribute("Y", 0F);
                                        // The image is loaded before its size is read because the
                                        // default Width and Height are its pixel dimensions
                                        // converted to points. Leaving out both attributes draws
                                        // the image at that size.
                                        float imageWidth = GetAttribute("Width", Converter.PixelsToPoints(image1.Width));
                                        float imageHeight = GetAttribute("Height", Converter.PixelsToPoints(image1.Height));
                                        // Without a TransparentColor attribute, null is passed.
                                        // Alpha defaults to 1.
                                        Color transparentColor = GetAttribute("TransparentColor", (Color)null);
                                        float imageAlpha = GetAttribute("Alpha", 1F);
                                        canvas.DrawImage(image1,
                                            imageX, imageY,
                                            imageWidth, imageHeight,
                                            transparentColor, imageAlpha);


                                        break;

                                }
                                // Ends the Element case so that a start tag is never treated as an
                                // end tag.
                                break;

                            case XmlNodeType.EndElement:
                                // Code 1 is the canvas element's own name, and only its end tag
                                // stops the loop. End tags of other known names do nothing here.
                                if (nodeName == 1)
                                {
                                    canvasLoop = false;
                                }
                                break;
                        }
                    }
                }

            }

            // These calls run only after the loop has ended normally. A null result leaves the
            // canvas's existing value in place rather than overwriting it.
            Borders propBorders = this.GetBorders("Borders", properties);
            Margins propMargins = this.GetMargins("Margins", properties);
            Paddings propPaddings = this.GetPaddings("Paddings", properties);
            Background propBackground = this.GetBackground("Background", properties);

            if (propBorders != null)
            {
                canvas.Borders = propBorders;
            }
            if (propMargins != null)
            {
                canvas.Margins = propMargins;
            }
            if (propPaddings != null)
            {
                canvas.Paddings = propPaddings;
            }
            if (propBackground != null)
            {
                canvas.Background = propBackground;
            }

        }
        /// <summary>
        /// Expects the reader on a chain start tag. For each recognised child, it adds a new item
        /// to the chain in document order and passes that item to its own loader, which reads the
        /// child's content. Returns at the chain's end tag or when input runs out.
        /// </summary>
        private void LoadChain(IChain chain)
        {
            // A self-closing chain has no end tag to stop the loop, so it returns with nothing
            // added.
            if (_reader.IsEmptyElement) {
                return;
            }
            while(true) {
                if (!this.Next())
                    return;
                // Names not listed in _chainSymbols are skipped, and so is everything inside them
                // that is also unlisted.
                if (_chainSymbols.ContainsKey(_reader.Name))
                {
                    short nodeName = _chainSymbols[_reader.Name];
                    switch (_reader.NodeType)
                    {
                        case XmlNodeType.Element:
                            switch (nodeName)
                            {
                                case 2: // QuickText
                                    // The Content attribute becomes the quick text's content, and
                                    // the rest of the element is loaded into the returned item.
                                    this.LoadQuickText(chain.AddQuickText(this.GetAttribute("Content")));
                                    break;
                                case 3: // QuickImage
                                    // Quick images are built the same way as canvas images: the
                                    // source is read, the converter and compressor come from split
                                    // attributes, and then GetImage is called.
                                    string quickImageSource = GetAttribute("Source");

                                    ImageConverter quickImageConverter = this.LoadImageConverter(Converter.Split(GetAttribute("Converter")));
                                    ImageCompressor quickImageCompressor = this.LoadImageCompressor(Converter.Split(GetAttribute("Compressor")));

                                    Image quickImage = this.GetImage(quickImageSource, quickImageConverter, quickImageCompressor);

                                    this.LoadQuickImage(chain.AddQuickImage(quickImage));
                                    break;

                                case 4: // QuickList
                                    this.LoadQuickList(chain.AddQuickList());
                                    break;
                                case 5: // QuickTable
                                    this.LoadQuickTable(chain.AddQuickTable());
                                    break;
                                case 6: // Text
                                    this.LoadText(chain.AddText());
                                    break;

                                case 7: // Image
                                    string imageSource = GetAttribute("Source");

                                    ImageConverter imageConverter = this.LoadImageConverter(Converter.Split(GetAttribute("Converter")));
                                    ImageCompressor imageCompressor = this.LoadImageCompressor(Converter.Split(GetAttribute("Compressor")));

                                    Image image = this.GetImage(imageSource, imageConverter, imageCompressor);

                                    this.LoadImage(chain.AddImage(image));
                                    break;

                                case 8: // Metafile
                                    // The metafile is fetched by its Source attribute before the
                                    // item is added, and then the element's own content is loaded
                                    // into it.
                                    this.LoadMetafile(chain.AddMetafile(this.GetMetafile(this.GetAttribute("Source"))));
                                    break;

                                case 9: // Rule
                                    this.LoadRule(chain.AddRule());
                                    break;

                                case 10: // Gap
                                    this.LoadGap(chain.AddGap());
                                    break;

                                case 11: // Group
                                    this.LoadGroup(chain.AddGroup());
                                    break;

                                case 12: // Band
                                    this.LoadBand(chain.AddBand());
                                    break;

                                case 13: // Table
                                    this.LoadTable(chain.AddTable());
                                    break;

                                case 14: // Grid
                                    this.LoadGrid(chain.AddGrid());
                                    break;

                                case 15: // Flow
                                    this.LoadFlow(chain.AddFlow());
                                    break;

                                case 16: // List
                                    this.LoadList(chain.AddList());
                                    break;

                                case 17: // Tree
                                    this.LoadTree(chain.AddTree());
                                    break;

                                case 18: // Site
                                    this.LoadSite(chain.AddSite());
                                    break;

                                case 19: // Canvas
                                    // A nested canvas is loaded by LoadCanvas, which consumes the
                                    // canvas subtree through its end tag before this loop
                                    // continues.
                                    this.LoadCanvas(chain.AddCanvas());
                                    break;

                                case 20: // Container
                                    // The Name attribute is passed to AddContainer. Conditions
                                    // later look containers up by name in _containers.
                                    this.LoadContainer(chain.AddContainer(this.GetAttribute("Name")));
                                    break;

                                case 21: // Condition
                                    // The container is resolved by indexing _containers with the
                                    // Container attribute, so that name has to have been recorded
                                    // before this element is read. Fit defaults to false.
                                    this.LoadCondition(chain.AddCondition(this._containers[this.GetAttribute("Container")], this.GetAttribute("Fit", false)));
                                    break;

                                case 22: // Stretcher
                                    this.LoadStretcher(chain.AddStretcher());
                                    break;
                                case 23: // TOC
                                    this.LoadTOC(chain.AddTOC());
                                    break;
                                case 24: // Index
                                    this.LoadIndex(chain.AddIndex());
                                    break;

                            }
                            break;

                        case XmlNodeType.EndElement:
                            // Code 1 is the chain element itself, so its end tag ends the method.
                            // Children's end tags are consumed by their own loaders.
                            if (nodeName == 1)
                            {
                                return;
                            }
                            break;
                    }
                }

            }
        }
        /// <summary>
        /// Reads one Color element into _linkedColors. It reads only attributes and does not
        /// advance the reader.
        /// </summary>
        private void LoadColor()
        {
            string key = this.GetAttribute("Id");
            // A missing or empty Id, or one already present in _linkedColors, throws
            // ArgumentException. As a result, two Color elements with the same Id fail on the
            // second one rather than overwriting the first.
            if (String.IsNullOrEmpty(key) || this._linkedColors.ContainsKey(key))
            {
                throw new ArgumentException("Id");
            }

            // Value falls back to Colors.Black when the attribute is absent.
            Color value = this.GetAttribute("Value", Colors.Black);
            this._linkedColors.Add(key, value);

        }
        /// <summary>
        /// Reads the children of a colors element and hands each Color child to LoadColor, stopping
        /// at the colors element's own end tag.
        /// </summary>
        private void LoadColors()
        {
            // A self-closing colors element declares no colors and has no end tag to wait for.
            if (_reader.IsEmptyElement) {
                return;
            }
            while(true) {
                // Running out of input returns with whatever colors were already registered.
                if (!this.Next()) {
                    return;
                }
                // Only names in _colorsSymbols are acted on, and the only child that does anything
                // is Color (code 2).
                if (_colorsSymbols.ContainsKey(_reader.Name))
                {
                    short nodeName = _colorsSymbols[_reader.Name];
                    switch (_reader.NodeType)
                    {
                        case XmlNodeType.Element:
                            switch (nodeName)
                            {
                                case 2: // Color
                                    this.LoadColor();
                                    break;
                            }
                            break;

                        case XmlNodeType.EndElement:
                            if (nodeName == 1)
                                return;
                            break;
                    }
                }
            }
        }
        /// <summary>
        /// Expects the reader on a condition start tag. It adds each recognised child to the
        /// condition in document order and loads that child's content, returning at the condition's
        /// end tag. Unlike LoadChain, it also accepts nested conditions, chains, rotators and page
        /// breaks.
        /// </summary>
        private void LoadCondition(ICondition condition)
        {
            // A self-closing condition has no end tag to stop the loop, so it returns empty.
            if (_reader.IsEmptyElement) {
                return;
            }
            while(true) {
                if (!this.Next())
                    return;
                // Tag names missing from _conditionSymbols are ignored.
                if (_conditionSymbols.ContainsKey(_reader.Name))
                {
                    short nodeName = _conditionSymbols[_reader.Name];
                    switch (_reader.NodeType)
                    {
                        case XmlNodeType.Element:
                            switch (nodeName)
                            {
                                // Code 1 is both a nested condition's start tag and this
                                // condition's own end tag. The recursive call reads the nested one
                                // through its end tag, so any Condition end tag seen in this loop
                                // belongs to this condition.
                                case 1: // Condition
                                    // As in LoadChain, the container is found by indexing
                                    // _containers with the Container attribute, and Fit defaults
                                    // to false.
                                    this.LoadCondition(condition.AddCondition(this._containers[this.GetAttribute("Container")], this.GetAttribute("Fit", false)));
                                    break;

                                case 2: // QuickText
                                    this.LoadQuickText(condition.AddQuickText(this.GetAttribute("Content")));
                                    break;
                                case 3: // QuickImage
                                    // Quick images and images are built the same way as in
                                    // LoadChain: converter and compressor first, then GetImage.
                                    string sourceQuickImage = GetAttribute("Source");

                                    ImageConverter converterQuickImage = this.LoadImageConverter(Converter.Split(GetAttribute("Converter")));
                                    ImageCompressor compressorQuickImage = this.LoadImageCompressor(Converter.Split(GetAttribute("Compressor")));

                                    Image imageQuickImage = this.GetImage(sourceQuickImage, converterQuickImage, compressorQuickImage);

                                    this.LoadQuickImage(condition.AddQuickImage(imageQuickImage));
                                    break;

                                case 4: // QuickList
                                    this.LoadQuickList(condition.AddQuickList());
                                    break;

                                case 5: // QuickTable
                                    this.LoadQuickTable(condition.AddQuickTable());
                                    break;

                                case 6: // Text
                                    this.LoadText(condition.AddText());
                                    break;

                                case 7: // Image
                                    string source = GetAttribute("Source");

                                    ImageConverter converter = this.LoadImageConverter(Converter.Split(GetAttribute("Converter")));
                                    ImageCompressor compressor = this.LoadImageCompressor(Converter.Split(GetAttribute("Compressor")));

                                    Image image = this.GetImage(source, converter, compressor);

                                    this.LoadImage(condition.AddImage(image));
                                    break;

                                case 8: // Metafile
                                    // Metafiles are fetched by their Source attribute, added to
                                    // the condition, and then their content is loaded.
                                    this.LoadMetafile(condition.AddMetafile(this.GetMetafile(this.GetAttribute("Source"))));
                                    break;

                                case 9: // Rule
                                    this.LoadRule(condition.AddRule());
                                    break;

                                case 10: // Gap
                                    this.LoadGap(condition.AddGap());
                                    break;

                                case 11: // Group
                                    this.LoadGroup(condition.AddGroup());
                                    break;

                                case 12: // Chain
                                    // A nested chain is read by LoadChain, which stops at the
                                    // chain's end tag and hands control back here.
                                    this.LoadChain(condition.AddChain());
                                    break;

                                case 13: // Band
                                    this.LoadBand(condition.AddBand());
                                    break;

                                case 14: // Table
                                    this.LoadTable(condition.AddTable());
                                    break;

                                case 15: // Grid
                                    this.LoadGrid(condition.AddGrid());
                                    break;

                                case 16: // Flow
                                    this.LoadFlow(condition.AddFlow());
                                    break;

                                case 17: // List
                                    this.LoadList(condition.AddList());
                                    break;

                                case 18: // Tree
                                    this.LoadTree(condition.AddTree());
                                    break;

                                case 19: // Site
                                    this.LoadSite(condition.AddSite());
                                    break;

                                case 20: // Canvas
                                    this.LoadCanvas(condition.AddCanvas());
                                    break;

                                case 21: // Rotator
                                    // Rotators can be added inside a condition; the chain loader
                                    // has no case for them.
                                    this.LoadRotator(condition.AddRotator());
                                    break;

                                case 22: // Container
                                    this.LoadContainer(condition.AddContainer(this.GetAttribute("Name")));
                                    break;

                                case 23: // Stretcher
                                    this.LoadStretcher(condition.AddStretcher());
                                    break;
                                // A page break has no loader, so anything nested inside its
                                // element is read by this loop and dispatched like any other
                                // child.
                                case 24:
                                    condition.AddPageBreak();
                                    break;
                                case 25: // TOC
                                    this.LoadTOC(condition.AddTOC());
                                    break;
                                case 26: // Index
                                    this.LoadIndex(condition.AddIndex());
                                    break;
                            }
                            break;

                        case XmlNodeType.EndElement:
                            // Ends the method only at this condition's own end tag. End tags of
                            // nested conditions have already been consumed by the recursive call.
                            if (nodeName == 1)
                            {
                                return;
                            }
                            break;
                    }
                }
            }
        }

    }
}
