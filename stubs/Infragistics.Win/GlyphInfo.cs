// Stand-in for the vendor's glyph infos, written from the callers in src/ (Glyphs). Not the vendor's code.
using System.Drawing;
using System.Windows.Forms;

namespace Infragistics.Win
{
	public enum GlyphType
	{
		CheckBox,
		RadioButton
	}

	public abstract class GlyphInfoBase
	{
		private readonly string name;
		private readonly ButtonState buttonState;

		protected GlyphInfoBase(string name, ButtonState buttonState)
		{
			this.name = name;
			this.buttonState = buttonState;
		}

		public string Name
		{
			get { return this.name; }
		}

		public abstract GlyphType GlyphType { get; }

		public static GlyphInfoBase[] GetGlyphInfos(GlyphType glyphType)
		{
			if (glyphType == GlyphType.CheckBox)
				return new GlyphInfoBase[] { CheckBoxGlyphInfo.Standard, CheckBoxGlyphInfo.Flat };

			return new GlyphInfoBase[] { RadioButtonGlyphInfo.Standard, RadioButtonGlyphInfo.Flat };
		}

		public void Draw(Graphics graphics, Rectangle rect, bool isChecked)
		{
			ButtonState state = this.buttonState | (isChecked ? ButtonState.Checked : ButtonState.Normal);

			if (this.GlyphType == GlyphType.CheckBox)
				ControlPaint.DrawCheckBox(graphics, rect, state);
			else
				ControlPaint.DrawRadioButton(graphics, rect, state);
		}

		public override string ToString()
		{
			return this.name;
		}
	}

	public class CheckBoxGlyphInfo : GlyphInfoBase
	{
		public static readonly CheckBoxGlyphInfo Standard = new CheckBoxGlyphInfo("Standard", ButtonState.Normal);
		public static readonly CheckBoxGlyphInfo Flat = new CheckBoxGlyphInfo("Flat", ButtonState.Flat);

		public CheckBoxGlyphInfo(string name, ButtonState buttonState) : base(name, buttonState)
		{
		}

		public override GlyphType GlyphType
		{
			get { return GlyphType.CheckBox; }
		}
	}

	public class RadioButtonGlyphInfo : GlyphInfoBase
	{
		public static readonly RadioButtonGlyphInfo Standard = new RadioButtonGlyphInfo("Standard", ButtonState.Normal);
		public static readonly RadioButtonGlyphInfo Flat = new RadioButtonGlyphInfo("Flat", ButtonState.Flat);

		public RadioButtonGlyphInfo(string name, ButtonState buttonState) : base(name, buttonState)
		{
		}

		public override GlyphType GlyphType
		{
			get { return GlyphType.RadioButton; }
		}
	}
}
