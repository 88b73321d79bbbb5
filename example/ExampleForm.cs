using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Infragistics.Win;
using Infragistics.Win.SupportDialogs.Glyphs.Design;

namespace Example
{
	/// <summary>
	/// The host's part: a grid, a toolbars manager and a property grid using the support dialogs.
	/// </summary>
	internal partial class ExampleForm : Form
	{
		private FlowLayoutPanel buttonPanel;
		private Label messageLabel;
		private PropertyGrid propertyGrid;

		public ExampleForm()
		{
			this.Text = "Support dialogs example";
			this.ClientSize = new Size(900, 600);

			this.propertyGrid = new PropertyGrid();
			this.propertyGrid.Dock = DockStyle.Right;
			this.propertyGrid.Width = 300;
			this.propertyGrid.SelectedObject = new GlyphSettings();

			this.messageLabel = new Label();
			this.messageLabel.Dock = DockStyle.Bottom;
			this.messageLabel.Height = 90;

			this.buttonPanel = new FlowLayoutPanel();
			this.buttonPanel.Dock = DockStyle.Top;
			this.buttonPanel.Height = 32;

			this.Controls.Add(this.propertyGrid);
			this.Controls.Add(this.messageLabel);
			this.Controls.Add(this.buttonPanel);

			this.AddConditionalFormattingPart();
			this.AddFilterPart();
			this.AddRibbonPart();
		}

		partial void AddConditionalFormattingPart();

		partial void AddFilterPart();

		partial void AddRibbonPart();

		private void AddButton(string text, EventHandler click)
		{
			Button button = new Button();
			button.AutoSize = true;
			button.Text = text;
			button.Click += click;
			this.buttonPanel.Controls.Add(button);
		}

		private void ShowMessage(string text)
		{
			this.messageLabel.Text = (this.messageLabel.Text + Environment.NewLine + text).Trim();
		}
	}

	/// <summary>
	/// An object with glyph properties, edited in the property grid through the glyph editors.
	/// </summary>
	internal class GlyphSettings
	{
		private CheckBoxGlyphInfo checkBoxGlyph = CheckBoxGlyphInfo.Standard;
		private RadioButtonGlyphInfo radioButtonGlyph = RadioButtonGlyphInfo.Standard;

		[Editor(typeof(CheckBoxGlyphInfoUITypeEditor), typeof(System.Drawing.Design.UITypeEditor))]
		public CheckBoxGlyphInfo CheckBoxGlyph
		{
			get { return this.checkBoxGlyph; }
			set { this.checkBoxGlyph = value; }
		}

		[Editor(typeof(RadioButtonGlyphInfoUITypeEditor), typeof(System.Drawing.Design.UITypeEditor))]
		public RadioButtonGlyphInfo RadioButtonGlyph
		{
			get { return this.radioButtonGlyph; }
			set { this.radioButtonGlyph = value; }
		}
	}
}
