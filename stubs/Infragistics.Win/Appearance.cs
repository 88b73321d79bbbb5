// Stand-in for the vendor's appearance objects, written from the callers in src/. Not the vendor's code.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Infragistics.Shared;

namespace Infragistics.Win
{
	/// <summary>
	/// A set of appearance properties (colours, font, image, alignment); the properties that have not been set
	/// are left to the next appearance in the resolution.
	/// </summary>
	[Serializable]
	[TypeConverter(typeof(ExpandableObjectConverter))]
	public abstract class AppearanceBase : KeyedSubObjectBase, ICloneable
	{
		#region Private Members

		private AppearanceData data;

		[NonSerialized]
		private bool fontDataHooked;

		#endregion // Private Members

		#region Constructors

		/// <summary>
		/// Creates an appearance with nothing set.
		/// </summary>
		protected AppearanceBase()
		{
		}

		/// <summary>
		/// Creates an appearance with nothing set, under the given key.
		/// </summary>
		protected AppearanceBase(string key) : base(key)
		{
		}

		#endregion // Constructors

		#region Properties

		/// <summary>The settings as a data structure.</summary>
		[Browsable(false)]
		public AppearanceData Data
		{
			get { return this.data; }
		}

		/// <summary>Back colour.</summary>
		public Color BackColor
		{
			get { return this.data.BackColor; }
			set { this.data.BackColor = value; this.Changed(AppearancePropFlags.BackColor); }
		}

		/// <summary>Second back colour of a gradient.</summary>
		public Color BackColor2
		{
			get { return this.data.BackColor2; }
			set { this.data.BackColor2 = value; this.Changed(AppearancePropFlags.BackColor2); }
		}

		/// <summary>Back colour when disabled.</summary>
		public Color BackColorDisabled
		{
			get { return this.data.BackColorDisabled; }
			set { this.data.BackColorDisabled = value; this.Changed(AppearancePropFlags.BackColorDisabled); }
		}

		/// <summary>Gradient style.</summary>
		public GradientStyle BackGradientStyle
		{
			get { return this.data.BackGradientStyle; }
			set { this.data.BackGradientStyle = value; this.Changed(AppearancePropFlags.BackGradientStyle); }
		}

		/// <summary>Border colour.</summary>
		public Color BorderColor
		{
			get { return this.data.BorderColor; }
			set { this.data.BorderColor = value; this.Changed(AppearancePropFlags.BorderColor); }
		}

		/// <summary>Second border colour.</summary>
		public Color BorderColor2
		{
			get { return this.data.BorderColor2; }
			set { this.data.BorderColor2 = value; this.Changed(AppearancePropFlags.BorderColor2); }
		}

		/// <summary>Border transparency.</summary>
		public Alpha BorderAlpha
		{
			get { return this.data.BorderAlpha; }
			set { this.data.BorderAlpha = value; this.Changed(AppearancePropFlags.BorderAlpha); }
		}

		/// <summary>Fore colour.</summary>
		public Color ForeColor
		{
			get { return this.data.ForeColor; }
			set { this.data.ForeColor = value; this.Changed(AppearancePropFlags.ForeColor); }
		}

		/// <summary>Fore colour when disabled.</summary>
		public Color ForeColorDisabled
		{
			get { return this.data.ForeColorDisabled; }
			set { this.data.ForeColorDisabled = value; this.Changed(AppearancePropFlags.ForeColorDisabled); }
		}

		/// <summary>The image: an Image, or an index or key into the owner's image list.</summary>
		public object Image
		{
			get { return this.data.Image; }
			set { this.data.Image = value; this.Changed(AppearancePropFlags.Image); }
		}

		/// <summary>Horizontal alignment of the image.</summary>
		public HAlign ImageHAlign
		{
			get { return this.data.ImageHAlign; }
			set { this.data.ImageHAlign = value; this.Changed(AppearancePropFlags.ImageHAlign); }
		}

		/// <summary>Vertical alignment of the image.</summary>
		public VAlign ImageVAlign
		{
			get { return this.data.ImageVAlign; }
			set { this.data.ImageVAlign = value; this.Changed(AppearancePropFlags.ImageVAlign); }
		}

		/// <summary>Horizontal alignment of the text.</summary>
		public HAlign TextHAlign
		{
			get { return this.data.TextHAlign; }
			set { this.data.TextHAlign = value; this.Changed(AppearancePropFlags.TextHAlign); }
		}

		/// <summary>Horizontal alignment of the text, as a string.</summary>
		[Browsable(false)]
		public string TextHAlignAsString
		{
			get { return this.TextHAlign.ToString(); }
			set { this.TextHAlign = (HAlign)Enum.Parse(typeof(HAlign), value, true); }
		}

