// Stand-in for the vendor's drag and drop indicators, written from the callers in src/. Not the vendor's code.
using System;
using System.Drawing;
using System.Windows.Forms;
using Infragistics.Shared;

namespace Infragistics.Win
{
	public class DragDropIndicatorManager : DisposableObject
	{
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

		public DragDropIndicatorManager(Point offset, UIElement[] elements, Orientation indicatorOrientation, Control dropSource, double dragIndicatorOpacity)
		{
			this.offset = offset;
			this.elements = elements;
			this.indicatorOrientation = indicatorOrientation;
			this.dropSource = dropSource;
			this.dragIndicatorOpacity = Math.Max(0.0, Math.Min(1.0, dragIndicatorOpacity));
		}

		public DragDropIndicatorManager(Orientation indicatorOrientation, Control dropSource)
			: this(Point.Empty, null, indicatorOrientation, dropSource, 0.7)
		{
		}

		public bool IsDragIndicatorVisible
		{
			get { return this.dragForm != null && this.dragForm.Visible; }
		}

		public bool IsDropIndicatorVisible
		{
			get { return this.dropForm != null && this.dropForm.Visible; }
		}

		public Rectangle DropIndicatorRectangle
		{
			get { return this.dropIndicatorRectangle; }
		}

		public void InitializeDragIndicator(Image image)
		{
			this.dragImage = image;

			if (this.dragForm != null)
			{
				this.dragForm.Image = image;
				this.dragForm.Invalidate();
			}
		}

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
			// The image stays off the pointer: a window under it would take the drop (X11).
			Rectangle bounds = new Rectangle(location.X + this.offset.X, location.Y + this.offset.Y, this.dragImage.Width, this.dragImage.Height);
			Point pointer = Control.MousePosition;
			if (bounds.Contains(pointer))
				bounds.Location = new Point(pointer.X + 16, pointer.Y + 16);

			this.dragForm.ShowAt(bounds);
		}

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

		public void ShowDropIndicator(Rectangle dropRect, IndicatorAlignment alignment)
		{
			this.ShowDropIndicator(dropRect, alignment, this.indicatorOrientation);
		}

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

		public void HideDropIndicator()
		{
			if (this.dropForm != null)
				this.dropForm.Hide();
		}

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
	}
}
