// Stand-in for the vendor's UI element framework, written from the callers in src/. Not the vendor's code.
// An element has a parent, a rectangle in control coordinates and child elements that it (or a creation filter)
// positions on demand; it draws in phases a draw filter can take over, and receives the mouse from its control.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using Infragistics.Shared;
using Infragistics.Win.AppStyling;

namespace Infragistics.Win
{
	public class UIElementsCollection : IEnumerable
	{
		private readonly List<UIElement> list = new List<UIElement>();

		public int Count
		{
			get { return this.list.Count; }
		}

		public UIElement this[int index]
		{
			get { return this.list[index]; }
		}

		public void Add(UIElement element)
		{
			if (element != null)
				this.list.Add(element);
		}

		public bool Remove(UIElement element)
		{
			return this.list.Remove(element);
		}

		public void RemoveAt(int index)
		{
			this.list.RemoveAt(index);
		}

		public void Clear()
		{
			this.list.Clear();
		}

		public IEnumerator GetEnumerator()
		{
			return this.list.ToArray().GetEnumerator();
		}
	}

	public interface IUIElementDrawFilter
	{
		DrawPhase GetPhasesToFilter(ref UIElementDrawParams drawParams);

		bool DrawElement(DrawPhase drawPhase, ref UIElementDrawParams drawParams);
	}

	public interface IUIElementCreationFilter
	{
		bool BeforeCreateChildElements(UIElement parent);

		void AfterCreateChildElements(UIElement parent);
	}

	public interface IUIElementCursorFilter
	{
		Cursor BeforeSetCursor(UIElement element);
	}

	public interface IImageListProvider
	{
		ImageList ImageList { get; }
	}

	public interface IPopupItem
	{
		bool IsDisplayed { get; }

		void Open(Control owner, Rectangle exclusionRect);

		void Close();
	}

	public class ToolTipInfo
	{
		public string Title { get; set; }

		public string ToolTipText { get; set; }

		public ToolTipTextStyle ToolTipTextStyle { get; set; }

		public ToolTipDisplayStyle DisplayStyle { get; set; }

		public int MaxWidth { get; set; }
	}

	public interface IToolTipItem
	{
		ToolTipInfo GetToolTipInfo(Point mousePosition, UIElement element, UIElement previousToolTipElement, ToolTipInfo toolTipInfoDefault);
	}

	public class DrawCache : IDisposable
	{
		public enum PenType
		{
			Solid,
			Dashed,
			Dotted
		}

		private readonly Dictionary<string, Pen> pens = new Dictionary<string, Pen>();
		private readonly Dictionary<int, SolidBrush> brushes = new Dictionary<int, SolidBrush>();

		public Pen GetPen(PenType penType, Color color)
		{
			string key = penType.ToString() + color.ToArgb();
			Pen pen;

			if (!this.pens.TryGetValue(key, out pen))
			{
				pen = new Pen(color);

				if (penType == PenType.Dashed)
					pen.DashStyle = DashStyle.Dash;
				else if (penType == PenType.Dotted)
					pen.DashStyle = DashStyle.Dot;

				this.pens[key] = pen;
			}

			return pen;
		}

		public SolidBrush GetSolidBrush(Color color)
		{
			SolidBrush brush;

			if (!this.brushes.TryGetValue(color.ToArgb(), out brush))
			{
				brush = new SolidBrush(color);
				this.brushes[color.ToArgb()] = brush;
			}

			return brush;
		}

		public void Dispose()
		{
			foreach (Pen pen in this.pens.Values)
				pen.Dispose();

			foreach (SolidBrush brush in this.brushes.Values)
				brush.Dispose();

			this.pens.Clear();
			this.brushes.Clear();
		}
	}

	public struct UIElementDrawParams
	{
		private readonly UIElement element;
		private readonly Graphics graphics;
		private readonly Rectangle invalidRect;
		private readonly DrawCache drawCache;
		private AppearanceData appearanceData;
		private DrawPhase drawPhase;

