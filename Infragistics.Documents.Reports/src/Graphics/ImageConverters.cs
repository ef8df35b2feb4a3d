/*
 * Converters that turn an Image's pixel array, mostly read as three bytes per pixel row by row,
 * into one colour form. The forms are pure black and white by a threshold, grey, or the unchanged
 * colours, plus an internal form that adds a separate alpha array. Each converter can produce a
 * new Image, a packed byte stream or a GDI+ bitmap, and the compressors use a converter to get a
 * bitmap or a stream. The bitmap paths first assert unmanaged-code permission and fill locked
 * bitmap memory in one copy; they fall back to SetPixel calls when a SecurityException occurs.
 */
using System;
using System.IO;
using Infragistics.Documents;

namespace Infragistics.Documents.Reports.Graphics
{
    /// <summary>
    /// ToStream and ToNative are internal abstract, so only classes in this assembly can provide a
    /// concrete converter.
    /// </summary>
    public abstract class ImageConverter
    {
        public abstract ConverterType Type { get; }

        public abstract Boolean Equals(ImageConverter converter);

        public abstract Image ToImage(Image image);

        internal abstract MemoryStream ToStream(Image image);

        internal abstract System.Drawing.Bitmap ToNative(Image image);
    }

    public class BWImageConverter : ImageConverter
    {
        /// <summary>
        /// The grey value is compared against this threshold. The parameterless constructor uses
        /// 120 and no inversion.
        /// </summary>
        private Int32   _level;
        private Boolean _invert;

        public BWImageConverter()
            : this(120, false) {}

        public BWImageConverter(Int32 level)
            : this(level, false) {}

        public BWImageConverter(Int32 level, Boolean invert)
        {
            _level  = level;
            _invert = invert;
        }

        /// <summary>
        /// Equal when both level and invert match; the cast is made only after Type reports BW.
        /// </summary>
        public override Boolean Equals(ImageConverter converter)
        {
            if (converter == null)
            {
                return false;
            }

            if (converter == this)
            {
                return true;
            }
            else if (converter.Type == ConverterType.BW)
            {
                BWImageConverter    bw = (BWImageConverter)converter;
                if (_level == bw.Level && _invert == bw.Invert)
                {
                    return true;
                }
            }

            return false;
        }

        public override Int32 GetHashCode()
        {
            return ConverterType.BW.GetHashCode() ^ _level.GetHashCode() ^ _invert.GetHashCode();
        }

        public Boolean Invert
        {
            get { return _invert; }
        }

        public Int32 Level
        {
            get { return _level; }
        }

        public override Image ToImage(Image image)
        {
            if (image == null)
            {
                throw new ArgumentNullException("image");
            }

            return ToImage(image.Width, image.Height, image.Data, _level, _invert);
        }

        [System.Security.SecuritySafeCritical]
        internal override System.Drawing.Bitmap ToNative(Image image)
        {
            if (image == null)
            {
                throw new ArgumentNullException("image");
            }

            return ToNative(image.Width, image.Height, image.Data, _level, _invert);
        }

        internal override MemoryStream ToStream(Image image)
        {
            if (image == null)
            {
                throw new ArgumentNullException("image");
            }

            return ToStream(image.Width, image.Height, image.Data, _level, _invert);
        }

        public override ConverterType Type
        {
            get { return ConverterType.BW; }
        }

