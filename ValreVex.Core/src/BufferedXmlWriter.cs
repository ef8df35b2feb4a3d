using System;
using System.IO;
using System.Threading;
using System.Xml;

namespace ValreVex.Core
{
    /// <summary>
    /// Custom XmlWriter that allows you to save the last good version of a file.
    /// </summary>
    /// <remarks>
    /// It is not uncommon for a file to be being written out when Windows is
    /// shut down, which can result in a corrupted XML file.  This is exceptionally
    /// problematic for any configuration data, as this loss of data can prevent
    /// configuration files from being read in and keep the program from starting up.
    /// </remarks>
    public sealed class BufferedXmlWriter : XmlWriter
    {
        /// <summary>
        /// All XML is held in memory until Save, so nothing touches the disk while the document is
        /// still being built.
        /// </summary>
        private readonly MemoryStream m_memoryStream;
        private readonly XmlWriter m_xmlWriter;
        private bool m_saved;

        /// <summary>
        /// Initializes a new instance of the <see cref="BufferedXmlWriter"/> class.
        /// </summary>
        public BufferedXmlWriter()
            : base()
        {
            this.m_memoryStream = new MemoryStream();

            XmlWriterSettings settings = new XmlWriterSettings();
            settings.Indent = true;
            // The inner writer opens the document itself, and the public WriteStartDocument and
            // WriteEndDocument overrides do nothing, so callers cannot open or close it twice.
            this.m_xmlWriter = XmlWriter.Create(this.m_memoryStream, settings);
            this.m_xmlWriter.WriteStartDocument();
        }

        /// <summary>
        /// Save the buffered XML out to a specific file path.
        /// </summary>
        /// <param name="path">The path of the XML file.</param>
        /// <remarks>
        /// When the XML file is currently being written, the original is
        /// saved with a file extension of ".backup".
        /// </remarks>
        /// <returns>The XML data as a binary array.</returns>
        public byte[] Save(string path)
        {
            if (this.m_saved)
            {
                throw new InvalidOperationException("File already saved.");
            }
            // The flag is set before the argument check, so a call with a null path still uses up
            // the single Save this writer allows.
            this.m_saved = true;
            if (path == null)
            {
                throw new ArgumentNullException("path");
            }
            // The document is closed here because the public WriteEndDocument override is empty.
            this.m_xmlWriter.WriteEndDocument();
            this.Flush();

            try
            {
                var stream = m_memoryStream.ToArray();
                // A leading zero byte is rejected, since XML that starts with a null should never
                // reach the target file.
                if (stream[0] == 0)
                {
                    throw new InvalidDataException("XML data started with a null");
                }
                bool saved = false;
                int i = 0;
                // Each try writes the file and then parses it back; any failure waits 100 ms and
                // tries again, and the exception is rethrown once the counter passes 20.
                while (!saved)
                {
                    try
                    {
                        WriteFileWithBackup(path, stream);
                        VerifyXmlFile(path);
                        saved = true;
                    }
                    catch (Exception)
                    {
                        if (i++ > 20)
                        {
                            throw;
                        }
                        saved = false;
                        Thread.Sleep(100);
                    }
                }
                return stream;
            }
            catch (IOException)
            {
                throw;
            }
            catch (Exception ex)
            {
                // Every failure reaches the caller as an IOException, with non-IO errors wrapped
                // inside it.
                throw new IOException("Unable to write to file.", ex);
            }
        }

        void VerifyXmlFile(string path)
        {
            XmlDocument settings = new XmlDocument();
            bool saved = false;
            int i = 0;
            while (!saved)
            {
                try
                {
                    // Parsing the file that was just written shows it holds well-formed XML.
                    settings.Load(path);
                    saved = true;
                }
                catch (IOException)
                {
                    if ((++i) > 20)
                    {
                        throw;
                    }
                    saved = false;
                    Thread.Sleep(100);
                }
            }
        }

        /// <summary>
        /// Write byte[] to a file, backing up the originally if it already exists
        /// in case the writing process is interrupted.
        /// </summary>
        /// <param name="path"></param>
        /// <param name="data"></param>
        public static void WriteFileWithBackup(string path, byte[] data)
        {
            string backup = path + ".backup";
            //File.Replace needs an existing destination, so create it first if missing.
            if (!File.Exists(path))
            {
                // Used only on the first save; WriteThrough asks the OS to write past its cache.
                using (FileStream originalSettings = File.Create(path, 4096, FileOptions.WriteThrough))
                {
                    originalSettings.Write(data, 0, data.Length);
                    originalSettings.Flush();
                }
            }
            //Write the new data to a temporary location, then replace
            //the original with it while keeping the original as a backup.
            string temp = path + ".tmp";
            File.WriteAllBytes(temp, data);
            // File.Replace swaps the temp file into place and moves the old file to the .backup
            // path, which gives a last good copy if a later write is cut short.
            File.Replace(temp, path, backup);
        }

