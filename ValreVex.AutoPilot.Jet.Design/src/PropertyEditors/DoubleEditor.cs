/*
 * Shows a numeric property in a NumericUpDown with a units label beside it. InitializeToTarget
 * sets the range from the property info, takes decimal places and units from the block's meter
 * channel when there is one, then clamps and stores the value while m_ignoreChanges mutes the
 * control's ValueChanged. User edits go through nudEditor_ValueChanged, which rounds to the shown
 * precision, stores the value and refreshes the block's label. ResetValue only reruns
 * InitializeToTarget, so it restores the clamped stored value rather than a default.
 */
namespace ValreVex.AutoPilot.Jet.Design.PropertyEditors {
 using System;
 using ValreVex.AutoPilot.Jet.ObjectSettings;
 using ValreVex.RemoteControls.ObjectModel;

 /// <summary>
 /// Numeric editor limited to the property's MinValue..MaxValue. When the block has meter-channel
 /// settings, the decimal places and units come from its channel.
 /// </summary>
 [PropertyEditorType(FlowchartObjectPropertyType.Double)]
 public class DoubleEditor : PropertyEditorBase {
  /// <summary>
  /// True only during InitializeToTarget, and the finally block clears it even if a setter throws,
  /// so later user edits are not ignored.
  /// </summary>
  private bool m_ignoreChanges;
  private System.ComponentModel.IContainer components;
  private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
  private System.Windows.Forms.Label lblUnits;
  private System.Windows.Forms.NumericUpDown nudEditor;
  public DoubleEditor() {
   this.InitializeComponent();
  }
  protected override void InitializeToTarget() {
   try {
    // Setting Minimum, Maximum and Value below raises ValueChanged, and this flag keeps those
    // changes from being written back as user edits.
    this.m_ignoreChanges = true;
    this.nudEditor.Minimum = this.TargetProperty.Info.MinValue;
    this.nudEditor.Maximum = this.TargetProperty.Info.MaxValue;
    this.nudEditor.DecimalPlaces = this.GetDecimalPlaces();
    // The stored value is clamped and written back before it reaches the control, because
    // NumericUpDown throws outside Minimum..Maximum. For example, a stored 150 with a maximum of
    // 100 becomes 100 in the property too.
    decimal value = (decimal)this.GetValue<double>();
    if (value < this.nudEditor.Minimum) value = this.nudEditor.Minimum;
    if (value > this.nudEditor.Maximum) value = this.nudEditor.Maximum;
    this.SetValue((double)value);
    this.nudEditor.Value = value;
    string unitsLabel = this.GetUnitsLabel();
    // With no units text, the label keeps its designer text and margin.
    if (!string.IsNullOrEmpty(unitsLabel)) {
     this.lblUnits.Margin = new System.Windows.Forms.Padding(3, 4, 3, 0);
     this.lblUnits.Text = unitsLabel;
    }
   } finally {
    this.m_ignoreChanges = false;
   }
   // Runs after the flag is cleared, so the label reflects the clamped value.
   this.TargetObject.UpdateLabel();
  }
  /// <summary>
  /// Uses the channel's DecimalPlaces only when the block's settings are MeterChannelSettingsBase
  /// and GetChannel returns a channel.
  /// </summary>
  private int GetDecimalPlaces() {
   // Whole numbers are used when no meter channel is available.
   int decimalPlaces = 0;
   if (this.TargetObject != null && this.TargetObject.MyFlowchartObject != null) {
    MeterChannelSettingsBase settings = this.TargetObject.MyFlowchartObject.Settings as MeterChannelSettingsBase;
    if (settings != null) {
     IMeterChannel channel = settings.GetChannel();
     if (channel != null)
      decimalPlaces = channel.DecimalPlaces;
    }
   }
   return decimalPlaces;
  }
  /// <summary>
  /// The channel's Units replaces the property's UnitsLabel whenever a channel exists, even when
  /// Units is empty, in which case the label keeps its designer text.
  /// </summary>
  private string GetUnitsLabel() {
   string unitsLabel = this.TargetProperty.Info.UnitsLabel;
   if (this.TargetObject != null && this.TargetObject.MyFlowchartObject != null) {
    MeterChannelSettingsBase settings = this.TargetObject.MyFlowchartObject.Settings as MeterChannelSettingsBase;
    if (settings != null) {
     IMeterChannel channel = settings.GetChannel();
     if (channel != null)
      unitsLabel = channel.Units;
    }
   }
   return unitsLabel;
  }
  public override void ResetValue() {
   this.InitializeToTarget();
  }
  private void nudEditor_ValueChanged(object sender, EventArgs e) {
   if (!this.m_ignoreChanges) {
    double value = (double)this.nudEditor.Value;
    // Rounds to the displayed precision, with midpoints away from zero: 2.5 with 0 places becomes
    // 3, not 2.
    value = Math.Round(value, nudEditor.DecimalPlaces, MidpointRounding.AwayFromZero);
    this.SetValue(value);
    this.TargetObject.UpdateLabel();
   }
  }
  protected override void Dispose(bool disposing) {
   if (disposing && this.components != null) {
    this.components.Dispose();
   }
   base.Dispose(disposing);
  }
  private void InitializeComponent() {
   this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
   this.lblUnits = new System.Windows.Forms.Label();
   this.nudEditor = new System.Windows.Forms.NumericUpDown();
   this.tableLayoutPanel1.SuspendLayout();
   ((System.ComponentModel.ISupportInitialize)this.nudEditor).BeginInit();
   this.SuspendLayout();
   this.tableLayoutPanel1.AutoSize = true;
   this.tableLayoutPanel1.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
   this.tableLayoutPanel1.ColumnCount = 2;
   this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
   this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
   this.tableLayoutPanel1.Controls.Add(this.lblUnits, 1, 0);
   this.tableLayoutPanel1.Controls.Add(this.nudEditor, 0, 0);
   this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
   this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
   this.tableLayoutPanel1.Name = "tableLayoutPanel1";
   this.tableLayoutPanel1.RowCount = 1;
   this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
   this.tableLayoutPanel1.Size = new System.Drawing.Size(493, 21);
   this.tableLayoutPanel1.TabIndex = 1;
   this.lblUnits.AutoSize = true;
   this.lblUnits.Location = new System.Drawing.Point(493, 6);
   this.lblUnits.Margin = new System.Windows.Forms.Padding(0, 6, 0, 0);
   this.lblUnits.Name = "lblUnits";
   this.lblUnits.Size = new System.Drawing.Size(0, 13);
   this.lblUnits.TabIndex = 1;
   this.nudEditor.Dock = System.Windows.Forms.DockStyle.Fill;
   this.nudEditor.Location = new System.Drawing.Point(0, 0);
   this.nudEditor.Margin = new System.Windows.Forms.Padding(0);
   this.nudEditor.Name = "nudEditor";
   this.nudEditor.Size = new System.Drawing.Size(493, 20);
   this.nudEditor.TabIndex = 2;
   this.nudEditor.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
   this.nudEditor.ValueChanged += new EventHandler(this.nudEditor_ValueChanged);
   this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
   this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
   this.Controls.Add(this.tableLayoutPanel1);
   this.Name = "DoubleEditor";
   this.Size = new System.Drawing.Size(493, 21);
   this.tableLayoutPanel1.ResumeLayout(false);
   this.tableLayoutPanel1.PerformLayout();
   ((System.ComponentModel.ISupportInitialize)this.nudEditor).EndInit();
   this.ResumeLayout(false);
   this.PerformLayout();
  }
 }
}
