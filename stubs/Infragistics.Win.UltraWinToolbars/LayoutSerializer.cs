// Stand-in for the toolbars manager's layout persistence (binary and XML), written from the callers in src/. Not the vendor's code.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Text;
using System.Xml;
using System.Xml.Linq;

namespace Infragistics.Win.UltraWinToolbars
{
	#region LayoutNode

	internal sealed class LayoutNode
	{
		public LayoutNode(string name)
		{
			this.Name = name;
			this.Attributes = new List<KeyValuePair<string, string>>();
			this.Children = new List<LayoutNode>();
		}

		public string Name { get; private set; }

		public List<KeyValuePair<string, string>> Attributes { get; private set; }

		public List<LayoutNode> Children { get; private set; }

		public LayoutNode Set(string name, object value)
		{
			if (value != null)
				this.Attributes.Add(new KeyValuePair<string, string>(name, Convert.ToString(value, CultureInfo.InvariantCulture)));

			return this;
		}

		public string Get(string name)
		{
			foreach (KeyValuePair<string, string> pair in this.Attributes)
			{
				if (pair.Key == name)
					return pair.Value;
			}

			return null;
		}

		public bool GetBool(string name, bool defaultValue)
		{
			string value = this.Get(name);
			return value == null ? defaultValue : bool.Parse(value);
		}

		public T GetEnum<T>(string name) where T : struct
		{
			string value = this.Get(name);
			return value == null ? default(T) : (T)Enum.Parse(typeof(T), value);
		}

		public LayoutNode Child(string name)
		{
			return this.Children.Find(c => c.Name == name);
		}

		public LayoutNode AddChild(string name)
		{
			LayoutNode child = new LayoutNode(name);
			this.Children.Add(child);
			return child;
		}
	}

	#endregion // LayoutNode

	internal static class LayoutSerializer
	{
		private const string BinaryMagic = "UltraToolbarsManagerLayout";
		private const int BinaryVersion = 1;

		#region Capture

		public static LayoutNode Capture(UltraToolbarsManager manager)
		{
			LayoutNode layout = new LayoutNode("ToolbarsManagerLayout");

			LayoutNode toolsNode = layout.AddChild("Tools");
			foreach (ToolBase tool in manager.Tools)
			{
				LayoutNode toolNode = toolsNode.AddChild("Tool");
				CaptureRootTool(tool, toolNode);

				PopupMenuTool popup = tool as PopupMenuTool;
				if (popup != null)
					CaptureItems(popup.OwnTools, toolNode.AddChild("Items"));
			}

			Ribbon ribbon = manager.Ribbon;
			LayoutNode ribbonNode = layout.AddChild("Ribbon")
				.Set("Visible", ribbon.Visible)
				.Set("FileMenuStyle", ribbon.FileMenuStyle)
				.Set("FileMenuButtonCaption", ribbon.FileMenuButtonCaption)
				.Set("IsMinimized", ribbon.IsMinimized)
				.Set("SelectedTab", ribbon.SelectedTab != null ? ribbon.SelectedTab.Key : null);

			LayoutNode groupsNode = ribbonNode.AddChild("ContextualTabGroups");
			foreach (ContextualTabGroup group in ribbon.ContextualTabGroups)
				groupsNode.AddChild("ContextualTabGroup").Set("Key", group.Key).Set("Caption", group.Caption).Set("Visible", group.Visible);

			LayoutNode tabsNode = ribbonNode.AddChild("Tabs");
			foreach (RibbonTab tab in ribbon.Tabs)
			{
				LayoutNode tabNode = tabsNode.AddChild("Tab")
					.Set("Key", tab.Key)
					.Set("Caption", tab.Caption)
					.Set("Visible", tab.Visible)
					.Set("Stock", tab.IsStockItem)
					.Set("ContextualTabGroup", tab.ContextualTabGroup != null ? tab.ContextualTabGroup.Key : null)
					.Set("CustomizedImage", EncodeImage(tab.RibbonCustomizedImage));

				foreach (RibbonGroup group in tab.Groups)
				{
					LayoutNode groupNode = tabNode.AddChild("Group")
						.Set("Key", group.Key)
						.Set("Caption", group.Caption)
						.Set("Visible", group.Visible)
						.Set("Stock", group.IsStockItem)
						.Set("CanCollapse", group.HasSettings ? (object)group.Settings.CanCollapse : null)
						.Set("PreferredToolSize", group.PreferredToolSize)
						.Set("CaptionImage", EncodeImage(group.RibbonCustomizedCaptionImage))
						.Set("CollapsedImage", EncodeImage(group.RibbonCustomizedCollapsedImage));

					CaptureItems(group.Tools, groupNode.AddChild("Items"));
				}
			}

			CaptureItems(ribbon.QuickAccessToolbar.Tools, ribbonNode.AddChild("QuickAccessToolbar").Set("Visible", ribbon.QuickAccessToolbar.Visible).AddChild("Items"));
			CaptureArea(ribbon.ApplicationMenu.ToolAreaLeft, ribbonNode.AddChild("ToolAreaLeft"));
			CaptureArea(ribbon.ApplicationMenu.ToolAreaRight, ribbonNode.AddChild("ToolAreaRight"));
			CaptureItems(ribbon.ApplicationMenu.FooterToolbar.Tools, ribbonNode.AddChild("FooterToolbar").AddChild("Items"));
			CaptureArea(ribbon.ApplicationMenu2010.NavigationMenu, ribbonNode.AddChild("NavigationMenu"));

			return layout;
		}

