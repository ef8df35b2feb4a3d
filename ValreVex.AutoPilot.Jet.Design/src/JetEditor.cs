/*
 * Edits a flowchart as a set of designer controls (blocks and the connector lines between them)
 * and saves it either as a native file or as compiled 9-byte lines in a macro on an ArcPlus or
 * ArcSolo unit. Loading turns a serialized byte blob into blocks, rewires each connector to its
 * destination block by id, and Adds them all. Every save runs SynchronizeMyFlowchart to rebuild
 * the ActiveFlowchart model from the controls, then ValidateFlowchart, then compiles or
 * serializes, and records the serialized controls in m_lastSave, the baseline that IsDirty
 * compares against. Drawing a connector runs through mouse events: mouse move shows start or end
 * selectors near blocks, StartConnectorLine begins a drag, AreaSelecting creates and stretches the
 * line, and AreaSelected either attaches it or discards it. Surface painting draws every connector
 * and any visible selector.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing;
using System.IO;
using System.Text;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using System.Xml;

using ValreVex.AutoPilot.Framework;
using ValreVex.AutoPilot.Jet.Design.Controls;
using ValreVex.Core;
using ValreVex.Core.ApplicationEvents;
using ValreVex.Core.UI.Design;
using ValreVex.RemoteControls.ObjectModel;

using ArcPlusMacro = ValreVex.RemoteControls.ArcPlus.ArcPlusMacro;
using ArcPlusUnit = ValreVex.RemoteControls.ArcPlus.ArcPlusUnit;
using ArcSite = ValreVex.RemoteControls.ArcPlus.ArcSite;
using ArcSoloMacro = ValreVex.RemoteControls.ArcSolo.ArcSoloMacro;
using ArcSoloUnit = ValreVex.RemoteControls.ArcSolo.ArcSoloUnit;

namespace ValreVex.AutoPilot.Jet.Design
{
    public class JetEditor : Editor<EditorClipboard>
    {
        /// <summary>
        /// Set by StartConnectorLine and cleared at the start of ctrlGlass_AreaSelected; while
        /// true, the glass area events build a connector instead of doing the base area selection,
        /// and mouse move builds end selectors instead of start selectors.
        /// </summary>
        private bool m_drawingConnector = false;
        /// <summary>
        /// Start of the current drag; it is passed through PointToClient when a junction's default
        /// arrow is worked out, so it is held in screen coordinates.
        /// </summary>
        private Point m_connectorStartPoint;
        /// <summary>
        /// Side of the start block that the new connector leaves from; it becomes the connector's
        /// SourceConnection side when AreaSelecting first creates the line.
        /// </summary>
        private ConnectorArrowDirection m_startingPointArrowDirection;

        /// <summary>
        /// Connector being drawn during a drag; null between drags. It is created on the first
        /// AreaSelecting event of a drag and set back to null at the end of ctrlGlass_AreaSelected.
        /// </summary>
        private ConnectorControl m_connector;
        /// <summary>
        /// Each selector field is kept in step with ConnectorStartControl or ConnectorEndControl:
        /// the create and remove helpers set or clear both together.
        /// </summary>
        private ConnectorSelectionControl m_connectorStartSelector;
        private ConnectorSelectionControl m_connectorEndSelector;

        /// <summary>
        /// One-shot flag: IndicateComponentError sets it, and the next CreateSelectionBoxes call
        /// for a non-connector draws an invalid-object box and clears it.
        /// </summary>
        private bool m_showingInvalidObject = false;
        /// <summary>
        /// Serialized designer controls as of the last load or save; IsDirty compares against it
        /// byte by byte and treats null as an empty array.
        /// </summary>
        private byte[] m_lastSave;

        /// <summary>
        /// Block under the start selector; when a drag is cancelled, the temporary connector is
        /// removed from this block's OutputConnectors.
        /// </summary>
        public FlowchartControlBase ConnectorStartControl { get; set; }
        public FlowchartControlBase ConnectorEndControl { get; set; }
        public ActiveFlowchart MyFlowchart { get; set; }

        /// <summary>
        /// The opened network (if available).
        /// </summary>
        public INetwork TargetNetwork { get; set; }
        /// <summary>
        /// The opened unit (if available).
        /// </summary>
        public IUnit TargetUnit { get; set; }
        /// <summary>
        /// The opened macro (if available). Target is an IMacro, but it may be an ArcPlusMacro (inherits
        /// from IMacro) or an ArcSoloMacro (also inherits from IMacro).
        /// </summary>
        public IMacro TargetMacro { get; set; }

        /// <summary>
        /// The path to a native flowchart file (if available).
        /// </summary>
        public string FlowchartPath { get; set; }

        /// <summary>
        /// Returns the file name (TargetMacro.Name for library flowcharts, 
        /// the native file name if it's a file-based flowchart.
        /// </summary>
        public string FlowchartName
        {
            get
            {
                string flowchartName = "";
                // A macro name takes precedence over the file path; with no macro, a path such as
                // "C:\flows\pump.jet" yields "pump", and with neither set the result is an empty
                // string.
                if (TargetMacro != null)
                {
                    flowchartName = TargetMacro.Name;
                }
                else if (!string.IsNullOrEmpty(FlowchartPath))
                {
                    try
                    {
                        // Path.GetFileNameWithoutExtension can throw ArgumentException on a path
                        // with invalid characters; in that case the whole path string is used as
                        // the name.
                        flowchartName = Path.GetFileNameWithoutExtension(FlowchartPath);
                    }
                    catch (ArgumentException)
                    {
                        flowchartName = FlowchartPath;
                    }
                }
                return flowchartName;
            }
        }

        /// <summary>
        /// While true, IsDirty reports true whatever the bytes say; of the save paths, only a
        /// successful native save sets it back to false.
        /// </summary>
        public bool OptionsChanged { get; set; }

        /// <summary>
        /// Gives the clipboard a back-reference to this editor, hides the grid on a window-coloured
        /// background, and hooks glass mouse moves (connector selectors) and surface painting
        /// (connector lines).
        /// </summary>
        public JetEditor()
        {
            this.Clipboard.MyEditor = this;

            EditorGridSettings.BackColor = SystemColors.Window;
            EditorGridSettings.Visible = false;

            ctrlGlass.MouseMove += ctrlGlass_MouseMove;
            ctrlSurface.Paint += this.ctrlSurface_Paint;
        }

        /// <summary>
        /// Dirty is cleared after the two assignments so that applying loaded schedule values is
        /// not counted as an unsaved change; MyFlowchart must already be set.
        /// </summary>
        public void InitializeSchedule(ScheduleType schedule, int interval)
        {
            MyFlowchart.Schedule.Schedule = schedule;
            MyFlowchart.Schedule.Interval = interval;
            MyFlowchart.Schedule.Dirty = false;
        }

        /// <summary>
        /// Works in two passes over the deserialized blocks. The first pass lists the blocks and
        /// indexes them by Id; a duplicate Id makes Dictionary.Add throw ArgumentException. The
        /// second pass resolves each output connector's PendingDestinationId. A resolved connector
        /// gets a destination LineConnection, joins the target block's InputConnectors and is
        /// appended to the result after the blocks. An unresolved connector is dropped from its
        /// source block.
        /// </summary>
        public IEnumerable<IComponent> DeserializeConnectedControls(byte[] data)
        {
            List<IComponent> controls = new List<IComponent>();
            IEnumerable<FlowchartControlBase> cControls = FlowchartSerializer.Deserialize(data, MyFlowchart);
            Dictionary<int, FlowchartControlBase> map = new Dictionary<int, FlowchartControlBase>();
            foreach (FlowchartControlBase control in cControls)
            {
                controls.Add(control);
                map.Add(control.Id, control);
            }
            foreach (FlowchartControlBase control in cControls)
            {
                // Connectors to drop are collected first and removed after the inner loop, because
                // removing from OutputConnectors while enumerating it would break the enumeration.
                List<ConnectorControl> conns_to_remove = new List<ConnectorControl>();
                foreach (ConnectorControl connector in control.OutputConnectors)
                {
                    // Example: a connector whose PendingDestinationId is 7, when no deserialized
                    // block has Id 7, is dropped and not returned.
                    if (map.ContainsKey(connector.PendingDestinationId))
                    {
                        connector.DestinationConnection = new ValreVex.AutoPilot.Jet.Design.LineConnection(map[connector.PendingDestinationId], connector.PendingDestinationSide);
                        map[connector.PendingDestinationId].InputConnectors.Add(connector);
                        controls.Add(connector);
                    }
                    else
                    {
                        conns_to_remove.Add(connector);
                    }
                }

                foreach (ConnectorControl conn_to_remove in conns_to_remove)
                {
                    control.OutputConnectors.Remove(conn_to_remove);
                }
            }
            SynchronizeMyFlowchart();
            return controls;
        }

        /// <summary>
        /// NativeCompiler.Load returns the flowchart model and passes out the designer layout
        /// bytes, which are turned into controls. The m_lastSave snapshot is taken after the
        /// controls are added, so a freshly loaded file is not reported dirty. FlowchartPath is set
        /// last, so a later non-prompting save writes back to this file.
        /// </summary>
        public void Load(string fileName)
        {
            byte[] meta;
            MyFlowchart = NativeCompiler.Load(fileName, out meta);

            foreach (IComponent control in DeserializeConnectedControls(meta))
            {
                Add(control);
            }
            m_lastSave = FlowchartSerializer.Serialize(this.Components);

            FlowchartPath = fileName;
        }

        /// <summary>
        /// Reuses the current MyFlowchart, which must already be set because
        /// DeserializeConnectedControls passes it to the deserializer. Only IOException is caught:
        /// the user sees a message, the error is logged, and m_lastSave keeps its earlier value.
        /// Other exceptions propagate. The command-logic update runs after either outcome.
        /// </summary>
        public void Load(byte[] data)
        {
            try
            {
                foreach (IComponent control in DeserializeConnectedControls(data))
                {
                    Add(control);
                }
                m_lastSave = FlowchartSerializer.Serialize(this.Components);
            }
            catch (IOException ex)
            {
                MessageBox.Show(this, "Unable to read flowchart. The data may be corrupt.", "Jet", MessageBoxButtons.OK, MessageBoxIcon.Error);
                ApplicationLog.WriteEntry(ex, "Error reading flowchart.");
            }
            this.OnCommandLogicUpdateRequired();
        }

        /// <summary>
        /// Same as the two-argument overload with the diagnostics text discarded.
        /// </summary>
        public bool Save(bool forcePrompt)
        {
            string diagnostics;
            return Save(forcePrompt, out diagnostics);
        }

        /// <summary>
        /// ArcPlus and ArcPlusLib share one branch; any other target system is treated as a native
        /// file and deletes FlowchartPath.
        /// </summary>
        public void Delete()
        {
            switch (MyFlowchart.TargetSystem)
            {
                case FlowchartTargetSystem.ArcPlus:
                case FlowchartTargetSystem.ArcPlusLib:
                {
                    DeleteArcPlus();
                    break;
                }
                case FlowchartTargetSystem.ArcSolo:
                {
                    DeleteArcSolo();
                    break;
                }
                default:
                {
                    DeleteNative();
                    break;
                }
            }
        }

        /// <summary>
        /// fileName is combined with the user's Jet flowchart files folder, so callers pass a bare
        /// file name. The model is synchronized first so that the saved model matches the controls.
        /// Neither FlowchartPath nor m_lastSave is changed.
        /// </summary>
        public void SaveToFile(string fileName)
        {
            SynchronizeMyFlowchart();
            byte[] data = FlowchartSerializer.Serialize(this.Components);
            string str = Path.Combine(APPaths.UserFolders[AutoPilotUserFolder.JetFlowchartFiles], fileName);
            NativeCompiler.Save(MyFlowchart, data, str);
        }

        /// <summary>
        /// The file is loaded as an ArcPlusLib flowchart. The new controls are deserialized before
        /// Clear, so the old controls are removed only after the new set has been built. m_lastSave
        /// and FlowchartPath are left as they were, so IsDirty afterwards compares the restored
        /// content against the last save.
        /// </summary>
        public void RestoreFromFile(string fileName)
        {
            byte[] meta;
            MyFlowchart = NativeCompiler.Load(fileName, out meta, FlowchartTargetSystem.ArcPlusLib);

            IEnumerable<IComponent> newComponents = DeserializeConnectedControls(meta);
            this.Clear();
            foreach (IComponent control in newComponents)
                this.Add(control);
        }

        /// <summary>
        /// The ArcPlus and native paths require a site, demo or Jet license (the licences that start
        /// the Jet engine; this designer's version named the first two Core and Comms). The ArcSolo branch
        /// saves without checking one. Without a license the user only sees a message and the
        /// method returns false.
        /// </summary>
        public bool Save(bool forcePrompt, out string diagnostics)
        {
            bool success = false;
            diagnostics = "";

            // Each branch leaves success false unless its save method returns true, so a missing
            // license or a cancelled dialog both end with a false result.
            switch (MyFlowchart.TargetSystem)
            {
                case FlowchartTargetSystem.ArcPlus:
                case FlowchartTargetSystem.ArcPlusLib:
                {
                    if (AutoPilotLicenseManager.Instance.ValidLicenseExists(AutoPilotLicenseType.SiteLicense)
                            || AutoPilotLicenseManager.Instance.ValidLicenseExists(AutoPilotLicenseType.Demo)
                            || AutoPilotLicenseManager.Instance.ValidLicenseExists(AutoPilotLicenseType.Jet))
                    {
                        success = SaveArcPlus(forcePrompt, out diagnostics);
                    }
                    else
                    {
                        MessageBox.Show(this, "To obtain a license for Jet Active Flowcharts, please contact the vendor at 555-0100, or email sales@vendor.example.", "Jet Active Flowcharts", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    }
                    break;
                }
                case FlowchartTargetSystem.ArcSolo:
                {
                    success = SaveArcSolo(forcePrompt, out diagnostics);
                    break;
                }
                default:
                {
                    if (AutoPilotLicenseManager.Instance.ValidLicenseExists(AutoPilotLicenseType.SiteLicense)
                        || AutoPilotLicenseManager.Instance.ValidLicenseExists(AutoPilotLicenseType.Demo)
                        || AutoPilotLicenseManager.Instance.ValidLicenseExists(AutoPilotLicenseType.Jet))
                    {
                        success = SaveNative(forcePrompt, out diagnostics);
                        // Only this branch resets OptionsChanged; after an ArcPlus or ArcSolo
                        // save, a set OptionsChanged still makes IsDirty report true.
                        if (success)
                        {
                            OptionsChanged = false;
                        }
                    }
                    else
                    {
                        MessageBox.Show(this, "To obtain a license for Jet Active Flowcharts, please contact the vendor at 555-0100, or email sales@vendor.example.", "Jet Active Flowcharts", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    }
                    break;
                }
            }
            return success;
        }

        private void DeleteNative()
        {
            // File.Delete does nothing for a file that does not exist, and throws
            // ArgumentException when FlowchartPath is null or empty.
            File.Delete(FlowchartPath);
        }

        /// <summary>
        /// Steps run in this order: synchronize, validate, choose a path, write, record the
        /// baseline, clear the schedule's Dirty flag, then build diagnostics. A validation failure
        /// returns false before any dialog is shown. Cancelling the dialog returns false and leaves
        /// FlowchartPath unchanged. The dialog appears only when forced or when no path is known
        /// yet.
        /// </summary>
        public bool SaveNative(bool forcePrompt, out string diagnostics)
        {
            bool success = false;
            diagnostics = "";

            this.SynchronizeMyFlowchart();
            if (this.ValidateFlowchart())
            {
                if (forcePrompt || string.IsNullOrEmpty(this.FlowchartPath))
                {
                    using (SaveFileDialog saveDialog = new SaveFileDialog())
                    {
                        // The dialog opens in the library flowcharts folder, while SaveToFile
                        // writes to the flowchart files folder.
                        saveDialog.InitialDirectory = APPaths.UserFolders[AutoPilotUserFolder.JetLibraryFlowcharts];
                        saveDialog.Filter = APFileTypes.JetFileFilter;
                        if (saveDialog.ShowDialog(this) == DialogResult.OK)
                        {
                            this.FlowchartPath = saveDialog.FileName;
                        }
                        else
                        {
                            return false;
                        }
                    }
                }
                
                {
                    byte[] serializedDesignerObjects = FlowchartSerializer.Serialize(this.Components);
                    // A non-null result from NativeCompiler.Save is read as an XML diagnostics
                    // document.
                    var saveResult = NativeCompiler.Save(this.MyFlowchart, serializedDesignerObjects, this.FlowchartPath);
                    m_lastSave = serializedDesignerObjects;
                    this.MyFlowchart.Schedule.Dirty = false;
                    if (saveResult != null)
                    {
                        try
                        {
                            XmlDocument xdoc = new XmlDocument();
                            // With no resolver, the document loads without resolving external
                            // resources it references.
                            xdoc.XmlResolver = null;
                            using (MemoryStream ms = new MemoryStream(saveResult))
                            {
                                // The bytes are parsed and then saved again, so the diagnostics
                                // string is the document as XmlDocument re-serializes it, decoded
                                // as UTF-8. Bytes that are not well-formed XML leave diagnostics
                                // empty, and the save still counts as successful.
                                xdoc.Load(ms);
                            }
                            using (MemoryStream ms = new MemoryStream())
                            {
                                xdoc.Save(ms);
                                diagnostics = Encoding.UTF8.GetString(ms.ToArray());
                            }
                        }
                        catch (XmlException)
                        {
                            //Nothing to do... we'll default to no diagnostic information
                        }
                    }
                    success = true;
                }
            }
            return success;
        }

        /// <summary>
        /// Blanks the ArcSolo macro: empty name, every line's 9-byte code zeroed, no layout data
        /// and no schedule, then pushes it with SaveJet. TargetMacro must be an ArcSoloMacro.
        /// RunAtStartup is left unchanged.
        /// </summary>
        private void DeleteArcSolo()
        {
            ArcSoloMacro Mtarget = TargetMacro as ArcSoloMacro;
            Mtarget.Name = "";
            foreach (ValreVex.RemoteControls.ArcSolo.MacroLine line in Mtarget.Lines)
            {
                line.Code = new byte[9];
            }
            Mtarget.JetData = new byte[0];
            Mtarget.ScheduleType = MacroScheduleType.None;
            Mtarget.Interval = 0;
            Mtarget.SaveJet();
        }

        /// <summary>
        /// Prompts when forced, when there is no macro, or when the macro has no name. If the
        /// dialog is cancelled but a macro was already set, the save goes on to that macro under
        /// FlowchartName. With no macro it returns false with empty diagnostics. Each compiled
        /// 9-byte line is written to the macro and decoded back into a text line for the
        /// diagnostics.
        /// </summary>
        public bool SaveArcSolo(bool forcePrompt, out string diagnostics)
        {
            bool success = false;
            string macroName = this.FlowchartName;
            StringBuilder diagnosticBuilder = new StringBuilder();
            _ = TargetNetwork.Sites[0];
            if (forcePrompt || TargetMacro == null || string.IsNullOrEmpty(TargetMacro.Name))
            {
                using (SaveArcSoloMacro saveWindow = new SaveArcSoloMacro(TargetUnit as ArcSoloUnit))
                {
                    if (saveWindow.ShowDialog(this) == DialogResult.OK)
                    {
                        this.TargetMacro = saveWindow.TargetMacro;
                        macroName = saveWindow.MacroName;
                    }
                }
            }

            if (TargetMacro != null)
            {
                ArcSoloMacro Mtarget = TargetMacro as ArcSoloMacro;
                this.SynchronizeMyFlowchart();
                if (this.ValidateFlowchart())
                {
                    //Compile for the target system
                    ValreVex.AutoPilot.Jet.Design.ArcSolo.Compiler comp = new ValreVex.AutoPilot.Jet.Design.ArcSolo.Compiler();
                    comp.TargetMacro = Mtarget;

                    // An empty flowchart is not compiled; the zero-length result leaves every line
                    // cleared by the loop below.
                    byte[] data = this.MyFlowchart.Items.Count > 0 ? comp.Compile(this.MyFlowchart) : new byte[0];

                    foreach (ValreVex.RemoteControls.ArcSolo.MacroLine line in Mtarget.Lines)
                    {
                        line.Code = new byte[9];
                    }

                    int lineNum = 0;
                    for (int i = 0; i < data.Length; i += 9)
                    {
                        byte[] nextData = new byte[9];
                        Buffer.BlockCopy(data, i, nextData, 0, nextData.Length);

                        Mtarget.Lines[lineNum].Code = nextData;
                        try
                        {
                            // When a line cannot be decoded, a placeholder with the 1-based line
                            // number is written instead; lineNum 3 gives "4: Error getting
                            // string".
                            diagnosticBuilder.AppendLine(ValreVex.RemoteControls.ArcSolo.Macros.CommandFactory.Create(Mtarget, nextData, lineNum).ToString());
                        }
                        catch (Exception)
                        {
                            diagnosticBuilder.AppendLine((lineNum + 1) + ": Error getting string");
                        }
                        lineNum++;
                    }
                    // The designer layout is stored with the macro. m_lastSave gets a separate
                    // copy so later changes to JetData do not move the dirty baseline.
                    Mtarget.JetData = FlowchartSerializer.Serialize(this.Components);

                    m_lastSave = FastArray.CloneBuffer(Mtarget.JetData);
                    // RunAtStartup overrides the periodic schedule: the schedule type becomes None
                    // and the interval 0. The schedule's Dirty flag is cleared only in the else
                    // branch.
                    if (MyFlowchart.Schedule.Schedule == ScheduleType.RunAtStartup)
                    {
                        Mtarget.RunAtStartup = true;
                        Mtarget.ScheduleType = MacroScheduleType.None;
                        Mtarget.Interval = 0;
                    }
                    else
                    {
                        // Schedule values not listed here leave the macro's previous ScheduleType
                        // in place.
                        switch (MyFlowchart.Schedule.Schedule)
                        {
                            case ScheduleType.RunMinutes:
                            {
                                Mtarget.ScheduleType = MacroScheduleType.Minute;
                                break;
                            }
                            case ScheduleType.RunOnce:
                            {
                                Mtarget.ScheduleType = MacroScheduleType.Once;
                                break;
                            }
                            case ScheduleType.RunNever:
                            {
                                Mtarget.ScheduleType = MacroScheduleType.None;
                                break;
                            }
                            case ScheduleType.RunSeconds:
                            {
                                Mtarget.ScheduleType = MacroScheduleType.Second;
                                break;
                            }
                        }
                        // In the default unchecked context a negative interval wraps, so -1
                        // becomes 4294967295.
                        Mtarget.Interval = (uint)MyFlowchart.Schedule.Interval;
                        Mtarget.RunAtStartup = false;
                        MyFlowchart.Schedule.Dirty = false;
                    }
                    // The name is assigned after the code, layout and schedule are set, and
                    // SaveJet then pushes the macro to the unit.
                    Mtarget.Name = macroName;
                    comp.TargetMacro.SaveJet();
                    success = true;
                }
            }

            diagnostics = diagnosticBuilder.ToString();
            return success;
        }

        /// <summary>
        /// Follows the ArcSolo save but differs in four ways. Cancelling the macro dialog returns
        /// false at once. The chosen name is applied to the macro straight away. An unconnected
        /// site is connected for the save and disconnected afterwards. A native .jet copy is also
        /// written to the flowchart files folder.
        /// </summary>
        public bool SaveArcPlus(bool forcePrompt, out string diagnostics)
        {
            bool success = false;
            string macroName = this.FlowchartName;
            StringBuilder diagnosticBuilder = new StringBuilder();
            if (forcePrompt || TargetMacro == null || string.IsNullOrEmpty(TargetMacro.Name))
            {
                using (SaveArcPlusMacro saveWindow = new SaveArcPlusMacro(TargetUnit as ArcPlusUnit))
                {
                    if (saveWindow.ShowDialog(this) == DialogResult.OK)
                    {
                        this.TargetMacro = saveWindow.TargetMacro;
                        macroName = saveWindow.MacroName;

                        if (TargetMacro != null)
                        {
                            TargetMacro.Name = macroName;
                        }
                    }
                    else
                    {
                        diagnostics = diagnosticBuilder.ToString();
                        return false;
                    }
                }
            }

            if (TargetMacro != null)
            {
                ArcPlusMacro Mtarget = TargetMacro as ArcPlusMacro;
                this.SynchronizeMyFlowchart();
                if (this.ValidateFlowchart())
                {
                    //Compile for the target system
                    ValreVex.AutoPilot.Jet.Design.ArcPlus.Compiler comp = new ValreVex.AutoPilot.Jet.Design.ArcPlus.Compiler();
                    comp.TargetMacro = Mtarget;
                    bool needToDisconnect = false;
                    // If the site is offline, a connecting dialog is shown; cancelling it returns
                    // false before any macro line is changed, and needToDisconnect makes the
                    // method close the connection it opened.
                    if (Mtarget.MyUnit.MySite.SiteConnectionState != SiteConnectionState.Connected)
                    {
                        needToDisconnect = true;
                        using (ArcPlusConnectingDialog dlg = new ArcPlusConnectingDialog(Mtarget.MyUnit.MySite, false))
                        {
                            if (dlg.ShowDialog() != DialogResult.OK)
                            {
                                diagnostics = diagnosticBuilder.ToString();
                                return false;
                            }
                            // After connecting, the name is cleared and then set again to
                            // macroName.
                            Mtarget.Name = "";
                            Mtarget.Name = macroName;
                        }
                    }

                    byte[] data = this.MyFlowchart.Items.Count > 0 ? comp.Compile(this.MyFlowchart) : new byte[0];

                    foreach (ValreVex.RemoteControls.ArcPlus.MacroLine line in Mtarget.Lines)
                    {
                        line.Code = new byte[9];
                    }

                    int lineNum = 0;
                    for (int i = 0; i < data.Length; i += 9)
                    {
                        byte[] nextData = new byte[9];
                        Buffer.BlockCopy(data, i, nextData, 0, nextData.Length);

                        Mtarget.Lines[lineNum].Code = nextData;
                        try
                        {
                            diagnosticBuilder.AppendLine(ValreVex.RemoteControls.ArcPlus.Macros.CommandFactory.Create(Mtarget, nextData, lineNum).ToString());
                        }
                        catch (Exception)
                        {
                            diagnosticBuilder.AppendLine((lineNum + 1) + ": Error getting string");
                        }
                        lineNum++;
                    }
                    Mtarget.JetData = FlowchartSerializer.Serialize(this.Components);

                    m_lastSave = FastArray.CloneBuffer(Mtarget.JetData);
                    if (MyFlowchart.Schedule.Schedule == ScheduleType.RunAtStartup)
                    {
                        Mtarget.RunAtStartup = true;
                        Mtarget.ScheduleType = MacroScheduleType.None;
                        Mtarget.Interval = 0;
                    }
                    else
                    {
                        switch (MyFlowchart.Schedule.Schedule)
                        {
                            case ScheduleType.RunMinutes:
                            {
                                Mtarget.ScheduleType = MacroScheduleType.Minute;
                                break;
                            }
                            case ScheduleType.RunOnce:
                            {
                                Mtarget.ScheduleType = MacroScheduleType.Once;
                                break;
                            }
                            case ScheduleType.RunNever:
                            {
                                Mtarget.ScheduleType = MacroScheduleType.None;
                                break;
                            }
                            case ScheduleType.RunSeconds:
                            {
                                Mtarget.ScheduleType = MacroScheduleType.Second;
                                break;
                            }
                        }
                        Mtarget.Interval = (uint)MyFlowchart.Schedule.Interval;
                        Mtarget.RunAtStartup = false;
                        MyFlowchart.Schedule.Dirty = false;
                    }
                    Mtarget.Name = macroName;

                    // Changes are pushed through the site's Jet object, not through SaveJet on the
                    // macro as the ArcSolo path does.
                    comp.TargetMacro.MyUnit.MySite.ArcPlus.Jet.Save();

                    // Save native flowchart file: serial number + macro number + flowchart name.
                    var serialNumber = (TargetUnit as ArcPlusUnit).SerialNumber;
                    // The macro number is written 1-based in three digits: serial "A123",
                    // MacroNumber 4 and name "Pump" give "A123_005_Pump.jet".
                    var macroNumberString = (Mtarget.MacroNumber + 1).ToString("000");
                    SaveToFile(serialNumber + "_" + macroNumberString + "_" + macroName + ".jet");

                    success = true;

                    // The queue is flushed and then polled every 10 ms for up to 60 seconds until
                    // it is empty, so queued messages can go out first. The site is disconnected
                    // even when the wait times out.
                    if (needToDisconnect)
                    {
                        ArcSite parentSite = Mtarget.MyUnit.MySite;
                        Mtarget.MyUnit.MySite.Connection.FlushQueue();

                        Timeout timeout = new Timeout(new System.TimeSpan(0, 0, 60));
                        while (parentSite.Connection.MessageQueue.Count != 0 && !timeout.Expired)
                        {
                            System.Threading.Thread.Sleep(10);
                        }
                        Mtarget.MyUnit.MySite.Disconnect();
                    }
                }
            }

            diagnostics = diagnosticBuilder.ToString();
            return success;
        }

        /// <summary>
        /// Does nothing when no macro is set. Otherwise it zeroes the lines, layout, name and
        /// schedule, and saves through the site of TargetUnit; RunAtStartup is left unchanged.
        /// </summary>
        private void DeleteArcPlus()
        {
            if (TargetMacro != null)
            {
                ArcPlusMacro Mtarget = TargetMacro as ArcPlusMacro;
                foreach (ValreVex.RemoteControls.ArcPlus.MacroLine line in Mtarget.Lines)
                {
                    line.Code = new byte[9];
                }
                Mtarget.JetData = new byte[0];
                Mtarget.Name = "";
                Mtarget.ScheduleType = MacroScheduleType.None;
                Mtarget.Interval = 0;
                (TargetUnit.MySite as ArcSite).ArcPlus.Jet.Save();
            }

        }

        /// <summary>
        /// Serializes the current controls on every call and compares the result with m_lastSave. A
        /// length difference decides at once; with equal lengths, the first differing byte (say
        /// index 5) marks it dirty. With no baseline, the editor is dirty unless the serialization
        /// is empty.
        /// </summary>
        public bool IsDirty()
        {
            if (m_lastSave == null)
            {
                m_lastSave = new byte[0];
            }
            byte[] data = FlowchartSerializer.Serialize(this.Components);
            bool dirty = this.OptionsChanged;

            if (!dirty)
            {
                if (m_lastSave.Length != data.Length)
                {
                    dirty = true;
                }
                else
                {
                    for (int i = 0; i < m_lastSave.Length; i++)
                    {
                        if (m_lastSave[i] != data[i])
                        {
                            dirty = true;
                            break;
                        }
                    }
                }
            }
            return dirty;
        }

        /// <summary>
        /// Clears and rebuilds the model's items from Components in their order. Each block's
        /// connector links are synchronized before its model object is added. Connector controls
        /// and blocks without a model object are skipped.
        /// </summary>
        public void SynchronizeMyFlowchart()
        {
            MyFlowchart.Items.Clear();
            foreach (object control in this.Components)
            {
                FlowchartControlBase flowControl = control as FlowchartControlBase;
                if (flowControl != null && flowControl.MyFlowchartObject != null)
                {
                    flowControl.SynchronizeConnectors();
                    MyFlowchart.Items.Add(flowControl.MyFlowchartObject);
                }
            }
        }

        /// <summary>
        /// A connector is marked Selected and given a selection box that does not paint. The
        /// invalid-object flag is used up by the first non-connector after it is set.
        /// </summary>
        protected override void CreateSelectionBoxes(System.Windows.Forms.Control c)
        {
            ConnectorControl connector = c as ConnectorControl;
            if (c is ConnectorControl)
            {
                connector.Selected = true;
                SelectionBoxControl selector = new SelectionBoxControl(this, c);
                selector.SuppressPaint = true;
                AddSelectionBoxControl(selector);
            }
            else if (m_showingInvalidObject)
            {
                InvalidObjectSelectionBoxControl selector = new InvalidObjectSelectionBoxControl(this, c);
                AddSelectionBoxControl(selector);
                m_showingInvalidObject = false;
            }
            else
            {
                base.CreateSelectionBoxes(c);
            }
        }

        /// <summary>
        /// Every connector is reached through its source block's OutputConnectors, so Selected is
        /// cleared on each connector attached to a block on the surface before the base removes the
        /// boxes.
        /// </summary>
        protected override void RemoveSelectionBoxes()
        {
            foreach (object control in ctrlSurface.Controls)
            {
                FlowchartControlBase flowchartControl = control as FlowchartControlBase;
                if (flowchartControl != null)
                {
                    foreach (ConnectorControl connector in flowchartControl.OutputConnectors)
                    {
                        connector.Selected = false;
                    }
                }
            }
            base.RemoveSelectionBoxes();
        }

        /// <summary>
        /// The selector is removed from the panel and disposed, and ConnectorStartControl is
        /// cleared together with it so the pair stays consistent.
        /// </summary>
        private void RemoveConnectorStartSelector()
        {
            if (m_connectorStartSelector != null)
            {
                pnlDesigner.Controls.Remove(m_connectorStartSelector);
                if (m_connectorStartSelector != null)
                {
                    m_connectorStartSelector.Dispose();
                }
                m_connectorStartSelector = null;
                ConnectorStartControl = null;
            }
        }

        private void RemoveConnectorEndSelector()
        {
            if (m_connectorEndSelector != null)
            {
                pnlDesigner.Controls.Remove(m_connectorEndSelector);
                if (m_connectorEndSelector != null)
                {
                    m_connectorEndSelector.Dispose();
                }
                m_connectorEndSelector = null;
                ConnectorEndControl = null;
            }
        }

        private void RemoveConnectorSelectors()
        {
            RemoveConnectorStartSelector();
            RemoveConnectorEndSelector();
        }

        /// <summary>
        /// Any selection change removes both connector selectors.
        /// </summary>
        protected override void OnSelectionChanged()
        {
            base.OnSelectionChanged();
            RemoveConnectorSelectors();
        }

        /// <summary>
        /// The flag is set before selecting, so the next CreateSelectionBoxes call draws the error
        /// box for this component.
        /// </summary>
        private void IndicateComponentError(IComponent component)
        {
            m_showingInvalidObject = true;
            base.SetSelectedComponent(component);
        }

        /// <summary>
        /// The selector is rebuilt only for a different block. If the new block has no outputs
        /// available, the old selector is still removed, so ConnectorStartControl ends up null.
        /// </summary>
        private void CreateConnectorStartSelector(FlowchartControlBase c)
        {
            if (m_connectorStartSelector == null || m_connectorStartSelector.Control != c)
            {
                RemoveConnectorStartSelector();
                if (c.OutputsAvailable)
                {
                    m_connectorStartSelector = CreateConnectorSelectionBoxes(c, true);
                    ConnectorStartControl = c;
                }
            }
        }

        private void CreateConnectorEndSelector(FlowchartControlBase c)
        {
            if (m_connectorEndSelector == null || m_connectorEndSelector.Control != c)
            {
                RemoveConnectorEndSelector();
                if (c.InputsAvailable)
                {
                    m_connectorEndSelector = CreateConnectorSelectionBoxes(c, false);
                    ConnectorEndControl = c;
                }
            }
        }

        /// <summary>
        /// The selector is placed on the designer panel above the surface, and the editor is
        /// invalidated and updated so it shows at once during mouse movement.
        /// </summary>
        private ConnectorSelectionControl CreateConnectorSelectionBoxes(System.Windows.Forms.Control c, bool isStartingPoint)
        {
            ConnectorSelectionControl selector = new ConnectorSelectionControl(this, c, ctrlSurface, isStartingPoint);
            pnlDesigner.Controls.Add(selector);
            selector.BringToFront();
            this.Invalidate(true);
            this.Update();
            return selector;
        }

        /// <summary>
        /// Records the start point and side and starts glass mouse tracking. It also clears the
        /// selection and its boxes, so the drag is handled as connector drawing.
        /// </summary>
        public void StartConnectorLine(Point location, ConnectorArrowDirection arrowDirection)
        {
            m_drawingConnector = true;
            m_connectorStartPoint = location;
            m_startingPointArrowDirection = arrowDirection;
            ctrlGlass.StartMouseTracking(location);
            this.SelectedComponents.Clear();
            RemoveSelectionBoxes();
        }

        /// <summary>
        /// Each connector is drawn once, through its source block's OutputConnectors.
        /// </summary>
        private void DrawConnectors(Graphics g)
        {
            foreach (object control in ctrlSurface.Controls)
            {
                FlowchartControlBase flowchartControl = control as FlowchartControlBase;
                if (flowchartControl != null)
                {
                    foreach (ConnectorControl connector in flowchartControl.OutputConnectors)
                    {
                        connector.Draw(g);
                    }
                }
            }
        }

        /// <summary>
        /// The surface is refreshed so that connectors attached to moved or resized blocks are
        /// redrawn.
        /// </summary>
        public override void ReshapeSelection(int deltaX, int deltaY, int deltaW, int deltaH)
        {
            base.ReshapeSelection(deltaX, deltaY, deltaW, deltaH);
            this.ctrlSurface.Refresh();
        }

        /// <summary>
        /// For each selected block, every incoming and outgoing connector is taken off the surface
        /// and unlinked from both ends, and then the block drops all its connectors. A selected
        /// connector is only unlinked. The base then deletes the selected items.
        /// </summary>
        public override void EditDelete()
        {
            foreach (System.Windows.Forms.Control o in GetSelectedControls())
            {
                FlowchartControlBase control = o as FlowchartControlBase;
                if (control != null)
                {
                    List<ConnectorControl> connectorsToRemove = new List<ConnectorControl>();
                    connectorsToRemove.AddRange(control.InputConnectors);
                    connectorsToRemove.AddRange(control.OutputConnectors);
                    foreach (ConnectorControl connector in connectorsToRemove)
                    {
                        // A connector can be in both lists, for example one that leaves a block's
                        // right side and enters its top; the Contains check skips it the second
                        // time.
                        if (ctrlSurface.Controls.Contains(connector))
                        {
                            ctrlSurface.Controls.Remove(connector);
                            connector.RemoveFromConnections();
                        }
                    }
                    control.RemoveAllConnectors();
                }
                else
                {
                    ConnectorControl connector = o as ConnectorControl;
                    if (connector != null)
                    {
                        connector.RemoveFromConnections();
                    }
                }
            }

            base.EditDelete();
            ctrlSurface.Refresh();
        }

        protected override void ctrlGlass_AreaSelected(object sender, EventArgs e)
        {
            if (m_drawingConnector)
            {
                m_drawingConnector = false;
                bool cancelConnection = false;
                // A drag that never produced a connector (no AreaSelecting with a start block)
                // just ends here, with m_drawingConnector already cleared.
                if (m_connector == null)
                {
                    return;
                }

                // The drag counts only if it began on an active handle of the start selector;
                // otherwise it is cancelled below.
                if (m_connectorStartSelector != null && m_connectorStartSelector.ValidHandleActive)
                {
                    // User dragged an area without an ending selection. Add a junction at the end of the line.
                    if (m_connectorEndSelector == null)
                    {
                        // The junction is centred on the drag end point and snapped to the grid: a
                        // 10x10 joint at end point (100,50) starts at (95,45) before snapping. Its
                        // selector is created directly, not added to the panel, and its arrow is
                        // forced from the start point's direction.
                        SelectedComponents.Add(m_connector);
                        m_connector.Selected = true;
                        LineJointControl joint = new LineJointControl();
                        joint.Location = ctrlSurface.EditorGrid.SnapTo(new Point(ctrlGlass.EndPoint.X - joint.Width / 2, ctrlGlass.EndPoint.Y - joint.Height / 2));
                        Add(joint, null, true, false, false);
                        m_connectorEndSelector = new ConnectorSelectionControl(this, joint, ctrlSurface, false);
                        m_connectorEndSelector.ForceSelectedArrow(ConnectorControl.GetDefaultArrowDirection(PointToClient(m_connectorStartPoint), joint.Location));
                        ConnectorEndControl = joint;
                    }

                    // Standard ending point selection
                    if ((m_connectorEndSelector != null && m_connectorEndSelector.ValidHandleActive))
                    {
                        m_connector.ArrowDirection = m_connectorEndSelector.EndingArrowDirection;
                        // When the connector already has a destination, it is first removed from
                        // that block's inputs so that it is never listed as an input twice.
                        if (m_connector.DestinationConnection != null)
                        {
                            if (m_connector.DestinationConnection.Control.InputConnectors.Contains(m_connector))
                            {
                                m_connector.DestinationConnection.Control.InputConnectors.Remove(m_connector);
                            }
                        }
                        m_connector.DestinationConnection = new ValreVex.AutoPilot.Jet.Design.LineConnection(ConnectorEndControl, m_connectorEndSelector.EndingArrowDirection);
                        ConnectorEndControl.InputConnectors.Add(m_connector);
                        // A line that ends on the same side of the same block it started from is
                        // undone, for example dragging out of a block's right side back into its
                        // right side. Other sides of the same block are accepted.
                        if (m_connector.SourceConnection.Control == m_connector.DestinationConnection.Control && m_connector.SourceConnection.Side == m_connector.DestinationConnection.Side)
                        {
                            m_connector.DestinationConnection = null;
                            ConnectorEndControl.InputConnectors.Remove(m_connector);
                            cancelConnection = true;
                        }
                        else
                        {
                            ctrlSurface.Controls.Add(m_connector);
                        }
                    }
                    else
                    {
                        cancelConnection = true;
                    }
                }
                else
                {
                    // cancel drawing - it's not valid since it doesn't start inside a valid control
                    if (ConnectorStartControl != null)
                    {
                        cancelConnection = true;
                    }
                }
                // On cancel, the connector is taken back out of the start block's outputs, where
                // AreaSelecting put it. In every case the temporary line leaves the designer
                // panel; an accepted line stays on the surface.
                if (cancelConnection)
                {
                    ConnectorStartControl.OutputConnectors.Remove(m_connector);
                }
                pnlDesigner.Controls.Remove(m_connector);
                RemoveConnectorSelectors();
                m_connector = null;
                ctrlSurface.Refresh();

                return;
            }
            base.ctrlGlass_AreaSelected(sender, e);
        }

        /// <summary>
        /// The first event of a drag creates the line on the designer panel and registers it as an
        /// output of the start block. On every event, the line's bounds follow the rectangle being
        /// dragged.
        /// </summary>
        protected override void ctrlGlass_AreaSelecting(object sender, EventArgs e)
        {
            if (m_drawingConnector)
            {
                if (ConnectorStartControl != null)
                {
                    if (m_connector == null)
                    {
                        m_connector = ConnectorControl.CreateConnectorControl(JetDesignerForm.LineStyle);
                        pnlDesigner.Controls.Add(m_connector);
                        m_connector.BringToFront();
                        m_connector.SourceConnection = new ValreVex.AutoPilot.Jet.Design.LineConnection(ConnectorStartControl, m_startingPointArrowDirection);
                        // Primary and alternate outputs alternate. A later output takes the
                        // opposite of the first output's IsPrimary flag, and the first output is
                        // primary unless the block's model supports an alternate goto. For such a
                        // block the first line is non-primary and the next is primary.
                        if (m_connector.SourceConnection.Control.OutputConnectors.Count > 0)
                        {
                            m_connector.SourceConnection.IsPrimary = !m_connector.SourceConnection.Control.OutputConnectors[0].SourceConnection.IsPrimary;
                        }
                        else
                        {
                            m_connector.SourceConnection.IsPrimary = !(m_connector.SourceConnection.Control.MyFlowchartObject is ISupportsAlternateGoto);
                        }
                        ConnectorStartControl.OutputConnectors.Add(m_connector);
                    }
                    m_connector.Bounds = ctrlGlass.SelectingArea;
                    ctrlSurface.Refresh();
                }
            }
            else
            {
                base.ctrlGlass_AreaSelecting(sender, e);
            }
        }

        /// <summary>
        /// Connectors are painted first, so the selectors are drawn on top of them.
        /// </summary>
        private void ctrlSurface_Paint(object sender, PaintEventArgs e)
        {
            DrawConnectors(e.Graphics);
            if (m_connectorStartSelector != null)
            {
                m_connectorStartSelector.Draw(e.Graphics);
            }
            if (m_connectorEndSelector != null)
            {
                m_connectorEndSelector.Draw(e.Graphics);
            }
        }

        /// <summary>
        /// Probes the point and four points 12 px away diagonally, e.g. (50,50), (38,38), (62,38),
        /// (62,62) and (38,62). It first skips transparent children and then allows them. Throws
        /// ArgumentNullException for a null parent.
        /// </summary>
        public static Control GetChildNearPoint(Point point, Control parent)
        {
            if (parent == null)
            {
                throw new ArgumentNullException("parent");
            }

            int surroundingSpace = 12;

            List<Point> points = new List<Point>();
            points.Add(point);
            points.Add(new Point(point.X - surroundingSpace, point.Y - surroundingSpace));
            points.Add(new Point(point.X + surroundingSpace, point.Y - surroundingSpace));
            points.Add(new Point(point.X + surroundingSpace, point.Y + surroundingSpace));
            points.Add(new Point(point.X - surroundingSpace, point.Y + surroundingSpace));
            Control control = GetChildNearPoint(points, parent, GetChildAtPointSkip.Transparent);
            if (control == null)
            {
                control = GetChildNearPoint(points, parent, GetChildAtPointSkip.None);
            }
            return control;
        }

        /// <summary>
        /// Limited to using Transparent or None as the skipValue because of the call to parent.GetChildAtPoint.
        /// </summary>
        private static Control GetChildNearPoint(IEnumerable<Point> points, Control parent, GetChildAtPointSkip skipValue)
        {
            // The loop stops at the first probed point that hits a non-connector. A connector or
            // null is returned only from the last probe, when no earlier probe hit a
            // non-connector.
            Control control = null;
            foreach (Point point in points)
            {
                control = parent.GetChildAtPoint(point, skipValue);
                if (control != null && !(control is ConnectorControl))
                {
                    break;
                }
            }
            return control;
        }

        /// <summary>
        /// Near a block, dragging builds an end selector on it. When not dragging, a start selector
        /// is built unless the block is already the start block or is selected. Away from blocks,
        /// the start selector is dropped when not dragging, and the end selector unless the pointer
        /// is over it.
        /// </summary>
        private void ctrlGlass_MouseMove(object sender, MouseEventArgs e)
        {
            Control activeControl = GetChildNearPoint(e.Location, ctrlSurface);
            if (activeControl != null)
            {
                if (activeControl is FlowchartControlBase)
                {
                    if (m_drawingConnector)
                    {
                        CreateConnectorEndSelector((FlowchartControlBase)activeControl);
                    }
                    else if (activeControl != ConnectorStartControl && !SelectedComponents.Contains(activeControl))
                    {
                        CreateConnectorStartSelector((FlowchartControlBase)activeControl);
                    }
                }
            }
            else
            {
                if (ConnectorStartControl != null && !m_drawingConnector)
                {
                    RemoveConnectorStartSelector();
                }
                if (ConnectorEndControl != null)
                {
                    if (pnlDesigner.GetChildAtPoint(e.Location) != m_connectorEndSelector)
                    {
                        RemoveConnectorEndSelector();
                    }
                }
            }
            if (m_connectorEndSelector != null && activeControl != null)
            {
                // The pointer is made relative to the control under it and shifted by 10 px on
                // each axis before the handle hit test: a pointer at (120,80) over a control at
                // (100,60) gives (30,30).
                Point mousePos = e.Location;
                mousePos.X -= activeControl.Location.X;
                mousePos.Y -= activeControl.Location.Y;
                mousePos.X += 10;
                mousePos.Y += 10;
                m_connectorEndSelector.DetectSelectedHandle(mousePos);
            }
        }

        /// <summary>
        /// Validates the model, not the controls, so callers synchronize first. On failure, the
        /// offending block is given an error selection when it can be found, and the message is
        /// shown.
        /// </summary>
        public bool ValidateFlowchart()
        {
            string errorMessage;
            IFlowchartObject invalidComponent;
            bool result = this.MyFlowchart.Validate(out errorMessage, out invalidComponent);
            if (!result)
            {
                if (invalidComponent != null)
                {
                    FlowchartControlBase invalidControl = FindFlowchartControl(invalidComponent);
                    if (invalidControl != null)
                    {
                        IndicateComponentError(invalidControl);
                    }
                }
                MessageBox.Show(this, errorMessage, "Unable to Save Flowchart", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            return result;
        }

        /// <summary>
        /// Matches by reference across all components; the last match wins, and null is returned
        /// when no block owns the object.
        /// </summary>
        private FlowchartControlBase FindFlowchartControl(IFlowchartObject flowchartObject)
        {
            FlowchartControlBase flowchartControl = null;
            foreach (object component in this.Components)
            {
                FlowchartControlBase control = component as FlowchartControlBase;
                if (control != null && control.MyFlowchartObject == flowchartObject)
                {
                    flowchartControl = control;
                }
            }
            return flowchartControl;
        }
    }
}
