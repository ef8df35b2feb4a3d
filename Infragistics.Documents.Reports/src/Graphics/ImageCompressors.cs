/*
 * Compression strategies for images. JPEGCompressor asks the converter for a GDI+ bitmap and saves
 * it as JPEG at a set quality, while FlateCompressor asks the converter for a raw byte stream and
 * deflates it. Both take the converter as an argument, so the caller, not the compressor, chooses
 * the colour form of the bytes. Equality is by kind plus, for JPEG, quality, and hash codes are
 * built from the same values. ImageCompressors keeps one shared default of each.
 */
using System;
using System.Drawing.Imaging;
using System.IO;

namespace Infragistics.Documents.Reports.Graphics
{
    public abstract class ImageCompressor
    {
        public abstract CompressorType Type { get; }

        public abstract Boolean Equals(ImageCompressor compressor);

        public abstract MemoryStream Compress(Image image, ImageConverter converter);
    }

    public class JPEGCompressor : ImageCompressor
    {
        /// <summary>
        /// Passed unchanged to the JPEG encoder; no range check is made here. The parameterless
        /// constructor sets 75.
        /// </summary>
        private Int32 _quality;

        public JPEGCompressor()
            : this(75) {}

        public JPEGCompressor(Int32 quality)
        {
            _quality = quality;
        }

        public override MemoryStream Compress(Image image, ImageConverter converter)
        {
            if (image == null)
            {
                throw new ArgumentNullException("image");
            }
            if (converter == null)
            {
                throw new ArgumentNullException("converter");
            }

            // The codec is looked up by MIME type. The single quality parameter is cast to Int64
            // because the GDI+ quality parameter takes a long.
            ImageCodecInfo  codec   = Image.GetEncoderInfo("image/jpeg");
            Encoder         encoder = Encoder.Quality;

            EncoderParameters   encoderParams = new EncoderParameters(1);
            EncoderParameter    encoderParam  = new EncoderParameter(encoder, (Int64)_quality);
            encoderParams.Param[0] = encoderParam;

            MemoryStream    output = new MemoryStream();

            // The converter decides the bitmap's colours, so the same compressor can yield colour,
            // grey or black-and-white JPEGs.
            System.Drawing.Bitmap  bitmap = converter.ToNative(image);
            bitmap.Save(output, codec, encoderParams);

            return output;
        }

        /// <summary>
        /// Two JPEG compressors are equal exactly when their quality values match, for example two
        /// built with 75. GetHashCode mixes in the same quality, so equal compressors hash alike.
        /// </summary>
        public override Boolean Equals(ImageCompressor compressor)
        {
            if (compressor == null)
            {
                return false;
            }

            if (compressor == this)
            {
                return true;
            }
            else if (compressor.Type == CompressorType.JPEG)
            {
                JPEGCompressor  jpeg = (JPEGCompressor)compressor;
                if (_quality == jpeg.Quality)
                {
                    return true;
                }
            }

            return false;
        }

        public override Int32 GetHashCode()
        {
            return CompressorType.JPEG.GetHashCode() ^ _quality.GetHashCode();
        }

        public Int32 Quality
        {
            get { return _quality; }
        }

        public override CompressorType Type
        {
            get { return CompressorType.JPEG; }
        }
    }

    public class FlateCompressor : ImageCompressor
    {
        private Utils.FlateCompressor   _compressor;

        public FlateCompressor()
        {
            _compressor = new Utils.FlateCompressor();
        }

        public override MemoryStream Compress(Image image, ImageConverter converter)
        {
            if (image == null)
            {
                throw new ArgumentNullException("image");
            }
            if (converter == null)
            {
                throw new ArgumentNullException("converter");
            }

            MemoryStream    stream = converter.ToStream(image);
            // Rewound because converters that write into a new stream leave its position after the
            // last byte written.
            stream.Position = 0;

            return _compressor.Deflate(stream);
        }

        /// <summary>
        /// The deflater holds no settings, so any compressor whose Type is Flate counts as equal,
        /// and the hash comes from the type alone.
        /// </summary>
        public override Boolean Equals(ImageCompressor compressor)
        {
            if (compressor == null)
            {
                return false;
            }

            if (compressor == this)
            {
                return true;
            }
            else if (compressor.Type == CompressorType.Flate)
            {
                return true;
            }

            return false;
        }

        public override Int32 GetHashCode()
        {
            return CompressorType.Flate.GetHashCode();
        }

        public override CompressorType Type
        {
            get { return CompressorType.Flate; }
        }
    }

    public static class ImageCompressors
    {
        private static JPEGCompressor   _jpeg  = new JPEGCompressor();
        private static FlateCompressor  _flate = new FlateCompressor();

        public static JPEGCompressor JPEG
        {
            get { return _jpeg; }
        }

        public static FlateCompressor Flate
        {
            get { return _flate; }
        }
    }
}
