// Stand-in for the vendor's formula builder dialog, written from the callers in src/. Not the vendor's code.
using System;
using System.Drawing;
using System.Windows.Forms;
using Infragistics.Win.CalcEngine;
using Infragistics.Win.UltraWinGrid;

namespace Infragistics.Win.UltraWinCalcManager.FormulaBuilder
{
	public class FormulaBuilderDialog : Form
	{
		private readonly TextBox formulaTextBox = new TextBox();
		private readonly ListBox referencesListBox = new ListBox();
		private readonly Button okButton = new Button();
		private readonly Button cancelButton = new Button();

		public FormulaBuilderDialog(IFormulaProvider formulaProvider, bool showHelpLinks, IUltraCalcReference compileReference)
		{
			this.InitializeComponent();
			this.formulaTextBox.Text = formulaProvider != null ? formulaProvider.Formula ?? string.Empty : string.Empty;

			UltraGridColumn column = compileReference != null ? compileReference.Context as UltraGridColumn : null;
			if (column != null && column.Band != null)
			{
				foreach (UltraGridColumn other in column.Band.Columns)
					this.referencesListBox.Items.Add("[" + other.Key + "]");
			}
		}

		public string Formula
		{
			get { return this.formulaTextBox.Text; }
			set { this.formulaTextBox.Text = value ?? string.Empty; }
		}

		private void InitializeComponent()
		{
			this.SuspendLayout();
			this.formulaTextBox.Multiline = true;
			this.formulaTextBox.Location = new Point(8, 8);
			this.formulaTextBox.Size = new Size(376, 80);
			this.formulaTextBox.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			this.referencesListBox.Location = new Point(8, 96);
			this.referencesListBox.Size = new Size(376, 120);
			this.referencesListBox.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			this.referencesListBox.DoubleClick += new EventHandler(this.OnReferenceDoubleClick);
			this.okButton.Text = "OK";
			this.okButton.DialogResult = DialogResult.OK;
			this.okButton.Location = new Point(228, 228);
			this.okButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			this.cancelButton.Text = "Cancel";
			this.cancelButton.DialogResult = DialogResult.Cancel;
			this.cancelButton.Location = new Point(309, 228);
			this.cancelButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			this.AcceptButton = this.okButton;
			this.CancelButton = this.cancelButton;
			this.ClientSize = new Size(392, 260);
			this.Controls.AddRange(new Control[] { this.formulaTextBox, this.referencesListBox, this.okButton, this.cancelButton });
			this.FormBorderStyle = FormBorderStyle.SizableToolWindow;
			this.StartPosition = FormStartPosition.CenterParent;
			this.ShowInTaskbar = false;
			this.Text = "Formula Builder";
			this.ResumeLayout(false);
		}

		private void OnReferenceDoubleClick(object sender, EventArgs e)
		{
			if (this.referencesListBox.SelectedItem == null)
				return;

			int start = this.formulaTextBox.SelectionStart;
			string reference = this.referencesListBox.SelectedItem.ToString();
			this.formulaTextBox.Text = this.formulaTextBox.Text.Insert(start, reference);
			this.formulaTextBox.SelectionStart = start + reference.Length;
		}
	}
}
