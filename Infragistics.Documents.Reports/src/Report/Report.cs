using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Xml;
using Infragistics.Documents.Reports.Graphics;
using Infragistics.Documents.Reports.Report.Attachments;
using Infragistics.Documents.Reports.Report.Bookmarks;
using Infragistics.Documents.Reports.Report.Collectors;
using Infragistics.Documents.Reports.Report.Headings;
using Infragistics.Documents.Reports.Report.Index;
using Infragistics.Documents.Reports.Report.IO.PlainText;
using Infragistics.Documents.Reports.Report.IO.XML;
using Infragistics.Documents.Reports.Report.Preferences;
using Infragistics.Documents.Reports.Report.Projection;
using Infragistics.Documents.Reports.Report.Section;
using Infragistics.Documents.Reports.Report.Targets;
using Infragistics.Documents.Reports.Report.Text;
using Infragistics.Documents.Reports.Report.TOC;
using Infragistics.Documents.Reports.TTF;
using Infragistics.Documents.Reports.Utils;
using Infragistics.Documents.Reports.XPS;

using Font = Infragistics.Documents.Reports.Graphics.Font;
using PdfDocument = Infragistics.Documents.Reports.PDF.PdfDocument;
using AttachmentCollection = Infragistics.Documents.Reports.Report.Attachments.AttachmentCollection;
using BookmarkCollection = Infragistics.Documents.Reports.Report.Bookmarks.BookmarkCollection;
using FontHashKey = Infragistics.Documents.Reports.TTF.FontHashKey;
using Hyperlink = Infragistics.Documents.Reports.Report.Text.Hyperlink;
using Attachment = Infragistics.Documents.Reports.Report.Attachments.Attachment;
using Bookmark = Infragistics.Documents.Reports.Report.Bookmarks.Bookmark;

namespace Infragistics.Documents.Reports.Report
{
	/// <summary>
	/// Report model class.
	/// </summary>
	/// <remarks>
	/// <para class="body">
	/// Instance of this class is a root object of Report Model. You can set other model parts in case they are added after this object. The root object also contains methods for 
	/// loading (synchronously and asynchronously) and publishing model document to files (PDF or XPS). All heading elements of the Report are automatically included in 
	/// the <see cref="Bookmarks"/> tree structure.  All document data is saved in the hierarchy of the model document from which the Report object is the root.
	/// </para>
	/// <para class="body">
	/// To programmatically create a report requires adding sections and then adding sections members. Please refer to the documentation for more specific information about accomplishing these tasks.
	/// </para>
	/// <para class="body">
	/// The Report class also contains the most important preferences and implementation references in its properties, such as accessing, modifying, and applying document information that 
	/// may be added to the PDF or XPS document to identify the file, Preferences, settings that control options you may need when generating PDF and XPS files. Additional settings that control 
	/// how fonts are loaded, how files are saved and namespaces referenced according to the Report Model schema.
	/// </para>
	/// </remarks>
	/// <example>
	/// <para class="body">
	/// This is a simple sample model code that creates a heading and a paragraph in the report. It then demonstrates loading the model programmatically, and publishing the model into a PDF file.
	/// </para>
	/// <para class="body">
	/// <b>Creating a Report Model</b>
	/// <code>
	/// Report report = new Report();
	/// Section section = report.AddSection();
	/// section.Page.Orientation = PageOrientation.Portrait;
	/// section.Margins = new PageMargins(Unit.FromCentimeter(2.5f), Unit.FromCentimeter(2.5f), Unit.FromCentimeter(4f), Unit.FromCentimeter(2f));
	/// Text text = section.AddText();
	/// Paragraph par1 = text.AddParagraph();
	/// par1.AddText().AddContent("Heading 1");
	/// Paragraph par2 = text.AddParagraph();
	/// par2.AddText().AddContent("This is the sample text document which demonstrates basic usage of the report model.");
	/// </code>
	/// </para>
	/// <para class="body">
	/// <b>Loading the Report Model Programmatically</b>
	/// <code>
	/// Report report = new Report();
	/// //!!! Specifying try/catch block for handling loading errors recommended !!!
	///
	/// try
	///	{
	///		report.Load(@"C:\sample_model.irm");
	///	}
	///	catch (Exception ex)
	///	{
	///		MessageBox.Show("Error loading file: " + ex.Message, "Load Error");
	///	}
	/// </code>
	/// </para>
	/// <para class="body">
	/// <b>Publishing Model to PDF File</b>
	/// <code>
	/// Report report2 = new Report();
	/// 
	/// // Code for loading Report Model goes here...
	///    
	/// string fileName = @"C:\sample_model.pdf";
	///     
	/// if (File.Exists(fileName))
	///	File.Delete(fileName);
	///     
	/// //!!! Specifying try/catch block for handling time-out publishing errors recommended !!!    
	///     
	///	try
	///	{
	///		report2.Publish(fileName, FileFormat.PDF);
	///	}
	///	catch (Exception ex)
	///	{
	///		MessageBox.Show("Error publishing report: " + ex.Message, "Publish Error");
	///	}
	///	finally
	///	{
	///		if (File.Exists(fileName))
	///          Process.Start(fileName);	
	///     
	/// }
	/// </code>
	/// </para>
	/// </example>
	public class Report
	{
		#region Members

