using System.Collections.Generic;
using System;

namespace Infragistics.Documents.Reports.PDF
{
    public interface IViewerPreferences
    {
        bool CenterWindow { get; set; }
        bool FitWindow { get; set; }
        bool HideMenubar { get; set; }
        bool HideToolbar { get; set; }
        bool HideWindowUI { get; set; }
    }
}
