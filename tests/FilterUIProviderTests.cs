using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Runtime.Serialization;
using System.Windows.Forms;
using Infragistics.Win;
using Infragistics.Win.SupportDialogs.FilterUIProvider;
using Infragistics.Win.UltraWinGrid;
using Infragistics.Win.UltraWinToolbars;
using Infragistics.Win.UltraWinTree;
using Xunit;

namespace SupportDialogs.Tests
{
	/// <summary>
	/// The grid's filter menu (jobs F1-F9), driven as the grid drives it: the grid calls IFilterUIProvider.Show for
	/// a column (header icon or filter row), the user ticks values and clicks, the grid's rows are filtered.
	/// </summary>
	public class FilterUIProviderTests : IDisposable
	{
		#region Host

		private readonly Form form;
		private readonly UltraGrid grid;
		private readonly UltraGridFilterUIProvider provider;

		/// <summary>
		/// A form with a grid of five rows (Name: text, Amount: number, Date: date) whose filter UI is the provider.
		/// The provider is created behind the licence check, as DESIGN.md says.
		/// </summary>
		public FilterUIProviderTests()
		{
			DataTable table = new DataTable("Items");
			table.Columns.Add("Name", typeof(string));
			table.Columns.Add("Amount", typeof(int));
			table.Columns.Add("Date", typeof(DateTime));
			table.Rows.Add("Anna", 10, new DateTime(2024, 1, 15));
			table.Rows.Add("Ben", 20, new DateTime(2024, 1, 20, 9, 30, 0));
			table.Rows.Add("Cleo", 30, new DateTime(2024, 3, 5));
			table.Rows.Add("Dan", 20, new DateTime(2025, 3, 5));
			table.Rows.Add(DBNull.Value, 40, new DateTime(2025, 7, 1));

			this.provider = CreateProvider();
			this.grid = new UltraGrid();
			this.grid.Dock = DockStyle.Fill;
			this.grid.DisplayLayout.Override.AllowRowFiltering = DefaultableBoolean.True;
			this.grid.DisplayLayout.Override.FilterUIProvider = this.provider;
			this.grid.SetDataBinding(table, null);
			this.form = new Form();
			this.form.ClientSize = new Size(500, 300);
			this.form.Controls.Add(this.grid);
			this.form.Show();
			Application.DoEvents();
		}

		public void Dispose()
		{
			if (this.provider.IsShown)
				this.provider.Close(false);

			this.provider.Dispose();
			this.form.Dispose();
			Application.DoEvents();
		}

		/// <summary>The provider as the designer or a host would have it, but without passing the licence check.</summary>
		internal static UltraGridFilterUIProvider CreateProvider()
		{
			UltraGridFilterUIProvider provider = (UltraGridFilterUIProvider)FormatterServices.GetUninitializedObject(typeof(UltraGridFilterUIProvider));

			// The values the class's own field initializers set.
			SetField(provider, "checkedDialogType", CustomFilterButtonType.None);
			SetField(provider, "useOsThemesResolved", byte.MaxValue);
			SetField(provider, "activeButton", ActionButtonType.Ok);
			SetField(provider, "operandListFilterBehavior", OperandListFilterBehavior.NoCascading);
			return provider;
		}

		private static void SetField(object target, string name, object value)
		{
			target.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(target, value);
		}

		private static T GetField<T>(object target, string name)
		{
			return (T)target.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(target);
		}

		private UltraGridColumn Column(string key)
		{
			return this.grid.DisplayLayout.Bands[0].Columns[key];
		}

		private ColumnFilter Filter(string key)
		{
			return this.grid.DisplayLayout.Bands[0].ColumnFilters[this.Column(key)];
		}

		/// <summary>Clicks the column's filter icon: the grid builds the value list and calls Show.</summary>
		private void Open(string key)
		{
			this.grid.ShowColumnFilterDropDown(this.Column(key));
			Application.DoEvents();
			Assert.True(this.provider.IsShown);
		}

		/// <summary>The Name (or Amount) values of the rows the grid still shows.</summary>
		private string[] Shown(string key = "Name")
		{
			return this.grid.Rows.Where(row => !row.HiddenResolved).Select(row => Convert.ToString(row.Cells[key].Value)).ToArray();
		}

