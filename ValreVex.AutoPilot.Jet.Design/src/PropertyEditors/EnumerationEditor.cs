/*
 * A generic combo-box editor for an enum-typed property T. It lists each distinct value under a
 * declared name, writes the selected value back, and stores null when the selection is cleared.
 * Unlike the list editors, it has no BeforeDropDown handler, so the items are not rebuilt when the
 * drop-down opens.
 */
namespace ValreVex.AutoPilot.Jet.Design.PropertyEditors {
 using System;
 using Infragistics.Win;
 using Infragistics.Win.UltraWinEditors;

 /// <summary>
 /// T must be an enum type, because Enum.GetValues throws an ArgumentException for any other type.
 /// </summary>
 public class EnumerationEditor<T> : PropertyEditorBase {
  private System.ComponentModel.IContainer components;
  private UltraComboEditor cboEditor;
  public EnumerationEditor() {
   this.InitializeComponent();
  }
  protected override void InitializeToTarget() {
   this.cboEditor.Items.Clear();
   T current = this.GetValue<T>();
   ValueListItem item = null;
   // An enum that holds another name for a value lists that value once.
   foreach (T enumValue in System.Linq.Enumerable.Distinct(System.Linq.Enumerable.Cast<T>(Enum.GetValues(typeof(T))))) {
    ValueListItem vi = new ValueListItem(enumValue, this.GetValueString(enumValue));
    this.cboEditor.Items.Add(vi);
    if (enumValue.Equals(current))
     item = vi;
   }
   this.cboEditor.SelectedItem = item;
  }
  /// <summary>
  /// Virtual so that a subclass can supply its own display text for each value.
  /// </summary>
  protected virtual string GetValueString(T value) {
   // A value with other names shows the name declared first.
   foreach (System.Reflection.FieldInfo field in typeof(T).GetFields(System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Static)) {
    if (field.GetValue(null).Equals(value))
     return field.Name;
   }
   // Reached when no named field equals the value, for example a combined flags value such as 3
   // that has no member of its own.
   return value.ToString();
  }
  /// <summary>
  /// Stores the selected enum value, or null when the selection is cleared, then refreshes the
  /// label.
  /// </summary>
  private void cboEditor_ValueChanged(object sender, EventArgs e) {
   if (this.cboEditor.SelectedItem != null) {
    this.UpdateValue((T)this.cboEditor.SelectedItem.DataValue);
   } else {
    this.SetValue(null);
   }
   this.TargetObject.UpdateLabel();
  }
  /// <summary>
  /// Clears the combo and stores null so that no enum value remains set.
  /// </summary>
  public override void ResetValue() {
   this.cboEditor.SelectedIndex = -1;
   this.SetValue(null);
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
   this.cboEditor.ValueChanged += new EventHandler(this.cboEditor_ValueChanged);
   this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
   this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
   this.Controls.Add(this.cboEditor);
   this.Name = "EnumerationEditor";
   this.Size = new System.Drawing.Size(150, 21);
   ((System.ComponentModel.ISupportInitialize)this.cboEditor).EndInit();
   this.ResumeLayout(false);
   this.PerformLayout();
  }
 }
}
