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

        public UndoableDelete(CustomViewComponentBase component, CustomViewEditor editor) : base(component, editor)
        {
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
            foreach (IComponent c in co.DecodeComponents())
            {
                var cv = c as CustomViewComponentBase;
                
                if (cv != null)
                {
                    // After decoding, ControlId is set to TargetId, so the restored component
                    // carries the id this action targets.
                    cv.ControlId = TargetId;
                }

                Editor.Add(c, c.Site.Name, false, false, true);
            }
        }
    }
}