		private static void CaptureArea(ApplicationMenuAreaBase area, LayoutNode node)
		{
			node.Set("UseLargeImages", area.Settings.UseLargeImages);
			CaptureItems(area.Tools, node.AddChild("Items"));
		}

		private static void CaptureRootTool(ToolBase tool, LayoutNode node)
		{
			SharedProps shared = tool.OwnSharedProps;
			node.Set("Type", tool.GetType().AssemblyQualifiedName)
				.Set("Key", tool.Key)
				.Set("Caption", shared.Caption)
				.Set("SharedVisible", shared.Visible)
				.Set("Enabled", shared.Enabled)
				.Set("ShowInCustomizer", shared.ShowInCustomizer)
				.Set("IsPopularCommand", shared.IsPopularCommand)
				.Set("AllowMultipleInstances", shared.AllowMultipleInstances)
				.Set("Checked", shared.stateChecked)
				.Set("SmallImage", EncodeImage(GetAppearanceImage(shared.HasAppearancesSmall ? shared.AppearancesSmall : null)))
				.Set("LargeImage", EncodeImage(GetAppearanceImage(shared.HasAppearancesLarge ? shared.AppearancesLarge : null)));

			PopupToolBase popupBase = tool as PopupToolBase;
			if (popupBase != null)
				node.Set("DropDownArrowStyle", popupBase.DropDownArrowStyle);

			PopupMenuTool popup = tool as PopupMenuTool;
			if (popup != null)
				node.Set("LabelDisplayStyle", popup.Settings.LabelDisplayStyle);

			PopupRibbonGroupTool groupTool = tool as PopupRibbonGroupTool;
			if (groupTool != null)
				node.Set("GroupKey", groupTool.GroupKey);

			CaptureInstance(tool, node);
		}

		private static void CaptureItems(ToolsCollection tools, LayoutNode itemsNode)
		{
			foreach (ToolBase tool in tools)
			{
				LayoutNode item = itemsNode.AddChild("Item").Set("Key", tool.Key).Set("Type", tool.GetType().AssemblyQualifiedName);
				CaptureInstance(tool, item);
			}
		}

