using System;
using System.ComponentModel;
using System.Windows.Forms;
using Infragistics.Win.SupportDialogs.ConditionalFormatting;
using Infragistics.Win.UltraWinGrid;

namespace Example
{
	/// <summary>
	/// The conditional formatting part: a grid of sample rows and a button that edits the conditional formatting
	/// of one of its columns.
	/// </summary>
	internal partial class ExampleForm
	{
		private UltraGrid grid;
		private ComboBox conditionalFormattingColumnComboBox;

		partial void AddConditionalFormattingPart()
		{
			BindingList<SampleRow> rows = new BindingList<SampleRow>();
			rows.Add(new SampleRow("Apples", 12, new DateTime(2026, 1, 15)));
			rows.Add(new SampleRow("Pears", 250, new DateTime(2026, 2, 3)));
			rows.Add(new SampleRow("Plums", 75, new DateTime(2026, 3, 28)));
			rows.Add(new SampleRow("Cherries", 1200, new DateTime(2026, 5, 9)));
			rows.Add(new SampleRow("apricots", 5, new DateTime(2026, 7, 21)));
			rows.Add(new SampleRow("Peaches", 480, new DateTime(2026, 12, 1)));

			this.grid = new UltraGrid();
			this.grid.Dock = DockStyle.Fill;
			this.grid.Name = "grid";
			this.grid.SetDataBinding(rows, null);
			this.Controls.Add(this.grid);
			this.grid.BringToFront();

			this.conditionalFormattingColumnComboBox = new ComboBox();
			this.conditionalFormattingColumnComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
			this.conditionalFormattingColumnComboBox.Name = "conditionalFormattingColumnComboBox";
			foreach (UltraGridColumn column in this.grid.DisplayLayout.Bands[0].Columns)
				this.conditionalFormattingColumnComboBox.Items.Add(column.Key);
			this.conditionalFormattingColumnComboBox.SelectedItem = "Quantity";
			this.buttonPanel.Controls.Add(this.conditionalFormattingColumnComboBox);
			this.AddButton("Conditional formatting...", new EventHandler(this.OnConditionalFormattingClick));
		}

		private void OnConditionalFormattingClick(object sender, EventArgs e)
		{
			UltraGridColumn column = this.grid.DisplayLayout.Bands[0].Columns[(string)this.conditionalFormattingColumnComboBox.SelectedItem];

			using (ConditionValueAppearanceForm form = new ConditionValueAppearanceForm(column))
			{
				if (form.ShowDialog(this) == DialogResult.OK)
					this.ShowMessage("Conditional formatting set on column " + column.Key + ".");
			}
		}

		/// <summary>
		/// A row of the example grid: a text, a number and a date.
		/// </summary>
		internal class SampleRow
		{
			private string product;
			private int quantity;
			private DateTime shipped;

			internal SampleRow(string product, int quantity, DateTime shipped)
			{
				this.product = product;
				this.quantity = quantity;
				this.shipped = shipped;
			}

			/// <summary>The product name.</summary>
			public string Product
			{
				get { return this.product; }
				set { this.product = value; }
			}

			/// <summary>The quantity shipped.</summary>
			public int Quantity
			{
				get { return this.quantity; }
				set { this.quantity = value; }
			}

			/// <summary>The shipping date.</summary>
			public DateTime Shipped
			{
				get { return this.shipped; }
				set { this.shipped = value; }
			}
		}
	}
}
