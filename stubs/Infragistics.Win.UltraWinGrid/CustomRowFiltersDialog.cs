// Stand-in for the vendor grid's custom filter dialog, written from the callers in src/. Not the vendor's code.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;

namespace Infragistics.Win.UltraWinGrid
{
	public class CustomRowFiltersDialog : Form
	{
		private static readonly FilterComparisionOperator[] Operators = new FilterComparisionOperator[]
		{
			FilterComparisionOperator.Equals, FilterComparisionOperator.NotEquals, FilterComparisionOperator.LessThan,
			FilterComparisionOperator.LessThanOrEqualTo, FilterComparisionOperator.GreaterThan, FilterComparisionOperator.GreaterThanOrEqualTo,
			FilterComparisionOperator.StartsWith, FilterComparisionOperator.DoesNotStartWith, FilterComparisionOperator.EndsWith,
			FilterComparisionOperator.DoesNotEndWith, FilterComparisionOperator.Contains, FilterComparisionOperator.DoesNotContain,
			FilterComparisionOperator.Like, FilterComparisionOperator.NotLike, FilterComparisionOperator.Match, FilterComparisionOperator.DoesNotMatch,
			FilterComparisionOperator.In, FilterComparisionOperator.NotIn
		};

		private readonly ColumnFilter columnFilter;
		private readonly List<ComboBox> operatorComboBoxes = new List<ComboBox>();
		private readonly List<ComboBox> operandComboBoxes = new List<ComboBox>();
		private readonly RadioButton andRadioButton = new RadioButton();
		private readonly RadioButton orRadioButton = new RadioButton();
		private readonly Button okButton = new Button();
		private readonly Button cancelButton = new Button();

		public CustomRowFiltersDialog(ColumnFilter columnFilter, RowsCollection rows)
		{
			if (columnFilter == null)
				throw new ArgumentNullException("columnFilter");

			this.columnFilter = columnFilter;
			this.InitializeComponent(Math.Max(2, columnFilter.FilterConditions.Count), rows);

			for (int i = 0; i < columnFilter.FilterConditions.Count; i++)
			{
				FilterCondition condition = columnFilter.FilterConditions[i];
				this.SetCondition(i, condition.ComparisionOperator, condition.CompareValue);
			}

			this.LogicalOperator = columnFilter.LogicalOperator;
		}

		#region Properties

		public FilterLogicalOperator LogicalOperator
		{
			get { return this.orRadioButton.Checked ? FilterLogicalOperator.Or : FilterLogicalOperator.And; }
			set
			{
				this.orRadioButton.Checked = value == FilterLogicalOperator.Or;
				this.andRadioButton.Checked = value == FilterLogicalOperator.And;
			}
		}

		#endregion // Properties

		#region Methods

		public void SetCondition(int index, FilterComparisionOperator op, object operand)
		{
			int operatorIndex = Array.IndexOf(Operators, op);
			this.operatorComboBoxes[index].SelectedIndex = Math.Max(0, operatorIndex);
			ComboBox operandComboBox = this.operandComboBoxes[index];
			if (operand == null)
				operandComboBox.Text = string.Empty;
			else if (operand is SpecialFilterOperand || operand == BlanksClass.Value || operand == NonBlanksClass.Value)
			{
				if (!operandComboBox.Items.Contains(operand))
					operandComboBox.Items.Add(operand);

				operandComboBox.SelectedItem = operand;
			}
			else
				operandComboBox.Text = this.columnFilter.Column != null ? this.columnFilter.Column.GetDisplayText(operand) : ValueComparison.ToText(operand);
		}

		public FilterComparisionOperator GetOperator(int index)
		{
			return Operators[Math.Max(0, this.operatorComboBoxes[index].SelectedIndex)];
		}

		public object GetOperand(int index)
		{
			ComboBox operandComboBox = this.operandComboBoxes[index];
			object selected = operandComboBox.SelectedItem;
			if (selected is SpecialFilterOperand || selected == BlanksClass.Value || selected == NonBlanksClass.Value)
				return selected;

			ValueListItem item = selected as ValueListItem;
			if (item != null && item.DisplayText == operandComboBox.Text)
				return item.DataValue;

			string text = operandComboBox.Text;
			if (string.IsNullOrEmpty(text))
				return null;

			// A typed operand becomes a value of the column's type where it converts; otherwise the text stays.
			Type dataType = this.columnFilter.Column != null ? this.columnFilter.Column.DataType : typeof(string);
			try
			{
				if (typeof(IConvertible).IsAssignableFrom(dataType))
					return Convert.ChangeType(text, dataType, CultureInfo.CurrentCulture);
			}
			catch (FormatException)
			{
			}
			catch (InvalidCastException)
			{
			}
			catch (OverflowException)
			{
			}

