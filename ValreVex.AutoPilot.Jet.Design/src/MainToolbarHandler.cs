/*
 * Connects the flowchart designer's toolbar and menu tools to actions on the main JetDesignerForm
 * and on its active flowchart editor. Each public handler carries one or more ToolBarHandler
 * attributes naming the tool keys it serves, and most handlers forward to MyForm.ActiveEditor or
 * to the form itself. Toggle enables and disables tools from the active editor's state, such as
 * selection, clipboard and target system. Every open handler builds a FlowchartDesigner child in
 * the same order: create it, attach the "Context" menu, set its title and MdiParent, show it, then
 * load its data; the ARC handlers also set the schedule and target macro. The line-style handler
 * writes the static JetDesignerForm.LineStyle and uses the base IgnoreClicks flag while it
 * rewrites button states.
 */
using System;
using System.IO;
using System.Windows.Forms;
using Infragistics.Win.UltraWinToolbars;
using ValreVex.RemoteControls.ObjectModel;
using ValreVex.RemoteControls.ArcPlus;
using ValreVex.AutoPilot.Framework;
using ValreVex.Core.UI.Toolbars;

namespace ValreVex.AutoPilot.Jet.Design
{
  #region -----<  MainToolbarHandler  >----------------------------------------
  //*************************************************************************
  //  Class: MainToolbarHandler
  //
  /// <summary>
  /// Class that handles events fired from the toolbar tools.
  /// </summary>
  //*************************************************************************
  internal sealed class MainToolbarHandler : ToolBarHandlerBase<JetDesignerForm>
  {
    #region -----<  fields  >---------------------------------------------------
    /// <summary>
    /// Keys of the two state buttons that choose the connector line style. ToolsStraightLine walks
    /// this list so that only the clicked key stays checked. A new style would need a key here, a
    /// ToolBarHandler attribute on that method and a case in its switch.
    /// </summary>
    private static readonly string[] s_lineStyles = new string[] {
                                                    "ToolsStraightLine", "ToolsRoutedLine" };
    #endregion


    #region -----<  initialization  >--------------------------------------------
    //*************************************************************************
    //  Constructor
    //*************************************************************************
    public MainToolbarHandler(JetDesignerForm myForm, UltraToolbarsManager myToolbar)
      : base(myForm, myToolbar)
    {
    } 
    #endregion


    #region -----<  Run-time Methods  >---------------------------------------
    //*************************************************************************
    //  Method: Toggle
    //
    /// <summary>
    /// Enable or disable the toolbar tools depending on the program state.
    /// </summary>
    //*************************************************************************
    public override void Toggle()
    {
      // Every later flag is ANDed with anyFlowchart first, so with no active editor each flag is
      // false and ActiveEditor is never dereferenced.
      bool anyFlowchart = this.MyForm.ActiveEditor != null;
      bool anythingSelected = (anyFlowchart && this.MyForm.ActiveEditor.IsSomethingSelected());
      bool clipboardHasData = (anyFlowchart && this.MyForm.ActiveEditor.IsClipboardNotEmpty());
      // True only when the active flowchart targets AutoPilot; ArcSolo and both ArcPlus timing
      // targets give false.
      bool autoPilotFlowchart = (anyFlowchart && this.MyForm.ActiveEditor.MyFlowchart.TargetSystem == FlowchartTargetSystem.AutoPilot);
    
      // Example: an ArcSolo flowchart is open, nothing is selected and the clipboard is empty. The
      // file tools and Select All are enabled, while Cut, Copy, Delete, Paste, Error Handling and
      // Manage Calendars are disabled. Tools not named here, such as Undo, Redo, the open tools
      // and the view tools, keep whatever enabled state they already had.
      ToolsCollectionBase tools = this.MyToolBar.Tools;
      tools["FileClose"].SharedProps.Enabled = anyFlowchart;
      tools["FileSave"].SharedProps.Enabled = anyFlowchart;
      tools["DeleteFlowchart"].SharedProps.Enabled = anyFlowchart;
      tools["FileSaveAs"].SharedProps.Enabled = anyFlowchart;
      tools["EditSelectAll"].SharedProps.Enabled = anyFlowchart;
      tools["FileSchedule"].SharedProps.Enabled = anyFlowchart;
      // Error handling and calendar management are offered only for AutoPilot flowcharts, so they
      // stay disabled for ARC targets even when an editor is open.
      tools["FileErrorHandling"].SharedProps.Enabled = autoPilotFlowchart;
      // Cut, Copy and Delete depend on the selection, but Paste depends on the clipboard. Paste
      // can therefore be enabled with nothing selected.
      tools["EditCut"].SharedProps.Enabled = anythingSelected;
      tools["EditCopy"].SharedProps.Enabled = anythingSelected;
      tools["EditDelete"].SharedProps.Enabled = anythingSelected;
      tools["EditPaste"].SharedProps.Enabled = clipboardHasData;
      tools["ToolsManageCalendars"].SharedProps.Enabled = autoPilotFlowchart;
    } 
    #endregion


