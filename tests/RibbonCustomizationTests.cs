using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Runtime.Serialization;
using System.Windows.Forms;
using Infragistics.Win;
using Infragistics.Win.SupportDialogs.RibbonCustomizationProvider;
using Infragistics.Win.UltraMessageBox;
using Infragistics.Win.UltraWinToolbars;
using Infragistics.Win.UltraWinTree;
using Xunit;

namespace SupportDialogs.Tests
{
	/// <summary>
	/// Jobs R1-R10: the toolbars manager calls ShowCustomizationDialog, the user works the dialog, then OK or Cancel.
	/// </summary>
	public class RibbonCustomizationTests
	{
		#region R1-R10

		[Fact]
		public void R1_ConstructorRefusesWithoutLicence()
		{
			Assert.Throws<LicenseException>(() => new UltraRibbonCustomizationProvider());
		}

		[Fact]
		public void R2_DialogOpensOnRequestedTabAndRaisesEvents()
		{
			UltraRibbonCustomizationProvider provider = CreateProvider();
			UltraToolbarsManager manager = CreateManager();
			IRibbonCustomizationProvider host = provider;
			List<string> events = new List<string>();

			Assert.True(host.AllowRibbonCustomizationResolved);
			provider.AllowQATCustomization = false;
			Assert.False(host.AllowQATCustomizationResolved);
			provider.AllowQATCustomization = true;
			Assert.True(host.AllowQATCustomizationResolved);

			provider.BeforeCustomizationDialogDisplayed += (sender, e) => events.Add("Before " + e.CustomizationType);
			provider.AfterCustomizationDialogClosed += (sender, e) => events.Add("After " + e.DialogResult);

			foreach (RibbonCustomizationType type in new RibbonCustomizationType[] { RibbonCustomizationType.QAT, RibbonCustomizationType.Ribbon })
			{
				DialogResult result = Customize(provider, manager, type, dialog =>
				{
					Assert.True(dialog.Visible);
					Assert.Equal(type == RibbonCustomizationType.QAT ? "QAT" : "Ribbon", dialog.TabControl.SelectedTab.Key);
					dialog.DialogResult = DialogResult.Cancel;
				});
				Assert.Equal(DialogResult.Cancel, result);
			}

			Assert.Equal(new string[] { "Before QAT", "After Cancel", "Before Ribbon", "After Cancel" }, events);

			// A handler that cancels keeps the dialog from showing; no After event then.
			events.Clear();
			bool shown = false;
			provider.BeforeCustomizationDialogDisplayed += (sender, e) => { e.Cancel = true; e.Dialog.Shown += (s, a) => shown = true; };
			Assert.Equal(DialogResult.Cancel, host.ShowCustomizationDialog(manager, RibbonCustomizationType.Ribbon));
			Assert.False(shown);
			Assert.Equal(new string[] { "Before Ribbon" }, events);
		}

		[Fact]
		public void R3_ChooseCommandsFillsTheAvailableItemsTree()
		{
			// A menu in a group lists its tools, but not one merged in from elsewhere (no root tool here).
			UltraToolbarsManager manager = CreateManager(delegate(UltraToolbarsManager m)
			{
				PopupMenuTool paragraph = new PopupMenuTool("Paragraph");
				paragraph.SharedProps.Caption = "Paragraph";
				m.Tools.AddRange(new ToolBase[] { paragraph, new ButtonTool("Align") });
				paragraph.Tools.AddTools(new string[] { "Bold", "Align" });
				m.Tools.Remove(m.Tools["Align"]);
				m.Ribbon.Tabs["Home"].Groups["Font"].Tools.AddTool("Paragraph");
			});

			Customize(CreateProvider(), manager, RibbonCustomizationType.Ribbon, dialog =>
			{
				CustomizationControlBase control = dialog.RibbonCustomizationControl;
				UltraTree tree = Get<UltraTree>(control, "treeAvailableItemView");

				Assert.Equal(new string[] { "Popular Commands", "All Commands", "File Commands", "All Tabs", "Main Tabs", "Tool Tabs", "Custom Tabs and Groups" }, ComboTexts(control));

				Choose(control, AvailableItemsType.PopularCommands);
				Assert.Equal(new string[] { "Paste", "Save" }, Texts(tree.Nodes));

				Choose(control, AvailableItemsType.AllCommands);
				Assert.Equal(new string[] { "Bold", "Copy", "Cut", "Italic", "Paragraph", "Paste", "Picture", "Print", "Save", "Styles", "Table", "Undo" }, Texts(tree.Nodes));

				Choose(control, AvailableItemsType.ApplicationMenuCommands);
				Assert.Equal(new string[] { "Print", "Save" }, Texts(tree.Nodes));

				Choose(control, AvailableItemsType.AllTabs);
				Assert.Equal(new string[] { "Main Tabs", "Table Tools" }, Texts(tree.Nodes));
				Assert.Equal(new string[] { "Home", "Insert" }, Texts(tree.Nodes[0].Nodes));
				Assert.Equal(new string[] { "Clipboard", "Font" }, Texts(tree.Nodes[0].Nodes[0].Nodes));
				Assert.Equal(new string[] { "Bold" }, Texts(FindNode(tree.Nodes[0].Nodes[0].Nodes[1].Nodes, "Paragraph").Nodes));

				Choose(control, AvailableItemsType.MainTabs);
				Assert.Equal(new string[] { "Main Tabs" }, Texts(tree.Nodes));

				Choose(control, AvailableItemsType.ToolTabs);
				Assert.Equal(new string[] { "Table Tools" }, Texts(tree.Nodes));
				Assert.Equal(new string[] { "Design" }, Texts(tree.Nodes[0].Nodes));

				// Collapse All closes the tabs and leaves the roots open.
				Choose(control, AvailableItemsType.AllTabs);
				tree.Nodes[0].Nodes[0].Expanded = true;
				Click(Get<Control>(control, "llCollapseAllLeft"));
				Assert.False(tree.Nodes[0].Nodes[0].Expanded);
				Assert.True(tree.Nodes[0].Expanded);

				// The custom items: none yet, then the new tab of the layout.
				Choose(control, AvailableItemsType.CustomTabsAndGroups);
				Assert.Equal(new string[] { "Custom Tabs", "Custom Groups" }, Texts(tree.Nodes));
				Assert.Equal(0, tree.Nodes[0].Nodes.Count);

				ContextMenuClick(control, FindNode(LayoutTree(control), "Home"), "NewTab");
				Choose(control, AvailableItemsType.AllTabs);
				Choose(control, AvailableItemsType.CustomTabsAndGroups);
				Assert.Equal(new string[] { "New Tab" }, Texts(tree.Nodes[0].Nodes));

				dialog.DialogResult = DialogResult.Cancel;
			});
		}

