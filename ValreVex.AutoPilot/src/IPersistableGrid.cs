/*
 * Contract for saving an object to a stream as XML and loading it back.
 */
using System.IO;

namespace ValreVex.AutoPilot
{
    public interface IPersistableGrid
    {
        void SaveAsXml(Stream stream);
        void LoadFromXml(Stream stream);
    }
}
