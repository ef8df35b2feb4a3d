using System;
using System.Windows.Forms;
using ValreVex.RemoteControls.ObjectModel;

namespace ValreVex.AutoPilot.Jet.Design
{
    /// <summary>
    /// A window of the Jet designer holding one flowchart's editor. The settings pane of the
    /// designer shows the block selected in it.
    /// </summary>
    public class FlowchartDesigner : Form
    {
        private readonly JetDesignerForm m_designerForm;

        /// <summary>A designer of a new flowchart for the target system, unit macro targets on the given site.</summary>
        public FlowchartDesigner(JetDesignerForm designerForm, FlowchartTargetSystem targetSystem, INetwork network, IUnit site)
        {
            m_designerForm = designerForm;
            MyEditor = new JetEditor();
            MyEditor.Dock = DockStyle.Fill;
            MyEditor.MyFlowchart = new ActiveFlowchart(targetSystem);
            MyEditor.TargetNetwork = network;
            MyEditor.TargetUnit = site;
            MyEditor.SelectionChanged += MyEditor_SelectionChanged;
            Controls.Add(MyEditor);
        }

        public JetEditor MyEditor { get; private set; }

        /// <summary>Opens the flowchart saved in the file.</summary>
        public void LoadData(string fileName)
        {
            MyEditor.Load(fileName);
        }

        /// <summary>Opens a flowchart from the designer data saved with a unit macro.</summary>
        public void LoadData(byte[] data)
        {
            MyEditor.Load(data);
        }

        /// <summary>Shows the flowchart's name, after it was saved under one.</summary>
        public void SetName(string name)
        {
            Text = name;
        }

        protected override void OnActivated(EventArgs e)
        {
            base.OnActivated(e);
            ShowSelection();
        }

        private void MyEditor_SelectionChanged(object sender, EventArgs e)
        {
            ShowSelection();
        }

        private void ShowSelection()
        {
            if (m_designerForm != null && m_designerForm.ctrlSettings != null)
            {
                m_designerForm.ctrlSettings.MyEditor = MyEditor;
                m_designerForm.ctrlSettings.SelectedObject = MyEditor.PrimarySelection as FlowchartControlBase;
            }
        }
    }
}