		[Fact]
		public void R4_AddCommandToGroupAndToQuickAccessToolbar()
		{
			UltraToolbarsManager manager = CreateManager();

			DialogResult result = Customize(CreateProvider(), manager, RibbonCustomizationType.Ribbon, dialog =>
			{
				// Add button: the chosen command goes after the selected tool of the layout.
				CustomizationControlBase ribbon = dialog.RibbonCustomizationControl;
				Choose(ribbon, AvailableItemsType.AllCommands);
				Select(FindNode(Get<UltraTree>(ribbon, "treeAvailableItemView"), "Print"));
				Select(FindNode(LayoutTree(ribbon), "Paste"));
				Assert.True(Get<Control>(ribbon, "btnAdd").Enabled);
				Click(Get<Control>(ribbon, "btnAdd"));
				Assert.Equal(new string[] { "Paste", "Print", "Cut", "Copy" }, Texts(FindNode(LayoutTree(ribbon), "Clipboard").Nodes));

				// Drag and drop: the Italic command dropped on the Illustrations group goes last in it.
				Select(FindNode(Get<UltraTree>(ribbon, "treeAvailableItemView"), "Italic"));
				Drop(ribbon, FindNode(Get<UltraTree>(ribbon, "treeAvailableItemView"), "Italic"), FindNode(LayoutTree(ribbon), "Illustrations"));
				Assert.Equal(new string[] { "Picture", "Table", "Italic" }, Texts(FindNode(LayoutTree(ribbon), "Illustrations").Nodes));

				// The quick access toolbar page adds the command at the end.
				dialog.TabControl.SelectedTab = dialog.TabControl.Tabs["QAT"];
				CustomizationControlBase qat = dialog.QATCustomizationControl;
				Choose(qat, AvailableItemsType.AllCommands);
				Select(FindNode(Get<UltraTree>(qat, "treeAvailableItemView"), "Print"));
				Click(Get<Control>(qat, "btnAdd"));
				Assert.Equal(new string[] { "Save", "Undo", "Print" }, Texts(LayoutTree(qat).Nodes));

				// A group goes on the toolbar as a popup group.
				Choose(qat, AvailableItemsType.MainTabs);
				Select(FindNode(Get<UltraTree>(qat, "treeAvailableItemView"), "Font"));
				Click(Get<Control>(qat, "btnAdd"));
				Assert.IsType<PopupRibbonGroupTool>(((ToolNode)LayoutTree(qat).Nodes[3]).Tool);

				dialog.DialogResult = DialogResult.OK;
			});

			Assert.Equal(DialogResult.OK, result);
			Assert.Equal(new string[] { "Paste", "Print", "Cut", "Copy" }, KeysOf(manager.Ribbon.Tabs["Home"].Groups["Clipboard"].Tools));
			Assert.Equal(new string[] { "Picture", "Table", "Italic" }, KeysOf(manager.Ribbon.Tabs["Insert"].Groups["Illustrations"].Tools));
			Assert.Equal("Print", manager.Ribbon.QuickAccessToolbar.Tools[2].Key);
			Assert.Equal("Font", ((PopupRibbonGroupTool)manager.Ribbon.QuickAccessToolbar.Tools[3]).Group.Key);
		}

