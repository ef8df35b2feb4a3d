using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using ValreVex.AutoPilot.Framework;
using ValreVex.RemoteControls.ObjectModel;

namespace ValreVex.AutoPilot.CustomViews.UI.Design
{
    /// <summary>
    /// New custom view from a template: the template (one of the custom view templates folder or
    /// any .cv file), the network and unit the view is for, and the channel its first control
    /// moves to. EditorForm.NewFromTemplate reads the controls after OK.
    /// </summary>
    internal partial class CustomViewTemplateDialog : Form
    {
        public CustomViewTemplateDialog()
        {
            InitializeComponent();
            foreach (string template in GetTemplates(APPaths.SystemFolders[AutoPilotSystemFolder.CustomViewTemplates]))
            {
                lstTemplates.Items.Add(new TemplateItem(template));
            }
            using (SiteManager.Networks.CreateReaderLock())
            {
                foreach (INetwork network in SiteManager.Networks)
                {
                    cboNetwork.Items.Add(network);
                }
            }
            if (cboNetwork.Items.Count > 0)
            {
                cboNetwork.SelectedIndex = 0;
            }
        }

        /// <summary>The custom view files of the templates folder, by name; none when it is missing.</summary>
        internal static IList<string> GetTemplates(string folder)
        {
            var templates = new List<string>();
            if (Directory.Exists(folder))
            {
                templates.AddRange(Directory.GetFiles(folder, "*.cv"));
                templates.Sort(StringComparer.OrdinalIgnoreCase);
            }
            return templates;
        }

        private sealed class TemplateItem
        {
            public readonly string FileName;

            public TemplateItem(string fileName)
            {
                FileName = fileName;
            }

            public override string ToString()
            {
                return Path.GetFileNameWithoutExtension(FileName);
            }
        }

        private void lstTemplates_SelectedIndexChanged(object sender, EventArgs e)
        {
            var item = lstTemplates.SelectedItem as TemplateItem;
            if (item != null)
            {
                txtTemplate.Text = item.FileName;
            }
        }

        private void btnBrowse_Click(object sender, EventArgs e)
        {
            using (var dialog = new OpenFileDialog())
            {
                dialog.Filter = "Custom Views (*.cv)|*.cv";
                if (dialog.ShowDialog(this) == DialogResult.OK)
                {
                    txtTemplate.Text = dialog.FileName;
                }
            }
        }

        private void cboNetwork_SelectedIndexChanged(object sender, EventArgs e)
        {
            cboSite.Items.Clear();
            var network = cboNetwork.SelectedItem as INetwork;
            if (network == null)
            {
                return;
            }
            using (network.Sites.CreateReaderLock())
            {
                foreach (IRemoteControlSite site in network.Sites)
                {
                    using (site.Units.CreateReaderLock())
                    {
                        foreach (IUnit unit in site.Units)
                        {
                            cboSite.Items.Add(unit);
                        }
                    }
                }
            }
            if (cboSite.Items.Count > 0)
            {
                cboSite.SelectedIndex = 0;
            }
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            string error = null;
            if (!File.Exists(txtTemplate.Text))
            {
                error = "Please choose a template.";
            }
            else if (cboNetwork.SelectedItem == null || cboSite.SelectedItem == null)
            {
                error = "Please choose the network and the unit of the new view.";
            }
            if (error != null)
            {
                MessageBox.Show(this, error, Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            DialogResult = DialogResult.OK;
        }
    }
}