    #region -----<  FILE Menu  >-----------------------------------------------
    //*************************************************************************
    //  Method: Exit
    //
    /// <summary>
    /// File -> Exit
    /// </summary>
    //*************************************************************************
    [ToolBarHandler("FileExit")]
    public void FileExit(object sender, ToolClickEventArgs e)
    {
      // Closes the main designer form, not just the active flowchart. FileClose below closes only
      // the current child.
      this.MyForm.Close();
    }

    //*************************************************************************
    //  Method: SaveAsImage
    //
    /// <summary>
    /// File -> Save as Image
    /// </summary>
    //*************************************************************************
    [ToolBarHandler("SaveAsImage")]
    public void FileSaveAsImage(object sender, ToolClickEventArgs e)
    {
      // The using block disposes the dialog whether or not the user confirms.
      using (SaveFileDialog dlg = new SaveFileDialog())
      {
        // Build the filter
        dlg.Filter = "PNG Files|*.png";

        // ActiveEditor is checked only after the dialog closes. A cancelled dialog, or a moment
        // with no open flowchart, writes no file. The image is always written as PNG, the only
        // filter offered.
        if (dlg.ShowDialog(this.MyForm) == DialogResult.OK && MyForm.ActiveEditor != null)
          MyForm.ActiveEditor.SaveToImage(dlg.FileName, System.Drawing.Imaging.ImageFormat.Png);
      }
    }

    //*************************************************************************
    //  Method: RestoreFromFile
    //
    /// <summary>
    /// File -> Restore from File
    /// </summary>
    //*************************************************************************
    [ToolBarHandler("RestoreFromFile")]
    public void FileRestoreFromFile(object sender, ToolClickEventArgs e)
    {
      using (OpenFileDialog dlg = new OpenFileDialog())
      {
        dlg.Filter = "JET Files|*.jet";
        // Starts in the user's JetFlowcharts folder and lists only .jet files. The chosen path is
        // handed to the active editor's RestoreFromFile.
        dlg.InitialDirectory = APPaths.UserFolders[AutoPilotUserFolder.JetFlowcharts];

        if (dlg.ShowDialog(this.MyForm) == DialogResult.OK && MyForm.ActiveEditor != null)
          MyForm.ActiveEditor.RestoreFromFile(dlg.FileName);
      }
    }

    //*************************************************************************
    //  Method: ErrorHandling
    //
    /// <summary>
    /// File -> Error Handling
    /// </summary>
    //*************************************************************************
    [ToolBarHandler("FileErrorHandling")]
    public void FileErrorHandling(object sender, ToolClickEventArgs e)
    {
      // The dialog is built from the active editor's flowchart without a null check. Toggle
      // enables this tool only while an AutoPilot flowchart is active.
      using (ErrorHandlingDialog dialog = new ErrorHandlingDialog(this.MyForm.ActiveEditor.MyFlowchart))
      {
        if (dialog.ShowDialog(this.MyForm) == DialogResult.OK)
        {
          // Values are copied back only on OK. OptionsChanged is then set, so the editor records
          // that its flowchart options were altered; Cancel leaves the flowchart untouched.
          this.MyForm.ActiveEditor.MyFlowchart.ErrorRestartDelay = dialog.ErrorRestartDelay;
          this.MyForm.ActiveEditor.MyFlowchart.ErrorNotificationList = dialog.NotificationList;
          this.MyForm.ActiveEditor.OptionsChanged = true;
        }
      }
    }
    #endregion


