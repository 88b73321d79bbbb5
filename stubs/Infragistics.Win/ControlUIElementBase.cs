// Stand-in for the vendor's control main element, written from the callers in src/. Not the vendor's code.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace Infragistics.Win
{
	public class ControlUIElementBase : UIElement
	{
		private readonly Control control;
		private readonly object ultraControl;
		private readonly List<UIElement> elementsWithMouse = new List<UIElement>();
		private UIElement captureElement;
		private UIElement mouseDownElement;

		public ControlUIElementBase(Control control) : this(control, control)
		{
		}

		public ControlUIElementBase(Control control, object ultraControl) : base(null)
		{
			this.control = control;
			this.ultraControl = ultraControl;
		}

		public override Control Control
		{
			get { return this.control; }
		}

		public object UltraControl
		{
			get { return this.ultraControl; }
		}

		public override ControlUIElementBase ControlElement
		{
			get { return this; }
		}

		public override Rectangle Rect
		{
			get
			{
				if (this.control != null)
					return this.control.ClientRectangle;

				return base.Rect;
			}
			set
			{
				base.Rect = this.control != null ? this.control.ClientRectangle : value;
			}
		}

		public virtual IUIElementDrawFilter DrawFilter
		{
			get
			{
				UltraControlBase ultra = this.ultraControl as UltraControlBase;
				if (ultra != null)
					return ultra.DrawFilter;

				UltraComponentControlManagerBase manager = this.ultraControl as UltraComponentControlManagerBase;
				return manager != null ? manager.DrawFilter : null;
			}
		}

		public virtual IUIElementCreationFilter CreationFilter
		{
			get
			{
				UltraControlBase ultra = this.ultraControl as UltraControlBase;
				if (ultra != null)
					return ultra.CreationFilter;

				UltraComponentControlManagerBase manager = this.ultraControl as UltraComponentControlManagerBase;
				return manager != null ? manager.CreationFilter : null;
			}
		}

		public virtual IUIElementCursorFilter CursorFilter
		{
			get
			{
				UltraControlBase ultra = this.ultraControl as UltraControlBase;
				if (ultra != null)
					return ultra.CursorFilter;

				UltraComponentControlManagerBase manager = this.ultraControl as UltraComponentControlManagerBase;
				return manager != null ? manager.CursorFilter : null;
			}
		}

		protected override void InitAppearance(ref AppearanceData appearance, ref AppearancePropFlags requestedProps)
		{
			if (this.control == null)
				return;

			if ((requestedProps & AppearancePropFlags.BackColor) != 0 && !appearance.HasPropertyBeenSet(AppearancePropFlags.BackColor))
			{
				appearance.BackColor = this.control.BackColor;
				requestedProps &= ~AppearancePropFlags.BackColor;
			}

			if ((requestedProps & AppearancePropFlags.ForeColor) != 0 && !appearance.HasPropertyBeenSet(AppearancePropFlags.ForeColor))
			{
				appearance.ForeColor = this.control.ForeColor;
				requestedProps &= ~AppearancePropFlags.ForeColor;
			}
		}

		public void Draw(Graphics graphics, Rectangle invalidRect)
		{
			using (DrawCache cache = new DrawCache())
				this.Draw(graphics, invalidRect, cache, this.DrawFilter);
		}

		public bool ProcessMouseDown(MouseEventArgs e)
		{
			this.ProcessMouseMove(e);

			UIElement element = this.ElementFromPoint(e.Location);
			this.mouseDownElement = element;
			this.captureElement = null;

			for (UIElement target = element; target != null; target = target.Parent)
			{
				if (!target.Enabled)
					continue;

				UIElement capture = null;

				if (target.RouteMouseDown(e, ref capture))
				{
					this.captureElement = capture ?? target;
					break;
				}

				if (capture != null)
				{
					this.captureElement = capture;
					break;
				}
			}

			return this.captureElement != null;
		}

		public bool ProcessMouseUp(MouseEventArgs e)
		{
			bool handled = false;

			UIElement capture = this.captureElement;
			UIElement downElement = this.mouseDownElement;
			this.captureElement = null;
			this.mouseDownElement = null;

			if (capture != null && !capture.Disposed)
			{
				handled = true;
				capture.RouteMouseUp(e);

				if (!capture.Disposed && capture.Rect.Contains(e.Location) && capture.Enabled && e.Button == MouseButtons.Left)
					capture.RouteClick();
			}
			else
			{
				UIElement element = this.ElementFromPoint(e.Location);

				for (UIElement target = element; target != null; target = target.Parent)
				{
					if (target.RouteMouseUp(e))
					{
						handled = true;
						break;
					}
				}

				if (element != null && element == downElement && element.Enabled && e.Button == MouseButtons.Left)
					element.RouteClick();
			}

			this.ProcessMouseMove(e);
			return handled;
		}

		public void ProcessMouseMove(MouseEventArgs e)
		{
			UIElement element = this.ElementFromPoint(e.Location);
			List<UIElement> chain = new List<UIElement>();

			for (UIElement target = element; target != null; target = target.Parent)
				chain.Insert(0, target);

			for (int i = this.elementsWithMouse.Count - 1; i >= 0; i--)
			{
				UIElement old = this.elementsWithMouse[i];

				if (!chain.Contains(old))
				{
					this.elementsWithMouse.RemoveAt(i);

					if (!old.Disposed)
						old.RouteMouseLeave();
				}
			}

			foreach (UIElement target in chain)
			{
				if (!this.elementsWithMouse.Contains(target))
				{
					this.elementsWithMouse.Add(target);
					target.RouteMouseEnter();
				}
			}

			if (this.captureElement != null && !this.captureElement.Disposed)
				this.captureElement.RouteMouseMove(e);
			else if (element != null)
				element.RouteMouseMove(e);

			this.UpdateCursor(element);
		}

		public void ProcessMouseLeave()
		{
			for (int i = this.elementsWithMouse.Count - 1; i >= 0; i--)
			{
				UIElement old = this.elementsWithMouse[i];

				if (!old.Disposed)
					old.RouteMouseLeave();
			}

			this.elementsWithMouse.Clear();
		}

		public void ProcessDoubleClick(Point location)
		{
			for (UIElement target = this.ElementFromPoint(location); target != null; target = target.Parent)
			{
				if (target.Enabled && target.RouteDoubleClick())
					break;
			}
		}

		private void UpdateCursor(UIElement element)
		{
			if (this.control == null)
				return;

			Cursor cursor = null;
			IUIElementCursorFilter filter = this.CursorFilter;

			for (UIElement target = element; target != null && cursor == null; target = target.Parent)
			{
				if (filter != null)
					cursor = filter.BeforeSetCursor(target);

				if (cursor == null && target != this)
					cursor = target.Cursor;
			}

			Cursor wanted = cursor ?? Cursors.Default;

			if (this.control.Cursor != wanted)
				this.control.Cursor = wanted;
		}
	}
}
