/*
 * Lets flowchart components be copied and pasted through the shared clipboard base under one fixed
 * format ID, which the constructor registers. Copying turns components into bytes with
 * FlowchartSerializer; pasting passes the bytes to the attached editor, so MyEditor and its
 * flowchart must be set first or paste yields null.
 */
using System.Collections.Generic;
using System.ComponentModel;
using ValreVex.Core.UI.Design;

namespace ValreVex.AutoPilot.Jet.Design
{
    public class EditorClipboard : EditorClipboardBase
    {
        #region Properties

        public override string ClipboardID
        {
            get {  return "JetClipboardID"; }
        }

        public JetEditor MyEditor
        {
            get; set;
        }

        #endregion

        #region Constructors

        public EditorClipboard()
            :base()
        {
            // Adding the format ID is what lets the base class accept this clipboard's data.
            this.SupportedFormatIDs.Add(this.ClipboardID);
        }

		#endregion

		#region UT 16.2

		protected override IEnumerable<IComponent> GetData(byte[] data)
		{
			IEnumerable<IComponent> retval = null;
			if (this.MyEditor != null && this.MyEditor.MyFlowchart != null) 
				retval = this.MyEditor.DeserializeConnectedControls(data);
			return retval;
		}

		protected override byte[] GetData(ICollection<IComponent> components)
		{
			return FlowchartSerializer.Serialize(components);
		}

		#endregion
	}
}
