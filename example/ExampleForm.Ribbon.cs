using System;
using System.ComponentModel;
using Infragistics.Win.SupportDialogs.RibbonCustomizationProvider;
using Infragistics.Win.UltraWinToolbars;

namespace Example
{
	internal partial class ExampleForm
	{
		private UltraToolbarsManager toolbarsManager;

		/// <summary>
		/// The host's part of the ribbon customization: a toolbars manager with a small ribbon and quick access
		/// toolbar, and the provider it would call from its "Customize..." commands.
		/// </summary>
		partial void AddRibbonPart()
		{
			this.toolbarsManager = new UltraToolbarsManager(new Container());
			this.toolbarsManager.BeginInit();
			this.toolbarsManager.Ribbon.Visible = true;

			this.toolbarsManager.Tools.AddRange(new ToolBase[]
			{
				ExampleForm.CreateButton("Paste", "Paste"),
				ExampleForm.CreateButton("Cut", "Cut"),
				ExampleForm.CreateButton("Copy", "Copy"),
				ExampleForm.CreateButton("Bold", "Bold"),
				ExampleForm.CreateButton("Italic", "Italic"),
				ExampleForm.CreateButton("Picture", "Picture"),
				ExampleForm.CreateButton("Table", "Table"),
				ExampleForm.CreateButton("Save", "Save"),
				ExampleForm.CreateButton("Undo", "Undo"),
			});

			RibbonTab home = this.toolbarsManager.Ribbon.Tabs.Add("Home", "Home");
			home.Groups.Add("Clipboard", "Clipboard").Tools.AddTools(new string[] { "Paste", "Cut", "Copy" });
			home.Groups.Add("Font", "Font").Tools.AddTools(new string[] { "Bold", "Italic" });

			RibbonTab insert = this.toolbarsManager.Ribbon.Tabs.Add("Insert", "Insert");
			insert.Groups.Add("Illustrations", "Illustrations").Tools.AddTools(new string[] { "Picture", "Table" });

			this.toolbarsManager.Ribbon.QuickAccessToolbar.Tools.AddTools(new string[] { "Save", "Undo" });
			this.toolbarsManager.DockWithinContainer = this;
			this.toolbarsManager.EndInit();

			this.AddButton("Customize the ribbon...", this.OnCustomizeRibbon);

			this.CreateRibbonCustomizationProvider();
		}

		private void OnCustomizeRibbon(object sender, EventArgs e)
		{
			this.CreateRibbonCustomizationProvider();
		}

		// The provider validates its licence; without one it refuses, and the example says so.
		private void CreateRibbonCustomizationProvider()
		{
			try
			{
				UltraRibbonCustomizationProvider provider = new UltraRibbonCustomizationProvider();
				this.ShowMessage("The ribbon customization provider was created.");
				provider.Dispose();
			}
			catch (LicenseException exception)
			{
				this.ShowMessage("Ribbon customization: " + exception.Message);
			}
		}

		private static ButtonTool CreateButton(string key, string caption)
		{
			ButtonTool tool = new ButtonTool(key);
			tool.SharedProps.Caption = caption;
			return tool;
		}
	}
}
