// Stand-in for the vendor's control and component bases, written from the callers in src/. Not the vendor's code.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Infragistics.Shared;
using Infragistics.Win.AppStyling;

namespace Infragistics.Win
{
	#region PropertyChangedEventArgs

	/// <summary>
	/// Arguments of PropertyChanged: the description of the change.
	/// </summary>
	public class PropertyChangedEventArgs : EventArgs
	{
		private readonly PropChangeInfo changeInfo;

		/// <summary>
		/// Creates the arguments.
		/// </summary>
		public PropertyChangedEventArgs(PropChangeInfo changeInfo)
		{
			this.changeInfo = changeInfo;
		}

		/// <summary>The change.</summary>
		public PropChangeInfo ChangeInfo
		{
			get { return this.changeInfo; }
		}
	}

	/// <summary>
	/// Handles PropertyChanged.
	/// </summary>
	public delegate void PropertyChangedEventHandler(object sender, PropertyChangedEventArgs e);

	#endregion // PropertyChangedEventArgs

	#region UltraControlBase

	/// <summary>
	/// A control that paints its UI element tree, lays it out on resize and routes the mouse to its elements.
	/// </summary>
	public abstract class UltraControlBase : Control, ISupportAppStyling
	{
		#region Private Members

		private ControlUIElementBase defaultControlElement;
		private ComponentRole componentRole;
		private IUIElementDrawFilter drawFilter;
		private IUIElementCreationFilter creationFilter;
		private IUIElementCursorFilter cursorFilter;
		private string styleLibraryName;
		private string styleSetName;
		private bool useAppStyling = true;
		private DefaultableBoolean useOsThemes;
		private DefaultableBoolean useFlatMode;
		private ToolTip toolTip;

		#endregion // Private Members

		#region Constructor

		/// <summary>
		/// Creates the control, painted by its elements.
		/// </summary>
		protected UltraControlBase()
		{
			this.SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer
				| ControlStyles.ResizeRedraw | ControlStyles.SupportsTransparentBackColor, true);
		}

		#endregion // Constructor

		#region Events

		/// <summary>
		/// Raised when a property of the control (or of one of its sub-objects) changed.
		/// </summary>
		public event PropertyChangedEventHandler PropertyChanged;

		#endregion // Events

		#region Properties

		/// <summary>
		/// The main element of the control. The default is a plain element covering the client area.
		/// </summary>
		protected virtual ControlUIElementBase ControlUIElement
		{
			get
			{
				if (this.defaultControlElement == null)
					this.defaultControlElement = new ControlUIElementBase(this, this);

				return this.defaultControlElement;
			}
		}

		/// <summary>The main element (for code outside the control).</summary>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public ControlUIElementBase MainUIElement
		{
			get { return this.ControlUIElement; }
		}

		/// <summary>The app-styling role of the control.</summary>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public ComponentRole ComponentRole
		{
			get
			{
				if (this.componentRole == null)
					this.componentRole = this.CreateComponentRole();

				return this.componentRole;
			}
		}

		/// <summary>The filter that takes over draw phases of the elements.</summary>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public IUIElementDrawFilter DrawFilter
		{
			get { return this.drawFilter; }
			set
			{
				if (this.drawFilter == value)
					return;

				this.drawFilter = value;
				this.NotifyPropChange(UltraControlPropIds.DrawFilter);
				this.Invalidate();
			}
		}

		/// <summary>The filter that takes part in creating the elements.</summary>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public IUIElementCreationFilter CreationFilter
		{
			get { return this.creationFilter; }
			set
			{
				if (this.creationFilter == value)
					return;

				this.creationFilter = value;
				this.NotifyPropChange(UltraControlPropIds.CreationFilter);
				this.DirtyAllElements();
			}
		}

		/// <summary>The filter that chooses cursors over the elements.</summary>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public IUIElementCursorFilter CursorFilter
		{
			get { return this.cursorFilter; }
			set
			{
				if (this.cursorFilter == value)
					return;

				this.cursorFilter = value;
				this.NotifyPropChange(UltraControlPropIds.CursorFilter);
			}
		}

