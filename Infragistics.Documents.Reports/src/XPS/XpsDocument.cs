using System;
using System.IO;
using System.Security;
using System.Reflection;
using System.Threading;
using System.Collections;
using Infragistics.Documents.Reports.Graphics;
using Infragistics.Documents.Reports.Utils;
using Infragistics.Documents.Reports.Report;
using System.Collections.Generic;

namespace Infragistics.Documents.Reports.XPS
{
    /// <summary>
    /// Use the <see cref="XpsDocument"/> class to create an XML Paper Specification Document.
    /// </summary>
    /// <example>The following code example demonstrates the usage of the <see cref="XpsDocument"/> class.
    /// <code>
    ///private void XpsDocument_Sample()
    ///{
    /// // Create the XPS document.
    /// XpsDocument document = new XpsDocument();
    /// // Set some document properties.
    /// document.Info.Author = "<![CDATA[<b>Infragistics Inc.</b>]]>";
    /// document.Info.Comments = "XML Paper Specification Document";
    /// document.Info.Title = "XPS Document Sample";
    /// // Add one page and get it for content generation.
    /// IXpsPage page = document.AddPage();
    /// // Create a font to use on the page.
    /// Font font = new Font("Arial", 24, FontDecoration.Bold);
    /// // Calculate the size that the string will have using the font.
    /// SizeF size = font.MeasureString("XPS document sample");
    /// // Calculate where we need to draw it so it's centered on the page.
    /// float x = (page.Width - size.Width) / 2;
    /// float y = (page.Height - size.Height) / 2;
    /// // Add the title on the center of the page
    /// page.AddText(font, x, y, "XPS document sample");
    /// // And add one more paragraph using its own font.
    /// page.AddText(new Font("Verdana"), 28, y + size.Height + 50, "This sample shows how to create a simple XPS document.");
    /// // Generate the document in a file.
    /// document.Generate(@"XpsDocument.xps");
    ///}
    /// </code>
    /// </example>
    /// <seealso cref="XpsPage"/>
    /// <seealso cref="Infragistics.Documents.Reports.Graphics.Font"/>
    /// <seealso cref="Infragistics.Documents.Reports.Graphics.FontStyle"/>
    public class XpsDocument : IXpsPageCollection, IEnumerable<IXpsPage>, IEnumerable
    {
        private EventHandler<PublishProgressEventArgs> XpsSavingProgress;

        #region Events


        /// <summary>
        /// Occurs while a document is being saved.
        /// </summary>
        /// <remarks>
        /// <para class="body">
        /// The event handler receives an argument of type 
        /// <see cref="PublishProgressEventArgs"/>
        /// containing some property settings. <br /> <b>Processed</b> property is the count of the steps completed. <br /> <b>TotalCount</b> is the number of the steps in which the document will be produced. <br /> Depending on the provided number of pages the start and end of the process are calculated.<br />
        /// The event fires occasionally, not for every single page. It is not guaranteed that the event will not fire more than once for a single page, nor
        /// will it necessarily fire for each subsequent page (only once in a while).
        /// </para>
        /// </remarks>
        public event EventHandler<PublishProgressEventArgs> ReportPublishing
        {
            // Lock-free add. The delegate is combined and swapped in with CompareExchange, and the
            // loop retries when another thread changed the field between the read and the swap.
            add
            {
                EventHandler<PublishProgressEventArgs> current;
                EventHandler<PublishProgressEventArgs> handler = this.XpsSavingProgress;
                do
                {
                    current = handler;
                    EventHandler<PublishProgressEventArgs> updated = (EventHandler<PublishProgressEventArgs>)Delegate.Combine(current, value);
                    handler = Interlocked.CompareExchange(ref this.XpsSavingProgress, updated, current);
                } while (handler != current);
            }
            // The same compare-and-swap retry as in add, using Delegate.Remove.
            remove
            {
                EventHandler<PublishProgressEventArgs> current;
                EventHandler<PublishProgressEventArgs> handler = this.XpsSavingProgress;
                do
                {
                    current = handler;
                    EventHandler<PublishProgressEventArgs> updated = (EventHandler<PublishProgressEventArgs>)Delegate.Remove(current, value);
                    handler = Interlocked.CompareExchange(ref this.XpsSavingProgress, updated, current);
                } while (handler != current);
            }
        }

        #endregion //Events

        #region Members

        private int[] _indexes;
        private List<Font> _fonts;
        private List<Image> _images;
        private Dictionary<Infragistics.Documents.Reports.Graphics.ShortFontHashKey, Font> _fontHash;
        private Dictionary<Image.HashKey, Image> _imageHash;
        private Dictionary<Target.HashKey, Target> _targetHash;
        private XpsInfo _info;
        private XpsPageCollection _pages;
        private Bookmark _bookmarks;
        private AttachmentCollection _attachments;
        private Infragistics.Documents.Reports.Graphics.Image _thumbnail;
        private FileBuffer _fb;

