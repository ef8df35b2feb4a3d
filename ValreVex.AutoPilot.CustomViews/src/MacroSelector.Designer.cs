using System;
using System.Drawing;
using System.Windows.Forms;

namespace ValreVex.AutoPilot.CustomViews
{
    public class MacroSelector : UnitSelector
    {
        protected System.Windows.Forms.Label label3;
        private System.Windows.Forms.ComboBox cboMacro;

        public MacroSelector()
        {
            InitializeComponent();
        }

        private void SelectMacro(int macroNumber)
        {
            foreach (RemoteControls.ObjectModel.IMacro item in cboMacro.Items)
            {
                if (item.MacroNumber == macroNumber)
                {
                    cboMacro.SelectedItem = item;
                    return;
                }
            }
        }

        private void InitializeComponent()
        {
            this.label3 = new System.Windows.Forms.Label();
            this.cboMacro = new System.Windows.Forms.ComboBox();

            this.SuspendLayout();
            //
            // cboUnit
            //
            this.cboUnit.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;

            this.cboUnit.Size = new System.Drawing.Size(200, 21);
            this.cboUnit.SelectedIndexChanged += new System.EventHandler(this.cboUnit_SelectedIndexChanged);
            //
            // cboNetwork
            //
            this.cboNetwork.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;

            this.cboNetwork.Size = new System.Drawing.Size(200, 21);
            //
            // chkAutoSetProperties
            //
            this.chkAutoSetProperties.Location = new System.Drawing.Point(0, 96);
            //
            // label3
            //
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(0, 64);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(40, 13);
            this.label3.TabIndex = 10;
            this.label3.Text = "Macro:";
            //
            // cboMacro
            //
            this.cboMacro.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.cboMacro.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboMacro.Location = new System.Drawing.Point(56, 64);
            this.cboMacro.Name = "cboMacro";
            this.cboMacro.Size = new System.Drawing.Size(200, 21);
            this.cboMacro.TabIndex = 11;
            this.cboMacro.SelectedIndexChanged += new System.EventHandler(this.cboMacro_SelectedIndexChanged);
            //
            // MacroSelector
            //
            this.Controls.Add(this.cboMacro);
            this.Controls.Add(this.label3);
            this.Name = "MacroSelector";
            this.Size = new System.Drawing.Size(256, 152);
            this.Controls.SetChildIndex(this.chkAutoSetProperties, 0);
            this.Controls.SetChildIndex(this.label3, 0);
            this.Controls.SetChildIndex(this.cboMacro, 0);
            this.Controls.SetChildIndex(this.cboUnit, 0);
            this.Controls.SetChildIndex(this.label1, 0);
            this.Controls.SetChildIndex(this.cboNetwork, 0);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private void cboUnit_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            this.LoadMacros();
        }

        private void cboMacro_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            if (cboMacro.SelectedIndex >= 0)
            {
                RemoteControls.ObjectModel.IMacro macro = (RemoteControls.ObjectModel.IMacro)cboMacro.SelectedItem;
                this.Channel = macro.MacroNumber;
            }
        }

        protected void LoadMacros()
        {
            cboMacro.Items.Clear();
            RemoteControls.ObjectModel.ISupportsMacros macroSupport = Framework.SiteManager.Networks[this.Network].GetUnit(this.Unit) as RemoteControls.ObjectModel.ISupportsMacros;
            if (macroSupport != null)
            {
                foreach (RemoteControls.ObjectModel.IMacro macro in macroSupport.Macros)
                {
                    if (macro.ToString().Length > 0)
                    {
                        cboMacro.Items.Add(macro);
                    }
                }
            }
        }

        public override void SetSource(ChannelAdaptor adaptor)
        {
            base.SetSource(adaptor);
            RemoteControls.ObjectModel.ISupportsMacros macroSupport = Framework.SiteManager.Networks[this.Network].GetUnit(this.Unit) as RemoteControls.ObjectModel.ISupportsMacros;
            if (macroSupport != null)
            {
                RemoteControls.ObjectModel.IMacro macro = macroSupport.Macros[this.Channel];
                if (cboMacro.Items.Contains(macro))
                {
                    cboMacro.SelectedIndex = cboMacro.Items.IndexOf(macro);
                }
            }
        }
    }
}
