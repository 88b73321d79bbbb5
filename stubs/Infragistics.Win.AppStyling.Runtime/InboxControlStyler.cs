// Stand-in for the vendor's styler of standard controls, written from the callers in src/. Not the vendor's code.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;

namespace Infragistics.Win.AppStyling.Runtime
{
	public enum ApplyAppStyling
	{
		Default = 0,
		ApplyStylingAttributes,
		DoNotApplyStyling
	}

	public class InboxControlStyleSettings
	{
		private readonly DefaultableBoolean useAppStyling;

		public InboxControlStyleSettings(DefaultableBoolean useAppStyling)
		{
			this.useAppStyling = useAppStyling;
		}

		public DefaultableBoolean UseAppStyling
		{
			get { return this.useAppStyling; }
		}
	}

	public class InboxControlStyler : Component, ISupportInitialize
	{
		private readonly Dictionary<Control, InboxControlStyleSettings> settings = new Dictionary<Control, InboxControlStyleSettings>();

		public InboxControlStyler()
		{
		}

		public InboxControlStyler(IContainer container) : this()
		{
			if (container != null)
				container.Add(this);
		}

		public ApplyAppStyling ApplyAppStyling { get; set; }

		public string DefaultStyleLibraryName { get; set; }

		public string DefaultStyleSetName { get; set; }

		public void SetStyleSettings(Control control, InboxControlStyleSettings styleSettings)
		{
			if (control != null)
				this.settings[control] = styleSettings;
		}

		public void BeginInit()
		{
		}

		public void EndInit()
		{
		}
	}
}
