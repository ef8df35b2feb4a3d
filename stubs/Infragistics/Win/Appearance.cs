// Stand-in for the Infragistics core (Infragistics.Win appearances): a plain replacement written from the
// callers in Infragistics.Win.UltraWinDock and Infragistics.Win.UltraWinMaskedEdit, not the maker's code. An
// appearance is a set of optional drawing values; MergeData copies the values that are set and still
// requested into an AppearanceData.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using Infragistics.Shared;

namespace Infragistics.Win
{
	public enum DefaultableBoolean
	{
		Default = 0,
		True = 1,
		False = 2,
	}

	public enum HAlign { Default = 0, Left, Center, Right }

	public enum VAlign { Default = 0, Top, Middle, Bottom }

	public enum GradientStyle
	{
		Default = 0, None, Vertical, Horizontal, VerticalBump,
		GlassTop20, GlassTop50, GlassTop50Bright, GlassBottom20, GlassBottom50, GlassBottom50Bright,
		GlassLeft20, GlassLeft50, GlassLeft50Bright, GlassRight20, GlassRight50, GlassRight50Bright,
		Elliptical, ForwardDiagonal,
	}

	public enum GradientAlignment { Default = 0, Element, Form }

	public enum Alpha { Default = 0, Opaque, Transparent, UseAlphaLevel, OverridePrimary }

	public enum ImageBackgroundStyle { Default = 0, Centered, Stretched, Tiled }

	public enum TextTrimming { Default = 0, None, Character, Word, EllipsisCharacter, EllipsisWord, EllipsisPath }

	[Flags]
	public enum AppearancePropFlags : long
	{
		Empty = 0,
		BackColor = 1L << 0,
		BackColor2 = 1L << 1,
		BackColorDisabled = 1L << 2,
		BackGradientStyle = 1L << 3,
		BackGradientAlignment = 1L << 4,
		BackHatchStyle = 1L << 5,
		ForeColor = 1L << 6,
		ForeColorDisabled = 1L << 7,
		BorderColor = 1L << 8,
		BorderColor2 = 1L << 9,
		BorderColor3DBase = 1L << 10,
		BorderColor3D = BorderColor3DBase,
		BorderAlpha = 1L << 11,
		AlphaLevel = 1L << 12,
		AlphaTransparency = 1L << 13,
		ImageAlpha = 1L << 14,
		ThemedElementAlpha = 1L << 15,
		Image = 1L << 16,
		ImageHAlign = 1L << 17,
		ImageVAlign = 1L << 18,
		ImageBackground = 1L << 19,
		ImageBackgroundStyle = 1L << 20,
		ImageBackgroundOrientation = 1L << 21,
		TextHAlign = 1L << 22,
		TextVAlign = 1L << 23,
		TextTrimming = 1L << 24,
		FontBold = 1L << 25,
		FontItalic = 1L << 26,
		FontUnderline = 1L << 27,
		FontStrikeout = 1L << 28,
		FontName = 1L << 29,
		FontSize = 1L << 30,
		Cursor = 1L << 31,
		FontData_Bold = FontBold,
		FontData = FontBold | FontItalic | FontUnderline | FontStrikeout | FontName | FontSize,
		AllRender = BackColor | BackColor2 | BackColorDisabled | BackGradientStyle | BackGradientAlignment
			| BackHatchStyle | ForeColor | ForeColorDisabled | BorderColor | BorderColor2 | BorderColor3DBase
			| BorderAlpha | AlphaLevel | AlphaTransparency | ImageAlpha | ThemedElementAlpha | Image | ImageHAlign
			| ImageVAlign | ImageBackground | ImageBackgroundStyle | ImageBackgroundOrientation | TextHAlign
			| TextVAlign | TextTrimming | FontData,
		AllRenderFlags = AllRender,
		AllRenderAndCursor = AllRender | Cursor,
		AllDescendant = AllRenderAndCursor,
		AllStateProperties = AllRenderAndCursor,
	}

