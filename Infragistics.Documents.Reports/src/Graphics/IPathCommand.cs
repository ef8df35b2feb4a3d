using System;

namespace Infragistics.Documents.Reports.Graphics
{
    public interface IPathCommand
    {
        IPathCommand Clone();
        CommandType Type { get; }
    }
}