		[Fact]
		public void R5_NewTabNewGroupModifyShowHideRemove()
		{
			UltraToolbarsManager manager = CreateManager();

			Customize(CreateProvider(), manager, RibbonCustomizationType.Ribbon, dialog =>
			{
				CustomizationControlBase ribbon = dialog.RibbonCustomizationControl;
				UltraTree layout = LayoutTree(ribbon);

				// New tab (with a new group) after Home; the new group renamed in the Modify dialog.
				ContextMenuClick(ribbon, FindNode(layout, "Home"), "NewTab");
				Assert.Equal(new string[] { "Home", "New Tab", "Insert" }, Texts(layout.Nodes[0].Nodes));
				UltraTreeNode newGroup = FindNode(layout, "New Group");
				Assert.True(newGroup.Selected);

				WhenShown<ModifyDialog>(modify => { modify.Caption = "Mine"; modify.DialogResult = DialogResult.OK; });
				ContextMenuClick(ribbon, newGroup, "Modify");
				Assert.Equal("Mine", newGroup.Text);

				// New group on the Insert tab, through the context menu and through the tab's "create new group" row.
				ContextMenuClick(ribbon, FindNode(layout, "Illustrations"), "NewGroup");
				Assert.Equal(new string[] { "Illustrations", "New Group", "Create a new group" }, Texts(FindNode(layout, "Insert").Nodes));

				// Hide by context menu, show again with the space key, remove with the delete key.
				ContextMenuClick(ribbon, FindNode(layout, "Insert"), "Hide");
				Assert.False(((RibbonTabNode)FindNode(layout, "Insert")).Tab.Visible);
				Select(FindNode(layout, "Insert"));
				PressKey(layout, Keys.Space);
				Assert.True(((RibbonTabNode)FindNode(layout, "Insert")).Tab.Visible);

				Select(FindNode(layout, "Cut"));
				PressKey(layout, Keys.Delete);
				Assert.Null(FindNode(layout, "Cut"));

				// The buttons of the selected node: hide, then show; the new tab's "create a new group" row.
				ToolNode copy = (ToolNode)FindNode(layout, "Copy");
				Select(copy);
				ClickElement(layout, FindButton(layout, copy, RibbonItemAction.Hide));
				Assert.Equal(DefaultableBoolean.False, copy.Tool.RibbonCustomizedVisibility);
				ClickElement(layout, FindButton(layout, copy, RibbonItemAction.Show));
				Assert.Equal(DefaultableBoolean.True, copy.Tool.RibbonCustomizedVisibility);

				UltraTreeNode createGroup = FindNode(FindNode(layout, "New Tab").Nodes, "Create a new group");
				ClickElement(layout, FindButton(layout, createGroup, RibbonItemAction.NewGroup));
				Assert.Equal(new string[] { "Mine", "New Group", "Create a new group" }, Texts(FindNode(layout, "New Tab").Nodes));

				dialog.DialogResult = DialogResult.OK;
			});

			RibbonTab newTab = manager.Ribbon.Tabs[1];
			Assert.Equal("New Tab", newTab.Caption);
			Assert.False(newTab.IsStockItem);
			Assert.Equal(new string[] { "Mine", "New Group" }, Captions(newTab.Groups));
			Assert.Equal(new string[] { "Illustrations", "New Group" }, Captions(manager.Ribbon.Tabs["Insert"].Groups));
			Assert.Equal(new string[] { "Paste", "Copy" }, KeysOf(manager.Ribbon.Tabs["Home"].Groups["Clipboard"].Tools));
		}

		[Fact]
		public void R6_MoveUpAndDown()
		{
			UltraToolbarsManager manager = CreateManager();

			Customize(CreateProvider(), manager, RibbonCustomizationType.Ribbon, dialog =>
			{
				CustomizationControlBase ribbon = dialog.RibbonCustomizationControl;
				UltraTree layout = LayoutTree(ribbon);
				Control moveUp = Get<Control>(ribbon, "btnMoveUp");
				Control moveDown = Get<Control>(ribbon, "btnMoveDown");

				// Tabs with the buttons.
				Select(FindNode(layout, "Home"));
				Assert.False(moveUp.Enabled);
				Click(moveDown);
				Assert.Equal(new string[] { "Insert", "Home" }, Texts(layout.Nodes[0].Nodes));
				Assert.True(FindNode(layout, "Home").Selected);
				Assert.True(moveUp.Enabled);
				Click(moveUp);
				Assert.False(moveUp.Enabled);
				Click(moveDown);

				// Groups and tools with the context menu.
				ContextMenuClick(ribbon, FindNode(layout, "Font"), "MoveUp");
				Assert.Equal(new string[] { "Font", "Clipboard", "Create a new group" }, Texts(FindNode(layout, "Home").Nodes));
				ContextMenuClick(ribbon, FindNode(layout, "Copy"), "MoveUp");
				Assert.Equal(new string[] { "Paste", "Copy", "Cut" }, Texts(FindNode(layout, "Clipboard").Nodes));

				// A tool dragged within the layout moves to the group it is dropped in.
				Drop(ribbon, FindNode(layout, "Bold"), FindNode(layout, "Paste"));
				Assert.Equal(new string[] { "Paste", "Bold", "Copy", "Cut" }, Texts(FindNode(layout, "Clipboard").Nodes));
				Assert.Equal(new string[] { "Italic" }, Texts(FindNode(layout, "Font").Nodes));

				dialog.DialogResult = DialogResult.OK;
			});

			Assert.Equal(new string[] { "Insert", "Home", "Design" }, KeysOf(manager.Ribbon.Tabs));
			Assert.Equal(new string[] { "Font", "Clipboard" }, KeysOf(manager.Ribbon.Tabs["Home"].Groups));
			Assert.Equal(new string[] { "Paste", "Bold", "Copy", "Cut" }, KeysOf(manager.Ribbon.Tabs["Home"].Groups["Clipboard"].Tools));
			Assert.Equal(new string[] { "Italic" }, KeysOf(manager.Ribbon.Tabs["Home"].Groups["Font"].Tools));
		}