		private IInfo				_info;
		private ICallback			_callback;
		private FileBuffer			_fb;
		private IFontMapper		_fontMapper;
		private IImageLoader		_imageLoader;
		private IMetafileLoader	_metafileLoader;
		private IFontLoader		_fontLoader;
		private IPathResolver		_pathResolver;
		private IPreferences		_preferences;
		private Infragistics.Documents.Reports.Report.Bookmarks.Bookmarks		_bookmarks;
		private AttachmentCollection		_attachments;
		private Infragistics.Documents.Reports.Report.TOC.TOC			_toc;
		private Infragistics.Documents.Reports.Report.Index.Index		_index;
		private SectionCollection			_sections;
		private Dictionary<string, List<ReportTarget>>	_targets;
		private Infragistics.Documents.Reports.Report.Projection.Projection	_projection;
		// cache stuff
		private Dictionary<FontHashKey, Infragistics.Documents.Reports.TTF.Font>	_ttFonts;
		private Dictionary<Font, int>			_fontIndexes;
		private Dictionary<Brush, int>		_brushIndexes;
		private Dictionary<Pen, int>			_penIndexes;
		private Dictionary<Infragistics.Documents.Reports.Graphics.Image, int>			_imageIndexes;
		private Dictionary<Style, int>		_styleIndexes;
		private Dictionary<Hyperlink, int>	_hyperlinkIndexes;
		private List<Font>			_fonts;
		private List<Brush>		_brushes;
		private List<Pen>			_pens;
		private List<Infragistics.Documents.Reports.Graphics.Image>			_images;
		private List<Style>		_styles;
		private List<Hyperlink>	_hyperlinks;
		#endregion

		#region Events

		/// <summary>
		/// Occurs while the <see cref="Report"/> is being published.
		/// </summary>
		public event EventHandler<PublishProgressEventArgs> ReportPublishing;

		#endregion Events

		#region Constructor

		/// <summary>
		/// Creates a new <see cref="Report"/> instance.
		/// </summary>
		public Report()
		{
			this._info = new Info();
			this._preferences = new Infragistics.Documents.Reports.Report.Preferences.Preferences();
			this._bookmarks = new Infragistics.Documents.Reports.Report.Bookmarks.Bookmarks();
			this._attachments = new AttachmentCollection();
			this._sections = new SectionCollection();
			this._targets = new Dictionary<string, List<ReportTarget>>(100);

			this._ttFonts = new Dictionary<FontHashKey, Infragistics.Documents.Reports.TTF.Font>(100);
			this._fontIndexes = new Dictionary<Font, int>(100);
			this._brushIndexes = new Dictionary<Brush, int>(100);
			this._penIndexes = new Dictionary<Pen, int>(100);
			this._imageIndexes = new Dictionary<Infragistics.Documents.Reports.Graphics.Image, int>(100);
			this._styleIndexes = new Dictionary<Style, int>(100);
			this._hyperlinkIndexes = new Dictionary<Hyperlink, int>(100);
			this._fonts = new List<Font>();
			this._brushes = new List<Brush>();
			this._pens = new List<Pen>();
			this._images = new List<Infragistics.Documents.Reports.Graphics.Image>();
			this._styles = new List<Style>();
			this._hyperlinks = new List<Hyperlink>();
		}

		#endregion Constructor

		#region Public Properties

		/// <summary>
		/// Gets the <see cref="IBookmarks"/> of the <see cref="Report"/>.
		/// </summary>
		public
		Infragistics.Documents.Reports.Report.Bookmarks.IBookmarks Bookmarks
		{
			get { return this._bookmarks; }
		}

		/// <summary>
		/// Gets the <see cref="ICallback"/> of the <see cref="Report"/>.
		/// </summary>
		public
		ICallback Callback
		{
			get { return this._callback; }
			set { this._callback = value; }
		}

		/// <summary>
		/// Gets or sets the <see cref="Utils.FileBuffer"/> of the <see cref="Report"/>.
		/// </summary>
		public
		FileBuffer FileBuffer
		{
			get { return this._fb; }
			set { this._fb = value; }
		}

		/// <summary>
		/// Gets or sets the <see cref="IFontLoader"/> of the <see cref="Report"/>.
		/// </summary>
		public
		IFontLoader FontLoader
		{
			get { return this._fontLoader; }
			set { this._fontLoader = value; }
		}

		/// <summary>
		/// Gets or sets the <see cref="IFontMapper"/> of the <see cref="Report"/>.
		/// </summary>
		public
		IFontMapper FontMapper
		{
			get { return this._fontMapper; }
			set { this._fontMapper = value; }
		}

		/// <summary>
		/// Gets or sets the <see cref="IImageLoader"/> of the <see cref="Report"/>.
		/// </summary>
		public
		IImageLoader ImageLoader
		{
			get { return this._imageLoader; }
			set { this._imageLoader = value; }
		}

		/// <summary>
		/// Gets the <see cref="IInfo"/> of the <see cref="Report"/>.
		/// </summary>
		public
		IInfo Info
		{
			get { return this._info; }
		}

		/// <summary>
		/// Gets or sets the <see cref="IMetafileLoader"/> of the <see cref="Report"/>.
		/// </summary>
		public
		IMetafileLoader MetafileLoader
		{
			get { return this._metafileLoader; }
			set { this._metafileLoader = value; }
		}

		/// <summary>
		/// Gets or sets the <see cref="IPathResolver"/> of the <see cref="Report"/>.
		/// </summary>
		public
		IPathResolver PathResolver
		{
			get { return this._pathResolver; }
			set { this._pathResolver = value; }
		}

