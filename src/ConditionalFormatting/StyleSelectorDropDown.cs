using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Infragistics.Shared;
using Infragistics.Win;
using Infragistics.Win.Misc;

namespace Infragistics.Win.SupportDialogs.ConditionalFormatting
{
	/// <summary>
	/// The palette shown under a <see cref="StyleSelectorDropDownButton"/>: the 24 default styles, the recently used
	/// styles, "No style" and "Clear recent styles". Clicking an entry raises <see cref="SelectedStyleChanged"/>.
	/// </summary>
	internal class StyleSelectorDropDown : UserControl
	{
		#region Constants

		private const int Columns = 6;
		private const int SwatchWidth = 62;
		private const int SwatchHeight = 24;
		private const int Spacing = 4;
		private const int HeaderHeight = 18;

		#endregion // Constants

		#region Private Variables

		private StyleAppearancesManager manager;
		private StyleSelectorDropDownButton owner;
		private object selectedStyle;
		private object hotStyle;
		private Rectangle noStyleRect;
		private Rectangle clearRecentRect;
		private int recentHeaderTop;

		#endregion // Private Variables

		#region Delegates and events

		/// <summary>
		/// The handler of <see cref="SelectedStyleChanged"/>.
		/// </summary>
		public delegate void SelectedStyleChangedEventHandler( object sender, EventArgs e );

		/// <summary>
		/// Raised when the user picks a style or "No style".
		/// </summary>
		public event SelectedStyleChangedEventHandler SelectedStyleChanged;

		#endregion // Delegates and events

		#region Constructor

		/// <summary>
		/// Creates the palette over the styles of the given manager.
		/// </summary>
		internal StyleSelectorDropDown( StyleAppearancesManager manager )
		{
			this.manager = manager;
			this.InitializeComponent();
		}

		private void InitializeComponent()
		{
			this.SuspendLayout();

			int width = StyleSelectorDropDown.Columns * ( StyleSelectorDropDown.SwatchWidth + StyleSelectorDropDown.Spacing ) + StyleSelectorDropDown.Spacing;
			int rows = ( this.manager.NUMBEROFDEFAULTSTYLES + StyleSelectorDropDown.Columns - 1 ) / StyleSelectorDropDown.Columns;
			int rowHeight = StyleSelectorDropDown.SwatchHeight + StyleSelectorDropDown.Spacing;

			this.recentHeaderTop = StyleSelectorDropDown.HeaderHeight + rows * rowHeight + StyleSelectorDropDown.Spacing;
			int bottom = this.recentHeaderTop + StyleSelectorDropDown.HeaderHeight + rowHeight;

			this.noStyleRect = new Rectangle( StyleSelectorDropDown.Spacing, bottom, ( width - 3 * StyleSelectorDropDown.Spacing ) / 2, StyleSelectorDropDown.SwatchHeight );
			this.clearRecentRect = new Rectangle( this.noStyleRect.Right + StyleSelectorDropDown.Spacing, bottom, this.noStyleRect.Width, StyleSelectorDropDown.SwatchHeight );

			this.BackColor = SystemColors.Window;
			this.BorderStyle = BorderStyle.FixedSingle;
			this.DoubleBuffered = true;
			this.Name = "StyleSelectorDropDown";
			this.Size = new Size( width + 2, this.noStyleRect.Bottom + StyleSelectorDropDown.Spacing + 2 );

			this.ResumeLayout( false );
		}

		#endregion // Constructor

		#region Properties

		/// <summary>
		/// The button that opened the palette; it receives the picked style.
		/// </summary>
		public StyleSelectorDropDownButton Owner
		{
			get { return this.owner; }
			set { this.owner = value; }
		}

		/// <summary>
		/// The picked entry: null for "No style", a <see cref="DefaultStyle"/> or a recent style's <see cref="AppearanceBase"/>.
		/// </summary>
		public object SelectedStyle
		{
			get { return this.selectedStyle; }
		}