        #endregion //Members

        #region Ctor

        /// <summary>
        /// Initializes a new instance of the <see cref="XpsDocument"/> class.
        /// </summary>
        public XpsDocument()
        {
            // The three counters start at zero. The first font, image or target gets index 1.
            _indexes = new int[] { 0, 0, 0 };
            _fonts = new List<Font>(25);
            _images = new List<Image>(25);
            _fontHash = new Dictionary<Infragistics.Documents.Reports.Graphics.ShortFontHashKey, Font>(100);
            _imageHash = new Dictionary<Image.HashKey, Image>(100);
            _targetHash = new Dictionary<Target.HashKey, Target>(100);
            _info = new XpsInfo();
            _pages = new XpsPageCollection();
            _bookmarks = new Bookmark(this);
            _attachments = new AttachmentCollection();
        }

        #endregion //Ctor

        #region Properties

        /// <summary>
        /// Gets the count of the document's pages.
        /// </summary>
        int IXpsPageCollection.Count
        {
            get
            {
                return _pages.Count;
            }
        }

        /// <summary>
        /// Gets or Sets a reference to a <see cref="FileBuffer"/> object.
        /// </summary>
        public FileBuffer FileBuffer
        {
            get { return _fb; }
            set { _fb = value; }
        }

        /// <summary>
        /// Gets the information about the document.
        /// </summary>
        /// <value>A reference to a <see cref="IXpsInfo"/> object.</value>
        public IXpsInfo Info
        {
            get
            {
                return _info;
            }
        }

        /// <summary>
        /// Gets the <see cref="XpsPageCollection"/> instance which manages the document pages.
        /// </summary>
        /// <value>The <see cref="XpsPageCollection"/> instance.</value>
        internal XpsPageCollection Pages
        {
            get
            {
                return _pages;
            }
        }

        IXpsPage IXpsPageCollection.this[int index]
        {
            get
            {
                return _pages[index];
            }
        }

        #endregion //Properties

        #region Methods

        /// <summary>
        /// Adds a new bookmark to the document and returns a reference to it. One bookmark may be added als a child of another and thus build a tree of bookmarks.
        /// </summary>
        /// <param name="pageIndex">Page index</param>
        /// <param name="x">X coordinate relatively to the page.</param>
        /// <param name="y">Y coordinate relatively to the page.</param>
        /// <param name="title">String, that will appear as an outline entry.</param>
        /// <returns>
        /// A reference to an <see cref="IBookmark"/> object.
        /// </returns>
        public IBookmark AddBookmark(int pageIndex, float x, float y, string title)
        {
            if (title == null)
            {
                throw new ArgumentNullException("title");
            }
            return _bookmarks.AddBookmark(pageIndex, x, y, title);
        }

        /// <summary>
        /// Gets a new instance of <see cref="IXpsPage"/> with default size (Letter) which can be manipulated and returns a reference to it.
        /// </summary>
        /// <returns>A reference to an <see cref="IXpsPage"/> object.</returns>
        public IXpsPage AddPage()
        {
            // 612 by 792 is US Letter in points: 8.5 by 11 inches at 72 points per inch.
            return this.AddPage(612f, 792f);
        }

        /// <summary>
        /// Creates an <see cref="IXpsPage"/> with given page size which can be manipulated and adds it to the document.
        /// </summary>
        /// <param name="width">The width of the given page according to the page coordinates system.</param>
        /// <param name="height">The height of the given page according to the page coordinates system.</param>
        /// <returns>A reference to an <see cref="IXpsPage"/> object.</returns>
        /// <exception cref="ArgumentOutOfRangeException">Thrown if <paramref name="width"/> or <paramref name="height"/> is not a positive number.</exception>
        /// <seealso cref="IXpsPage"/>
        public IXpsPage AddPage(float width, float height)
        {
            if (width <= 0)
            {
                throw new ArgumentOutOfRangeException("width", "(0.0, ...]");
            }
            if (height <= 0)
            {
                throw new ArgumentOutOfRangeException("height", "(0.0, ...]");
            }
            XpsPage xpsPage = new XpsPage(this, width, height);
            _pages.Add(xpsPage);
            return xpsPage;
        }

