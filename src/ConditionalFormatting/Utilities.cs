using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace Infragistics.Win.SupportDialogs.ConditionalFormatting
{
	/// <summary>
	/// Helpers of the conditional formatting dialog: its glyphs and the message filter used while a row is dragged.
	/// </summary>
	internal static class Utilities
	{
		#region Constants

		private const int ImageSize = 16;

		#endregion // Constants

		#region CanAssert

		/// <summary>
		/// Returns whether the code runs with full trust, so that a security permission can be asserted.
		/// </summary>
		internal static bool CanAssert
		{
			get { return AppDomain.CurrentDomain.IsFullyTrusted; }
		}

		#endregion // CanAssert

		#region AddMessageFilter / RemoveMessageFilter

		/// <summary>
		/// Adds a message filter to the application's message pump.
		/// </summary>
		internal static void AddMessageFilter( IMessageFilter filter )
		{
			Application.AddMessageFilter( filter );
		}

		/// <summary>
		/// Removes a message filter from the application's message pump.
		/// </summary>
		internal static void RemoveMessageFilter( IMessageFilter filter )
		{
			Application.RemoveMessageFilter( filter );
		}

		#endregion // AddMessageFilter / RemoveMessageFilter

		#region GetColorizedImage

		/// <summary>
		/// Draws the glyph of the given kind in the given color on a new transparent 16 x 16 bitmap.
		/// The caller owns the returned image.
		/// </summary>
		internal static Image GetColorizedImage( ColorizedImage image, Color foreColor )
		{
			if ( foreColor.IsEmpty )
				foreColor = Control.DefaultForeColor;

			Bitmap bitmap = new Bitmap( Utilities.ImageSize, Utilities.ImageSize );

			using ( Graphics graphics = Graphics.FromImage( bitmap ) )
			using ( Pen pen = new Pen( foreColor, 2f ) )
			using ( SolidBrush brush = new SolidBrush( foreColor ) )
			{
				graphics.Clear( Color.Transparent );
				graphics.SmoothingMode = SmoothingMode.AntiAlias;

				switch ( image )
				{
					case ColorizedImage.AddCondition:
						graphics.DrawLine( pen, 8, 3, 8, 13 );
						graphics.DrawLine( pen, 3, 8, 13, 8 );
						break;
					case ColorizedImage.AddConditionGroup:
						graphics.FillRectangle( brush, 1, 2, 8, 3 );
						graphics.FillRectangle( brush, 4, 7, 5, 3 );
						graphics.FillRectangle( brush, 4, 12, 5, 3 );
						graphics.DrawLine( pen, 13, 8, 13, 14 );
						graphics.DrawLine( pen, 10, 11, 16, 11 );
						break;
					case ColorizedImage.RemoveCondition:
						graphics.DrawLine( pen, 4, 4, 12, 12 );
						graphics.DrawLine( pen, 12, 4, 4, 12 );
						break;
					case ColorizedImage.MoveUp:
						graphics.FillPolygon( brush, new Point[] { new Point( 8, 2 ), new Point( 14, 9 ), new Point( 2, 9 ) } );
						graphics.FillRectangle( brush, 6, 9, 4, 5 );
						break;
					case ColorizedImage.MoveDown:
						graphics.FillPolygon( brush, new Point[] { new Point( 8, 14 ), new Point( 14, 7 ), new Point( 2, 7 ) } );
						graphics.FillRectangle( brush, 6, 2, 4, 5 );
						break;
					case ColorizedImage.FormulaBuilder:
						using ( Font font = new Font( FontFamily.GenericSerif, 8f, FontStyle.Italic | FontStyle.Bold, GraphicsUnit.Point ) )
						{
							graphics.DrawString( "fx", font, brush, -1, 1 );
						}
						break;
					case ColorizedImage.DragHandle:
						for ( int y = 2; y < 15; y += 4 )
						{
							graphics.FillRectangle( brush, 4, y, 2, 2 );
							graphics.FillRectangle( brush, 9, y, 2, 2 );
						}
						break;
					case ColorizedImage.ShowConditions:
						graphics.FillPolygon( brush, new Point[] { new Point( 5, 3 ), new Point( 11, 8 ), new Point( 5, 13 ) } );
						break;
					case ColorizedImage.HideConditions:
						graphics.FillPolygon( brush, new Point[] { new Point( 3, 5 ), new Point( 13, 5 ), new Point( 8, 11 ) } );
						break;
				}
			}

			return bitmap;
		}

		#endregion // GetColorizedImage
	}
}
