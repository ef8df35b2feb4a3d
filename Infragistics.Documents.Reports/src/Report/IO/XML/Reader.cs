/*
 * Turns an XML report description into report objects. Read stores the XmlTextReader and creates
 * fresh lookup tables. It then walks the nodes and hands each Report or Fragment element to
 * LoadReport or LoadFragment. The helpers below turn attribute strings and property collections
 * with dotted keys such as "Border.Left.Color" into fonts, pens, brushes, images, margins and
 * similar values. Builders return null when none of their keys are present, and value-keyed caches
 * make equal descriptions share one instance. Read must run before any helper, because the helpers
 * index dictionaries that only Read creates; entries referenced by an "Id" or a '#' prefix must
 * already be in the linked or resource tables when they are looked up.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;
using Infragistics.Documents.Reports.Graphics;
using Infragistics.Documents.Reports.Report;
using Infragistics.Documents.Reports.Report.Flow;
using Infragistics.Documents.Reports.Report.Grid;
using Infragistics.Documents.Reports.Report.IO.XML;
using Infragistics.Documents.Reports.Report.List;
using Infragistics.Documents.Reports.Report.Section;
using Infragistics.Documents.Reports.Report.Table;
using Infragistics.Documents.Reports.Report.Text;
using Infragistics.Documents.Reports.Report.Tree;
using Infragistics.Documents.Reports.Utils;

namespace Infragistics.Documents.Reports.Report.IO.XML
{
    using Image = Infragistics.Documents.Reports.Graphics.Image;
    using Metafile = Infragistics.Documents.Reports.Graphics.Metafile;
    /// <summary>
    /// The reader class.
    /// </summary>
    internal partial class Reader
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="Reader"/> class.
        /// </summary>
        /// <param name="report">The report.</param>
        public Reader(Report report)
        {
            // The report's FontLoader, ImageLoader, MetafileLoader and PathResolver are consulted
            // later when a font, image or metafile source is resolved.
            _report = report;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="Reader"/> class.
        /// </summary>
        /// <param name="report">The report.</param>
        /// <param name="container">The container.</param>
        public Reader(Report report, Container container)
            : this(report)
        {
            // The call to this(report) runs first, so _report is already set when the container is
            // stored.
            _container = container;
        }

        /// <summary>
        /// Reads the specified reader.
        /// </summary>
        /// <param name="reader">The reader.</param>
        public void Read(XmlTextReader reader)
        {
            _reader = reader;
            // Every table is rebuilt on each Read call, so nothing cached from an earlier document
            // carries over into this one; the 25 is only an initial capacity, not a limit.
            _resources = new Dictionary<string, byte[]>(25);
            _linkedColors = new Dictionary<string, Graphics.Color>(25);
            _linkedPens = new Dictionary<string, Pen>(25);
            _linkedBrushes = new Dictionary<string, Brush>(25);
            _linkedFonts = new Dictionary<string, Graphics.Font>(25);
            _inlineStyles = new Dictionary<ShortStyleHashKey, Text.Style>(25);
            _fonts = new Dictionary<FontHashKey, Graphics.Font>(25);
            _brushes = new Dictionary<Graphics.Color, Brush>(25);
            _pens = new Dictionary<Pen.HashKey, Pen>(25);
            _images = new Dictionary<Graphics.Image.HashKey, Graphics.Image>(25);
            _metafiles = new Dictionary<string, Metafile>(25);
            _containers = new Dictionary<string, IContainer>(25);
            _styles = new Dictionary<string, Text.Style>(25);
            _textPatterns = new Dictionary<string, TextPattern>(25);
            _tablePatterns = new Dictionary<string, TablePattern>(25);
            _gridPatterns = new Dictionary<string, GridPattern>(25);
            _flowPatterns = new Dictionary<string, Flow.FlowPattern>(25);
            _listPatterns = new Dictionary<string, ListPattern>(25);
            _treePatterns = new Dictionary<string, TreePattern>(25);

            // The loop ends when Next returns false. Both checks run against the same iteration,
            // but the second one sees whatever node the reader is on after LoadReport returns, not
            // necessarily the node the first check saw.
            while (Next())
            {
                if (_reader.Name == "Report")
                    LoadReport();

                if (_reader.Name == "Fragment")
                    LoadFragment();
            }
        }

        /// <summary>
        /// Presence alone decides the result: an attribute written with an empty value still counts
        /// as present.
        /// </summary>
        private bool ContainsAttribute(string name)
        {
            string value = _reader.GetAttribute(name);
            if (value != null)
                return true;
            return false;
        }

        /// <summary>
        /// Uses string equality, which is ordinal and case-sensitive, so "true" does not match
        /// "True". A missing attribute reads as null, so passing null as the value returns true
        /// exactly when the attribute is absent.
        /// </summary>
        private bool ContainsAttribute(string name, string value)
        {
            if (value == _reader.GetAttribute(name))
                return true;
            return false;
        }

        private string GetAttribute(string name, string defaultValue)
        {
            string value = _reader.GetAttribute(name);
            return (value != null) ? value : defaultValue;
        }

        /// <summary>
        /// Convert.ToInt32 throws FormatException for non-numeric text, so the default only covers
        /// a missing attribute, not a malformed one.
        /// </summary>
        private int GetAttribute(string name, int defaultValue)
        {
            string value = _reader.GetAttribute(name);
            return (value != null) ? Convert.ToInt32(value) : defaultValue;
        }

        private float GetAttribute(string name, float defaultValue)
        {
            string value = _reader.GetAttribute(name);
            // Float attributes go through Converter.ToPoints rather than a plain number parse, so
            // every float read here has that conversion applied.
            return (value != null) ? Converter.ToPoints(value) : defaultValue;
        }

        private bool GetAttribute(string name, bool defaultValue)
        {
            string value = _reader.GetAttribute(name);
            // Convert.ToBoolean accepts only "true" or "false", case-insensitively; text such as
            // "1" or "yes" throws instead of falling back to the default.
            return (value != null) ? Convert.ToBoolean(value) : defaultValue;
        }

        private DateTime GetAttribute(string name, DateTime defaultValue)
        {
            string value = _reader.GetAttribute(name);
            // Parsing uses Converter.DateTimeFormatInfo as the format provider, so the result does
            // not depend on the current thread culture.
            return (value != null) ? Convert.ToDateTime(value, Converter.DateTimeFormatInfo) : defaultValue;
        }

        private Graphics.Color GetColorAttribute(string name, Graphics.Color defaultValue)
        {
            string value = _reader.GetAttribute(name);

            if (value != null)
            {
                // A non-null value is indexed at position 0, so the attribute must not be empty
                // here.
                if (value[0] == '#')
                {
                    // For "#accent", the key looked up in _linkedColors is "accent". If no linked
                    // colour has that key, the full string including '#' falls through to
                    // Color.Parse below.
                    string key = value.Substring(1);
                    if (_linkedColors.ContainsKey(key))
                        return _linkedColors[key];
                }

                Graphics.Color result = Graphics.Color.Parse(value);
                // If Color.Parse yields null, the caller's default is returned.
                if (result != null)
                    return result;
            }

            return defaultValue;
        }

        private Background GetBackground(string category, PropertyCollection properties)
        {
            // The background exists only when GetBrush finds an Id or Type key under this
            // category; otherwise null lets callers leave the property unset.
            Brush brush = GetBrush(category, properties);
            if (brush != null)
                return new Background(brush);

            return null;
        }

        private Border GetBorder(string category, PropertyCollection properties)
        {
            // Same pattern as GetBackground: null when GetPen finds none of its keys under this
            // category.
            Pen pen = GetPen(category, properties);
            if (pen != null)
                return new Border(pen);

            return null;
        }

        private Borders GetBorders(string category, PropertyCollection properties)
        {
            // The dot is appended once here, so each side reads keys like "Borders.Left.Color" and
            // the corners read "Borders.Corners.TopLeft.Radius".
            category += ".";
            Border left = GetBorder(category + "Left", properties);
            Border right = GetBorder(category + "Right", properties);
            Border top = GetBorder(category + "Top", properties);
            Border bottom = GetBorder(category + "Bottom", properties);
            Corners corners = GetCorners(category + "Corners", properties);

            // Only the sides that were found are assigned; the others keep whatever the Borders
            // constructor gives them. If nothing at all was found, null is returned rather than an
            // empty Borders.
            if (left != null || right != null || top != null || bottom != null || corners != null)
            {
                Borders result = new Borders();
                if (left != null)
                    result.Left = left;
                if (right != null)
                    result.Right = right;
                if (top != null)
                    result.Top = top;
                if (bottom != null)
                    result.Bottom = bottom;
                if (corners != null)
                    result.Corners = corners;
                return result;
            }

            return null;
        }

        private Brush GetBrush(Graphics.Color color)
        {
            // Solid brushes are cached per colour, so every fill of the same colour in one read
            // shares a single brush instance.
            if (_brushes.ContainsKey(color))
                return _brushes[color];

            SolidColorBrush result = new SolidColorBrush(color);
            _brushes.Add(color, result);

            return result;
        }

        private Brush GetBrush(string category, PropertyCollection properties)
        {
            category += ".";
            // An Id takes precedence over every other key in the category. An id missing from
            // _linkedBrushes makes the indexer throw KeyNotFoundException rather than return null.
            if (properties.ContainsKey(category + "Id"))
            {
                string id = properties.GetValue(category + "Id", (string)null);
                return _linkedBrushes[id];
            }
            else if (properties.ContainsKey(category + "Type"))
            {
                string typeString = properties.GetValue(category + "Type", "SolidColor");
                bool seal = properties.GetValue(category + "Sealed", false);

                // Enum.Parse is called with ignoreCase false, so "solidcolor" or an unknown type
                // name throws ArgumentException instead of falling back to a default.
                switch ((BrushType)Enum.Parse(typeof(BrushType), typeString, false))
                {
                    case BrushType.SolidColor:
                        Graphics.Color color = properties.GetValue(category + "Color", Colors.Black);
                        Brush standardBrush = null;
                        // A sealed solid brush is first looked up by colour name among the
                        // standard brushes. The ?? falls back to the per-colour cache when that
                        // lookup yields null.
                        if (seal)
                            standardBrush = Graphics.Brushes.GetBrush(color.Name);
                        return standardBrush ?? GetBrush(color);
                    case BrushType.Hatch:
                        HatchStyle hatchStyle = (HatchStyle)Enum.Parse(typeof(HatchStyle), properties.GetValue(category + "Style", "Cross"), false);
                        Graphics.Color foreColor = properties.GetValue(category + "ForeColor", Colors.Black);
                        // Both hatch colours default to black, so a hatch that gives only
                        // ForeColor draws over a black background.
                        Graphics.Color backColor = properties.GetValue(category + "BackColor", Colors.Black);
                        HatchBrush hatchBrush = new HatchBrush(hatchStyle, foreColor, backColor);
                        if (seal)
                            hatchBrush.Seal();
                        return hatchBrush;
                    case BrushType.LinearGradient:
                        {
                            float angle = properties.GetValue(category + "Angle", 0.0f);
                            ColorBlend blend = (ColorBlend)properties.GetValue(category + "Blend", (object)null);
                            // A Blend entry wins over StartColor and EndColor; those two keys are
                            // read only when no blend is present.
                            if (blend == null)
                            {
                                Graphics.Color startColor = properties.GetValue(category + "StartColor", Colors.Black);
                                Graphics.Color endColor = properties.GetValue(category + "EndColor", Colors.Black);
                                LinearGradientBrush linearGradientBrush = new LinearGradientBrush(startColor, endColor, angle);
                                if (seal)
                                    linearGradientBrush.Seal();
                                return linearGradientBrush;
                            }
                            else
                            {
                                LinearGradientBrush linearGradientBrush = new LinearGradientBrush(blend, angle);
                                if (seal)
                                    linearGradientBrush.Seal();
                                return linearGradientBrush;
                            }
                        }
                    case BrushType.LinearGradientDirect:
                        {
                            ColorBlend colorBlend = (ColorBlend)properties.GetValue(category + "Blend", (object)null);
                            if (colorBlend != null)
                            {
                                Rectangle rectangle = GetRectangle(category + "Rectangle", properties);
                                Matrix transform = GetMatrix(category + "Transform", properties);
                                LinearGradientDirectBrush gradientBrush = new LinearGradientDirectBrush(colorBlend, rectangle, transform);
                                if (seal)
                                    gradientBrush.Seal();
                                return gradientBrush;
                            }
                            // Without a Blend entry, this case breaks out of the switch and the
                            // method returns null, the same as when no brush keys exist at all.
                            break;
                        }
                    case BrushType.RadialGradient:
                        {
                            bool circular = properties.GetValue(category + "Circular", false);
                            float angle = properties.GetValue(category + "Angle", 0.0f);
                            RadialGradientBrush brush;
                            ColorBlend blend = (ColorBlend)properties.GetValue(category + "Blend", (object)null);
                            if (blend == null)
                            {
                                Graphics.Color startColor = properties.GetValue(category + "StartColor", Colors.Black);
                                Graphics.Color endColor = properties.GetValue(category + "EndColor", Colors.Black);
                                brush = new RadialGradientBrush(startColor, endColor, angle);
                            }
                            else
                                brush = new RadialGradientBrush(blend, angle);
                            // GetPoint never returns null, so a missing Center or Focus becomes
                            // (0,0). The radii default to 0.5 when absent.
                            brush.Center = GetPoint(category + "Center", properties);
                            brush.RadiusX = properties.GetValue(category + "RadiusX", 0.5f);
                            brush.RadiusY = properties.GetValue(category + "RadiusY", 0.5f);
                            brush.Focus = GetPoint(category + "Focus", properties);
                            brush.Circular = circular;
                            if (seal)
                                brush.Seal();
                            return brush;
                        }
                    case BrushType.RadialGradientDirect:
                        {
                            ColorBlend colorBlend = (ColorBlend)properties.GetValue(category + "Blend", (object)null);
                            if (colorBlend != null)
                            {
                                Point center = GetPoint(category + "Center", properties);
                                float radiusX = properties.GetValue(category + "RadiusX", 0.5f);
                                float radiusY = properties.GetValue(category + "RadiusY", 0.5f);
                                Point focus = GetPoint(category + "Focus", properties);
                                Matrix transform = GetMatrix(category + "Transform", properties);
                                RadialGradientDirectBrush gradientBrush = new RadialGradientDirectBrush(colorBlend, center, radiusX, radiusY, focus, transform);
                                bool circular = properties.GetValue(category + "Circular", false);
                                gradientBrush.Circular = circular;
                                if (seal)
                                    gradientBrush.Seal();
                                return gradientBrush;
                            }
                            // As with LinearGradientDirect, a missing Blend leaves the switch and
                            // the method returns null.
                            break;
                        }
                    case BrushType.Texture:
                        {
                            string source = properties.GetValue(category + "Source", (string)null);
                            ImageConverter converter = LoadImageConverter(Converter.Split(properties.GetValue(category + "Converter", (string)null)));
                            ImageCompressor compressor = LoadImageCompressor(Converter.Split(properties.GetValue(category + "Compressor", (string)null)));
                            // GetImage indexes source[0], so a texture brush needs a non-empty
                            // Source entry. An equal source, converter and compressor reuses the
                            // cached image.
                            Graphics.Image image = GetImage(source, converter, compressor);
                            float angle = properties.GetValue(category + "Angle", 0.0f);
                            float scaleX = properties.GetValue(category + "ScaleX", 1.0f);
                            float scaleY = properties.GetValue(category + "ScaleY", 1.0f);
                            float offsetX = properties.GetValue(category + "OffsetX", 0.0f);
                            float offsetY = properties.GetValue(category + "OffsetY", 0.0f);
                            TextureBrush textureBrush = new TextureBrush(image, angle, scaleX, scaleY, offsetX, offsetY);
                            if (seal)
                                textureBrush.Seal();
                            return textureBrush;
                        }
                    case BrushType.TextureDirect:
                        {
                            string source = properties.GetValue(category + "Source", (string)null);
                            ImageConverter converter = LoadImageConverter(Converter.Split(properties.GetValue(category + "Converter", (string)null)));
                            ImageCompressor compressor = LoadImageCompressor(Converter.Split(properties.GetValue(category + "Compressor", (string)null)));
                            Graphics.Image image = GetImage(source, converter, compressor);
                            Matrix transform = GetMatrix(category + "Transform", properties);
                            TextureDirectBrush textureBrush = new TextureDirectBrush(image, transform);
                            if (seal)
                                textureBrush.Seal();
                            return textureBrush;
                        }
                }
            }
            return null;
        }

        private ContentAlignment GetContentAlignment(string category, PropertyCollection properties)
        {
            category += ".";
            // Either key alone is enough. The missing one defaults to Left or Top, so only
            // Vertical="Bottom" yields Left/Bottom.
            if (properties.ContainsKey(category + "Horizontal") || properties.ContainsKey(category + "Vertical"))
            {
                Alignment horizontal = (Alignment)Enum.Parse(typeof(Alignment), properties.GetValue(category + "Horizontal", "Left"), false);
                Alignment vertical = (Alignment)Enum.Parse(typeof(Alignment), properties.GetValue(category + "Vertical", "Top"), false);
                return new ContentAlignment(horizontal, vertical);
            }
            return null;
        }

        private Corner GetCorner(string category, PropertyCollection properties)
        {
            // GetPen adds its own dot, so it receives the category before the dot is appended on
            // the next line.
            Pen pen = GetPen(category, properties);
            category += ".";
            // A corner exists if it has pen keys or a Radius key. A radius with no pen gets
            // Pens.Black, and a pen with no radius gets radius 0.
            if (pen == null && !properties.ContainsKey(category + "Radius"))
                return null;
            if (pen == null)
                pen = Pens.Black;

            float radius = properties.GetValue(category + "Radius", 0.0f);
            return new Corner(pen, radius);
        }

        private Corners GetCorners(string category, PropertyCollection properties)
        {
            category += ".";
            Corner topLeft = GetCorner(category + "TopLeft", properties);
            Corner topRight = GetCorner(category + "TopRight", properties);
            Corner bottomLeft = GetCorner(category + "BottomLeft", properties);
            Corner bottomRight = GetCorner(category + "BottomRight", properties);

            // Only the corners that were found are assigned; null is returned when none of the
            // four has keys.
            if (topLeft != null || topRight != null || bottomLeft != null || bottomRight != null)
            {
                Corners result = new Corners();
                if (topLeft != null)
                    result.TopLeft = topLeft;
                if (topRight != null)
                    result.TopRight = topRight;
                if (bottomLeft != null)
                    result.BottomLeft = bottomLeft;
                if (bottomRight != null)
                    result.BottomRight = bottomRight;
                return result;
            }

            return null;
        }

        private Graphics.Font GetFont(string category, PropertyCollection properties)
        {
            category += ".";
            // A linked font Id short-circuits everything else, including Sealed and the preference
            // keys below.
            if (properties.ContainsKey(category + "Id"))
            {
                string id = properties.GetValue(category + "Id", (string)null);
                return _linkedFonts[id];
            }

            string source = properties.GetValue(category + "Source", (string)null);
            // With no keys present, the result is a regular 12-point Arial built from defaults,
            // not null.
            string name = properties.GetValue(category + "Name", "Arial");
            float size = properties.GetValue(category + "Size", 12.0f);
            Graphics.FontStyle style = Graphics.FontStyle.Regular;
            // Each true flag is ORed in, so Bold and Underline together give Bold | Underline.
            if (properties.GetValue(category + "Bold", false))
                style |= Graphics.FontStyle.Bold;
            if (properties.GetValue(category + "Italic", false))
                style |= Graphics.FontStyle.Italic;
            if (properties.GetValue(category + "Strikeout", false))
                style |= Graphics.FontStyle.Strikeout;
            if (properties.GetValue(category + "DoubleStrikeout", false))
                style |= Graphics.FontStyle.DoubleStrikeout;
            if (properties.GetValue(category + "Underline", false))
                style |= Graphics.FontStyle.Underline;
            if (properties.GetValue(category + "DoubleUnderline", false))
                style |= Graphics.FontStyle.DoubleUnderline;

            // Fonts come from a cache keyed on name, size and style. The preference writes and
            // Seal below therefore act on an instance that every other request with the same key
            // also receives.
            Graphics.Font result = GetFont(name, size, style, source);
            // Each preference is written only when its key is present, so an absent key leaves the
            // font's current preference untouched rather than forcing false.
            if (properties.ContainsKey(category + "Embed"))
                result.Preferences.Embed = properties.GetValue(category + "Embed", false);
            if (properties.ContainsKey(category + "Subset"))
                result.Preferences.Subset = properties.GetValue(category + "Subset", false);
            if (properties.ContainsKey(category + "EnableCIDFontRendering"))
                result.Preferences.EnableCIDFontRendering = properties.GetValue(category + "EnableCIDFontRendering", false);
            bool seal = properties.GetValue(category + "Sealed", false);
            if (seal)
                result.Seal();
            return result;
        }

        private Graphics.Font GetFont(string name, float size, Graphics.FontStyle style, string source)
        {
            // The cache key holds only name, size and style, so source does not take part in the
            // lookup. The first font created for a key is returned for every later request with
            // that key.
            FontHashKey key = new FontHashKey(name, size, style);
            if (_fonts.ContainsKey(key))
                return _fonts[key];

            Graphics.Font result;
            if (source != null)
            {
                // A '#' prefix means embedded bytes: "#f1" reads _resources["f1"], which must
                // already be filled. The source must be non-empty because source[0] is read.
                if (source[0] == '#')
                    result = new Graphics.Font(name, size, style, _resources[source.Substring(1)]);
                else if (_report.FontLoader != null && source.StartsWith("Loader:"))
                    result = _report.FontLoader.Load(source.Substring(7));
                else if (_report.PathResolver != null)
                    result = new Graphics.Font(name, size, style, _report.PathResolver.Resolve(source));
                else
                    result = new Graphics.Font(name, size, style, source);
            }
            else
                result = new Graphics.Font(name, size, style);

            _fonts.Add(key, result);
            return result;
        }

        private HorizontalMargins GetHorizontalMargins(string category, PropertyCollection properties)
        {
            category += ".";
            // Either side alone creates the margins; the missing side is 0.
            if (properties.ContainsKey(category + "Left") || properties.ContainsKey(category + "Right"))
            {
                float left = properties.GetValue(category + "Left", 0.0f);
                float right = properties.GetValue(category + "Right", 0.0f);
                return new HorizontalMargins(left, right);
            }
            return null;
        }

        private Graphics.Image GetImage(string source, ImageConverter converter, ImageCompressor compressor)
        {
            // The key combines source, converter and compressor, so one file loaded with two
            // different converters yields two separate images.
            Graphics.Image.HashKey key = new Graphics.Image.HashKey(source, converter, compressor);
            if (_images.ContainsKey(key))
                return _images[key];

            Graphics.Image result;
            // Resolution order is embedded resource ('#'), then "Loader:" via ImageLoader, then
            // PathResolver, then the raw path. The source must be a non-empty string.
            if (source[0] == '#')
                result = new Graphics.Image(new MemoryStream(_resources[source.Substring(1)]));
            else if (_report.ImageLoader != null && source.StartsWith("Loader:"))
                result = _report.ImageLoader.Load(source.Substring(7));
            else if (_report.PathResolver != null)
                result = new Graphics.Image(_report.PathResolver.Resolve(source));
            else
                result = new Graphics.Image(source);

            // Converter and compressor are set on every newly created image, including one
            // returned by ImageLoader, before it enters the cache.
            result.Preferences.Converter = converter;
            result.Preferences.Compressor = compressor;

            _images.Add(key, result);
            return result;
        }

        private Indents GetIndents(string category, PropertyCollection properties)
        {
            category += ".";
            // Any one of the four keys creates the indents, and the missing ones become 0; only
            // Left=10 gives (10, 0, 0, 0).
            if (properties.ContainsKey(category + "Left") || properties.ContainsKey(category + "Right") || properties.ContainsKey(category + "Top") || properties.ContainsKey(category + "Bottom"))
            {
                float left = properties.GetValue(category + "Left", 0.0f);
                float right = properties.GetValue(category + "Right", 0.0f);
                float top = properties.GetValue(category + "Top", 0.0f);
                float bottom = properties.GetValue(category + "Bottom", 0.0f);
                return new Indents(left, right, top, bottom);
            }
            return null;
        }

        private List.Bullets GetListBullets(string category, PropertyCollection properties)
        {
            category += ".";
            // Any of the seven keys creates bullets; otherwise null is returned and the list keeps
            // its own bullets.
            if (properties.ContainsKey(category + "Type") || properties.ContainsKey(category + "Style") || properties.ContainsKey(category + "Template") || properties.ContainsKey(category + "Glyph") || properties.ContainsKey(category + "Indent") || properties.ContainsKey(category + "OffsetX") || properties.ContainsKey(category + "OffsetY"))
            {
                // Type defaults to BlackCircle, and an unknown or missing Style id falls back to
                // the default text style through GetStyle.
                BulletType type = (BulletType)Enum.Parse(typeof(BulletType), properties.GetValue(category + "Type", "BlackCircle"), false);
                Text.Style style = GetStyle(properties.GetValue(category + "Style", (string)null));
                List.Bullets bullets = new List.Bullets(type, style);
                // Each remaining property uses the value the constructor just set as its default,
                // so absent keys keep the constructor's choice.
                bullets.Template = properties.GetValue(category + "Template", bullets.Template);
                bullets.Glyph = properties.GetValue(category + "Glyph", bullets.Glyph);
                bullets.Indent = properties.GetValue(category + "Indent", bullets.Indent);
                bullets.OffsetX = properties.GetValue(category + "OffsetX", bullets.OffsetX);
                bullets.OffsetY = properties.GetValue(category + "OffsetY", bullets.OffsetY);
                return bullets;
            }
            return null;
        }

        private static Graphics.Matrix GetMatrix(string category, PropertyCollection properties)
        {
            category += ".";
            // Defaults form the identity matrix, so a category with no keys yields a transform
            // that changes nothing.
            float m11 = properties.GetValue(category + "M11", 1.0f);
            float m12 = properties.GetValue(category + "M12", 0.0f);
            float m21 = properties.GetValue(category + "M21", 0.0f);
            float m22 = properties.GetValue(category + "M22", 1.0f);
            float offsetX = properties.GetValue(category + "OffsetX", 0.0f);
            float offsetY = properties.GetValue(category + "OffsetY", 0.0f);
            return new Graphics.Matrix(m11, m12, m21, m22, offsetX, offsetY);
        }

        private Graphics.Metafile GetMetafile(string source)
        {
            // Metafiles are cached by source string alone, with the same '#', "Loader:",
            // PathResolver, raw-path order as images.
            if (_metafiles.ContainsKey(source))
                return _metafiles[source];

            Graphics.Metafile result;
            if (source[0] == '#')
                result = new Graphics.Metafile(new MemoryStream(_resources[source.Substring(1)]));
            else if (_report.MetafileLoader != null && source.StartsWith("Loader:"))
                result = _report.MetafileLoader.Load(source.Substring(7));
            else if (_report.PathResolver != null)
                result = new Graphics.Metafile(_report.PathResolver.Resolve(source));
            else
                result = new Graphics.Metafile(source);

            _metafiles.Add(source, result);
            return result;
        }

        private Paddings GetPaddings(string category, PropertyCollection properties)
        {
            category += ".";
            // Same rule as GetIndents: one key is enough, and missing sides become 0.
            if (properties.ContainsKey(category + "Left") || properties.ContainsKey(category + "Right") || properties.ContainsKey(category + "Top") || properties.ContainsKey(category + "Bottom"))
            {
                float left = properties.GetValue(category + "Left", 0.0f);
                float right = properties.GetValue(category + "Right", 0.0f);
                float top = properties.GetValue(category + "Top", 0.0f);
                float bottom = properties.GetValue(category + "Bottom", 0.0f);
                return new Paddings(left, right, top, bottom);
            }
            return null;
        }

        private static PageNumberAlignment GetPageNumberAlignment(string category, PropertyCollection properties)
        {
            category += ".";
            if (properties.ContainsKey(category + "Horizontal") || properties.ContainsKey(category + "Vertical"))
            {
                // The defaults here are Right and Bottom, unlike GetContentAlignment, so only
                // Vertical="Top" yields Right/Top.
                Alignment horizontal = (Alignment)Enum.Parse(typeof(Alignment), properties.GetValue(category + "Horizontal", "Right"), false);
                Alignment vertical = (Alignment)Enum.Parse(typeof(Alignment), properties.GetValue(category + "Vertical", "Bottom"), false);
                return new PageNumberAlignment(horizontal, vertical);
            }
            return null;
        }

        private PageSize GetPageSize(string category, PropertyCollection properties)
        {
            category += ".";
            // A missing dimension falls back to the Letter page, so only Width given keeps the
            // Letter height.
            if (properties.ContainsKey(category + "Width") || properties.ContainsKey(category + "Height"))
            {
                float width = properties.GetValue(category + "Width", PageSizes.Letter.Width);
                float height = properties.GetValue(category + "Height", PageSizes.Letter.Height);
                return new PageSize(width, height);
            }
            return null;
        }

        private Pen GetPen(string category, PropertyCollection properties)
        {
            category += ".";
            // An Id takes precedence; an unknown id throws KeyNotFoundException from _linkedPens.
            if (properties.ContainsKey(category + "Id"))
            {
                string id = properties.GetValue(category + "Id", (string)null);
                return _linkedPens[id];
            }
            else if (properties.ContainsKey(category + "Color") || properties.ContainsKey(category + "Width") || properties.ContainsKey(category + "Style") || properties.ContainsKey(category + "Cap") || properties.ContainsKey(category + "Join") || properties.ContainsKey(category + "MiterLimit"))
            {
                Graphics.Color color = properties.GetValue(category + "Color", Colors.Black);
                float width = properties.GetValue(category + "Width", 1.0f);
                DashStyle lineStyle = (DashStyle)Enum.Parse(typeof(DashStyle), properties.GetValue(category + "Style", "Solid"), false);
                LineCap lineCap = (LineCap)Enum.Parse(typeof(LineCap), properties.GetValue(category + "Cap", "Flat"), false);
                LineJoin lineJoin = (LineJoin)Enum.Parse(typeof(LineJoin), properties.GetValue(category + "Join", "Miter"), false);
                float miterLimit = properties.GetValue(category + "MiterLimit", 10.0f);
                // The pen comes from the cache, so Seal below acts on an instance shared by every
                // request with the same six values.
                Pen result = GetPen(color, width, lineStyle, lineCap, lineJoin, miterLimit);
                bool seal = properties.GetValue(category + "Sealed", false);
                if (seal)
                    result.Seal();
                return result;
            }
            return null;
        }

        private Pen GetPen(Graphics.Color color, float width, DashStyle style, LineCap cap, LineJoin join, float miterLimit)
        {
            // The key covers all six values; two borders differing only in miter limit get
            // separate pens.
            Pen.HashKey key = new Pen.HashKey(color, width, style, cap, join, miterLimit);
            if (_pens.ContainsKey(key))
                return _pens[key];

            Pen result = new Pen(color, width, style, cap, join, miterLimit);

            _pens.Add(key, result);
            return result;
        }

        private static Graphics.Point GetPoint(string category, PropertyCollection properties)
        {
            category += ".";
            // Never returns null: missing coordinates become 0, so an absent point is the origin.
            float x = properties.GetValue(category + "X", 0.0f);
            float y = properties.GetValue(category + "Y", 0.0f);
            return new Graphics.Point(x, y);
        }

        private static Rectangle GetRectangle(string category, PropertyCollection properties)
        {
            category += ".";
            // Like GetPoint, missing entries become 0, so an absent rectangle is a zero-size
            // rectangle at the origin.
            float x = properties.GetValue(category + "X", 0.0f);
            float y = properties.GetValue(category + "Y", 0.0f);
            float width = properties.GetValue(category + "Width", 0.0f);
            float height = properties.GetValue(category + "Height", 0.0f);
            return new Rectangle(x, y, width, height);
        }

        private Margins GetMargins(string category, PropertyCollection properties)
        {
            category += ".";
            // Same rule as GetIndents and GetPaddings: one key is enough, and missing sides become
            // 0.
            if (properties.ContainsKey(category + "Left") || properties.ContainsKey(category + "Right") || properties.ContainsKey(category + "Top") || properties.ContainsKey(category + "Bottom"))
            {
                float left = properties.GetValue(category + "Left", 0.0f);
                float right = properties.GetValue(category + "Right", 0.0f);
                float top = properties.GetValue(category + "Top", 0.0f);
                float bottom = properties.GetValue(category + "Bottom", 0.0f);
                return new Margins(left, right, top, bottom);
            }
            return null;
        }

        private Text.Style GetStyle(string id)
        {
            // A null or unknown id returns Text.Text.DefaultStyle, so callers always receive a
            // style and never null.
            if (id != null && _styles.ContainsKey(id))
                return _styles[id];
            return Text.Text.DefaultStyle;
        }
    }
}