	/// <summary>Font settings of an appearance; unset values keep the base font's.</summary>
	[Serializable, TypeConverter(typeof(ExpandableObjectConverter))]
	public class FontData
	{
		private DefaultableBoolean bold;
		private DefaultableBoolean italic;
		private DefaultableBoolean underline;
		private DefaultableBoolean strikeout;
		private string name;
		private float sizeInPoints;

		public DefaultableBoolean Bold { get { return this.bold; } set { this.bold = value; } }
		public DefaultableBoolean Italic { get { return this.italic; } set { this.italic = value; } }
		public DefaultableBoolean Underline { get { return this.underline; } set { this.underline = value; } }
		public DefaultableBoolean Strikeout { get { return this.strikeout; } set { this.strikeout = value; } }
		public string Name { get { return this.name; } set { this.name = value; } }
		public float SizeInPoints { get { return this.sizeInPoints; } set { this.sizeInPoints = value; } }

		public bool ShouldSerialize()
		{
			return this.bold != DefaultableBoolean.Default || this.italic != DefaultableBoolean.Default
				|| this.underline != DefaultableBoolean.Default || this.strikeout != DefaultableBoolean.Default
				|| !string.IsNullOrEmpty(this.name) || this.sizeInPoints > 0;
		}

		public void Reset()
		{
			this.bold = this.italic = this.underline = this.strikeout = DefaultableBoolean.Default;
			this.name = null;
			this.sizeInPoints = 0;
		}

		internal AppearancePropFlags SetFlags
		{
			get
			{
				AppearancePropFlags f = 0;
				if (this.bold != DefaultableBoolean.Default) f |= AppearancePropFlags.FontBold;
				if (this.italic != DefaultableBoolean.Default) f |= AppearancePropFlags.FontItalic;
				if (this.underline != DefaultableBoolean.Default) f |= AppearancePropFlags.FontUnderline;
				if (this.strikeout != DefaultableBoolean.Default) f |= AppearancePropFlags.FontStrikeout;
				if (!string.IsNullOrEmpty(this.name)) f |= AppearancePropFlags.FontName;
				if (this.sizeInPoints > 0) f |= AppearancePropFlags.FontSize;
				return f;
			}
		}

		internal void MergeInto(FontData target, AppearancePropFlags flags)
		{
			if ((flags & AppearancePropFlags.FontBold) != 0) target.bold = this.bold;
			if ((flags & AppearancePropFlags.FontItalic) != 0) target.italic = this.italic;
			if ((flags & AppearancePropFlags.FontUnderline) != 0) target.underline = this.underline;
			if ((flags & AppearancePropFlags.FontStrikeout) != 0) target.strikeout = this.strikeout;
			if ((flags & AppearancePropFlags.FontName) != 0) target.name = this.name;
			if ((flags & AppearancePropFlags.FontSize) != 0) target.sizeInPoints = this.sizeInPoints;
		}

		/// <summary>A new font when any value differs from the base font, else null.</summary>
		public Font CreateFont(Font baseFont)
		{
			if (baseFont == null)
				baseFont = Control.DefaultFont;
			FontStyle style = baseFont.Style;
			style = Apply(style, FontStyle.Bold, this.bold);
			style = Apply(style, FontStyle.Italic, this.italic);
			style = Apply(style, FontStyle.Underline, this.underline);
			style = Apply(style, FontStyle.Strikeout, this.strikeout);
			string family = string.IsNullOrEmpty(this.name) ? baseFont.FontFamily.Name : this.name;
			float size = this.sizeInPoints > 0 ? this.sizeInPoints : baseFont.SizeInPoints;
			if (style == baseFont.Style && family == baseFont.FontFamily.Name && size == baseFont.SizeInPoints)
				return null;
			try { return new Font(family, size, style, GraphicsUnit.Point); }
			catch (ArgumentException) { return new Font(baseFont, style); }
		}