		private static void CaptureInstance(ToolBase tool, LayoutNode node)
		{
			InstanceProps props = tool.InstanceProps;
			node.Set("InstanceCaption", props.Caption)
				.Set("Visible", props.Visible)
				.Set("IsFirstInGroup", props.IsFirstInGroup)
				.Set("Stock", tool.IsStockItem)
				.Set("CustomizedCaption", tool.CustomizedCaption)
				.Set("CustomizedVisibility", tool.RibbonCustomizedVisibility)
				.Set("CustomizedSmallImage", EncodeImage(tool.RibbonCustomizedSmallImage))
				.Set("CustomizedLargeImage", EncodeImage(tool.RibbonCustomizedLargeImage))
				.Set("CustomizedPreferredSize", tool.RibbonCustomizedPreferredSize)
				.Set("CustomizedMinimumSize", tool.RibbonCustomizedMinimumSize);
		}

		#endregion // Capture

		#region Apply

		public static void Apply(UltraToolbarsManager manager, LayoutNode layout)
		{
			if (layout == null || layout.Name != "ToolbarsManagerLayout")
				throw new InvalidDataException("The data is not a toolbars manager layout.");

			PopupMenuWindow.CloseAll(manager);
			if (manager.ActiveTool != null)
				manager.SetActiveTool(null);

			// Root tools of the same key and type are kept (with their handlers and hosted controls).
			Dictionary<string, ToolBase> oldRoots = new Dictionary<string, ToolBase>();
			foreach (ToolBase old in manager.Tools)
				oldRoots[old.Key] = old;

			manager.Ribbon.Clear();
			manager.Tools.Clear();

			LayoutNode toolsNode = layout.Child("Tools");
			List<KeyValuePair<PopupMenuTool, LayoutNode>> popups = new List<KeyValuePair<PopupMenuTool, LayoutNode>>();

			if (toolsNode != null)
			{
				foreach (LayoutNode toolNode in toolsNode.Children)
				{
					ToolBase old;
					oldRoots.TryGetValue(toolNode.Get("Key") ?? string.Empty, out old);
					ToolBase tool = ApplyRootTool(toolNode, old);
					manager.Tools.Add(tool);

					PopupMenuTool popup = tool as PopupMenuTool;
					if (popup != null && toolNode.Child("Items") != null)
						popups.Add(new KeyValuePair<PopupMenuTool, LayoutNode>(popup, toolNode.Child("Items")));
				}
			}

			foreach (KeyValuePair<PopupMenuTool, LayoutNode> pair in popups)
				ApplyItems(manager, pair.Key.OwnTools, pair.Value);

			LayoutNode ribbonNode = layout.Child("Ribbon");
			if (ribbonNode == null)
				return;

			Ribbon ribbon = manager.Ribbon;
			ribbon.Visible = ribbonNode.GetBool("Visible", false);
			ribbon.FileMenuStyle = ribbonNode.GetEnum<FileMenuStyle>("FileMenuStyle");
			ribbon.FileMenuButtonCaption = ribbonNode.Get("FileMenuButtonCaption");
			ribbon.IsMinimized = ribbonNode.GetBool("IsMinimized", false);

			foreach (LayoutNode groupNode in ChildrenOf(ribbonNode.Child("ContextualTabGroups")))
			{
				ContextualTabGroup group = new ContextualTabGroup(groupNode.Get("Key"), groupNode.Get("Caption"));
				group.Visible = groupNode.GetBool("Visible", true);
				ribbon.ContextualTabGroups.Add(group);
			}

			foreach (LayoutNode tabNode in ChildrenOf(ribbonNode.Child("Tabs")))
			{
				RibbonTab tab = new RibbonTab(tabNode.Get("Key"), tabNode.Get("Caption"));
				tab.Visible = tabNode.GetBool("Visible", true);
				tab.isStockItem = tabNode.GetBool("Stock", true);
				tab.RibbonCustomizedImage = DecodeImage(tabNode.Get("CustomizedImage"));
				ribbon.Tabs.Add(tab);

				string contextualKey = tabNode.Get("ContextualTabGroup");
				if (contextualKey != null && ribbon.ContextualTabGroups.Exists(contextualKey))
					ribbon.ContextualTabGroups[contextualKey].Tabs.Add(tab);

				foreach (LayoutNode groupNode in tabNode.Children)
				{
					RibbonGroup group = new RibbonGroup(groupNode.Get("Key"), groupNode.Get("Caption"));
					group.Visible = groupNode.GetBool("Visible", true);
					group.isStockItem = groupNode.GetBool("Stock", true);
					group.PreferredToolSize = groupNode.GetEnum<RibbonToolSize>("PreferredToolSize");
					group.RibbonCustomizedCaptionImage = DecodeImage(groupNode.Get("CaptionImage"));
					group.RibbonCustomizedCollapsedImage = DecodeImage(groupNode.Get("CollapsedImage"));
					if (groupNode.Get("CanCollapse") != null)
						group.Settings.CanCollapse = groupNode.GetEnum<DefaultableBoolean>("CanCollapse");

					tab.Groups.Add(group);
					ApplyItems(manager, group.Tools, groupNode.Child("Items"));
				}
			}

			string selectedKey = ribbonNode.Get("SelectedTab");
			ribbon.SelectedTab = selectedKey != null && ribbon.Tabs.Exists(selectedKey) ? ribbon.Tabs[selectedKey] : null;

			LayoutNode qatNode = ribbonNode.Child("QuickAccessToolbar");
			if (qatNode != null)
			{
				ribbon.QuickAccessToolbar.Visible = qatNode.GetBool("Visible", true);
				ApplyItems(manager, ribbon.QuickAccessToolbar.Tools, qatNode.Child("Items"));
			}

			ApplyArea(manager, ribbon.ApplicationMenu.ToolAreaLeft, ribbonNode.Child("ToolAreaLeft"));
			ApplyArea(manager, ribbon.ApplicationMenu.ToolAreaRight, ribbonNode.Child("ToolAreaRight"));
			ApplyArea(manager, ribbon.ApplicationMenu.FooterToolbar.Tools, ribbonNode.Child("FooterToolbar"));
			ApplyArea(manager, ribbon.ApplicationMenu2010.NavigationMenu, ribbonNode.Child("NavigationMenu"));
		}