		/// <summary>
		/// Gets the <see cref="IPreferences"/> of the <see cref="Report"/>.
		/// </summary>
		public
		IPreferences Preferences
		{
			get { return this._preferences; }
		}

		#endregion Public Properties

		#region Internal Properties

		/// <summary>
		/// Gets the <see cref="Attachments.AttachmentCollection"/> of the <see cref="Report"/>.
		/// </summary>
		internal
		AttachmentCollection Attachments
		{
			get { return this._attachments; }
		}

		/// <summary>
		/// Gets the List of <see cref="Brush"/>es.
		/// </summary>
		internal
		List<Brush> Brushes
		{
			get { return this._brushes; }
		}

		/// <summary>
		/// Gets the Dictionary of Brush Indexes.
		/// </summary>
		internal
		Dictionary<Brush, int> BrushIndexes
		{
			get { return this._brushIndexes; }
		}

		/// <summary>
		/// Gets the Dictionary of Font Indexes.
		/// </summary>
		internal
		Dictionary<Font, int> FontIndexes
		{
			get { return this._fontIndexes; }
		}

		/// <summary>
		/// Gets the List of <see cref="Font"/>s.
		/// </summary>
		internal
		List<Font> Fonts
		{
			get { return this._fonts; }
		}

		/// <summary>
		/// Gets the Dictionary of Hyperlink Indexes.
		/// </summary>
		internal
		Dictionary<Hyperlink, int> HyperlinkIndexes
		{
			get { return this._hyperlinkIndexes; }
		}

		/// <summary>
		/// Gets the List of <see cref="Hyperlink"/>s.
		/// </summary>
		internal
		List<Hyperlink> Hyperlinks
		{
			get { return this._hyperlinks; }
		}

		/// <summary>
		/// Gets the Dictionary of Image Indexes.
		/// </summary>
		internal
		Dictionary<Infragistics.Documents.Reports.Graphics.Image, int> ImageIndexes
		{
			get { return this._imageIndexes; }
		}

		/// <summary>
		/// Gets the List of <see cref="Image"/>s.
		/// </summary>
		internal
		List<Infragistics.Documents.Reports.Graphics.Image> Images
		{
			get { return this._images; }
		}

		/// <summary>
		/// Gets or sets the <see cref="Infragistics.Documents.Reports.Report.Index.Index"/> of the Report.
		/// </summary>
		internal
		Index.Index Index
		{
			get { return this._index; }
			set { this._index = value; }
		}

		/// <summary>
		/// Gets the Dictionary of Pen Indexes.
		/// </summary>
		internal
		Dictionary<Pen, int> PenIndexes
		{
			get { return this._penIndexes; }
		}

		/// <summary>
		/// Gets the List of <see cref="Pen"/>s.
		/// </summary>
		internal
		List<Pen> Pens
		{
			get { return this._pens; }
		}

		/// <summary>
		/// Gets the <see cref="Infragistics.Documents.Reports.Report.Section.SectionCollection"/> of the Report.
		/// </summary>
		internal
		SectionCollection Sections
		{
			get { return this._sections; }
		}

		/// <summary>
		/// Gets the Dictionary of Style Indexes.
		/// </summary>
		internal
		Dictionary<Style, int> StyleIndexes
		{
			get { return this._styleIndexes; }
		}

		/// <summary>
		/// Gets the List of <see cref="Style"/>s.
		/// </summary>
		internal
		List<Style> Styles
		{
			get { return this._styles; }
		}

		/// <summary>
		/// Gets or sets the <see cref="Infragistics.Documents.Reports.Report.TOC.TOC"/> of the Report.
		/// </summary>
		internal
		TOC.TOC TOC
		{
			get { return this._toc; }
			set { this._toc = value; }
		}

		/// <summary>
		/// Gets the Dictionary of <see cref="Infragistics.Documents.Reports.TTF.Font"/>, where the key is <see cref="FontHashKey"/>.
		/// </summary>
		internal
		Dictionary<FontHashKey, Infragistics.Documents.Reports.TTF.Font> TTFonts
		{
			get { return this._ttFonts; }
		}

		#endregion Internal Properties

		#region Public Methods

		/// <summary>
		/// Adds the <see cref="ISection"/> to the <see cref="SectionCollection"/> and returns the newly created object.
		/// </summary>
		/// <returns>The newly created object for setting any of its public properties.</returns>
		public
		ISection AddSection()
		{
			Section.Section section = new Section.Section(this);
			this._sections.Add(section);

			return section;
		}

		/// <summary>
		/// Attaches the file to the <see cref="Report"/>.
		/// </summary>
		/// <param name="fileName">Path to the file.</param>
		/// <param name="name">The attachment's name.</param>
		/// <param name="mimeType">The attachment's MIME type.</param>
		/// <param name="description">The attachment's description.</param>
		public
		void AttachFile(String fileName, String name, String mimeType, String description)
		{
			if (fileName == null)
			{
				throw new ArgumentNullException("fileName");
			}
			if (name == null)
			{
				throw new ArgumentNullException("name");
			}
			// The whole file is copied into memory now, so later changes to the file do not affect
			// the attachment. Casting Length to int limits it to int.MaxValue bytes.
			FileStream f = new FileStream(fileName, FileMode.Open, FileAccess.Read, FileShare.Read);
			int length = (int)f.Length;
			byte[] buf = new byte[length];
			f.Read(buf, 0, length);
			f.Close();
			this._attachments.Add(new Attachment(name, mimeType, description, new MemoryStream(buf)));
		}