    #region -----<  EDIT Menu  >-----------------------------------------------
    //*************************************************************************
    //  Method: StraightLine
    //
    /// <summary>
    /// Edit -> StraightLine
    /// </summary>
    //*************************************************************************
    [ToolBarHandler("ToolsStraightLine")]
    [ToolBarHandler("ToolsRoutedLine")]
    public void ToolsStraightLine(object sender, ToolClickEventArgs e)
    {
      // Both line-style buttons are routed here, and e.Tool.Key tells which one was clicked.
      try
      {
        // IgnoreClicks stays set while the Checked state of both buttons is rewritten below.
        base.IgnoreClicks = true;

        // Make sure this button is an exclusive group.
        foreach (string toolKey in s_lineStyles)
        {
          (this.MyToolBar.Tools[toolKey] as StateButtonTool).Checked = 
                  (e.Tool.Key == toolKey);
        }

        // Any key other than ToolsRoutedLine selects straight lines; in practice that is
        // ToolsStraightLine. The style is stored in a static on JetDesignerForm, so it applies to
        // the whole designer rather than to one editor.
        switch (e.Tool.Key)
        {
          case "ToolsRoutedLine":
            JetDesignerForm.LineStyle = LineStyle.Routed;
            break;
          default:
            JetDesignerForm.LineStyle = LineStyle.Straight;
            break;
        }
      }
      finally
      {
        // Reset in finally, so the flag is cleared even if a tool lookup or the StateButtonTool
        // access throws.
        base.IgnoreClicks = false;
      }
    }

    //*************************************************************************
    //  Method: Cut
    //
    /// <summary>
    /// Edit -> Cut
    /// </summary>
    //*************************************************************************
    [ToolBarHandler("EditCut")]
    public void EditCut(object sender, ToolClickEventArgs e)
    {
      // Each edit handler forwards to the active editor and does nothing when no flowchart is
      // open.
      if (this.MyForm.ActiveEditor != null)
        this.MyForm.ActiveEditor.EditCut();
    }

    //*************************************************************************
    //  Method: Copy
    //
    /// <summary>
    /// Edit -> Copy
    /// </summary>
    //*************************************************************************
    [ToolBarHandler("EditCopy")]
    public void EditCopy(object sender, ToolClickEventArgs e)
    {
      if (this.MyForm.ActiveEditor != null)
        this.MyForm.ActiveEditor.EditCopy();
    }

    //*************************************************************************
    //  Method: Paste
    //
    /// <summary>
    /// Edit -> Paste
    /// </summary>
    //*************************************************************************
    [ToolBarHandler("EditPaste")]
    public void EditPaste(object sender, ToolClickEventArgs e)
    {
      if (this.MyForm.ActiveEditor != null)
        this.MyForm.ActiveEditor.EditPaste();
    }

    //*************************************************************************
    //  Method: Delete
    //
    /// <summary>
    /// Edit -> Delete
    /// </summary>
    //*************************************************************************
    [ToolBarHandler("EditDelete")]
    public void EditDelete(object sender, ToolClickEventArgs e)
    {
      if (this.MyForm.ActiveEditor != null)
        this.MyForm.ActiveEditor.EditDelete();
    }

    //*************************************************************************
    //  Method: SelectAll
    //
    /// <summary>
    /// Edit -> Select All
    /// </summary>
    //*************************************************************************
    [ToolBarHandler("EditSelectAll")]
    public void EditSelectAll(object sender, ToolClickEventArgs e)
    {
      if (this.MyForm.ActiveEditor != null)
        this.MyForm.ActiveEditor.EditSelectAll();
    }

    //*************************************************************************
    //  Method: Undo
    //
    /// <summary>
    /// Edit -> Undo
    /// </summary>
    //*************************************************************************
    [ToolBarHandler("EditUndo")]
    public void EditUndo(object sender, ToolClickEventArgs e)
    {
      // Undo and Redo go through the editor's UndoStack. Toggle does not set these tools' enabled
      // state.
      if (this.MyForm.ActiveEditor != null)
        this.MyForm.ActiveEditor.UndoStack.Undo();
    }

    //*************************************************************************
    //  Method: Redo
    //
    /// <summary>
    /// Edit -> Redo
    /// </summary>
    //*************************************************************************
    [ToolBarHandler("EditRedo")]
    public void EditRedo(object sender, ToolClickEventArgs e)
    {
      if (this.MyForm.ActiveEditor != null)
        this.MyForm.ActiveEditor.UndoStack.Redo();
    }
    #endregion


