/*
 * Property editors that open a modal dialog to edit check box or radio button glyph info. The base
 * class fetches the editor service from the provider, loads a designer style library at most once,
 * and shows a GlyphInfoEditorForm set up with the subclass's GlyphType. It returns the dialog's
 * GlyphInfo on OK and the original value otherwise.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing.Design;
using System.Windows.Forms.Design;
using Infragistics.Win.AppStyling;
using System.Reflection;
using System.IO;

namespace Infragistics.Win.SupportDialogs.Glyphs.Design
{
	/// <summary>
	/// A base class for glyph info editors.
	/// </summary>
    public abstract class GlyphInfoUITypeEditorBase : UITypeEditor
    {
        /// <summary>
        /// Shared by every instance and subclass. It is set after the first attempt even if nothing
        /// was loaded, so the check is never repeated.
        /// </summary>
        private static bool styleLibraryAlreadyLoaded = false;

        /// <summary>
        /// Passed to the dialog to choose which glyph kind is edited.
        /// </summary>
        public abstract GlyphType GlyphType { get; }

        public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
        {
            return UITypeEditorEditStyle.Modal;
        }

        public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
        {
            // Without a provider or editor service, the value is returned unchanged.
            if (null != provider)
            {
                IWindowsFormsEditorService EditorService = provider.GetService(typeof(IWindowsFormsEditorService)) as IWindowsFormsEditorService;

                if (null != EditorService)
                {
                    this.VerifyLoadStyleLibrary(provider);
                    // A value that is not a GlyphInfoBase reaches the form as null.
                    GlyphInfoEditorForm editForm = new GlyphInfoEditorForm(this.GlyphType, value as GlyphInfoBase);
                    if (EditorService.ShowDialog(editForm) == System.Windows.Forms.DialogResult.OK)
                    {
                        value = editForm.GlyphInfo;
                    }

                    // The form is disposed only after its GlyphInfo has been read.
                    editForm.Dispose();
                }
            }

            return value;
        }

        private void VerifyLoadStyleLibrary(IServiceProvider provider)
        {
            if (GlyphInfoUITypeEditorBase.styleLibraryAlreadyLoaded)
                return;

            try 
            {
                // Outside design mode nothing is loaded, but the finally block still marks the
                // load as done.
                bool isDesignMode = this.GetIsDesignMode(provider);

                if (isDesignMode)
                {
                    // Load the designer style library
                    Assembly thisAssembly = this.GetType().Assembly;

                    string resourcePath = "Infragistics.Win.SupportDialogs.Style_Libraries.DesignerStyleLibrary.isl";
                    // Any exception from finding or loading the resource is caught and ignored,
                    // and the dialog still opens.
                    using (Stream stream = thisAssembly.GetManifestResourceStream(resourcePath))
                    {
                        // Load the stream / library
                        Infragistics.Win.AppStyling.StyleManager.Load(stream, true, "InfragisticsDesignerStyleLibrary");
                    }
                }
            } 
            catch { } 
            finally 
            {
                GlyphInfoUITypeEditorBase.styleLibraryAlreadyLoaded = true;
            }
        }

        private bool GetIsDesignMode(IServiceProvider provider)
        {
            // A site's DesignMode flag decides first. Without a site, a designer host counts as
            // design mode, and with neither the result is false.
            ISite site = provider.GetService(typeof(ISite)) as ISite;

            if (site != null)
                return site.DesignMode;

            IDesignerHost host = provider.GetService(typeof(IDesignerHost)) as IDesignerHost;

            if (host != null)
                return true;

            return false;				
        }
    }

    /// <summary>
    ///	Supports editing check box glyph info.
    /// </summary>
    public class CheckBoxGlyphInfoUITypeEditor : GlyphInfoUITypeEditorBase
    {
        public override GlyphType GlyphType
        {
            // Fixes the dialog to check box glyphs.
            get { return GlyphType.CheckBox; }
        }
    }

    /// <summary>
    ///	Supports editing radio button glyph info.
    /// </summary>
    public class RadioButtonGlyphInfoUITypeEditor : GlyphInfoUITypeEditorBase
    {
        public override GlyphType GlyphType
        {
            // Fixes the dialog to radio button glyphs.
            get { return GlyphType.RadioButton; }
        }
    }
}