		/// <summary>
		/// Attaches the <see cref="Stream"/> to the <see cref="Report"/>.
		/// </summary>
		/// <param name="stream">The attached file's stream.</param>
		/// <param name="name">The attachment's name.</param>
		/// <param name="mimeType">The attachment's MIME type.</param>
		/// <param name="description">The attachment's description.</param>
		public
		void AttachFile(Stream stream, String name, String mimeType, String description)
		{
			if (stream == null)
			{
				throw new ArgumentNullException("stream");
			}
			if (name == null)
			{
				throw new ArgumentNullException("name");
			}
			// The stream is kept by reference and read only at publish time, so it has to stay
			// open and readable until then.
			this._attachments.Add(new Attachment(name, mimeType, description, stream));
		}

		/// <summary>
		/// Causes the <see cref="Report"/> to measure the projection document and return it as a <see cref="IProjectionPageCollection"/>.
		/// </summary>
		/// <returns>Returns the measured projection document as a <see cref="IProjectionPageCollection"/>.</returns>
		public
		IProjectionPageCollection Generate()
		{
			this.Measure();
			return this._projection.Pages;
		}

		/// <summary>
		/// Loads a report document into the <see cref="Report"/> from the file specified as a fileName.
		/// </summary>
		/// <param name="fileName">The file into which the report document is to be loaded.</param>
		public
		void Load(String fileName)
		{
			if (fileName == null)
			{
				throw new ArgumentNullException("fileName");
			}
			XmlTextReader xr = new XmlTextReader(fileName);
			this.Load(xr);
			xr.Close();
		}

		/// <summary>
		/// Loads a report document into the <see cref="Report"/> from the stream.
		/// </summary>
		/// <param name="stream">The <see cref="Stream"/> from which the report document is to be loaded.</param>
		public
		void Load(Stream stream)
		{
			if (stream == null)
			{
				throw new ArgumentNullException("stream");
			}
			// This reader is not closed here, so the caller keeps ownership of the stream.
			XmlTextReader xr = new XmlTextReader(stream);
			this.Load(xr);
		}

		/// <summary>
		/// Loads a report document into the <see cref="Report"/> from the <see cref="TextReader"/>.
		/// </summary>
		/// <param name="reader">The TextReader from which the report document is to be loaded.</param>
		public
		void Load(TextReader reader)
		{
			if (reader == null)
			{
				throw new ArgumentNullException("reader");
			}
			XmlTextReader xr = new XmlTextReader(reader);
			this.Load(xr);
		}

		/// <summary>
		/// Loads a report document into the <see cref="Report"/> from the <see cref="XmlTextReader"/>.
		/// </summary>
		/// <param name="reader">The XmlTextReader from which the report document is to be loaded.</param>
		public
		void Load(XmlTextReader reader)
		{
			if (reader == null)
			{
				throw new ArgumentNullException("reader");
			}
			// A null resolver stops the XML reader from fetching external DTDs or entities while
			// it loads.
			reader.XmlResolver = null;
			Infragistics.Documents.Reports.Report.IO.XML.Reader xmlReader = new Infragistics.Documents.Reports.Report.IO.XML.Reader(this);
			xmlReader.Read(reader);
		}

		/// <summary>
		/// Prints the <see cref="Report"/>.
		/// </summary>
		/// <param name="printerName">The name of the printer object, on which the <see cref="Report"/> will be printed.</param>
		public
		void Print(String printerName)
		{
			this.Print(printerName, true);
		}

		/// <summary>
		/// Prints the <see cref="Report"/>.
		/// </summary>
		/// <param name="printerName">The name of the printer object, on which the <see cref="Report"/> will be printed.</param>
		/// <param name="showPrintStatusDialog">A <see cref="Boolean"/> value indicating whether the print status dialog will be showed.</param>
		public
		void Print(String printerName, Boolean showPrintStatusDialog)
		{
			this.Measure();
			PrintManager printManager = new PrintManager(this, printerName);
			printManager.Print(this._projection.Pages, showPrintStatusDialog);
		}

		/// <summary>
		/// Causes the <see cref="Report"/> to reset itself.
		/// </summary>
		public
		void Reset()
		{
			// Dropping the projection makes the next Measure rebuild the layout, bookmarks, TOC
			// and index from scratch.
			this._projection = null;

			foreach (Section.Section section in this._sections)
			{
				section.Reset();
			}

			this._bookmarks.Root = null;

			if (this._toc != null)
			{
				this._toc.Reset();
			}

			if (this._index != null)
			{
				this._index.Reset();
			}
		}

		/// <summary>
		/// Publishes the <see cref="Report"/> to the file, specified by the <paramref name="fileName"/> parameter.
		/// </summary>
		/// <param name="fileName">The path of the file to which the <see cref="Report"/> will be published.</param>
		/// <param name="format">The format of the file to which the <see cref="Report"/> will be published.</param>
		public
		void Publish(String fileName, FileFormat format)
		{
			if (fileName == null)
			{
				throw new ArgumentNullException("fileName");
			}

			FileStream fs = null;

			try
			{
				// FileMode.Create truncates any existing file, and the finally block closes it
				// even if publishing throws.
				fs = new FileStream(fileName, FileMode.Create);
				this.Publish(fs, format);
			}
			finally
			{
				if (fs != null)
				{
					fs.Close();
				}
			}
		}

