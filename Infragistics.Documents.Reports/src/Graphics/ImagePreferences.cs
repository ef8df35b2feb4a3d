/*
 * Holds how an Image is output: converter, compressor, embed flag and location. A new instance
 * uses the RGB converter and JPEG compressor, with Embed false and no location. Every setter goes
 * through VerifyNotSealed, and converter and compressor refuse null, so Image.HashKey and ToNative
 * always find both set.
 */
#region Using directives

using System;

#endregion

namespace Infragistics.Documents.Reports.Graphics
{
	public class ImagePreferences : SealableBase
	{
		private string _location;
		private bool _embed;
		private ImageConverter _converter;
		private ImageCompressor _compressor;

		public ImagePreferences( )
		{
			_converter = ImageConverters.RGB;
			_compressor = ImageCompressors.JPEG;
		}

		public ImageCompressor Compressor
		{
			set
			{
				SealableBase.VerifyNotSealed( this );

				if ( value == null )
					throw new ArgumentNullException( );

				_compressor = value;
			}
			get
			{
				return _compressor;
			}
		}

		public ImageConverter Converter
		{
			set
			{
				SealableBase.VerifyNotSealed( this );

				if ( value == null )
					throw new ArgumentNullException( );

				_converter = value;
			}
			get
			{
				return _converter;
			}
		}

		public bool Embed
		{
			set
			{
				SealableBase.VerifyNotSealed( this );

				_embed = value;
			}
			get
			{
				return _embed;
			}
		}

		public string Location
		{
			set
			{
				SealableBase.VerifyNotSealed( this );

				_location = value;
			}
			get
			{
				return _location;
			}
		}
	}
}
