using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;

using ValreVex.Core.UI.Design;

namespace ValreVex.Core.UI.Design
{
    /// <summary>
    /// Defines the ValreVex editor clipboard base class.
    /// </summary>
    public abstract class EditorClipboardBase : IEditorClipboard
    {
        /// <summary>
        /// Gets the ID of the clipboard.
        /// </summary>
        /// <value>The ID of the clipboard.</value>
        public abstract string ClipboardID { get; }

        /// <summary>
        /// Gets a value indicating whether the clipboard is empty (contains no compatible data).
        /// </summary>
        /// <value>
        /// 	<c>true</c> if this instance is empty; otherwise, <c>false</c>.
        /// </value>
        public bool IsEmpty
        {
            get
            {
                try
                {
                    // Any failure reading the clipboard, such as another process holding it open,
                    // is reported as empty instead of thrown. While SupportedFormatIDs is empty,
                    // this is always true.
                    return !SupportedDataPresent(Clipboard.GetDataObject());
                }
                catch (Exception)
                {
                    return true;
                }
            }
        }

        /// <summary>
        /// Gets the data from the specified byte array.
        /// </summary>
        /// <param name="data">A byte array representing the control to deserialize.</param>
        /// <returns>
        /// The <see cref="IComponent"/>'s that were deserialized.
        /// </returns>
        protected abstract IEnumerable<IComponent> GetData(byte[] data);

        /// <summary>
        /// Gets a byte array that represents the specified components.
        /// </summary>
        /// <param name="components">The <see cref="IComponent"/>'s to serialize.</param>
        /// <returns>A byte array representing the serialized <see cref="IComponent"/>.</returns>
        protected abstract byte[] GetData(ICollection<IComponent> components);

        /// <summary>
        /// Gets a list of supported clipboard format identifiers.
        /// </summary>
        /// <value>A list of supported clipboard format identifiers.</value>
        public IList<string> SupportedFormatIDs { get; protected set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="EditorClipboardBase"/> class.
        /// </summary>
        protected EditorClipboardBase()
        {
            // Starts empty and derived classes fill it. GetData() reads only ClipboardID, so that
            // ID needs to be listed here or IsEmpty and a paste can disagree.
            SupportedFormatIDs = new List<string>();
        }

        /// <summary>
        /// Determines if the supported data is present in the specified <see cref="IDataObject"/>.
        /// </summary>
        /// <param name="dataObject">An <see cref="IDataObject"/> that represents the Windows clipboard.</param>
        /// <returns>
        /// <c>true</c> if supported data is preset; otherwise, <c>false</c>.
        /// </returns>
        protected bool SupportedDataPresent(IDataObject dataObject)
        {
            bool supportedDataPresent = false;

            if (dataObject != null)
            {
                // One listed format is enough, and a null data object counts as having no
                // supported data.
                foreach (string format in SupportedFormatIDs)
                {
                    if (dataObject.GetDataPresent(format))
                    {
                        supportedDataPresent = true;
                        break;
                    }
                }
            }

            return supportedDataPresent;
        }

        /// <summary>
        /// Gets the data from the clipboard.
        /// </summary>
        public IEnumerable<IComponent> GetData()
        {
            IEnumerable<IComponent> list = null;
            // Unlike IsEmpty, exceptions from clipboard access propagate here. The result is null
            // when nothing is stored under ClipboardID or the stored data is not a byte array.
            // Automatic conversion is off, so only that exact format is read.
            IDataObject data = Clipboard.GetDataObject();

            if (data != null)
            {
                byte[] buffer = data.GetData(ClipboardID, false) as byte[];

                if (buffer != null)
                {
                    list = GetData(buffer);
                }
            }

            return list;
        }

        /// <summary>
        /// Sets the specified components to the clipboard.
        /// </summary>
        /// <param name="components">The components.</param>
        public void SetData(ICollection<IComponent> components)
        {
            byte[] buffer = GetData(components);
            // A null serialization is stored as a zero-length array, so the format is still placed
            // and GetData(byte[]) must accept an empty buffer. Passing true keeps the data on the
            // clipboard after the application exits.
            Clipboard.SetDataObject(new DataObject(ClipboardID, (buffer != null) ? buffer : new byte[0]), true);
        }
    }
}
