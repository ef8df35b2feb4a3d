/*
 * A combo-box property editor for choosing an email list, stored as an integer property. The unit
 * comes from the owning editor chain's TargetUnit rather than from site settings.
 * InitializeToTarget fills the combo before each drop-down and selects the stored value, and the
 * ValueChanged handler writes the choice back. For ArcPlus the integer is an EmailList's
 * ListNumber, for ArcSolo it is the combo index with "None" at 0, and -1 means nothing is chosen.
 */
namespace ValreVex.AutoPilot.Jet.Design.PropertyEditors {
  using System;
  using System.Windows.Forms;
  using ValreVex.AutoPilot.Jet;
  using ValreVex.AutoPilot.Jet.ObjectSettings;
  using ValreVex.RemoteControls.ArcPlus;
  using ValreVex.RemoteControls.ArcSolo;
  using ValreVex.RemoteControls.ObjectModel;
  using Infragistics.Win;
  using Infragistics.Win.UltraWinEditors;

  [PropertyEditorType(FlowchartObjectPropertyType.EmailList)]
  public class EmailListEditor : PropertyEditorBase {
    private System.ComponentModel.IContainer components;
    private UltraComboEditor cboEditor;
    public EmailListEditor() {
      this.InitializeComponent();
    }
    /// <summary>
    /// When TargetUnit is neither an ArcPlusUnit nor an ArcSoloUnit, the combo is left empty and
    /// nothing is selected.
    /// </summary>
    protected override void InitializeToTarget() {
      int emailListNumber = this.GetValue<int>();
      this.cboEditor.Items.Clear();
      ValueListItem item = null;
      if (this.MyEditor.MyEditor.TargetUnit is ArcPlusUnit) {
        foreach (EmailList uiEmailList in (this.MyEditor.MyEditor.TargetUnit as ArcPlusUnit).EmailSettings.EmailLists) {
          // Empty lists are left out, so a combo position need not equal a ListNumber, and the
          // match is made on ListNumber.
          if (!uiEmailList.IsEmpty) {
            ValueListItem vi = this.cboEditor.Items.Add(uiEmailList);
            if (uiEmailList.ListNumber == emailListNumber) {
              item = vi;
            }
          }
        }
      } else if (this.MyEditor.MyEditor.TargetUnit is ArcSoloUnit) {
        // "None" sits at index 0, so a stored 1 selects the first ArcSolo email list name.
        this.cboEditor.Items.Add("None");
        foreach (string emailList in (this.MyEditor.MyEditor.TargetUnit as ArcSoloUnit).EmailList) {
          this.cboEditor.Items.Add(emailList);
        }
        // A stored index at or beyond Count matches nothing and leaves the selection cleared.
        if (emailListNumber != -1 && emailListNumber < this.cboEditor.Items.Count) {
          item = this.cboEditor.Items[emailListNumber];
        }
      }
      this.cboEditor.SelectedItem = item;
    }
    /// <summary>
    /// Stores the ListNumber for ArcPlus or the combo index for ArcSolo, or -1 when the selection
    /// is cleared, then refreshes the label.
    /// </summary>
    private void cboEditor_ValueChanged(object sender, EventArgs e) {
      if (this.cboEditor.SelectedItem != null) {
        if (this.MyEditor.MyEditor.TargetUnit is ArcPlusUnit) {
          this.UpdateValue(((EmailList)this.cboEditor.SelectedItem.DataValue).ListNumber);
        } else if (this.MyEditor.MyEditor.TargetUnit is ArcSoloUnit) {
          this.UpdateValue(this.cboEditor.SelectedIndex);
        }
      } else {
        this.SetValue(-1);
      }
      this.TargetObject.UpdateLabel();
    }
    /// <summary>
    /// Rebuilds the items just before the list opens so it reflects the unit's current email lists.
    /// </summary>
    private void cboEditor_BeforeDropDown(object sender, System.ComponentModel.CancelEventArgs e) {
      this.InitializeToTarget();
    }
    /// <summary>
    /// Clears the combo and stores the -1 sentinel together, so the display and the value agree.
    /// </summary>
    public override void ResetValue() {
      this.cboEditor.SelectedIndex = -1;
      this.SetValue(-1);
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
      this.cboEditor.Dock = DockStyle.Fill;
      this.cboEditor.DropDownStyle = Infragistics.Win.DropDownStyle.DropDown;
      this.cboEditor.Location = new System.Drawing.Point(0, 0);
      this.cboEditor.Margin = new Padding(0);
      this.cboEditor.Name = "cboEditor";
      this.cboEditor.Size = new System.Drawing.Size(150, 21);
      this.cboEditor.TabIndex = 34;
      this.cboEditor.BeforeDropDown += new System.ComponentModel.CancelEventHandler(this.cboEditor_BeforeDropDown);
      this.cboEditor.ValueChanged += new EventHandler(this.cboEditor_ValueChanged);
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = AutoScaleMode.Font;
      this.Controls.Add(this.cboEditor);
      this.Name = "EmailListEditor";
      this.Size = new System.Drawing.Size(150, 21);
      ((System.ComponentModel.ISupportInitialize)this.cboEditor).EndInit();
      this.ResumeLayout(false);
      this.PerformLayout();
    }
  }
}
