using ValreVex.AutoPilot.CustomViews;
using ValreVex.AutoPilot.Jet.Engine;
using ValreVex.AutoPilot.Logging;
using Infragistics.Win.AppStyling;
using Infragistics.Win.Misc;
using Infragistics.Win.UltraWinDock;
using Infragistics.Win.UltraWinEditors;
using Infragistics.Win.UltraWinGrid;
using Infragistics.Win.UltraWinStatusBar;
using Infragistics.Win.UltraWinToolbars;
using Microsoft.VisualBasic.CompilerServices;
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace ValreVex.AutoPilot
{
    internal partial class MainForm : Form, IDefaultViewService, IStatusbarHost, ISynchronizeInvoke, ICustomViewDisplayer, ISplashScreen
    {
        internal void ResetWindows()
        {
            DockableControlPaneEnumerator enumerator = udmDock.ControlPanes.GetEnumerator();
            try
            {
                while (enumerator.MoveNext())
                {
                    enumerator.Current.DockAreaPane.ChildPaneStyle = ChildPaneStyle.VerticalSplit;
                }
            }
            finally
            {
                if (enumerator is IDisposable)
                {
                    (enumerator as IDisposable).Dispose();
                }
            }
            udmDock.ControlPanes["Alarms"].Show();
            udmDock.ControlPanes["Alarms"].Dock(DockedSide.Bottom);
            udmDock.ControlPanes["Alarms"].Pinned = true;
            udmDock.ControlPanes["Alarms"].DockAreaPane.ChildPaneStyle = ChildPaneStyle.TabGroup;
            udmDock.ControlPanes["Events"].Show();
            udmDock.ControlPanes["Events"].Pinned = true;
            udmDock.ControlPanes["Events"].Dock(DockedSide.Bottom);
            udmDock.ControlPanes["Events"].RepositionToPane(udmDock.ControlPanes["Alarms"], PanePosition.Tabbed);
            udmDock.ControlPanes["Resources"].Show();
            udmDock.ControlPanes["Resources"].Dock(DockedSide.Left);
            udmDock.ControlPanes["Resources"].Pinned = true;
            udmDock.ControlPanes["Navigator"].Show();
            udmDock.ControlPanes["Navigator"].Pinned = true;
            udmDock.ControlPanes["Navigator"].Dock(DockedSide.Bottom);
            udmDock.ControlPanes["Navigator"].RepositionToPane(udmDock.ControlPanes["Resources"], PanePosition.Tabbed);
            udmDock.ControlPanes["Macros"].Show();
            udmDock.ControlPanes["Macros"].Dock(DockedSide.Right);
            udmDock.ControlPanes["Macros"].Pinned = true;
            udmDock.ControlPanes["Jet"].Show();
            udmDock.ControlPanes["Jet"].Dock(DockedSide.Right);
            udmDock.ControlPanes["Jet"].Pinned = true;
            udmDock.ControlPanes["Macros"].DockAreaPane.ChildPaneStyle = ChildPaneStyle.TabGroup;
            udmDock.ControlPanes["Jet"].RepositionToPane(udmDock.ControlPanes["Macros"], PanePosition.Tabbed);
            udmDock.ControlPanes["VirtualChannels"].Show();
            udmDock.ControlPanes["VirtualChannels"].Dock(DockedSide.Right);
            udmDock.ControlPanes["VirtualChannels"].Pinned = true;
            udmDock.ControlPanes["Macros"].DockAreaPane.ChildPaneStyle = ChildPaneStyle.TabGroup;
            udmDock.ControlPanes["VirtualChannels"].RepositionToPane(udmDock.ControlPanes["Macros"], PanePosition.Tabbed);
            udmDock.ControlPanes["Macros"].Pinned = false;
            udmDock.ControlPanes["Jet"].Pinned = false;
            udmDock.ControlPanes["VirtualChannels"].Pinned = false;
        }

        public void UpdateSplashScreen(string str)
        {
            Program.MyApplication.SetSplashScreenStatus(str);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
