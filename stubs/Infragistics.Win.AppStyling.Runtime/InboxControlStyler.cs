// Stand-in for the vendor's styler of standard controls, written from the callers in src/. Not the vendor's code.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;

namespace Infragistics.Win.AppStyling.Runtime
{
	/// <summary>
	/// Whether app styling is applied to the standard controls.
	/// </summary>
	public enum ApplyAppStyling
	{
		Default = 0,
		ApplyStylingAttributes,
		DoNotApplyStyling
	}

	/// <summary>
	/// The styling settings of one standard control.
	/// </summary>
	public class InboxControlStyleSettings
	{
		private readonly DefaultableBoolean useAppStyling;

		/// <summary>
		/// Creates the settings.
		/// </summary>
		public InboxControlStyleSettings(DefaultableBoolean useAppStyling)
		{
			this.useAppStyling = useAppStyling;
		}

		/// <summary>Whether the control is styled.</summary>
		public DefaultableBoolean UseAppStyling
		{
			get { return this.useAppStyling; }
		}
	}

	/// <summary>
	/// Keeps the styling settings of standard controls (no style is applied by the stand-in).
	/// </summary>
	public class InboxControlStyler : Component, ISupportInitialize
	{
		private readonly Dictionary<Control, InboxControlStyleSettings> settings = new Dictionary<Control, InboxControlStyleSettings>();

		/// <summary>Creates the styler.</summary>
		public InboxControlStyler()
		{
		}

		/// <summary>Creates the styler in the container.</summary>
		public InboxControlStyler(IContainer container) : this()
		{
			if (container != null)
				container.Add(this);
		}

		/// <summary>Whether styling is applied.</summary>
		public ApplyAppStyling ApplyAppStyling { get; set; }

		/// <summary>The style library used by default.</summary>
		public string DefaultStyleLibraryName { get; set; }

		/// <summary>The style set used by default.</summary>
		public string DefaultStyleSetName { get; set; }

		/// <summary>Sets the settings of a control.</summary>
		public void SetStyleSettings(Control control, InboxControlStyleSettings styleSettings)
		{
			if (control != null)
				this.settings[control] = styleSettings;
		}

		/// <summary>The settings of a control, or null.</summary>
		public InboxControlStyleSettings GetStyleSettings(Control control)
		{
			InboxControlStyleSettings value;
			return control != null && this.settings.TryGetValue(control, out value) ? value : null;
		}

		/// <summary>Starts initialization.</summary>
		public void BeginInit()
		{
		}

		/// <summary>Ends initialization.</summary>
		public void EndInit()
		{
		}
	}
}
