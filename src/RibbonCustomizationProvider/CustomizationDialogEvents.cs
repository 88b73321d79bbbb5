using System;
using System.ComponentModel;
using System.Windows.Forms;
using Infragistics.Win.UltraWinToolbars;

namespace Infragistics.Win.SupportDialogs.RibbonCustomizationProvider
{
	#region BeforeCustomizationDialogDisplayed

	/// <summary>
	/// Handles the <see cref="UltraRibbonCustomizationProvider.BeforeCustomizationDialogDisplayed"/> event.
	/// </summary>
	public delegate void BeforeCustomizationDialogDisplayedEventHandler(object sender, BeforeCustomizationDialogDisplayedEventArgs e);

	/// <summary>
	/// The data of the <see cref="UltraRibbonCustomizationProvider.BeforeCustomizationDialogDisplayed"/> event:
	/// the dialog about to be shown, which the handler may change, or cancel the showing.
	/// </summary>
	public class BeforeCustomizationDialogDisplayedEventArgs : CancelEventArgs
	{
		private readonly RibbonCustomizationType customizationType;
		private readonly RibbonCustomizationDialog dialog;

		/// <summary>
		/// Initializes a new instance for the given kind of customization and dialog.
		/// </summary>
		public BeforeCustomizationDialogDisplayedEventArgs(RibbonCustomizationType customizationType, RibbonCustomizationDialog dialog)
		{
			this.customizationType = customizationType;
			this.dialog = dialog;
		}

		/// <summary>
		/// Gets what the toolbars manager asked to customize (the ribbon or the quick access toolbar).
		/// </summary>
		public RibbonCustomizationType CustomizationType
		{
			get { return this.customizationType; }
		}

		/// <summary>
		/// Gets the dialog that will be shown.
		/// </summary>
		public RibbonCustomizationDialog Dialog
		{
			get { return this.dialog; }
		}
	}

	#endregion // BeforeCustomizationDialogDisplayed

	#region AfterCustomizationDialogClosed

	/// <summary>
	/// Handles the <see cref="UltraRibbonCustomizationProvider.AfterCustomizationDialogClosed"/> event.
	/// </summary>
	public delegate void AfterCustomizationDialogClosedEventHandler(object sender, AfterCustomizationDialogClosedEventArgs e);

	/// <summary>
	/// The data of the <see cref="UltraRibbonCustomizationProvider.AfterCustomizationDialogClosed"/> event: how the
	/// dialog was closed. The handler may change the result returned to the toolbars manager.
	/// </summary>
	public class AfterCustomizationDialogClosedEventArgs : EventArgs
	{
		private DialogResult dialogResult;

		/// <summary>
		/// Initializes a new instance with the result of the dialog.
		/// </summary>
		public AfterCustomizationDialogClosedEventArgs(DialogResult dialogResult)
		{
			this.dialogResult = dialogResult;
		}

		/// <summary>
		/// Gets or sets the result returned to the toolbars manager.
		/// </summary>
		public DialogResult DialogResult
		{
			get { return this.dialogResult; }
			set { this.dialogResult = value; }
		}
	}

	#endregion // AfterCustomizationDialogClosed
}
