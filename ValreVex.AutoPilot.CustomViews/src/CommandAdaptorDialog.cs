/*
 * Lets the user pick a command action from a drop-down list and shows a matching target editor
 * inside the inherited Target group box. The list position is cast straight to CommandAction, so
 * the order of the list items must follow the order of the enum values. Each change of selection
 * throws away the previous editor and builds a new one. The Editor and CommandAction properties
 * hand the current editor and the chosen action back to the base dialog's callers. The three
 * static helpers give the file browsers their start folder and filter.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using ValreVex.AutoPilot.Framework;
using ValreVex.AutoPilot.Logging;
using ValreVex.RemoteControls.ObjectModel;
using ValreVex.RemoteControls.ArcSolo;
using ValreVex.RemoteControls.ArcPlus;

namespace ValreVex.AutoPilot.CustomViews
{
    /// <summary>
    /// Work for Command Adaptor Dialog
    /// </summary>
    public class CommandAdaptorDialog : AdaptorEditorDialog 
    {
        /// <summary>
        /// The editor now shown in grpTarget, or null when the selected action has no target or
        /// nothing is selected.
        /// </summary>
        private AdaptorEditor ctrlEditor;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.ComboBox cboActionType;
        private System.ComponentModel.IContainer components;
    
        public CommandAdaptorDialog()
        {
            // This call is required by the Windows Form Designer.
            InitializeComponent();
        }

        public CommandAdaptorDialog(ITypeDescriptorContext context, CommandAction action) : base(context)
        {
            InitializeComponent();
            // Setting the index raises SelectedIndexChanged, which builds the editor for this
            // action. A value beyond the 18 list items makes the ComboBox throw.
            cboActionType.SelectedIndex = (int)action;
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            if( disposing && (components != null) )
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
         
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.label1 = new System.Windows.Forms.Label();
            this.cboActionType = new System.Windows.Forms.ComboBox();
            this.SuspendLayout();
			
            this.btnOK.Location = new System.Drawing.Point(168, 216);
            this.btnCancel.Location = new System.Drawing.Point(256, 216);
            this.grpTarget.Location = new System.Drawing.Point(16, 48);
            this.grpTarget.Size = new System.Drawing.Size(320, 160);
            this.grpTarget.Text = "Target";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(16, 16);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(63, 13);
            this.label1.TabIndex = 2;
            this.label1.Text = "Action type:";
            // 
            // cboActionType
            // 
            this.cboActionType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboActionType.Items.AddRange(new object[] {
																											   "None",
																											   "Raise",
																											   "Lower",
																											   "Navigate",
																											   "Run Macro",
																											   "Stop Macro",
																											   "Clear Alarms",
																											   "Connect",
																											   "Disconnect",
																											   "Run Application",
																											   "Open URL",
																											   "Print Report",
																											   "Ping",
																											   "Navigate (New Window)",
																											   "Show Default View",
																											   "Show Default View (New Window)",
																											   "Run Active Flowchart",
																											   "Stop Active Flowchart"});
            this.cboActionType.Location = new System.Drawing.Point(88, 16);
	        this.cboActionType.Name = "cboActionType";
            this.cboActionType.Size = new System.Drawing.Size(248, 21); 
            this.cboActionType.TabIndex = 3;
            this.cboActionType.SelectedIndexChanged += new System.EventHandler(this.cboActionType_SelectedIndexChanged);
            //
            // CommandAdaptorDialog
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(354, 250);
            this.Controls.Add(this.cboActionType);
            this.Controls.Add(this.label1);
            this.Name = "CommandAdaptorDialog";
            this.Text = "Command Adaptor";
            this.Controls.SetChildIndex(this.grpTarget, 0);
            this.Controls.SetChildIndex(this.label1, 0);
            this.Controls.SetChildIndex(this.cboActionType, 0);
            this.Controls.SetChildIndex(this.btnOK, 0);
            this.Controls.SetChildIndex(this.btnCancel, 0);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        /// <summary>
        /// Changing the Action type selection
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">arguments</param>
        private void cboActionType_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            // The old editor is removed and disposed before a new one is made, so grpTarget holds
            // at most one editor at a time.
            if(ctrlEditor != null)
            {
                if(this.grpTarget.Controls.Contains(ctrlEditor))
                    this.grpTarget.Controls.Remove(ctrlEditor);
                ctrlEditor.Dispose();
                ctrlEditor = null;
            }
            if(this.cboActionType.SelectedIndex >= 0)
            {
                // None has no case, so for None ctrlEditor stays null, no editor is added and
                // Editor returns null.
                switch((CommandAction)this.cboActionType.SelectedIndex)
                {
                    case (CommandAction.Raise):
                        ctrlEditor = new ChannelSelector(ChannelAdaptorType.Raise);
                        break;

                    case (CommandAction.Lower):
                        ctrlEditor = new ChannelSelector(ChannelAdaptorType.Lower);
                        break;

                    // Both navigate variants use the same custom view browser. Only the stored
                    // action tells them apart.
                    case (CommandAction.Navigate):
                    case (CommandAction.NavigateInNewWindow):
                        ctrlEditor = new CommandTargetFileBrowser("Custom View",
                            new CommandTargetFileBrowserHandler(ShowOpenCustomViewDialog));
                        break;

                    // Running and stopping a macro both need only the macro to act on.
                    case (CommandAction.RunMacro):
                    case (CommandAction.StopMacro):
                        ctrlEditor = new MacroSelector();
                        break;

                    case (CommandAction.Connect):
                        ctrlEditor = new ConnectUnitSelector();
                        break;

                    // These four actions need only a unit, so they share one UnitSelector.
                    case (CommandAction.ClearAlarms):
                    case (CommandAction.Disconnect):
                    case (CommandAction.OpenDefaultView):
                    case (CommandAction.OpenDefaultViewInNewWindow):
                        ctrlEditor = new UnitSelector();
                        break;

                    case (CommandAction.RunApplication):
                        // Unlike the other file browsers, this one takes a fixed filter and starts
                        // in the Program Files folder instead of taking a handler.
                        ctrlEditor = new CommandTargetFileBrowser(
                            "Application", 
                            "Application Files|*.exe|Batch Files|*.bat|All Files|*.*",
                            Environment.GetFolderPath(Environment.SpecialFolder.ProgramFiles));
                        break;

                    case (CommandAction.OpenUrl):
                        ctrlEditor = new StringTargetBrowser(
                            "URL");
                        break;

                    case (CommandAction.PrintReport):
                        ctrlEditor = new CommandTargetFileBrowser(
                            "Report", 
                            new CommandTargetFileBrowserHandler(ShowOpenReportDialog));
                        break;

                    case (CommandAction.Ping):
                        ctrlEditor = new NetworkDeviceSelector();
                        break;

                    case (CommandAction.RunFlowchart):
                    case (CommandAction.StopFlowchart):
                        ctrlEditor = new CommandTargetFileBrowser(
                            "Jet Active Flowchart", 
                            new CommandTargetFileBrowserHandler(ShowOpenFlowchartDialog));
                        break;
                }
                if(ctrlEditor != null)
                {
                    // At 288 by 120 and placed at (16, 32), the editor fits inside the 320 by 160
                    // group box and sits below its caption.
                    ctrlEditor.Size = new Size(288, 120);
                    ctrlEditor.Location = new Point(16, 32);
                    this.grpTarget.Controls.Add(ctrlEditor);
                }
            }
        }

        /// <summary>
        /// Each handler passes fileName by ref to ShowOpenFileDialog with its own user folder and
        /// filter, and returns that call's result.
        /// </summary>
        private static bool ShowOpenCustomViewDialog(IWin32Window owner, ref string fileName)
        {
            return ShowOpenFileDialog(owner, ref fileName, APPaths.UserFolders[AutoPilotUserFolder.CustomViews], APFileTypes.CustomViewFileFilter);
        }

        private static bool ShowOpenReportDialog(IWin32Window owner, ref string fileName)
        {
            return ShowOpenFileDialog(owner, ref fileName, APPaths.UserFolders[AutoPilotUserFolder.Reports], APFileTypes.ReportFileFilter);
        }

        private static bool ShowOpenFlowchartDialog(IWin32Window owner, ref string fileName)
        {
            return ShowOpenFileDialog(owner, ref fileName, APPaths.UserFolders[AutoPilotUserFolder.Charts], APFileTypes.JetFileFilter);
        }

        /// <summary>
        /// Gives the base dialog the editor made for the current action. This is null for None.
        /// </summary>
        public override AdaptorEditor Editor
        {
            get 
            {
                return ctrlEditor;
            }
        }

        // Property for CommandAction
        public CommandAction CommandAction
        {
            get
            {
                // If nothing is selected, SelectedIndex is -1, and that value is cast to
                // CommandAction unchanged.
                return (CommandAction)(this.cboActionType.SelectedIndex);
            }
        }
    }
}