		[Fact]
		public void R7_ResetSelectedTabQuickAccessToolbarAndRibbon()
		{
			UltraToolbarsManager manager = CreateManager();

			Customize(CreateProvider(), manager, RibbonCustomizationType.Ribbon, dialog =>
			{
				CustomizationControlBase ribbon = dialog.RibbonCustomizationControl;
				UltraTree layout = LayoutTree(ribbon);

				// The selected tab: a removed tool comes back.
				Select(FindNode(layout, "Cut"));
				PressKey(layout, Keys.Delete);
				Select(FindNode(layout, "Home"));
				ResetDropDownClick(ribbon, "ResetSelectedTab");
				Assert.Equal(new string[] { "Paste", "Cut", "Copy" }, Texts(FindNode(layout, "Clipboard").Nodes));
				Assert.True(((RibbonGroupNode)FindNode(layout, "Clipboard")).Group.IsStockItem);

				// The quick access toolbar: an added tool goes.
				CustomizationControlBase qat = dialog.QATCustomizationControl;
				Choose(qat, AvailableItemsType.AllCommands);
				Select(FindNode(Get<UltraTree>(qat, "treeAvailableItemView"), "Print"));
				Click(Get<Control>(qat, "btnAdd"));
				ResetDropDownClick(qat, "ResetQAT");
				Assert.Equal(new string[] { "Save", "Undo" }, Texts(LayoutTree(qat).Nodes));

				// The whole ribbon, after the warning is answered Yes: a removed tab comes back.
				ContextMenuClick(ribbon, FindNode(layout, "Insert"), "Remove");
				Assert.Null(FindNode(layout, "Insert"));
				WhenShown<MessageBoxForm>(box => box.DialogResult = DialogResult.Yes);
				ResetDropDownClick(ribbon, "ResetRibbon");
				Assert.Equal(new string[] { "Home", "Insert" }, Texts(LayoutTree(ribbon).Nodes[0].Nodes));

				dialog.DialogResult = DialogResult.OK;
			});

			Assert.Equal(new string[] { "Home", "Insert", "Design" }, KeysOf(manager.Ribbon.Tabs));
			Assert.Equal(new string[] { "Save", "Undo" }, KeysOf(manager.Ribbon.QuickAccessToolbar.Tools));
		}

		[Fact]
		public void R8_ExportAndImport()
		{
			UltraToolbarsManager manager = CreateManager();
			string directory = Path.Combine(Path.GetTempPath(), "RibbonCustomizationTests");
			Directory.CreateDirectory(directory);

			Customize(CreateProvider(), manager, RibbonCustomizationType.Ribbon, dialog =>
			{
				CustomizationControlBase ribbon = dialog.RibbonCustomizationControl;

				ContextMenuClick(ribbon, FindNode(LayoutTree(ribbon), "Insert"), "Hide");

				foreach (SerializationFormat format in new SerializationFormat[] { SerializationFormat.Binary, SerializationFormat.Xml })
				{
					string file = Path.Combine(directory, "ribbon." + format);
					ribbon.Export(file, format);

					ContextMenuClick(ribbon, FindNode(LayoutTree(ribbon), "Insert"), "Show");
					ContextMenuClick(ribbon, FindNode(LayoutTree(ribbon), "Font"), "Remove");
					Assert.Null(FindNode(LayoutTree(ribbon), "Font"));

					ribbon.Import(file, format);
					Assert.NotNull(FindNode(LayoutTree(ribbon), "Font"));
					Assert.False(((RibbonTabNode)FindNode(LayoutTree(ribbon), "Insert")).Tab.Visible);
				}

				dialog.DialogResult = DialogResult.OK;
			});

			Assert.False(manager.Ribbon.Tabs["Insert"].Visible);
			Assert.True(manager.Ribbon.Tabs["Home"].Groups.Exists("Font"));
		}

		[Fact]
		public void R9_OkPutsChangesOnTheManagerCancelLeavesIt()
		{
			UltraToolbarsManager manager = CreateManager();
			UltraRibbonCustomizationProvider provider = CreateProvider();

			foreach (DialogResult close in new DialogResult[] { DialogResult.Cancel, DialogResult.OK })
			{
				Customize(provider, manager, RibbonCustomizationType.Ribbon, dialog =>
				{
					CustomizationControlBase ribbon = dialog.RibbonCustomizationControl;
					ContextMenuClick(ribbon, FindNode(LayoutTree(ribbon), "Home"), "Remove");
					Assert.False(dialog.WorkingToolbarsManager.Ribbon.Tabs.Exists("Home"));
					Assert.True(manager.Ribbon.Tabs.Exists("Home"));
					Click(Get<Control>(dialog, close == DialogResult.OK ? "btnOK" : "btnCancel"));
				});

				Assert.Equal(close == DialogResult.Cancel, manager.Ribbon.Tabs.Exists("Home"));
			}

			// The manager keeps its restore point.
			manager.Restore();
			Assert.True(manager.Ribbon.Tabs.Exists("Home"));
		}

