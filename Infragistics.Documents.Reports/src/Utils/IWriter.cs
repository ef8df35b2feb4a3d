using System.IO;
using System.Text;
using System;

namespace Infragistics.Documents.Reports.Utils
{
    public interface IWriter
    {
        IMarker Close();
        void WriteBlock(byte[] buffer);
        void WriteBlock(byte[] buffer, int size);
        void WriteBlock(byte[] buffer, int offset, int size);
        void WriteBoolean(bool value);
        void WriteChar(char value);
        void WriteFloat(float value);
        void WriteInt(int value);
    }
}
