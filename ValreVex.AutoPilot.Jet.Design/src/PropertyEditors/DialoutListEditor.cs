/*
 * A combo-box property editor that lets the user pick a dial-out list for a flowchart object and
 * stores the choice as an integer. It finds the unit through the object's site settings, looking
 * up the network name in SiteManager.Networks and then the unit by site id. It refills the combo
 * before each drop-down and writes the choice back when the value changes. The integer's meaning
 * depends on the unit kind. For ArcPlus it is a list's own ListNumber, for ArcSolo it is a combo
 * position with "None" at 0, and -1 means nothing is chosen.
 */
namespace ValreVex.AutoPilot.Jet.Design.PropertyEditors {
  using System;
  using System.Windows.Forms;
  using ValreVex.AutoPilot.Framework;
  using ValreVex.AutoPilot.Jet;
  using ValreVex.AutoPilot.Jet.ObjectSettings;
  using ValreVex.RemoteControls.ArcPlus;
  using ValreVex.RemoteControls.ArcSolo;
  using ValreVex.RemoteControls.ObjectModel;
  using Infragistics.Win;
  using Infragistics.Win.UltraWinEditors;

  [PropertyEditorType(FlowchartObjectPropertyType.DialoutList)]
  public class DialoutListEditor : PropertyEditorBase {
    private System.ComponentModel.IContainer components;
    private UltraComboEditor cboEditor;
    public DialoutListEditor() {
      this.InitializeComponent();
    }
    /// <summary>
    /// Rebuilds the items from the current unit and selects the one that matches the stored value.
    /// The list stays empty and nothing is selected when the settings are not SiteSettingsBase, the
    /// network name is empty or unknown, or the unit is of neither kind.
    /// </summary>
    protected override void InitializeToTarget() {
      int dialOutListNumber = this.GetValue<int>();
      this.cboEditor.Items.Clear();
      ValueListItem item = null;
      SiteSettingsBase ss = this.TargetObject.MyFlowchartObject.Settings as SiteSettingsBase;
      if (ss != null && !string.IsNullOrEmpty(ss.NetworkName)) {
        if (SiteManager.Networks.Contains(ss.NetworkName)) {
          if (SiteManager.Networks[ss.NetworkName].GetUnit(ss.SiteId) is ArcPlusUnit) {
            foreach (EsiDialoutList dialoutList in (SiteManager.Networks[ss.NetworkName].GetUnit(ss.SiteId) as ArcPlusUnit).EsiSettings.DialoutLists) {
              // Empty lists are skipped, so for ArcPlus a combo position does not follow the list
              // number, and matching is done on ListNumber instead.
              if (!dialoutList.IsEmpty) {
                ValueListItem vi = this.cboEditor.Items.Add(dialoutList);
                if (dialoutList.ListNumber == dialOutListNumber) {
                  item = vi;
                }
              }
            }
          } else if (SiteManager.Networks[ss.NetworkName].GetUnit(ss.SiteId) is ArcSoloUnit) {
            ArcSoloUnit arcSoloTarget = SiteManager.Networks[ss.NetworkName].GetUnit(ss.SiteId) as ArcSoloUnit;
            // "None" takes position 0, so the first ArcSolo list sits at index 1, and a stored
            // value of 2 selects the second list name.
            this.cboEditor.Items.Add("None");
            foreach (string dialoutList in arcSoloTarget.DialOutList) {
              this.cboEditor.Items.Add(dialoutList);
            }
            // A stored value past the end selects nothing; for example, 5 with only "None" plus
            // three names (Count 4) leaves the selection cleared.
            if (dialOutListNumber != -1 && dialOutListNumber < this.cboEditor.Items.Count) {
              item = this.cboEditor.Items[dialOutListNumber];
            }
          }
        }
      }
      this.cboEditor.SelectedItem = item;
    }
    /// <summary>
    /// Writes the choice back, using the ListNumber carried in the item's data value for ArcPlus
    /// and the raw combo index for ArcSolo. A cleared selection stores -1, and the label is
    /// refreshed in every case.
    /// </summary>
    private void cboEditor_ValueChanged(object sender, EventArgs e) {
      SiteSettingsBase ss = this.TargetObject.MyFlowchartObject.Settings as SiteSettingsBase;
      if (this.cboEditor.SelectedItem != null) {
        if (SiteManager.Networks[ss.NetworkName].GetUnit(ss.SiteId) is ArcPlusUnit) {
          // The cast relies on InitializeToTarget having added ArcPlus items as EsiDialoutList
          // objects.
          this.UpdateValue(((EsiDialoutList)this.cboEditor.SelectedItem.DataValue).ListNumber);
        } else if (SiteManager.Networks[ss.NetworkName].GetUnit(ss.SiteId) is ArcSoloUnit) {
          this.UpdateValue(this.cboEditor.SelectedIndex);
        }
      } else {
        this.SetValue(-1);
      }
      this.TargetObject.UpdateLabel();
    }
    /// <summary>
    /// Refilling before each opening makes lists changed on the unit since the last fill appear.
    /// </summary>
    private void cboEditor_BeforeDropDown(object sender, System.ComponentModel.CancelEventArgs e) {
      this.InitializeToTarget();
    }
    /// <summary>
    /// Clears both the combo selection and the stored value to the -1 sentinel.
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
      this.cboEditor.TabIndex = 35;
      this.cboEditor.BeforeDropDown += new System.ComponentModel.CancelEventHandler(this.cboEditor_BeforeDropDown);
      this.cboEditor.ValueChanged += new EventHandler(this.cboEditor_ValueChanged);
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = AutoScaleMode.Font;
      this.Controls.Add(this.cboEditor);
      this.Name = "DialoutListEditor";
      this.Size = new System.Drawing.Size(150, 21);
      ((System.ComponentModel.ISupportInitialize)this.cboEditor).EndInit();
      this.ResumeLayout(false);
      this.PerformLayout();
    }
  }
}