		/// <summary>
		/// Publishes the <see cref="Report"/> to the <see cref="Stream"/> <paramref name="stream"/>.
		/// </summary>
		/// <param name="stream">The <see cref="Stream"/> object, to which the <see cref="Report"/> will be published.</param>
		/// <param name="format">The format of the file to which the <see cref="Report"/> will be published.</param>
		public
		void Publish(Stream stream, FileFormat format)
		{
			if (stream == null)
			{
				throw new ArgumentNullException("stream");
			}

			switch (format)
			{
				case FileFormat.PDF:
					{
						PdfDocument pdfDocument = new PdfDocument();

						// The handler is attached only if someone is subscribed at this moment;
						// subscribers added later get no progress from this publish.
						if (this.ReportPublishing != null) pdfDocument.ReportPublishing += new EventHandler<PublishProgressEventArgs>(DocumentReportPublishing);

						pdfDocument.Info.Title = this._info.Title;
						pdfDocument.Info.Subject = this._info.Subject;
						pdfDocument.Info.Keywords = this._info.Keywords;

						switch (this._preferences.PDF.Info.AuthorType)
						{
							case Infragistics.Documents.Reports.Report.Preferences.PDF.AuthorType.Author:
								pdfDocument.Info.Author = this._info.Author;
								break;

							case Infragistics.Documents.Reports.Report.Preferences.PDF.AuthorType.Company:
								pdfDocument.Info.Author = this._info.Company;
								break;

							case Infragistics.Documents.Reports.Report.Preferences.PDF.AuthorType.Manager:
								pdfDocument.Info.Author = this._info.Manager;
								break;
						}

						if (this._preferences.PDF.Info.ShowCreator)
						{
							pdfDocument.Info.Creator = this._info.Creator;
						}

						pdfDocument.Info.Created = this._info.Created;
						pdfDocument.Info.Modified = this._info.Modified;

						foreach (KeyValuePair<String, String> pair in ((Info)this._info).Properties)
						{
							pdfDocument.Info.AddProperty(pair.Key, pair.Value);
						}

						switch (this._preferences.PDF.Encryptor.Cipher)
						{
							case Infragistics.Documents.Reports.PDF.CipherType.Default:
								pdfDocument.Cipher = Infragistics.Documents.Reports.PDF.CipherType.Default;
								break;
							case Infragistics.Documents.Reports.PDF.CipherType.AES:
								pdfDocument.Cipher = Infragistics.Documents.Reports.PDF.CipherType.AES;
								break;
						}

						pdfDocument.Owner = this._preferences.PDF.Encryptor.Password.Owner;
						pdfDocument.User = this._preferences.PDF.Encryptor.Password.User;

						pdfDocument.Permissions.Add = this._preferences.PDF.Encryptor.Permissions.Add;
						pdfDocument.Permissions.Copy = this._preferences.PDF.Encryptor.Permissions.Copy;
						pdfDocument.Permissions.Modify = this._preferences.PDF.Encryptor.Permissions.Modify;
						pdfDocument.Permissions.Print = this._preferences.PDF.Encryptor.Permissions.Print;

						pdfDocument.ViewerPreferences.HideToolbar = this._preferences.PDF.Viewer.HideToolbar;
						pdfDocument.ViewerPreferences.HideMenubar = this._preferences.PDF.Viewer.HideMenubar;
						pdfDocument.ViewerPreferences.HideWindowUI = this._preferences.PDF.Viewer.HideWindowUI;
						pdfDocument.ViewerPreferences.FitWindow = this._preferences.PDF.Viewer.FitWindow;
						pdfDocument.ViewerPreferences.CenterWindow = this._preferences.PDF.Viewer.CenterWindow;

						if (this._attachments.Count > 0)
						{
							pdfDocument.DisplayMode = Infragistics.Documents.Reports.PDF.DisplayMode.Attachments;
						}

						foreach (Attachment attachment in this._attachments)
						{
							pdfDocument.AttachFile(
								attachment.Content,
								attachment.Name,
								attachment.MimeType,
								attachment.Description);
						}

						if (this._fb != null)
						{
							pdfDocument.FileBuffer = this._fb;
						}

						this.Measure();

						Int32 index = 0;
						// Pages must be added and numbered before anything is drawn, because
						// drawing and bookmarks look up pages by AbsoluteIndex, and a bookmark may
						// point to a later page.
						foreach (ProjectionPage page in this._projection.Pages)
						{
							pdfDocument.AddPage(page.Width, page.Height);
							page.AbsoluteIndex = index;
							index++;
						}

						foreach (ProjectionPage page in this._projection.Pages)
						{
							Infragistics.Documents.Reports.PDF.IPdfPage pdfPage = ((Infragistics.Documents.Reports.PDF.IPdfPageCollection)pdfDocument)[page.AbsoluteIndex];
							page.Draw(pdfPage.Graphics);
							pdfPage.Graphics.Flush();
						}

						// Root is only set by Measure (BuildBookmarks), so this must stay after
						// the Measure call above; Reset sets it to null.
						if (this._bookmarks.Root.Content.Count > 0)
						{
							// When both are present, bookmarks override the attachments display
							// mode set earlier.
							pdfDocument.DisplayMode = Infragistics.Documents.Reports.PDF.DisplayMode.Bookmarks;
							foreach (Bookmark bookmark in this._bookmarks.Root.Content)
							{
								Destination destination = bookmark.Text.GetDestination();
								Infragistics.Documents.Reports.PDF.IBookmark pdfBookmark = pdfDocument.AddBookmark(
									destination.Page.AbsoluteIndex,
									destination.X,
									destination.Y,
									bookmark.GetTitle(),
									bookmark.Level.Opened);
								this.BuildPDFBookmarks(bookmark.Content, pdfBookmark);
							}
						}

						// The document is signed only when a certificate is set, and signing comes
						// after all content and bookmarks have been added.
						if (this._preferences.PDF.Signature.Certificate != null)
						{
							pdfDocument.Sign(
								this._preferences.PDF.Signature.Certificate,
								this._preferences.PDF.Signature.Reason,
								this._preferences.PDF.Signature.Location,
								this._preferences.PDF.Signature.ContactInfo);
						}

						pdfDocument.Generate(stream);
					}
					break;
				case FileFormat.XPS:
					{
						XpsDocument xpsDocument = new XpsDocument();

						if (this.ReportPublishing != null) xpsDocument.ReportPublishing += new EventHandler<PublishProgressEventArgs>(DocumentReportPublishing);

						xpsDocument.Info.Category = this._info.Category;
						xpsDocument.Info.Title = this._info.Title;
						xpsDocument.Info.Subject = this._info.Subject;
						xpsDocument.Info.Keywords = this._info.Keywords;

						switch (this._preferences.XPS.Info.CreatorType)
						{
							case Infragistics.Documents.Reports.Report.Preferences.XPS.CreatorType.Creator:
								xpsDocument.Info.Creator = this._info.Creator;
								break;

							case Infragistics.Documents.Reports.Report.Preferences.XPS.CreatorType.Author:
								xpsDocument.Info.Creator = this._info.Author;
								break;

							case Infragistics.Documents.Reports.Report.Preferences.XPS.CreatorType.Company:
								xpsDocument.Info.Creator = this._info.Company;
								break;

							case Infragistics.Documents.Reports.Report.Preferences.XPS.CreatorType.Manager:
								xpsDocument.Info.Creator = this._info.Manager;
								break;
						}

						xpsDocument.Info.Created = this._info.Created;
						xpsDocument.Info.Modified = this._info.Modified;

						foreach (KeyValuePair<String, String> pair in ((Info)this._info).Properties)
						{
							xpsDocument.Info.AddProperty(pair.Key, pair.Value);
						}

						foreach (Attachment attachment in this._attachments)
						{
							xpsDocument.AttachFile(
								attachment.Content,
								attachment.Name,
								attachment.MimeType);
						}

						if (this._fb != null)
						{
							xpsDocument.FileBuffer = this._fb;
						}

						this.Measure();

						Int32 index = 0;
						foreach (ProjectionPage page in this._projection.Pages)
						{
							xpsDocument.AddPage(page.Width, page.Height);
							page.AbsoluteIndex = index;
							index++;
						}

						// Unlike the PDF branch, XPS bookmarks are added before the pages are
						// drawn; this works because only AbsoluteIndex, which is already set, is
						// needed here.
						if (this._bookmarks.Root.Content.Count > 0)
						{
							foreach (Bookmark bookmark in this._bookmarks.Root.Content)
							{
								Destination destination = bookmark.Text.GetDestination();
								Infragistics.Documents.Reports.XPS.IBookmark xpsBookmark = xpsDocument.AddBookmark(
									destination.Page.AbsoluteIndex,
									destination.X,
									destination.Y,
									bookmark.GetTitle());
								this.BuildXPSBookmarks(bookmark.Content, xpsBookmark);
							}
						}

						foreach (ProjectionPage page in this._projection.Pages)
						{
							IXpsPage xpsPage = ((IXpsPageCollection)xpsDocument)[page.AbsoluteIndex];
							page.Draw(xpsPage.Graphics);
							xpsPage.Graphics.Flush();
						}

						xpsDocument.Generate(stream);
					}
					break;
				case FileFormat.PlainText:
					{
						Infragistics.Documents.Reports.Report.IO.PlainText.Writer writer = new Infragistics.Documents.Reports.Report.IO.PlainText.Writer(this);
						writer.Write(stream);
					}
					break;
			}
		}