		/// <summary>Vertical alignment of the text.</summary>
		public VAlign TextVAlign
		{
			get { return this.data.TextVAlign; }
			set { this.data.TextVAlign = value; this.Changed(AppearancePropFlags.TextVAlign); }
		}

		/// <summary>Vertical alignment of the text, as a string.</summary>
		[Browsable(false)]
		public string TextVAlignAsString
		{
			get { return this.TextVAlign.ToString(); }
			set { this.TextVAlign = (VAlign)Enum.Parse(typeof(VAlign), value, true); }
		}

		/// <summary>How text is trimmed.</summary>
		public TextTrimming TextTrimming
		{
			get { return this.data.TextTrimming; }
			set { this.data.TextTrimming = value; this.Changed(AppearancePropFlags.TextTrimming); }
		}

		/// <summary>Transparency of a themed element.</summary>
		public Alpha ThemedElementAlpha
		{
			get { return this.data.ThemedElementAlpha; }
			set { this.data.ThemedElementAlpha = value; this.Changed(AppearancePropFlags.ThemedElementAlpha); }
		}

		/// <summary>The font settings.</summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public FontData FontData
		{
			get
			{
				FontData fontData = this.data.FontData;

				if (!this.fontDataHooked)
				{
					this.fontDataHooked = true;
					fontData.SubObjectPropChanged += this.OnFontDataChanged;
				}

				return fontData;
			}
		}

		#endregion // Properties

		#region Methods

		private void Changed(AppearancePropFlags flag)
		{
			this.NotifyPropChange(flag);
		}

		private void OnFontDataChanged(PropChangeInfo propChange)
		{
			this.NotifyPropChange(AppearancePropFlags.FontData, propChange);
		}

		/// <summary>
		/// Whether any of the given properties has been set.
		/// </summary>
		public bool HavePropertiesBeenSet(AppearancePropFlags flags)
		{
			return (this.data.PropertiesSet & flags) != 0;
		}

		/// <summary>
		/// Copies the requested properties that this appearance has set into the data, and removes them from the request.
		/// </summary>
		public virtual void MergeData(ref AppearanceData appData, ref AppearancePropFlags flags)
		{
			appData.MergeFrom(ref this.data, ref flags);
		}

		/// <summary>
		/// Whether any property has been set.
		/// </summary>
		public override bool ShouldSerialize()
		{
			return this.data.PropertiesSet != AppearancePropFlags.None || base.ShouldSerialize();
		}

		/// <summary>
		/// Clears every property.
		/// </summary>
		public override void Reset()
		{
			this.data = new AppearanceData();
			this.fontDataHooked = false;
			this.NotifyPropChange(AppearancePropFlags.AllRender);
		}

		/// <summary>
		/// Clears the given properties.
		/// </summary>
		public void ResetProperties(AppearancePropFlags flags)
		{
			this.data.Clear(flags);
			if ((flags & AppearancePropFlags.AllFont) != 0)
				this.fontDataHooked = false;

			this.NotifyPropChange(flags);
		}

		/// <summary>
		/// Copies the settings of another appearance into this one.
		/// </summary>
		public void CopyFrom(AppearanceBase source)
		{
			if (source == null)
				return;

			this.data = source.data;
			this.data.DetachFontData();
			this.fontDataHooked = false;
			this.NotifyPropChange(AppearancePropFlags.AllRender);
		}

		/// <summary>
		/// A copy of this appearance.
		/// </summary>
		public abstract object Clone();

		#endregion // Methods
	}

	/// <summary>
	/// An appearance that can be created and assigned to any appearance property.
	/// </summary>
	[Serializable]
	public class Appearance : AppearanceBase
	{
		#region Constructors

		/// <summary>
		/// Creates an appearance with nothing set.
		/// </summary>
		public Appearance()
		{
		}

		/// <summary>
		/// Creates an appearance with nothing set, under the given key.
		/// </summary>
		public Appearance(string key) : base(key)
		{
		}

		#endregion // Constructors

		#region Methods

		/// <summary>
		/// Whether both appearances hold the same settings. Image indexes and keys are resolved through the image lists.
		/// </summary>
		public static bool Compare(Appearance app1, Appearance app2, ImageList imageList1, ImageList imageList2)
		{
			if (app1 == app2)
				return true;

			if (app1 == null || app2 == null)
				return false;

			AppearanceData data1 = app1.Data;
			AppearanceData data2 = app2.Data;
			return AppearanceData.AreEqual(ref data1, ref data2, imageList1, imageList2);
		}

		/// <summary>
		/// A copy of this appearance with the same key and settings.
		/// </summary>
		public override object Clone()
		{
			Appearance copy = new Appearance(this.Key);
			copy.CopyFrom(this);
			return copy;
		}

		#endregion // Methods
	}
}
