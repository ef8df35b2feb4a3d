/*
 * Declares optional capabilities a navigator tree node may implement: display, print, delete and
 * rename. Every action receives the MainForm it works against, and display and print each offer a
 * variant that opens a new window. Display also has overloads taking a forceDefault flag, and
 * display nodes expose whether single clicks open them and which custom view file they use.
 */
using System.Windows.Forms;
using Infragistics.Win.UltraWinTree;


namespace ValreVex.AutoPilot.Navigator
{
    internal interface IDisplayableNode
    {
        bool DisplayOnSingleClick { get;}
        bool SupportsCustomView { get;}
        string CustomViewFile { get;}
        void DisplayNode(MainForm mainForm, bool forceDefault);
        void DisplayInNewWindow(MainForm mainForm, bool forceDefault);
        void DisplayNode(MainForm mainForm);
        void DisplayInNewWindow(MainForm mainForm);
        void SetCustomViewFile(string fileName);
   }

    internal interface IPrintableNode
    {
        void Print(MainForm form);
        void PrintTo(MainForm form);
        void PrintPreview(MainForm form);
        void PrintPreviewInNewWindow(MainForm form);
    }

    internal interface IDeletableNode
    {
        void Delete(MainForm form);
    }

    internal interface IRenamableNode
    {
        void Rename(MainForm form);
    }
}