		[Fact]
		public void R10_StockItemModificationOptionsGateStockItems()
		{
			UltraToolbarsManager manager = CreateManager();
			UltraRibbonCustomizationProvider provider = CreateProvider(StockItemModificationOption.AllowTabRemove);

			Customize(provider, manager, RibbonCustomizationType.Ribbon, dialog =>
			{
				CustomizationControlBase ribbon = dialog.RibbonCustomizationControl;
				UltraTree layout = LayoutTree(ribbon);

				// Stock tab: only Remove; no move, no new group row.
				Assert.Null(FindNode(layout, "Create a new group"));
				PopupMenuTool menu = OpenContextMenu(ribbon, FindNode(layout, "Home"));
				Assert.Equal(new string[] { "NewTab", "Remove", "ResetTab", "ResetRibbon" }, VisibleKeys(menu));
				menu.Tools["NewTab"].PerformClick();
				Assert.False(Get<Control>(ribbon, "btnMoveUp").Enabled);

				// Stock tool: nothing; the delete key does nothing.
				Select(FindNode(layout, "Cut"));
				PressKey(layout, Keys.Delete);
				Assert.NotNull(FindNode(layout, "Cut"));
				Assert.False(Get<Control>(ribbon, "btnMoveUp").Enabled);

				// The new (custom) tab allows everything.
				RibbonItemTreeNodeBase newTab = (RibbonItemTreeNodeBase)FindNode(layout, "New Tab");
				Assert.True(newTab.IsRibbonItemActionAllowed(RibbonItemAction.Modify));
				Assert.NotNull(FindNode(newTab.Nodes, "Create a new group"));

				ContextMenuClick(ribbon, FindNode(layout, "Insert"), "Remove");
				dialog.DialogResult = DialogResult.OK;
			});

			Assert.Equal(new string[] { "Home", "New Tab", "Design" }, Captions(manager.Ribbon.Tabs));
			Assert.Equal(new string[] { "Paste", "Cut", "Copy" }, KeysOf(manager.Ribbon.Tabs["Home"].Groups["Clipboard"].Tools));
		}

		#endregion // R1-R10

		#region Rules

		[Fact]
		public void GetNextPosition_AtTheEndsAndAcrossContextualGroups()
		{
			UltraToolbarsManager manager = CreateManager();
			UltraRibbonCustomizationProvider provider = CreateProvider();

			Customize(provider, manager, RibbonCustomizationType.Ribbon, dialog =>
			{
				RibbonCustomizationControl ribbon = dialog.RibbonCustomizationControl;
				UltraTree layout = LayoutTree(ribbon);
				Func<string, Direction, RibbonItemNodePositionInfo> next = (text, direction) =>
					ribbon.GetNextPosition((RibbonItemTreeNodeBase)FindNode(layout, text), direction);

				// The ends of the first and last collections.
				Assert.Null(next("Home", Direction.Up));
				Assert.Null(next("Design", Direction.Down));
				Assert.Null(next("Clipboard", Direction.Up));
				Assert.Null(next("Paste", Direction.Up));
				Assert.Null(next("Styles", Direction.Down));

				// A tool or group at the end of its collection goes to the next one's near end.
				RibbonItemNodePositionInfo position = next("Copy", Direction.Down);
				Assert.Equal("Font", position.NewParentNode.Text);
				Assert.Equal(0, position.NewPositionIndex);
				position = next("Font", Direction.Down);
				Assert.Equal("Insert", position.NewParentNode.Text);
				Assert.Equal(0, position.NewPositionIndex);

				// Tabs cross into the neighbouring contextual group.
				position = next("Insert", Direction.Down);
				Assert.Equal("Table Tools", position.NewParentNode.Text);
				Assert.Equal(0, position.NewPositionIndex);
				position = next("Design", Direction.Up);
				Assert.Equal("Main Tabs", position.NewParentNode.Text);
				Assert.Equal(2, position.NewPositionIndex);

				Select(FindNode(layout, "Insert"));
				Click(Get<Control>(ribbon, "btnMoveDown"));
				Assert.Equal(new string[] { "Insert", "Design" }, Texts(FindNode(layout, "Table Tools").Nodes));
				dialog.DialogResult = DialogResult.OK;
			});

			Assert.Equal("TableTools", manager.Ribbon.Tabs["Insert"].ContextualTabGroup.Key);
			Assert.Equal(new string[] { "Home", "Insert", "Design" }, KeysOf(manager.Ribbon.Tabs));

			Customize(provider, manager, RibbonCustomizationType.QAT, dialog =>
			{
				QATCustomizationControl qat = dialog.QATCustomizationControl;
				UltraTree layout = LayoutTree(qat);
				Assert.Null(qat.GetNextPosition((RibbonItemTreeNodeBase)layout.Nodes[0], Direction.Up));
				Assert.Null(qat.GetNextPosition((RibbonItemTreeNodeBase)layout.Nodes[1], Direction.Down));
				Assert.Equal(0, qat.GetNextPosition((RibbonItemTreeNodeBase)layout.Nodes[1], Direction.Up).NewPositionIndex);
				dialog.DialogResult = DialogResult.Cancel;
			});
		}