		private static FontStyle Apply(FontStyle style, FontStyle bit, DefaultableBoolean value)
		{
			if (value == DefaultableBoolean.True) return style | bit;
			if (value == DefaultableBoolean.False) return style & ~bit;
			return style;
		}

		public override string ToString() { return string.Empty; }
	}

	/// <summary>The resolved drawing values of an element; it remembers which values were set.</summary>
	public struct AppearanceData
	{
		private AppearancePropFlags setProps;
		private Color backColor;
		private Color backColor2;
		private Color backColorDisabled;
		private GradientStyle backGradientStyle;
		private GradientAlignment backGradientAlignment;
		private HatchStyle backHatchStyle;
		private Color foreColor;
		private Color foreColorDisabled;
		private Color borderColor;
		private Color borderColor2;
		private Color borderColor3DBase;
		private Alpha borderAlpha;
		private short alphaLevel;
		private Alpha imageAlpha;
		private Alpha themedElementAlpha;
		private object image;
		private HAlign imageHAlign;
		private VAlign imageVAlign;
		private Image imageBackground;
		private ImageBackgroundStyle imageBackgroundStyle;
		private HAlign textHAlign;
		private VAlign textVAlign;
		private TextTrimming textTrimming;
		private Cursor cursor;

		public Color BackColor { get { return this.backColor; } set { this.backColor = value; this.setProps |= AppearancePropFlags.BackColor; } }
		public Color BackColor2 { get { return this.backColor2; } set { this.backColor2 = value; this.setProps |= AppearancePropFlags.BackColor2; } }
		public Color BackColorDisabled { get { return this.backColorDisabled; } set { this.backColorDisabled = value; this.setProps |= AppearancePropFlags.BackColorDisabled; } }
		public GradientStyle BackGradientStyle { get { return this.backGradientStyle; } set { this.backGradientStyle = value; this.setProps |= AppearancePropFlags.BackGradientStyle; } }
		public GradientAlignment BackGradientAlignment { get { return this.backGradientAlignment; } set { this.backGradientAlignment = value; this.setProps |= AppearancePropFlags.BackGradientAlignment; } }
		public HatchStyle BackHatchStyle { get { return this.backHatchStyle; } set { this.backHatchStyle = value; this.setProps |= AppearancePropFlags.BackHatchStyle; } }
		public Color ForeColor { get { return this.foreColor; } set { this.foreColor = value; this.setProps |= AppearancePropFlags.ForeColor; } }
		public Color ForeColorDisabled { get { return this.foreColorDisabled; } set { this.foreColorDisabled = value; this.setProps |= AppearancePropFlags.ForeColorDisabled; } }
		public Color BorderColor { get { return this.borderColor; } set { this.borderColor = value; this.setProps |= AppearancePropFlags.BorderColor; } }
		public Color BorderColor2 { get { return this.borderColor2; } set { this.borderColor2 = value; this.setProps |= AppearancePropFlags.BorderColor2; } }
		public Color BorderColor3DBase { get { return this.borderColor3DBase; } set { this.borderColor3DBase = value; this.setProps |= AppearancePropFlags.BorderColor3DBase; } }
		public Alpha BorderAlpha { get { return this.borderAlpha; } set { this.borderAlpha = value; this.setProps |= AppearancePropFlags.BorderAlpha; } }
		public short AlphaLevel { get { return this.alphaLevel; } set { this.alphaLevel = value; this.setProps |= AppearancePropFlags.AlphaLevel; } }
		public Alpha ImageAlpha { get { return this.imageAlpha; } set { this.imageAlpha = value; this.setProps |= AppearancePropFlags.ImageAlpha; } }
		public Alpha ThemedElementAlpha { get { return this.themedElementAlpha; } set { this.themedElementAlpha = value; this.setProps |= AppearancePropFlags.ThemedElementAlpha; } }
		public object Image { get { return this.image; } set { this.image = value; this.setProps |= AppearancePropFlags.Image; } }
		public HAlign ImageHAlign { get { return this.imageHAlign; } set { this.imageHAlign = value; this.setProps |= AppearancePropFlags.ImageHAlign; } }
		public VAlign ImageVAlign { get { return this.imageVAlign; } set { this.imageVAlign = value; this.setProps |= AppearancePropFlags.ImageVAlign; } }
		public Image ImageBackground { get { return this.imageBackground; } set { this.imageBackground = value; this.setProps |= AppearancePropFlags.ImageBackground; } }
		public ImageBackgroundStyle ImageBackgroundStyle { get { return this.imageBackgroundStyle; } set { this.imageBackgroundStyle = value; this.setProps |= AppearancePropFlags.ImageBackgroundStyle; } }
		public HAlign TextHAlign { get { return this.textHAlign; } set { this.textHAlign = value; this.setProps |= AppearancePropFlags.TextHAlign; } }
		public VAlign TextVAlign { get { return this.textVAlign; } set { this.textVAlign = value; this.setProps |= AppearancePropFlags.TextVAlign; } }
		public TextTrimming TextTrimming { get { return this.textTrimming; } set { this.textTrimming = value; this.setProps |= AppearancePropFlags.TextTrimming; } }
		public Cursor Cursor { get { return this.cursor; } set { this.cursor = value; this.setProps |= AppearancePropFlags.Cursor; } }

