using System;
using System.Collections.Generic;
using System.Reflection;
using System.Windows.Forms;
using ValreVex.AutoPilot.Jet;
using ValreVex.Core;
using ValreVex.Core.UI.Design;
using ValreVex.Core.UI.Toolbars;
using ValreVex.RemoteControls.ObjectModel;
using System.IO;
using System.Collections;
using Infragistics.Win.UltraWinToolbars;
using ValreVex.RemoteControls.ArcPlus.Protocol;
using Infragistics.Win.UltraWinDock;
using Infragistics.Win;
using ValreVex.RemoteControls.ArcPlus.Esi;
using Infragistics.Win.UltraWinSchedule;
using ValreVex.Core.UI;


namespace ValreVex.AutoPilot.Jet.Design {
    /// <summary>
    /// Provides Jet designer functionality
    /// </summary>
    public partial class JetDesignerForm : Form {
        private MainToolbarHandler m_toolbarHandler;
        private List<string> m_openFiles = new List<string>();
        private bool m_createNew;

        public static LineStyle LineStyle { get; set; }

        public bool DiagnosticsEnabled { get; set; }

        /// <summary>
        /// Get the active editor
        /// </summary>
        public JetEditor ActiveEditor {
            get {
                //Get active editor
                JetEditor editor = null;
                if(mdiMain.ActiveTab != null) {
                    // Every MDI child is assumed to be a FlowchartDesigner; any other child form
                    // here throws InvalidCastException.
                    editor = ((FlowchartDesigner)mdiMain.ActiveTab.Form).MyEditor;
                }
                return editor;
            }
        }
        /// <summary>
        /// Initialize
        /// </summary>
        public JetDesignerForm() : base() {
            //Required for Windows Form Designer support
            InitializeComponent();
            // The line style is static and shared by every designer window; building a new window
            // resets it to Routed, matching the Routed buttons checked in the designer file.
            LineStyle = LineStyle.Routed;
            //Build toolbar handler
            m_toolbarHandler = new MainToolbarHandler(this, utbMain);
        }

        /// <summary>
        /// Initialize with open files
        /// </summary>
        public JetDesignerForm(IList<string> openFiles)
            : this() {
            //Add the list to be opened
            m_openFiles.AddRange(openFiles);
        }

        /// <summary>
        /// Initialize with new flowchart
        /// </summary>
        public JetDesignerForm(bool newFlowchart)
            : this() {
            // With this constructor no files are queued, so OnLoad only offers a new flowchart.
            m_createNew = newFlowchart;
        }

        /// <summary>
        /// Set up the designer
        /// </summary>
        protected override void OnLoad(EventArgs e) {
            base.OnLoad(e);
            //Show/Hide the toolbar
            m_toolbarHandler.Toggle();
            //Load the toolbox
            ctrlToolbox.LoadControls(Assembly.GetExecutingAssembly(), "ValreVex.AutoPilot.Jet.Design.Controls");
            //Hide diagnostics, if not enabled
            if(!DiagnosticsEnabled) {
                // The key must match the Key given to the diagnostics pane in InitializeComponent.
                udmMain.ControlPanes["Diagnostics"].Close();
            }
            //See if we should create a new one
            if(m_createNew) {
                if(!NewFlowchart()) {
                    // When the target dialog is cancelled the window closes during load, so no
                    // empty designer is left open.
                    this.Close();
                }
            } else {
                //Open any flowcharts passed in
                foreach(string file in m_openFiles) {
                    // Files passed in always get a JetGeneric designer with no network or unit,
                    // whatever the file holds.
                    FlowchartDesigner designer = new FlowchartDesigner(this, FlowchartTargetSystem.JetGeneric, null, null);
                    //Add context menus
                    utbMain.SetContextMenuUltra(designer.MyEditor, "Context");
                    designer.Text = Path.GetFileNameWithoutExtension(file);
                    designer.MdiParent = this;
                    designer.Show();
                    designer.LoadData(file);
                }
                //Clear the list after opening flowcharts
                m_openFiles.Clear();
            }
        }


        /// <summary>
        /// Create a new flowchart
        /// </summary>
        /// <returns>True if the flowchart was created, false otherwise</returns>
        public bool NewFlowchart() {
            bool created = false;
            using(TargetSelector selector = new TargetSelector()) {
                if(selector.ShowDialog(this) == DialogResult.OK) {
                    // The selector's values are read here, before the using block disposes it.
                    FlowchartDesigner designer = new FlowchartDesigner(this, selector.TargetSystem, selector.SelectedNetwork, selector.SelectedUnit);
                    //Add context menus
                    utbMain.SetContextMenuUltra(designer.MyEditor, "Context");
                    designer.Text = "New Active Flowchart";
                    designer.MdiParent = this;
                    designer.Show();
                    created = true;
                }
            }
            // False when the user cancels the target dialog.
            return created;
        }

        /// <summary>
        /// Toggle the toolbar
        /// </summary>
        internal void ToggleToolbar() {
            m_toolbarHandler.Toggle();
        }

        /// <summary>
        /// Change the status bar when selecting a different flowchart
        /// </summary>
        private void mdiMain_TabSelected(object sender, Infragistics.Win.UltraWinTabbedMdi.MdiTabEventArgs e) {
            //Update the status bar
            string s = "";
            if(this.mdiMain.ActiveTab != null) {
                // This handler is also wired to TabClosed, so it runs when a tab closes; with no
                // tab left the status text is cleared to empty.
                JetEditor editor = ((FlowchartDesigner)this.mdiMain.ActiveTab.Form).MyEditor;
                if(editor != null) {
                    switch(editor.MyFlowchart.TargetSystem) {
                        case FlowchartTargetSystem.ArcPlus:
                        case FlowchartTargetSystem.ContinuousMonitor:
                            s = string.Format("Jet Active Flowchart for ARC Plus ({0})", editor.TargetUnit);
                            break;
                        case FlowchartTargetSystem.MultiSiteSampler:
                            // Multi-site targets show the unit's site, while ARC Plus targets show
                            // the unit itself.
                            s = string.Format("Jet Active Flowchart for GSC/VRC ({0})", editor.TargetUnit.MySite);
                            break;
                        case FlowchartTargetSystem.JetGeneric:
                            s = "Jet Active Flowchart for AutoPilot";
                            break;
                    }
                }
            }
            // The text stays empty when there is no active tab, no editor, or a target system not
            // listed in the switch.
            this.usbMain.Panels[0].Text = s;
            //Clear diagnostic output
            ClearDiagnostics();
            // Runs on every tab switch and close so the toolbar follows the newly active editor.
            m_toolbarHandler.Toggle();
        }

        #region Docking methods
        /// <summary>
        /// Write a diagnostic line to the output pane
        /// </summary>
        internal void WriteDiagnosticLine(string line) {
            this.txtDiagnosticOutput.AppendText(line + "\r\n");
        }
        /// <summary>
        /// Clear the diagnostic pane
        /// </summary>
        internal void ClearDiagnostics() {
            this.txtDiagnosticOutput.Clear();
        }
        #endregion

        #region Form handling methods
        /// <summary>
        /// Close the active MDI Child form
        /// </summary>
        internal void CloseCurrentForm() {
            if(mdiMain.ActiveTab != null) {
                mdiMain.ActiveTab.Close();
            }
        }
        /// <summary>
        /// Clean up any resources being used
        /// </summary>
        protected override void Dispose(bool disposing) {
            // components owns the toolbar, dock and tabbed MDI managers, so disposing it releases
            // them.
            if(disposing && components != null) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion

    }
}