		/// <summary>The style library used (null: the application's).</summary>
		[DefaultValue(null)]
		public string StyleLibraryName
		{
			get { return this.styleLibraryName; }
			set
			{
				if (this.styleLibraryName == value)
					return;

				this.styleLibraryName = value;

				if (this.ComponentRole != null)
					this.ComponentRole.StyleLibraryName = value;

				this.NotifyPropChange(UltraControlPropIds.StyleLibraryName);
			}
		}

		/// <summary>The style set used (null: the default).</summary>
		[DefaultValue(null)]
		public string StyleSetName
		{
			get { return this.styleSetName; }
			set
			{
				if (this.styleSetName == value)
					return;

				this.styleSetName = value;

				if (this.ComponentRole != null)
					this.ComponentRole.StyleSetName = value;

				this.NotifyPropChange(UltraControlPropIds.StyleSetName);
			}
		}

		/// <summary>Whether application styling is used.</summary>
		[DefaultValue(true)]
		public bool UseAppStyling
		{
			get { return this.useAppStyling; }
			set
			{
				if (this.useAppStyling == value)
					return;

				this.useAppStyling = value;

				if (this.ComponentRole != null)
					this.ComponentRole.UseAppStyling = value;

				this.NotifyPropChange(UltraControlPropIds.UseAppStyling);
			}
		}

		/// <summary>Whether OS themes are used.</summary>
		[DefaultValue(DefaultableBoolean.Default)]
		public DefaultableBoolean UseOsThemes
		{
			get { return this.useOsThemes; }
			set
			{
				if (this.useOsThemes == value)
					return;

				this.useOsThemes = value;
				this.NotifyPropChange(UltraControlPropIds.UseOsThemes);
				this.Invalidate();
			}
		}

		/// <summary>Whether the control is drawn flat.</summary>
		[DefaultValue(DefaultableBoolean.Default)]
		public DefaultableBoolean UseFlatMode
		{
			get { return this.useFlatMode; }
			set
			{
				if (this.useFlatMode == value)
					return;

				this.useFlatMode = value;
				this.NotifyPropChange(UltraControlPropIds.UseFlatMode);
				this.Invalidate();
			}
		}

		#endregion // Properties

		#region Methods

		/// <summary>
		/// Creates the app-styling role of the control.
		/// </summary>
		protected virtual ComponentRole CreateComponentRole()
		{
			return new ComponentRole(this, this.GetType().Name);
		}

		/// <summary>
		/// Raises PropertyChanged for the property id.
		/// </summary>
		protected void NotifyPropChange(Enum propId)
		{
			this.NotifyPropChange(propId, null);
		}

		/// <summary>
		/// Raises PropertyChanged for the property id, caused by the given change of a sub-object.
		/// </summary>
		protected virtual void NotifyPropChange(Enum propId, PropChangeInfo trigger)
		{
			this.OnPropertyChanged(new PropertyChangedEventArgs(new PropChangeInfo(this, propId, trigger)));
		}

		/// <summary>
		/// Called when a property changed; raises PropertyChanged.
		/// </summary>
		protected virtual void OnPropertyChanged(PropertyChangedEventArgs e)
		{
			PropertyChangedEventHandler handler = this.PropertyChanged;

			if (handler != null)
				handler(this, e);
		}

		/// <summary>
		/// Makes the whole element tree be positioned again and repaints.
		/// </summary>
		protected void DirtyAllElements()
		{
			ControlUIElementBase element = this.ControlUIElement;

			if (element != null)
				element.DirtyChildElements(true);

			this.Invalidate();
		}

		#endregion // Methods

		#region Control overrides

		/// <summary>Paints the elements.</summary>
		protected override void OnPaint(PaintEventArgs e)
		{
			ControlUIElementBase element = this.ControlUIElement;

			if (element != null)
				element.Draw(e.Graphics, e.ClipRectangle);

			base.OnPaint(e);
		}