		public UIElementDrawParams(UIElement element, Graphics graphics, Rectangle invalidRect, AppearanceData appearanceData, DrawCache drawCache)
		{
			this.element = element;
			this.graphics = graphics;
			this.invalidRect = invalidRect;
			this.appearanceData = appearanceData;
			this.drawCache = drawCache ?? new DrawCache();
			this.drawPhase = DrawPhase.None;
		}

		public UIElement Element
		{
			get { return this.element; }
		}

		public Graphics Graphics
		{
			get { return this.graphics; }
		}

		public Rectangle InvalidRect
		{
			get { return this.invalidRect; }
		}

		public AppearanceData AppearanceData
		{
			get { return this.appearanceData; }
			set { this.appearanceData = value; }
		}

		public DrawPhase DrawPhase
		{
			get { return this.drawPhase; }
			set { this.drawPhase = value; }
		}

		public DrawCache DrawCache
		{
			get { return this.drawCache; }
		}

		public Font CreateFont()
		{
			Control control = this.element != null ? this.element.Control : null;
			return this.appearanceData.CreateFont(control != null ? control.Font : Control.DefaultFont);
		}

		public Pen GetPen(DrawCache.PenType penType, Color color)
		{
			return this.drawCache.GetPen(penType, color);
		}

		public void DrawBackColor(ref AppearanceData appearance, Rectangle rect, Rectangle invalidRect, bool enabled)
		{
			Rectangle area = Rectangle.Intersect(rect, invalidRect);

			if (area.Width <= 0 || area.Height <= 0 || this.graphics == null)
				return;

			Color color = appearance.BackColor;

			if (!appearance.HasPropertyBeenSet(AppearancePropFlags.BackColor) || color.IsEmpty || color.A == 0)
				return;

			GradientStyle style = appearance.BackGradientStyle;
			Color color2 = appearance.BackColor2;

			if (appearance.HasPropertyBeenSet(AppearancePropFlags.BackColor2) && !color2.IsEmpty
				&& style != GradientStyle.Default && style != GradientStyle.None && rect.Width > 0 && rect.Height > 0)
			{
				LinearGradientMode mode = style == GradientStyle.Horizontal ? LinearGradientMode.Horizontal : LinearGradientMode.Vertical;

				using (LinearGradientBrush brush = new LinearGradientBrush(rect, color, color2, mode))
					this.graphics.FillRectangle(brush, area);

				return;
			}

			this.graphics.FillRectangle(this.drawCache.GetSolidBrush(color), area);
		}

		public void DrawBorders(UIElementBorderStyle borderStyle, Border3DSide sides)
		{
			Color color = this.appearanceData.HasPropertyBeenSet(AppearancePropFlags.BorderColor) ? this.appearanceData.BorderColor : SystemColors.ControlDark;
			Rectangle rect = this.element != null ? this.element.Rect : Rectangle.Empty;
			this.DrawBorders(borderStyle, sides, color, rect, this.invalidRect);
		}

