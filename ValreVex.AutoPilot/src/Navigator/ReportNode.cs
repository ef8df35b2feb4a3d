/*
 * Navigator node for a report file whose path is NodeData. Displaying it shows a print preview
 * through the main form, and printing likewise goes through the main form. Delete removes the file
 * from disk after the user confirms.
 */
using System.IO;
using System.Windows.Forms;

using ValreVex.AutoPilot.Framework;
using ValreVex.AutoPilot.Framework.Navigator;
using ValreVex.AutoPilot.Properties;
using Infragistics.Win.UltraWinDock;
using Resources = ValreVex.AutoPilot.Properties.Resources;

namespace ValreVex.AutoPilot.Navigator
{
    internal class ReportNode : FileNodeBase, IDisplayableNode, INodeSupportsContextMenu, IPrintableNode
    {
        #region ContextMenuKey Members

        public string ContextMenuKey
        {
            get
            {
                return "NavReportPopup";
            }
        }
        #endregion

        public ReportNode( string path )
            : base( path )
        {
        }
        public override void SetIcon()
        {
            LeftImages.Clear();
            // The report resource is converted to a bitmap before it is added to the image list.
            LeftImages.Add( Resources.Report.ToBitmap() );
        }
        public override void Delete( MainForm form )
        {
            DialogResult res = MessageBox.Show( form, "Are you sure you want to delete this report?  This will also delete the report from the Navigator.",
                "Delete Report", MessageBoxButtons.YesNo );

            // Only Yes deletes. The file goes first, so if File.Delete throws, the navigator entry
            // is kept.
            if ( res == DialogResult.Yes )
            {
                File.Delete( NodeData );

                form.DeleteFileNode( NodeData );
            }
        }

        #region IScreenTreeNode Members

        /// <summary>
        /// Reports have no custom view: the file is always null and SetCustomViewFile ignores its
        /// argument.
        /// </summary>
        public string CustomViewFile
        {
            get
            {
                return null;
            }
        }

        public bool SupportsCustomView
        {
            get
            {
                return false;
            }
        }

        public void SetCustomViewFile( string fileName )
        {
        }
        #endregion

        #region IDisplayableNode Members
        public bool DisplayOnSingleClick
        {
            get { return Settings.Default.DisplayReportOnSingleClick; }
        }

        /// <summary>
        /// forceDefault is ignored. Both overloads end in PreviewReport, with false coming from
        /// PrintPreview and true from PrintPreviewInNewWindow.
        /// </summary>
        public void DisplayNode( MainForm mainForm, bool forceDefault )
        {
            DisplayNode( mainForm );
        }

        public void DisplayInNewWindow( MainForm mainForm, bool forceDefault )
        {
            DisplayInNewWindow( mainForm );
        }

        public void DisplayNode( MainForm mainForm )
        {
            PrintPreview( mainForm );
        }

        public void DisplayInNewWindow( MainForm mainForm )
        {
            PrintPreviewInNewWindow( mainForm );
        }
        #endregion

        #region IPrintableNode Members

        /// <summary>
        /// Print and PrintTo differ only in the flag passed to PrintReport: true here, false for
        /// PrintTo.
        /// </summary>
        public void Print( MainForm form )
        {
            form.PrintReport( NodeData, true );
        }

        public void PrintTo( MainForm form )
        {
            form.PrintReport( NodeData, false );
        }

        public void PrintPreview( MainForm form )
        {
            form.PreviewReport( NodeData, false );
        }

        public void PrintPreviewInNewWindow( MainForm form )
        {
            form.PreviewReport( NodeData, true );
        }
        #endregion
    }
}
