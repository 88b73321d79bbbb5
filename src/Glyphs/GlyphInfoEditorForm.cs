using System;
using System.Drawing;
using System.Windows.Forms;
using Infragistics.Shared;

namespace Infragistics.Win.SupportDialogs.Glyphs
{
	/// <summary>
	/// A dialog that lets the user choose a check box or radio button glyph.
	/// </summary>
	public class GlyphInfoEditorForm : Form
	{
		#region Members

		private Label labelGlyphs;
		private ListBox listGlyphs;
		private Button buttonOK;
		private Button buttonCancel;

		#endregion //Members

		#region Constructor

		/// <summary>
		/// Creates the dialog for the given glyph type, with the given glyph info selected.
		/// </summary>
		/// <param name="glyphType">The type of glyph to choose.</param>
		/// <param name="initialGlyphInfo">The glyph info to select first, or null.</param>
		public GlyphInfoEditorForm(GlyphType glyphType, GlyphInfoBase initialGlyphInfo)
		{
			this.InitializeComponent();

			foreach (GlyphInfoBase glyphInfo in GlyphInfoBase.GetGlyphInfos(glyphType))
				this.listGlyphs.Items.Add(glyphInfo);

			if (initialGlyphInfo != null && this.listGlyphs.Items.IndexOf(initialGlyphInfo) < 0)
				this.listGlyphs.Items.Insert(0, initialGlyphInfo);

			this.listGlyphs.SelectedItem = initialGlyphInfo;
		}

		#endregion //Constructor

		#region InitializeComponent

		private void InitializeComponent()
		{
			this.labelGlyphs = new Label();
			this.listGlyphs = new ListBox();
			this.buttonOK = new Button();
			this.buttonCancel = new Button();
			this.SuspendLayout();

			this.labelGlyphs.AutoSize = true;
			this.labelGlyphs.Location = new Point(12, 12);
			this.labelGlyphs.Text = SR.GetString("GlyphInfoEditorForm_Label_Glyphs");

			this.listGlyphs.DrawMode = DrawMode.OwnerDrawFixed;
			this.listGlyphs.ItemHeight = 24;
			this.listGlyphs.Location = new Point(12, 32);
			this.listGlyphs.Size = new Size(260, 124);
			this.listGlyphs.DrawItem += new DrawItemEventHandler(this.listGlyphs_DrawItem);
			this.listGlyphs.SelectedIndexChanged += new EventHandler(this.listGlyphs_SelectedIndexChanged);
			this.listGlyphs.DoubleClick += new EventHandler(this.listGlyphs_DoubleClick);

			this.buttonOK.DialogResult = DialogResult.OK;
			this.buttonOK.Enabled = false;
			this.buttonOK.Location = new Point(116, 168);
			this.buttonOK.Size = new Size(75, 23);
			this.buttonOK.Text = SR.GetString("Dialog_Button_OK");

			this.buttonCancel.DialogResult = DialogResult.Cancel;
			this.buttonCancel.Location = new Point(197, 168);
			this.buttonCancel.Size = new Size(75, 23);
			this.buttonCancel.Text = SR.GetString("Dialog_Button_Cancel");

			this.AcceptButton = this.buttonOK;
			this.CancelButton = this.buttonCancel;
			this.ClientSize = new Size(284, 203);
			this.Controls.Add(this.labelGlyphs);
			this.Controls.Add(this.listGlyphs);
			this.Controls.Add(this.buttonOK);
			this.Controls.Add(this.buttonCancel);
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.ShowInTaskbar = false;
			this.StartPosition = FormStartPosition.CenterParent;
			this.Text = SR.GetString("GlyphInfoEditorForm_Text");
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		#endregion //InitializeComponent

		#region Properties

		/// <summary>
		/// The glyph info the user chose.
		/// </summary>
		public GlyphInfoBase GlyphInfo
		{
			get { return this.listGlyphs.SelectedItem as GlyphInfoBase; }
		}

		#endregion //Properties

		#region Event Handlers

		private void listGlyphs_DrawItem(object sender, DrawItemEventArgs e)
		{
			e.DrawBackground();

			if (e.Index < 0)
				return;

			GlyphInfoBase glyphInfo = (GlyphInfoBase)this.listGlyphs.Items[e.Index];
			Rectangle glyphRect = new Rectangle(e.Bounds.X + 4, e.Bounds.Y + 4, 16, 16);
			glyphInfo.Draw(e.Graphics, glyphRect, false);
			glyphRect.Offset(20, 0);
			glyphInfo.Draw(e.Graphics, glyphRect, true);
			TextRenderer.DrawText(e.Graphics, glyphInfo.Name, e.Font, new Point(e.Bounds.X + 48, e.Bounds.Y + 5), e.ForeColor);
			e.DrawFocusRectangle();
		}

		private void listGlyphs_SelectedIndexChanged(object sender, EventArgs e)
		{
			this.buttonOK.Enabled = this.listGlyphs.SelectedItem != null;
		}

		private void listGlyphs_DoubleClick(object sender, EventArgs e)
		{
			if (this.listGlyphs.SelectedItem != null)
			{
				this.DialogResult = DialogResult.OK;
				this.Close();
			}
		}

		#endregion //Event Handlers
	}
}
