using System;
using System.Drawing;
using System.Windows.Forms;
using Infragistics.Shared;
using Infragistics.Win;
using Infragistics.Win.Misc;

namespace Infragistics.Win.SupportDialogs.ConditionalFormatting
{
	/// <summary>
	/// The drop-down button of a root condition row: shows the condition's style as a sample and opens the
	/// <see cref="StyleSelectorDropDown"/> palette of the <see cref="StyleAppearancesManager"/>.
	/// </summary>
	internal class StyleSelectorDropDownButton : UltraDropDownButton
	{
		#region Constants

		private const int ArrowWidth = 16;

		#endregion // Constants

		#region Private Variables

		private StyleAppearancesManager manager;
		private Appearance selectedStyle;

		#endregion // Private Variables

		#region Events

		/// <summary>
		/// Raised when the user picks a style or resets it.
		/// </summary>
		internal event EventHandler SelectedStyleChanged;

		#endregion // Events

		#region Constructor

		/// <summary>
		/// Creates the button over the styles of the given manager.
		/// </summary>
		internal StyleSelectorDropDownButton( StyleAppearancesManager manager )
		{
			this.manager = manager;
			this.Text = string.Empty;
			this.Size = new Size( 96, 22 );
		}

		#endregion // Constructor

		#region Properties

		/// <summary>
		/// The picked style (a copy of the default or recent style), or null for no style. Picking a style also makes
		/// it the most recent style.
		/// </summary>
		internal AppearanceBase SelectedStyle
		{
			get { return this.selectedStyle; }
			set
			{
				if ( value == null )
				{
					this.ResetSelectedStyle();
					return;
				}

				this.selectedStyle = StyleSelectorDropDownButton.CopyStyle( value );

				if ( this.manager != null )
					this.manager.AddRecentAppearance( StyleSelectorDropDownButton.CopyStyle( value ) );

				this.OnSelectedStyleChanged();
			}
		}

		#endregion // Properties

		#region Methods

		/// <summary>
		/// Shows a style without making it a recent style (the style a condition already has).
		/// </summary>
		internal void InitializeSelectedStyle( Appearance appearance )
		{
			this.selectedStyle = appearance;
			this.Invalidate();
		}

		/// <summary>
		/// Clears the style: the condition changes no appearance.
		/// </summary>
		internal void ResetSelectedStyle()
		{
			this.selectedStyle = null;
			this.OnSelectedStyleChanged();
		}

		/// <summary>
		/// Returns a copy of a style, so that the condition and the palette do not share one appearance.
		/// </summary>
		internal static Appearance CopyStyle( AppearanceBase source )
		{
			Appearance copy = new Appearance();
			copy.CopyFrom( source );
			return copy;
		}

		private void HookupDropDown()
		{
			if ( this.manager != null )
				this.manager.HookupDropDown( this );
		}

		private void OnSelectedStyleChanged()
		{
			this.Invalidate();

			if ( this.SelectedStyleChanged != null )
				this.SelectedStyleChanged( this, EventArgs.Empty );
		}

		#endregion // Methods

		#region Overrides

		/// <summary>
		/// Attaches the shared palette to this button before it drops down.
		/// </summary>
		protected override void OnMouseDown( MouseEventArgs e )
		{
			this.HookupDropDown();
			base.OnMouseDown( e );
		}

		/// <summary>
		/// Attaches the shared palette to this button when it is focused from the keyboard.
		/// </summary>
		protected override void OnEnter( EventArgs e )
		{
			this.HookupDropDown();
			base.OnEnter( e );
		}

		/// <summary>
		/// Draws the sample of the style over the button's face.
		/// </summary>
		protected override void OnPaint( PaintEventArgs e )
		{
			base.OnPaint( e );

			Rectangle rect = new Rectangle( 3, 3, Math.Max( 0, this.Width - StyleSelectorDropDownButton.ArrowWidth - 6 ), Math.Max( 0, this.Height - 6 ) );
			AppearanceData appData = new AppearanceData();
			if ( this.selectedStyle != null )
			{
				AppearancePropFlags flags = AppearancePropFlags.BackColor | AppearancePropFlags.ForeColor;
				this.selectedStyle.MergeData( ref appData, ref flags );
			}

			using ( SolidBrush brush = new SolidBrush( appData.BackColor.IsEmpty ? SystemColors.Window : appData.BackColor ) )
				e.Graphics.FillRectangle( brush, rect );

			string text = SR.GetString( this.selectedStyle != null ? "ConditionalFormatting_StyleSample" : "ConditionalFormatting_NoStyle" );
			TextRenderer.DrawText( e.Graphics, text, this.Font, rect, appData.ForeColor.IsEmpty ? SystemColors.WindowText : appData.ForeColor,
				TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter | TextFormatFlags.SingleLine | TextFormatFlags.EndEllipsis );
			e.Graphics.DrawRectangle( SystemPens.ControlDark, rect.X, rect.Y, Math.Max( 0, rect.Width - 1 ), Math.Max( 0, rect.Height - 1 ) );

			int x = this.Width - StyleSelectorDropDownButton.ArrowWidth / 2 - 3;
			int y = this.Height / 2;
			e.Graphics.FillPolygon( SystemBrushes.ControlText, new Point[] { new Point( x - 4, y - 2 ), new Point( x + 4, y - 2 ), new Point( x, y + 2 ) } );
		}

		/// <summary>
		/// Detaches the shared palette.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if ( disposing && this.manager != null && this.PopupItem != null )
				this.manager.UnhookDropDown( this );

			base.Dispose( disposing );
		}

		#endregion // Overrides
	}
}
