using System;
using System.IO;
using System.Net;

namespace Infragistics.Documents.Reports.Graphics
{
	/// <summary>
	/// Represents the metafile preferences.
	/// </summary>
	public class MetafilePreferences
	{
		#region Members

		private string _location;
		private bool _embed;

		#endregion // Members

		#region Properties

		/// <summary>
		/// Gets or sets a value which indicates whether to embed the metafile into the document.
		/// </summary>
		public bool Embed
		{
			get { return _embed;  }
			set { _embed = value; }
		}

		/// <summary>
		/// Gets or sets the location of the metafile.
		/// </summary>
		public string Location
		{
			get { return _location;  }
			set { _location = value; }
		}
		#endregion // Properties
	}

	/// <summary>
	/// Represents a metafile image.
	/// </summary>
	public class Metafile
	{
		#region Members

		[CLSCompliant(false)]
		protected MemoryStream _stream;
		[CLSCompliant(false)]
		protected MetafilePreferences _preferences;

		#endregion // Members


		#region Constructor

		/// <summary>
		/// Initializes a new instance of the <b>Metafile</b> class.
		/// </summary>
		protected Metafile()
		{
		}

		/// <summary>
		/// Initializes a new instance of the <b>Metafile</b> class.
		/// </summary>
		/// <param name="source">Location of the metaifle.</param>
		public Metafile(string source)
		{
			if (source == null)
				throw new ArgumentNullException("source");

			byte[] buffer;
			if (source.StartsWith("http://") || source.StartsWith("https://"))
			{
				WebClient wc = new WebClient();
				buffer = wc.DownloadData(source);
			}
			else
			{
				FileStream fs = new FileStream(source, FileMode.Open, FileAccess.Read, FileShare.Read);
				// A file above int.MaxValue bytes is not supported by this cast.
				int count = (int)fs.Length;
				buffer = new byte[count];
				// A single Read may return fewer bytes than the file length, leaving a zero tail.
				fs.Read(buffer, 0, count);
				fs.Close();
			}

			// Data from a path keeps the path in Location and leaves Embed false.
			_stream = new MemoryStream(buffer);    
			_preferences = new MetafilePreferences();
			_preferences.Location = source;
		}

		/// <summary>
		/// Initializes a new instance of the <b>Metafile</b> class.
		/// </summary>
		/// <param name="stream">A <b>Stream</b> object that contains a metafile data.</param>
		public Metafile(Stream stream)
		{
			if (stream == null)
				throw new ArgumentNullException("stream");

			int count = (int)stream.Length;
			byte[] buffer = new byte[count];
			// Reads from position 0 whatever the caller's position, and leaves the stream's
			// position moved.
			stream.Position = 0;
			stream.Read(buffer, 0, count);
			_stream = new MemoryStream(buffer);
			_preferences = new MetafilePreferences();
			// Stream data has no location, so it is marked for embedding.
			_preferences.Embed = true;
		}
		#endregion // Constructor

		#region Properties

		/// <summary>
		/// Gets metafile preferences.
		/// </summary>
		public MetafilePreferences Preferences
		{
			get { return _preferences; }
		}
		#endregion // Properties

		#region Methods

		/// <summary>
		/// Returns the shared stream itself, so its position may change under later readers.
		/// </summary>
		internal MemoryStream ToStream()
		{
			return _stream;
		}

		/// <summary>
		/// Returns dimensions of the metafile image.
		/// </summary>
		public Size GetSize()
		{
			// Each call builds a new reader over the same stream.
			Infragistics.Documents.Reports.WMF.Metafile metafile = new Infragistics.Documents.Reports.WMF.Metafile(_stream);
			return metafile.GetSize();
		}

		/// <summary>
		/// Plays a metafile.
		/// </summary>
		/// <param name="graphics">Graphics object used for drawing.</param>
		/// <param name="x">The x-coordinate of the upper-left corner of the drawing image.</param>
		/// <param name="y">The y-coordinate of the upper-left corner of the drawing image.</param>
		/// <param name="scale">Image scale factor.</param>
		public void Playback(IGraphics graphics, float x, float y, float scale)
		{
			Playback(graphics, x, y, scale, null);
		}

		/// <summary>
		/// Plays a metafile.
		/// </summary>
		/// <param name="graphics">Graphics object used for drawing.</param>
		/// <param name="x">The x-coordinate of the upper-left corner of the drawing image.</param>
		/// <param name="y">The y-coordinate of the upper-left corner of the drawing image.</param>
		/// <param name="scale">Image scale factor.</param>
		/// <param name="fontMapper">Font mapper used to resolve fonts.</param>
		public void Playback(IGraphics graphics, float x, float y, float scale, IFontMapper fontMapper)
		{
			Infragistics.Documents.Reports.WMF.Metafile metafile = new Infragistics.Documents.Reports.WMF.Metafile(_stream);
			metafile.Playback(graphics, x, y, scale, fontMapper);
		}
		#endregion // Methods
	}
}
