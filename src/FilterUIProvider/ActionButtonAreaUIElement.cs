using System;
using System.Drawing;
using Infragistics.Win;
using Infragistics.Win.AppStyling;

namespace Infragistics.Win.SupportDialogs.FilterUIProvider
{
	/// <summary>
	/// The area at the bottom of the filter menu with the 'OK' and 'Cancel' buttons.
	/// </summary>
	public class ActionButtonAreaUIElement : UIElement
	{
		#region Private Members

		private const int ButtonWidth = 75;
		private const int ButtonHeight = 23;
		private const int ButtonSpacing = 6;

		private UltraGridFilterUIProvider provider;

		#endregion // Private Members

		#region Constructor

		/// <summary>
		/// Creates the button area of the given provider's menu.
		/// </summary>
		/// <param name="provider">The provider whose menu shows the area.</param>
		/// <param name="parentElement">The menu item element that holds the area.</param>
		/// <param name="menuItemContext">The context of the menu item (not needed by the area).</param>
		public ActionButtonAreaUIElement(UltraGridFilterUIProvider provider, UIElement parentElement, object menuItemContext)
			: base(parentElement)
		{
			this.provider = provider;
		}

		#endregion // Constructor

		#region Properties

		/// <summary>
		/// Returns the provider whose menu shows the area.
		/// </summary>
		public UltraGridFilterUIProvider Provider
		{
			get { return this.provider; }
		}

		#endregion // Properties

		#region PositionChildElements

		/// <summary>
		/// Places the 'OK' and 'Cancel' buttons at the right of the area, 'Cancel' last.
		/// </summary>
		protected override void PositionChildElements()
		{
			ActionButtonUIElement okButton = ExtractButton(this.ChildElements, ActionButtonType.Ok);
			ActionButtonUIElement cancelButton = ExtractButton(this.ChildElements, ActionButtonType.Cancel);

			this.ChildElements.Clear();

			if (okButton == null)
				okButton = new ActionButtonUIElement(this, ActionButtonType.Ok);

			if (cancelButton == null)
				cancelButton = new ActionButtonUIElement(this, ActionButtonType.Cancel);

			Rectangle rect = this.Rect;
			int height = Math.Min(ButtonHeight, rect.Height);
			int top = rect.Top + (rect.Height - height) / 2;
			Rectangle cancelRect = new Rectangle(rect.Right - ButtonSpacing - ButtonWidth, top, ButtonWidth, height);
			Rectangle okRect = new Rectangle(cancelRect.Left - ButtonSpacing - ButtonWidth, top, ButtonWidth, height);

			okButton.Rect = okRect;
			cancelButton.Rect = cancelRect;
			this.ChildElements.Add(okButton);
			this.ChildElements.Add(cancelButton);
		}

		private static ActionButtonUIElement ExtractButton(UIElementsCollection elements, ActionButtonType buttonType)
		{
			foreach (UIElement element in elements)
			{
				ActionButtonUIElement button = element as ActionButtonUIElement;

				if (button != null && button.ButtonType == buttonType)
					return button;
			}

			return null;
		}

		#endregion // PositionChildElements

		#region ActionButtonUIElement

		/// <summary>
		/// The 'OK' or 'Cancel' button of the button area.
		/// </summary>
		public class ActionButtonUIElement : ImageAndTextButtonExUIElement
		{
			private ActionButtonType buttonType;

			/// <summary>
			/// Creates the button of the given type in the given area.
			/// </summary>
			public ActionButtonUIElement(ActionButtonAreaUIElement parent, ActionButtonType buttonType)
				: base(parent)
			{
				this.buttonType = buttonType;
				this.ImageAndTextElement.TextHAlign = HAlign.Center;
				this.ImageAndTextElement.TextVAlign = VAlign.Middle;
				this.ImageAndTextElement.Text = buttonType == ActionButtonType.Ok
					? Infragistics.Shared.SR.GetString("Dialog_Button_OK")
					: Infragistics.Shared.SR.GetString("Dialog_Button_Cancel");
			}

			/// <summary>
			/// Returns whether this is the 'OK' or the 'Cancel' button.
			/// </summary>
			public ActionButtonType ButtonType
			{
				get { return this.buttonType; }
			}

			private UltraGridFilterUIProvider Provider
			{
				get { return ((ActionButtonAreaUIElement)this.Parent).Provider; }
			}

			/// <summary>
			/// Returns whether the button can be clicked: 'OK' only while a value is ticked.
			/// </summary>
			public bool IsButtonEnabled
			{
				get { return this.buttonType == ActionButtonType.Cancel || this.Provider.IsOkButtonEnabled; }
			}

			/// <summary>
			/// Draws the focus rectangle on the button the keyboard acts on.
			/// </summary>
			protected override bool DrawsFocusRect
			{
				get { return this.Provider.ActiveButton == this.buttonType && this.IsButtonEnabled; }
			}

			/// <summary>
			/// Resolves the appearance from the provider's button settings and app style; a disabled 'OK' is grey.
			/// </summary>
			protected override void InitAppearance(ref AppearanceData appearance, ref AppearancePropFlags requestedProps)
			{
				if (!this.IsButtonEnabled && (requestedProps & AppearancePropFlags.ForeColor) != 0)
				{
					appearance.ForeColor = SystemColors.GrayText;
					requestedProps &= ~AppearancePropFlags.ForeColor;
				}

				UIElementButtonState state = this.IsButtonEnabled ? this.ButtonState : UIElementButtonState.Normal;
				this.Provider.ResolveButtonAppearance(state, this.buttonType, ref appearance, ref requestedProps, this.UIRole);
				base.InitAppearance(ref appearance, ref requestedProps);
			}

			/// <summary>
			/// Returns the app-styling role of the button area.
			/// </summary>
			public override UIRole UIRole
			{
				get { return StyleUtils.GetRole(this.Provider, StyleUtils.Role.FilterProviderActionButtonArea); }
			}

			/// <summary>
			/// 'OK' applies the ticked values and closes the menu; 'Cancel' closes it without a change.
			/// </summary>
			protected override void OnClick()
			{
				base.OnClick();

				if (!this.IsButtonEnabled)
					return;

				this.Provider.ActiveButton = this.buttonType;
				this.Provider.Close(this.buttonType == ActionButtonType.Ok);
			}
		}

		#endregion // ActionButtonUIElement
	}
}
