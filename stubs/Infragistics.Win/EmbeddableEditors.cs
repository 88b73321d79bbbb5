// Stand-in for the vendor's embeddable editors, written from the callers in src/. Not the vendor's code.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Design.Serialization;
using System.Drawing;
using System.Windows.Forms;
using Infragistics.Shared;

namespace Infragistics.Win
{
	public abstract class EmbeddableEditorOwnerBase
	{
		public virtual IValueList GetValueList(object ownerContext)
		{
			return null;
		}

		public virtual object GetValue(object ownerContext)
		{
			return null;
		}

		public virtual Control GetControl(object ownerContext)
		{
			return null;
		}
	}

	public abstract class EmbeddableUIElementBase : UIElement
	{
		private readonly EmbeddableEditorOwnerBase owner;
		private readonly EmbeddableEditorBase editor;
		private readonly object ownerContext;

		protected EmbeddableUIElementBase(UIElement parent, EmbeddableEditorOwnerBase owner, EmbeddableEditorBase editor, object ownerContext)
			: base(parent)
		{
			this.owner = owner;
			this.editor = editor;
			this.ownerContext = ownerContext;
		}

		public EmbeddableEditorOwnerBase Owner
		{
			get { return this.owner; }
		}

		public object OwnerContext
		{
			get { return this.ownerContext; }
		}

		public virtual Rectangle DrawingRect
		{
			get { return this.RectInsideBorders; }
		}

		public override object GetContext(Type type, bool checkParentElementContexts)
		{
			if (type != null && this.ownerContext != null && type.IsInstanceOfType(this.ownerContext))
				return this.ownerContext;

			return base.GetContext(type, checkParentElementContexts);
		}
	}

	public class EmbeddableCheckUIElement : EmbeddableUIElementBase
	{
		private readonly CheckIndicatorUIElement indicator;

		public EmbeddableCheckUIElement(UIElement parent, EmbeddableEditorOwnerBase owner, EmbeddableEditorBase editor, object ownerContext)
			: base(parent, owner, editor, ownerContext)
		{
			this.indicator = new CheckIndicatorUIElement(this);
		}

		public CheckState CheckState
		{
			get { return this.indicator.CheckState; }
			set { this.indicator.CheckState = value; }
		}

		protected override void PositionChildElements()
		{
			Rectangle r = this.RectInsideBorders;
			this.ChildElements.Clear();
			this.indicator.Rect = new Rectangle(r.X, r.Y, Math.Min(r.Width, 16), r.Height);
			this.ChildElements.Add(this.indicator);
		}
	}

	public class EditorButtonBase : SubObjectBase
	{
		private string key;
		private bool enabled = true;
		private bool visible = true;
		private Appearance appearance;
		private EmbeddableEditorBase editor;

		public bool Enabled
		{
			get { return this.enabled; }
			set { this.enabled = value; }
		}

		public bool Visible
		{
			get { return this.visible; }
			set { this.visible = value; }
		}

		public Appearance Appearance
		{
			get { return this.appearance ?? (this.appearance = new Appearance()); }
			set { this.appearance = value; }
		}

		public EmbeddableEditorBase Editor
		{
			get { return this.editor; }
		}

		internal void SetEditor(EmbeddableEditorBase owner)
		{
			this.editor = owner;
		}

		public virtual object Clone()
		{
			EditorButtonBase copy = (EditorButtonBase)this.MemberwiseClone();
			copy.editor = null;
			return copy;
		}

		protected void InitializeFrom(EditorButtonBase source)
		{
			if (source == null)
				return;

			this.key = source.key;
			this.enabled = source.enabled;
			this.visible = source.visible;
			this.appearance = source.appearance != null ? (Appearance)source.appearance.Clone() : null;
			this.Tag = source.Tag;
		}

		protected virtual InstanceDescriptor CreateInstanceDescriptor(ITypeDescriptorContext context)
		{
			return null;
		}
	}

