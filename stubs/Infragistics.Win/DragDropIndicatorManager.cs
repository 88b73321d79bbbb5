// Stand-in for the vendor's drag and drop indicators, written from the callers in src/. Not the vendor's code.
using System;
using System.Drawing;
using System.Windows.Forms;
using Infragistics.Shared;

namespace Infragistics.Win
{
	/// <summary>
	/// Shows a translucent image that follows the mouse while dragging, and a bar where the dragged item would drop.
	/// </summary>
	public class DragDropIndicatorManager : DisposableObject
	{
		#region IndicatorForm

		private class IndicatorForm : Form
		{
			internal Image Image;

			internal IndicatorForm()
			{
				this.FormBorderStyle = FormBorderStyle.None;
				this.ShowInTaskbar = false;
				this.StartPosition = FormStartPosition.Manual;
				this.TopMost = true;
				this.BackColor = Color.Black;
				this.SetStyle(ControlStyles.OptimizedDoubleBuffer | ControlStyles.AllPaintingInWmPaint, true);
			}

			protected override bool ShowWithoutActivation
			{
				get { return true; }
			}

			protected override void OnPaint(PaintEventArgs e)
			{
				if (this.Image != null)
					e.Graphics.DrawImage(this.Image, this.ClientRectangle);

				base.OnPaint(e);
			}

			internal void ShowAt(Rectangle bounds)
			{
				this.Bounds = bounds;

				if (!this.Visible)
					this.Show();

				this.Invalidate();
			}
		}

		#endregion // IndicatorForm

		#region Private Members

		private readonly Point offset;
		private readonly UIElement[] elements;
		private readonly Orientation indicatorOrientation;
		private readonly Control dropSource;
		private readonly double dragIndicatorOpacity;
		private IndicatorForm dragForm;
		private IndicatorForm dropForm;
		private Image dragImage;
		private Rectangle dropIndicatorRectangle;

		private const int IndicatorThickness = 3;

		#endregion // Private Members

		#region Constructors

		/// <summary>
		/// Creates the manager.
		/// </summary>
		/// <param name="offset">Offset of the drag image from the mouse.</param>
		/// <param name="elements">Elements whose picture is the drag image when no image is given.</param>
		/// <param name="indicatorOrientation">Orientation of the drop bar.</param>
		/// <param name="dropSource">The control the drag starts from.</param>
		/// <param name="dragIndicatorOpacity">Opacity of the drag image, 0 to 1.</param>
		public DragDropIndicatorManager(Point offset, UIElement[] elements, Orientation indicatorOrientation, Control dropSource, double dragIndicatorOpacity)
		{
			this.offset = offset;
			this.elements = elements;
			this.indicatorOrientation = indicatorOrientation;
			this.dropSource = dropSource;
			this.dragIndicatorOpacity = Math.Max(0.0, Math.Min(1.0, dragIndicatorOpacity));
		}

		/// <summary>
		/// Creates the manager with a drop bar of the given orientation for the drop source.
		/// </summary>
		public DragDropIndicatorManager(Orientation indicatorOrientation, Control dropSource)
			: this(Point.Empty, null, indicatorOrientation, dropSource, 0.7)
		{
		}

		#endregion // Constructors

		#region Properties

		/// <summary>Whether the drag image is showing.</summary>
		public bool IsDragIndicatorVisible
		{
			get { return this.dragForm != null && this.dragForm.Visible; }
		}

		/// <summary>Whether the drop bar is showing.</summary>
		public bool IsDropIndicatorVisible
		{
			get { return this.dropForm != null && this.dropForm.Visible; }
		}

		/// <summary>The drop rectangle last shown (screen coordinates).</summary>
		public Rectangle DropIndicatorRectangle
		{
			get { return this.dropIndicatorRectangle; }
		}

		/// <summary>The control the drag started from.</summary>
		public Control DropSource
		{
			get { return this.dropSource; }
		}

		#endregion // Properties

		#region Drag indicator

		/// <summary>
		/// Sets the image that follows the mouse.
		/// </summary>
		public void InitializeDragIndicator(Image image)
		{
			this.dragImage = image;

			if (this.dragForm != null)
			{
				this.dragForm.Image = image;
				this.dragForm.Invalidate();
			}
		}

