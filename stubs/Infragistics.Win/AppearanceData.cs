// Stand-in for the vendor's appearance data, flags and font data, written from the callers in src/. Not the vendor's code.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Infragistics.Shared;

namespace Infragistics.Win
{
	[Flags]
	public enum AppearancePropFlags : long
	{
		None = 0,
		BackColor = 0x1,
		BackColor2 = 0x2,
		BackColorDisabled = 0x4,
		BackColorDisabled2 = 0x8,
		BackColorAlpha = 0x10,
		BackGradientStyle = 0x20,
		BackHatchStyle = 0x40,
		BorderColor = 0x80,
		BorderColor2 = 0x100,
		BorderAlpha = 0x200,
		ForeColor = 0x400,
		ForeColorDisabled = 0x800,
		FontData = 0x1000,
		FontBold = 0x2000,
		FontItalic = 0x4000,
		FontUnderline = 0x8000,
		FontStrikeout = 0x10000,
		FontName = 0x20000,
		FontSize = 0x40000,
		Image = 0x80000,
		AppearanceImage = Image,
		ImageHAlign = 0x100000,
		ImageVAlign = 0x200000,
		ImageAlpha = 0x400000,
		ImageBackground = 0x800000,
		TextHAlign = 0x1000000,
		TextVAlign = 0x2000000,
		TextTrimming = 0x4000000,
		ThemedElementAlpha = 0x8000000,
		AlphaLevel = 0x10000000,
		Cursor = 0x20000000,
		ForceApply = 0x40000000,
		AllFont = FontData | FontBold | FontItalic | FontUnderline | FontStrikeout | FontName | FontSize,
		AllRender = BackColor | BackColor2 | BackColorDisabled | BackColorDisabled2 | BackColorAlpha | BackGradientStyle | BackHatchStyle
			| BorderColor | BorderColor2 | BorderAlpha | ForeColor | ForeColorDisabled | AllFont
			| Image | ImageHAlign | ImageVAlign | ImageAlpha | ImageBackground | TextHAlign | TextVAlign | TextTrimming
			| ThemedElementAlpha | AlphaLevel,
		AllRenderAndCursor = AllRender | Cursor
	}

	[Serializable]
	[TypeConverter(typeof(ExpandableObjectConverter))]
	public class FontData : SubObjectBase
	{
		private DefaultableBoolean bold;
		private DefaultableBoolean italic;
		private DefaultableBoolean underline;
		private string name;
		private float sizeInPoints;

		public DefaultableBoolean Bold
		{
			get { return this.bold; }
			set { this.bold = value; this.NotifyPropChange(AppearancePropFlags.FontBold); }
		}

		[Browsable(false)]
		public string BoldAsString
		{
			get { return this.bold.ToString(); }
			set { this.Bold = FontData.Parse(value); }
		}

		public DefaultableBoolean Italic
		{
			get { return this.italic; }
			set { this.italic = value; this.NotifyPropChange(AppearancePropFlags.FontItalic); }
		}

		public DefaultableBoolean Underline
		{
			get { return this.underline; }
			set { this.underline = value; this.NotifyPropChange(AppearancePropFlags.FontUnderline); }
		}

		public string Name
		{
			get { return this.name; }
			set { this.name = value; this.NotifyPropChange(AppearancePropFlags.FontName); }
		}

		public float SizeInPoints
		{
			get { return this.sizeInPoints; }
			set { this.sizeInPoints = value; this.NotifyPropChange(AppearancePropFlags.FontSize); }
		}

		private static DefaultableBoolean Parse(string value)
		{
			if (string.IsNullOrEmpty(value))
				return DefaultableBoolean.Default;

			return (DefaultableBoolean)Enum.Parse(typeof(DefaultableBoolean), value, true);
		}

		public override bool ShouldSerialize()
		{
			return this.bold != DefaultableBoolean.Default || this.italic != DefaultableBoolean.Default
				|| this.underline != DefaultableBoolean.Default
				|| !string.IsNullOrEmpty(this.name) || this.sizeInPoints > 0;
		}