		public void DrawBorders(UIElementBorderStyle borderStyle, Border3DSide sides, Color borderColor, Rectangle rect, Rectangle clipRect)
		{
			if (this.graphics == null || rect.Width <= 0 || rect.Height <= 0)
				return;

			switch (borderStyle)
			{
				case UIElementBorderStyle.Default:
				case UIElementBorderStyle.None:
					return;

				case UIElementBorderStyle.Inset:
				case UIElementBorderStyle.InsetSoft:
					ControlPaint.DrawBorder3D(this.graphics, rect, Border3DStyle.SunkenOuter, sides);
					return;

				case UIElementBorderStyle.Raised:
				case UIElementBorderStyle.RaisedSoft:
					ControlPaint.DrawBorder3D(this.graphics, rect, Border3DStyle.RaisedInner, sides);
					return;

				case UIElementBorderStyle.Etched:
					ControlPaint.DrawBorder3D(this.graphics, rect, Border3DStyle.Etched, sides);
					return;
			}

			DrawCache.PenType penType = borderStyle == UIElementBorderStyle.Dashed ? DrawCache.PenType.Dashed
				: borderStyle == UIElementBorderStyle.Dotted ? DrawCache.PenType.Dotted : DrawCache.PenType.Solid;

			Pen pen = this.drawCache.GetPen(penType, borderColor);
			UIElementDrawParams.DrawSides(this.graphics, pen, rect, sides);

			if (borderStyle == UIElementBorderStyle.TwoColor || borderStyle == UIElementBorderStyle.Rounded4Thick)
			{
				Color inner = borderStyle == UIElementBorderStyle.TwoColor && this.appearanceData.HasPropertyBeenSet(AppearancePropFlags.BorderColor2)
					? this.appearanceData.BorderColor2 : borderColor;
				Rectangle innerRect = Rectangle.Inflate(rect, -1, -1);

				if (innerRect.Width > 0 && innerRect.Height > 0)
					UIElementDrawParams.DrawSides(this.graphics, this.drawCache.GetPen(DrawCache.PenType.Solid, inner), innerRect, sides);
			}
		}

		private static void DrawSides(Graphics graphics, Pen pen, Rectangle rect, Border3DSide sides)
		{
			int right = rect.Right - 1;
			int bottom = rect.Bottom - 1;

			if ((sides & Border3DSide.Left) != 0)
				graphics.DrawLine(pen, rect.Left, rect.Top, rect.Left, bottom);

			if ((sides & Border3DSide.Top) != 0)
				graphics.DrawLine(pen, rect.Left, rect.Top, right, rect.Top);

			if ((sides & Border3DSide.Right) != 0)
				graphics.DrawLine(pen, right, rect.Top, right, bottom);

			if ((sides & Border3DSide.Bottom) != 0)
				graphics.DrawLine(pen, rect.Left, bottom, right, bottom);
		}

		public void DrawFocusRectangle(Rectangle rect)
		{
			if (this.graphics != null && rect.Width > 0 && rect.Height > 0)
				ControlPaint.DrawFocusRectangle(this.graphics, rect);
		}

		public void DrawImage(Image image, Rectangle rect, bool scaled)
		{
			if (this.graphics == null || image == null || rect.Width <= 0 || rect.Height <= 0)
				return;

			Size size = image.Size;

			if (scaled && (size.Width > rect.Width || size.Height > rect.Height))
			{
				double scale = Math.Min((double)rect.Width / size.Width, (double)rect.Height / size.Height);
				size = new Size(Math.Max(1, (int)(size.Width * scale)), Math.Max(1, (int)(size.Height * scale)));
			}

			Rectangle target = new Rectangle(rect.X + (rect.Width - size.Width) / 2, rect.Y + (rect.Height - size.Height) / 2, size.Width, size.Height);
			this.graphics.DrawImage(image, target);
		}

		public void DrawString(Rectangle rect, string text, bool enabled, System.Drawing.Text.HotkeyPrefix hotkeyPrefix, bool wrap)
		{
			if (this.graphics == null || string.IsNullOrEmpty(text) || rect.Width <= 0 || rect.Height <= 0)
				return;

			Color color = this.appearanceData.HasPropertyBeenSet(AppearancePropFlags.ForeColor) ? this.appearanceData.ForeColor : SystemColors.ControlText;

			if (!enabled)
				color = this.appearanceData.HasPropertyBeenSet(AppearancePropFlags.ForeColorDisabled) ? this.appearanceData.ForeColorDisabled : SystemColors.GrayText;

			using (Font font = this.CreateFont())
			using (StringFormat format = new StringFormat())
			{
				format.HotkeyPrefix = hotkeyPrefix;
				format.Alignment = UIElementDrawParams.ToStringAlignment(this.appearanceData.TextHAlign);
				format.LineAlignment = UIElementDrawParams.ToStringAlignment(this.appearanceData.TextVAlign);
				format.Trimming = this.appearanceData.TextTrimming == TextTrimming.Word ? StringTrimming.Word : StringTrimming.EllipsisCharacter;

				if (!wrap)
					format.FormatFlags |= StringFormatFlags.NoWrap;

				this.graphics.DrawString(text, font, this.drawCache.GetSolidBrush(color), rect, format);
			}
		}