		private static IEnumerable<LayoutNode> ChildrenOf(LayoutNode node)
		{
			return node != null ? node.Children : new List<LayoutNode>();
		}

		private static void ApplyArea(UltraToolbarsManager manager, ApplicationMenuAreaBase area, LayoutNode node)
		{
			if (node == null)
				return;

			area.Settings.UseLargeImages = node.GetEnum<DefaultableBoolean>("UseLargeImages");
			ApplyItems(manager, area.Tools, node.Child("Items"));
		}

		private static void ApplyArea(UltraToolbarsManager manager, ToolsCollection tools, LayoutNode node)
		{
			if (node != null)
				ApplyItems(manager, tools, node.Child("Items"));
		}

		private static ToolBase CreateTool(LayoutNode node)
		{
			string key = node.Get("Key");
			Type type = Type.GetType(node.Get("Type") ?? string.Empty, false);

			if (type != null && typeof(ToolBase).IsAssignableFrom(type))
			{
				ConstructorInfo ctor = type.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, new Type[] { typeof(string) }, null);
				if (ctor != null)
					return (ToolBase)ctor.Invoke(new object[] { key });
			}

			return new ButtonTool(key);
		}

		private static ToolBase ApplyRootTool(LayoutNode node, ToolBase old)
		{
			ToolBase tool = CreateTool(node);
			if (old != null && old.GetType() == tool.GetType())
			{
				tool = old;

				PopupMenuTool oldPopup = old as PopupMenuTool;
				if (oldPopup != null)
					oldPopup.OwnTools.Clear();
			}

			SharedProps shared = tool.OwnSharedProps;

			shared.Caption = node.Get("Caption");
			shared.Visible = node.GetBool("SharedVisible", true);
			shared.Enabled = node.GetBool("Enabled", true);
			shared.ShowInCustomizer = node.GetBool("ShowInCustomizer", true);
			shared.IsPopularCommand = node.GetBool("IsPopularCommand", false);
			shared.AllowMultipleInstances = node.GetEnum<DefaultableBoolean>("AllowMultipleInstances");
			shared.stateChecked = node.GetBool("Checked", false);
			SetAppearanceImage(shared, false, DecodeImage(node.Get("SmallImage")));
			SetAppearanceImage(shared, true, DecodeImage(node.Get("LargeImage")));

			PopupToolBase popupBase = tool as PopupToolBase;
			if (popupBase != null)
				popupBase.DropDownArrowStyle = node.GetEnum<DropDownArrowStyle>("DropDownArrowStyle");

			PopupMenuTool popup = tool as PopupMenuTool;
			if (popup != null)
				popup.Settings.LabelDisplayStyle = node.GetEnum<LabelMenuDisplayStyle>("LabelDisplayStyle");

			PopupRibbonGroupTool groupTool = tool as PopupRibbonGroupTool;
			if (groupTool != null)
				groupTool.GroupKey = node.Get("GroupKey");

			ApplyInstance(tool, node);
			return tool;
		}