		public override void Reset()
		{
			this.bold = this.italic = this.underline = DefaultableBoolean.Default;
			this.name = null;
			this.sizeInPoints = 0;
			this.NotifyPropChange(AppearancePropFlags.FontData);
		}

		public void MergeInto(FontData target)
		{
			if (target.bold == DefaultableBoolean.Default) target.bold = this.bold;
			if (target.italic == DefaultableBoolean.Default) target.italic = this.italic;
			if (target.underline == DefaultableBoolean.Default) target.underline = this.underline;
			if (string.IsNullOrEmpty(target.name)) target.name = this.name;
			if (target.sizeInPoints <= 0) target.sizeInPoints = this.sizeInPoints;
		}

		public bool IsEqual(FontData other)
		{
			if (other == null)
				return !this.ShouldSerialize();

			return this.bold == other.bold && this.italic == other.italic && this.underline == other.underline
				&& this.name == other.name && this.sizeInPoints == other.sizeInPoints;
		}

		public Font CreateFont(Font baseFont)
		{
			if (baseFont == null)
				baseFont = Control.DefaultFont;

			FontStyle style = baseFont.Style;
			style = FontData.Apply(style, FontStyle.Bold, this.bold);
			style = FontData.Apply(style, FontStyle.Italic, this.italic);
			style = FontData.Apply(style, FontStyle.Underline, this.underline);

			string family = string.IsNullOrEmpty(this.name) ? baseFont.FontFamily.Name : this.name;
			float size = this.sizeInPoints > 0 ? this.sizeInPoints : baseFont.SizeInPoints;

			try
			{
				return new Font(family, size, style, GraphicsUnit.Point);
			}
			catch (ArgumentException)
			{
				return new Font(baseFont, style);
			}
		}

		private static FontStyle Apply(FontStyle style, FontStyle flag, DefaultableBoolean value)
		{
			if (value == DefaultableBoolean.True)
				return style | flag;

			if (value == DefaultableBoolean.False)
				return style & ~flag;

			return style;
		}

		public FontData Clone()
		{
			FontData copy = new FontData();
			this.MergeInto(copy);
			return copy;
		}
	}

	[Serializable]
	public struct AppearanceData
	{
		private AppearancePropFlags propsSet;
		private Color backColor;
		private Color backColor2;
		private GradientStyle backGradientStyle;
		private Color borderColor;
		private Color borderColor2;
		private Alpha borderAlpha;
		private Color foreColor;
		private Color foreColorDisabled;
		private object image;
		private HAlign imageHAlign;
		private VAlign imageVAlign;
		private HAlign textHAlign;
		private VAlign textVAlign;
		private TextTrimming textTrimming;
		private Alpha themedElementAlpha;
		private FontData fontData;

		public AppearancePropFlags PropertiesSet
		{
			get
			{
				AppearancePropFlags flags = this.propsSet;

				if (this.fontData != null && this.fontData.ShouldSerialize())
					flags |= AppearancePropFlags.FontData;

				return flags;
			}
		}

		public Color BackColor
		{
			get { return this.backColor; }
			set { this.backColor = value; this.Mark(AppearancePropFlags.BackColor); }
		}

		public Color BackColor2
		{
			get { return this.backColor2; }
			set { this.backColor2 = value; this.Mark(AppearancePropFlags.BackColor2); }
		}

		public GradientStyle BackGradientStyle
		{
			get { return this.backGradientStyle; }
			set { this.backGradientStyle = value; this.Mark(AppearancePropFlags.BackGradientStyle); }
		}

		public Color BorderColor
		{
			get { return this.borderColor; }
			set { this.borderColor = value; this.Mark(AppearancePropFlags.BorderColor); }
		}

		public Color BorderColor2
		{
			get { return this.borderColor2; }
			set { this.borderColor2 = value; this.Mark(AppearancePropFlags.BorderColor2); }
		}

		public Alpha BorderAlpha
		{
			get { return this.borderAlpha; }
			set { this.borderAlpha = value; this.Mark(AppearancePropFlags.BorderAlpha); }
		}