		private UltraTreeNode Node(string text, TreeNodesCollection nodes = null)
		{
			return (nodes ?? this.provider.Tree.Nodes).Cast<UltraTreeNode>().Single(node => node.Text == text);
		}

		/// <summary>Unticks (Select All) (a click on an indeterminate box ticks it, so twice then), then ticks the given values.</summary>
		private void Tick(params string[] texts)
		{
			UltraTreeNode selectAll = this.Node(UltraGridFilterUIProvider.FilterAllText);
			selectAll.CheckedState = CheckState.Checked;
			selectAll.CheckedState = CheckState.Unchecked;
			foreach (string text in texts)
				this.Node(text).CheckedState = CheckState.Checked;
		}

		private ToolBase MenuTool(string key)
		{
			return this.provider.MainPopupTool.Tools[key];
		}

		/// <summary>Clicks OK or Cancel in the menu's button area.</summary>
		private void ClickButton(ActionButtonType type)
		{
			UIElement area = this.MenuTool(UltraGridFilterUIProvider.OK_CANCEL_KEY).UIElement;
			ActionButtonAreaUIElement buttonArea = area as ActionButtonAreaUIElement ?? (ActionButtonAreaUIElement)area.GetDescendant(typeof(ActionButtonAreaUIElement));
			buttonArea.ChildElements.OfType<ActionButtonAreaUIElement.ActionButtonUIElement>().Single(button => button.ButtonType == type).PerformClick();
			Application.DoEvents();
		}

		/// <summary>Clicks an item of the menu or of one of its submenus, as the user does.</summary>
		private void ClickItem(string subMenu, string key)
		{
			PopupMenuTool menu = (PopupMenuTool)this.MenuTool(subMenu);
			ToolBase tool = menu.Tools.Exists(key) ? menu.Tools[key] : ((PopupMenuTool)menu.Tools["All Dates in the Period"]).Tools[key];
			tool.PerformClick();
			Application.DoEvents();
		}

		/// <summary>Answers the grid's custom filter dialog: checks the seeded operators, sets the operands, clicks OK.</summary>
		private void AnswerCustomDialog(FilterComparisionOperator[] expectedOperators, params object[] operands)
		{
			BeforeCustomRowFilterDialogEventHandler handler = null;
			handler = delegate(object sender, BeforeCustomRowFilterDialogEventArgs e)
			{
				this.grid.BeforeCustomRowFilterDialog -= handler;
				CustomRowFiltersDialog dialog = e.CustomRowFiltersDialog;
				for (int i = 0; i < expectedOperators.Length; i++)
				{
					Assert.Equal(expectedOperators[i], dialog.GetOperator(i));
					dialog.SetCondition(i, expectedOperators[i], operands[i]);
				}

				dialog.Shown += delegate { dialog.DialogResult = DialogResult.OK; };
			};
			this.grid.BeforeCustomRowFilterDialog += handler;
		}

		#endregion // Host

		#region Jobs

		[Fact]
		public void F1_Constructor_LicenceCheckRefuses()
		{
			Assert.Throws<LicenseException>(() => new UltraGridFilterUIProvider());
			Assert.Throws<LicenseException>(() => new UltraGridFilterUIProvider(new Container()));
		}

