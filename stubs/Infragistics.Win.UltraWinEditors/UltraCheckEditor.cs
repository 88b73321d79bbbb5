// Stand-in for the vendor's check editor, written from the callers in src/. Not the vendor's code.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Infragistics.Win.UltraWinEditors
{
	/// <summary>A check box with text; a click (or Space) toggles it.</summary>
	public class UltraCheckEditor : UltraControlBase
	{
		private CheckState checkState = CheckState.Unchecked;
		private Appearance appearance;
		private CheckEditorUIElement uiElement;

		/// <summary>Creates the check editor.</summary>
		public UltraCheckEditor()
		{
			this.SetStyle(ControlStyles.Selectable | ControlStyles.StandardClick, true);
			this.SetStyle(ControlStyles.StandardDoubleClick, false);
			this.Size = new Size(120, 20);
		}

		/// <summary>Raised when Checked changed.</summary>
		public event EventHandler CheckedChanged;

		/// <summary>Whether the box is checked (indeterminate counts as checked).</summary>
		[DefaultValue(false)]
		public bool Checked
		{
			get { return this.checkState != CheckState.Unchecked; }
			set { this.CheckState = value ? CheckState.Checked : CheckState.Unchecked; }
		}

		/// <summary>The state of the box.</summary>
		[DefaultValue(CheckState.Unchecked)]
		public CheckState CheckState
		{
			get { return this.checkState; }
			set
			{
				if (this.checkState == value)
					return;

				bool wasChecked = this.Checked;
				this.checkState = value;
				this.DirtyAllElements();

				if (wasChecked != this.Checked && this.CheckedChanged != null)
					this.CheckedChanged(this, EventArgs.Empty);
			}
		}

		/// <summary>The appearance (colours, font).</summary>
		public Appearance Appearance
		{
			get { return this.appearance ?? (this.appearance = new Appearance()); }
			set { this.appearance = value; this.DirtyAllElements(); }
		}

		/// <summary>The text next to the box.</summary>
		public override string Text
		{
			get { return base.Text; }
			set { base.Text = value; this.DirtyAllElements(); }
		}

		/// <summary>The main element.</summary>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public CheckEditorUIElement UIElement
		{
			get { return this.uiElement ?? (this.uiElement = new CheckEditorUIElement(this)); }
		}

		/// <summary>The main element.</summary>
		protected override ControlUIElementBase ControlUIElement
		{
			get { return this.UIElement; }
		}

		/// <summary>Resolves the editor's appearance: its Appearance, then the control's fore colour.</summary>
		public void ResolveAppearance(ref AppearanceData appData, ref AppearancePropFlags flags)
		{
			if (this.appearance != null)
				this.appearance.MergeData(ref appData, ref flags);

			if ((flags & AppearancePropFlags.ForeColor) != 0)
			{
				appData.ForeColor = this.ForeColor;
				flags &= ~AppearancePropFlags.ForeColor;
			}
		}

		/// <summary>A click toggles the state, then raises Click.</summary>
		protected override void OnClick(EventArgs e)
		{
			this.Checked = !this.Checked;
			base.OnClick(e);
		}

		/// <summary>Space toggles the state.</summary>
		protected override void OnKeyUp(KeyEventArgs e)
		{
			base.OnKeyUp(e);

			if (e.KeyCode == Keys.Space && !e.Handled)
				this.Checked = !this.Checked;
		}
	}

	/// <summary>The main element of a check editor: the embeddable check element with the text.</summary>
	public class CheckEditorUIElement : ControlUIElementBase
	{
		private readonly UltraCheckEditor editor;

		/// <summary>Creates the main element.</summary>
		public CheckEditorUIElement(UltraCheckEditor editor) : base(editor, editor)
		{
			this.editor = editor;
		}

		/// <summary>The check element over the client area.</summary>
		protected override void PositionChildElements()
		{
			this.ChildElements.Clear();

			CheckEditorCheckUIElement check = new CheckEditorCheckUIElement(this, this.editor);
			check.Rect = this.Rect;
			this.ChildElements.Add(check);
		}

		/// <summary>The editor's appearance over the parent's back colour.</summary>
		protected override void InitAppearance(ref AppearanceData appearance, ref AppearancePropFlags requestedProps)
		{
			this.editor.ResolveAppearance(ref appearance, ref requestedProps);

			if ((requestedProps & AppearancePropFlags.BackColor) != 0 && this.editor.Parent != null)
				appearance.BackColor = this.editor.Parent.BackColor;
		}
	}

	/// <summary>The check indicator and the text of a check editor.</summary>
	public class CheckEditorCheckUIElement : EmbeddableCheckUIElement
	{
		private readonly UltraCheckEditor editor;

		/// <summary>Creates the element.</summary>
		public CheckEditorCheckUIElement(UIElement parent, UltraCheckEditor editor) : base(parent, null, null, editor)
		{
			this.editor = editor;
			this.CheckState = editor.CheckState;
		}

		/// <summary>A focus rectangle while the editor has the focus.</summary>
		protected override bool DrawsFocusRect
		{
			get { return true; }
		}

		/// <summary>Takes the editor's appearance.</summary>
		protected override void InitAppearance(ref AppearanceData appearance, ref AppearancePropFlags requestedProps)
		{
			this.InitAppearanceFromParent(ref appearance, ref requestedProps);
		}

		/// <summary>The main element draws the background.</summary>
		protected override void DrawBackColor(ref UIElementDrawParams drawParams)
		{
		}

		/// <summary>The indicator, then the text.</summary>
		protected override void PositionChildElements()
		{
			base.PositionChildElements();

			Rectangle inside = this.RectInsideBorders;
			TextUIElement text = new TextUIElement(this, this.editor.Text);
			text.TextVAlign = VAlign.Middle;
			text.Rect = new Rectangle(inside.Left + 18, inside.Top, Math.Max(0, inside.Width - 18), inside.Height);
			this.ChildElements.Add(text);
		}
	}
}
