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
	/// <summary>
	/// The owner of embedded editors (a grid column, a tree column): it supplies their values and value lists.
	/// </summary>
	public abstract class EmbeddableEditorOwnerBase
	{
		/// <summary>The value list for the owner context, or null.</summary>
		public virtual IValueList GetValueList(object ownerContext)
		{
			return null;
		}

		/// <summary>The value for the owner context, or null.</summary>
		public virtual object GetValue(object ownerContext)
		{
			return null;
		}

		/// <summary>The control the editor is embedded in, or null.</summary>
		public virtual Control GetControl(object ownerContext)
		{
			return null;
		}
	}

	/// <summary>
	/// The element an embedded editor draws in, with its owner and owner context.
	/// </summary>
	public abstract class EmbeddableUIElementBase : UIElement
	{
		private readonly EmbeddableEditorOwnerBase owner;
		private readonly EmbeddableEditorBase editor;
		private readonly object ownerContext;

		/// <summary>
		/// Creates the element under the parent for the editor, its owner and the owner context.
		/// </summary>
		protected EmbeddableUIElementBase(UIElement parent, EmbeddableEditorOwnerBase owner, EmbeddableEditorBase editor, object ownerContext)
			: base(parent)
		{
			this.owner = owner;
			this.editor = editor;
			this.ownerContext = ownerContext;
		}

		/// <summary>The owner.</summary>
		public EmbeddableEditorOwnerBase Owner
		{
			get { return this.owner; }
		}

		/// <summary>The editor.</summary>
		public EmbeddableEditorBase Editor
		{
			get { return this.editor; }
		}

		/// <summary>The owner context (a cell, a node).</summary>
		public object OwnerContext
		{
			get { return this.ownerContext; }
		}

		/// <summary>The rectangle the editor draws its value in.</summary>
		public virtual Rectangle DrawingRect
		{
			get { return this.RectInsideBorders; }
		}

		/// <summary>The owner context when it is of the type, else the element's (or the ancestors') context.</summary>
		public override object GetContext(Type type, bool checkParentElementContexts)
		{
			if (type != null && this.ownerContext != null && type.IsInstanceOfType(this.ownerContext))
				return this.ownerContext;

			return base.GetContext(type, checkParentElementContexts);
		}
	}

	/// <summary>
	/// An embedded check box: a check indicator and the check state.
	/// </summary>
	public class EmbeddableCheckUIElement : EmbeddableUIElementBase
	{
		private readonly CheckIndicatorUIElement indicator;

		/// <summary>
		/// Creates the element under the parent.
		/// </summary>
		public EmbeddableCheckUIElement(UIElement parent, EmbeddableEditorOwnerBase owner, EmbeddableEditorBase editor, object ownerContext)
			: base(parent, owner, editor, ownerContext)
		{
			this.indicator = new CheckIndicatorUIElement(this);
		}

		/// <summary>The check state.</summary>
		public CheckState CheckState
		{
			get { return this.indicator.CheckState; }
			set { this.indicator.CheckState = value; }
		}

		/// <summary>Puts the indicator at the left.</summary>
		protected override void PositionChildElements()
		{
			Rectangle r = this.RectInsideBorders;
			this.ChildElements.Clear();
			this.indicator.Rect = new Rectangle(r.X, r.Y, Math.Min(r.Width, 16), r.Height);
			this.ChildElements.Add(this.indicator);
		}
	}

	/// <summary>
	/// A button shown at the side of an editor.
	/// </summary>
	public class EditorButtonBase : SubObjectBase
	{
		private string key;
		private bool enabled = true;
		private bool visible = true;
		private Appearance appearance;
		private EmbeddableEditorBase editor;

		/// <summary>The key of the button.</summary>
		public string Key
		{
			get { return this.key; }
			set { this.key = value; }
		}

		/// <summary>Whether the button can be pressed.</summary>
		public bool Enabled
		{
			get { return this.enabled; }
			set { this.enabled = value; }
		}

		/// <summary>Whether the button is shown.</summary>
		public bool Visible
		{
			get { return this.visible; }
			set { this.visible = value; }
		}

		/// <summary>The appearance of the button.</summary>
		public Appearance Appearance
		{
			get { return this.appearance ?? (this.appearance = new Appearance()); }
			set { this.appearance = value; }
		}

		/// <summary>The editor the button belongs to.</summary>
		public EmbeddableEditorBase Editor
		{
			get { return this.editor; }
		}

		internal void SetEditor(EmbeddableEditorBase owner)
		{
			this.editor = owner;
		}

		/// <summary>A copy of the button.</summary>
		public virtual object Clone()
		{
			EditorButtonBase copy = (EditorButtonBase)this.MemberwiseClone();
			copy.editor = null;
			return copy;
		}

		/// <summary>Copies the settings of another button.</summary>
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

		/// <summary>How the designer recreates the button in code.</summary>
		protected virtual InstanceDescriptor CreateInstanceDescriptor(ITypeDescriptorContext context)
		{
			return null;
		}
	}

	/// <summary>
	/// The buttons at one side of an editor.
	/// </summary>
	public class EditorButtonsCollection : IEnumerable
	{
		private readonly List<EditorButtonBase> buttons = new List<EditorButtonBase>();
		private readonly EmbeddableEditorBase editor;

		/// <summary>
		/// Creates the collection of the editor.
		/// </summary>
		public EditorButtonsCollection(EmbeddableEditorBase editor)
		{
			this.editor = editor;
		}

		/// <summary>The number of buttons.</summary>
		public int Count
		{
			get { return this.buttons.Count; }
		}

		/// <summary>The button at the index.</summary>
		public EditorButtonBase this[int index]
		{
			get { return this.buttons[index]; }
		}

		/// <summary>Adds a button.</summary>
		public int Add(EditorButtonBase button)
		{
			button.SetEditor(this.editor);
			this.buttons.Add(button);
			return this.buttons.Count - 1;
		}

		/// <summary>Removes a button.</summary>
		public void Remove(EditorButtonBase button)
		{
			if (this.buttons.Remove(button))
				button.SetEditor(null);
		}

		/// <summary>Removes every button.</summary>
		public void Clear()
		{
			foreach (EditorButtonBase button in this.buttons)
				button.SetEditor(null);

			this.buttons.Clear();
		}

		/// <summary>Enumerates the buttons.</summary>
		public IEnumerator GetEnumerator()
		{
			return this.buttons.GetEnumerator();
		}
	}

	/// <summary>
	/// An editor that a control (a grid, a tree) embeds in its cells: edit mode and drop-down.
	/// </summary>
	public abstract class EmbeddableEditorBase : DisposableObject
	{
		#region Private Members

		private EmbeddableUIElementBase elementBeingEdited;
		private bool isExitingEditMode;
		private bool isDroppedDown;

		#endregion // Private Members

		#region Events

		/// <summary>Raised before the drop-down opens; set Cancel to keep it closed.</summary>
		public event CancelEventHandler BeforeDropDown;

		/// <summary>Raised after the drop-down closed.</summary>
		public event EventHandler AfterCloseUp;

		/// <summary>Raised after edit mode was entered.</summary>
		public event EventHandler AfterEnterEditMode;

		/// <summary>Raised after edit mode was left.</summary>
		public event EventHandler AfterExitEditMode;

		#endregion // Events

		#region Properties

		/// <summary>Whether the editor is editing an element.</summary>
		public bool IsInEditMode
		{
			get { return this.elementBeingEdited != null; }
		}

		/// <summary>The element being edited, or null.</summary>
		public EmbeddableUIElementBase ElementBeingEdited
		{
			get { return this.elementBeingEdited; }
		}

		/// <summary>Whether the editor is leaving edit mode.</summary>
		protected bool IsExitingEditMode
		{
			get { return this.isExitingEditMode; }
		}

		/// <summary>Whether the editor has a drop-down.</summary>
		public virtual bool SupportsDropDown
		{
			get { return false; }
		}

		/// <summary>Whether the drop-down is open.</summary>
		public virtual bool IsDroppedDown
		{
			get { return this.isDroppedDown; }
		}

		#endregion // Properties

		#region Edit mode

		/// <summary>
		/// Starts editing the element.
		/// </summary>
		public bool EnterEditMode(EmbeddableUIElementBase element)
		{
			if (element == null)
				return false;

			if (this.elementBeingEdited != null && !this.ExitEditMode(true, true))
				return false;

			this.elementBeingEdited = element;

			EventHandler handler = this.AfterEnterEditMode;
			if (handler != null)
				handler(this, EventArgs.Empty);

			return true;
		}

		/// <summary>
		/// Stops editing (closing the drop-down first).
		/// </summary>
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

		/// <summary>
		/// Gives the focus to the control of the element being edited.
		/// </summary>
		public bool Focus()
		{
			Control control = this.elementBeingEdited != null ? this.elementBeingEdited.Control : null;
			return control != null && control.Focus();
		}

		#endregion // Edit mode

		#region Drop-down

		/// <summary>
		/// Opens the drop-down.
		/// </summary>
		public bool DropDown()
		{
			if (!this.SupportsDropDown || this.isDroppedDown)
				return this.isDroppedDown;

			this.isDroppedDown = this.DoDropDown();
			return this.isDroppedDown;
		}

		/// <summary>
		/// Closes the drop-down and raises AfterCloseUp.
		/// </summary>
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

		/// <summary>Shows the drop-down; returns whether it is open.</summary>
		protected virtual bool DoDropDown()
		{
			return false;
		}

		/// <summary>Closes the drop-down.</summary>
		protected virtual void DoCloseUp()
		{
		}

		/// <summary>Raises BeforeDropDown.</summary>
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

		#endregion // Drop-down
	}

	/// <summary>
	/// An editor showing text, with buttons at its sides.
	/// </summary>
	public class EditorWithText : EmbeddableEditorBase
	{
		private readonly EditorButtonsCollection buttonsLeft;
		private readonly EditorButtonsCollection buttonsRight;

		/// <summary>
		/// Creates the editor.
		/// </summary>
		public EditorWithText()
		{
			this.buttonsLeft = new EditorButtonsCollection(this);
			this.buttonsRight = new EditorButtonsCollection(this);
		}

		/// <summary>The buttons at the left.</summary>
		public EditorButtonsCollection ButtonsLeft
		{
			get { return this.buttonsLeft; }
		}

		/// <summary>The buttons at the right.</summary>
		public EditorButtonsCollection ButtonsRight
		{
			get { return this.buttonsRight; }
		}
	}
}