	public class EditorButtonsCollection : IEnumerable
	{
		private readonly List<EditorButtonBase> buttons = new List<EditorButtonBase>();
		private readonly EmbeddableEditorBase editor;

		public EditorButtonsCollection(EmbeddableEditorBase editor)
		{
			this.editor = editor;
		}

		public EditorButtonBase this[int index]
		{
			get { return this.buttons[index]; }
		}

		public int Add(EditorButtonBase button)
		{
			button.SetEditor(this.editor);
			this.buttons.Add(button);
			return this.buttons.Count - 1;
		}

		public IEnumerator GetEnumerator()
		{
			return this.buttons.GetEnumerator();
		}
	}

	public abstract class EmbeddableEditorBase : DisposableObject
	{
		private EmbeddableUIElementBase elementBeingEdited;
		private bool isExitingEditMode;
		private bool isDroppedDown;

		public event CancelEventHandler BeforeDropDown;

		public event EventHandler AfterCloseUp;

		public event EventHandler AfterExitEditMode;

		public bool IsInEditMode
		{
			get { return this.elementBeingEdited != null; }
		}

		public EmbeddableUIElementBase ElementBeingEdited
		{
			get { return this.elementBeingEdited; }
		}

		protected bool IsExitingEditMode
		{
			get { return this.isExitingEditMode; }
		}

		public virtual bool SupportsDropDown
		{
			get { return false; }
		}

		public virtual bool IsDroppedDown
		{
			get { return this.isDroppedDown; }
		}

		public bool EnterEditMode(EmbeddableUIElementBase element)
		{
			if (element == null)
				return false;

			if (this.elementBeingEdited != null && !this.ExitEditMode(true, true))
				return false;

			this.elementBeingEdited = element;

			return true;
		}

		public bool ExitEditMode(bool forceExit, bool applyChanges)
		{
			if (this.elementBeingEdited == null || this.isExitingEditMode)
				return true;

			this.isExitingEditMode = true;

			try
			{
				if (this.IsDroppedDown)
					this.CloseUp();

				this.elementBeingEdited = null;
			}
			finally
			{
				this.isExitingEditMode = false;
			}

			EventHandler handler = this.AfterExitEditMode;
			if (handler != null)
				handler(this, EventArgs.Empty);

			return true;
		}

		public bool Focus()
		{
			Control control = this.elementBeingEdited != null ? this.elementBeingEdited.Control : null;
			return control != null && control.Focus();
		}

		public bool DropDown()
		{
			if (!this.SupportsDropDown || this.isDroppedDown)
				return this.isDroppedDown;

			this.isDroppedDown = this.DoDropDown();
			return this.isDroppedDown;
		}

		public void CloseUp()
		{
			if (!this.isDroppedDown)
				return;

			this.isDroppedDown = false;
			this.DoCloseUp();

			EventHandler handler = this.AfterCloseUp;
			if (handler != null)
				handler(this, EventArgs.Empty);
		}

		protected virtual bool DoDropDown()
		{
			return false;
		}

		protected virtual void DoCloseUp()
		{
		}

		protected void OnBeforeDropDown(ref bool cancel)
		{
			CancelEventHandler handler = this.BeforeDropDown;

			if (handler != null)
			{
				CancelEventArgs e = new CancelEventArgs(cancel);
				handler(this, e);
				cancel = e.Cancel;
			}
		}
	}

	public class EditorWithText : EmbeddableEditorBase
	{
		private readonly EditorButtonsCollection buttonsLeft;
		private readonly EditorButtonsCollection buttonsRight;

		public EditorWithText()
		{
			this.buttonsLeft = new EditorButtonsCollection(this);
			this.buttonsRight = new EditorButtonsCollection(this);
		}

		public EditorButtonsCollection ButtonsRight
		{
			get { return this.buttonsRight; }
		}
	}
}
