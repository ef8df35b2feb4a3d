using System.IO;
using System.Text;
using System;

namespace Infragistics.Documents.Reports.Utils
{
    public interface IReader
    {
        void Close();
        byte[] ReadBlock(int size);
        void ReadBlock(byte[] buffer);
        void ReadBlock(byte[] buffer, int size);
        void ReadBlock(byte[] buffer, int offset, int size);
        bool ReadBoolean();
        char ReadChar();
        float ReadFloat();
        int ReadInt();
    }
}