		[Fact]
		public void F2_Menu_HasClearFilter_SubmenuByType_ValueTree_OkCancel()
		{
			string[] submenus = { "Text Filters", "Number Filters", "Date Filters" };
			string[] columns = { "Name", "Amount", "Date" };

			for (int i = 0; i < columns.Length; i++)
			{
				this.Open(columns[i]);
				ToolsCollection tools = this.provider.MainPopupTool.Tools;
				Assert.Equal(new[] { "Clear Filter", submenus[i] }, new[] { tools[0].Key, tools[1].Key });
				Assert.False(tools[0].EnabledResolved);
				Assert.Same(this.provider.Tree, tools[2].Control);
				Assert.IsType<ActionButtonAreaUIElement>(tools[3].UIElement as ActionButtonAreaUIElement ?? tools[3].UIElement.GetDescendant(typeof(ActionButtonAreaUIElement)));
				Assert.NotNull(tools[2].Control.Parent);

				string[] nodes = this.provider.Tree.Nodes.Cast<UltraTreeNode>().Select(node => node.Text).ToArray();
				Assert.Equal(UltraGridFilterUIProvider.FilterAllText, nodes[0]);
				Assert.Equal(UltraGridFilterUIProvider.FilterBlanksText, nodes[1]);
				Assert.All(this.provider.Tree.Nodes.Cast<UltraTreeNode>(), node => Assert.Equal(CheckState.Checked, node.CheckedState));
				if (i == 0)
					Assert.Equal(new[] { "Anna", "Ben", "Cleo", "Dan" }, nodes.Skip(2));
				else if (i == 2)
					Assert.Equal(new[] { "2024", "2025" }, nodes.Skip(2));

				PopupMenuTool submenu = (PopupMenuTool)tools[1];
				Assert.True(submenu.Tools.Exists(i == 1 ? "Greater Than" : i == 0 ? "Begins With" : "Before"));
				Assert.True(submenu.Tools.Exists("Custom Filter"));

				this.ClickButton(ActionButtonType.Cancel);
				Assert.False(this.provider.IsShown);
			}

			Assert.Equal(5, this.Shown().Length);
		}

		[Fact]
		public void F3_TickValuesAndOk_FiltersRows_CancelAndEscapeKeepFilter()
		{
			this.Open("Name");
			this.Tick("Ben", "Dan");
			this.ClickButton(ActionButtonType.Ok);

			Assert.False(this.provider.IsShown);
			Assert.Equal(new[] { "Ben", "Dan" }, this.Shown());
			Assert.All(this.Filter("Name").FilterConditions, condition => Assert.Equal(FilterComparisionOperator.Equals, condition.ComparisionOperator));

			this.Open("Name");
			this.Tick("Anna");
			this.ClickButton(ActionButtonType.Cancel);
			Assert.Equal(new[] { "Ben", "Dan" }, this.Shown());

			this.Open("Name");
			this.Tick("Anna");
			Form menuWindow = Application.OpenForms.Cast<Form>().Last(f => f.GetType().Name == "PopupMenuWindow");
			menuWindow.GetType().GetMethod("ProcessNavigationKey").Invoke(menuWindow, new object[] { Keys.Escape });
			Application.DoEvents();
			Assert.False(this.provider.IsShown);
			Assert.Equal(new[] { "Ben", "Dan" }, this.Shown());
		}

		[Fact]
		public void F4_DateColumn_YearMonthDayTree_TickedMonthKeepsItsRows()
		{
			this.Open("Date");
			UltraTreeNode year2024 = this.Node("2024");
			UltraTreeNode january = this.Node(new DateTime(2024, 1, 1).ToString("MMMM"), year2024.Nodes);
			Assert.Equal(new[] { "15", "20" }, january.Nodes.Cast<UltraTreeNode>().Select(node => node.Text));
			Assert.False(january.Nodes[0].HasNodes);

			this.Node(UltraGridFilterUIProvider.FilterAllText).CheckedState = CheckState.Unchecked;
			january.CheckedState = CheckState.Checked;
			Assert.Equal(CheckState.Indeterminate, year2024.CheckedState);
			Assert.All(january.Nodes.Cast<UltraTreeNode>(), node => Assert.Equal(CheckState.Checked, node.CheckedState));
			this.ClickButton(ActionButtonType.Ok);

			DateHierarchyFilterOperand operand = (DateHierarchyFilterOperand)this.Filter("Date").FilterConditions.Single().CompareValue;
			Assert.Equal(DateHierarchyLevel.Month, operand.Level);
			Assert.Equal(new[] { "Anna", "Ben" }, this.Shown());

			// Reopened on a list without (Blanks), a partly ticked first year leaves (Select All) indeterminate.
			this.Open("Date");
			this.Node("2025").CheckedState = CheckState.Checked;
			this.ClickButton(ActionButtonType.Ok);
			Assert.Equal(new[] { "Anna", "Ben", "Dan", "" }, this.Shown());
			ValueList values = new ValueList();
			foreach (ValueListItem item in this.grid.GetFilterValueList(this.Column("Date"), this.grid.Rows).ValueListItems)
				if (item.DataValue != BlanksClass.Value)
					values.ValueListItems.Add(item);
			((IFilterUIProvider)this.provider).Show(this.Filter("Date"), this.grid.Rows, Rectangle.Empty, values);
			Application.DoEvents();
			Assert.Equal(CheckState.Indeterminate, this.Node(UltraGridFilterUIProvider.FilterAllText).CheckedState);
			this.ClickButton(ActionButtonType.Ok);
			Assert.Equal(new[] { "Anna", "Ben", "Dan", "" }, this.Shown());
		}