		[Fact]
		public void StockItemModificationOptions_EachOptionGatesItsAction()
		{
			UltraToolbarsManager manager = CreateManager();

			Customize(CreateProvider(StockItemModificationOption.None), manager, RibbonCustomizationType.Ribbon, dialog =>
			{
				RibbonCustomizationControl ribbon = dialog.RibbonCustomizationControl;
				Func<string, RibbonItemAction, bool> allowed = (text, action) =>
					((RibbonItemTreeNodeBase)FindNode(LayoutTree(ribbon), text)).IsRibbonItemActionAllowed(action);

				dialog.StockItemModificationOptions = StockItemModificationOption.AllowTabModify |
					StockItemModificationOption.AllowGroupShowHide | StockItemModificationOption.AllowToolRemove;

				Assert.True(allowed("Home", RibbonItemAction.Modify));
				Assert.False(allowed("Home", RibbonItemAction.Remove));
				Assert.True(allowed("Clipboard", RibbonItemAction.Hide));
				Assert.False(allowed("Clipboard", RibbonItemAction.Modify));
				Assert.True(allowed("Paste", RibbonItemAction.Remove));
				Assert.False(allowed("Paste", RibbonItemAction.Hide));
				Assert.Null(FindNode(LayoutTree(ribbon), "Create a new group"));

				dialog.StockItemModificationOptions = StockItemModificationOption.AllowTabAddGroups;
				Assert.NotNull(FindNode(LayoutTree(ribbon), "Create a new group"));
				dialog.DialogResult = DialogResult.Cancel;
			});
		}

		[Fact]
		public void VerifySingleInstanceTools_RefusesASecondInstance()
		{
			UltraToolbarsManager manager = CreateManager();
			manager.Tools["Styles"].SharedProps.AllowMultipleInstances = DefaultableBoolean.False;

			Customize(CreateProvider(), manager, RibbonCustomizationType.Ribbon, dialog =>
			{
				CustomizationControlBase ribbon = dialog.RibbonCustomizationControl;
				UltraTree available = Get<UltraTree>(ribbon, "treeAvailableItemView");
				UltraTree layout = LayoutTree(ribbon);
				string message = null;

				// The tool alone: an error, nothing added.
				Choose(ribbon, AvailableItemsType.AllCommands);
				Select(FindNode(available, "Styles"));
				Select(FindNode(layout, "Paste"));
				WhenShown<MessageBoxForm>(box => { message = box.Info.DisplayText; box.DialogResult = DialogResult.OK; });
				Click(Get<Control>(ribbon, "btnAdd"));
				Assert.Contains("Styles", message);
				Assert.Equal(new string[] { "Paste", "Cut", "Copy" }, Texts(FindNode(layout, "Clipboard").Nodes));

				// A group holding it: a warning; Yes adds the group without that tool.
				Choose(ribbon, AvailableItemsType.AllTabs);
				Select(FindNode(available, "Table Styles"));
				Select(FindNode(layout, "Illustrations"));
				WhenShown<MessageBoxForm>(box => box.DialogResult = DialogResult.Yes);
				Click(Get<Control>(ribbon, "btnAdd"));
				Assert.Equal(new string[] { "Illustrations", "Table Styles", "Create a new group" }, Texts(FindNode(layout, "Insert").Nodes));
				Assert.Equal(new string[] { "Table" }, Texts(FindNode(layout, "Insert").Nodes[1].Nodes));
				dialog.DialogResult = DialogResult.Cancel;
			});
		}

		#endregion // Rules

		#region Host

		// The host's manager: Home (Clipboard, Font) and Insert (Illustrations), the contextual group Table Tools
		// with Design (Table Styles), a quick access toolbar and an application menu; addTools adds a test's own tools
		// before EndInit, so that they are part of the restore point.
		private static UltraToolbarsManager CreateManager(Action<UltraToolbarsManager> addTools = null)
		{
			UltraToolbarsManager manager = new UltraToolbarsManager();
			manager.BeginInit();

			foreach (string key in new string[] { "Paste", "Cut", "Copy", "Bold", "Italic", "Picture", "Table", "Styles", "Save", "Undo", "Print" })
			{
				ButtonTool tool = new ButtonTool(key);
				tool.SharedProps.Caption = key;
				tool.IsPopularCommand = key == "Paste" || key == "Save";
				manager.Tools.Add(tool);
			}

			RibbonTab home = manager.Ribbon.Tabs.Add("Home", "Home");
			home.Groups.Add("Clipboard", "Clipboard").Tools.AddTools(new string[] { "Paste", "Cut", "Copy" });
			home.Groups.Add("Font", "Font").Tools.AddTools(new string[] { "Bold", "Italic" });
			manager.Ribbon.Tabs.Add("Insert", "Insert").Groups.Add("Illustrations", "Illustrations").Tools.AddTools(new string[] { "Picture", "Table" });

			ContextualTabGroup tableTools = new ContextualTabGroup("TableTools", "Table Tools");
			manager.Ribbon.ContextualTabGroups.Add(tableTools);
			RibbonTab design = manager.Ribbon.Tabs.Add("Design", "Design");
			tableTools.Tabs.Add(design);
			design.Groups.Add("TableStyles", "Table Styles").Tools.AddTools(new string[] { "Table", "Styles" });

			manager.Ribbon.QuickAccessToolbar.Tools.AddTools(new string[] { "Save", "Undo" });
			manager.Ribbon.FileMenuStyle = FileMenuStyle.ApplicationMenu;
			manager.Ribbon.FileMenuButtonCaption = "File";
			manager.Ribbon.ApplicationMenu.ToolAreaLeft.Tools.AddTools(new string[] { "Save", "Print" });

			if (addTools != null)
				addTools(manager);

			manager.EndInit();
			return manager;
		}

