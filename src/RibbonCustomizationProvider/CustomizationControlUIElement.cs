namespace Infragistics.Win.SupportDialogs.RibbonCustomizationProvider
{
	/// <summary>
	/// The main UI element of a <see cref="CustomizationControlBase"/>; its back colour comes from the control
	/// and the app styling role.
	/// </summary>
	public class CustomizationControlUIElement : ControlUIElementBase
	{
		#region Member Variables

		private readonly CustomizationControlBase customizationControl;

		#endregion // Member Variables

		#region Constructor

		/// <summary>
		/// Initializes a new element for the given control.
		/// </summary>
		public CustomizationControlUIElement(CustomizationControlBase control)
			: base(control, control)
		{
			this.customizationControl = control;
		}

		#endregion // Constructor

		#region InitAppearance

		/// <summary>
		/// Resolves the appearance of the control's background.
		/// </summary>
		protected override void InitAppearance(ref AppearanceData appearance, ref AppearancePropFlags requestedProps)
		{
			this.customizationControl.ResolveAppearance(ref appearance, ref requestedProps);
		}

		#endregion // InitAppearance
	}
}