		[Fact]
		public void F5_OperatorItems_OpenCustomDialog_SpecialOperandsApplyEquals()
		{
			this.Open("Amount");
			this.AnswerCustomDialog(new[] { FilterComparisionOperator.GreaterThan }, 25);
			this.ClickItem("Number Filters", "Greater Than");
			Assert.Equal(new[] { "Cleo", "" }, this.Shown());
			Assert.Equal(25, this.Filter("Amount").FilterConditions.Single().CompareValue);

			this.Open("Amount");
			this.AnswerCustomDialog(new[] { FilterComparisionOperator.GreaterThanOrEqualTo, FilterComparisionOperator.LessThanOrEqualTo }, 20, 40);
			this.ClickItem("Number Filters", "Between");
			Assert.Equal(FilterLogicalOperator.And, this.Filter("Amount").LogicalOperator);
			Assert.Equal(new[] { "Ben", "Cleo", "Dan", "" }, this.Shown());

			this.Open("Date");
			this.ClickItem("Date Filters", SpecialFilterOperands.Quarter1.Name);
			FilterCondition condition = this.Filter("Date").FilterConditions.Single();
			Assert.Same(SpecialFilterOperands.Quarter1, condition.CompareValue);
			Assert.Equal(new[] { "Ben", "Cleo", "Dan" }, this.Shown());
		}

		[Fact]
		public void F6_ClearFilter_RemovesEveryCondition()
		{
			this.Filter("Amount").LogicalOperator = FilterLogicalOperator.Or;
			this.Filter("Amount").FilterConditions.Add(FilterComparisionOperator.GreaterThan, (object)25);
			this.Filter("Amount").FilterConditions.Add(FilterComparisionOperator.LessThan, (object)15);
			Assert.Equal(3, this.Shown().Length);

			this.Open("Amount");
			Assert.True(this.MenuTool("Clear Filter").EnabledResolved);
			this.MenuTool("Clear Filter").PerformClick();
			Application.DoEvents();

			Assert.Empty(this.Filter("Amount").FilterConditions);
			Assert.Equal(5, this.Shown().Length);
		}

		[Fact]
		public void F7_FilterRow_EditorDropDownOpensMenuForItsColumn()
		{
			this.grid.DisplayLayout.Override.FilterUIType = FilterUIType.FilterRow;
			Application.DoEvents();

			EmbeddableEditorBase editor = ((IFilterUIProvider)this.provider).GetFilterCellEditor(this.Column("Amount"));
			Assert.IsAssignableFrom<EditorWithText>(editor);

			UltraGridCell cell = this.grid.Rows.FilterRow.Cells["Amount"];
			cell.DroppedDown = true;
			Application.DoEvents();
			Assert.True(this.provider.IsShown);
			Assert.True(this.MenuTool("Number Filters") != null);
			Assert.Equal(new[] { "10", "20", "30", "40" }, this.provider.Tree.Nodes.Cast<UltraTreeNode>().Skip(2).Select(node => node.Text));

			this.Tick("20");
			this.ClickButton(ActionButtonType.Ok);
			Assert.False(this.provider.IsShown);
			Assert.False(editor.IsInEditMode);
			Assert.Equal(new[] { "Ben", "Dan" }, this.Shown());
		}

