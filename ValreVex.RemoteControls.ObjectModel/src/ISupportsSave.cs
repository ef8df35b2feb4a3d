/*
 * An object that writes its own state to an XmlWriter.
 */
using System.Xml;

namespace ValreVex.RemoteControls.ObjectModel
{
    public interface ISupportsSave
    {
        void Save(XmlWriter xml);
    }
}