        /// <summary>
        /// Adds an attachment file to the document.
        /// </summary>
        /// <param name="fileName">The full name of the file that is to be added.</param>
        /// <param name="name">The name of the file and its enclosing relative pass. For example "Images.zip" or "Images/Files.zip" depending of the needs.</param>
        /// <param name="mimeType">The type of the file. For example, "image/png" or "application/zip". For more information about the types, read this document:
        /// http://www.iana.org/assignments/media-types.
        /// </param>
        /// <exception cref="ArgumentNullException">Thrown if <paramref name="fileName"/> or <paramref name="name"/> is <see langword="null"/>.</exception>
        /// <remarks>The document's generation might be slowed dramaticaly if you add too many or too big attachment files.</remarks>
        public void AttachFile(string fileName, string name, string mimeType)
        {
            if (fileName == null)
            {
                throw new ArgumentNullException("fileName");
            }
            if (name == null)
            {
                throw new ArgumentNullException("name");
            }
            // The whole file is read into memory at once. The cast to int limits attachments to 2
            // GB, and a single Read may return fewer bytes than requested.
            FileStream fs = new FileStream(fileName, FileMode.Open, FileAccess.Read, FileShare.Read);
            int length = (int)fs.Length;
            byte[] buffer = new byte[length];
            fs.Read(buffer, 0, length);
            fs.Close();
            _attachments.Add(new Attachment(name, mimeType, new MemoryStream(buffer)));
        }

        /// <summary>
        /// Adds an attachment file to the document.
        /// </summary>
        /// <param name="stream">The stream of the attachment.</param>
        /// <param name="name">The name of the file and its enclosing relative pass. For example "Images.zip" or "Images/Files.zip" depending of the needs.</param>
        /// <param name="mimeType">The type of the file. For example, "image/png" or "application/zip". For more information about the types, read this document:
        /// http://www.iana.org/assignments/media-types.
        /// </param>
        /// <exception cref="ArgumentNullException">Thrown if <paramref name="stream"/> or <paramref name="name"/> is <see langword="null"/>.</exception>
        /// <remarks>The document's generation might be slowed dramaticaly if you add too many or too big attachment files.</remarks>
        public void AttachFile(Stream stream, string name, string mimeType)
        {
            if (stream == null)
            {
                throw new ArgumentNullException("stream");
            }
            if (name == null)
            {
                throw new ArgumentNullException("name");
            }
            // The caller's stream is stored as is and read during Generate, so it must stay open
            // until then.
            _attachments.Add(new Attachment(name, mimeType, stream));
        }

        /// <summary>
        /// Attaches a thumbnail to the document.
        /// </summary>
        /// <param name="image">A reference to an <see cref="Infragistics.Documents.Reports.Graphics.Image"/> object.</param>
        /// <remarks>
        /// Most of the XPS Document tools will not be able to read the attached thumbnail.
        /// </remarks>
        public void AttachThumbnail(Infragistics.Documents.Reports.Graphics.Image image)
        {
            _thumbnail = image;
        }

        /// <summary>
        /// Generates the XPS document to a <see cref="MemoryStream"/>.
        /// </summary>
        /// <returns>A reference to a <see cref="MemoryStream"/> object.</returns>
        public MemoryStream Generate()
        {
            MemoryStream ms = new MemoryStream();
            this.Generate(ms);
            return ms;
        }

        /// <summary>
        /// Generates the XPS document to a file.
        /// </summary>
        /// <param name="fileName">A <see cref="String"/> with the full path to the file in which the
        /// XPS document will be generated.</param>
        public void Generate(string fileName)
        {
            if (fileName == null)
            {
                throw new ArgumentNullException("fileName");
            }
            FileStream stream = new FileStream(fileName, FileMode.Create);
            this.Generate(stream);
            stream.Close();
        }