		internal static StringAlignment ToStringAlignment(HAlign align)
		{
			return align == HAlign.Center ? StringAlignment.Center : align == HAlign.Right ? StringAlignment.Far : StringAlignment.Near;
		}

		internal static StringAlignment ToStringAlignment(VAlign align)
		{
			return align == VAlign.Top ? StringAlignment.Near : align == VAlign.Bottom ? StringAlignment.Far : StringAlignment.Center;
		}
	}

	public abstract class UIElement : DisposableObject
	{
		private readonly UIElement parent;
		private Rectangle rect;
		private bool childElementsDirty = true;
		private object primaryContext;
		private UIElementBorderStyle borderStyle = UIElementBorderStyle.None;
		private Border3DSide borderSides = Border3DSide.All;
		private IToolTipItem toolTipItem;
		private bool enabled = true;

		protected UIElementsCollection childElementsCollection;

		protected UIElement(UIElement parent)
		{
			this.parent = parent;
		}

		public UIElement Parent
		{
			get { return this.parent; }
		}

		public virtual Rectangle Rect
		{
			get { return this.rect; }
			set
			{
				if (this.rect == value)
					return;

				this.rect = value;
				this.childElementsDirty = true;
			}
		}

		public virtual Rectangle RectInsideBorders
		{
			get
			{
				Rectangle r = this.Rect;
				int width = UIElement.GetBorderWidth(this.BorderStyle);

				if (width == 0)
					return r;

				Border3DSide sides = this.BorderSides;
				int left = (sides & Border3DSide.Left) != 0 ? width : 0;
				int top = (sides & Border3DSide.Top) != 0 ? width : 0;
				int right = (sides & Border3DSide.Right) != 0 ? width : 0;
				int bottom = (sides & Border3DSide.Bottom) != 0 ? width : 0;

				return new Rectangle(r.X + left, r.Y + top, Math.Max(0, r.Width - left - right), Math.Max(0, r.Height - top - bottom));
			}
		}

		public virtual Rectangle ClipRect
		{
			get
			{
				if (this.parent == null)
					return this.Rect;

				return Rectangle.Intersect(this.Rect, this.parent.ClipRect);
			}
		}

		public bool IsFullyVisible
		{
			get
			{
				Control control = this.Control;

				if (control != null && !control.Visible)
					return false;

				Rectangle r = this.Rect;
				return r.Width > 0 && r.Height > 0 && this.ClipRect == r;
			}
		}

		public UIElementsCollection ChildElements
		{
			get
			{
				if (this.childElementsCollection == null)
					this.childElementsCollection = new UIElementsCollection();

				return this.childElementsCollection;
			}
		}

		public object PrimaryContext
		{
			get { return this.primaryContext; }
			set { this.primaryContext = value; }
		}

		public virtual ControlUIElementBase ControlElement
		{
			get { return this.parent != null ? this.parent.ControlElement : null; }
		}

		public virtual Control Control
		{
			get
			{
				ControlUIElementBase controlElement = this.ControlElement;
				return controlElement != null ? controlElement.Control : null;
			}
		}

		public virtual UIElementBorderStyle BorderStyle
		{
			get { return this.borderStyle; }
			set { this.borderStyle = value; }
		}

		public virtual Border3DSide BorderSides
		{
			get { return this.borderSides; }
			set { this.borderSides = value; }
		}

		public virtual Cursor Cursor
		{
			get { return null; }
		}

