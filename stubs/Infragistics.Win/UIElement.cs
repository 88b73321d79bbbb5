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
	#region UIElementsCollection

	/// <summary>
	/// The child elements of an element. Enumerating works on a snapshot, so the collection may change meanwhile.
	/// </summary>
	public class UIElementsCollection : IEnumerable
	{
		private readonly List<UIElement> list = new List<UIElement>();

		/// <summary>The number of elements.</summary>
		public int Count
		{
			get { return this.list.Count; }
		}

		/// <summary>The element at the index.</summary>
		public UIElement this[int index]
		{
			get { return this.list[index]; }
		}

		/// <summary>Adds an element.</summary>
		public void Add(UIElement element)
		{
			if (element != null)
				this.list.Add(element);
		}

		/// <summary>Inserts an element.</summary>
		public void Insert(int index, UIElement element)
		{
			if (element != null)
				this.list.Insert(index, element);
		}

		/// <summary>Removes an element.</summary>
		public bool Remove(UIElement element)
		{
			return this.list.Remove(element);
		}

		/// <summary>Removes the element at the index.</summary>
		public void RemoveAt(int index)
		{
			this.list.RemoveAt(index);
		}

		/// <summary>Removes every element.</summary>
		public void Clear()
		{
			this.list.Clear();
		}

		/// <summary>Whether the element is in the collection.</summary>
		public bool Contains(UIElement element)
		{
			return this.list.Contains(element);
		}

		/// <summary>The index of the element, or -1.</summary>
		public int IndexOf(UIElement element)
		{
			return this.list.IndexOf(element);
		}

		/// <summary>A copy of the elements.</summary>
		public UIElement[] ToArray()
		{
			return this.list.ToArray();
		}

		/// <summary>Enumerates a snapshot of the elements.</summary>
		public IEnumerator GetEnumerator()
		{
			return this.list.ToArray().GetEnumerator();
		}
	}

	#endregion // UIElementsCollection

	#region Filters, tool tips and events

	/// <summary>
	/// Takes over draw phases of elements.
	/// </summary>
	public interface IUIElementDrawFilter
	{
		/// <summary>The phases of the element the filter wants to see.</summary>
		DrawPhase GetPhasesToFilter(ref UIElementDrawParams drawParams);

		/// <summary>Called for each phase asked for; returning true skips the element's own drawing of a Before phase.</summary>
		bool DrawElement(DrawPhase drawPhase, ref UIElementDrawParams drawParams);
	}

	/// <summary>
	/// Takes part in the creation of child elements.
	/// </summary>
	public interface IUIElementCreationFilter
	{
		/// <summary>Called before the element positions its children; returning true skips the element's own positioning.</summary>
		bool BeforeCreateChildElements(UIElement parent);

		/// <summary>Called after the children have been created (also when BeforeCreateChildElements returned true).</summary>
		void AfterCreateChildElements(UIElement parent);
	}

	/// <summary>
	/// Chooses the cursor shown over an element.
	/// </summary>
	public interface IUIElementCursorFilter
	{
		/// <summary>The cursor to show over the element, or null to keep the element's own.</summary>
		Cursor BeforeSetCursor(UIElement element);
	}

	/// <summary>
	/// A control or component that has an image list for appearance images given by index or key.
	/// </summary>
	public interface IImageListProvider
	{
		/// <summary>The image list.</summary>
		ImageList ImageList { get; }
	}

	/// <summary>
	/// Something that can be shown as a popup (a menu, a control container).
	/// </summary>
	public interface IPopupItem
	{
		/// <summary>Whether the popup is showing.</summary>
		bool IsDisplayed { get; }

		/// <summary>Shows the popup for the owner control, next to the exclusion rectangle (screen coordinates).</summary>
		void Open(Control owner, Rectangle exclusionRect);

		/// <summary>Closes the popup.</summary>
		void Close();
	}

	/// <summary>
	/// What a tool tip shows.
	/// </summary>
	public class ToolTipInfo
	{
		/// <summary>The title.</summary>
		public string Title { get; set; }

		/// <summary>The text.</summary>
		public string ToolTipText { get; set; }

		/// <summary>Plain or formatted text.</summary>
		public ToolTipTextStyle ToolTipTextStyle { get; set; }

		/// <summary>How the tip is drawn.</summary>
		public ToolTipDisplayStyle DisplayStyle { get; set; }

		/// <summary>The image.</summary>
		public ToolTipImage ToolTipImage { get; set; }

		/// <summary>The maximum width, 0 for none.</summary>
		public int MaxWidth { get; set; }

		/// <summary>Whether the tip is shown.</summary>
		public DefaultableBoolean Enabled { get; set; }
	}

	/// <summary>
	/// An object that supplies the tool tip of an element.
	/// </summary>
	public interface IToolTipItem
	{
		/// <summary>Fills in and returns the tool tip for the element under the mouse.</summary>
		ToolTipInfo GetToolTipInfo(Point mousePosition, UIElement element, UIElement previousToolTipElement, ToolTipInfo toolTipInfoDefault);
	}

	/// <summary>
	/// Arguments naming an element.
	/// </summary>
	public class UIElementEventArgs : EventArgs
	{
		private readonly UIElement element;

		/// <summary>Creates the arguments.</summary>
		public UIElementEventArgs(UIElement element)
		{
			this.element = element;
		}

		/// <summary>The element.</summary>
		public UIElement Element
		{
			get { return this.element; }
		}
	}

	/// <summary>
	/// Handles an element event.
	/// </summary>
	public delegate void UIElementEventHandler(object sender, UIElementEventArgs e);

	#endregion // Filters, tool tips and events

	#region DrawCache

	/// <summary>
	/// Pens and brushes used while one control paints; disposed after the paint.
	/// </summary>
	public class DrawCache : IDisposable
	{
		/// <summary>The kinds of pen.</summary>
		public enum PenType
		{
			Solid,
			Dashed,
			Dotted
		}

		private readonly Dictionary<string, Pen> pens = new Dictionary<string, Pen>();
		private readonly Dictionary<int, SolidBrush> brushes = new Dictionary<int, SolidBrush>();

		/// <summary>A pen of the kind and colour (owned by the cache).</summary>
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

		/// <summary>A brush of the colour (owned by the cache).</summary>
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

		/// <summary>Disposes the pens and brushes.</summary>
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

	#endregion // DrawCache

	#region UIElementDrawParams

	/// <summary>
	/// What an element draws with: the graphics, the resolved appearance and the area to paint.
	/// </summary>
	public struct UIElementDrawParams
	{
		#region Private Members

		private readonly UIElement element;
		private readonly Graphics graphics;
		private readonly Rectangle invalidRect;
		private readonly DrawCache drawCache;
		private AppearanceData appearanceData;
		private DrawPhase drawPhase;

		#endregion // Private Members

		#region Constructor

		/// <summary>
		/// Creates the parameters for one element.
		/// </summary>
		public UIElementDrawParams(UIElement element, Graphics graphics, Rectangle invalidRect, AppearanceData appearanceData, DrawCache drawCache)
		{
			this.element = element;
			this.graphics = graphics;
			this.invalidRect = invalidRect;
			this.appearanceData = appearanceData;
			this.drawCache = drawCache ?? new DrawCache();
			this.drawPhase = DrawPhase.None;
		}

		#endregion // Constructor

		#region Properties

		/// <summary>The element being drawn.</summary>
		public UIElement Element
		{
			get { return this.element; }
		}

		/// <summary>The graphics to draw on.</summary>
		public Graphics Graphics
		{
			get { return this.graphics; }
		}

		/// <summary>The area being painted (control coordinates).</summary>
		public Rectangle InvalidRect
		{
			get { return this.invalidRect; }
		}

		/// <summary>The element's resolved appearance.</summary>
		public AppearanceData AppearanceData
		{
			get { return this.appearanceData; }
			set { this.appearanceData = value; }
		}

		/// <summary>The phase being drawn.</summary>
		public DrawPhase DrawPhase
		{
			get { return this.drawPhase; }
			set { this.drawPhase = value; }
		}

		/// <summary>The pens and brushes of this paint.</summary>
		public DrawCache DrawCache
		{
			get { return this.drawCache; }
		}

		/// <summary>The font of the element's appearance (owned by the caller; dispose it).</summary>
		public Font CreateFont()
		{
			Control control = this.element != null ? this.element.Control : null;
			return this.appearanceData.CreateFont(control != null ? control.Font : Control.DefaultFont);
		}

		#endregion // Properties

		#region Methods

		/// <summary>A pen of the kind and colour, disposed after the paint.</summary>
		public Pen GetPen(DrawCache.PenType penType, Color color)
		{
			return this.drawCache.GetPen(penType, color);
		}

		/// <summary>
		/// Fills the rectangle with the appearance's back colour (a gradient towards BackColor2 when a gradient style is set).
		/// </summary>
		public void DrawBackColor(ref AppearanceData appearance, Rectangle rect, Rectangle invalidRect, bool enabled)
		{
			Rectangle area = Rectangle.Intersect(rect, invalidRect);

			if (area.Width <= 0 || area.Height <= 0 || this.graphics == null)
				return;

			Color color = appearance.BackColor;

			if (!enabled && appearance.HasPropertyBeenSet(AppearancePropFlags.BackColorDisabled))
				color = appearance.BackColorDisabled;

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

		/// <summary>
		/// Draws the element's borders in the style on the given sides, with the appearance's border colour.
		/// </summary>
		public void DrawBorders(UIElementBorderStyle borderStyle, Border3DSide sides)
		{
			Color color = this.appearanceData.HasPropertyBeenSet(AppearancePropFlags.BorderColor) ? this.appearanceData.BorderColor : SystemColors.ControlDark;
			Rectangle rect = this.element != null ? this.element.Rect : Rectangle.Empty;
			this.DrawBorders(borderStyle, sides, color, rect, this.invalidRect);
		}

		/// <summary>
		/// Draws borders in the style on the given sides of the rectangle.
		/// </summary>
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

		/// <summary>
		/// Draws a focus rectangle.
		/// </summary>
		public void DrawFocusRectangle(Rectangle rect)
		{
			if (this.graphics != null && rect.Width > 0 && rect.Height > 0)
				ControlPaint.DrawFocusRectangle(this.graphics, rect);
		}

		/// <summary>
		/// Draws an image in the rectangle, scaled down to fit (keeping its proportions) when asked, centred.
		/// </summary>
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

		/// <summary>
		/// Draws text in the rectangle with the appearance's fore colour, font and alignment.
		/// </summary>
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

		#endregion // Methods
	}

	#endregion // UIElementDrawParams

	#region UIElement

	/// <summary>
	/// A rectangle of a control that draws itself and its child elements and reacts to the mouse.
	/// </summary>
	public abstract class UIElement : DisposableObject
	{
		#region Private Members

		private readonly UIElement parent;
		private Rectangle rect;
		private bool childElementsDirty = true;
		private object primaryContext;
		private UIElementBorderStyle borderStyle = UIElementBorderStyle.None;
		private Border3DSide borderSides = Border3DSide.All;
		private IToolTipItem toolTipItem;
		private bool enabled = true;

		/// <summary>
		/// The child elements; derived classes may set it to null to start a new collection.
		/// </summary>
		protected UIElementsCollection childElementsCollection;

		#endregion // Private Members

		#region Constructor

		/// <summary>
		/// Creates an element under the given parent (null for a control's main element).
		/// </summary>
		protected UIElement(UIElement parent)
		{
			this.parent = parent;
		}

		#endregion // Constructor

		#region Properties

		/// <summary>The parent element.</summary>
		public UIElement Parent
		{
			get { return this.parent; }
		}

		/// <summary>The rectangle in control coordinates. Changing it makes the children be positioned again.</summary>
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

		/// <summary>The rectangle less the borders.</summary>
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

		/// <summary>The part of the rectangle not clipped by the ancestors.</summary>
		public virtual Rectangle ClipRect
		{
			get
			{
				if (this.parent == null)
					return this.Rect;

				return Rectangle.Intersect(this.Rect, this.parent.ClipRect);
			}
		}

		/// <summary>Whether the whole element can be seen.</summary>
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

		/// <summary>The child elements (a new collection when there is none).</summary>
		public UIElementsCollection ChildElements
		{
			get
			{
				if (this.childElementsCollection == null)
					this.childElementsCollection = new UIElementsCollection();

				return this.childElementsCollection;
			}
		}

		/// <summary>The object the element stands for.</summary>
		public object PrimaryContext
		{
			get { return this.primaryContext; }
			set { this.primaryContext = value; }
		}

		/// <summary>The control's main element this element belongs to.</summary>
		public virtual ControlUIElementBase ControlElement
		{
			get { return this.parent != null ? this.parent.ControlElement : null; }
		}

		/// <summary>The control the element is drawn on.</summary>
		public virtual Control Control
		{
			get
			{
				ControlUIElementBase controlElement = this.ControlElement;
				return controlElement != null ? controlElement.Control : null;
			}
		}

		/// <summary>The border style.</summary>
		public virtual UIElementBorderStyle BorderStyle
		{
			get { return this.borderStyle; }
			set { this.borderStyle = value; }
		}

		/// <summary>The sides that have a border.</summary>
		public virtual Border3DSide BorderSides
		{
			get { return this.borderSides; }
			set { this.borderSides = value; }
		}

		/// <summary>The cursor over the element, or null for the parent's.</summary>
		public virtual Cursor Cursor
		{
			get { return null; }
		}

		/// <summary>Whether the element is enabled (and its parent is).</summary>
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

		/// <summary>The app-styling role of the element, or null.</summary>
		public virtual UIRole UIRole
		{
			get { return null; }
		}

		/// <summary>The role used to resolve the element's appearance.</summary>
		public UIRole UIRoleResolved
		{
			get { return this.UIRole; }
		}

		/// <summary>The object that supplies the element's tool tip, or null.</summary>
		public virtual IToolTipItem ToolTipItem
		{
			get { return this.toolTipItem; }
			set { this.toolTipItem = value; }
		}

		/// <summary>Whether the element draws a focus rectangle when its control has the focus.</summary>
		protected virtual bool DrawsFocusRect
		{
			get { return false; }
		}

		/// <summary>Whether the children need to be positioned again.</summary>
		protected bool ChildElementsDirty
		{
			get { return this.childElementsDirty; }
		}

		#endregion // Properties

		#region Child elements

		/// <summary>
		/// Marks the children to be positioned again and repaints the element.
		/// </summary>
		public void DirtyChildElements()
		{
			this.DirtyChildElements(true);
		}

		/// <summary>
		/// Marks the children to be positioned again, repainting the element when asked.
		/// </summary>
		public virtual void DirtyChildElements(bool invalidate)
		{
			this.childElementsDirty = true;

			if (invalidate)
				this.Invalidate();
		}

		/// <summary>
		/// Positions the children if they are dirty: asks the creation filter, then <see cref="PositionChildElements"/>.
		/// </summary>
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

		/// <summary>
		/// Verifies the children of this element and of all its descendants.
		/// </summary>
		public void VerifyChildElements(bool recursive)
		{
			this.VerifyChildElements();

			if (!recursive || this.childElementsCollection == null)
				return;

			foreach (UIElement child in this.childElementsCollection)
				child.VerifyChildElements(true);
		}

		/// <summary>
		/// Creates and positions the child elements. The default keeps the children there are.
		/// </summary>
		protected virtual void PositionChildElements()
		{
		}

		/// <summary>
		/// Finds the first element of exactly the given type in the collection, removing it when asked.
		/// </summary>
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

		/// <summary>
		/// Finds the first element of exactly the given type with the given primary context, removing it when asked.
		/// </summary>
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

		#endregion // Child elements

		#region Search

		/// <summary>
		/// The deepest element under the point (control coordinates), or null when the point is outside this element.
		/// </summary>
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

		/// <summary>
		/// This element or the nearest ancestor of the given type, or null.
		/// </summary>
		public UIElement GetAncestor(Type type)
		{
			for (UIElement element = this; element != null; element = element.parent)
			{
				if (type.IsInstanceOfType(element))
					return element;
			}

			return null;
		}

		/// <summary>
		/// This element or the first descendant of the given type, or null.
		/// </summary>
		public UIElement GetDescendant(Type type)
		{
			return this.GetDescendant(type, null);
		}

		/// <summary>
		/// This element or the first descendant of the given type that stands for the given context (any when null), or null.
		/// </summary>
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

		/// <summary>
		/// Whether the element stands for the object (as its primary context or a context of that type).
		/// </summary>
		public bool HasContext(object context)
		{
			if (context == null)
				return false;

			if (object.Equals(this.primaryContext, context))
				return true;

			return object.Equals(this.GetContext(context.GetType(), false), context);
		}

		/// <summary>
		/// The primary context.
		/// </summary>
		public object GetContext()
		{
			return this.primaryContext;
		}

		/// <summary>
		/// The context of the given type of this element or, failing that, of its ancestors.
		/// </summary>
		public object GetContext(Type type)
		{
			return this.GetContext(type, true);
		}

		/// <summary>
		/// The context of the given type of this element or, when asked, of its ancestors.
		/// </summary>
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

		#endregion // Search

		#region Drawing

		/// <summary>
		/// Repaints the element.
		/// </summary>
		public virtual void Invalidate()
		{
			Control control = this.Control;

			if (control != null && !control.IsDisposed)
				control.Invalidate(this.Rect);
		}

		/// <summary>
		/// Resolves the element's appearance. The default adds nothing.
		/// </summary>
		protected virtual void InitAppearance(ref AppearanceData appearance, ref AppearancePropFlags requestedProps)
		{
		}

		/// <summary>
		/// Resolves the appearance through the parent (for elements that take their look from their parent).
		/// </summary>
		protected void InitAppearanceFromParent(ref AppearanceData appearance, ref AppearancePropFlags requestedProps)
		{
			if (this.parent != null)
				this.parent.InitAppearance(ref appearance, ref requestedProps);
		}

		/// <summary>
		/// Resolves the element's appearance for the requested properties.
		/// </summary>
		public AppearanceData ResolveAppearance(AppearancePropFlags requestedProps)
		{
			AppearanceData appearance = new AppearanceData();
			this.InitAppearance(ref appearance, ref requestedProps);
			return appearance;
		}

		/// <summary>Fills the background.</summary>
		protected virtual void DrawBackColor(ref UIElementDrawParams drawParams)
		{
			AppearanceData appearance = drawParams.AppearanceData;
			drawParams.DrawBackColor(ref appearance, this.Rect, drawParams.InvalidRect, this.Enabled);
		}

		/// <summary>Draws a background image. The default draws nothing.</summary>
		protected virtual void DrawImageBackground(ref UIElementDrawParams drawParams)
		{
		}

		/// <summary>Draws the borders.</summary>
		protected virtual void DrawBorders(ref UIElementDrawParams drawParams)
		{
			drawParams.DrawBorders(this.BorderStyle, this.BorderSides);
		}

		/// <summary>Draws the image. The default draws nothing.</summary>
		protected virtual void DrawImage(ref UIElementDrawParams drawParams)
		{
		}

		/// <summary>Draws the foreground (text). The default draws nothing.</summary>
		protected virtual void DrawForeground(ref UIElementDrawParams drawParams)
		{
		}

		/// <summary>Draws the focus rectangle.</summary>
		protected virtual void DrawFocus(ref UIElementDrawParams drawParams)
		{
			drawParams.DrawFocusRectangle(Rectangle.Inflate(this.RectInsideBorders, -1, -1));
		}

		/// <summary>
		/// Draws the element and its children, phase by phase, letting the draw filter take over the phases it asks for.
		/// </summary>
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

					if (!UIElement.Filter(drawFilter, phases, DrawPhase.BeforeDrawImageBackground, ref drawParams))
						this.DrawImageBackground(ref drawParams);
					UIElement.Filter(drawFilter, phases, DrawPhase.AfterDrawImageBackground, ref drawParams);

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

		#endregion // Drawing

		#region Mouse

		/// <summary>
		/// The mouse went down over the element. Return true when handled; set captureMouseForElement to get the rest of the mouse gesture.
		/// </summary>
		protected virtual bool OnMouseDown(MouseEventArgs e, bool adjustableArea, ref UIElement captureMouseForElement)
		{
			return false;
		}

		/// <summary>
		/// The mouse went up (over the element, or anywhere when it has the capture). Return true when handled.
		/// </summary>
		protected virtual bool OnMouseUp(MouseEventArgs e)
		{
			return false;
		}

		/// <summary>The mouse moved over the element (or anywhere when it has the capture).</summary>
		protected virtual void OnMouseMove(MouseEventArgs e)
		{
		}

		/// <summary>The mouse entered the element.</summary>
		protected virtual void OnMouseEnter()
		{
		}

		/// <summary>The mouse left the element.</summary>
		protected virtual void OnMouseLeave()
		{
		}

		/// <summary>The element was clicked (mouse down and up over it).</summary>
		protected virtual void OnClick()
		{
		}

		/// <summary>The element was double-clicked. Return true when handled.</summary>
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

		/// <summary>
		/// Clicks the element as if the user had clicked it.
		/// </summary>
		public void PerformClick()
		{
			if (this.Enabled)
				this.OnClick();
		}

		#endregion // Mouse

		#region Dispose

		/// <summary>
		/// Disposes the children.
		/// </summary>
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

		#endregion // Dispose
	}

	#endregion // UIElement
}