    #region -----<  FILE Menu  >-----------------------------------------------
    #region ---<  DELETE Flowchart  >-------------------------------------------
    //*************************************************************************
    //  Method: FileDelete
    //
    /// <summary>
    /// File -> Delete
    /// </summary>
    //*************************************************************************
    [ToolBarHandler("DeleteFlowchart")]
    public void FileDeleteFlowchart(object sender, ToolClickEventArgs e)
    {
      // This text is written to the diagnostics below in every case, including after a caught
      // exception.
      string diagnostics = "no error";

      try
      {
        // Nothing changes unless the user answers Yes. Delete runs before CloseCurrentForm, so the
        // flowchart is removed while its window is still the current form.
        if (MessageBox.Show("Are you sure you want to delete this Flowchart?", "Delete Flowchart", MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.Yes)
        {
          this.MyForm.ActiveEditor.Delete();
          this.MyForm.CloseCurrentForm();
        }
      }
      catch (Exception error)
      {
        // An exception from the prompt, Delete or the close is only logged; the user sees no
        // message box. The diagnostic line after the catch is still written.
        Core.ApplicationEvents.ApplicationLog.WriteEntry(error);
      }

      this.MyForm.WriteDiagnosticLine(diagnostics);
    } 
    #endregion

    #region ---<  SAVE Flowchart  >-------------------------------------------
    //*************************************************************************
    //  Method: FileSave
    //
    /// <summary>
    /// File -> Save
    /// </summary>
    //*************************************************************************
    [ToolBarHandler("FileSave")]
    public void FileSave(object sender, ToolClickEventArgs e)
    {
      // Save assigns this through its out parameter. The initial text remains only if Save throws
      // before assigning it.
      string diagnostics = "no error";

      // Earlier output is cleared first, so the pane shows only this save's result.
      this.MyForm.ClearDiagnostics();

      try
      {
        // false selects a plain save, while FileSaveAs passes true. On success the child window's
        // name is set from FlowchartName; the cast assumes the active MDI child is a
        // FlowchartDesigner.
        if (MyForm.ActiveEditor.Save(false, out diagnostics))
          ((FlowchartDesigner)MyForm.ActiveMdiChild).SetName(MyForm.ActiveEditor.FlowchartName);
      }
      catch (JetCompilerException error)
      {
        // A compile failure is shown to the user and logged. Other exception types are not caught
        // here.
        MessageBox.Show(error.Message);

        Core.ApplicationEvents.ApplicationLog.WriteEntry(error);
      }

      // Written after both the success path and the compile-error path.
      this.MyForm.WriteDiagnosticLine(diagnostics);
    }

    //*************************************************************************
    //  Method: SaveAs
    //
    /// <summary>
    /// File -> Save As
    /// </summary>
    //*************************************************************************
    [ToolBarHandler("FileSaveAs")]
    public void FileSaveAs(object sender, ToolClickEventArgs e)
    {
      // No initial value is needed because Save's out parameter assigns it. With no try block
      // here, any exception leaves the handler before WriteDiagnosticLine runs.
      string diagnostics;

      this.MyForm.ClearDiagnostics();

      // true selects the Save As path of Save. On success the child window's name is updated from
      // FlowchartName, as in FileSave.
      if (MyForm.ActiveEditor.Save(true, out diagnostics))
        ((FlowchartDesigner)MyForm.ActiveMdiChild).SetName(MyForm.ActiveEditor.FlowchartName);

      this.MyForm.WriteDiagnosticLine(diagnostics);
    }

    #endregion

    #region ---<  OPEN Flowchart  >-------------------------------------------
    //*************************************************************************
    //  Method: OpenARCSoloFlowchart
    //
    /// <summary>
    /// File -> Open -> ARCSolo Flowchart
    /// </summary>
    //*************************************************************************
    [ToolBarHandler("FileOpenArcSoloFlowchart")]
    public void FileOpenArcSoloFlowchart(object sender, ToolClickEventArgs e)
    {
      // The dialog supplies the network, site, selected macro, flowchart data and schedule that
      // are used below.
      using (OpenSoloFlowchartDialog aDialog = new OpenSoloFlowchartDialog())
      {
        if (aDialog.ShowDialog(this.MyForm) == DialogResult.OK)
        {
          // ArcSolo flowcharts have one fixed target, unlike the ARCPlus handlers, which choose a
          // target by firmware version.
          FlowchartTargetSystem targetSystem = FlowchartTargetSystem.ArcSolo;

          // The new designer is bound to the network and site picked in the dialog.
          FlowchartDesigner aChild = new FlowchartDesigner(this.MyForm, 
                                                   targetSystem, 
                                                   aDialog.SelectedNetwork, 
                                                   aDialog.SelectedSite);

          // Set the flowchart menu to JETMenu.
          this.MyToolBar.SetContextMenuUltra(aChild.MyEditor, "Context");

          // Set some properties for the child window.
          aChild.Text = aDialog.SelectedMacro.Name;
          // MdiParent makes the designer a child window of the main form, so it can become the
          // form's ActiveMdiChild.
          aChild.MdiParent = this.MyForm;

          // Show the flowchart window.
          aChild.Show();

          // Load the flowchart data.
          aChild.LoadData(aDialog.FlowchartData);

          // Load the schedule window.
          aChild.MyEditor.InitializeSchedule(aDialog.Schedule, 
                                         aDialog.ScheduleInterval);

          // Set the loaded flag so the compiler can replace or insert this flowchart.
          aChild.MyEditor.TargetMacro = aDialog.SelectedMacro;
        }
      }
    }

    //*************************************************************************
    //  Method: OpenARCPlusFlowchart
    //
    /// <summary>
    /// File -> Open -> ARCPlus Flowchart
    /// </summary>
    //*************************************************************************
    [ToolBarHandler("FileOpenArcPlus")]
    public void FileOpenArcPlus(object sender, ToolClickEventArgs e)
    {
      using (OpenFlowchartDialog aDialog = new OpenFlowchartDialog())
      {
        if (aDialog.ShowDialog(this.MyForm) == DialogResult.OK)
        {
          // The selected site is cast to ArcPlusUnit. If its FirmwareVersion is below
          // ArcSite.Version3, the target is ArcPlusAbsoluteTiming; otherwise it is
          // ArcPlusRelativeTiming.
          FlowchartTargetSystem targetSystem = (((ArcPlusUnit)aDialog.SelectedSite).FirmwareVersion < ArcSite.Version3 ? FlowchartTargetSystem.ArcPlusAbsoluteTiming : FlowchartTargetSystem.ArcPlusRelativeTiming);

          // The designer gets the timing target chosen above, together with the dialog's network
          // and site.
          FlowchartDesigner aChild = new FlowchartDesigner(this.MyForm, 
                                                   targetSystem, 
                                                   aDialog.SelectedNetwork, 
                                                   aDialog.SelectedSite);

          // Set the flowchart menu to JETMenu.
          this.MyToolBar.SetContextMenuUltra(aChild.MyEditor, "Context");

          // Set some properties for the child window.
          aChild.Text = aDialog.SelectedMacro.Name;
          // Same window setup as the ArcSolo handler; only the dialog type and the target choice
          // differ.
          aChild.MdiParent = this.MyForm;

          // Show the flowchart window.
          aChild.Show();

          // Load the flowchart data.
          aChild.LoadData(aDialog.FlowchartData);

          // Load the schedule window.
          aChild.MyEditor.InitializeSchedule(aDialog.Schedule, 
                                         aDialog.ScheduleInterval);

          // Set the loaded flag so the compiler can replace or insert this flowchart.
          aChild.MyEditor.TargetMacro = aDialog.SelectedMacro;
        }
      }
    }

    //*************************************************************************
    //  Method: OpenAutoPilot
    //
    /// <summary>
    /// File -> Open -> AutoPilot Flowchart
    /// </summary>
    //*************************************************************************
    [ToolBarHandler("FileOpenAutoPilot")]
    public void FileOpenAutoPilot(object sender, ToolClickEventArgs e)
    {
      using (OpenFileDialog aDialog = new OpenFileDialog())
      {
        // Uses the shared JET file filter and starts in the AutoPilotData folder, not the
        // JetFlowcharts folder used by FileRestoreFromFile.
        aDialog.Filter = APFileTypes.JetFileFilter;
        aDialog.InitialDirectory = APPaths.UserFolders[AutoPilotUserFolder.AutoPilotData];

        if (aDialog.ShowDialog(this.MyForm) == DialogResult.OK)
        {
          // AutoPilot flowcharts are opened from a file, so no network or site is passed. Unlike
          // the ARC handlers, no schedule or target macro is set after loading.
          FlowchartDesigner aChild = new FlowchartDesigner(this.MyForm, FlowchartTargetSystem.AutoPilot, null, null);

          // Set the flowchart menu to JETMenu.
          this.MyToolBar.SetContextMenuUltra(aChild.MyEditor, "Context");

          // Set some properties for the child window.
          aChild.Text = Path.GetFileNameWithoutExtension(aDialog.FileName);
          // The title set above is the file name without folder or extension, so a file named
          // Pump.jet gets the title Pump.
          aChild.MdiParent = this.MyForm;

          // Show the flowchart window.
          aChild.Show();

          // Load the flowchart data.
          aChild.LoadData(aDialog.FileName);
        }
      }
    }

    //*************************************************************************
    //  Method: OpenARCSoloActiveFlowchart
    //
    /// <summary>
    /// File -> Open Active Solo Flowchart
    /// </summary>
    //*************************************************************************
    [ToolBarHandler("OpenARCSoloActiveFlowchart")]
    public void OpenARCSoloActiveFlowchart(object sender, ToolClickEventArgs e)
    {
      // Uses the same OpenFlowchartDialog, ArcPlusUnit cast and firmware-based target choice as
      // FileOpenArcPlus.
      using (OpenFlowchartDialog aDialog = new OpenFlowchartDialog())
      {
        if (aDialog.ShowDialog(this.MyForm) == DialogResult.OK)
        {
          // Firmware below ArcSite.Version3 selects absolute timing; any other version selects
          // relative timing.
          FlowchartTargetSystem targetSystem = (((ArcPlusUnit)aDialog.SelectedSite).FirmwareVersion < ArcSite.Version3 ? FlowchartTargetSystem.ArcPlusAbsoluteTiming : FlowchartTargetSystem.ArcPlusRelativeTiming);

          FlowchartDesigner aChild = new FlowchartDesigner(this.MyForm,
                                                     targetSystem,
                                                     aDialog.SelectedNetwork,
                                                     aDialog.SelectedSite);

          // Set the flowchart menu to JETMenu.
          this.MyToolBar.SetContextMenuUltra(aChild.MyEditor, "Context");

          // Set some properties for the child window.
          aChild.Text = aDialog.SelectedMacro.Name;
          // The window setup and loading order match the other ARC open handlers.
          aChild.MdiParent = this.MyForm;

          // Show the flowchart window.
          aChild.Show();

          // Load the flowchart data.
          aChild.LoadData(aDialog.FlowchartData);

          // Load the schedule window.
          aChild.MyEditor.InitializeSchedule(aDialog.Schedule,
                                         aDialog.ScheduleInterval);

          // Set the loaded flag so the compiler can replace or insert this flowchart.
          aChild.MyEditor.TargetMacro = aDialog.SelectedMacro;
        }
      }
    }

    #endregion

    #region ---<  NEW Flowchart  >-------------------------------------------
    //*************************************************************************
    //  Method: FileNew
    //
    /// <summary>
    /// File -> New
    /// </summary>
    //*************************************************************************
    [ToolBarHandler("FileNew")]
    public void FileNew(object sender, ToolClickEventArgs e)
    {
      // Creating the new flowchart is left entirely to the form.
      this.MyForm.NewFlowchart();
    }
    #endregion

    #region ---<  CLOSE Flowchart  >------------------------------------------
    //*************************************************************************
    //  Method: FileClose
    //
    /// <summary>
    /// File -> Close
    /// </summary>
    //*************************************************************************
    [ToolBarHandler("FileClose")]
    public void FileClose(object sender, ToolClickEventArgs e)
    {
      // Closes only the current child flowchart, unlike FileExit, which closes the main form.
      this.MyForm.CloseCurrentForm();
    }
    #endregion

    #region ---<  SCHEDULE  >-------------------------------------------------
    //*************************************************************************
    //  Method: FileSchedule
    //
    /// <summary>
    /// File -> Schedule
    /// </summary>
    //*************************************************************************
    [ToolBarHandler("FileSchedule")]
    public void FileSchedule(object sender, ToolClickEventArgs e)
    {
      // The schedule editor depends on the active flowchart's target system; there is no null
      // check on ActiveEditor.
      switch (this.MyForm.ActiveEditor.MyFlowchart.TargetSystem)
      {
        case FlowchartTargetSystem.ArcSolo:
          // ArcSolo schedules are edited through the ArcSolo compiler.
          ArcSolo.Compiler.EditSchedule(this.MyForm, this.MyForm.ActiveEditor.MyFlowchart);
          break;
        case FlowchartTargetSystem.ArcPlusAbsoluteTiming:
        // Both ArcPlus timing variants share the ArcPlus compiler's schedule editor.
        case FlowchartTargetSystem.ArcPlusRelativeTiming:
          ArcPlus.Compiler.EditSchedule(this.MyForm, this.MyForm.ActiveEditor.MyFlowchart);
          break;
        case FlowchartTargetSystem.AutoPilot:
          // The dialog receives the flowchart's own Schedule object. On OK this handler only sets
          // OptionsChanged and copies no values back itself.
          using (FlowchartScheduleDialog aDialog = new FlowchartScheduleDialog(this.MyForm.ActiveEditor.MyFlowchart.Schedule))
          {
            if (aDialog.ShowDialog(this.MyForm) == DialogResult.OK)
              MyForm.ActiveEditor.OptionsChanged = true;
          }
          // Any other target value falls out of the switch and does nothing.
          break;
      }
    } 
    #endregion

    #region ---<  TOOLS  >----------------------------------------------------
    #region ---<  CALENDARS  >-------------------------------------------------
    //*************************************************************************
    //  Method: ToolsManageCalendars
    //
    /// <summary>
    /// Tools -> Manage Calendars
    /// </summary>
    //*************************************************************************
    [ToolBarHandler("ToolsManageCalendars")]
    public void ToolsManageCalendars(object sender, ToolClickEventArgs e)
    {
      // Calendar editing runs as a modal dialog that is not passed the active flowchart. Nothing
      // is read from it after it closes.
      using (CalendarEditor calDialog = new CalendarEditor())
      {
        calDialog.ShowDialog(this.MyForm);
      }
    } 
    #endregion
    #endregion

    #region ---<  View  >-----------------------------------------------------
    //*************************************************************************
    //  Method: ViewToolbox
    //
    /// <summary>
    /// View -> Toolbox
    /// </summary>
    //*************************************************************************
    [ToolBarHandler("ViewToolbox")]
    public void ViewToolbox(object sender, ToolClickEventArgs e)
    {
      // The state button's Checked value, read after the click, decides whether the "Toolbox" dock
      // pane in udmMain is shown or closed.
      if ((e.Tool as StateButtonTool).Checked)
        MyForm.udmMain.ControlPanes["Toolbox"].Show();
      else
        MyForm.udmMain.ControlPanes["Toolbox"].Close();
    }

    //*************************************************************************
    //  Method: ViewProperties
    //
    /// <summary>
    /// View -> Properties
    /// </summary>
    //*************************************************************************
    [ToolBarHandler("ViewProperties")]
    public void ViewProperties(object sender, ToolClickEventArgs e)
    {
      // Follows the same Checked-driven show-or-close logic as ViewToolbox, for the "Properties"
      // pane.
      if ((e.Tool as StateButtonTool).Checked)
        MyForm.udmMain.ControlPanes["Properties"].Show();
      else
        MyForm.udmMain.ControlPanes["Properties"].Close();
    } 
    #endregion

    #region ---<  Help  >-----------------------------------------------------
    //*************************************************************************
    //  Method: HelpContents
    //
    /// <summary>
    /// Help -> Contents
    /// </summary>
    //*************************************************************************
    [ToolBarHandler("HelpJet")]
    public void HelpContents(object sender, ToolClickEventArgs e)
    {
      // Opens the JET help file from the system files map at the "Jet.htm" topic, with the main
      // form as parent.
      Help.ShowHelp(this.MyForm, APPaths.SystemFiles[AutoPilotSystemFile.JetHelp],
                    HelpNavigator.Topic, "Jet.htm");
    } 
    #endregion
    #endregion
  }
  #endregion
}