		public virtual bool Enabled
		{
			get
			{
				if (!this.enabled)
					return false;

				if (this.parent != null)
					return this.parent.Enabled;

				Control control = this.Control;
				return control == null || control.Enabled;
			}
			set { this.enabled = value; }
		}

		public virtual UIRole UIRole
		{
			get { return null; }
		}

		public UIRole UIRoleResolved
		{
			get { return this.UIRole; }
		}

		public virtual IToolTipItem ToolTipItem
		{
			get { return this.toolTipItem; }
			set { this.toolTipItem = value; }
		}

		protected virtual bool DrawsFocusRect
		{
			get { return false; }
		}

		public void DirtyChildElements()
		{
			this.DirtyChildElements(true);
		}

		public virtual void DirtyChildElements(bool invalidate)
		{
			this.childElementsDirty = true;

			if (invalidate)
				this.Invalidate();
		}

		public void VerifyChildElements()
		{
			if (!this.childElementsDirty || this.Disposed)
				return;

			this.childElementsDirty = false;

			ControlUIElementBase controlElement = this.ControlElement;
			IUIElementCreationFilter filter = controlElement != null ? controlElement.CreationFilter : null;

			bool handled = filter != null && filter.BeforeCreateChildElements(this);

			if (!handled)
				this.PositionChildElements();

			if (filter != null)
				filter.AfterCreateChildElements(this);
		}

		public void VerifyChildElements(bool recursive)
		{
			this.VerifyChildElements();

			if (!recursive || this.childElementsCollection == null)
				return;

			foreach (UIElement child in this.childElementsCollection)
				child.VerifyChildElements(true);
		}

		protected virtual void PositionChildElements()
		{
		}

		public static UIElement ExtractExistingElement(UIElementsCollection elements, Type type, bool remove)
		{
			if (elements == null || type == null)
				return null;

			for (int i = 0; i < elements.Count; i++)
			{
				UIElement element = elements[i];

				if (element != null && element.GetType() == type)
				{
					if (remove)
						elements.RemoveAt(i);

					return element;
				}
			}

			return null;
		}

		public static UIElement ExtractExistingElement(UIElementsCollection elements, Type type, object primaryContext, bool remove)
		{
			if (elements == null || type == null)
				return null;

			for (int i = 0; i < elements.Count; i++)
			{
				UIElement element = elements[i];

				if (element != null && element.GetType() == type && object.Equals(element.primaryContext, primaryContext))
				{
					if (remove)
						elements.RemoveAt(i);

					return element;
				}
			}

			return null;
		}

		public UIElement ElementFromPoint(Point point)
		{
			if (!this.Rect.Contains(point))
				return null;

			this.VerifyChildElements();

			if (this.childElementsCollection != null)
			{
				for (int i = this.childElementsCollection.Count - 1; i >= 0; i--)
				{
					UIElement found = this.childElementsCollection[i].ElementFromPoint(point);

					if (found != null)
						return found;
				}
			}

			return this;
		}

		public UIElement GetAncestor(Type type)
		{
			for (UIElement element = this; element != null; element = element.parent)
			{
				if (type.IsInstanceOfType(element))
					return element;
			}

			return null;
		}

		public UIElement GetDescendant(Type type)
		{
			return this.GetDescendant(type, null);
		}

		public UIElement GetDescendant(Type type, object context)
		{
			if (type.IsInstanceOfType(this) && (context == null || this.HasContext(context)))
				return this;

			this.VerifyChildElements();

			if (this.childElementsCollection == null)
				return null;

			foreach (UIElement child in this.childElementsCollection)
			{
				UIElement found = child.GetDescendant(type, context);

				if (found != null)
					return found;
			}

			return null;
		}

		public bool HasContext(object context)
		{
			if (context == null)
				return false;

			if (object.Equals(this.primaryContext, context))
				return true;

			return object.Equals(this.GetContext(context.GetType(), false), context);
		}