		/// <summary>Whether all of the values were set on this data.</summary>
		public bool HasPropertyBeenSet(AppearancePropFlags flags)
		{
			AppearancePropFlags set = this.setProps | (this.fontData == null ? 0 : this.fontData.SetFlags);
			return (set & flags) == flags;
		}

		private FontData fontData;

		public FontData FontData
		{
			get
			{
				if (this.fontData == null)
					this.fontData = new FontData();
				return this.fontData;
			}
		}

		public bool HasFontData { get { return this.fontData != null && this.fontData.ShouldSerialize(); } }

		public Color GetForeColor(bool enabled)
		{
			if (!enabled && !this.ForeColorDisabled.IsEmpty)
				return this.ForeColorDisabled;
			if (!enabled)
				return SystemColors.GrayText;
			return this.ForeColor.IsEmpty ? SystemColors.ControlText : this.ForeColor;
		}

		public Font CreateFont(Font baseFont)
		{
			return this.fontData == null ? null : this.fontData.CreateFont(baseFont);
		}

		public Image GetImage(ImageList imageList)
		{
			if (this.Image is Image)
				return (Image)this.Image;
			if (imageList != null)
			{
				if (this.Image is int && (int)this.Image >= 0 && (int)this.Image < imageList.Images.Count)
					return imageList.Images[(int)this.Image];
				if (this.Image is string && imageList.Images.ContainsKey((string)this.Image))
					return imageList.Images[(string)this.Image];
			}
			return null;
		}

		public Image GetImage() { return this.GetImage(null); }

		public static ContentAlignment ContentAlignmentFromHVAlign(HAlign hAlign, VAlign vAlign)
		{
			int col = hAlign == HAlign.Center ? 1 : hAlign == HAlign.Right ? 2 : 0;
			int row = vAlign == VAlign.Middle ? 1 : vAlign == VAlign.Bottom ? 2 : 0;
			return (ContentAlignment)(1 << (row * 4 + col));
		}

		public static StringFormat CreateStringFormat(ref AppearanceData appearance)
		{
			StringFormat f = new StringFormat();
			f.Alignment = appearance.TextHAlign == HAlign.Center ? StringAlignment.Center
				: appearance.TextHAlign == HAlign.Right ? StringAlignment.Far : StringAlignment.Near;
			f.LineAlignment = appearance.TextVAlign == VAlign.Top ? StringAlignment.Near
				: appearance.TextVAlign == VAlign.Bottom ? StringAlignment.Far : StringAlignment.Center;
			switch (appearance.TextTrimming)
			{
				case TextTrimming.Character: f.Trimming = StringTrimming.Character; break;
				case TextTrimming.Word: f.Trimming = StringTrimming.Word; break;
				case TextTrimming.EllipsisWord: f.Trimming = StringTrimming.EllipsisWord; break;
				case TextTrimming.EllipsisPath: f.Trimming = StringTrimming.EllipsisPath; break;
				case TextTrimming.None: f.Trimming = StringTrimming.None; break;
				default: f.Trimming = StringTrimming.EllipsisCharacter; break;
			}
			return f;
		}
	}

