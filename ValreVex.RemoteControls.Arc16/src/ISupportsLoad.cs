/*
 * Restores an object's state from an XPath-navigable XML node.
 */
using System.Xml.XPath;

namespace ValreVex.RemoteControls.Arc16
{
    public interface ISupportsLoad
    {
        void Load(IXPathNavigable xml);
    }
}