		[Fact]
		public void F8_DeveloperEvents_ReplaceChangeAndInterceptTheMenu()
		{
			// BeforeMenuPopulate, handled: only the developer's tool; its click goes to ButtonToolClick.
			FilterButtonTool mine = null;
			ButtonToolClickEventArgs clicked = null;
			BeforeMenuPopulateEventHandler before = delegate(object sender, BeforeMenuPopulateEventArgs e)
			{
				mine = new FilterButtonTool("Mine", "Only Anna");
				e.MenuItems.Add(mine);
				e.Handled = true;
			};
			this.provider.BeforeMenuPopulate += before;
			this.provider.ButtonToolClick += delegate(object sender, ButtonToolClickEventArgs e)
			{
				clicked = e;
				if (e.Tool == mine)
					UltraGridFilterRow.ApplyNewFiltersHelper(e.ColumnFilter, EqualsFilter(e.ColumnFilter.Column, "Anna"), null);
				else
					e.Handled = true;
			};

			this.Open("Name");
			Assert.Equal(1, this.provider.MainPopupTool.Tools.Count);
			this.MenuTool("Mine").PerformClick();
			Assert.Same(mine, clicked.Tool);
			Assert.Equal(new[] { "Anna" }, this.Shown());
			this.provider.BeforeMenuPopulate -= before;

			// AfterMenuPopulate changes the default list; a handled click skips the default action (Clear Filter).
			this.provider.AfterMenuPopulate += delegate(object sender, AfterMenuPopulateEventArgs e)
			{
				e.MenuItems.RemoveAll(tool => tool is FilterMenuTool);
			};
			this.Open("Name");
			Assert.False(this.provider.MainPopupTool.Tools.Exists("Text Filters"));
			this.MenuTool("Clear Filter").PerformClick();
			Assert.Equal("Clear Filter", clicked.Tool.Id);
			Assert.Equal(new[] { "Anna" }, this.Shown());
		}

		private static ColumnFilter EqualsFilter(UltraGridColumn column, object value)
		{
			ColumnFilter filter = new ColumnFilter(column, FilterLogicalOperator.Or);
			filter.FilterConditions.Add(FilterComparisionOperator.Equals, value);
			return filter;
		}

		[Fact]
		public void F9_Settings_ReachMenuAndTree_NoOkCancelAppliesOnClose_ReopenShowsFilter()
		{
			this.provider.ViewStyle = FilterUIProviderViewStyle.Office2007;
			this.provider.TreeSettings.ShowLines = false;
			this.provider.MenuSettings.Appearance.BackColor = Color.Honeydew;
			this.provider.ButtonSettings.ShowOkCancel = false;
			IUIElementDrawFilter drawFilter = new CountingDrawFilter();
			this.provider.DrawFilter = drawFilter;
			this.provider.UseOsThemes = DefaultableBoolean.False;
			IUIElementCreationFilter creationFilter = new NoCreationFilter();
			this.provider.CreationFilter = creationFilter;

			this.Open("Name");
			UltraToolbarsManager manager = GetField<UltraToolbarsManager>(this.provider, "toolbarsManager");
			Assert.Equal(ToolbarStyle.Office2007, manager.Style);
			Assert.Equal(Color.Honeydew, manager.MenuSettings.Appearance.BackColor);
			Assert.Same(drawFilter, manager.DrawFilter);
			Assert.Same(drawFilter, this.provider.Tree.DrawFilter);
			Assert.Same(creationFilter, manager.CreationFilter);
			Assert.Same(creationFilter, this.provider.Tree.CreationFilter);
			Assert.Equal(DefaultableBoolean.False, manager.UseOsThemes);
			Assert.Equal(DefaultableBoolean.False, this.provider.Tree.UseOsThemes);
			Assert.False(this.provider.Tree.ShowLines);
			Assert.False(this.provider.MainPopupTool.Tools.Exists(UltraGridFilterUIProvider.OK_CANCEL_KEY));

			this.Tick("Anna", "Cleo");
			this.provider.MainPopupTool.ClosePopup();
			Application.DoEvents();
			Assert.Equal(new[] { "Anna", "Cleo" }, this.Shown());

			// Closing an untouched tree keeps a special operand filter (its tree is shown unticked).
			this.Filter("Date").FilterConditions.Add(FilterComparisionOperator.Equals, SpecialFilterOperands.Quarter1);
			this.Open("Date");
			this.provider.MainPopupTool.ClosePopup();
			Application.DoEvents();
			Assert.Same(SpecialFilterOperands.Quarter1, this.Filter("Date").FilterConditions.Single().CompareValue);

			this.provider.ViewStyle = FilterUIProviderViewStyle.Vista;
			this.Open("Name");
			Assert.Equal(UltraTreeDisplayStyle.WindowsVista, this.provider.Tree.DisplayStyle);
			Assert.Equal(CheckState.Indeterminate, this.Node(UltraGridFilterUIProvider.FilterAllText).CheckedState);
			Assert.Equal(new[] { "Anna", "Cleo" }, this.provider.Tree.Nodes.Cast<UltraTreeNode>().Where(node => node.CheckedState == CheckState.Checked).Select(node => node.Text));
		}

