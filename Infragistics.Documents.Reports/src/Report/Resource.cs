/*
 * Pairs a resource type and an integer id with a memory stream holding the resource data; all
 * three are set once in the constructor and exposed through getters only.
 */
namespace Infragistics.Documents.Reports.Report
{
    using System.IO;

    internal class Resource
    {
        private ResourceType _type;
        private int _id;
        private MemoryStream _stream;

        public Resource(ResourceType type, int id, MemoryStream stream)
        {
            this._type = type;
            this._id = id;
            this._stream = stream;
            return;
        }

        public int Id
        {
            get
            {
                return this._id;
            }
        }

        /// <summary>
        /// Returns the same stream object passed to the constructor, so every caller shares one
        /// stream and one read or write position.
        /// </summary>
        public MemoryStream Stream
        {
            get
            {
                return this._stream;
            }
        }

        public ResourceType Type
        {
            get
            {
                return this._type;
            }
        }
    }
}