		/// <summary>Lays the elements out again.</summary>
		protected override void OnResize(EventArgs e)
		{
			ControlUIElementBase element = this.ControlUIElement;

			if (element != null)
				element.DirtyChildElements(false);

			base.OnResize(e);
			this.Invalidate();
		}

		/// <summary>Routes the mouse down to the elements.</summary>
		protected override void OnMouseDown(MouseEventArgs e)
		{
			ControlUIElementBase element = this.ControlUIElement;

			if (element != null)
				element.ProcessMouseDown(e);

			base.OnMouseDown(e);
		}

		/// <summary>Routes the mouse up to the elements.</summary>
		protected override void OnMouseUp(MouseEventArgs e)
		{
			ControlUIElementBase element = this.ControlUIElement;

			if (element != null)
				element.ProcessMouseUp(e);

			base.OnMouseUp(e);
		}

		/// <summary>Routes the mouse move to the elements.</summary>
		protected override void OnMouseMove(MouseEventArgs e)
		{
			ControlUIElementBase element = this.ControlUIElement;

			if (element != null)
				element.ProcessMouseMove(e);

			base.OnMouseMove(e);
		}

		/// <summary>Tells the elements the mouse left.</summary>
		protected override void OnMouseLeave(EventArgs e)
		{
			ControlUIElementBase element = this.ControlUIElement;

			if (element != null)
				element.ProcessMouseLeave();

			if (this.toolTip != null)
				this.toolTip.Hide(this);

			base.OnMouseLeave(e);
		}

		/// <summary>Routes the double click to the elements.</summary>
		protected override void OnDoubleClick(EventArgs e)
		{
			ControlUIElementBase element = this.ControlUIElement;

			if (element != null)
				element.ProcessDoubleClick(this.PointToClient(Control.MousePosition));

			base.OnDoubleClick(e);
		}

		/// <summary>Shows the tool tip of the element under the pointer (the first with a tool tip item, going up).</summary>
		protected override void OnMouseHover(EventArgs e)
		{
			base.OnMouseHover(e);

			ControlUIElementBase main = this.ControlUIElement;
			Point location = this.PointToClient(Control.MousePosition);
			UIElement element = main != null ? main.ElementFromPoint(location) : null;

			while (element != null && element.ToolTipItem == null)
				element = element.Parent;

			if (element == null)
				return;

			ToolTipInfo info = element.ToolTipItem.GetToolTipInfo(location, element, null, new ToolTipInfo());

			if (info == null || string.IsNullOrEmpty(info.ToolTipText))
				return;

			if (this.toolTip == null)
				this.toolTip = new ToolTip();

			this.toolTip.ToolTipTitle = info.Title ?? string.Empty;
			this.toolTip.Show(info.ToolTipText, this, location.X, location.Y + 20, 5000);
		}

		/// <summary>Repaints for the focus rectangle.</summary>
		protected override void OnGotFocus(EventArgs e)
		{
			base.OnGotFocus(e);
			this.Invalidate();
		}

		/// <summary>Repaints for the focus rectangle.</summary>
		protected override void OnLostFocus(EventArgs e)
		{
			base.OnLostFocus(e);
			this.Invalidate();
		}

		/// <summary>Repaints the disabled look.</summary>
		protected override void OnEnabledChanged(EventArgs e)
		{
			base.OnEnabledChanged(e);
			this.Invalidate();
		}

		/// <summary>Disposes the default main element.</summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && this.defaultControlElement != null)
			{
				this.defaultControlElement.Dispose();
				this.defaultControlElement = null;
			}

			if (disposing && this.toolTip != null)
			{
				this.toolTip.Dispose();
				this.toolTip = null;
			}

