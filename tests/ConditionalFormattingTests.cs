using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Infragistics.Win;
using Infragistics.Win.Misc;
using Infragistics.Win.SupportDialogs.ConditionalFormatting;
using Infragistics.Win.UltraWinCalcManager.FormulaBuilder;
using Infragistics.Win.UltraWinGrid;
using Xunit;
using Appearance = Infragistics.Win.Appearance;

namespace SupportDialogs.Tests
{
	/// <summary>
	/// The conditional formatting dialog (jobs C1-C8), driven through its buttons, row controls and OK on a column of
	/// a grid, then the rules the jobs rest on.
	/// </summary>
	public class ConditionalFormattingTests : IDisposable
	{
		public class Item
		{
			public string Name { get; set; }
			public int Amount { get; set; }
			public DateTime Date { get; set; }
		}

		private readonly Form host = new Form();
		private readonly UltraGrid userGrid = new UltraGrid();
		private readonly List<Form> forms = new List<Form>();

		public ConditionalFormattingTests()
		{
			BindingList<Item> items = new BindingList<Item>();
			items.Add(new Item { Name = "Apples", Amount = 12, Date = new DateTime(2026, 1, 15) });
			items.Add(new Item { Name = "Pears", Amount = 250, Date = new DateTime(2026, 2, 3) });
			items.Add(new Item { Name = "apricots", Amount = 5, Date = new DateTime(2026, 7, 21) });
			this.userGrid.Dock = DockStyle.Fill;
			this.userGrid.SetDataBinding(items, null);
			this.host.Controls.Add(this.userGrid);
			this.host.Show();
			Application.DoEvents();
		}

		public void Dispose()
		{
			foreach (Form form in this.forms)
				form.Dispose();

			this.host.Dispose();

			// The drag tests move the pointer; park it where no later test's window opens.
			Rectangle screen = Screen.PrimaryScreen.Bounds;
			Cursor.Position = new Point(screen.Right - 1, screen.Bottom - 1);
		}

		#region Helpers

		private UltraGridColumn Column(string key)
		{
			return this.userGrid.DisplayLayout.Bands[0].Columns[key];
		}

		private ConditionValueAppearanceForm Open(UltraGridColumn column)
		{
			ConditionValueAppearanceForm form = new ConditionValueAppearanceForm(column);
			this.forms.Add(form);
			form.Show(this.host);
			Application.DoEvents();
			return form;
		}