		#endregion // Properties

		#region Methods

		/// <summary>
		/// Picks an entry as a click on it does: null for "No style", a <see cref="DefaultStyle"/> or a recent appearance.
		/// </summary>
		internal void SelectStyle( object style )
		{
			this.selectedStyle = style;

			if ( this.SelectedStyleChanged != null )
				this.SelectedStyleChanged( this, EventArgs.Empty );

			this.ClosePopup();
		}

		/// <summary>
		/// Clears the recent styles, as the "Clear recent styles" entry does.
		/// </summary>
		internal void ClearRecentStyles()
		{
			this.manager.ClearAllRecentStyles();
			this.Invalidate();
		}

		/// <summary>
		/// Returns the rectangle of the swatch of a default style or of a recent style slot.
		/// </summary>
		internal Rectangle GetSwatchRectangle( int index, bool recent )
		{
			int column = index % StyleSelectorDropDown.Columns;
			int row = index / StyleSelectorDropDown.Columns;
			int top = recent ? this.recentHeaderTop + StyleSelectorDropDown.HeaderHeight : StyleSelectorDropDown.HeaderHeight;

			return new Rectangle(
				StyleSelectorDropDown.Spacing + column * ( StyleSelectorDropDown.SwatchWidth + StyleSelectorDropDown.Spacing ),
				top + row * ( StyleSelectorDropDown.SwatchHeight + StyleSelectorDropDown.Spacing ),
				StyleSelectorDropDown.SwatchWidth,
				StyleSelectorDropDown.SwatchHeight );
		}

		// The entry under a point: a DefaultStyle, a recent AppearanceBase, or this control's own rectangles' markers.
		private object HitTest( Point point, out bool noStyle, out bool clearRecent )
		{
			noStyle = this.noStyleRect.Contains( point );
			clearRecent = this.clearRecentRect.Contains( point );

			for ( int i = 0; i < this.manager.NUMBEROFDEFAULTSTYLES; i++ )
			{
				if ( this.GetSwatchRectangle( i, false ).Contains( point ) )
					return (DefaultStyle)i;
			}

			IList<AppearanceBase> recentAppearances = this.manager.GetRecentAppearances();
			for ( int i = 0; i < recentAppearances.Count; i++ )
			{
				if ( this.GetSwatchRectangle( i, true ).Contains( point ) && StyleSelectorDropDown.IsStyleSet( recentAppearances[i] ) )
					return recentAppearances[i];
			}

			return null;
		}

		private static bool IsStyleSet( AppearanceBase appearance )
		{
			return appearance != null && appearance.HavePropertiesBeenSet( AppearancePropFlags.AllRender );
		}

		private void ClosePopup()
		{
			UltraPopupControlContainer popup = this.owner != null ? this.owner.PopupItem as UltraPopupControlContainer : null;
			if ( popup != null && popup.IsDisplayed )
				popup.Close();
		}

		private void DrawSwatch( Graphics graphics, Rectangle rect, AppearanceBase appearance, bool hot )
		{
			if ( StyleSelectorDropDown.IsStyleSet( appearance ) )
			{
				AppearanceData appData = new AppearanceData();
				AppearancePropFlags flags = AppearancePropFlags.BackColor | AppearancePropFlags.ForeColor;
				appearance.MergeData( ref appData, ref flags );

				using ( SolidBrush back = new SolidBrush( appData.BackColor.IsEmpty ? SystemColors.Window : appData.BackColor ) )
					graphics.FillRectangle( back, rect );

				string fontName = this.manager.DefaultFontName ?? this.Font.Name;
				float fontSize = this.manager.DefaultFontSize ?? this.Font.Size;
				using ( Font font = new Font( fontName, Math.Min( fontSize, 9f ) ) )
				{
					TextRenderer.DrawText( graphics, SR.GetString( "ConditionalFormatting_StyleSample" ), font, rect,
						appData.ForeColor.IsEmpty ? SystemColors.WindowText : appData.ForeColor,
						TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter | TextFormatFlags.SingleLine );
				}
			}

			Rectangle border = new Rectangle( rect.X, rect.Y, rect.Width - 1, rect.Height - 1 );
			graphics.DrawRectangle( hot ? SystemPens.Highlight : SystemPens.ControlDark, border );
		}