        /// <summary>
        /// Returns a new array in the same three-byte layout, with all three bytes of each pixel
        /// set to 0x00 or 0xFF. The input array is left untouched.
        /// </summary>
        private static Image ToImage(Int32 width, Int32 height, Byte[] data, Int32 level, Boolean invert)
        {
            Int32   length = width * height * 3;
            Byte[]  result = new Byte[length];

            Int32   index = 0;
            while (index < length)
            {
                Byte    bl = data[index++];
                Byte    gr = data[index++];
                Byte    rd = data[index++];
                // The first, second and third bytes are weighted 3, 6 and 1. Bytes 200, 100 and 50
                // give (600 + 600 + 50) / 10 = 125. The largest possible result is 2550 / 10 =
                // 255, so the cast to Byte never loses bits.
                Byte    gray  = (Byte)((bl * 3 + gr * 6 + rd) / 10);
                Byte    color = 0x00;
                // Normally a grey value above level turns white; with invert, values at or below
                // level turn white. With level 120, grey 125 becomes 0xFF, or 0x00 when inverted.
                if (invert)
                {
                    if (gray <= level)
                    {
                        color = 0xFF;
                    }
                }
                else
                {
                    if (gray > level)
                    {
                        color = 0xFF;
                    }
                }
                // Steps back over the three bytes just read so the result is written at the same
                // offsets.
                index -= 3;
                result[index++] = color;
                result[index++] = color;
                result[index++] = color;
            }

            return new Image(width, height, result);
        }

        /// <summary>
        /// Packs one bit per pixel, the row's first pixel in the high bit of its byte, and a set
        /// bit means white by the same test as above. Every row starts a new byte, so a 10-pixel
        /// row takes 2 bytes: one full byte, and one holding pixels 9 and 10 in bits 7 and 6.
        /// </summary>
        private static MemoryStream ToStream(Int32 width, Int32 height, Byte[] data, Int32 level, Boolean invert)
        {
            MemoryStream    stream = new MemoryStream();

            Byte    value = 0;
            Int32   count = 0;

            Int32   index = 0;
            for (Int32 y = 0; y < height; y++)
            {
                for (Int32 x = 0; x < width; x++)
                {
                    Byte    bl = data[index++];
                    Byte    gr = data[index++];
                    Byte    rd = data[index++];
                    Int32   gray = (Byte)((bl * 3 + gr * 6 + rd) / 10);
                    if (invert)
                    {
                        if (gray <= level)
                        {
                            value |= 0x01;
                        }
                    }
                    else
                    {
                        if (gray > level)
                        {
                            value |= 0x01;
                        }
                    }

                    // The bit was ORed into the low position. The byte is then written once it
                    // holds 8 bits, or else shifted left to make room for the next pixel.
                    count++;

                    if (count == 8)
                    {
                        stream.WriteByte(value);

                        value = 0;
                        count = 0;
                    }
                    else
                    {
                        value <<= 1;
                    }
                }

                // A partial byte at the end of a row is shifted further, so that the row's first
                // pixel in it lands in bit 7, and the freed low bits are filled as padding before
                // it is written. When the row filled its last byte exactly, count is already 0 and
                // nothing extra is written.
                if (count > 0)
                {
                    for (Int32 i = 7; i > count; i--)
                    {
                        value <<= 1;
                        value |= 0x01;
                    }

                    stream.WriteByte(value);

                    value = 0;
                    count = 0;
                }
            }

            return stream;
        }

        [System.Security.SecuritySafeCritical]
        private static System.Drawing.Bitmap ToNative(Int32 width, Int32 height, Byte[] data, Int32 level, Boolean invert)
        {
            // The assert covers the Marshal.Copy in ToNativeInterop. If asserting or the copy
            // raises a SecurityException, ToNativeSafe builds the same pixels without touching
            // unmanaged memory.
            try
            {
                System.Security.Permissions.SecurityPermission  perm = new System.Security.Permissions.SecurityPermission(System.Security.Permissions.SecurityPermissionFlag.UnmanagedCode);
                perm.Assert();
                return ToNativeInterop(width, height, data, level, invert);
            }
            catch (System.Security.SecurityException)
            {
                // Only a SecurityException is caught here. Other exceptions, such as an index
                // error from data that is too short, propagate.
                return ToNativeSafe(width, height, data, level, invert);
            }
        }

