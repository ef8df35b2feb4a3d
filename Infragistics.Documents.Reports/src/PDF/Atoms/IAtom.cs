using Infragistics.Documents.Reports.Utils;
using System.Collections.Generic;
using System.IO;
using System;

namespace Infragistics.Documents.Reports.PDF.Atoms
{
    internal interface IAtom
    {
        void Write(Writer writer);
    }
}
