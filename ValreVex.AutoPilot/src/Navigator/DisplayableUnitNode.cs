/*
 * Abstract base for unit nodes that can be shown in the main panel or in a separate window. Each
 * display method chooses between the unit's default view and a custom view file. The custom file
 * is used only when forceDefault is false, CustomViewFile is non-empty and the file exists on
 * disk. The file path is stored on the unit when the unit implements ISupportsCustomView.
 */
using System;
using System.Windows.Forms;
using ValreVex.AutoPilot.Framework;
using ValreVex.AutoPilot.Framework.Navigator;
using ValreVex.AutoPilot.DefaultViews;
using ValreVex.AutoPilot.Properties;
using ValreVex.RemoteControls.ObjectModel;
using Settings = ValreVex.AutoPilot.Properties.Settings;

namespace ValreVex.AutoPilot.Navigator
{
	abstract class DisplayableUnitNode : UnitNodeBase, IDisplayableNode
    {

        #region Constructors
		internal DisplayableUnitNode(IUnit unit) : base(unit)
		{
        }

        #endregion

        #region IDisplayableNode Members

        public string CustomViewFile
        {
            // Units that do not implement ISupportsCustomView report an empty path, which the
            // display methods treat as having no custom view.
            get 
            {
                ISupportsCustomView unit = NodeData as ISupportsCustomView;
                if (unit == null)
                {
                    return "";
                }
                return unit.CustomView;
            }
        }

        public bool DisplayOnSingleClick
        {
            get { return Settings.Default.DisplaySiteOnSingleClick; }
        }


        public void SetCustomViewFile(String fileName)
        {
            // Ignored for units without ISupportsCustomView, so CustomViewFile stays empty for
            // them.
            ISupportsCustomView unit = NodeData as ISupportsCustomView;
            if (unit != null)
            {
                unit.CustomView = fileName;
            }
        }

        public void DisplayNode(MainForm mainForm)
        {
            DisplayNode(mainForm, false);
        }

        public void DisplayNode(MainForm mainForm, bool forceDefault)
        {
            // Example: a path that points to a file deleted since it was set fails File.Exists, so
            // the unit's default site display is used in the fill panel.
            if (forceDefault || String.IsNullOrEmpty(CustomViewFile) || !System.IO.File.Exists(CustomViewFile))
            {
                mainForm.DisplaySite(NodeData, mainForm.MainForm_Fill_Panel);
            }
            else
            {
                mainForm.DisplayView(CustomViewFile, mainForm.MainForm_Fill_Panel);
            }
           
        }

        /// <summary>
        /// Display the node in a new window.
        /// </summary>
        /// <param name="mainForm">The main form where network nodes live.</param>
        public void DisplayInNewWindow(MainForm mainForm)
        {
            DisplayInNewWindow(mainForm, false);
        }

        /// <summary>
        /// Display the node in a new window.
        /// </summary>
        /// <param name="mainForm">The main form where network nodes live.</param>
        /// <param name="forceDefault">If true, ignore custom view.</param>
        public void DisplayInNewWindow(MainForm mainForm, bool forceDefault)
        {
            if (forceDefault || String.IsNullOrEmpty(CustomViewFile) || !System.IO.File.Exists(CustomViewFile))
            {
                // The default window is given the unit and is shown with this node's Control as
                // its owner.
                DefaultViewWindow window = new DefaultViewWindow();
                window.SetUnit(NodeData);
                window.Show(Control);
            }
            else
            {
                mainForm.DisplayViewNewWindow(CustomViewFile);
            }
        }

        /// <summary>
        /// Defaults to true; derived nodes can override it.
        /// </summary>
        public virtual bool SupportsCustomView
        {
            get { return true; }
        }
        #endregion
    }
}