        /// <inheritdoc/>
        protected override void Dispose(bool disposing)
        {
            // The base is disposed first and the inner writer after the stream it writes to.
            base.Dispose(disposing);

            if (disposing)
            {
                this.m_memoryStream.Dispose();
                this.m_xmlWriter.Dispose();
            }
        }

        /// <inheritdoc/>
        public override void Close()
        {
            // Close reaches only the inner writer, and the memory stream stays open.
            this.m_xmlWriter.Close();
        }

        /// <inheritdoc/>
        public override void Flush()
        {
            this.m_xmlWriter.Flush();
        }

        /// <inheritdoc/>
        public override string LookupPrefix(string ns)
        {
            return this.m_xmlWriter.LookupPrefix(ns);
        }

        /// <inheritdoc/>
        public override void WriteBase64(byte[] buffer, int index, int count)
        {
            this.m_xmlWriter.WriteBase64(buffer, index, count);
        }

        /// <inheritdoc/>
        public override void WriteCData(string text)
        {
            this.m_xmlWriter.WriteCData(text);
        }

        /// <inheritdoc/>
        public override void WriteCharEntity(char ch)
        {
            this.m_xmlWriter.WriteCharEntity(ch);
        }

        /// <inheritdoc/>
        public override void WriteChars(char[] buffer, int index, int count)
        {
            this.m_xmlWriter.WriteChars(buffer, index, count);
        }

        /// <inheritdoc/>
        public override void WriteComment(string text)
        {
            this.m_xmlWriter.WriteComment(text);
        }

        /// <inheritdoc/>
        public override void WriteDocType(string name, string pubid, string sysid, string subset)
        {
            this.m_xmlWriter.WriteDocType(name, pubid, sysid, subset);
        }

        /// <inheritdoc/>
        public override void WriteEndAttribute()
        {
            this.m_xmlWriter.WriteEndAttribute();
        }

        /// <inheritdoc/>
        public override void WriteEndDocument()
        {
        }

        /// <inheritdoc/>
        public override void WriteEndElement()
        {
            this.m_xmlWriter.WriteEndElement();
        }

        /// <inheritdoc/>
        public override void WriteEntityRef(string name)
        {
            this.m_xmlWriter.WriteEntityRef(name);
        }

        /// <inheritdoc/>
        public override void WriteFullEndElement()
        {
            this.m_xmlWriter.WriteFullEndElement();
        }

        /// <inheritdoc/>
        public override void WriteProcessingInstruction(string name, string text)
        {
            this.m_xmlWriter.WriteProcessingInstruction(name, text);
        }

        /// <inheritdoc/>
        public override void WriteRaw(string data)
        {
            this.m_xmlWriter.WriteRaw(data);
        }

        /// <inheritdoc/>
        public override void WriteRaw(char[] buffer, int index, int count)
        {
            this.m_xmlWriter.WriteRaw(buffer, index, count);
        }

        /// <inheritdoc/>
        public override void WriteStartAttribute(string prefix, string localName, string ns)
        {
            this.m_xmlWriter.WriteStartAttribute(prefix, localName, ns);
        }

        /// <inheritdoc/>
        public override void WriteStartDocument(bool standalone)
        {
        }

        /// <inheritdoc/>
        public override void WriteStartDocument()
        {
        }

        /// <inheritdoc/>
        public override void WriteStartElement(string prefix, string localName, string ns)
        {
            this.m_xmlWriter.WriteStartElement(prefix, localName, ns);
        }

        /// <inheritdoc/>
        public override WriteState WriteState
        {
            get { return this.m_xmlWriter.WriteState; }
        }

        /// <inheritdoc/>
        public override void WriteString(string text)
        {
            this.m_xmlWriter.WriteString(text);
        }

        /// <inheritdoc/>
        public override void WriteSurrogateCharEntity(char lowChar, char highChar)
        {
            this.m_xmlWriter.WriteSurrogateCharEntity(lowChar, highChar);
        }

        /// <inheritdoc/>
        public override void WriteWhitespace(string ws)
        {
            this.m_xmlWriter.WriteWhitespace(ws);
        }
    }
}