		/// <summary>
		/// Forwards progress from the PDF or XPS document, with the inner document as sender.
		/// </summary>
		void DocumentReportPublishing(object sender, PublishProgressEventArgs e)
		{
			if (this.ReportPublishing != null)
				this.ReportPublishing(sender, e);
		}

		/// <summary>
		/// Saves the report document of the <see cref="Report"/> to the file, specified as a <paramref name="fileName"/>.
		/// </summary>
		/// <param name="fileName">The file into which the report document is to be saved.</param>
		public
		void Save(String fileName)
		{
			if (fileName == null)
			{
				throw new ArgumentNullException("fileName");
			}
			// A null encoding makes XmlTextWriter write UTF-8 without declaring the encoding in
			// the XML declaration.
			XmlTextWriter xw = new XmlTextWriter(fileName, null);
			this.Save(xw);
			xw.Close();
		}

		/// <summary>
		/// Saves the report document of the <see cref="Report"/> to the specified <see cref="Stream"/>.
		/// </summary>
		/// <param name="stream">The <see cref="Stream"/> into which the report document is to be saved.</param>
		public
		void Save(Stream stream)
		{
			if (stream == null)
			{
				throw new ArgumentNullException("stream");
			}
			XmlTextWriter xw = new XmlTextWriter(stream, null);
			this.Save(xw);
		}

