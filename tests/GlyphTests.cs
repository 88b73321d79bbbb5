using System;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using Infragistics.Win;
using Infragistics.Win.AppStyling;
using Infragistics.Win.SupportDialogs.Glyphs.Design;
using Xunit;

namespace SupportDialogs.Tests
{
	public class GlyphTests
	{
		/// <summary>
		/// Supplies the editor service as the property grid does; shows the dialog and lets the user pick a glyph.
		/// </summary>
		private class EditorHost : IServiceProvider, IWindowsFormsEditorService, ISite
		{
			public string Pick;
			public bool PressOK = true;
			public bool DesignMode { get; set; }
			public bool HasSite;

			public object GetService(Type serviceType)
			{
				if (serviceType == typeof(IWindowsFormsEditorService))
					return this;
				if (serviceType == typeof(ISite) && this.HasSite)
					return this;
				return null;
			}

			public DialogResult ShowDialog(Form dialog)
			{
				dialog.Shown += delegate
				{
					ListBox list = dialog.Controls.OfType<ListBox>().Single();
					list.SelectedItem = list.Items.Cast<GlyphInfoBase>().First(g => g.Name == this.Pick);
					((Button)(this.PressOK ? dialog.AcceptButton : dialog.CancelButton)).PerformClick();
				};
				return dialog.ShowDialog();
			}

			public void CloseDropDown() { }
			public void DropDownControl(Control control) { }
			public IComponent Component { get { return null; } }
			public IContainer Container { get { return null; } }
			public string Name { get; set; }
		}

		[Fact]
		public void G1_CheckBoxGlyphEditor_OkReturnsChosenGlyph_CancelKeepsOld()
		{
			CheckBoxGlyphInfoUITypeEditor editor = new CheckBoxGlyphInfoUITypeEditor();

			object value = editor.EditValue(null, new EditorHost { Pick = "Flat" }, CheckBoxGlyphInfo.Standard);
			Assert.Same(CheckBoxGlyphInfo.Flat, value);

			value = editor.EditValue(null, new EditorHost { Pick = "Standard", PressOK = false }, CheckBoxGlyphInfo.Flat);
			Assert.Same(CheckBoxGlyphInfo.Flat, value);
		}

		[Fact]
		public void G2_RadioButtonGlyphEditor_OffersRadioGlyphs()
		{
			object value = new RadioButtonGlyphInfoUITypeEditor().EditValue(null, new EditorHost { Pick = "Flat" }, null);
			Assert.Same(RadioButtonGlyphInfo.Flat, value);
		}

		[Fact]
		public void G3_DesignerStyleLibrary_LoadedOnlyInDesignMode()
		{
			FieldInfo loaded = typeof(GlyphInfoUITypeEditorBase).GetField("styleLibraryAlreadyLoaded", BindingFlags.NonPublic | BindingFlags.Static);
			CheckBoxGlyphInfoUITypeEditor editor = new CheckBoxGlyphInfoUITypeEditor();

			loaded.SetValue(null, false);
			editor.EditValue(null, new EditorHost { Pick = "Flat", HasSite = true, DesignMode = false }, null);
			Assert.False(StyleManager.IsLibraryLoaded("InfragisticsDesignerStyleLibrary"));

			loaded.SetValue(null, false);
			editor.EditValue(null, new EditorHost { Pick = "Flat", HasSite = true, DesignMode = true }, null);
			Assert.True(StyleManager.IsLibraryLoaded("InfragisticsDesignerStyleLibrary"));
		}
	}
}