		/// <summary>
		/// Shows the drag image at the mouse location (screen coordinates) plus the offset.
		/// </summary>
		public void ShowDragIndicator(Point location)
		{
			if (this.Disposed)
				return;

			if (this.dragImage == null)
				this.dragImage = this.CreateImageFromElements();

			if (this.dragImage == null)
				return;

			if (this.dragForm == null)
			{
				this.dragForm = new IndicatorForm();
				this.dragForm.Opacity = this.dragIndicatorOpacity;
			}

			this.dragForm.Image = this.dragImage;
			this.dragForm.ShowAt(new Rectangle(location.X + this.offset.X, location.Y + this.offset.Y, this.dragImage.Width, this.dragImage.Height));
		}

		/// <summary>
		/// Hides the drag image.
		/// </summary>
		public void HideDragIndicator()
		{
			if (this.dragForm != null)
				this.dragForm.Hide();
		}

		private Image CreateImageFromElements()
		{
			if (this.elements == null || this.elements.Length == 0)
				return null;

			Rectangle bounds = Rectangle.Empty;
			Control control = null;

			foreach (UIElement element in this.elements)
			{
				if (element == null)
					continue;

				control = control ?? element.Control;
				bounds = bounds.IsEmpty ? element.Rect : Rectangle.Union(bounds, element.Rect);
			}

			if (control == null || bounds.Width <= 0 || bounds.Height <= 0)
				return null;

			Bitmap whole = new Bitmap(Math.Max(1, control.Width), Math.Max(1, control.Height));

			try
			{
				Utilities.DrawControlToBitmap(control, whole, new Rectangle(0, 0, whole.Width, whole.Height));
				bounds.Intersect(new Rectangle(0, 0, whole.Width, whole.Height));

				if (bounds.Width <= 0 || bounds.Height <= 0)
					return null;

				return whole.Clone(bounds, whole.PixelFormat);
			}
			finally
			{
				whole.Dispose();
			}
		}

		#endregion // Drag indicator

		#region Drop indicator

		/// <summary>
		/// Shows the drop bar at the side of the rectangle (screen coordinates) given by the alignment, in the manager's orientation.
		/// </summary>
		public void ShowDropIndicator(Rectangle dropRect, IndicatorAlignment alignment)
		{
			this.ShowDropIndicator(dropRect, alignment, this.indicatorOrientation);
		}

		/// <summary>
		/// Shows the drop bar at the side of the rectangle (screen coordinates) given by the alignment.
		/// A horizontal bar goes above (BeforeElement) or below the rectangle, a vertical bar to its left or right.
		/// </summary>
		public void ShowDropIndicator(Rectangle dropRect, IndicatorAlignment alignment, Orientation orientation)
		{
			if (this.Disposed)
				return;

			this.dropIndicatorRectangle = dropRect;
			bool before = alignment == IndicatorAlignment.BeforeElement;
			int half = IndicatorThickness / 2;
			Rectangle bar;

			if (orientation == Orientation.Horizontal)
				bar = new Rectangle(dropRect.X, (before ? dropRect.Top : dropRect.Bottom) - half, Math.Max(1, dropRect.Width), IndicatorThickness);
			else
				bar = new Rectangle((before ? dropRect.Left : dropRect.Right) - half, dropRect.Y, IndicatorThickness, Math.Max(1, dropRect.Height));

			if (this.dropForm == null)
				this.dropForm = new IndicatorForm();

			this.dropForm.ShowAt(bar);
		}

		/// <summary>
		/// Hides the drop bar.
		/// </summary>
		public void HideDropIndicator()
		{
			if (this.dropForm != null)
				this.dropForm.Hide();
		}

		#endregion // Drop indicator

		#region Dispose

		/// <summary>
		/// Closes the indicator windows.
		/// </summary>
		protected override void OnDispose()
		{
			if (this.dragForm != null)
			{
				this.dragForm.Dispose();
				this.dragForm = null;
			}

			if (this.dropForm != null)
			{
				this.dropForm.Dispose();
				this.dropForm = null;
			}

			base.OnDispose();
		}

		#endregion // Dispose
	}
}