		// The provider, created behind the licence check through its serialization constructor; the stock items
		// may be changed as the given options allow (all changes unless said otherwise).
		private static UltraRibbonCustomizationProvider CreateProvider(StockItemModificationOption options = StockItemModificationOption.All)
		{
			SerializationInfo info = new SerializationInfo(typeof(UltraRibbonCustomizationProvider), new FormatterConverter());
			UltraRibbonCustomizationProvider provider = (UltraRibbonCustomizationProvider)Activator.CreateInstance(typeof(UltraRibbonCustomizationProvider),
				BindingFlags.Instance | BindingFlags.NonPublic, null, new object[] { info, new StreamingContext() }, null);
			provider.StockItemModificationOptions = options;
			return provider;
		}

		// The manager asks the provider for the dialog; the drive runs once the dialog is shown and closes it.
		private static DialogResult Customize(UltraRibbonCustomizationProvider provider, UltraToolbarsManager manager, RibbonCustomizationType type, Action<RibbonCustomizationDialog> drive)
		{
			Exception failure = null;
			BeforeCustomizationDialogDisplayedEventHandler before = (sender, e) =>
			{
				RibbonCustomizationDialog dialog = e.Dialog;
				dialog.Shown += (s, a) =>
				{
					try
					{
						Application.DoEvents();
						drive(dialog);
					}
					catch (Exception exception)
					{
						failure = exception;
					}

					if (dialog.Visible && (failure != null || dialog.DialogResult == DialogResult.None))
						dialog.DialogResult = DialogResult.Abort;
				};
			};

			provider.BeforeCustomizationDialogDisplayed += before;

			try
			{
				DialogResult result = ((IRibbonCustomizationProvider)provider).ShowCustomizationDialog(manager, type);

				if (failure != null)
					throw new Xunit.Sdk.XunitException("The drive of the dialog failed: " + failure);

				return result;
			}
			finally
			{
				provider.BeforeCustomizationDialogDisplayed -= before;
			}
		}

		#endregion // Host

		#region User

		// Runs the action on the next form of the type that opens (a modal dialog opened by what the test does next);
		// gives up after ten seconds.
		private static void WhenShown<T>(Action<T> action) where T : Form
		{
			Timer timer = new Timer();
			int ticks = 0;
			timer.Interval = 50;
			timer.Tick += (sender, e) =>
			{
				if (++ticks > 200)
					timer.Dispose();

				foreach (Form form in Application.OpenForms)
				{
					T found = form as T;

					if (found != null && found.Visible)
					{
						timer.Dispose();
						action(found);
						return;
					}
				}
			};
			timer.Start();
		}

		private static void Choose(CustomizationControlBase control, AvailableItemsType type)
		{
			Infragistics.Win.UltraWinEditors.UltraComboEditor combo = Get<Infragistics.Win.UltraWinEditors.UltraComboEditor>(control, "cboAvailableItems");

			for (int i = 0; i < combo.Items.Count; i++)
			{
				if ((AvailableItemsType)combo.Items[i].DataValue == type)
				{
					combo.SelectedIndex = i;
					return;
				}
			}

			throw new Xunit.Sdk.XunitException("The list does not offer " + type);
		}

		private static string[] ComboTexts(CustomizationControlBase control)
		{
			Infragistics.Win.UltraWinEditors.UltraComboEditor combo = Get<Infragistics.Win.UltraWinEditors.UltraComboEditor>(control, "cboAvailableItems");
			List<string> texts = new List<string>();

			for (int i = 0; i < combo.Items.Count; i++)
				texts.Add(combo.Items[i].DisplayText);

			return texts.ToArray();
		}

		private static void Select(UltraTreeNode node)
		{
			Assert.NotNull(node);
			node.Control.Focus();
			node.BringIntoView();
			node.Selected = true;
			node.Control.Update();
		}

		private static void Click(Control control)
		{
			Assert.True(control.Enabled, control.Name + " is disabled");
			Raise(control, "OnClick", EventArgs.Empty);
		}

		private static void PressKey(Control control, Keys key)
		{
			Raise(control, "OnKeyDown", new KeyEventArgs(key));
		}

		// Calls the protected event method of the control, as the window's message would.
		private static void Raise(Control control, string method, EventArgs e)
		{
			typeof(Control).GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(control, new object[] { e });
		}

		// Opens the layout tree's context menu for the node, as the menu key does.
		private static PopupMenuTool OpenContextMenu(CustomizationControlBase control, UltraTreeNode node)
		{
			Select(node);
			UltraToolbarsManager menus = Get<UltraToolbarsManager>(control, "contextMenuManager");
			UltraTree tree = LayoutTree(control);
			menus.ShowPopup("RibbonLayoutContext", tree.PointToScreen(Point.Empty), tree);
			return (PopupMenuTool)menus.Tools["RibbonLayoutContext"];
		}

		private static void ContextMenuClick(CustomizationControlBase control, UltraTreeNode node, string key)
		{
			PopupMenuTool menu = OpenContextMenu(control, node);
			Assert.Contains(key, VisibleKeys(menu));
			menu.Tools[key].PerformClick();
		}