        [System.Security.SecurityCritical]
        private static System.Drawing.Bitmap ToNativeInterop(Int32 width, Int32 height, Byte[] data, Int32 level, Boolean invert)
        {
            // new Bitmap(width, height) has the default 32-bit ARGB format. Locking it as
            // Format24bppRgb lets the loop write three bytes per pixel, and GDI+ converts them
            // back when the bits are unlocked.
            System.Drawing.Bitmap   bitmap = new System.Drawing.Bitmap(width, height);
            System.Drawing.Rectangle    rec = new System.Drawing.Rectangle(0, 0, bitmap.Width, bitmap.Height);
            System.Drawing.Imaging.BitmapData   bits = bitmap.LockBits(rec, System.Drawing.Imaging.ImageLockMode.WriteOnly, System.Drawing.Imaging.PixelFormat.Format24bppRgb);

            IntPtr  ptr = bits.Scan0;

            // Locked rows are Stride bytes apart, padded to a multiple of four, while source rows
            // are packed at width*3. At width 5 a source row is 15 bytes and a locked row is 16,
            // so destPos steps by Stride while start steps by width*3. The padding bytes stay 0.
            Byte[]  bitmapData = new Byte[bits.Stride * height];

            for (Int32 y = 0; y < height; y++)
            {
                Int32 start = y * width * 3;

                for (Int32 x = 0; x < bits.Width; x++)
                {
                    Byte    bl = data[start++];
                    Byte    gr = data[start++];
                    Byte    rd = data[start++];
                    Byte    gray = (Byte)((bl * 3 + gr * 6 + rd) / 10);
                    Byte    col  = 0x00;
                    if (invert)
                    {
                        if (gray <= level)
                        {
                            col = 0xFF;
                        }
                    }
                    else
                    {
                        if (gray > level)
                        {
                            col = 0xFF;
                        }
                    }

                    Int32   destPos = y * bits.Stride + x * 3;
                    for (Int32 z = destPos; z < destPos + 3; z++)
                    {
                        bitmapData[z] = col;
                    }
                }
            }

            // The whole buffer goes to Scan0 in one copy. This must happen before UnlockBits,
            // because Scan0 is only valid while the bits are locked.
            System.Runtime.InteropServices.Marshal.Copy(bitmapData, 0, ptr, bitmapData.Length);

            bitmap.UnlockBits(bits);

            return bitmap;
        }

        /// <summary>
        /// Writes one pixel at a time with SetPixel. No unmanaged memory access is needed, at the
        /// cost of one call per pixel.
        /// </summary>
        private static System.Drawing.Bitmap ToNativeSafe(Int32 width, Int32 height, Byte[] data, Int32 level, Boolean invert)
        {
            System.Drawing.Bitmap  bitmap = new System.Drawing.Bitmap(width, height);

            for (Int32 y = 0; y < height; y++)
            {
                Int32 start = y * width * 3;
                for (Int32 x = 0; x < width; x++)
                {
                    Byte    bl = data[start++];
                    Byte    gr = data[start++];
                    Byte    rd = data[start++];
                    Byte    gray = (Byte)((bl * 3 + gr * 6 + rd) / 10);
                    Byte    col  = 0x00;
                    if (invert)
                    {
                        if (gray <= level)
                        {
                            col = 0xFF;
                        }
                    }
                    else
                    {
                        if (gray > level)
                        {
                            col = 0xFF;
                        }
                    }

                    bitmap.SetPixel(x, y, System.Drawing.Color.FromArgb(col, col, col));
                }
            }

            return bitmap;
        }
    }

    /// <summary>
    /// Grey has no settings, so any converter whose Type is Grey is equal, and the hash comes from
    /// the type alone.
    /// </summary>
    public class GreyImageConverter : ImageConverter
    {
        public override Boolean Equals(ImageConverter converter)
        {
            if (converter == null)
            {
                return false;
            }

            if (converter == this)
            {
                return true;
            }
            else if (converter.Type == ConverterType.Grey)
            {
                return true;
            }

            return false;
        }