		public object GetContext()
		{
			return this.primaryContext;
		}

		public object GetContext(Type type)
		{
			return this.GetContext(type, true);
		}

		public virtual object GetContext(Type type, bool checkParentElementContexts)
		{
			if (type == null)
				return this.primaryContext;

			if (this.primaryContext != null && type.IsInstanceOfType(this.primaryContext))
				return this.primaryContext;

			if (checkParentElementContexts && this.parent != null)
				return this.parent.GetContext(type, true);

			return null;
		}

		public virtual void Invalidate()
		{
			Control control = this.Control;

			if (control != null && !control.IsDisposed)
				control.Invalidate(this.Rect);
		}

		protected virtual void InitAppearance(ref AppearanceData appearance, ref AppearancePropFlags requestedProps)
		{
		}

		protected void InitAppearanceFromParent(ref AppearanceData appearance, ref AppearancePropFlags requestedProps)
		{
			if (this.parent != null)
				this.parent.InitAppearance(ref appearance, ref requestedProps);
		}

		public AppearanceData ResolveAppearance(AppearancePropFlags requestedProps)
		{
			AppearanceData appearance = new AppearanceData();
			this.InitAppearance(ref appearance, ref requestedProps);
			return appearance;
		}

		protected virtual void DrawBackColor(ref UIElementDrawParams drawParams)
		{
			AppearanceData appearance = drawParams.AppearanceData;
			drawParams.DrawBackColor(ref appearance, this.Rect, drawParams.InvalidRect, this.Enabled);
		}

		protected virtual void DrawBorders(ref UIElementDrawParams drawParams)
		{
			drawParams.DrawBorders(this.BorderStyle, this.BorderSides);
		}

		protected virtual void DrawImage(ref UIElementDrawParams drawParams)
		{
		}

		protected virtual void DrawForeground(ref UIElementDrawParams drawParams)
		{
		}

		protected virtual void DrawFocus(ref UIElementDrawParams drawParams)
		{
			drawParams.DrawFocusRectangle(Rectangle.Inflate(this.RectInsideBorders, -1, -1));
		}

		public void Draw(Graphics graphics, Rectangle invalidRect, DrawCache drawCache, IUIElementDrawFilter drawFilter)
		{
			Rectangle r = this.Rect;

			if (this.Disposed || r.Width <= 0 || r.Height <= 0 || !r.IntersectsWith(invalidRect))
				return;

			this.VerifyChildElements();

			AppearanceData appearance = new AppearanceData();
			AppearancePropFlags requested = AppearancePropFlags.AllRender;
			this.InitAppearance(ref appearance, ref requested);

			UIElementDrawParams drawParams = new UIElementDrawParams(this, graphics, invalidRect, appearance, drawCache);
			DrawPhase phases = drawFilter != null ? drawFilter.GetPhasesToFilter(ref drawParams) : DrawPhase.None;

			GraphicsState state = graphics.Save();

			try
			{
				graphics.SetClip(Rectangle.Intersect(this.ClipRect, invalidRect));

				if (!UIElement.Filter(drawFilter, phases, DrawPhase.BeforeDrawElement, ref drawParams))
				{
					if (!UIElement.Filter(drawFilter, phases, DrawPhase.BeforeDrawBackColor, ref drawParams))
						this.DrawBackColor(ref drawParams);
					UIElement.Filter(drawFilter, phases, DrawPhase.AfterDrawBackColor, ref drawParams);

					if (!UIElement.Filter(drawFilter, phases, DrawPhase.BeforeDrawBorders, ref drawParams))
						this.DrawBorders(ref drawParams);
					UIElement.Filter(drawFilter, phases, DrawPhase.AfterDrawBorders, ref drawParams);

					if (!UIElement.Filter(drawFilter, phases, DrawPhase.BeforeDrawImage, ref drawParams))
						this.DrawImage(ref drawParams);
					UIElement.Filter(drawFilter, phases, DrawPhase.AfterDrawImage, ref drawParams);

					if (!UIElement.Filter(drawFilter, phases, DrawPhase.BeforeDrawForeground, ref drawParams))
						this.DrawForeground(ref drawParams);
					UIElement.Filter(drawFilter, phases, DrawPhase.AfterDrawForeground, ref drawParams);

					if (!UIElement.Filter(drawFilter, phases, DrawPhase.BeforeDrawChildElements, ref drawParams) && this.childElementsCollection != null)
					{
						foreach (UIElement child in this.childElementsCollection)
							child.Draw(graphics, invalidRect, drawCache, drawFilter);

						graphics.SetClip(Rectangle.Intersect(this.ClipRect, invalidRect));
					}
					UIElement.Filter(drawFilter, phases, DrawPhase.AfterDrawChildElements, ref drawParams);

					Control control = this.Control;
					if (this.DrawsFocusRect && control != null && control.Focused)
					{
						if (!UIElement.Filter(drawFilter, phases, DrawPhase.BeforeDrawFocus, ref drawParams))
							this.DrawFocus(ref drawParams);
						UIElement.Filter(drawFilter, phases, DrawPhase.AfterDrawFocus, ref drawParams);
					}
				}

				UIElement.Filter(drawFilter, phases, DrawPhase.AfterDrawElement, ref drawParams);
			}
			finally
			{
				graphics.Restore(state);
			}
		}