		private static void ApplyItems(UltraToolbarsManager manager, ToolsCollection tools, LayoutNode itemsNode)
		{
			if (itemsNode == null)
				return;

			foreach (LayoutNode item in itemsNode.Children)
			{
				ToolBase root = manager.Tools.GetTool(item.Get("Key"));
				ToolBase instance = root != null ? root.CloneTool(true) : CreateTool(item);

				ApplyInstance(instance, item);
				tools.InsertInternal(tools.Count, instance);
			}
		}

		private static void ApplyInstance(ToolBase tool, LayoutNode node)
		{
			InstanceProps props = tool.InstanceProps;
			props.Caption = node.Get("InstanceCaption");
			props.Visible = node.GetEnum<DefaultableBoolean>("Visible");
			props.IsFirstInGroup = node.GetBool("IsFirstInGroup", false);
			tool.StockItemState = node.GetBool("Stock", true);
			tool.CustomizedCaption = node.Get("CustomizedCaption");
			tool.RibbonCustomizedVisibility = node.GetEnum<DefaultableBoolean>("CustomizedVisibility");
			tool.RibbonCustomizedSmallImage = DecodeImage(node.Get("CustomizedSmallImage"));
			tool.RibbonCustomizedLargeImage = DecodeImage(node.Get("CustomizedLargeImage"));
			tool.RibbonCustomizedPreferredSize = node.GetEnum<RibbonToolSize>("CustomizedPreferredSize");
			tool.RibbonCustomizedMinimumSize = node.GetEnum<RibbonToolSize>("CustomizedMinimumSize");
		}

		#endregion // Apply

		#region Images

		private static object GetAppearanceImage(AppearancesHolder holder)
		{
			Appearance appearance = holder != null ? holder.Appearance as Appearance : null;
			return appearance != null ? appearance.Image : null;
		}

		private static void SetAppearanceImage(SharedProps shared, bool large, object image)
		{
			if (image == null)
				return;

			AppearancesHolder holder = large ? shared.AppearancesLarge : shared.AppearancesSmall;
			Appearance appearance = new Appearance();
			appearance.Image = image;
			holder.Appearance = appearance;
		}

		// Image values are image list keys (string), image list indexes (int) or images.
		private static string EncodeImage(object image)
		{
			if (image == null)
				return null;

			if (image is string)
				return "key:" + (string)image;

			if (image is int)
				return "index:" + ((int)image).ToString(CultureInfo.InvariantCulture);

			Image picture = image as Image;
			if (picture != null)
			{
				using (MemoryStream stream = new MemoryStream())
				{
					picture.Save(stream, ImageFormat.Png);
					return "png:" + Convert.ToBase64String(stream.ToArray());
				}
			}

			return null;
		}

		private static object DecodeImage(string value)
		{
			if (value == null)
				return null;

			if (value.StartsWith("key:", StringComparison.Ordinal))
				return value.Substring(4);