        public override Int32 GetHashCode()
        {
            return ConverterType.Grey.GetHashCode();
        }

        public override Image ToImage(Image image)
        {
            if (image == null)
            {
                throw new ArgumentNullException("image");
            }

            return ToImage(image.Width, image.Height, image.Data);
        }

        /// <summary>
        /// An image that already supplies its own bitmap has that bitmap converted to grey.
        /// </summary>
        internal override System.Drawing.Bitmap ToNative(Image image)
        {
            if (image == null)
            {
                throw new ArgumentNullException("image");
            }

            // The grey result is a new bitmap; the one returned by ToBitmap is left unchanged.
            System.Drawing.Bitmap   bitmap = image.ToBitmap();
            if (bitmap != null)
            {
                return ToGreyBitmap(bitmap);
            }

            return ToNative(image.Width, image.Height, image.Data);
        }

        private static System.Drawing.Bitmap ToGreyBitmap(System.Drawing.Bitmap source)
        {
            System.Drawing.Bitmap   result = new System.Drawing.Bitmap(source.Width, source.Height);
            for (Int32 y = 0; y < source.Height; y++)
            {
                for (Int32 x = 0; x < source.Width; x++)
                {
                    System.Drawing.Color    c = source.GetPixel(x, y);
                    // Here red, green and blue are weighted 3, 6 and 1, and the source alpha is
                    // kept. R 200, G 100, B 50 gives 125 with the original alpha.
                    Byte    col = (Byte)((c.R * 3 + c.G * 6 + c.B) / 10);
                    result.SetPixel(x, y, System.Drawing.Color.FromArgb(c.A, col, col, col));
                }
            }

            return result;
        }

        internal override MemoryStream ToStream(Image image)
        {
            if (image == null)
            {
                throw new ArgumentNullException("image");
            }

            return ToStream(image.Width, image.Height, image.Data);
        }

        public override ConverterType Type
        {
            get { return ConverterType.Grey; }
        }

        /// <summary>
        /// Same per-pixel grey as the black-and-white converter, stored three times so the result
        /// keeps the three-byte layout of the input.
        /// </summary>
        private static Image ToImage(Int32 width, Int32 height, Byte[] data)
        {
            Int32   length = width * height * 3;
            Byte[]  result = new Byte[length];

            Int32   index = 0;
            while (index < length)
            {
                Byte    bl = data[index++];
                Byte    gr = data[index++];
                Byte    rd = data[index++];
                Byte    col = (Byte)((bl * 3 + gr * 6 + rd) / 10);
                index -= 3;
                result[index++] = col;
                result[index++] = col;
                result[index++] = col;
            }

            return new Image(width, height, result);
        }

        /// <summary>
        /// Same assert-then-fallback scheme as the black-and-white converter: the interop copy
        /// first, then the SetPixel path on a SecurityException.
        /// </summary>
        [System.Security.SecuritySafeCritical]
        private static System.Drawing.Bitmap ToNative(Int32 width, Int32 height, Byte[] data)
        {
            try
            {
                System.Security.Permissions.SecurityPermission  perm = new System.Security.Permissions.SecurityPermission(System.Security.Permissions.SecurityPermissionFlag.UnmanagedCode);
                perm.Assert();
                return ToNativeInterop(width, height, data);
            }
            catch (System.Security.SecurityException)
            {
                return ToNativeSafe(width, height, data);
            }
        }