		private class NoCreationFilter : IUIElementCreationFilter
		{
			public void AfterCreateChildElements(UIElement parent)
			{
			}

			public bool BeforeCreateChildElements(UIElement parent)
			{
				return false;
			}
		}

		private class CountingDrawFilter : IUIElementDrawFilter
		{
			public int Count;

			public bool DrawElement(DrawPhase drawPhase, ref UIElementDrawParams drawParams)
			{
				this.Count++;
				return false;
			}

			public DrawPhase GetPhasesToFilter(ref UIElementDrawParams drawParams)
			{
				return DrawPhase.None;
			}
		}

		#endregion // Jobs

		#region Rules

		[Fact]
		public void ApplyTreeSelection_SelectAllTicked_ClearsTheFilter()
		{
			this.Filter("Name").FilterConditions.Add(FilterComparisionOperator.Equals, (object)"Anna");
			this.Open("Name");
			this.Node(UltraGridFilterUIProvider.FilterAllText).CheckedState = CheckState.Checked;
			this.ClickButton(ActionButtonType.Ok);

			Assert.Empty(this.Filter("Name").FilterConditions);
			Assert.Equal(5, this.Shown().Length);
		}

		[Fact]
		public void ApplyTreeSelection_BlanksUntickedAlone_GivesNonBlanks()
		{
			this.Open("Name");
			this.Node(UltraGridFilterUIProvider.FilterBlanksText).CheckedState = CheckState.Unchecked;
			this.ClickButton(ActionButtonType.Ok);

			FilterCondition condition = this.Filter("Name").FilterConditions.Single();
			Assert.Same(NonBlanksClass.Value, condition.CompareValue);
			Assert.Equal(new[] { "Anna", "Ben", "Cleo", "Dan" }, this.Shown());

			this.Open("Name");
			this.Tick(UltraGridFilterUIProvider.FilterBlanksText);
			this.ClickButton(ActionButtonType.Ok);
			Assert.Same(BlanksClass.Value, this.Filter("Name").FilterConditions.Single().CompareValue);
			Assert.Equal(new[] { "" }, this.Shown());
		}

		[Fact]
		public void ApplyTreeSelection_ErrorsNodes_GiveDataErrorConditions()
		{
			ValueList values = this.grid.GetFilterValueList(this.Column("Amount"), this.grid.Rows);
			values.ValueListItems.Add(new FilterValueListItem(ErrorsClass.Value, Infragistics.Win.UltraWinGrid.Resources.GetString("RowFilterDropDownErrorsItem")));
			values.ValueListItems.Add(new FilterValueListItem(NonErrorsClass.Value, Infragistics.Win.UltraWinGrid.Resources.GetString("RowFilterDropDownNonErrorsItem")));
			((IFilterUIProvider)this.provider).Show(this.Filter("Amount"), this.grid.Rows, Rectangle.Empty, values);
			Application.DoEvents();
			this.Tick(Infragistics.Win.UltraWinGrid.Resources.GetString("RowFilterDropDownNonErrorsItem"));
			this.ClickButton(ActionButtonType.Ok);

			DataErrorFilterCondition condition = Assert.IsAssignableFrom<DataErrorFilterCondition>(this.Filter("Amount").FilterConditions.Single());
			Assert.Same(NonErrorsClass.Value, condition.CompareValue);
			Assert.Equal(5, this.Shown().Length);
		}