        /// <summary>
        /// Generates the XPS document to a <see cref="Stream"/>.
        /// </summary>
        /// <param name="stream">A <see cref="Stream"/> object in which the XPS document to be generated.</param>
        public void Generate(Stream stream)
        {
            if (stream == null)
            {
                throw new ArgumentNullException("stream");
            }
            Packager packager;
            bool sequentialAccess = false;
            MemoryStream ms = null;
            try
            {
                // Reading Position is a probe for a seekable stream. A stream that throws here,
                // such as a forward-only network stream, sends the package into a MemoryStream
                // instead, and that buffer is copied to the target after sealing.
                long v = stream.Position;
                packager = new Packager(stream);
            }
            catch
            {
                sequentialAccess = true;
                ms = new MemoryStream();
                packager = new Packager(ms);
            }
            // These four counts are the steps for the item phase. Each loop below reports once per
            // item, using current++ so the first report is 0.
            int itemsToSave = _fonts.Count + _images.Count +
                _attachments.Count + _pages.Count;
            int current = 0;
            var reporter = new XpsSavingProgressReporter(sequentialAccess, itemsToSave);


            // package relations
            packager.AddItem("_rels/.rels", GetPackageRelations());
            // core properties
            packager.AddItem("docProps/core.xml", GetCoreProperties());
            // custom properties
            packager.AddItem("docProps/CustomProperties.xml", GetCustomProperties());
            // thumbnail
            Image image;
            // The thumbnail is only packaged when one was attached. GetPackageRelations adds the
            // matching rId3 relation under the same condition.
            if (_thumbnail != null)
            {
                image = ImageFactory.Create(0, 0, _thumbnail, null);
                packager.AddItem("docProps/thumbnail" + image.GetExtension(), image.GetData());
            }
            // fonts
            foreach (Font font in _fonts)
            {
                packager.AddItem(font.ResourceName(false), font.GetData());
                this.ReportProgress(reporter.GetPublishProgressEventArgs(false, current++));
            }
            // images
            foreach (Image img in _images)
            {
                packager.AddItem(img.ResourceName(false), img.GetData());
                this.ReportProgress(reporter.GetPublishProgressEventArgs(false, current++));
            }
            // attachments
            foreach (Attachment attachment in _attachments)
            {
                packager.AddItem("Documents/1/Attachments/" + attachment.Name, attachment.Content);
                this.ReportProgress(reporter.GetPublishProgressEventArgs(false, current++));
            }
            // content types
            packager.AddItem("[Content_Types].xml", GetContentTypes());
            // fixed document sequence
            packager.AddItem("FixedDocumentSequence.fdseq", GetFixedDocumentSequence());
            // document relations
            packager.AddItem("Documents/1/_rels/FixedDocument.fdoc.rels", this.GetDocumentRelations());
            // fixed document
            packager.AddItem("Documents/1/FixedDocument.fdoc", this.GetFixedDocument());
            // document structure
            if (_bookmarks.Content.Count > 0)
            {
                packager.AddItem("Documents/1/Structure/DocumentStructure.struct", GetDocumentStructure());
            }
            // pages
            int pageNo = 1;
            // Page part numbers start at 1 and follow collection order. GetFixedDocument numbers
            // its PageContent sources the same way, so both loops must keep the same order.
            foreach (XpsPage page in _pages)
            {
                // thumbnail
                if (page.Thumbnail != null)
                {
                    image = ImageFactory.Create(0, 0, page.Thumbnail, null);
                    packager.AddItem("Documents/1/Resources/Thumbnails/thumbnail" + pageNo.ToString() + image.GetExtension(), image.GetData());
                }
                // page relations
                packager.AddItem("Documents/1/Pages/_rels/" + pageNo.ToString() + ".fpage.rels", GetPageRelations(page, pageNo));
                // page
                page.Detach();
                page.FixContent();
                packager.AddItem("Documents/1/Pages/" + pageNo.ToString() + ".fpage", page.Stream);
                page.Cleanup();
                pageNo++;
                this.ReportProgress(reporter.GetPublishProgressEventArgs(false, current++));
            }

            // seal
            packager.Seal();

            if (ms != null)
            {
                try
                {
                    byte[] buffer = ms.ToArray();
                    if (XpsSavingProgress != null)
                    {
                        // The copy runs in about eight chunks so progress can be reported during
                        // the final write. When ms.Length is below 8, size is 0 and index never
                        // advances, so this assumes the sealed package is at least 8 bytes.
                        int size = (int)ms.Length / 8;
                        for (int index = 0, i = 0; index < ms.Length; index += size)
                        {
                            stream.Write(buffer, index, (int)Math.Min(size, ms.Length - index));
                            // The chunk counter is capped at 8 so the reported value stays at or
                            // below 10 on the 2 + current scale. For a length that is not a
                            // multiple of 8, the leftover bytes make a ninth chunk.
                            this.ReportProgress(reporter.GetPublishProgressEventArgs(true, Math.Min(i++, 8)));
                        }
                    }
                    else
                    {
                        stream.Write(buffer, 0, (int)ms.Length);
                    }
                }
                finally
                {
                    ms.Dispose();
                }
            }
            // free memory
            _fonts = null;
            _images = null;
            _fontHash = null;
            _imageHash = null;
            _targetHash = null;
            _info = null;
            _thumbnail = null;
            _pages = null;
            _bookmarks = null;
            _attachments = null;
        }

        /// <overloads>
        /// Returns an enumerator that iterates through the XpsDocument.
        /// </overloads>
        /// <summary>
        /// Returns an enumerator that iterates through the XpsDocument.
        /// </summary>
        /// <returns>
        /// Enumerator instance.
        /// </returns>
        IEnumerator<IXpsPage> IEnumerable<IXpsPage>.GetEnumerator()
        {
            return new PageEnumerator(_pages);
        }


        /// <summary>
        /// Returns an enumerator that iterates through a collection.
        /// </summary>
        /// <returns>
        /// An <see cref="T:System.Collections.IEnumerator"/> object that can be used to iterate through the collection.
        /// </returns>
        IEnumerator IEnumerable.GetEnumerator()
        {
            return new PageEnumerator(_pages);
        }

        #endregion //Methods

        #region Private Methods

