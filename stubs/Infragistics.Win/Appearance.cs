// Stand-in for the vendor's appearance objects, written from the callers in src/. Not the vendor's code.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Infragistics.Shared;

namespace Infragistics.Win
{
	[Serializable]
	[TypeConverter(typeof(ExpandableObjectConverter))]
	public abstract class AppearanceBase : KeyedSubObjectBase, ICloneable
	{
		private AppearanceData data;

		[NonSerialized]
		private bool fontDataHooked;

		protected AppearanceBase()
		{
		}

		protected AppearanceBase(string key) : base(key)
		{
		}

		[Browsable(false)]
		public AppearanceData Data
		{
			get { return this.data; }
		}

		public Color BackColor
		{
			get { return this.data.BackColor; }
			set { this.data.BackColor = value; this.Changed(AppearancePropFlags.BackColor); }
		}

		public Color BackColor2
		{
			get { return this.data.BackColor2; }
			set { this.data.BackColor2 = value; this.Changed(AppearancePropFlags.BackColor2); }
		}

		public GradientStyle BackGradientStyle
		{
			get { return this.data.BackGradientStyle; }
			set { this.data.BackGradientStyle = value; this.Changed(AppearancePropFlags.BackGradientStyle); }
		}

		public Color BorderColor
		{
			get { return this.data.BorderColor; }
			set { this.data.BorderColor = value; this.Changed(AppearancePropFlags.BorderColor); }
		}

		public Color BorderColor2
		{
			get { return this.data.BorderColor2; }
			set { this.data.BorderColor2 = value; this.Changed(AppearancePropFlags.BorderColor2); }
		}

		public Alpha BorderAlpha
		{
			get { return this.data.BorderAlpha; }
			set { this.data.BorderAlpha = value; this.Changed(AppearancePropFlags.BorderAlpha); }
		}

		public Color ForeColor
		{
			get { return this.data.ForeColor; }
			set { this.data.ForeColor = value; this.Changed(AppearancePropFlags.ForeColor); }
		}

		public Color ForeColorDisabled
		{
			get { return this.data.ForeColorDisabled; }
			set { this.data.ForeColorDisabled = value; this.Changed(AppearancePropFlags.ForeColorDisabled); }
		}

		public object Image
		{
			get { return this.data.Image; }
			set { this.data.Image = value; this.Changed(AppearancePropFlags.Image); }
		}

		public HAlign ImageHAlign
		{
			get { return this.data.ImageHAlign; }
			set { this.data.ImageHAlign = value; this.Changed(AppearancePropFlags.ImageHAlign); }
		}

		public VAlign ImageVAlign
		{
			get { return this.data.ImageVAlign; }
			set { this.data.ImageVAlign = value; this.Changed(AppearancePropFlags.ImageVAlign); }
		}

		public HAlign TextHAlign
		{
			get { return this.data.TextHAlign; }
			set { this.data.TextHAlign = value; this.Changed(AppearancePropFlags.TextHAlign); }
		}

		[Browsable(false)]
		public string TextHAlignAsString
		{
			get { return this.TextHAlign.ToString(); }
			set { this.TextHAlign = (HAlign)Enum.Parse(typeof(HAlign), value, true); }
		}

		public VAlign TextVAlign
		{
			get { return this.data.TextVAlign; }
			set { this.data.TextVAlign = value; this.Changed(AppearancePropFlags.TextVAlign); }
		}

		[Browsable(false)]
		public string TextVAlignAsString
		{
			get { return this.TextVAlign.ToString(); }
			set { this.TextVAlign = (VAlign)Enum.Parse(typeof(VAlign), value, true); }
		}

		public TextTrimming TextTrimming
		{
			get { return this.data.TextTrimming; }
			set { this.data.TextTrimming = value; this.Changed(AppearancePropFlags.TextTrimming); }
		}

		public Alpha ThemedElementAlpha
		{
			get { return this.data.ThemedElementAlpha; }
			set { this.data.ThemedElementAlpha = value; this.Changed(AppearancePropFlags.ThemedElementAlpha); }
		}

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

		private void Changed(AppearancePropFlags flag)
		{
			this.NotifyPropChange(flag);
		}

		private void OnFontDataChanged(PropChangeInfo propChange)
		{
			this.NotifyPropChange(AppearancePropFlags.FontData, propChange);
		}

		public bool HavePropertiesBeenSet(AppearancePropFlags flags)
		{
			return (this.data.PropertiesSet & flags) != 0;
		}

		public virtual void MergeData(ref AppearanceData appData, ref AppearancePropFlags flags)
		{
			appData.MergeFrom(ref this.data, ref flags);
		}

		public override bool ShouldSerialize()
		{
			return this.data.PropertiesSet != AppearancePropFlags.None || base.ShouldSerialize();
		}

		public override void Reset()
		{
			this.data = new AppearanceData();
			this.fontDataHooked = false;
			this.NotifyPropChange(AppearancePropFlags.AllRender);
		}

		public void CopyFrom(AppearanceBase source)
		{
			if (source == null)
				return;

			this.data = source.data;
			this.data.DetachFontData();
			this.fontDataHooked = false;
			this.NotifyPropChange(AppearancePropFlags.AllRender);
		}

		public abstract object Clone();
	}

	[Serializable]
	public class Appearance : AppearanceBase
	{
		public Appearance()
		{
		}

		public Appearance(string key) : base(key)
		{
		}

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

		public override object Clone()
		{
			Appearance copy = new Appearance(this.Key);
			copy.CopyFrom(this);
			return copy;
		}
	}
}