		private static void ResetDropDownClick(CustomizationControlBase control, string key)
		{
			PopupMenuTool menu = (PopupMenuTool)Get<UltraToolbarsManager>(control, "contextMenuManager").Tools["ResetDropDown"];
			Assert.True(menu.Tools[key].SharedProps.Visible, key + " is not offered");
			menu.Tools[key].PerformClick();
		}

		private static string[] VisibleKeys(PopupMenuTool menu)
		{
			List<string> keys = new List<string>();

			foreach (ToolBase tool in menu.Tools)
			{
				if (tool.SharedProps.Visible && tool.InstanceProps.Visible != DefaultableBoolean.False && !(tool is LabelTool))
					keys.Add(tool.Key);
			}

			return keys.ToArray();
		}

		// The action button of the node's element in the tree.
		private static UIElement FindButton(UltraTree tree, UltraTreeNode node, RibbonItemAction action)
		{
			node.BringIntoView();
			tree.Refresh();
			tree.UIElement.VerifyChildElements(true);
			return FindButton(tree.UIElement, node, action);
		}

		private static UIElement FindButton(UIElement element, UltraTreeNode node, RibbonItemAction action)
		{
			RibbonCustomizerTreeNodeButtonUIElement button = element as RibbonCustomizerTreeNodeButtonUIElement;

			if (button != null && button.ButtonAction == action && button.Parent.PrimaryContext == node)
				return button;

			foreach (UIElement child in element.ChildElements)
			{
				UIElement found = FindButton(child, node, action);

				if (found != null)
					return found;
			}

			return null;
		}

		// A left click in the middle of the element.
		private static void ClickElement(Control control, UIElement element)
		{
			Assert.NotNull(element);
			Point point = new Point(element.Rect.X + element.Rect.Width / 2, element.Rect.Y + element.Rect.Height / 2);
			MouseEventArgs e = new MouseEventArgs(MouseButtons.Left, 1, point.X, point.Y, 0);
			Raise(control, "OnMouseDown", e);
			Raise(control, "OnMouseUp", e);
		}

		// Drops a node (of either tree) on a node of the layout tree (lower half).
		private static void Drop(CustomizationControlBase control, UltraTreeNode dragNode, UltraTreeNode dropNode)
		{
			UltraTree tree = dropNode.Control;
			dropNode.BringIntoView();
			tree.Update();
			Rectangle rect = dropNode.UIElement.Rect;
			Point point = tree.PointToScreen(new Point(rect.X + rect.Width / 2, rect.Bottom - 2));
			DataObject data = new DataObject(DataFormats.Serializable, dragNode);

			// the tree accepts the node where it is dragged over, then takes the drop
			DragEventArgs over = new DragEventArgs(data, 0, point.X, point.Y, DragDropEffects.Copy | DragDropEffects.Move, DragDropEffects.None);
			Raise(tree, "OnDragOver", over);
			Assert.Equal(dragNode.Control == tree ? DragDropEffects.Move : DragDropEffects.Copy, over.Effect);

			DragEventArgs drop = new DragEventArgs(data, 0, point.X, point.Y, DragDropEffects.Copy | DragDropEffects.Move, over.Effect);
			Raise(tree, "OnDragDrop", drop);
		}

		#endregion // User

		#region Looks

		private static T Get<T>(object owner, string field)
		{
			for (Type type = owner.GetType(); type != null; type = type.BaseType)
			{
				FieldInfo info = type.GetField(field, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public);

				if (info != null)
					return (T)info.GetValue(owner);
			}

			throw new MissingFieldException(owner.GetType().Name, field);
		}

		private static UltraTree LayoutTree(CustomizationControlBase control)
		{
			return Get<UltraTree>(control, "treeRibbonLayoutView");
		}

		private static UltraTreeNode FindNode(UltraTree tree, string text)
		{
			return FindNode(tree.Nodes, text);
		}

		private static UltraTreeNode FindNode(TreeNodesCollection nodes, string text)
		{
			foreach (UltraTreeNode node in nodes)
			{
				UltraTreeNode found = node.Text == text ? node : FindNode(node.Nodes, text);

				if (found != null)
					return found;
			}

			return null;
		}

		private static string[] Texts(TreeNodesCollection nodes)
		{
			List<string> texts = new List<string>();

			foreach (UltraTreeNode node in nodes)
				texts.Add(node.Text);

			return texts.ToArray();
		}

		private static string[] KeysOf(System.Collections.IEnumerable items)
		{
			return Names(items, false);
		}

		private static string[] Captions(System.Collections.IEnumerable items)
		{
			return Names(items, true);
		}

		// The keys or captions of tools, tabs or groups.
		private static string[] Names(System.Collections.IEnumerable items, bool captions)
		{
			List<string> names = new List<string>();

			foreach (object item in items)
			{
				ToolBase tool = item as ToolBase;
				RibbonTab tab = item as RibbonTab;
				RibbonGroup group = item as RibbonGroup;
				names.Add(tool != null ? tool.Key : tab != null ? (captions ? tab.Caption : tab.Key) : (captions ? group.Caption : group.Key));
			}

			return names.ToArray();
		}

		#endregion // Looks
	}
}
