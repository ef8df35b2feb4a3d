using System.Linq;
using System.Xml;

using ValreVex.AutoPilot.CustomViews;
using ValreVex.Core.UI.Design.Undo;
using System.ComponentModel;
using ValreVex.Core.UI.Design;

namespace ValreVex.AutoPilot.CustomViews.UI.Design
{
    /// <summary>
    /// Undoes a delete by re-creating the component from an XML snapshot. The snapshot is taken
    /// when the action is constructed, so it holds the state at that moment.
    /// </summary>
    public class UndoableDelete : UndoableDeleteBase
    {
        private XmlDocument m_serializedControl;
        private string m_name;

        public UndoableDelete(CustomViewComponentBase component, CustomViewEditor editor) : base(component, editor)
        {
            m_name = component.Site.Name;
            var co = new ContentObject();
            co.EncodeComponents(new IComponent[] { component });

            m_serializedControl = new XmlDocument();
            m_serializedControl.LoadXml("<form version='1' />");
            co.SaveToXml(m_serializedControl.DocumentElement);
        }

        protected override void PerformUndo()
        {
            var co = new ContentObject();
            co.LoadFromXml(m_serializedControl.DocumentElement);
            // The snapshot holds the one deleted control, decoded first; the default extents that
            // decoding appends to a snapshot without any are not restored.
            var cv = (CustomViewComponentBase)co.DecodeComponents().First();
            // The restored component carries the id this action targets, so Redo finds it again.
            cv.ControlId = TargetId;
            Editor.Add(cv, m_name, false, false, true);
        }
    }
}