		/// <summary>
		/// Saves the report document of the <see cref="Report"/> to the specified <see cref="TextWriter"/>.
		/// </summary>
		/// <param name="writer">The TextWriter into which the report document is to be saved.</param>
		public
		void Save(TextWriter writer)
		{
			if (writer == null)
			{
				throw new ArgumentNullException("writer");
			}
			XmlTextWriter xw = new XmlTextWriter(writer);
			this.Save(xw);
		}

		/// <summary>
		/// Saves the report document of the <see cref="Report"/> to the specified <see cref="XmlTextWriter"/>.
		/// </summary>
		/// <param name="writer">The XmlTextWriter into which the report document is to be saved.</param>
		public
		void Save(XmlTextWriter writer)
		{
			if (writer == null)
			{
				throw new ArgumentNullException("writer");
			}
			Infragistics.Documents.Reports.Report.IO.XML.Writer xmlWriter = new Infragistics.Documents.Reports.Report.IO.XML.Writer(this);
			xmlWriter.Write(writer);
		}

		#endregion Public Methods

		#region Internal Methods

		/// <summary>
		/// The same target is kept only once per name; the lists are created here on first use.
		/// </summary>
		internal
		void AddTarget(String name, ReportTarget target)
		{
			List<ReportTarget> l;

			if (!this._targets.ContainsKey(name))
			{
				l = new List<ReportTarget>();
				l.Add(target);
				this._targets.Add(name, l);
			}
			else
			{
				l = this._targets[name];

				if (!l.Contains(target))
				{
					this._targets[name].Add(target);
				}
			}
		}

		/// <summary>
		/// Returns null, not an empty list, when the name is unknown.
		/// </summary>
		internal
		List<ReportTarget> GetTarget(String name)
		{
			if (this._targets.ContainsKey(name))
			{
				return this._targets[name];
			}

			return null;
		}

		/// <summary>
		/// Lays the document out once and caches the projection; later calls reuse it until Reset
		/// clears _projection, so changes made to the model after a measure do not show until Reset
		/// is called. Headings are collected before layout because bookmarks, TOC and index entries
		/// are content that the sections then measure.
		/// </summary>
		internal
		Infragistics.Documents.Reports.Report.Projection.Projection Measure()
		{
			if (this._projection == null)
			{
				HeadingCollector collector = new HeadingCollector();

				this.Process(collector);
				this.BuildBookmarks(collector.Headings);

				if (this._toc != null)
				{
					this.BuildTOC(collector.Headings);
				}

				if (this._index != null)
				{
					this.BuildIndex();
				}

				this._projection = new Infragistics.Documents.Reports.Report.Projection.Projection();

				Int32 pageNumber = 0;
				Int32 lineNumber = 0;
				Boolean first = true;

				// Page and line numbers are chained across sections: each section starts from the
				// previous section's last number plus one unless its numbering sets Continue to
				// false. Example: section 1 ends on page 4, section 2 has no PageNumbering and
				// starts at 5, and section 3 with First = 1 and Continue = false restarts at 1.
				foreach (Section.Section section in this._sections)
				{
					// For the first section Continue has no effect; it starts at its own First
					// value, or at 1 when no numbering is set.
					if (first)
					{
						if (section.PageNumbering != null)
						{
							pageNumber = section.PageNumbering.First;
						}
						else
						{
							pageNumber = 1;
						}

						section.FirstPageNumber = pageNumber;

						if (section.LineNumbering != null)
						{
							lineNumber = section.LineNumbering.First;
						}
						else
						{
							lineNumber = 1;
						}

						section.FirstLineNumber = lineNumber;

						first = false;
					}
					else
					{
						if (section.PageNumbering != null)
						{
							if (section.PageNumbering.Continue)
							{
								section.FirstPageNumber = pageNumber;
							}
							else
							{
								section.FirstPageNumber = section.PageNumbering.First;
							}
						}
						else
						{
							section.FirstPageNumber = pageNumber;
						}

						if (section.LineNumbering != null)
						{
							if (section.LineNumbering.Continue)
							{
								section.FirstLineNumber = lineNumber;
							}
							else
							{
								section.FirstLineNumber = section.LineNumbering.First;
							}
						}
						else
						{
							section.FirstLineNumber = lineNumber;
						}
					}

					// Each section gets a fresh VirtualGraphics, but all of them share the
					// report's TrueType font cache.
					section.Measure(this._projection, new VirtualGraphics(
						this._ttFonts));

					// This is read after Measure, so it depends on the section setting
					// LastPageNumber and LastLineNumber while it is measured.
					pageNumber = section.LastPageNumber + 1;
					lineNumber = section.LastLineNumber + 1;
				}
			}
			// This runs on every call, including when the cached projection is returned, so
			// RemoveDuplicateTargets must be harmless to repeat.
			if (this._index != null)
			{
				this._index.RemoveDuplicateTargets();
			}
			return this._projection;
		}

		internal
		void Process(Visitor visitor)
		{
			visitor.Process(this);

			foreach (Section.Section section in this._sections)
			{
				section.Process(visitor);
			}

			visitor.Exit(this);
		}

		#endregion Internal Methods

		#region Private Methods