			return text;
		}

		public void ApplyToColumnFilter()
		{
			this.columnFilter.ClearFilterConditions();
			this.columnFilter.LogicalOperator = this.LogicalOperator;
			for (int i = 0; i < this.operatorComboBoxes.Count; i++)
			{
				object operand = this.GetOperand(i);
				if (operand != null)
					this.columnFilter.FilterConditions.Add(new FilterCondition(this.columnFilter.Column, this.GetOperator(i), operand));
			}
		}

		protected override void OnClosing(CancelEventArgs e)
		{
			base.OnClosing(e);
			if (!e.Cancel && this.DialogResult == DialogResult.OK)
				this.ApplyToColumnFilter();
		}

		private void InitializeComponent(int lines, RowsCollection rows)
		{
			UltraGridColumn column = this.columnFilter.Column;
			string caption = column != null ? column.Header.Caption : string.Empty;
			this.SuspendLayout();

			Label promptLabel = new Label();
			promptLabel.Text = Resources.GetString("CustomRowFiltersDialog_Prompt", caption);
			promptLabel.Location = new Point(8, 8);
			promptLabel.AutoSize = true;
			this.Controls.Add(promptLabel);

			List<object> operands = new List<object>();
			if (column != null)
			{
				foreach (SpecialFilterOperand operand in SpecialFilterOperands.GetRegisteredOperands(column.DataType))
					operands.Add(operand);

				SortedDictionary<string, ValueListItem> values = new SortedDictionary<string, ValueListItem>(StringComparer.CurrentCultureIgnoreCase);
				foreach (UltraGridRow row in rows != null ? (IEnumerable<UltraGridRow>)rows : new UltraGridRow[0])
				{
					object value = row.GetCellValue(column);
					string text = column.GetDisplayText(value);
					if (text.Length > 0 && !values.ContainsKey(text))
						values[text] = new ValueListItem(value, text);
				}

				foreach (ValueListItem item in values.Values)
					operands.Add(item);
			}

			int y = 32;
			for (int i = 0; i < lines; i++)
			{
				ComboBox operatorComboBox = new ComboBox();
				operatorComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
				operatorComboBox.Location = new Point(8, y);
				operatorComboBox.Width = 180;
				foreach (FilterComparisionOperator op in Operators)
					operatorComboBox.Items.Add(Resources.GetString("FilterOperator_" + op));

				operatorComboBox.SelectedIndex = 0;

				ComboBox operandComboBox = new ComboBox();
				operandComboBox.Location = new Point(196, y);
				operandComboBox.Width = 180;
				operandComboBox.Items.AddRange(operands.ToArray());

				this.operatorComboBoxes.Add(operatorComboBox);
				this.operandComboBoxes.Add(operandComboBox);
				this.Controls.Add(operatorComboBox);
				this.Controls.Add(operandComboBox);
				y += 30;
			}

			this.andRadioButton.Text = Resources.GetString("CustomRowFiltersDialog_And");
			this.andRadioButton.Bounds = new Rectangle(8, y, 64, 24);
			this.andRadioButton.Checked = true;
			this.orRadioButton.Text = Resources.GetString("CustomRowFiltersDialog_Or");
			this.orRadioButton.Bounds = new Rectangle(80, y, 64, 24);
			y += 32;

			this.okButton.Text = Resources.GetString("CustomRowFiltersDialog_Ok");
			this.okButton.DialogResult = DialogResult.OK;
			this.okButton.Location = new Point(220, y);
			this.cancelButton.Text = Resources.GetString("CustomRowFiltersDialog_Cancel");
			this.cancelButton.DialogResult = DialogResult.Cancel;
			this.cancelButton.Location = new Point(301, y);
			this.AcceptButton = this.okButton;
			this.CancelButton = this.cancelButton;

			this.Controls.AddRange(new Control[] { this.andRadioButton, this.orRadioButton, this.okButton, this.cancelButton });
			this.ClientSize = new Size(384, y + 32);
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.MinimizeBox = false;
			this.MaximizeBox = false;
			this.ShowInTaskbar = false;
			this.StartPosition = FormStartPosition.CenterParent;
			this.Text = Resources.GetString("CustomRowFiltersDialog_Caption", caption);
			this.ActiveControl = this.operandComboBoxes[0];
			this.ResumeLayout(false);
		}

		#endregion // Methods
	}
}