			if (value.StartsWith("index:", StringComparison.Ordinal))
				return int.Parse(value.Substring(6), CultureInfo.InvariantCulture);

			if (value.StartsWith("png:", StringComparison.Ordinal))
			{
				using (MemoryStream stream = new MemoryStream(Convert.FromBase64String(value.Substring(4))))
				using (Image image = Image.FromStream(stream))
					return new Bitmap(image);
			}

			return null;
		}

		#endregion // Images

		#region Binary and XML

		public static void WriteBinary(LayoutNode layout, Stream stream)
		{
			BinaryWriter writer = new BinaryWriter(stream, Encoding.UTF8);
			writer.Write(BinaryMagic);
			writer.Write(BinaryVersion);
			WriteNode(writer, layout);
			writer.Flush();
		}

		private static void WriteNode(BinaryWriter writer, LayoutNode node)
		{
			writer.Write(node.Name);
			writer.Write(node.Attributes.Count);
			foreach (KeyValuePair<string, string> pair in node.Attributes)
			{
				writer.Write(pair.Key);
				writer.Write(pair.Value);
			}

			writer.Write(node.Children.Count);
			foreach (LayoutNode child in node.Children)
				WriteNode(writer, child);
		}

		public static LayoutNode ReadBinary(Stream stream)
		{
			try
			{
				BinaryReader reader = new BinaryReader(stream, Encoding.UTF8);
				if (reader.ReadString() != BinaryMagic || reader.ReadInt32() != BinaryVersion)
					throw new InvalidDataException("The data is not a binary toolbars manager layout.");

				return ReadNode(reader);
			}
			catch (EndOfStreamException ex)
			{
				throw new InvalidDataException("The binary toolbars manager layout is incomplete.", ex);
			}
			catch (IOException ex)
			{
				throw new InvalidDataException("The data is not a binary toolbars manager layout.", ex);
			}
		}

		private static LayoutNode ReadNode(BinaryReader reader)
		{
			LayoutNode node = new LayoutNode(reader.ReadString());
			int attributes = reader.ReadInt32();
			for (int i = 0; i < attributes; i++)
				node.Attributes.Add(new KeyValuePair<string, string>(reader.ReadString(), reader.ReadString()));

			int children = reader.ReadInt32();
			if (attributes < 0 || children < 0)
				throw new InvalidDataException("The binary toolbars manager layout is damaged.");

			for (int i = 0; i < children; i++)
				node.Children.Add(ReadNode(reader));

			return node;
		}

		public static void WriteXml(LayoutNode layout, Stream stream)
		{
			XmlWriterSettings settings = new XmlWriterSettings();
			settings.Indent = true;
			settings.Encoding = new UTF8Encoding(false);

			using (XmlWriter writer = XmlWriter.Create(stream, settings))
				new XDocument(ToXml(layout)).Save(writer);
		}

		private static XElement ToXml(LayoutNode node)
		{
			XElement element = new XElement(node.Name);
			foreach (KeyValuePair<string, string> pair in node.Attributes)
				element.SetAttributeValue(pair.Key, pair.Value);

			foreach (LayoutNode child in node.Children)
				element.Add(ToXml(child));

			return element;
		}

		public static LayoutNode ReadXml(Stream stream)
		{
			XDocument document;
			try
			{
				document = XDocument.Load(stream);
			}
			catch (XmlException ex)
			{
				throw new InvalidDataException("The data is not an XML toolbars manager layout.", ex);
			}

			return FromXml(document.Root);
		}

		private static LayoutNode FromXml(XElement element)
		{
			LayoutNode node = new LayoutNode(element.Name.LocalName);
			foreach (XAttribute attribute in element.Attributes())
				node.Attributes.Add(new KeyValuePair<string, string>(attribute.Name.LocalName, attribute.Value));

			foreach (XElement child in element.Elements())
				node.Children.Add(FromXml(child));

			return node;
		}

		#endregion // Binary and XML
	}
}