		private static void Raise(Control control, string method, EventArgs args)
		{
			typeof(Control).GetMethod(method, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(control, new object[] { args });
			Application.DoEvents();
		}

		private static void Click(Control control)
		{
			Raise(control, "OnClick", EventArgs.Empty);
		}

		private static ConditionRowControl Active(ConditionValueAppearanceForm form)
		{
			return form.GetRowControl((SuperCondition)form.ActiveRow.ListObject);
		}

		private static ConditionRowControl AddCondition(ConditionValueAppearanceForm form)
		{
			Click(form.MainConditionGroupControl.AddConditionButton);
			return Active(form);
		}

		private static void Select(ComboBox comboBox, string text)
		{
			comboBox.SelectedIndex = comboBox.Items.Cast<object>().Select(item => item.ToString()).ToList().IndexOf(text);
			Application.DoEvents();
		}

		private static Color BackColor(AppearanceBase appearance)
		{
			AppearanceData data = new AppearanceData();
			AppearancePropFlags flags = AppearancePropFlags.BackColor;
			appearance.MergeData(ref data, ref flags);
			return data.BackColor;
		}

		private static List<ICondition> Conditions(ConditionValueAppearance appearance)
		{
			List<ICondition> result = new List<ICondition>();
			IEnumerator conditions = appearance.Conditions;
			while (conditions.MoveNext())
				result.Add((ICondition)conditions.Current);

			return result;
		}

		private static string Names(IEnumerable<SuperCondition> conditions)
		{
			return string.Join(",", conditions.Select(c => c.ConditionType == ConditionType.ConditionGroup
				? (string)c.CompareValue + "[" + Names(c.ChildConditions) + "]" : (string)c.CompareValue));
		}

		// Opens the style drop-down of a row as a click on its button does, and clicks a swatch.
		private static StyleSelectorDropDown OpenStyleDropDown(ConditionRowControl rowControl)
		{
			Raise(rowControl.StyleButton, "OnMouseDown", new MouseEventArgs(MouseButtons.Left, 1, 5, 5, 0));
			Raise(rowControl.StyleButton, "OnMouseUp", new MouseEventArgs(MouseButtons.Left, 1, 5, 5, 0));
			return (StyleSelectorDropDown)((UltraPopupControlContainer)rowControl.StyleButton.PopupItem).PopupControl;
		}

		private static void ClickSwatch(StyleSelectorDropDown dropDown, int index, bool recent)
		{
			Rectangle rect = dropDown.GetSwatchRectangle(index, recent);
			Raise(dropDown, "OnMouseClick", new MouseEventArgs(MouseButtons.Left, 1, rect.X + 5, rect.Y + 5, 0));
		}

		private static Color Resolve(UltraGridCell cell)
		{
			AppearanceData data = new AppearanceData();
			AppearancePropFlags flags = AppearancePropFlags.BackColor;
			cell.ResolveAppearance(ref data, ref flags);
			return data.BackColor;
		}

		#endregion // Helpers

		#region Jobs

		[Fact]
		public void C1_Open_ShowsOneRowPerCondition_GroupsWithChildren_RootRowsWithAppearance()
		{
			UltraGridColumn column = this.Column("Amount");
			ConditionValueAppearance existing = new ConditionValueAppearance();
			existing.Add(new OperatorCondition(ConditionOperator.GreaterThan, 100), new Appearance { BackColor = Color.Red });
			ConditionGroup group = new ConditionGroup { CombineOperator = LogicalOperator.Or };
			group.Add(new OperatorCondition(ConditionOperator.LessThan, 10));
			group.Add(new ComplementCondition(new TrueCondition()));
			existing.Add(group, new Appearance { BackColor = Color.Yellow });
			existing.Add(new ComplementCondition(new FormulaCondition(column, "[Amount] > 5")), null);
			existing.ApplyAllMatchingConditions = true;
			column.ValueBasedAppearance = existing;

			ConditionValueAppearanceForm form = this.Open(column);
			Assert.True(form.MainConditionGroupControl.ApplyAllMatchingConditionsCheckBox.Checked);

			Assert.Equal(3, form.Grid.Rows.Count);
			Assert.Equal(2, form.Grid.Rows[1].ChildBands[0].Rows.Count);

			ConditionRowControl first = form.GetRowControl((SuperCondition)form.Grid.Rows[0].ListObject);
			Assert.Equal("Greater than", first.OperatorComboBox.Text);
			Assert.Equal("100", first.ValueTextBox.Text);
			Assert.Equal(Color.Red, BackColor(first.StyleButton.SelectedStyle));

			ConditionRowControl groupRow = form.GetRowControl((SuperCondition)form.Grid.Rows[1].ListObject);
			Assert.Equal("Any is true (OR)", groupRow.CombineOperatorComboBox.Text);
			Assert.Equal(Color.Yellow, BackColor(groupRow.StyleButton.SelectedStyle));
			ConditionRowControl negatedTrue = form.GetRowControl((SuperCondition)form.Grid.Rows[1].ChildBands[0].Rows[1].ListObject);
			Assert.True(negatedTrue.NotCheckBox.Checked);
			Assert.Equal("True (always)", negatedTrue.TypeComboBox.Text);

			ConditionRowControl formula = form.GetRowControl((SuperCondition)form.Grid.Rows[2].ListObject);
			Assert.True(formula.NotCheckBox.Checked);
			Assert.Equal("[Amount] > 5", formula.FormulaTextBox.Text);
			Assert.Null(formula.StyleButton.SelectedStyle);
			Assert.True(formula.Visible && formula.Parent == form.Grid);

			// A button image handed out is the caller's own: disposing it leaves the next request whole.
			form.ConditionManager.GetImage(ColorizedImage.DragHandle, null).Dispose();
			form.ConditionManager.StyleAppearancesManager.GetImage(ColorizedImage.DragHandle, null).Dispose();
			Assert.Equal(new Size(16, 16), form.ConditionManager.GetImage(ColorizedImage.DragHandle, null).Size);
			Assert.Equal(new Size(16, 16), form.ConditionManager.StyleAppearancesManager.GetImage(ColorizedImage.DragHandle, null).Size);
		}

		[Fact]
		public void C2_AddOperatorCondition_PicksStyle_NewRowGetsNextDefaultStyle()
		{
			UltraGridColumn column = this.Column("Amount");
			ConditionValueAppearanceForm form = this.Open(column);
			StyleAppearancesManager styles = form.ConditionManager.StyleAppearancesManager;

			ConditionRowControl row = AddCondition(form);
			DefaultStyle firstStyle;
			Assert.True(styles.IsDefaultStyle(row.SuperCondition.Appearance, out firstStyle));
			Select(row.OperatorComboBox, "Greater than");
			row.ValueTextBox.Text = "50";
			row.NotCheckBox.Checked = true;
			ClickSwatch(OpenStyleDropDown(row), (int)DefaultStyle.Style05, false);
			Assert.Equal(BackColor(styles.GetDefaultAppearance(DefaultStyle.Style05)), BackColor(row.SuperCondition.Appearance));

			ConditionRowControl second = AddCondition(form);
			DefaultStyle secondStyle;
			Assert.True(styles.IsDefaultStyle(second.SuperCondition.Appearance, out secondStyle));
			Assert.Equal(((int)firstStyle + 1) % 24, (int)secondStyle);
			Select(second.OperatorComboBox, "Equals");
			second.ValueTextBox.Text = "250";
			second.CaseSensitiveCheckBox.Checked = true;
			ClickSwatch(OpenStyleDropDown(second), 0, true);
			Assert.Equal(BackColor(styles.GetDefaultAppearance(DefaultStyle.Style05)), BackColor(second.SuperCondition.Appearance));

			form.MainConditionGroupControl.ApplyAllMatchingConditionsCheckBox.Checked = true;
			Click(form.OkButton);

			ConditionValueAppearance result = (ConditionValueAppearance)column.ValueBasedAppearance;
			Assert.True(result.ApplyAllMatchingConditions);
			List<ICondition> conditions = Conditions(result);
			Assert.Equal(2, conditions.Count);
			OperatorCondition negated = (OperatorCondition)((ComplementCondition)conditions[0]).Condition;
			Assert.Equal(ConditionOperator.GreaterThan, negated.ConditionOperator);
			Assert.Equal(50, negated.CompareValue);
			OperatorCondition equals = (OperatorCondition)conditions[1];
			Assert.Equal(250, equals.CompareValue);
			Assert.True(equals.IsCaseSensitive);
		}

		[Fact]
		public void C3_FormulaCondition_BuilderWritesFormulaBack_WarnsWithoutCalcManager()
		{
			UltraGridColumn column = this.Column("Amount");
			ConditionValueAppearanceForm form = this.Open(column);
			ConditionRowControl row = AddCondition(form);

			Select(row.TypeComboBox, "Formula");
			Assert.True(row.FormulaWarningPictureBox.Visible);
			Assert.True(form.ConditionManager.ToolTipManager.IsToolTipVisible);
			Assert.Contains("UltraCalcManager", form.ConditionManager.ToolTipManager.ShownText);

			EventHandler answer = null;
			answer = delegate
			{
				FormulaBuilderDialog dialog = Application.OpenForms.OfType<FormulaBuilderDialog>().FirstOrDefault(d => d.Visible);
				if (dialog == null)
					return;

				Application.Idle -= answer;
				dialog.Formula = "[Amount] > 100";
				((Button)dialog.AcceptButton).PerformClick();
			};
			Application.Idle += answer;
			Click(row.FormulaBuilderButton);

			Assert.Equal("[Amount] > 100", row.FormulaTextBox.Text);
			Assert.Equal("[Amount] > 100", row.SuperCondition.Formula);

			Click(form.OkButton);

			FormulaCondition condition = (FormulaCondition)Conditions((ConditionValueAppearance)column.ValueBasedAppearance)[0];
			Assert.Equal("[Amount] > 100", condition.Formula);
			Color style = BackColor(row.SuperCondition.Appearance);
			Assert.Equal(style, Resolve(this.userGrid.Rows[1].Cells["Amount"]));
			Assert.NotEqual(style, Resolve(this.userGrid.Rows[0].Cells["Amount"]));
		}

		[Fact]
		public void C4_NestedGroups_AndOr_HideAndShowChildren()
		{
			UltraGridColumn column = this.Column("Name");
			ConditionValueAppearanceForm form = this.Open(column);

			Click(form.MainConditionGroupControl.AddConditionGroupButton);
			ConditionRowControl group = Active(form);
			Select(group.CombineOperatorComboBox, "Any is true (OR)");
			form.GetRow(group.SuperCondition.ChildConditions[0]).Activate();
			ConditionRowControl nested = AddCondition(form);
			Select(nested.TypeComboBox, "Condition group");
			SuperCondition dropped = nested.SuperCondition.ChildConditions[0];
			Select(nested.TypeComboBox, "Operator");
			Assert.Null(form.GetRowControl(dropped));
			Select(nested.TypeComboBox, "Condition group");
			Assert.NotSame(dropped, nested.SuperCondition.ChildConditions.Single());
			ConditionRowControl inner = form.GetRowControl(nested.SuperCondition.ChildConditions[0]);
			Select(inner.OperatorComboBox, "Starts with");
			inner.ValueTextBox.Text = "Ap";

			Assert.Equal(2, group.SuperCondition.ChildConditions.Count);
			Assert.Same(nested.SuperCondition, inner.Row.ParentRow.ListObject);

			group.HideShowCheckEditor.Checked = true;
			Application.DoEvents();
			Assert.False(group.Row.Expanded);
			Assert.Equal("Show 2 condition(s)", group.HideShowCheckEditor.Text);
			Assert.False(inner.Visible);

			group.HideShowCheckEditor.Checked = false;
			Application.DoEvents();
			Assert.True(group.Row.Expanded);
			Assert.Equal("Hide 2 condition(s)", group.HideShowCheckEditor.Text);

			Click(form.OkButton);

			ConditionGroup result = (ConditionGroup)Conditions((ConditionValueAppearance)column.ValueBasedAppearance).Single();
			Assert.Equal(LogicalOperator.Or, result.CombineOperator);
			Assert.IsType<OperatorCondition>(result[0]);
			OperatorCondition startsWith = (OperatorCondition)((ConditionGroup)result[1])[0];
			Assert.Equal(ConditionOperator.StartsWith, startsWith.ConditionOperator);
			Assert.Equal(BackColor(group.SuperCondition.Appearance), Resolve(this.userGrid.Rows[0].Cells["Name"]));
		}

		[Fact]
		public void C5_Reorder_MoveButtonsIntoOutOfAndAcrossGroups_DragAndDrop_EscCancels()
		{
			ConditionValueAppearanceForm form = this.Open(this.Column("Name"));
			foreach (string name in new string[] { "A", "B" })
				AddCondition(form).ValueTextBox.Text = name;
			Click(form.MainConditionGroupControl.AddConditionGroupButton);
			SuperCondition group = (SuperCondition)form.ActiveRow.ListObject;
			group.CompareValue = "G";
			group.ChildConditions[0].CompareValue = "c";
			BindingList<SuperCondition> root = form.ConditionManager.RootConditionList;
			SuperCondition a = root[0];

			form.GetRow(a).Activate();
			Assert.False(form.MainConditionGroupControl.MoveUpButton.Enabled);
			string[] expected = { "B,A,G[c]", "B,G[A,c]", "B,G[c,A]", "B,G[c],A" };
			foreach (string order in expected)
			{
				Click(form.MainConditionGroupControl.MoveDownButton);
				Assert.Equal(order, Names(root));
				Assert.Same(a, form.ActiveRow.ListObject);
			}

			Assert.False(form.MainConditionGroupControl.MoveDownButton.Enabled);
			foreach (string order in new string[] { "B,G[c,A]", "B,G[A,c]", "B,A,G[c]" })
			{
				Click(form.MainConditionGroupControl.MoveUpButton);
				Assert.Equal(order, Names(root));
			}

			// Drag B by its handle and drop it on the lower half of the group's row: it becomes the group's first condition.
			ConditionRowControl b = form.GetRowControl(root[0]);
			ConditionRowControl g = form.GetRowControl(group);
			Cursor.Position = g.PointToScreen(new Point(g.Width / 2, g.Height - 4));
			Raise(b.DragHandle, "OnMouseDown", new MouseEventArgs(MouseButtons.Left, 1, 2, 2, 0));
			Raise(b.DragHandle, "OnMouseMove", new MouseEventArgs(MouseButtons.Left, 0, 20, 20, 0));
			Assert.Equal("A,G[B,c]", Names(root));
			Assert.False(form.ConditionManager.IsDragging);

			// Drag A, press Esc while dragging: nothing moves.
			ConditionRowControl rowA = form.GetRowControl(a);
			Cursor.Position = g.PointToScreen(new Point(g.Width / 2, g.Height - 4));
			bool escaped = false;
			QueryContinueDragEventHandler pressEscape = delegate(object sender, QueryContinueDragEventArgs e)
			{
				Message escape = Message.Create(form.Grid.Handle, 0x0100, (IntPtr)0x1B, IntPtr.Zero);
				escaped = ((IMessageFilter)form.ConditionManager).PreFilterMessage(ref escape) && !form.ConditionManager.IsDragging;
				e.Action = DragAction.Cancel;
			};
			form.Grid.QueryContinueDrag += pressEscape;
			Raise(rowA.DragHandle, "OnMouseDown", new MouseEventArgs(MouseButtons.Left, 1, 2, 2, 0));
			Raise(rowA.DragHandle, "OnMouseMove", new MouseEventArgs(MouseButtons.Left, 0, 20, 20, 0));
			form.Grid.QueryContinueDrag -= pressEscape;
			Assert.True(escaped);
			Assert.False(form.ConditionManager.IsDragging);
			Assert.Equal("A,G[B,c]", Names(root));
		}

		[Fact]
		public void C6_Preview_ShowsEveryConditionLive()
		{
			ConditionValueAppearanceForm form = this.Open(this.Column("Name"));
			Assert.Contains("No conditions", form.ConditionPreviewFormattedLinkLabel.Text);

			ConditionRowControl row = AddCondition(form);
			Select(row.OperatorComboBox, "Starts with");
			row.ValueTextBox.Text = "Ap";
			Assert.Contains("1. AaBbCc when the value starts with Ap", form.ConditionPreviewFormattedLinkLabel.Text);

			row.NotCheckBox.Checked = true;
			Click(form.MainConditionGroupControl.AddConditionGroupButton);
			form.MainConditionGroupControl.ApplyAllMatchingConditions = true;
			string[] lines = form.ConditionPreviewFormattedLinkLabel.Text.Split(new string[] { Environment.NewLine }, StringSplitOptions.None);
			Assert.Equal("Every matching condition applies its style:", lines[0]);
			Assert.Equal("1. AaBbCc NOT when the value starts with Ap", lines[1]);
			Assert.Equal("2. AaBbCc when all of these 1 conditions are true:", lines[2]);
			Assert.StartsWith("      when the value equals (empty)", lines[3]);
		}

		[Fact]
		public void C7_Ok_InvalidRowKeepsDialogOpen_ThenSetsColumn_CancelLeavesIt()
		{
			UltraGridColumn column = this.Column("Amount");
			ConditionValueAppearanceForm form = this.Open(column);
			ConditionRowControl row = AddCondition(form);
			Select(row.OperatorComboBox, "Greater than");
			row.ValueTextBox.Text = "lots";

			Click(form.OkButton);
			Assert.True(form.Visible);
			Assert.True(row.IsInvalid);
			Assert.NotEqual(string.Empty, form.MessageLabel.Text);
			Assert.Null(column.ValueBasedAppearance);

			// "Is empty" hides the value box: the text left in it does not keep the row invalid.
			Select(row.OperatorComboBox, "Is empty");
			Assert.False(row.IsInvalid);
			Select(row.OperatorComboBox, "Greater than");
			row.ValueTextBox.Text = "100";
			Assert.False(row.IsInvalid);
			Click(form.OkButton);
			Assert.False(form.Visible);
			Assert.Equal(DialogResult.OK, form.DialogResult);
			Color expected = BackColor(row.SuperCondition.Appearance);
			Assert.Equal(expected, Resolve(this.userGrid.Rows[1].Cells["Amount"]));
			Assert.NotEqual(expected, Resolve(this.userGrid.Rows[0].Cells["Amount"]));

			IValueAppearance before = column.ValueBasedAppearance;
			ConditionValueAppearanceForm again = this.Open(column);
			Click(again.MainConditionGroupControl.RemoveButton);
			AddCondition(again);
			Click(again.CancelButtonControl);
			Assert.Same(before, column.ValueBasedAppearance);
			Assert.Single(Conditions((ConditionValueAppearance)column.ValueBasedAppearance));
		}

		[Fact]
		public void C8_RecentStyles_KeptBetweenDialogs_AndCleared()
		{
			ConditionValueAppearanceForm form = this.Open(this.Column("Name"));
			StyleSelectorDropDown dropDown = OpenStyleDropDown(AddCondition(form));
			dropDown.ClearRecentStyles();
			ClickSwatch(dropDown, (int)DefaultStyle.Style07, false);
			Color style07 = BackColor(form.ConditionManager.StyleAppearancesManager.GetDefaultAppearance(DefaultStyle.Style07));
			Click(form.CancelButtonControl);
			form.Dispose();

			form = this.Open(this.Column("Name"));
			Assert.Equal(style07, BackColor(form.ConditionManager.StyleAppearancesManager.GetRecentAppearances()[0]));
			ClickSwatch(OpenStyleDropDown(AddCondition(form)), 0, true);
			Assert.Equal(style07, BackColor(form.ConditionManager.StyleAppearancesManager.GetRecentAppearances()[0]));
			Assert.Equal(Color.Empty, BackColor(form.ConditionManager.StyleAppearancesManager.GetRecentAppearances()[1]));
			OpenStyleDropDown(form.GetRowControl(form.ConditionManager.RootConditionList[0])).ClearRecentStyles();
			form.Dispose();

			form = this.Open(this.Column("Name"));
			Assert.True(form.ConditionManager.StyleAppearancesManager.GetRecentAppearances().All(a => BackColor(a) == Color.Empty));
		}

		#endregion // Jobs

		#region Rules

		[Fact]
		public void CreateCondition_EachTypeAndComplement()
		{
			ConditionValueAppearanceForm form = this.Open(this.Column("Amount"));
			ConditionManager manager = form.ConditionManager;

			SuperCondition op = new SuperCondition(ConditionType.Operator, true, null) { ConditionOperator = ConditionOperator.LessThan, CompareValue = 3 };
			OperatorCondition created = (OperatorCondition)manager.CreateCondition(op);
			Assert.Equal(ConditionOperator.LessThan, created.ConditionOperator);
			Assert.Equal(3, created.CompareValue);

			SuperCondition formula = new SuperCondition(ConditionType.Formula, true, null);
			Assert.Null(manager.CreateCondition(formula));
			formula.Formula = "[Amount] = 5";
			Assert.Equal("[Amount] = 5", ((FormulaCondition)manager.CreateCondition(formula)).Formula);

			SuperCondition group = new SuperCondition(ConditionType.ConditionGroup, true, null) { CombineOperator = LogicalOperator.Or };
			Assert.Null(manager.CreateCondition(group));
			group.ChildConditions.Add(op);
			group.ChildConditions.Add(new SuperCondition(ConditionType.Formula, false, null));
			Assert.Equal(1, ((ConditionGroup)manager.CreateCondition(group)).Count);

			SuperCondition always = new SuperCondition(ConditionType.True, true, null) { IsComplement = true };
			ComplementCondition not = (ComplementCondition)manager.CreateCondition(always);
			Assert.IsType<TrueCondition>(not.Condition);
			Assert.False(not.Matches(1, null));
		}

		[Fact]
		public void Move_AcrossGroups_EntersNextGroupFirst_CollapsedGroupIsSkipped()
		{
			ConditionValueAppearanceForm form = this.Open(this.Column("Name"));
			BindingList<SuperCondition> root = form.ConditionManager.RootConditionList;
			Click(form.MainConditionGroupControl.AddConditionGroupButton);
			Click(form.MainConditionGroupControl.AddConditionGroupButton);
			root[0].CompareValue = "G1";
			root[1].CompareValue = "G2";
			root[0].ChildConditions[0].CompareValue = "x";
			root[1].ChildConditions[0].CompareValue = "y";

			form.GetRow(root[0].ChildConditions[0]).Activate();
			Click(form.MainConditionGroupControl.MoveDownButton);
			Assert.Equal("G1[],G2[x,y]", Names(root));

			form.GetRowControl(root[1]).HideShowCheckEditor.Checked = true;
			Application.DoEvents();
			form.GetRow(root[0]).Activate();
			Click(form.MainConditionGroupControl.MoveDownButton);
			Assert.Equal("G2[x,y],G1[]", Names(root));
			Assert.True(form.ConditionManager.CanMoveActiveRowUp());
		}

		[Fact]
		public void Drag_GroupOntoItsOwnRow_IsNotDroppedIntoItself()
		{
			ConditionValueAppearanceForm form = this.Open(this.Column("Name"));
			BindingList<SuperCondition> root = form.ConditionManager.RootConditionList;
			Click(form.MainConditionGroupControl.AddConditionGroupButton);
			root[0].CompareValue = "G";
			root[0].ChildConditions[0].CompareValue = "x";

			ConditionRowControl group = form.GetRowControl(root[0]);
			Cursor.Position = group.PointToScreen(new Point(group.Width / 2, group.Height - 4));
			Raise(group.DragHandle, "OnMouseDown", new MouseEventArgs(MouseButtons.Left, 1, 2, 2, 0));
			Raise(group.DragHandle, "OnMouseMove", new MouseEventArgs(MouseButtons.Left, 0, 20, 20, 0));

			Assert.Equal("G[x]", Names(root));
		}

		[Fact]
		public void RecentStyles_MostRecentFirst_ReusedStyleMovesToTop()
		{
			ConditionValueAppearanceForm form = this.Open(this.Column("Name"));
			StyleAppearancesManager styles = form.ConditionManager.StyleAppearancesManager;
			styles.ClearAllRecentStyles();

			foreach (Color color in new Color[] { Color.Red, Color.Green, Color.Blue, Color.Green })
				styles.AddRecentAppearance(new Appearance { BackColor = color });

			Color[] recent = styles.GetRecentAppearances().Select(a => BackColor(a)).ToArray();
			Assert.Equal(new Color[] { Color.Green, Color.Blue, Color.Red, Color.Empty, Color.Empty, Color.Empty }, recent);
			styles.ClearAllRecentStyles();
		}

		#endregion // Rules
	}
}
