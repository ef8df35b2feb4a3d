using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Windows.Forms;
using System.Xml;

namespace ValreVex.AutoPilot.CustomViews
{
	/// <summary>
	/// Base class for all custom view storage providers.
	/// </summary>
	public abstract class CustomViewStorage
	{
		private static Hashtable s_storages;
		private static TripleDesStorage s_tripleDesStorage;
		private static PlainTextStorage s_plainTextStorage;

		/// <summary>
		/// Providers are registered by Id, and Load picks one from the 16-byte preamble. Each Id
		/// must be distinct and must not change, or files written with it stop loading.
		/// </summary>
		static CustomViewStorage()
		{
			s_storages = new Hashtable();
			s_tripleDesStorage = new TripleDesStorage();
			s_plainTextStorage = new PlainTextStorage();

			s_storages[TripleDesStorage.Id] = TripleDesStorage;
			s_storages[PlainTextStorage.Id] = PlainTextStorage;
		}

		/// <summary>
		/// Return the storage for triple des encrypted storage.
		/// </summary>
		public static TripleDesStorage TripleDesStorage
		{
			get
			{
				return (s_tripleDesStorage);
			}
		}
		/// <summary>
		/// Return the storage for plain text storage.
		/// </summary>
		public static PlainTextStorage PlainTextStorage
		{
			get
			{
				return (s_plainTextStorage);
			}
		}

		/// <summary>
		/// Return the default storage provider.  Which right now is <see cref="PlainTextStorage" />.
		/// </summary>
		public static CustomViewStorage DefaultStorage
		{
			get
			{
				// Files are written in plain text unless a caller picks another provider.
				return (PlainTextStorage);
			}
		}

		/// <summary>
		/// Load a <see cref="XmlDocument" /> from a path using the standard file storage formats.
		/// </summary>
		/// <param name="path">Path to load.</param>
		/// <returns>Loaded XML document content.</returns>
		public static XmlDocument Load(string path)
		{
			// The whole file is read into memory before the preamble is checked.
			return (Load(File.ReadAllBytes(path)));
		}

		/// <summary>
		/// Load a <see cref="XmlDocument" /> from a stream using the standard file storage formats.
		/// </summary>
		/// <param name="stream">Stream to load.</param>
		/// <returns>Loaded XML document content.</returns>
		public static XmlDocument Load(Stream stream)
		{
			// The stream must be positioned at the start of the preamble. The chosen provider
			// reads the rest from where the id ends.
			Guid id = ReadPreamble(stream);
			CustomViewStorage storage = s_storages[id] as CustomViewStorage;
			if (storage == null)
			{
				throw new FileLoadException("Unknown storage format. Id: " + id);
			}
			return (storage.ReadInternal(stream));
		}

		/// <summary>
		/// Load a <see cref="XmlDocument" /> from a buffer using the standard file storage formats.
		/// </summary>
		/// <param name="buffer">Buffer to load.</param>
		/// <returns>Loaded XML document content.</returns>
		public static XmlDocument Load(byte[] buffer)
		{
			using (MemoryStream stream = new MemoryStream(buffer))
			{
				return (Load(stream));
			}
		}

		/// <summary>
		/// Read a <see cref="XmlDocument" /> from the stream.
		/// </summary>
		/// <param name="stream">Stream to read from.</param>
		/// <returns>Loaded <see cref="XmlDocument" /></returns>
		public XmlDocument Read(Stream stream)
		{
			// Unlike Load, this requires the preamble to name this provider and never falls back
			// to another.
			if (ReadPreamble(stream) != Id)
			{
				throw new FileLoadException("Wrong format id for this provider");
			}
			return (ReadInternal(stream));
		}

		/// <summary>
		/// Write an <see cref="XmlDocument" /> to a file.
		/// </summary>
		/// <param name="content">Content to write to a file.</param>
		/// <param name="path">Path to write.</param>
		public void Write(XmlDocument content, string path)
		{
			try
			{
				// Writing to memory first means a failure while producing the content leaves any
				// existing file untouched.
				using (MemoryStream buffer = new MemoryStream())
				{
					Write(content, buffer);

					File.WriteAllBytes(path, buffer.ToArray());
				}
			}
			catch (Exception)
			{
				// Errors are shown to the user and not rethrown, so callers cannot tell the save
				// failed.
				MessageBox.Show("Unable to save file: " + path);
			}
		}

		/// <summary>
		/// Write an <see cref="XmlDocument" /> to a byte array.
		/// </summary>
		/// <param name="content">Content to write to a byte array.</param>
		/// <returns>Byte array of contents.</returns>
		public byte[] Write(XmlDocument content)
		{
			using (MemoryStream buffer = new MemoryStream())
			{
				Write(content, buffer);
				return (buffer.ToArray());
			}
		}

		/// <summary>
		/// Read an <see cref="XmlDocument" /> from a file by looking up the provider and having it
		/// read the file.
		/// </summary>
		/// <param name="path">Path to read.</param>
		/// <returns>Read <see cref="XmlDocument" /></returns>
		public XmlDocument Read(string path)
		{
			using (MemoryStream stream = new MemoryStream(File.ReadAllBytes(path)))
			{
				return (Read(stream));
			}
		}

		/// <summary>
		/// Id of the storage provider.
		/// </summary>
		public abstract Guid Id { get; }

		private static Guid ReadPreamble(Stream stream)
		{
			try
			{
				byte[] id = new byte[16];
				// Read may return fewer than 16 bytes; the unread bytes stay zero and the
				// resulting id is looked up as is.
				stream.Read(id, 0, id.Length);
				return (new Guid(id));
			}
			catch (IOException)
			{
				// Easier this way.
				return (Guid.Empty);
			}
		}

		/// <summary>
		/// Load components from a xml content.
		/// </summary>
		/// <param name="xmlContent">Content to load.</param>
		/// <returns>List of loaded components.</returns>
		public static IEnumerable<IComponent> LoadComponents(XmlDocument xmlContent)
		{
			return (LoadComponents(xmlContent, true));
		}

		/// <summary>
		/// Load components from a xml content.
		/// </summary>
		/// <param name="xmlContent">Content to load.</param>
		/// <param name="addControls">Flag indicating if controls should be added</param>
		/// <returns>List of loaded components.</returns>
		public static IEnumerable<IComponent> LoadComponents(XmlDocument xmlContent, bool addControls)
		{
			ContentObject content = new ContentObject();
			// The document element is the parent that holds the code and resources elements.
			content.LoadFromXml(xmlContent.DocumentElement);
			return (content.DecodeComponents(addControls));
		}

		/// <summary>
		/// Internal reading of the <see cref="XmlDocument" /> from the stream.
		/// </summary>
		/// <param name="stream">Stream to read from.</param>
		/// <returns>Read <see cref="XmlDocument" /></returns>
		protected abstract XmlDocument ReadInternal(Stream stream);

		/// <summary>
		/// Write an <see cref="XmlDocument" /> to the stream.
		/// </summary>
		/// <param name="content">Content to write to the stream.</param>
		/// <param name="stream">Stream to write to.</param>
		public abstract void Write(XmlDocument content, Stream stream);
	}
}