		#endregion // Methods

		#region Overrides

		/// <summary>
		/// Paints the swatches.
		/// </summary>
		protected override void OnPaint( PaintEventArgs e )
		{
			base.OnPaint( e );

			Graphics graphics = e.Graphics;
			TextRenderer.DrawText( graphics, SR.GetString( "ConditionalFormatting_DefaultStyles" ), this.Font, new Point( StyleSelectorDropDown.Spacing, 2 ), SystemColors.GrayText );

			for ( int i = 0; i < this.manager.NUMBEROFDEFAULTSTYLES; i++ )
			{
				DefaultStyle style = (DefaultStyle)i;
				this.DrawSwatch( graphics, this.GetSwatchRectangle( i, false ), this.manager.GetDefaultAppearance( style ), object.Equals( this.hotStyle, style ) );
			}

			TextRenderer.DrawText( graphics, SR.GetString( "ConditionalFormatting_RecentStyles" ), this.Font, new Point( StyleSelectorDropDown.Spacing, this.recentHeaderTop + 2 ), SystemColors.GrayText );

			IList<AppearanceBase> recentAppearances = this.manager.GetRecentAppearances();
			for ( int i = 0; i < recentAppearances.Count; i++ )
				this.DrawSwatch( graphics, this.GetSwatchRectangle( i, true ), recentAppearances[i], this.hotStyle == recentAppearances[i] );

			ButtonRenderer.DrawButton( graphics, this.noStyleRect, SR.GetString( "ConditionalFormatting_NoStyle" ), this.Font, false, System.Windows.Forms.VisualStyles.PushButtonState.Normal );
			ButtonRenderer.DrawButton( graphics, this.clearRecentRect, SR.GetString( "ConditionalFormatting_ClearRecentStyles" ), this.Font, false, System.Windows.Forms.VisualStyles.PushButtonState.Normal );
		}

		/// <summary>
		/// Tracks the swatch under the pointer.
		/// </summary>
		protected override void OnMouseMove( MouseEventArgs e )
		{
			base.OnMouseMove( e );

			bool noStyle, clearRecent;
			object hot = this.HitTest( e.Location, out noStyle, out clearRecent );
			if ( !object.Equals( hot, this.hotStyle ) )
			{
				this.hotStyle = hot;
				this.Invalidate();
			}
		}

		/// <summary>
		/// Picks the entry under the pointer.
		/// </summary>
		protected override void OnMouseClick( MouseEventArgs e )
		{
			base.OnMouseClick( e );

			if ( e.Button != MouseButtons.Left )
				return;

			bool noStyle, clearRecent;
			object style = this.HitTest( e.Location, out noStyle, out clearRecent );

			if ( clearRecent )
				this.ClearRecentStyles();
			else if ( noStyle || style != null )
				this.SelectStyle( style );
		}

		/// <summary>
		/// Closes the palette on Esc.
		/// </summary>
		protected override bool ProcessDialogKey( Keys keyData )
		{
			if ( keyData == Keys.Escape )
			{
				this.ClosePopup();
				return true;
			}

			return base.ProcessDialogKey( keyData );
		}

		/// <summary>
		/// Shows the current recent styles each time the palette is shown.
		/// </summary>
		protected override void OnVisibleChanged( EventArgs e )
		{
			base.OnVisibleChanged( e );
			this.hotStyle = null;
			this.Invalidate();
		}

		#endregion // Overrides
	}
}
