using System.Drawing;
using System.Windows.Forms;
using Infragistics.Win.AppStyling;

namespace Infragistics.Win.SupportDialogs.RibbonCustomizationProvider
{
	/// <summary>
	/// The grab handle at the left of a movable node of the ribbon layout tree: two columns of dots that show
	/// the node can be dragged to another place.
	/// </summary>
	internal class GrabHandleUIElement : UIElement
	{
		#region Constants

		private const int DOT_SIZE = 2;
		private const int DOT_SPACING = 4;

		#endregion // Constants

		#region Member Variables

		private readonly RibbonItemTreeNodeBase node;

		#endregion // Member Variables

		#region Constructor

		internal GrabHandleUIElement(UIElement parent, RibbonItemTreeNodeBase node)
			: base(parent)
		{
			this.node = node;
			this.PrimaryContext = node;
		}

		#endregion // Constructor

		#region Base Class Overrides

		/// <summary>
		/// Shows the move cursor over the handle.
		/// </summary>
		public override Cursor Cursor
		{
			get { return Cursors.SizeAll; }
		}

		/// <summary>
		/// Resolves the colours of the handle through the node.
		/// </summary>
		protected override void InitAppearance(ref AppearanceData appearance, ref AppearancePropFlags requestedProps)
		{
			this.node.ResolveGrabHandleAppearance(ref appearance, ref requestedProps, this.UIRoleResolved);
		}

		/// <summary>
		/// Draws the dots of the handle in the border colour.
		/// </summary>
		protected override void DrawForeground(ref UIElementDrawParams drawParams)
		{
			Rectangle rect = this.RectInsideBorders;
			Color color = drawParams.AppearanceData.BorderColor;
			Brush brush = drawParams.DrawCache.GetSolidBrush(color.IsEmpty ? SystemColors.ControlDark : color);

			int left = rect.X + (rect.Width - DOT_SPACING - DOT_SIZE) / 2;

			for (int y = rect.Y + DOT_SPACING; y + DOT_SIZE <= rect.Bottom - DOT_SPACING; y += DOT_SPACING)
			{
				drawParams.Graphics.FillRectangle(brush, left, y, DOT_SIZE, DOT_SIZE);
				drawParams.Graphics.FillRectangle(brush, left + DOT_SPACING, y, DOT_SIZE, DOT_SIZE);
			}
		}

		#endregion // Base Class Overrides
	}
}