			base.Dispose(disposing);
		}

		#endregion // Control overrides
	}

	#endregion // UltraControlBase

	#region UltraStylableComponent

	/// <summary>
	/// A component with app-styling settings and property change notification.
	/// </summary>
	public abstract class UltraStylableComponent : Component, ISupportAppStyling
	{
		#region Private Members

		private ComponentRole componentRole;
		private string styleLibraryName;
		private string styleSetName;
		private bool useAppStyling = true;

		#endregion // Private Members

		#region Events

		/// <summary>
		/// Raised when a property of the component (or of one of its sub-objects) changed.
		/// </summary>
		public event PropertyChangedEventHandler PropertyChanged;

		#endregion // Events

		#region Properties

		/// <summary>The app-styling role of the component.</summary>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public ComponentRole ComponentRole
		{
			get
			{
				if (this.componentRole == null)
					this.componentRole = this.CreateComponentRole();

				return this.componentRole;
			}
		}

		/// <summary>The style library used (null: the application's).</summary>
		[DefaultValue(null)]
		public string StyleLibraryName
		{
			get { return this.styleLibraryName; }
			set
			{
				if (this.styleLibraryName == value)
					return;

				this.styleLibraryName = value;

				if (this.ComponentRole != null)
					this.ComponentRole.StyleLibraryName = value;

				this.NotifyPropChange(UltraControlPropIds.StyleLibraryName);
			}
		}

		/// <summary>The style set used (null: the default).</summary>
		[DefaultValue(null)]
		public string StyleSetName
		{
			get { return this.styleSetName; }
			set
			{
				if (this.styleSetName == value)
					return;

				this.styleSetName = value;

				if (this.ComponentRole != null)
					this.ComponentRole.StyleSetName = value;

				this.NotifyPropChange(UltraControlPropIds.StyleSetName);
			}
		}

		/// <summary>Whether application styling is used.</summary>
		[DefaultValue(true)]
		public bool UseAppStyling
		{
			get { return this.useAppStyling; }
			set
			{
				if (this.useAppStyling == value)
					return;

				this.useAppStyling = value;

				if (this.ComponentRole != null)
					this.ComponentRole.UseAppStyling = value;

				this.NotifyPropChange(UltraControlPropIds.UseAppStyling);
			}
		}

		#endregion // Properties

		#region Methods

		/// <summary>
		/// Creates the app-styling role of the component.
		/// </summary>
		protected virtual ComponentRole CreateComponentRole()
		{
			return new ComponentRole(this, this.GetType().Name);
		}

		/// <summary>
		/// Raises PropertyChanged for the property id.
		/// </summary>
		protected void NotifyPropChange(Enum propId)
		{
			this.NotifyPropChange(propId, null);
		}

		/// <summary>
		/// Raises PropertyChanged for the property id, caused by the given change of a sub-object.
		/// </summary>
		protected virtual void NotifyPropChange(Enum propId, PropChangeInfo trigger)
		{
			this.OnPropertyChanged(new PropertyChangedEventArgs(new PropChangeInfo(this, propId, trigger)));
		}

		/// <summary>
		/// Called when a property changed; raises PropertyChanged.
		/// </summary>
		protected virtual void OnPropertyChanged(PropertyChangedEventArgs e)
		{
			PropertyChangedEventHandler handler = this.PropertyChanged;

			if (handler != null)
				handler(this, e);
		}

		/// <summary>Whether the style library name is set.</summary>
		protected bool ShouldSerializeStyleLibraryName()
		{
			return !string.IsNullOrEmpty(this.styleLibraryName);
		}

		/// <summary>Clears the style library name.</summary>
		public void ResetStyleLibraryName()
		{
			this.StyleLibraryName = null;
		}

		/// <summary>Whether the style set name is set.</summary>
		protected bool ShouldSerializeStyleSetName()
		{
			return !string.IsNullOrEmpty(this.styleSetName);
		}

		/// <summary>Clears the style set name.</summary>
		public void ResetStyleSetName()
		{
			this.StyleSetName = null;
		}

		#endregion // Methods
	}

	#endregion // UltraStylableComponent

	#region UltraComponentControlManagerBase

	/// <summary>
	/// A component that manages controls of its own (menus, dialogs): enabled and visible state, filters and look settings.
	/// </summary>
	public abstract class UltraComponentControlManagerBase : UltraStylableComponent
	{
		#region Private Members

		private bool enabled = true;
		private bool visible = true;
		private Cursor cursor;
		private TextRenderingMode textRenderingMode;
		private DefaultableBoolean useFlatMode;
		private DefaultableBoolean useOsThemes;
		private IUIElementDrawFilter drawFilter;
		private IUIElementCreationFilter creationFilter;
		private IUIElementCursorFilter cursorFilter;

		#endregion // Private Members

		#region Properties

		/// <summary>Whether the managed controls are enabled.</summary>
		[DefaultValue(true)]
		public bool Enabled
		{
			get { return this.enabled; }
			set
			{
				if (this.enabled == value)
					return;

				this.enabled = value;
				this.ChangeControlsEnabledState();
				this.NotifyPropChange(UltraControlPropIds.Enabled);
			}
		}

		/// <summary>Whether the managed controls are visible.</summary>
		[DefaultValue(true)]
		public bool Visible
		{
			get { return this.visible; }
			set
			{
				if (this.visible == value)
					return;

				this.visible = value;
				this.ChangeControlsVisibleState();
				this.NotifyPropChange(UltraControlPropIds.Visible);
			}
		}

		/// <summary>The cursor over the managed controls (null: their own).</summary>
		[DefaultValue(null)]
		public Cursor Cursor
		{
			get { return this.cursor; }
			set { this.cursor = value; }
		}

		/// <summary>How text is rendered.</summary>
		[DefaultValue(TextRenderingMode.Default)]
		public TextRenderingMode TextRenderingMode
		{
			get { return this.textRenderingMode; }
			set
			{
				this.textRenderingMode = value;
				this.NotifyPropChange(UltraControlPropIds.TextRenderingMode);
				this.InvalidateControls();
			}
		}

		/// <summary>Whether the managed controls are drawn flat.</summary>
		[DefaultValue(DefaultableBoolean.Default)]
		public DefaultableBoolean UseFlatMode
		{
			get { return this.useFlatMode; }
			set
			{
				this.useFlatMode = value;
				this.NotifyPropChange(UltraControlPropIds.UseFlatMode);
				this.InvalidateControls();
			}
		}

		/// <summary>Whether OS themes are used.</summary>
		[DefaultValue(DefaultableBoolean.Default)]
		public DefaultableBoolean UseOsThemes
		{
			get { return this.useOsThemes; }
			set
			{
				this.useOsThemes = value;
				this.NotifyPropChange(UltraControlPropIds.UseOsThemes);
				this.InvalidateControls();
			}
		}

		/// <summary>The draw filter for the managed controls' elements.</summary>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public IUIElementDrawFilter DrawFilter
		{
			get { return this.drawFilter; }
			set
			{
				if (this.drawFilter == value)
					return;

				this.drawFilter = value;
				this.NotifyPropChange(UltraControlPropIds.DrawFilter);
				this.InvalidateControls();
			}
		}

		/// <summary>The creation filter for the managed controls' elements.</summary>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public IUIElementCreationFilter CreationFilter
		{
			get { return this.creationFilter; }
			set
			{
				if (this.creationFilter == value)
					return;

				this.creationFilter = value;
				this.NotifyPropChange(UltraControlPropIds.CreationFilter);
				this.DirtyChildElements();
			}
		}

		/// <summary>The cursor filter for the managed controls' elements.</summary>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public IUIElementCursorFilter CursorFilter
		{
			get { return this.cursorFilter; }
			set
			{
				if (this.cursorFilter == value)
					return;

				this.cursorFilter = value;
				this.NotifyPropChange(UltraControlPropIds.CursorFilter);
			}
		}

		#endregion // Properties

		#region Methods

		/// <summary>Called when Enabled changed.</summary>
		protected virtual void ChangeControlsEnabledState()
		{
		}

		/// <summary>Called when Visible changed.</summary>
		protected virtual void ChangeControlsVisibleState()
		{
		}

		/// <summary>Makes the managed controls position their elements again.</summary>
		protected virtual void DirtyChildElements()
		{
		}

		/// <summary>Repaints the managed controls.</summary>
		protected virtual void InvalidateControls()
		{
		}

		#endregion // Methods
	}

	#endregion // UltraComponentControlManagerBase
}
