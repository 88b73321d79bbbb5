// Stand-in for the vendor's formatted link label, written from the callers in src/. Not the vendor's code.
using System;
using System.Drawing;
using System.Net;
using System.Text.RegularExpressions;
using System.Windows.Forms;

namespace Infragistics.Win.FormattedLinkLabel
{
	public class UltraFormattedLinkLabel : Control
	{
		private object value;

		public UltraFormattedLinkLabel()
		{
			this.SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw | ControlStyles.UserPaint, true);
		}

		public object Value
		{
			get { return this.value; }
			set
			{
				this.value = value;
				this.Text = ToPlainText(value as string ?? Convert.ToString(value));
				this.Invalidate();
			}
		}

		public static string ToPlainText(string formattedText)
		{
			if (string.IsNullOrEmpty(formattedText))
				return string.Empty;

			string text = Regex.Replace(formattedText, @"<\s*(br|/p)\s*/?\s*>", Environment.NewLine, RegexOptions.IgnoreCase);
			text = Regex.Replace(text, "<[^>]*>", string.Empty);
			return WebUtility.HtmlDecode(text).Replace('\u00a0', ' ');
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint(e);
			TextRenderer.DrawText(e.Graphics, this.Text, this.Font, this.ClientRectangle, this.ForeColor, TextFormatFlags.WordBreak | TextFormatFlags.Left | TextFormatFlags.Top);
		}
	}
}