		/// <summary>
		/// Turns the flat, ordered heading list into a tree. lastLevel is the depth of the current
		/// node. Headings deeper than the configured bookmark levels are skipped. Example: levels
		/// 1,2,2,1 give two root children, and the first of them has two children.
		/// </summary>
		private
		void BuildBookmarks(HeadingCollection headings)
		{
			this._bookmarks.Root = new Bookmark();

			Bookmark bookmark = this._bookmarks.Root;

			Int32 lastLevel = 0;
			foreach (Heading heading in headings)
			{
				
				if (heading.Level <= this._bookmarks.Levels.Count)
				{
					// This climbs back up to the parent of the new heading's level. The loop only
					// climbs and never descends, so a heading that skips a level (1 then 3) is
					// added one level below the current node, with the style for level 3.
					for (; lastLevel > (heading.Level - 1); lastLevel--)
					{
						bookmark = bookmark.Parent;
					}

					bookmark = bookmark.AddBookmark(
						this._bookmarks.Levels[heading.Level - 1],
						heading.Text);

					lastLevel++;
				}
			}
		}

		/// <summary>
		/// Builds index entries from target captions, where ':' separates levels. Example:
		/// "Fruit:Apple" gives entry "Fruit" at level 1 and "Fruit:Apple" at level 2, and only the
		/// last part gets the target. The dictionary key is the full path, so entries for the same
		/// path are merged.
		/// </summary>
		private
		void BuildIndex()
		{
			Dictionary<String, Infragistics.Documents.Reports.Report.Index.Entry> dict = new Dictionary<String, Infragistics.Documents.Reports.Report.Index.Entry>(100);

			foreach (KeyValuePair<String, List<ReportTarget>> pair in this._targets)
			{
				// List<ReportTarget>
				List<ReportTarget> values = pair.Value;

				foreach (ReportTarget value in values)
				{
					if (!String.IsNullOrEmpty(value.Caption))
					{
						// CharBuffer
						CharBuffer path = new CharBuffer();
						// CharBuffer
						CharBuffer buffer = new CharBuffer();
						// Int32
						Int32 level = 1;

						foreach (Char c in value.Caption)
						{
							// Char
							if (c == ':')
							{
								
								// Empty segments (a leading or doubled ':') are dropped without
								// adding to the path or raising the level, so "a::b" gives the key
								// "a:b".
								if (buffer.Count > 0)
								{
									// String
									String s = path.ToString();

									if (!dict.ContainsKey(s))
									{
										dict.Add(s, new Infragistics.Documents.Reports.Report.Index.Entry(s, buffer.ToString(), level));
									}

									path.Add(c);
									buffer.Clear();
									level++;
								}
							}
							else
							{
								path.Add(c);
								buffer.Add(c);
							}
						}
						// Any text after the last ':' becomes the leaf that owns the target. A
						// caption that ends in ':' attaches its target nowhere.
						if (buffer.Count > 0)
						{
							// String
							String s = path.ToString();

							if (!dict.ContainsKey(s))
							{
								dict.Add(s, new Infragistics.Documents.Reports.Report.Index.Entry(s, buffer.ToString(), level));
							}

							dict[s].Targets.Add(value);
						}
					}
				}
			}
			// List<Entry>
			List<Infragistics.Documents.Reports.Report.Index.Entry> list = new List<Infragistics.Documents.Reports.Report.Index.Entry>();

			foreach (KeyValuePair<String, Infragistics.Documents.Reports.Report.Index.Entry> pair in dict)
			{
				list.Add(pair.Value);
			}

			// Sorting must come before the marker pass, since a marker is only emitted when the
			// first letter changes from one entry to the next.
			list.Sort(new EntryComparer());
			// Char
			Char marker = (Char)32;

			foreach (Infragistics.Documents.Reports.Report.Index.Entry entry in list)
			{
				// Entries deeper than the configured index levels are left out, but their parents
				// still show.
				if (entry.Level <= this._index.Levels.Count)
				{
					// Char
					Char c = Char.ToUpper(entry.Path[0]);

					// Every path that does not start with A–Z falls under a single '#' marker.
					if ((c < 'A') || (c > 'Z'))
					{
						c = '#';
					}

					if (marker != c)
					{
						marker = c;
						this._index.AddMarker(marker);
					}

					this._index.AddItem(
						this._index.Levels[entry.Level - 1],
						entry.Caption,
						entry.Targets);
				}
			}
		}

		private
		void BuildPDFBookmarks(BookmarkCollection content, Infragistics.Documents.Reports.PDF.IBookmark pdfBookmark)
		{
			foreach (Bookmark bookmark in content)
			{
				Destination destination = bookmark.Text.GetDestination();
				Infragistics.Documents.Reports.PDF.IBookmark newBookmark = pdfBookmark.AddBookmark(
					destination.Page.AbsoluteIndex,
					destination.X,
					destination.Y,
					bookmark.GetTitle(),
					bookmark.Level.Opened);
				this.BuildPDFBookmarks(bookmark.Content, newBookmark);
			}
		}

		private
		void BuildTOC(HeadingCollection headings)
		{
			foreach (Heading heading in headings)
			{
				if (heading.Level <= this._toc.Levels.Count)
				{
					this._toc.AddItem(
						this._toc.Levels[heading.Level - 1],
						heading.Text);
				}
			}
		}

		private
		void BuildXPSBookmarks(BookmarkCollection content, Infragistics.Documents.Reports.XPS.IBookmark xpsBookmark)
		{
			foreach (Bookmark bookmark in content)
			{
				Destination destination = bookmark.Text.GetDestination();
				Infragistics.Documents.Reports.XPS.IBookmark newBookmark = xpsBookmark.AddBookmark(
					destination.Page.AbsoluteIndex,
					destination.X,
					destination.Y,
					bookmark.GetTitle());
				this.BuildXPSBookmarks(bookmark.Content, newBookmark);
			}
		}
		#endregion Private Methods
	}
}
