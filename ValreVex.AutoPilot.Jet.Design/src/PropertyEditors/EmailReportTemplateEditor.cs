/*
 * A combo-box editor for an email report's template that stores an integer index and also copies
 * the chosen template's name into the object's EmailReportSettings. Items are rebuilt from the
 * target unit before every drop-down, and templates without a name are left out for both unit
 * kinds. On a change, the handler stores the index and then looks the template up again by that
 * index to set TemplateName.
 */
namespace ValreVex.AutoPilot.Jet.Design.PropertyEditors {
 using System;
 using ValreVex.AutoPilot.Jet.ObjectSettings;
 using ValreVex.RemoteControls.ArcPlus;
 using ValreVex.RemoteControls.ArcSolo;
 using Infragistics.Win;
 using Infragistics.Win.UltraWinEditors;

 /// <summary>
 /// Editor managing changes to an email report template. The EmailReportSettings class
 /// uses the index into the template collection to determine which template to use.
 /// The value we need to manage here is the index of the template.
 /// </summary>
 [PropertyEditorType(FlowchartObjectPropertyType.EmailReportTemplate)]
 public class EmailReportTemplateEditor : PropertyEditorBase {
  /// <summary>
  /// Stored when nothing is chosen; no combo item ever carries this value, so it never matches one.
  /// </summary>
  private const int NO_ITEM_SELECTED = -1;
  private System.ComponentModel.IContainer components;
  private UltraComboEditor cboEditor;

  public EmailReportTemplateEditor() {
   this.InitializeComponent();
  }
  /// <summary>
  /// When the unit is of neither kind, the items are cleared and no selection is set.
  /// </summary>
  protected override void InitializeToTarget() {
   int activeTemplateIndex = this.GetValue<int>();
   this.cboEditor.Items.Clear();
   ValueListItem item = null;
   if (this.MyEditor.MyEditor.TargetUnit is ArcPlusUnit) {
    foreach (EmailTemplate emailTemplate in (this.MyEditor.MyEditor.TargetUnit as ArcPlusUnit).EmailTemplates) {
     // Nameless ArcPlus templates are skipped, and the match uses the template's own Index rather
     // than its combo position.
     if (!string.IsNullOrEmpty(emailTemplate.Name)) {
      ValueListItem vi = this.cboEditor.Items.Add(emailTemplate);
      if (emailTemplate.Index == activeTemplateIndex) {
       item = vi;
      }
     }
    }
    this.cboEditor.SelectedItem = item;
   } else if (this.MyEditor.MyEditor.TargetUnit is ArcSoloUnit) {
    // Each combo item carries its TemplateName position, because unnamed templates are skipped.
    int templateIndex = 0;
    // For example, names ["A", "", "C"] give items carrying 0 and 2, and a stored 2 selects "C".
    foreach (string emailTemplate in (this.MyEditor.MyEditor.TargetUnit as ArcSoloUnit).TemplateName) {
     if (!string.IsNullOrEmpty(emailTemplate)) {
      ValueListItem vi = this.cboEditor.Items.Add(templateIndex, emailTemplate);
      if (templateIndex == activeTemplateIndex) {
       item = vi;
      }
     }
     templateIndex++;
    }
    // There is no "None" entry here, so a stored -1 matches no item and clears the selection.
    this.cboEditor.SelectedItem = item;
   }
  }
  /// <summary>
  /// For ArcPlus, the name lookup indexes EmailTemplates by the template's Index value, used as a
  /// collection position.
  /// </summary>
  private void cboEditor_ValueChanged(object sender, EventArgs e) {
   if (this.MyEditor.MyEditor.TargetUnit is ArcPlusUnit) {
    if (this.cboEditor.SelectedItem != null) {
     int templateIndex = ((EmailTemplate)this.cboEditor.SelectedItem.DataValue).Index;
     this.UpdateValue(templateIndex);
     EmailReportSettings setting = this.TargetObject.MyFlowchartObject.Settings as EmailReportSettings;
     ArcPlusUnit target = this.MyEditor.MyEditor.TargetUnit as ArcPlusUnit;
     // Besides the stored index, the chosen template's name is written into the
     // EmailReportSettings.
     setting.TemplateName = target.EmailTemplates[templateIndex].Name;
    } else {
     // Clearing the selection stores -1 but leaves the settings' TemplateName as it was.
     this.SetValue(NO_ITEM_SELECTED);
    }
   } else if (this.MyEditor.MyEditor.TargetUnit is ArcSoloUnit) {
    if (this.cboEditor.SelectedItem != null) {
     // DataValue is the boxed TemplateName position added during filling, so it indexes
     // TemplateName directly; for example, 2 gives "C".
     int templateIndex = (int)this.cboEditor.SelectedItem.DataValue;
     this.UpdateValue(templateIndex);
     EmailReportSettings setting = this.TargetObject.MyFlowchartObject.Settings as EmailReportSettings;
     ArcSoloUnit target = this.MyEditor.MyEditor.TargetUnit as ArcSoloUnit;
     setting.TemplateName = target.TemplateName[templateIndex];
    } else {
     this.SetValue(NO_ITEM_SELECTED);
    }
   }
   
    // The label is refreshed even when the unit is of neither kind and nothing was stored.
    this.TargetObject.UpdateLabel();
  }
  /// <summary>
  /// Refilling before opening picks up templates renamed or added on the unit since the last fill.
  /// </summary>
  private void cboEditor_BeforeDropDown(object sender, System.ComponentModel.CancelEventArgs e) {
   this.InitializeToTarget();
  }
  /// <summary>
  /// Clears the visible selection and the stored index together.
  /// </summary>
  public override void ResetValue() {
   this.cboEditor.SelectedIndex = NO_ITEM_SELECTED;
   this.SetValue(NO_ITEM_SELECTED);
  }
  protected override void Dispose(bool disposing) {
   if (disposing && this.components != null) {
    this.components.Dispose();
   }
   base.Dispose(disposing);
  }
  private void InitializeComponent() {
   this.cboEditor = new UltraComboEditor();
   ((System.ComponentModel.ISupportInitialize)this.cboEditor).BeginInit();
   this.SuspendLayout();
   this.cboEditor.Dock = System.Windows.Forms.DockStyle.Fill;
   this.cboEditor.DropDownStyle = Infragistics.Win.DropDownStyle.DropDown;
   this.cboEditor.Location = new System.Drawing.Point(0, 0);
   this.cboEditor.Margin = new System.Windows.Forms.Padding(0);
   this.cboEditor.Name = "cboEditor";
   this.cboEditor.Size = new System.Drawing.Size(150, 21);
   this.cboEditor.TabIndex = 35;
   this.cboEditor.BeforeDropDown += new System.ComponentModel.CancelEventHandler(this.cboEditor_BeforeDropDown);
   this.cboEditor.ValueChanged += new EventHandler(this.cboEditor_ValueChanged);
   this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
   this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
   this.Controls.Add(this.cboEditor);
   this.Name = "EmailReportTemplateEditor";
   this.Size = new System.Drawing.Size(150, 21);
   ((System.ComponentModel.ISupportInitialize)this.cboEditor).EndInit();
   this.ResumeLayout(false);
   this.PerformLayout();
  }
 }
}
