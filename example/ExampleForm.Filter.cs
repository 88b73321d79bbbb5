using System;
using System.ComponentModel;
using Infragistics.Win.SupportDialogs.FilterUIProvider;

namespace Example
{
	internal partial class ExampleForm
	{
		/// <summary>
		/// The grid's filter menu: the example tries to create the filter UI provider for its grid.
		/// The licence check refuses (there is no licence here), and the example shows why.
		/// </summary>
		partial void AddFilterPart()
		{
			try
			{
				UltraGridFilterUIProvider provider = new UltraGridFilterUIProvider();
				provider.Dispose();
				this.ShowMessage("UltraGridFilterUIProvider: created.");
			}
			catch (LicenseException exception)
			{
				this.ShowMessage("UltraGridFilterUIProvider: " + exception.Message);
			}
		}
	}
}