	public enum AppearancePropIds
	{
		BackColor, BackColor2, BackColorDisabled, BackGradientStyle, BackGradientAlignment, BackHatchStyle,
		ForeColor, ForeColorDisabled, BorderColor, BorderColor2, BorderColor3DBase, BorderAlpha, AlphaLevel,
		ImageAlpha, ThemedElementAlpha, Image, ImageHAlign, ImageVAlign, ImageBackground, ImageBackgroundStyle,
		TextHAlign, TextVAlign, TextTrimming, FontData, Cursor,
	}

	public enum FontDataPropIds { Bold, Italic, Underline, Strikeout, Name, SizeInPoints }

	/// <summary>A set of drawing values, each of which may be left unset.</summary>
	[Serializable, TypeConverter(typeof(ExpandableObjectConverter))]
	public abstract class AppearanceBase : KeyedSubObjectBase
	{
		protected AppearanceBase() { }
		protected AppearanceBase(string key) : base(key) { }

		public abstract Color BackColor { get; set; }
		public abstract Color BackColor2 { get; set; }
		public abstract Color ForeColor { get; set; }
		public abstract Color BorderColor { get; set; }
		public abstract GradientStyle BackGradientStyle { get; set; }
		public abstract HAlign TextHAlign { get; set; }
		public abstract VAlign TextVAlign { get; set; }
		public abstract object Image { get; set; }
		public abstract Image ImageBackground { get; set; }
		public abstract Cursor Cursor { get; set; }
		public abstract FontData FontData { get; }
		public abstract bool HasFontData { get; }

		/// <summary>Obsolete name of ImageBackground.</summary>
		public Image BackgroundImage { get { return this.ImageBackground; } set { this.ImageBackground = value; } }

		public abstract AppearancePropFlags SetProperties { get; }

		public bool HasPropertyBeenSet(AppearancePropFlags flags)
		{
			return (this.SetProperties & flags) != 0;
		}

		/// <summary>Copies each value that is set and still requested, and clears it from requestedProps.</summary>
		public abstract void MergeData(ref AppearanceData appearance, ref AppearancePropFlags requestedProps);

		public Font CreateFont(Font baseFont)
		{
			return this.HasFontData ? this.FontData.CreateFont(baseFont) : null;
		}

		public Image GetImage(ImageList imageList)
		{
			AppearanceData data = new AppearanceData();
			data.Image = this.Image;
			return data.GetImage(imageList);
		}

		public abstract bool ShouldSerialize();
		public abstract void Reset();
	}

	/// <summary>An appearance that holds its own values.</summary>
	[Serializable]
	public class Appearance : AppearanceBase, System.Runtime.Serialization.ISerializable, ICloneable
	{
		private AppearanceData data;
		private AppearancePropFlags set;
		private FontData fontData;

		public Appearance() { }
		public Appearance(string key) : base(key) { }