		public Color ForeColor
		{
			get { return this.foreColor; }
			set { this.foreColor = value; this.Mark(AppearancePropFlags.ForeColor); }
		}

		public Color ForeColorDisabled
		{
			get { return this.foreColorDisabled; }
			set { this.foreColorDisabled = value; this.Mark(AppearancePropFlags.ForeColorDisabled); }
		}

		public object Image
		{
			get { return this.image; }
			set { this.image = value; this.Mark(AppearancePropFlags.Image); }
		}

		public HAlign ImageHAlign
		{
			get { return this.imageHAlign; }
			set { this.imageHAlign = value; this.Mark(AppearancePropFlags.ImageHAlign); }
		}

		public VAlign ImageVAlign
		{
			get { return this.imageVAlign; }
			set { this.imageVAlign = value; this.Mark(AppearancePropFlags.ImageVAlign); }
		}

		public HAlign TextHAlign
		{
			get { return this.textHAlign; }
			set { this.textHAlign = value; this.Mark(AppearancePropFlags.TextHAlign); }
		}

		public VAlign TextVAlign
		{
			get { return this.textVAlign; }
			set { this.textVAlign = value; this.Mark(AppearancePropFlags.TextVAlign); }
		}

		public TextTrimming TextTrimming
		{
			get { return this.textTrimming; }
			set { this.textTrimming = value; this.Mark(AppearancePropFlags.TextTrimming); }
		}

		public Alpha ThemedElementAlpha
		{
			get { return this.themedElementAlpha; }
			set { this.themedElementAlpha = value; this.Mark(AppearancePropFlags.ThemedElementAlpha); }
		}

		public FontData FontData
		{
			get
			{
				if (this.fontData == null)
					this.fontData = new FontData();

				return this.fontData;
			}
		}

		private void Mark(AppearancePropFlags flag)
		{
			this.propsSet |= flag;
		}

		public bool HasPropertyBeenSet(AppearancePropFlags flags)
		{
			return flags != AppearancePropFlags.None && (this.PropertiesSet & flags) == flags;
		}

		public Font CreateFont(Font baseFont)
		{
			if (this.fontData == null)
				return (Font)(baseFont ?? Control.DefaultFont).Clone();

			return this.fontData.CreateFont(baseFont);
		}

		public Image GetImage(ImageList imageList)
		{
			return AppearanceData.ResolveImage(this.image, imageList);
		}

		internal static Image ResolveImage(object image, ImageList imageList)
		{
			if (image is Image)
				return (Image)image;

			if (imageList == null || image == null)
				return null;

			if (image is int)
			{
				int index = (int)image;
				return index >= 0 && index < imageList.Images.Count ? imageList.Images[index] : null;
			}

			string key = image as string;
			if (key != null && imageList.Images.ContainsKey(key))
				return imageList.Images[key];

			return null;
		}