        private MemoryStream GetContentTypes()
        {
            Writer xml = WriterFactory.CreateWriter(new MemoryStream());
            xml.StartDocument();
            xml.StartElementWithNamespace("Types",
                "http://schemas.openxmlformats.org/package/2006/content-types");
            xml.StartElement("Default");
            xml.SetAttribute("Extension", "xml");
            xml.SetAttribute("ContentType", "application/xml");
            xml.EndElement();
            xml.StartElement("Default");
            xml.SetAttribute("Extension", "rels");
            xml.SetAttribute("ContentType", "application/vnd.openxmlformats-package.relationships+xml");
            xml.EndElement();
            xml.StartElement("Default");
            xml.SetAttribute("Extension", "fdseq");
            xml.SetAttribute("ContentType", "application/vnd.ms-package.xps-fixeddocumentsequence+xml");
            xml.EndElement();
            xml.StartElement("Default");
            xml.SetAttribute("Extension", "fdoc");
            xml.SetAttribute("ContentType", "application/vnd.ms-package.xps-fixeddocument+xml");
            xml.EndElement();
            xml.StartElement("Default");
            xml.SetAttribute("Extension", "fpage");
            xml.SetAttribute("ContentType", "application/vnd.ms-package.xps-fixedpage+xml");
            xml.EndElement();
            xml.StartElement("Default");
            xml.SetAttribute("Extension", "png");
            xml.SetAttribute("ContentType", "image/png");
            xml.EndElement();
            xml.StartElement("Default");
            xml.SetAttribute("Extension", "jpg");
            xml.SetAttribute("ContentType", "image/jpeg");
            xml.EndElement();
            xml.StartElement("Default");
            xml.SetAttribute("Extension", "ttf");
            xml.SetAttribute("ContentType", "application/vnd.ms-opentype");
            xml.EndElement();
            xml.StartElement("Default");
            xml.SetAttribute("Extension", "odttf");
            xml.SetAttribute("ContentType", "application/vnd.ms-package.obfuscated-opentype");
            xml.EndElement();
            xml.StartElement("Default");
            xml.SetAttribute("Extension", "struct");
            xml.SetAttribute("ContentType", "application/vnd.ms-package.xps-documentstructure+xml");
            xml.EndElement();
            xml.StartElement("Override");
            xml.SetAttribute("PartName", "/docProps/core.xml");
            xml.SetAttribute("ContentType", "application/vnd.openxmlformats-package.core-properties+xml");
            xml.EndElement();
            // content types for attachments
            foreach (Attachment attachment in _attachments)
            {
                xml.StartElement("Override");
                xml.SetAttribute("PartName", "/Documents/1/Attachments/" + attachment.Name);
                xml.SetAttribute("ContentType", attachment.MimeType);
                xml.EndElement();
            }
            xml.EndElement();
            xml.EndDocument();
            xml.Flush();
            return xml.Stream;
        }

        private MemoryStream GetCoreProperties()
        {
            Writer xml = WriterFactory.CreateWriter(new MemoryStream());
            xml.StartDocument();
            xml.StartElementWithNamespace("cp:coreProperties",
                "http://schemas.openxmlformats.org/package/2006/metadata/core-properties");
            xml.SetAttribute("xmlns:cp", "http://schemas.openxmlformats.org/package/2006/metadata/core-properties");
            xml.SetAttribute("xmlns:dc", "http://purl.org/dc/elements/1.1/");
            xml.SetAttribute("xmlns:dcterms", "http://purl.org/dc/terms/");
            xml.SetAttribute("xmlns:dcmitype", "http://purl.org/dc/dcmitype/");
            xml.SetAttribute("xmlns:xsi", "http://www.w3.org/2001/XMLSchema-instance");
            if (!string.IsNullOrEmpty(_info.Category))
            {
                xml.StartElement("cp:category");
                xml.WriteContent(_info.Category);
                xml.EndElement();
            }
            if (!string.IsNullOrEmpty(_info.Creator))
            {
                xml.StartElement("dc:creator");
                xml.WriteContent(_info.Creator);
                xml.EndElement();
            }
            if (!string.IsNullOrEmpty(_info.Title))
            {
                xml.StartElement("dc:title");
                xml.WriteContent(_info.Title);
                xml.EndElement();
            }
            if (!string.IsNullOrEmpty(_info.Subject))
            {
                xml.StartElement("dc:subject");
                xml.WriteContent(_info.Subject);
                xml.EndElement();
            }
            if (!string.IsNullOrEmpty(_info.Description))
            {
                xml.StartElement("dc:description");
                xml.WriteContent(_info.Description);
                xml.EndElement();
            }
            if (!string.IsNullOrEmpty(_info.Keywords))
            {
                xml.StartElement("cp:keywords");
                xml.WriteContent(_info.Keywords);
                xml.EndElement();
            }
            if (!string.IsNullOrEmpty(_info.Language))
            {
                xml.StartElement("dc:language");
                xml.WriteContent(_info.Language);
                xml.EndElement();
            }
            if (!string.IsNullOrEmpty(_info.Status))
            {
                xml.StartElement("cp:contentStatus");
                xml.WriteContent(_info.Status);
                xml.EndElement();
            }
            if (!string.IsNullOrEmpty(_info.Content))
            {
                xml.StartElement("cp:contentType");
                xml.WriteContent(_info.Content);
                xml.EndElement();
            }
            if (!string.IsNullOrEmpty(_info.Version))
            {
                xml.StartElement("cp:version");
                xml.WriteContent(_info.Version);
                xml.EndElement();
            }
            if (!string.IsNullOrEmpty(_info.Identifier))
            {
                xml.StartElement("dc:identifier");
                xml.WriteContent(_info.Identifier);
                xml.EndElement();
            }
            xml.StartElement("dcterms:created");
            xml.SetAttribute("xsi:type", "dcterms:W3CDTF");
            xml.WriteContent(_info.Created);
            xml.EndElement();
            // The modified date is written only when it is later than the created date.
            if (_info.Modified.CompareTo(_info.Created) > 0)
            {
                xml.StartElement("dcterms:modified");
                xml.SetAttribute("xsi:type", "dcterms:W3CDTF");
                xml.WriteContent(_info.Modified);
                xml.EndElement();
            }
            xml.EndElement();
            xml.EndDocument();
            xml.Flush();
            return xml.Stream;
        }