		private static bool Filter(IUIElementDrawFilter drawFilter, DrawPhase phases, DrawPhase phase, ref UIElementDrawParams drawParams)
		{
			if (drawFilter == null || (phases & phase) == 0)
				return false;

			drawParams.DrawPhase = phase;
			return drawFilter.DrawElement(phase, ref drawParams);
		}

		internal static int GetBorderWidth(UIElementBorderStyle style)
		{
			switch (style)
			{
				case UIElementBorderStyle.Default:
				case UIElementBorderStyle.None:
					return 0;
				case UIElementBorderStyle.TwoColor:
				case UIElementBorderStyle.Rounded4Thick:
				case UIElementBorderStyle.Inset:
				case UIElementBorderStyle.Raised:
					return 2;
				default:
					return 1;
			}
		}

		protected virtual bool OnMouseDown(MouseEventArgs e, bool adjustableArea, ref UIElement captureMouseForElement)
		{
			return false;
		}

		protected virtual bool OnMouseUp(MouseEventArgs e)
		{
			return false;
		}

		protected virtual void OnMouseMove(MouseEventArgs e)
		{
		}

		protected virtual void OnMouseEnter()
		{
		}

		protected virtual void OnMouseLeave()
		{
		}

		protected virtual void OnClick()
		{
		}

		protected virtual bool OnDoubleClick(bool adjustableArea)
		{
			return false;
		}

		internal bool RouteMouseDown(MouseEventArgs e, ref UIElement captureMouseForElement)
		{
			return this.OnMouseDown(e, false, ref captureMouseForElement);
		}

		internal bool RouteMouseUp(MouseEventArgs e)
		{
			return this.OnMouseUp(e);
		}

		internal void RouteMouseMove(MouseEventArgs e)
		{
			this.OnMouseMove(e);
		}

		internal void RouteMouseEnter()
		{
			this.OnMouseEnter();
		}

		internal void RouteMouseLeave()
		{
			this.OnMouseLeave();
		}

		internal void RouteClick()
		{
			this.OnClick();
		}

		internal bool RouteDoubleClick()
		{
			return this.OnDoubleClick(false);
		}

		public void PerformClick()
		{
			if (this.Enabled)
				this.OnClick();
		}

		protected override void OnDispose()
		{
			if (this.childElementsCollection != null)
			{
				foreach (UIElement child in this.childElementsCollection)
					child.Dispose();

				this.childElementsCollection.Clear();
			}

			base.OnDispose();
		}
	}
}