		protected Appearance(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
		{
			foreach (System.Runtime.Serialization.SerializationEntry entry in info)
			{
				switch (entry.Name)
				{
					case "Key": this.Key = (string)entry.Value; break;
					case "BackColor": this.BackColor = (Color)entry.Value; break;
					case "BackColor2": this.BackColor2 = (Color)entry.Value; break;
					case "ForeColor": this.ForeColor = (Color)entry.Value; break;
					case "BorderColor": this.BorderColor = (Color)entry.Value; break;
					case "BackGradientStyle": this.BackGradientStyle = (GradientStyle)entry.Value; break;
					case "TextHAlign": this.TextHAlign = (HAlign)entry.Value; break;
					case "TextVAlign": this.TextVAlign = (VAlign)entry.Value; break;
					case "Image": this.Image = entry.Value; break;
				}
			}
		}

		void System.Runtime.Serialization.ISerializable.GetObjectData(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
		{
			if (this.Key.Length > 0) info.AddValue("Key", this.Key);
			if (this.Has(AppearancePropFlags.BackColor)) info.AddValue("BackColor", this.data.BackColor);
			if (this.Has(AppearancePropFlags.BackColor2)) info.AddValue("BackColor2", this.data.BackColor2);
			if (this.Has(AppearancePropFlags.ForeColor)) info.AddValue("ForeColor", this.data.ForeColor);
			if (this.Has(AppearancePropFlags.BorderColor)) info.AddValue("BorderColor", this.data.BorderColor);
			if (this.Has(AppearancePropFlags.BackGradientStyle)) info.AddValue("BackGradientStyle", this.data.BackGradientStyle);
			if (this.Has(AppearancePropFlags.TextHAlign)) info.AddValue("TextHAlign", this.data.TextHAlign);
			if (this.Has(AppearancePropFlags.TextVAlign)) info.AddValue("TextVAlign", this.data.TextVAlign);
			if (this.Has(AppearancePropFlags.Image)) info.AddValue("Image", this.data.Image);
		}

		private bool Has(AppearancePropFlags f) { return (this.set & f) != 0; }

		private void Set(AppearancePropFlags flag, bool isSet, AppearancePropIds id)
		{
			if (isSet) this.set |= flag; else this.set &= ~flag;
			this.NotifyPropChange(id);
		}

		public override Color BackColor { get { return this.data.BackColor; } set { this.data.BackColor = value; this.Set(AppearancePropFlags.BackColor, !value.IsEmpty, AppearancePropIds.BackColor); } }
		public override Color BackColor2 { get { return this.data.BackColor2; } set { this.data.BackColor2 = value; this.Set(AppearancePropFlags.BackColor2, !value.IsEmpty, AppearancePropIds.BackColor2); } }
		public override Color ForeColor { get { return this.data.ForeColor; } set { this.data.ForeColor = value; this.Set(AppearancePropFlags.ForeColor, !value.IsEmpty, AppearancePropIds.ForeColor); } }
		public override Color BorderColor { get { return this.data.BorderColor; } set { this.data.BorderColor = value; this.Set(AppearancePropFlags.BorderColor, !value.IsEmpty, AppearancePropIds.BorderColor); } }
		public override GradientStyle BackGradientStyle { get { return this.data.BackGradientStyle; } set { this.data.BackGradientStyle = value; this.Set(AppearancePropFlags.BackGradientStyle, value != GradientStyle.Default, AppearancePropIds.BackGradientStyle); } }
		public override HAlign TextHAlign { get { return this.data.TextHAlign; } set { this.data.TextHAlign = value; this.Set(AppearancePropFlags.TextHAlign, value != HAlign.Default, AppearancePropIds.TextHAlign); } }
		public override VAlign TextVAlign { get { return this.data.TextVAlign; } set { this.data.TextVAlign = value; this.Set(AppearancePropFlags.TextVAlign, value != VAlign.Default, AppearancePropIds.TextVAlign); } }
		public GradientAlignment BackGradientAlignment { get { return this.data.BackGradientAlignment; } set { this.data.BackGradientAlignment = value; this.Set(AppearancePropFlags.BackGradientAlignment, value != GradientAlignment.Default, AppearancePropIds.BackGradientAlignment); } }
		public HAlign ImageHAlign { get { return this.data.ImageHAlign; } set { this.data.ImageHAlign = value; this.Set(AppearancePropFlags.ImageHAlign, value != HAlign.Default, AppearancePropIds.ImageHAlign); } }
		public VAlign ImageVAlign { get { return this.data.ImageVAlign; } set { this.data.ImageVAlign = value; this.Set(AppearancePropFlags.ImageVAlign, value != VAlign.Default, AppearancePropIds.ImageVAlign); } }
		public TextTrimming TextTrimming { get { return this.data.TextTrimming; } set { this.data.TextTrimming = value; this.Set(AppearancePropFlags.TextTrimming, value != TextTrimming.Default, AppearancePropIds.TextTrimming); } }
		/// <summary>TextHAlign by its name, as designer code sets it.</summary>
		public string TextHAlignAsString { get { return this.TextHAlign.ToString(); } set { this.TextHAlign = (HAlign)Enum.Parse(typeof(HAlign), value); } }
		public override object Image { get { return this.data.Image; } set { this.data.Image = value; this.Set(AppearancePropFlags.Image, value != null, AppearancePropIds.Image); } }
		public override Image ImageBackground { get { return this.data.ImageBackground; } set { this.data.ImageBackground = value; this.Set(AppearancePropFlags.ImageBackground, value != null, AppearancePropIds.ImageBackground); } }
		public override Cursor Cursor { get { return this.data.Cursor; } set { this.data.Cursor = value; this.Set(AppearancePropFlags.Cursor, value != null, AppearancePropIds.Cursor); } }

		public override FontData FontData
		{
			get
			{
				if (this.fontData == null)
					this.fontData = new FontData();
				return this.fontData;
			}
		}

		public override bool HasFontData { get { return this.fontData != null && this.fontData.ShouldSerialize(); } }

		public override AppearancePropFlags SetProperties
		{
			get { return this.set | (this.fontData == null ? 0 : this.fontData.SetFlags); }
		}

		public override void MergeData(ref AppearanceData appearance, ref AppearancePropFlags requestedProps)
		{
			AppearancePropFlags take = requestedProps & this.SetProperties;
			if (take == 0)
				return;
			if ((take & AppearancePropFlags.BackColor) != 0) appearance.BackColor = this.data.BackColor;
			if ((take & AppearancePropFlags.BackColor2) != 0) appearance.BackColor2 = this.data.BackColor2;
			if ((take & AppearancePropFlags.ForeColor) != 0) appearance.ForeColor = this.data.ForeColor;
			if ((take & AppearancePropFlags.BorderColor) != 0) appearance.BorderColor = this.data.BorderColor;
			if ((take & AppearancePropFlags.BackGradientStyle) != 0) appearance.BackGradientStyle = this.data.BackGradientStyle;
			if ((take & AppearancePropFlags.TextHAlign) != 0) appearance.TextHAlign = this.data.TextHAlign;
			if ((take & AppearancePropFlags.TextVAlign) != 0) appearance.TextVAlign = this.data.TextVAlign;
			if ((take & AppearancePropFlags.Image) != 0) appearance.Image = this.data.Image;
			if ((take & AppearancePropFlags.ImageBackground) != 0) appearance.ImageBackground = this.data.ImageBackground;
			if ((take & AppearancePropFlags.Cursor) != 0) appearance.Cursor = this.data.Cursor;
			if ((take & AppearancePropFlags.FontData) != 0) this.fontData.MergeInto(appearance.FontData, take);
			requestedProps &= ~take;
		}

		public override bool ShouldSerialize() { return this.SetProperties != 0; }

		public override void Reset()
		{
			this.data = new AppearanceData();
			this.set = 0;
			if (this.fontData != null) this.fontData.Reset();
			this.NotifyPropChange(AppearancePropIds.BackColor);
		}

		public object Clone()
		{
			Appearance copy = new Appearance();
			copy.data = this.data;
			copy.set = this.set;
			if (this.fontData != null)
				this.fontData.MergeInto(copy.FontData, AppearancePropFlags.FontData);
			return copy;
		}
	}

	/// <summary>Collection of the named appearances of a component.</summary>
	[Serializable]
	public class AppearancesCollection : KeyedSubObjectsCollectionBase
	{
		public AppearancesCollection() { }

		/// <summary>A collection whose appearances belong to the component.</summary>
		public AppearancesCollection(object owner) { this.owner = owner; }

		public override bool IsReadOnly { get { return false; } }

		public AppearanceBase this[int index] { get { return (AppearanceBase)this.GetItem(index); } }

		public new AppearanceBase this[string key]
		{
			get
			{
				AppearanceBase a = this.GetItem(key) as AppearanceBase;
				return a != null ? a : this.Add(key);
			}
		}

		public Appearance Add(string key)
		{
			Appearance a = new Appearance(key);
			this.InternalAdd(a);
			return a;
		}

		public int Add(AppearanceBase appearance)
		{
			return this.InternalAdd(appearance);
		}

		public void Remove(AppearanceBase appearance) { this.InternalRemove(appearance); }

		public void Clear() { this.InternalClear(); }

		private object owner;

		/// <summary>Gives the collection to the component whose appearances it holds.</summary>
		public void Initialize(object owner)
		{
			this.owner = owner;
		}

		public object Owner { get { return this.owner; } }

		protected override void OnSubObjectPropChanged(PropChangeInfo propChange)
		{
			this.NotifyPropChange("Appearances", propChange);
		}
	}

	/// <summary>
	/// Holds an appearance of an owner: made on first use, or shared from the owner's appearances collection.
	/// </summary>
	[Serializable]
	public class AppearanceHolder : SubObjectBase
	{
		private AppearanceBase appearance;
		private AppearancesCollection collection;
		private object rootAppearanceHolderOwner;

		public AppearanceHolder() { }

		/// <summary>The appearances collection that shared appearances come from.</summary>
		public AppearancesCollection Collection
		{
			get { return this.collection; }
			set { this.collection = value; }
		}

		public bool HasAppearance { get { return this.appearance != null; } }

		public AppearanceBase Appearance
		{
			get
			{
				if (this.appearance == null)
					this.SetAppearance(new Infragistics.Win.Appearance());
				return this.appearance;
			}
			set
			{
				if (value == this.appearance)
					return;
				if (value != null && this.collection != null && value.Key.Length > 0 && !this.collection.Contains(value))
					this.collection.Add(value);
				this.SetAppearance(value);
			}
		}

		/// <summary>The appearance itself, or null while none has been made.</summary>
		public AppearanceBase RootAppearance { get { return this.appearance; } }

		private void SetAppearance(AppearanceBase value)
		{
			if (this.appearance != null)
				this.appearance.SubObjectPropChanged -= this.SubObjectPropChangeHandler;
			this.appearance = value;
			if (this.appearance != null)
				this.appearance.SubObjectPropChanged += this.SubObjectPropChangeHandler;
			this.NotifyPropChange("Appearance");
		}

		protected override void OnSubObjectPropChanged(PropChangeInfo propChange)
		{
			this.NotifyPropChange("Appearance", propChange);
		}

		public bool ShouldSerialize()
		{
			return this.appearance != null && (this.appearance.Key.Length > 0 || this.appearance.ShouldSerialize());
		}

		public void Reset()
		{
			if (this.appearance == null)
				return;
			if (this.appearance.Key.Length > 0 && this.collection != null && this.collection.Contains(this.appearance))
				this.SetAppearance(null);
			else
				this.appearance.Reset();
		}

		/// <summary>Takes the appearance of another holder: the same shared one, or a copy.</summary>
		public void InitializeFrom(AppearanceHolder source)
		{
			if (source == null || source.appearance == null)
			{
				this.Reset();
				return;
			}
			if (source.appearance.Key.Length > 0 && this.collection != null)
			{
				AppearanceBase shared = this.collection.GetItem(source.appearance.Key) as AppearanceBase;
				if (shared != null)
				{
					this.SetAppearance(shared);
					return;
				}
			}
			Appearance a = source.appearance as Appearance;
			this.SetAppearance(a != null ? (AppearanceBase)a.Clone() : new Infragistics.Win.Appearance());
		}

		protected override void OnDispose()
		{
			this.SetAppearance(null);
		}
	}
}