        [SecuritySafeCritical]
        private MemoryStream GetCustomProperties()
        {
            Writer xml = WriterFactory.CreateWriter(new MemoryStream());
            Version version = null;
            try
            {
                // An unrestricted file permission is asserted so reading the assembly name works
                // in partial trust. On any failure the comment is written without a version
                // number.
                new System.Security.Permissions.FileIOPermission(System.Security.Permissions.PermissionState.Unrestricted).Assert();
                AssemblyName name = new AssemblyName(Assembly.GetExecutingAssembly().FullName);
                version = name.Version;
                System.Security.CodeAccessPermission.RevertAssert();
            }
            catch
            {
                // ignore
            }
            if (version != null)
            {
                xml.WriteComment(string.Concat(" Created with Infragistics Report Writer ", version.Major, ".", version.Minor, ".", version.Build, " "));
            }
            else
            {
                xml.WriteComment(" Created with Infragistics Report Writer ");
            }
            xml.StartElement("CustomProperties");
            foreach (KeyValuePair<string, string> property in _info.Properties)
            {
                xml.StartElement("Property");
                xml.SetAttribute("Name", property.Key);
                xml.SetAttribute("Value", property.Value);
                xml.EndElement();
            }
            xml.EndElement();
            xml.Flush();
            return xml.Stream;
        }

        private MemoryStream GetFixedDocument()
        {
            Writer xml = WriterFactory.CreateWriter(new MemoryStream());
            xml.StartElementWithNamespace("FixedDocument",
                "http://schemas.microsoft.com/xps/2005/06");
            int pageNo = 1;
            foreach (XpsPage page in _pages)
            {
                xml.StartElement("PageContent");
                xml.SetAttribute("Source", "Pages/" + pageNo.ToString() + ".fpage");
                if (page.Targets.Count > 0) // link targets
                {
                    xml.StartElement("PageContent.LinkTargets");
                    foreach (Target target in page.Targets)
                    {
                        xml.StartElement("LinkTarget");
                        xml.SetAttribute("Name", target.ResourceName());
                        xml.EndElement();
                    }
                    xml.EndElement();
                }
                xml.EndElement();
                pageNo++;
            }
            xml.EndElement();
            xml.Flush();
            return xml.Stream;
        }

        private static MemoryStream GetFixedDocumentSequence()
        {
            Writer xml = WriterFactory.CreateWriter(new MemoryStream());
            xml.StartElementWithNamespace("FixedDocumentSequence",
                "http://schemas.microsoft.com/xps/2005/06");
            xml.StartElement("DocumentReference");
            xml.SetAttribute("Source", "/Documents/1/FixedDocument.fdoc");
            xml.EndElement();
            xml.EndElement();
            xml.Flush();
            return xml.Stream;
        }

        private MemoryStream GetDocumentRelations()
        {
            Writer xml = WriterFactory.CreateWriter(new MemoryStream());
            xml.StartDocument();
            xml.StartElementWithNamespace("Relationships",
                "http://schemas.openxmlformats.org/package/2006/relationships");
            // Document relations list only the structure part, so the part is empty when there are
            // no bookmarks.
            if (_bookmarks.Content.Count > 0)
            {
                xml.StartElement("Relationship");
                xml.SetAttribute("Id", "rId1");
                xml.SetAttribute("Type", "http://schemas.microsoft.com/xps/2005/06/documentstructure");
                xml.SetAttribute("Target", "Structure/DocumentStructure.struct");
                xml.EndElement();
            }
            xml.EndElement();
            xml.EndDocument();
            xml.Flush();
            return xml.Stream;
        }

