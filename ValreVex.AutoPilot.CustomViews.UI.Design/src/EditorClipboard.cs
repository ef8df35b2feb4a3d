/*
 * Moves designer components and pictures between the editor and the system clipboard. Components
 * are written as XML bytes through ContentObject under a "<form version='1' />" root and read back
 * the same way, so the two GetData overloads must stay in step. IsCustomViewControl and IsBitmap
 * test for the two formats the constructor registers. GetImage turns a clipboard bitmap into a new
 * Image through a GDI handle.
 */
namespace ValreVex.AutoPilot.CustomViews.UI.Design
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Drawing;
    using System.IO;
    using System.Runtime.InteropServices;
    using System.Xml;

    using System.Windows.Forms;

    using ValreVex.Core.UI.Design;

    public class EditorClipboard : EditorClipboardBase
    {
        public override string ClipboardID
        {
            get
            {
                // This string is the CV4 clipboard mime-type id.
                return "CustomViewClipboardID";
            }
        }

        public EditorClipboard()
        {
            // Registers the custom format and bitmaps, which are the formats IsCustomViewControl
            // and IsBitmap test for.
            SupportedFormatIDs.Add(ClipboardID);
            SupportedFormatIDs.Add(DataFormats.Bitmap);
        }

        public bool IsBitmap()
        {
            bool result = false;
            // IsEmpty is checked first, so an empty clipboard gives false without asking the data
            // object about a format.
            if (!IsEmpty)
            {
                result = (Clipboard.GetDataObject().GetDataPresent(DataFormats.Bitmap));
            }
            return result;
        }

        public bool IsCustomViewControl()
        {
            bool result = false;
            if (!IsEmpty)
            {
                result = Clipboard.GetDataObject().GetDataPresent(this.ClipboardID);
            }
            return result;
        }

        /// <summary>
        /// Gives null when there are no bytes; otherwise parses them as XML and decodes the
        /// components that ContentObject reads from the root element.
        /// </summary>
        protected override IEnumerable<IComponent> GetData(byte[] data)
        {
            IEnumerable<IComponent> components = null;

            if (data != null)
            {
                using (MemoryStream stream = new MemoryStream(data, false))
                {
                    XmlDocument xmlContent = new XmlDocument();
                    // A null resolver keeps the parser from fetching external resources named in
                    // the pasted XML.
                    xmlContent.XmlResolver = null;
                    xmlContent.Load(stream);

                    ContentObject co = new ContentObject();
                    co.LoadFromXml(xmlContent.DocumentElement);

                    components = co.DecodeComponents();
                }
            }
            return components;
        }

        protected override byte[] GetData(ICollection<IComponent> components)
        {
            ContentObject co = new ContentObject();

            co.EncodeComponents(components);

            XmlDocument xmlContent = new XmlDocument();
            // Uses the same root element as the editor's Save, so clipboard bytes and saved forms
            // share one shape.
            xmlContent.LoadXml("<form version='1' />");
            co.SaveToXml(xmlContent.DocumentElement);

            using (MemoryStream stream = new MemoryStream())
            {
                xmlContent.Save(stream);

                return stream.ToArray();
            }
        }

        public Image GetImage()
        {
            Image image = null;

            IDataObject clipboardData = Clipboard.GetDataObject();
            if (clipboardData != null)
            {
                Bitmap bitmap = clipboardData.GetData(DataFormats.Bitmap) as Bitmap;
                if (bitmap != null)
                {
                    // Disposes the clipboard bitmap once the new image has been built from it.
                    using (bitmap)
                    {
                        try
                        {
                            IntPtr hBitmap = bitmap.GetHbitmap();
                            // The finally frees the handle from GetHbitmap even when FromHbitmap
                            // throws.
                            try
                            {
                                image = Image.FromHbitmap(hBitmap);
                            }
                            finally
                            {
                                DeleteObject(hBitmap);
                            }
                        }
                        catch { }
                    }
                }
            }

            // Stays null when the clipboard has no bitmap or the conversion throws.
            return image;
        }

        /// <summary>
        /// GDI handles from GetHbitmap are not freed by the Bitmap, so they are released through
        /// this call.
        /// </summary>
        [DllImport("gdi32.dll")]
        [return: MarshalAs(UnmanagedType.Bool)]
        private static extern bool DeleteObject(IntPtr hObject);

    }
}
