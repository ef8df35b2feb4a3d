using System.IO;

namespace Infragistics.Documents.Reports.WMF
{
    /// <summary>
    /// A device-independent bitmap that follows a bitmap record; it is decoded as a BMP file.
    /// </summary>
    class Image : Object
    {
        byte[] _bmp;

        public override void Load(Reader reader)
        {
            Stream s = reader.Stream;
            long start = s.Position;
            int headerSize = reader.ReadInt();
            int width = reader.ReadInt();
            int height = reader.ReadInt();
            reader.ReadShort();
            int bitCount = reader.ReadShort();
            int compression = reader.ReadInt();
            int imageSize = reader.ReadInt();
            reader.ReadInt();
            reader.ReadInt();
            int colorsUsed = reader.ReadInt();

            int colors = colorsUsed != 0 ? colorsUsed : (bitCount <= 8 ? 1 << bitCount : 0);
            // BI_BITFIELDS keeps three colour masks after the header.
            int masks = compression == 3 && headerSize == 40 ? 12 : 0;
            int paletteSize = colors * 4 + masks;
            if (imageSize == 0)
            {
                imageSize = ((width * bitCount + 31) / 32) * 4 * System.Math.Abs(height);
            }

            int dibSize = headerSize + paletteSize + imageSize;
            _bmp = new byte[14 + dibSize];
            _bmp[0] = (byte)'B';
            _bmp[1] = (byte)'M';
            System.BitConverter.GetBytes(_bmp.Length).CopyTo(_bmp, 2);
            System.BitConverter.GetBytes(14 + headerSize + paletteSize).CopyTo(_bmp, 10);
            s.Position = start;
            s.Read(_bmp, 14, dibSize);
        }

        public Infragistics.Documents.Reports.Graphics.Image GetImage()
        {
            return new Infragistics.Documents.Reports.Graphics.Image(new MemoryStream(_bmp));
        }
    }
}