        private MemoryStream GetDocumentStructure()
        {
            Writer xml = WriterFactory.CreateWriter(new MemoryStream());
            xml.StartDocument();
            xml.StartElementWithNamespace("DocumentStructure",
                "http://schemas.microsoft.com/xps/2005/06/documentstructure");
            xml.StartElement("DocumentStructure.Outline");
            xml.StartElement("DocumentOutline");
            xml.SetAttribute("xml:lang", "en-US");
            this.WriteBookmarks(xml, _bookmarks.Content, 1);
            xml.EndElement();
            xml.EndElement();
            xml.EndElement();
            xml.EndDocument();
            xml.Flush();
            return xml.Stream;
        }

        private MemoryStream GetPackageRelations()
        {
            Writer xml = WriterFactory.CreateWriter(new MemoryStream());
            xml.StartDocument();
            xml.StartElementWithNamespace("Relationships",
                "http://schemas.openxmlformats.org/package/2006/relationships");

            xml.StartElement("Relationship");
            xml.SetAttribute("Id", "rId1");
            xml.SetAttribute("Type", "http://schemas.microsoft.com/xps/2005/06/fixedrepresentation");
            xml.SetAttribute("Target", "FixedDocumentSequence.fdseq");
            xml.EndElement();

            xml.StartElement("Relationship");
            xml.SetAttribute("Id", "rId2");
            xml.SetAttribute("Type", "http://schemas.openxmlformats.org/package/2006/relationships/metadata/core-properties");
            xml.SetAttribute("Target", "docProps/core.xml");
            xml.EndElement();

            if (_thumbnail != null)
            {
                xml.StartElement("Relationship");
                xml.SetAttribute("Id", "rId3");
                xml.SetAttribute("Type", "http://schemas.openxmlformats.org/package/2006/relationships/metadata/thumbnail");
                // The relation always names docProps/thumbnail.png, while the part is added with
                // the image's own extension.
                xml.SetAttribute("Target", "docProps/thumbnail.png");
                xml.EndElement();
            }

            xml.EndElement();
            xml.EndDocument();
            xml.Flush();
            return xml.Stream;
        }

        private MemoryStream GetPageRelations(XpsPage page, int pageNo)
        {
            Writer xml = WriterFactory.CreateWriter(new MemoryStream());
            xml.StartDocument();
            xml.StartElementWithNamespace("Relationships",
                "http://schemas.openxmlformats.org/package/2006/relationships");
            foreach (Font font in page.Fonts)
            {
                xml.StartElement("Relationship");
                xml.SetAttribute("Id", font.RelationId());
                xml.SetAttribute("Type", "http://schemas.microsoft.com/xps/2005/06/required-resource");
                xml.SetAttribute("Target", font.ResourceName(true));
                xml.EndElement();
            }
            foreach (Image img in page.Images)
            {
                xml.StartElement("Relationship");
                xml.SetAttribute("Id", img.RelationId());
                xml.SetAttribute("Type", "http://schemas.microsoft.com/xps/2005/06/required-resource");
                xml.SetAttribute("Target", img.ResourceName(true));
                xml.EndElement();
            }
            if (page.Thumbnail != null) // page thumbnail
            {
                xml.StartElement("Relationship");
                // The thumbnail id continues after the font and image ids. For example, 2 fonts
                // plus 3 images on page 4 gives rId9. The id is unique only when the counters do
                // not overlap the ids that font and image RelationId produce.
                xml.SetAttribute("Id", "rId" + (_indexes[0] + _indexes[1] + pageNo).ToString());
                xml.SetAttribute("Type", "http://schemas.openxmlformats.org/package/2006/relationships/metadata/thumbnail");
                // thumbnail
                xml.SetAttribute("Target", "../Resources/Thumbnails/thumbnail" + pageNo.ToString() + ".png");
                xml.EndElement();
            }
            xml.EndElement();
            xml.EndDocument();
            xml.Flush();
            return xml.Stream;
        }

        /// <summary>
        /// Writes the bookmarks depth first. Nesting is expressed through OutlineLevel, which
        /// starts at 1, rather than through nested elements.
        /// </summary>
        private void WriteBookmarks(Writer writer, BookmarkCollection bookmarks, int level)
        {
            foreach (Bookmark bookmark in bookmarks)
            {
                writer.StartElement("OutlineEntry");
                writer.SetAttribute("OutlineLevel", level);
                writer.SetAttribute("Description", bookmark.Title);
                writer.SetAttribute("OutlineTarget", "../FixedDocument.fdoc#"
                    + bookmark.Target.ResourceName());
                writer.EndElement();
                if (bookmark.Content.Count > 0)
                {
                    this.WriteBookmarks(writer, bookmark.Content, level + 1);
                }
            }
        }

        private void ReportProgress(PublishProgressEventArgs eventArgs)
        {
            // The field is copied to a local first, so a handler removed on another thread cannot
            // turn the field to null between the check and the call.
            var subscribers = this.XpsSavingProgress;
            if (subscribers != null)
            {
                subscribers(this, eventArgs);
            }
        }

        #endregion //Private Methods

