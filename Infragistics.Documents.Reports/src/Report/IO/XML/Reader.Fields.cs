using System;
using System.Collections.Generic;
using System.Xml;
using Infragistics.Documents.Reports.Graphics;
using Infragistics.Documents.Reports.Report.Grid;
using Infragistics.Documents.Reports.Report.List;
using Infragistics.Documents.Reports.Report.Table;
using Infragistics.Documents.Reports.Report.Text;
using Infragistics.Documents.Reports.Report.Tree;

namespace Infragistics.Documents.Reports.Report.IO.XML
{
    using Metafile = Infragistics.Documents.Reports.Graphics.Metafile;

    /// <summary>
    /// The state a read keeps: the XML reader, the report or container being filled, and the
    /// shared objects (colours, pens, brushes, fonts, styles, patterns, resources) that later
    /// elements refer to by name.
    /// </summary>
    internal partial class Reader
    {
        private XmlTextReader _reader;
        private Report _report;
        private Container _container;

        private Dictionary<string, byte[]> _resources;
        private Dictionary<string, Graphics.Color> _linkedColors;
        private Dictionary<string, Pen> _linkedPens;
        private Dictionary<string, Brush> _linkedBrushes;
        private Dictionary<string, Graphics.Font> _linkedFonts;
        private Dictionary<ShortStyleHashKey, Text.Style> _inlineStyles;
        private Dictionary<FontHashKey, Graphics.Font> _fonts;
        private Dictionary<Graphics.Color, Brush> _brushes;
        private Dictionary<Pen.HashKey, Pen> _pens;
        private Dictionary<Graphics.Image.HashKey, Graphics.Image> _images;
        private Dictionary<string, Metafile> _metafiles;
        private Dictionary<string, IContainer> _containers;
        private Dictionary<string, Text.Style> _styles;
        private Dictionary<string, TextPattern> _textPatterns;
        private Dictionary<string, TablePattern> _tablePatterns;
        private Dictionary<string, GridPattern> _gridPatterns;
        private Dictionary<string, Flow.FlowPattern> _flowPatterns;
        private Dictionary<string, ListPattern> _listPatterns;
        private Dictionary<string, TreePattern> _treePatterns;

        /// <summary>
        /// The attribute's text, or null when the element has no such attribute.
        /// </summary>
        private string GetAttribute(string name)
        {
            return _reader.GetAttribute(name);
        }

        /// <summary>
        /// A colour attribute. Generic, so a call with a null default picks the text overload.
        /// </summary>
        private T GetAttribute<T>(string name, T defaultValue) where T : Graphics.Color
        {
            return (T)GetColorAttribute(name, defaultValue);
        }
    }
}
