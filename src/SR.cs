using System;
using System.Globalization;
using System.Resources;

namespace Infragistics.Shared
{
	/// <summary>
	/// Gives the user-visible strings of the support dialogs, read from Strings.resx.
	/// </summary>
	internal static class SR
	{
		private static readonly ResourceManager resourceManager = new ResourceManager("Infragistics.Win.SupportDialogs.Strings", typeof(SR).Assembly);

		/// <summary>
		/// Returns the string stored under the given name.
		/// </summary>
		internal static string GetString(string name)
		{
			string value = SR.resourceManager.GetString(name, CultureInfo.CurrentUICulture);
			return value ?? name;
		}

		/// <summary>
		/// Returns the string stored under the given name, formatted with the given arguments.
		/// </summary>
		internal static string GetString(string name, params object[] args)
		{
			return string.Format(CultureInfo.CurrentCulture, SR.GetString(name), args);
		}
	}
}