        [System.Security.SecurityCritical]
        private static System.Drawing.Bitmap ToNativeInterop(Int32 width, Int32 height, Byte[] data)
        {
            System.Drawing.Bitmap   bitmap = new System.Drawing.Bitmap(width, height);
            
            System.Drawing.Imaging.BitmapData   bits = bitmap.LockBits(new System.Drawing.Rectangle(0, 0, width, height), System.Drawing.Imaging.ImageLockMode.WriteOnly, System.Drawing.Imaging.PixelFormat.Format24bppRgb);

            IntPtr  ptr = bits.Scan0;

            Byte[]  bitmapData = new Byte[bits.Stride * height];

            for (Int32 y = 0; y < height; y++)
            {
                Int32 start = y * width * 3;

                for (Int32 x = 0; x < bits.Width; x++)
                {
                    Byte    bl = data[start++];
                    Byte    gr = data[start++];
                    Byte    rd = data[start++];
                    Byte    gray = (Byte)((bl * 3 + gr * 6 + rd) / 10);

                    Int32   destPos = y * bits.Stride + x * 3;
                    for (Int32 z = destPos; z < destPos + 3; z++)
                    {
                        bitmapData[z] = gray;
                    }
                }
            }

            System.Runtime.InteropServices.Marshal.Copy(bitmapData, 0, ptr, bitmapData.Length);

            bitmap.UnlockBits(bits);

            return bitmap;
        }

        private static System.Drawing.Bitmap ToNativeSafe(Int32 width, Int32 height, Byte[] data)
        {
            System.Drawing.Bitmap   bitmap = new System.Drawing.Bitmap(width, height);
            for (Int32 y = 0; y < height; y++)
            {
                Int32 start = y * width * 3;
                for (Int32 x = 0; x < width; x++)
                {
                    Byte    bl = data[start++];
                    Byte    gr = data[start++];
                    Byte    rd = data[start++];
                    Byte    col = (Byte)((bl * 3 + gr * 6 + rd) / 10);
                    bitmap.SetPixel(x, y, System.Drawing.Color.FromArgb(col, col, col));
                }
            }

            return bitmap;
        }

        /// <summary>
        /// The result is one byte per pixel. For a 4 by 3 image, 12 bytes of data come back
        /// unchanged, while 36 bytes are reduced to 12 grey bytes.
        /// </summary>
        private static MemoryStream ToStream(Int32 width, Int32 height, Byte[] data)
        {
            if (data.Length == width * height)
            {
                // The stream wraps the caller's array rather than a copy, so changes made through
                // either one are seen by both. It starts at position 0, while the loop path leaves
                // the position at the end.
                return new MemoryStream(data);
            }

            MemoryStream    stream = new MemoryStream();

            Int32   index = 0;
            Int32   total = width * height * 3;
            while (index < total)
            {
                Byte    bl = data[index++];
                Byte    gr = data[index++];
                Byte    rd = data[index++];
                Byte    gray = (Byte)((bl * 3 + gr * 6 + rd) / 10);
                stream.WriteByte(gray);
            }

            return stream;
        }
    }

    /// <summary>
    /// Builds only 32-bit ARGB bitmaps from Data and the separate AlphaChannel; every other member
    /// throws NotSupportedException. It therefore works with JPEGCompressor, which uses ToNative,
    /// but not with FlateCompressor, which calls ToStream.
    /// </summary>
    internal class ArgbImageConverter : ImageConverter
    {
        /// <summary>
        /// Any ArgbImageConverter is equal to any other. The other converters' Equals methods read
        /// converter.Type, which throws here, so comparing one of them with this converter throws
        /// NotSupportedException.
        /// </summary>
        public override Boolean Equals(ImageConverter converter)
        {
            return (converter != null && converter is ArgbImageConverter);
        }

        /// <summary>
        /// A constant hash, consistent with every instance being equal.
        /// </summary>
        public override Int32 GetHashCode()
        {
            return Int32.MinValue;
        }

        internal override MemoryStream ToStream(Image image)
        {
            throw new NotSupportedException();
        }

        public override ConverterType Type
        {
            get { throw new NotSupportedException(); }
        }

        public override Image ToImage(Image image)
        {
            throw new NotSupportedException();
        }