		[Fact]
		public void ApplyTreeSelection_FromThreeValues_OneInCondition()
		{
			this.Open("Amount");
			this.Tick("10", "20", "40");
			this.ClickButton(ActionButtonType.Ok);
			FilterCondition numbers = this.Filter("Amount").FilterConditions.Single();
			Assert.Equal(FilterComparisionOperator.In, numbers.ComparisionOperator);
			Assert.Equal(new object[] { 10, 20, 40 }, ((InOperand)numbers.CompareValue).GetValues(numbers));
			Assert.Equal(new[] { "Anna", "Ben", "Dan", "" }, this.Shown());

			this.Open("Name");
			this.Tick("Anna", "Cleo", "Dan");
			this.ClickButton(ActionButtonType.Ok);
			FilterCondition texts = this.Filter("Name").FilterConditions.Single();
			Assert.Equal(FilterComparisionOperator.In, texts.ComparisionOperator);
			Assert.IsType<string>(texts.CompareValue);
			Assert.Equal(new[] { "Anna", "Dan" }, this.Shown());
		}

		[Fact]
		public void DateHierarchy_LevelFromToolThenTreeSettings_OperandMatchesItsPeriod()
		{
			this.provider.TreeSettings.DateHierarchyLevel = DateHierarchyLevel.Year;
			this.Open("Date");
			Assert.False(this.Node("2024").HasNodes);
			this.Tick("2025");
			this.ClickButton(ActionButtonType.Ok);
			Assert.Equal(new[] { "Dan", "" }, this.Shown());

			this.provider.AfterMenuPopulate += delegate(object sender, AfterMenuPopulateEventArgs e)
			{
				e.MenuItems.OfType<FilterTreeTool>().Single().DateHierarchyLevel = DateHierarchyLevel.Hour;
			};
			this.Open("Date");
			Assert.Equal(CheckState.Checked, this.Node("2025").CheckedState);
			Assert.Equal(CheckState.Unchecked, this.Node("2024").CheckedState);
			UltraTreeNode day = this.Node("20", this.Node(new DateTime(2024, 1, 1).ToString("MMMM"), this.Node("2024").Nodes).Nodes);
			Assert.Equal("9", day.Nodes.Cast<UltraTreeNode>().Single().Text);

			DateHierarchyFilterOperand operand = new DateHierarchyFilterOperand(new DateTime(2024, 1, 20, 9, 0, 0), DateHierarchyLevel.Hour);
			Assert.True(operand.Match(FilterComparisionOperator.Equals, new DateTime(2024, 1, 20, 9, 59, 0)));
			Assert.False(operand.Match(FilterComparisionOperator.Equals, new DateTime(2024, 1, 20, 10, 0, 0)));
			Assert.True(operand.Match(FilterComparisionOperator.NotEquals, new DateTime(2024, 1, 21, 9, 0, 0)));
			Assert.False(operand.Match(FilterComparisionOperator.Equals, "2024-01-20"));
		}

		[Fact]
		public void BuildCheckedLists_MarksTheItemOfTheCurrentFilter()
		{
			this.Filter("Amount").FilterConditions.Add(FilterComparisionOperator.GreaterThan, (object)15);
			this.Open("Amount");
			PopupMenuTool numberFilters = (PopupMenuTool)this.MenuTool("Number Filters");
			Assert.True(((StateButtonTool)numberFilters.Tools["Greater Than"]).Checked);
			Assert.False(((StateButtonTool)numberFilters.Tools["Less Than"]).Checked);
			Assert.All(this.provider.Tree.Nodes.Cast<UltraTreeNode>(), node => Assert.Equal(CheckState.Unchecked, node.CheckedState));
			this.ClickButton(ActionButtonType.Cancel);

			// '>= 35 or <= 15' is not a range between two values: Custom Filter is marked, not Between.
			this.Filter("Amount").ClearFilterConditions();
			this.Filter("Amount").LogicalOperator = FilterLogicalOperator.Or;
			this.Filter("Amount").FilterConditions.Add(FilterComparisionOperator.GreaterThanOrEqualTo, (object)35);
			this.Filter("Amount").FilterConditions.Add(FilterComparisionOperator.LessThanOrEqualTo, (object)15);
			this.Open("Amount");
			numberFilters = (PopupMenuTool)this.MenuTool("Number Filters");
			Assert.False(((StateButtonTool)numberFilters.Tools["Between"]).Checked);
			Assert.True(((StateButtonTool)numberFilters.Tools["Custom Filter"]).Checked);
			this.ClickButton(ActionButtonType.Cancel);

			this.Filter("Date").FilterConditions.Add(FilterComparisionOperator.Equals, SpecialFilterOperands.ThisYear);
			this.Open("Date");
			Assert.True(((StateButtonTool)((PopupMenuTool)this.MenuTool("Date Filters")).Tools[SpecialFilterOperands.ThisYear.Name]).Checked);
		}

