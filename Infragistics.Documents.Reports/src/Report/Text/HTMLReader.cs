/*
 * Turns a small subset of HTML into styled content appended to a Text. Read pulls elements from
 * the HTML Reader one at a time. Content runs and collapsed white space are added with the current
 * style and hyperlink. The b, i and u tags set or clear font-style flags. The font tag saves face,
 * size and color on a stack that its end tag restores. The a tag sets or clears the hyperlink, br
 * and p add a newline, and img adds an image. Fonts, brushes and styles come from per-instance
 * caches, so repeated settings reuse objects. Unknown tags are skipped.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;

using Infragistics.Documents.Reports.Graphics;
using Infragistics.Documents.Reports.HTML;
using Infragistics.Documents.Reports.Report;
using Infragistics.Documents.Reports.Utils;

using GColor = Infragistics.Documents.Reports.Graphics.Color;
using GColors = Infragistics.Documents.Reports.Graphics.Colors;
using GImage = Infragistics.Documents.Reports.Graphics.Image;
using GSize = Infragistics.Documents.Reports.Graphics.Size;

namespace Infragistics.Documents.Reports.Report.Text
{
    using Element = Infragistics.Documents.Reports.HTML.Element;
    using ElementType = Infragistics.Documents.Reports.HTML.ElementType;
    using Reader = Infragistics.Documents.Reports.HTML.Reader;
    internal class HTMLReader
    {
        /// <summary>
        /// Maps lower-cased tag names to the numeric codes used by both switches in Read. Any tag
        /// name missing from this table is ignored, both as a start tag and as an end tag.
        /// </summary>
        private static Dictionary<string,short> _symbols;
        /// <summary>
        /// Point sizes used when normalize is set, indexed by the clamped size step 0 to 7. For
        /// example, step 0 gives 6 and step 7 gives 36.
        /// </summary>
        private static int[]                    _fontSizes;

        /// <summary>
        /// These caches live as long as the reader instance, so one instance reused across several
        /// Read calls keeps handing out the same objects.
        /// </summary>
        private Dictionary<GColor,Brush>        _brushHash;
        private Dictionary<FontHashKey,Font>    _fontHash;
        /// <summary>
        /// Keyed by the font and brush pair that GetStyle receives.
        /// </summary>
        private Dictionary<ShortStyleHashKey,Style> _styleHash;

        /// <summary>
        /// Base step for relative sizes such as +2 or -1 when normalize is set. For example, +2
        /// gives 3 + 2 = 5, which maps to 18 points.
        /// </summary>
        private int _baseFontSize;

        /// <summary>
        /// Runs once for the type. The symbol table and the size table are shared by every instance
        /// and are only read after this point.
        /// </summary>
        static HTMLReader()
        {
            _fontSizes = new int[]{6, 8, 10, 12, 14, 18, 24, 36};

            _symbols = new Dictionary<string,short>(10);
            _symbols.Add("b",    1);  // <b>  ... </b>
            _symbols.Add("i",    2);  // <i>  ... </i>
            _symbols.Add("u",    3);  // <u>  ... </u>
            _symbols.Add("font", 4);  // <font .....>  ... </font>
            _symbols.Add("a",    5);  // <a href="xxx" ..>  ... </a>
            _symbols.Add("br",   6);  // <br>
            _symbols.Add("p",    7);  // <p>  ... </p>
            _symbols.Add("img",  8);  // <img src="xxx">  ... </img>
        }

        public HTMLReader()
        {
            _brushHash = new Dictionary<GColor,Brush>(25);
            _fontHash  = new Dictionary<FontHashKey,Font>(25);
            _styleHash = new Dictionary<ShortStyleHashKey,Style>(25);
            _baseFontSize = 3;
        }

        /// <summary>
        /// Appends the parsed markup to text. Style starts from the text's resolved font and brush.
        /// When normalize is set, font size attributes are HTML size steps mapped through
        /// _fontSizes; otherwise they are point values.
        /// </summary>
        public void Read(Text text, string content, bool normalize)
        {
            // The Preferences of this original font are copied onto every new font created below,
            // so tags change face, size and style but keep those preferences.
            Font font = text.StyleResolved.Font;
            Brush brush = text.StyleResolved.Brush;

            string    fName  = font.Name;
            float     fSize  = font.Size;
            FontStyle fStyle = font.Style;
            // Color defaults to black and is replaced only when the resolved brush is a
            // SolidColorBrush, because only that cast gives a single color to inherit.
            GColor fColor    = GColors.Black;

            if (brush.Type == BrushType.SolidColor)
                fColor = ((SolidColorBrush)brush).Color;

            // The starting style is built through the caches, so a later tag that returns to these
            // same settings gets the same font and brush objects back.
            Style style = GetStyle(GetFont(fName, fSize, fStyle, font.Preferences), GetBrush(fColor));
            // There is no hyperlink until an a tag with an href opens one.
            Hyperlink hyperlink = null;

            // Holds the saved face, size and color for each open font tag. Style flags are not
            // saved here; b, i and u change fStyle directly.
            Stack<FontState> stack = new Stack<FontState>();

            StringReader sr = new StringReader(content);
            Reader reader = new Reader(sr);
            // Starts true, so leading white space is dropped. While it is true, further
            // white-space elements add nothing, which collapses each run of white space to one
            // space.
            bool whiteSpaceMode = true;

            while (true)
            {
                // A null element marks the end of the input.
                Element element = reader.Next();
                if (element == null)
                    break;

                ElementType type = element.Type;

                // inline content
                if (type == ElementType.Content)
                {
                    string content2 = ((Content)element).Text;
                    // Empty content is skipped and leaves white-space mode unchanged.
                    if (!string.IsNullOrEmpty(content2))
                    {
                        text.AddContent(content2, style, hyperlink);
                        whiteSpaceMode = false;
                    }
                    continue;
                }

                // literal space
                if (type == ElementType.WhiteSpace)
                {
                    // Only the first white-space element after content becomes a space. For
                    // example, content, white space, white space, content yields the two runs with
                    // a single space between them.
                    if (!whiteSpaceMode)
                    {
                        text.AddContent(' ', style, hyperlink);
                        whiteSpaceMode = true;
                    }
                    continue;
                }

                // start tag with/without ending / or end tag
                if (type == ElementType.StartTag)
                {
                    StartTag tag = (StartTag)element;
                    // Names are lower-cased before lookup, so B and b are treated as the same tag.
                    string   name = tag.Name.ToLower();
                    if (!_symbols.ContainsKey(name))
                        continue;

                    int symbol = _symbols[name];
                    switch (symbol)
                    {
                        // =============================
                        // symbol = 1  BOLD
                        // =============================
                        case 1:
                            // Bold, italic and underline are flags OR-ed into fStyle, not counted.
                            // With nested b tags, the first closing tag already turns bold off.
                            fStyle |= FontStyle.Bold;
                            // Only the font changes here; the current style's brush is kept.
                            style = GetStyle(GetFont(fName, fSize, fStyle, font.Preferences), style.Brush);
                            break;
                        // =============================
                        // symbol = 2  ITALIC
                        // =============================
                        case 2:
                            fStyle |= FontStyle.Italic;
                            style = GetStyle(GetFont(fName, fSize, fStyle, font.Preferences), style.Brush);
                            break;
                        // =============================
                        // symbol = 3  UNDERLINE
                        // =============================
                        case 3:
                            fStyle |= FontStyle.Underline;
                            style = GetStyle(GetFont(fName, fSize, fStyle, font.Preferences), style.Brush);
                            break;
                        // =============================
                        // symbol = 4  FONT TAG
                        // =============================
                        case 4:
                        {
                            // The state is saved before any attribute is read, so the matching end
                            // tag can restore it exactly.
                            stack.Push(new FontState(fName, fSize, fColor));

                            fName = tag.GetAttribute("face", fName);
                            // Each call passes the current face as its fallback. Because name is
                            // read second, it wins over face when a tag has both.
                            fName = tag.GetAttribute("name", fName);
                            // An empty name and the faces Symbol and System are all replaced by
                            // Arial.
                            if (string.IsNullOrEmpty(fName) || fName == "Symbol" || fName == "System")
                                fName = "Arial";

                            // An empty size string, or one that fails to convert, throws inside
                            // this block. The catch keeps the fSize held before the failing step
                            // and moves on to the color.
                            try
                            {
                                string size = tag.GetAttribute("size", null);
                                if (size != null)
                                {
                                    // The first character decides between a relative size (+ or -)
                                    // and an absolute one.
                                    switch (size[0])
                                    {
                                        case '+':
                                            // A lone + sign changes nothing in this switch.
                                            if (size.Length > 1)
                                            {
                                                size = size.Substring(1, size.Length - 1);
                                                // With normalize, the offset applies to
                                                // _baseFontSize, not to the current size, and is
                                                // truncated to an int: +2.7 gives 3 + 2 = 5. Without
                                                // normalize, it is added to the current point size,
                                                // so 10 with +2 gives 12.
                                                if (normalize)
                                                    fSize = _baseFontSize + (int)Convert.ToDouble(size, Converter.NumberFormatInfo);
                                                else
                                                    fSize += (float)Convert.ToDouble(size, Converter.NumberFormatInfo);
                                            }
                                            break;
                                        case '-':
                                            if (size.Length > 1)
                                            {
                                                size = size.Substring(1, size.Length - 1);
                                                // Mirrors the + case. With normalize, -1 gives 3 - 1
                                                // = 2; without it, 12 with -1 gives 11.
                                                if (normalize)
                                                    fSize = _baseFontSize - (int)Convert.ToDouble(size, Converter.NumberFormatInfo);
                                                else
                                                    fSize -= (float)Convert.ToDouble(size, Converter.NumberFormatInfo);
                                            }
                                            break;
                                        default:
                                            // An absolute value is taken as given. With normalize
                                            // it is a step number that is clamped below; otherwise
                                            // it is a point size.
                                            fSize = (float)Convert.ToDouble(size, Converter.NumberFormatInfo);
                                            break;
                                    }

                                    // With normalize, the step is clamped to 0 to 7 and looked up:
                                    // 5 maps to 18, 9 clamps to 7 and maps to 36, and 2.5 indexes
                                    // 2, giving 10. Without normalize, a point size of zero or
                                    // less falls back to 12.
                                    if (normalize)
                                    {
                                        if (fSize < 0)
                                            fSize = 0;
                                        if (fSize > 7)
                                            fSize = 7;
                                        fSize = _fontSizes[(int)fSize];
                                    }
                                    else if (fSize <= 0)
                                        fSize = 12;
                                }
                            }
                            catch {}
                        
                            // The current color is passed as the fallback value for this
                            // attribute.
                            fColor = tag.GetAttribute("color", fColor);

                            // Unlike b, i and u, the font tag builds its brush from fColor, so the
                            // brush can change along with the font.
                            style = GetStyle(GetFont(fName, fSize, fStyle, font.Preferences), GetBrush(fColor));

                            break;
                        }

                        // =============================
                        // symbol = 5  HYLINK
                        // =============================
                        case 5:
                        {
                            // An a tag without an href leaves any current hyperlink in place.
                            string href = tag.GetAttribute("href", null);
                            if (href == null)
                                break;

                            // A nested a tag with an href replaces the link, and the first closing
                            // a tag clears it entirely.
                            hyperlink = new Hyperlink(href);
                            break;
                        }

                        // =============================
                        // symbol = 6  <br> line  break
                        // =============================
                        case 6:
                            // Both br and p emit one newline and switch white-space mode back on,
                            // so white space right after them is dropped.
                            text.AddContent("\n", style, hyperlink);
                            whiteSpaceMode = true;
                            break;

                        // =============================
                        // symbol = 7  <p>  paragraph
                        // =============================
                        case 7:
                            text.AddContent("\n", style, hyperlink);
                            whiteSpaceMode = true;
                            break;

                        // =============================
                        // symbol = 8  IMAGE
                        // =============================
                        case 8:
                        {
                            // Any failure while resolving, loading or sizing the image is
                            // swallowed, so the image is skipped and white-space mode stays as it
                            // was.
                            try
                            {
                                string src = tag.GetAttribute("src", null);
                                if (src != null)
                                {
                                    GImage image = null;

                                    // The src value goes through the report's PathResolver when
                                    // one is set; otherwise it is used as given.
                                    if (text.Report.PathResolver != null)
                                        image = new GImage(text.Report.PathResolver.Resolve(src));
                                    else
                                        image = new GImage(src);

                                    // Width and height default to the image's own dimensions.
                                    // Either way, the value is treated as pixels and converted to
                                    // points.
                                    float width  = Converter.PixelsToPoints(tag.GetAttribute("width", image.Width));
                                    float height = Converter.PixelsToPoints(tag.GetAttribute("height", image.Height));

                                    // Align values match exactly and are case-sensitive, so Top or
                                    // an unknown value keeps Bottom.
                                    ImageAlignment alignment = ImageAlignment.Bottom;
                                    string align = tag.GetAttribute("align", "bottom");
                                    if (align == "top")
                                        alignment = ImageAlignment.Top;
                                    if (align == "middle")
                                        alignment = ImageAlignment.Middle;
                                    if (align == "bottom")
                                        alignment = ImageAlignment.Bottom;
                                    if (align == "left")
                                        alignment = ImageAlignment.Left;
                                    if (align == "right")
                                        alignment = ImageAlignment.Right;

                                    // Images whose GetPhotoFactor is below 25 switch to Flate
                                    // compression; all others keep their current compressor.
                                    if (image.GetPhotoFactor() < 25)
                                        image.Preferences.Compressor = ImageCompressors.Flate;

                                    text.AddContent(image, new GSize(width, height), alignment, hyperlink);
                                }
                                // This runs even when src is missing, so an img tag without src
                                // still ends white-space mode.
                                whiteSpaceMode = false;
                            }
                            catch {}

                            break;
                        }
                    }
                    continue;
                }

                // end tag
                if (type == ElementType.EndTag)
                {
                    EndTag tag = (EndTag)element;
                    string name = tag.Name.ToLower();

                    if (!_symbols.ContainsKey(name))
                        continue;
                    int symbol = _symbols[name];

                    // End tags for br, p and img have no case here and change nothing.
                    switch (symbol)
                    {
                        // =============================
                        // symbol = 1  BOLD
                        // =============================
                        case 1:
                            // Clearing a flag also removes a flag inherited from the text's own
                            // font style. For example, a closing b tag with no opening one turns
                            // off bold taken from the Text style.
                            fStyle &= ~FontStyle.Bold;
                            style = GetStyle(GetFont(fName, fSize, fStyle, font.Preferences), style.Brush);
                            break;

                        // =============================
                        // symbol = 2  ITALIC
                        // =============================
                        case 2:
                            fStyle &= ~FontStyle.Italic;
                            style = GetStyle(GetFont(fName, fSize, fStyle, font.Preferences), style.Brush);
                            break;

                        // =============================
                        // symbol = 3  UNDERLINE
                        // =============================
                        case 3:
                            fStyle &= ~FontStyle.Underline;
                            style = GetStyle(GetFont(fName, fSize, fStyle, font.Preferences), style.Brush);
                            break;

                        // =============================
                        // symbol = 4  FONT TAG
                        // =============================
                        case 4:
                        {
                            // A closing font tag with no open font tag finds the stack empty and
                            // is ignored.
                            if (stack.Count > 0)
                            {
                                FontState state = stack.Pop();
                                fName = state.Name;
                                fSize = state.Size;
                                fColor = state.Color;

                                // fStyle is not restored, so b, i or u state that crosses a font
                                // boundary survives the closing font tag.
                                style = GetStyle(GetFont(fName, fSize, fStyle, font.Preferences), GetBrush(fColor));
                            }
                            break;
                        }

                        // =============================
                        // symbol = 5  HYLINK
                        // =============================
                        case 5:
                            // Closing any a tag drops the link, even when its start tag had no
                            // href.
                            hyperlink = null;
                            break;
                    }
                    continue;
                }
            }
            // Releases the StringReader once the last element has been read.
            sr.Close();
        }

        /// <summary>
        /// Returns one shared SolidColorBrush per color, creating and caching it on the first
        /// request for that color.
        /// </summary>
        private Brush GetBrush(GColor color)
        {
            if (_brushHash.ContainsKey(color))
                return _brushHash[color];

            SolidColorBrush brush = new SolidColorBrush(color);
            _brushHash.Add(color, brush);
            return brush;
        }

        /// <summary>
        /// Uses the same _fontHash as the overload below but never applies preferences.
        /// </summary>
        private Font GetFont(string name, float size, FontStyle style)
        {
            FontHashKey key = new FontHashKey(name, size, style);
            if (_fontHash.ContainsKey(key))
                return _fontHash[key];

            Font font = new Font(name, size, style);
            _fontHash.Add(key, font);
            return font;
        }

        /// <summary>
        /// The key holds only name, size and style, so preferences play no part in the lookup. A
        /// cached font keeps whatever preferences it was created with.
        /// </summary>
        private Font GetFont(string name, float size, FontStyle style, FontPreferences fontPreferences)
        {
            FontHashKey key = new FontHashKey(name, size, style);
            
            if (_fontHash.ContainsKey(key))
                return _fontHash[key];

            Font font = new Font(name, size, style);
            // A null preferences object leaves the new font's defaults in place.
            if (fontPreferences != null)
                font.Preferences = fontPreferences;
            _fontHash.Add(key, font);
            return font;
        }

        /// <summary>
        /// Caches one Style per font and brush key. Because fonts and brushes also come from the
        /// caches above, repeated settings reach the same objects.
        /// </summary>
        private Style GetStyle(Font font, Brush brush)
        {
            ShortStyleHashKey key = new ShortStyleHashKey(font, brush);
            if (_styleHash.ContainsKey(key))
                return _styleHash[key];

            Style style = new Style(font, brush);
            _styleHash.Add(key, style);
            return style;
        }
    }
}