        internal override System.Drawing.Bitmap ToNative(Image image)
        {
            if (image == null)
            {
                throw new ArgumentNullException("image");
            }

            return ToNativeSafe(image.Width, image.Height, image.Data, image.AlphaChannel);
        }

        private static System.Drawing.Bitmap ToNativeSafe(Int32 width, Int32 height, Byte[] data, Byte[] alphaChannel)
        {
            // Uses 32-bit ARGB so the alpha is kept, at 96 dpi in both directions.
            System.Drawing.Bitmap   bitmap = new System.Drawing.Bitmap(width, height, System.Drawing.Imaging.PixelFormat.Format32bppArgb);
            bitmap.SetResolution(96f, 96f);

            for (Int32 y = 0; y < height; y++)
            {
                // The alpha array holds one byte per pixel, indexed from y*width, while the colour
                // bytes start at three times that offset.
                Int32   start    = y * width;
                Int32   startRow = start * 3;

                for (Int32 x = 0; x < width; x++)
                {
                    // Without an alpha array, every pixel is opaque (0xFF).
                    Byte    alpha = (alphaChannel != null) ? alphaChannel[start++] : (Byte)0xFF;
                    Byte    red   = data[startRow++];
                    Byte    green = data[startRow++];
                    Byte    blue  = data[startRow++];

                    // Alpha 0 is skipped so nothing is divided by zero, and 0xFF is skipped
                    // because multiplying by 255 and dividing by 255 changes nothing. Otherwise
                    // each colour byte is scaled by 255/alpha: red 64 at alpha 128 gives 16320 /
                    // 128 = 127.
                    if (alphaChannel != null && alpha != 0 && alpha != 0xFF)
                    {
                        red   = (Byte)((red   * 255) / alpha);
                        green = (Byte)((green * 255) / alpha);
                        blue  = (Byte)((blue  * 255) / alpha);
                    }

                    bitmap.SetPixel(x, y, System.Drawing.Color.FromArgb((Int32)alpha, (Int32)red, (Int32)green, (Int32)blue));
                }
            }

            return bitmap;
        }
    }

    /// <summary>
    /// RGB has no settings, so any converter whose Type is RGB is equal, and the hash comes from
    /// the type alone.
    /// </summary>
    public class RGBImageConverter : ImageConverter
    {
        public override Boolean Equals(ImageConverter converter)
        {
            if (converter == null)
            {
                return false;
            }

            if (converter == this)
            {
                return true;
            }
            else if (converter.Type == ConverterType.RGB)
            {
                return true;
            }

            return false;
        }

        public override Int32 GetHashCode()
        {
            return ConverterType.RGB.GetHashCode();
        }

        public override Image ToImage(Image image)
        {
            if (image == null)
            {
                throw new ArgumentNullException("image");
            }

            return ToImage(image.Width, image.Height, image.Data);
        }

        [System.Security.SecuritySafeCritical]
        internal override System.Drawing.Bitmap ToNative(Image image)
        {
            if (image == null)
            {
                throw new ArgumentNullException("image");
            }

            // A bitmap from ToBitmap is returned as is, not copied; Data is used only when
            // ToBitmap returns null.
            System.Drawing.Bitmap   bitmap = image.ToBitmap();
            if (bitmap != null)
            {
                return bitmap;
            }

            return ToNative(image.Width, image.Height, image.Data);
        }

        internal override MemoryStream ToStream(Image image)
        {
            if (image == null)
            {
                throw new ArgumentNullException("image");
            }

            return ToStream(image.Width, image.Height, image.Data);
        }

        public override ConverterType Type
        {
            get { return ConverterType.RGB; }
        }

        private static Image ToImage(Int32 width, Int32 height, Byte[] data)
        {
            Int32   length = width * height * 3;
            Byte[]  result = new Byte[length];
            // Copies just the first width*height*3 bytes, so the new Image does not share its
            // array with the source.
            Array.Copy(data, result, length);

            return new Image(width, height, result);
        }