        #region Internal Methods

        internal Font GetFont(Infragistics.Documents.Reports.Graphics.Font font)
        {
            Infragistics.Documents.Reports.Graphics.ShortFontHashKey key = font.GetShortHashKey();
            if (_fontHash.ContainsKey(key))
            {
                return _fontHash[key];
            }

            // _indexes holds three counters: [0] is fonts, [1] is images and [2] is targets. The
            // second argument to the factory is the combined font and image count, for example 2
            // fonts plus 3 images gives 5. This sum looks like the base for relation ids.
            _indexes[0]++;

            Font fnt = FontFactory.CreateFont(_indexes[0], _indexes[0] + _indexes[1], font);
            string originalName = fnt.InternalName;

            bool addFont = true;
            foreach (Font fnt1 in _fonts)
            {
                if (originalName == fnt1.InternalName)
                {
                    // A font with the same InternalName already exists, so the new index is given
                    // back and the existing font is reused. The new hash key still maps to that
                    // shared font.
                    _indexes[0]--;
                    fnt = fnt1;
                    addFont = false;
                    break;
                }
            }
            if (addFont)
            {
                _fonts.Add(fnt);
            }
            
            _fontHash.Add(key, fnt);
            return fnt;
        }

        internal Image GetImage(Infragistics.Documents.Reports.Graphics.Image image, Infragistics.Documents.Reports.Graphics.Color transparentColor)
        {
            Image.HashKey key = new Image.HashKey(image, transparentColor);
            if (_imageHash.ContainsKey(key))
            {
                return _imageHash[key];
            }
            // Images are deduplicated by image and transparent color, so the same bitmap with a
            // different transparent color becomes a separate part.
            _indexes[1]++;
            Image img = ImageFactory.Create(_indexes[1], _indexes[0] + _indexes[1], image, transparentColor);
            _images.Add(img);
            _imageHash.Add(key, img);
            return img;
        }

        internal Target GetTarget(XpsPage page, float x, float y)
        {
            // Targets are keyed by page and coordinates, so repeated bookmarks or links to the
            // same point share one LinkTarget name.
            Target.HashKey key = new Target.HashKey(page, x, y);
            if (_targetHash.ContainsKey(key))
            {
                return _targetHash[key];
            }
            _indexes[2]++;
            Target target = new Target(_indexes[2], x, y);
            _targetHash.Add(key, target);
            return target;
        }

        #endregion //Internal Methods

        #region Nested

        /// <summary>
        /// The enumerator reads the live collection by index, with no version check. Pages added
        /// during enumeration are visited, and any use after Generate fails because _pages is null.
        /// </summary>
        private class PageEnumerator : IEnumerator<IXpsPage>
        {
            private int _index;
            private XpsPageCollection _pages;

            #region Ctor

            public PageEnumerator(XpsPageCollection pages)
            {
                this._pages = pages;
                this._index = -1;
            }
            #endregion //Ctor

            #region Properties

            IXpsPage IEnumerator<IXpsPage>.Current
            {
                get
                {
                    return this._pages[this._index];
                }
            }

            object IEnumerator.Current
            {
                get
                {
                    return this._pages[this._index];
                }
            }

            #endregion //Properties

            #region Methods

            public void Dispose()
            {
                this._pages = null;
            }

            public bool MoveNext()
            {
                this._index++;
                if (this._index < this._pages.Count)
                {
                    return true;
                }
                return false;
            }

            public void Reset()
            {
                this._index = -1;
            }



            #endregion //Methods
        }

        private class XpsSavingProgressReporter
        {
            private readonly bool _saveFileAtTheEnd;
            private readonly int _itemsToSave;

            public XpsSavingProgressReporter(bool saveFileAtTheEnd, int itemsToSave)
            {
                _saveFileAtTheEnd = saveFileAtTheEnd;
                _itemsToSave = itemsToSave;
            }

            /// <summary>
            /// Maps a step to progress values. When the package is buffered, the scale is 10: items
            /// fill 0 to 2 and the final copy fills 2 to 10. For example, 5 of 10 items gives 1.0
            /// of 10, and copy chunk 3 gives 5 of 10. Otherwise the scale is the item count itself.
            /// </summary>
            public PublishProgressEventArgs GetPublishProgressEventArgs(bool isSaving, int current)
            {
                if (_saveFileAtTheEnd)
                {
                    if (isSaving)
                    {
                        return new PublishProgressEventArgs(2 + current, 10);
                    }
                    else
                    {
                        // The current value is passed as a double here, so item progress is
                        // fractional. When there are no items, _itemsToSave is 0 and the division
                        // by 0.0 gives NaN.
                        return new PublishProgressEventArgs((2d * current) / _itemsToSave, 10);
                    }
                }
                else
                {
                    return new PublishProgressEventArgs(current, _itemsToSave);
                }
            }
        }

        #endregion //Nested
    }
}
