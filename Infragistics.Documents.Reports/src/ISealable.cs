using Infragistics.Shared;
using System.Text;
using System;

namespace Infragistics.Documents.Reports
{
    public interface ISealable
    {
        bool IsSealed { get; }
    }
}