        [System.Security.SecuritySafeCritical]
        private static System.Drawing.Bitmap ToNative(Int32 width, Int32 height, Byte[] data)
        {
            try
            {
                System.Security.Permissions.SecurityPermission  perm = new System.Security.Permissions.SecurityPermission(System.Security.Permissions.SecurityPermissionFlag.UnmanagedCode);
                perm.Assert();
                return ToNativeInterop(width, height, data);
            }
            catch (System.Security.SecurityException)
            {
                return ToNativeSafe(width, height, data);
            }
        }

        [System.Security.SecurityCritical]
        private static System.Drawing.Bitmap ToNativeInterop(Int32 width, Int32 height, Byte[] data)
        {
            System.Drawing.Bitmap   bitmap = new System.Drawing.Bitmap(width, height);

            System.Drawing.Rectangle    rec = new System.Drawing.Rectangle(0, 0, bitmap.Width, bitmap.Height);
            System.Drawing.Imaging.BitmapData   bits = bitmap.LockBits(rec, System.Drawing.Imaging.ImageLockMode.WriteOnly, System.Drawing.Imaging.PixelFormat.Format24bppRgb);
            IntPtr  ptr = bits.Scan0;

            Byte[]  bitmapData = new Byte[bits.Stride * height];

            for (Int32 y = 0; y < height; y++)
            {
                for (Int32 x = 0; x < bits.Width; x++)
                {
                    // Format24bppRgb keeps each pixel in memory as blue, green, red, so the third
                    // source byte goes first and the first goes last. This matches ToNativeSafe,
                    // which reads the first byte as red.
                    Int32   sourcePos = y * width * 3 + x * 3;
                    Int32   destPos   = y * bits.Stride + x * 3;
                    bitmapData[destPos]     = data[sourcePos + 2];
                    bitmapData[destPos + 1] = data[sourcePos + 1];
                    bitmapData[destPos + 2] = data[sourcePos];
                }
            }

            System.Runtime.InteropServices.Marshal.Copy(bitmapData, 0, ptr, bitmapData.Length);

            bitmap.UnlockBits(bits);

            return bitmap;
        }

        private static System.Drawing.Bitmap ToNativeSafe(Int32 width, Int32 height, Byte[] data)
        {
            // Created as 24-bit, so no alpha is stored.
            System.Drawing.Bitmap   bitmap = new System.Drawing.Bitmap(width, height, System.Drawing.Imaging.PixelFormat.Format24bppRgb);

            for (Int32 y = 0; y < height; y++)
            {
                Int32 start = y * width * 3;
                for (Int32 x = 0; x < width; x++)
                {
                    Byte red   = data[start++];
                    Byte green = data[start++];
                    Byte blue  = data[start++];
                    bitmap.SetPixel(x, y, System.Drawing.Color.FromArgb(red, green, blue));
                }
            }

            return bitmap;
        }

        /// <summary>
        /// Writes exactly width*height*3 bytes, with the pixels unchanged, and leaves the position
        /// at the end.
        /// </summary>
        private static MemoryStream ToStream(Int32 width, Int32 height, Byte[] data)
        {
            MemoryStream    stream = new MemoryStream();

            Int32   length = width * height * 3;
            stream.Write(data, 0, length);

            return stream;
        }
    }

    public static class ImageConverters
    {
        /// <summary>
        /// Shared defaults, the same instance on every call. The BW one uses level 120 without
        /// inversion.
        /// </summary>
        private static RGBImageConverter    _rgb  = new RGBImageConverter();
        private static GreyImageConverter   _grey = new GreyImageConverter();
        private static BWImageConverter     _bw = new BWImageConverter();

        public static BWImageConverter BW
        {
            get { return _bw; }
        }

        public static GreyImageConverter Grey
        {
            get { return _grey; }
        }

        public static RGBImageConverter RGB
        {
            get { return _rgb; }
        }
    }
}