		[Fact]
		public void BeforeMenuPopulate_HandledTree_TicksByItsOwnColumnsFilter()
		{
			this.Filter("Name").FilterConditions.Add(FilterComparisionOperator.Equals, (object)"Cleo");
			this.Open("Name");
			this.ClickButton(ActionButtonType.Cancel);

			this.provider.BeforeMenuPopulate += delegate(object sender, BeforeMenuPopulateEventArgs e)
			{
				e.MenuItems.Add(new FilterTreeTool());
				e.Handled = true;
			};
			this.Open("Amount");
			Assert.All(this.provider.Tree.Nodes.Cast<UltraTreeNode>(), node => Assert.Equal(CheckState.Checked, node.CheckedState));
		}

		[Fact]
		public void Keyboard_OnlyTabLeavesTheTree_UpFromTheButtonsSkipsDisabledTools()
		{
			this.Open("Name");
			UltraTree tree = this.provider.Tree;
			ToolBase treeTool = this.MenuTool("FilterTree");
			treeTool.IsActiveTool = true;
			tree.ActiveNode = this.Node("Ben");
			MethodInfo onKeyDown = typeof(Control).GetMethod("OnKeyDown", BindingFlags.Instance | BindingFlags.NonPublic);
			MethodInfo onPreviewKeyDown = typeof(Control).GetMethod("OnPreviewKeyDown", BindingFlags.Instance | BindingFlags.NonPublic);

			foreach (Keys key in new[] { Keys.Escape, Keys.Return, Keys.M })
			{
				PreviewKeyDownEventArgs preview = new PreviewKeyDownEventArgs(key);
				onPreviewKeyDown.Invoke(tree, new object[] { preview });
				Assert.False(preview.IsInputKey);
				onKeyDown.Invoke(tree, new object[] { new KeyEventArgs(key) });
				Assert.True(treeTool.IsActiveTool);
			}

			onKeyDown.Invoke(tree, new object[] { new KeyEventArgs(Keys.Tab) });
			Assert.True(this.MenuTool(UltraGridFilterUIProvider.OK_CANCEL_KEY).IsActiveTool);
			this.provider.Close(false);

			// Up from the buttons when every tool above is disabled stays on the buttons.
			this.provider.BeforeMenuPopulate += delegate(object sender, BeforeMenuPopulateEventArgs e)
			{
				e.MenuItems.Add(new FilterButtonTool("Off", "Off") { Enabled = false });
				e.MenuItems.Add(new FilterTreeTool { Enabled = false });
				e.Handled = true;
			};
			this.Open("Name");
			ToolBase buttons = this.MenuTool(UltraGridFilterUIProvider.OK_CANCEL_KEY);
			Assert.True(buttons.IsActiveTool);
			Form menuWindow = Application.OpenForms.Cast<Form>().Last(f => f.GetType().Name == "PopupMenuWindow");
			menuWindow.GetType().GetMethod("ProcessNavigationKey").Invoke(menuWindow, new object[] { Keys.Up });
			Assert.True(buttons.IsActiveTool);
			Assert.Equal(ActionButtonType.Cancel, this.provider.ActiveButton);
		}

		#endregion // Rules
	}
}
