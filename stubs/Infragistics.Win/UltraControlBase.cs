// Stand-in for the vendor's control and component bases, written from the callers in src/. Not the vendor's code.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Infragistics.Shared;
using Infragistics.Win.AppStyling;

namespace Infragistics.Win
{
	public class PropertyChangedEventArgs : EventArgs
	{
		private readonly PropChangeInfo changeInfo;

		public PropertyChangedEventArgs(PropChangeInfo changeInfo)
		{
			this.changeInfo = changeInfo;
		}

		public PropChangeInfo ChangeInfo
		{
			get { return this.changeInfo; }
		}
	}

	public abstract class UltraControlBase : Control, ISupportAppStyling
	{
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

		protected UltraControlBase()
		{
			this.SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer
				| ControlStyles.ResizeRedraw | ControlStyles.SupportsTransparentBackColor, true);
		}

		protected virtual ControlUIElementBase ControlUIElement
		{
			get
			{
				if (this.defaultControlElement == null)
					this.defaultControlElement = new ControlUIElementBase(this, this);

				return this.defaultControlElement;
			}
		}

		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public ControlUIElementBase MainUIElement
		{
			get { return this.ControlUIElement; }
		}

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

		protected virtual ComponentRole CreateComponentRole()
		{
			return new ComponentRole(this, this.GetType().Name);
		}

		protected void NotifyPropChange(Enum propId)
		{
			this.NotifyPropChange(propId, null);
		}

		protected virtual void NotifyPropChange(Enum propId, PropChangeInfo trigger)
		{
			this.OnPropertyChanged(new PropertyChangedEventArgs(new PropChangeInfo(this, propId, trigger)));
		}

		protected virtual void OnPropertyChanged(PropertyChangedEventArgs e)
		{
		}

		protected void DirtyAllElements()
		{
			ControlUIElementBase element = this.ControlUIElement;

			if (element != null)
				element.DirtyChildElements(true);

			this.Invalidate();
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			ControlUIElementBase element = this.ControlUIElement;

			if (element != null)
				element.Draw(e.Graphics, e.ClipRectangle);

			base.OnPaint(e);
		}

		protected override void OnResize(EventArgs e)
		{
			ControlUIElementBase element = this.ControlUIElement;

			if (element != null)
				element.DirtyChildElements(false);

			base.OnResize(e);
			this.Invalidate();
		}

		protected override void OnMouseDown(MouseEventArgs e)
		{
			ControlUIElementBase element = this.ControlUIElement;

			if (element != null)
				element.ProcessMouseDown(e);

			base.OnMouseDown(e);
		}

		protected override void OnMouseUp(MouseEventArgs e)
		{
			ControlUIElementBase element = this.ControlUIElement;

			if (element != null)
				element.ProcessMouseUp(e);

			base.OnMouseUp(e);
		}

		protected override void OnMouseMove(MouseEventArgs e)
		{
			ControlUIElementBase element = this.ControlUIElement;

			if (element != null)
				element.ProcessMouseMove(e);

			base.OnMouseMove(e);
		}

		protected override void OnMouseLeave(EventArgs e)
		{
			ControlUIElementBase element = this.ControlUIElement;

			if (element != null)
				element.ProcessMouseLeave();

			if (this.toolTip != null)
				this.toolTip.Hide(this);

			base.OnMouseLeave(e);
		}

		protected override void OnDoubleClick(EventArgs e)
		{
			ControlUIElementBase element = this.ControlUIElement;

			if (element != null)
				element.ProcessDoubleClick(this.PointToClient(Control.MousePosition));

			base.OnDoubleClick(e);
		}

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

		protected override void OnGotFocus(EventArgs e)
		{
			base.OnGotFocus(e);
			this.Invalidate();
		}

		protected override void OnLostFocus(EventArgs e)
		{
			base.OnLostFocus(e);
			this.Invalidate();
		}

		protected override void OnEnabledChanged(EventArgs e)
		{
			base.OnEnabledChanged(e);
			this.Invalidate();
		}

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
	}

	public abstract class UltraStylableComponent : Component, ISupportAppStyling
	{
		private ComponentRole componentRole;
		private string styleLibraryName;
		private string styleSetName;
		private bool useAppStyling = true;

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

		protected virtual ComponentRole CreateComponentRole()
		{
			return new ComponentRole(this, this.GetType().Name);
		}

		protected void NotifyPropChange(Enum propId)
		{
			this.NotifyPropChange(propId, null);
		}

		protected virtual void NotifyPropChange(Enum propId, PropChangeInfo trigger)
		{
			this.OnPropertyChanged(new PropertyChangedEventArgs(new PropChangeInfo(this, propId, trigger)));
		}

		protected virtual void OnPropertyChanged(PropertyChangedEventArgs e)
		{
		}

	}

	public abstract class UltraComponentControlManagerBase : UltraStylableComponent
	{
		private bool enabled = true;
		private bool visible = true;
		private Cursor cursor;
		private TextRenderingMode textRenderingMode;
		private DefaultableBoolean useFlatMode;
		private DefaultableBoolean useOsThemes;
		private IUIElementDrawFilter drawFilter;
		private IUIElementCreationFilter creationFilter;
		private IUIElementCursorFilter cursorFilter;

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

		[DefaultValue(null)]
		public Cursor Cursor
		{
			get { return this.cursor; }
			set { this.cursor = value; }
		}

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

		protected virtual void ChangeControlsEnabledState()
		{
		}

		protected virtual void ChangeControlsVisibleState()
		{
		}

		protected virtual void DirtyChildElements()
		{
		}

		protected virtual void InvalidateControls()
		{
		}
	}
}