		internal void MergeFrom(ref AppearanceData source, ref AppearancePropFlags requested)
		{
			AppearancePropFlags available = source.PropertiesSet & requested;

			if (available == AppearancePropFlags.None)
				return;

			if ((available & AppearancePropFlags.BackColor) != 0) this.BackColor = source.backColor;
			if ((available & AppearancePropFlags.BackColor2) != 0) this.BackColor2 = source.backColor2;
			if ((available & AppearancePropFlags.BackGradientStyle) != 0) this.BackGradientStyle = source.backGradientStyle;
			if ((available & AppearancePropFlags.BorderColor) != 0) this.BorderColor = source.borderColor;
			if ((available & AppearancePropFlags.BorderColor2) != 0) this.BorderColor2 = source.borderColor2;
			if ((available & AppearancePropFlags.BorderAlpha) != 0) this.BorderAlpha = source.borderAlpha;
			if ((available & AppearancePropFlags.ForeColor) != 0) this.ForeColor = source.foreColor;
			if ((available & AppearancePropFlags.ForeColorDisabled) != 0) this.ForeColorDisabled = source.foreColorDisabled;
			if ((available & AppearancePropFlags.Image) != 0) this.Image = source.image;
			if ((available & AppearancePropFlags.ImageHAlign) != 0) this.ImageHAlign = source.imageHAlign;
			if ((available & AppearancePropFlags.ImageVAlign) != 0) this.ImageVAlign = source.imageVAlign;
			if ((available & AppearancePropFlags.TextHAlign) != 0) this.TextHAlign = source.textHAlign;
			if ((available & AppearancePropFlags.TextVAlign) != 0) this.TextVAlign = source.textVAlign;
			if ((available & AppearancePropFlags.TextTrimming) != 0) this.TextTrimming = source.textTrimming;
			if ((available & AppearancePropFlags.ThemedElementAlpha) != 0) this.ThemedElementAlpha = source.themedElementAlpha;

			AppearancePropFlags copied = available & ~AppearancePropFlags.AllFont;

			if ((requested & AppearancePropFlags.AllFont) != 0 && source.fontData != null && source.fontData.ShouldSerialize())
			{
				FontData merged = this.fontData != null ? this.fontData.Clone() : new FontData();
				source.fontData.MergeInto(merged);
				this.fontData = merged;
				copied |= AppearancePropFlags.FontData;
			}

			requested &= ~copied;
		}

		internal static bool AreEqual(ref AppearanceData data1, ref AppearanceData data2, ImageList imageList1, ImageList imageList2)
		{
			if (data1.PropertiesSet != data2.PropertiesSet)
				return false;

			AppearancePropFlags set = data1.PropertiesSet;

			if ((set & AppearancePropFlags.BackColor) != 0 && data1.backColor.ToArgb() != data2.backColor.ToArgb()) return false;
			if ((set & AppearancePropFlags.BackColor2) != 0 && data1.backColor2.ToArgb() != data2.backColor2.ToArgb()) return false;
			if ((set & AppearancePropFlags.BackGradientStyle) != 0 && data1.backGradientStyle != data2.backGradientStyle) return false;
			if ((set & AppearancePropFlags.BorderColor) != 0 && data1.borderColor.ToArgb() != data2.borderColor.ToArgb()) return false;
			if ((set & AppearancePropFlags.BorderColor2) != 0 && data1.borderColor2.ToArgb() != data2.borderColor2.ToArgb()) return false;
			if ((set & AppearancePropFlags.BorderAlpha) != 0 && data1.borderAlpha != data2.borderAlpha) return false;
			if ((set & AppearancePropFlags.ForeColor) != 0 && data1.foreColor.ToArgb() != data2.foreColor.ToArgb()) return false;
			if ((set & AppearancePropFlags.ForeColorDisabled) != 0 && data1.foreColorDisabled.ToArgb() != data2.foreColorDisabled.ToArgb()) return false;
			if ((set & AppearancePropFlags.ImageHAlign) != 0 && data1.imageHAlign != data2.imageHAlign) return false;
			if ((set & AppearancePropFlags.ImageVAlign) != 0 && data1.imageVAlign != data2.imageVAlign) return false;
			if ((set & AppearancePropFlags.TextHAlign) != 0 && data1.textHAlign != data2.textHAlign) return false;
			if ((set & AppearancePropFlags.TextVAlign) != 0 && data1.textVAlign != data2.textVAlign) return false;
			if ((set & AppearancePropFlags.TextTrimming) != 0 && data1.textTrimming != data2.textTrimming) return false;
			if ((set & AppearancePropFlags.FontData) != 0 && !data1.fontData.IsEqual(data2.fontData)) return false;

			if ((set & AppearancePropFlags.Image) != 0 && !object.Equals(data1.image, data2.image))
			{
				Image image1 = AppearanceData.ResolveImage(data1.image, imageList1);
				Image image2 = AppearanceData.ResolveImage(data2.image, imageList2);

				if (image1 == null || image1 != image2)
					return false;
			}

			return true;
		}

		internal void DetachFontData()
		{
			if (this.fontData != null)
				this.fontData = this.fontData.Clone();
		}
	}
}
