// Stand-in for the vendor's check editor, written from the callers in src/. Not the vendor's code.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Infragistics.Win.UltraWinEditors
{
	public class UltraCheckEditor : UltraControlBase
	{
		private CheckState checkState = CheckState.Unchecked;
		private Appearance appearance;
		private CheckEditorUIElement uiElement;

		public UltraCheckEditor()
		{
			this.SetStyle(ControlStyles.Selectable | ControlStyles.StandardClick, true);
			this.SetStyle(ControlStyles.StandardDoubleClick, false);
			this.Size = new Size(120, 20);
		}

		public event EventHandler CheckedChanged;

		[DefaultValue(false)]
		public bool Checked
		{
			get { return this.checkState != CheckState.Unchecked; }
			set { this.CheckState = value ? CheckState.Checked : CheckState.Unchecked; }
		}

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

		public Appearance Appearance
		{
			get { return this.appearance ?? (this.appearance = new Appearance()); }
			set { this.appearance = value; this.DirtyAllElements(); }
		}

		public override string Text
		{
			get { return base.Text; }
			set { base.Text = value; this.DirtyAllElements(); }
		}

		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public CheckEditorUIElement UIElement
		{
			get { return this.uiElement ?? (this.uiElement = new CheckEditorUIElement(this)); }
		}

		protected override ControlUIElementBase ControlUIElement
		{
			get { return this.UIElement; }
		}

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

		protected override void OnClick(EventArgs e)
		{
			this.Checked = !this.Checked;
			base.OnClick(e);
		}

		protected override void OnKeyUp(KeyEventArgs e)
		{
			base.OnKeyUp(e);

			if (e.KeyCode == Keys.Space && !e.Handled)
				this.Checked = !this.Checked;
		}
	}

	public class CheckEditorUIElement : ControlUIElementBase
	{
		private readonly UltraCheckEditor editor;

		public CheckEditorUIElement(UltraCheckEditor editor) : base(editor, editor)
		{
			this.editor = editor;
		}

		protected override void PositionChildElements()
		{
			this.ChildElements.Clear();

			CheckEditorCheckUIElement check = new CheckEditorCheckUIElement(this, this.editor);
			check.Rect = this.Rect;
			this.ChildElements.Add(check);
		}

		protected override void InitAppearance(ref AppearanceData appearance, ref AppearancePropFlags requestedProps)
		{
			this.editor.ResolveAppearance(ref appearance, ref requestedProps);

			if ((requestedProps & AppearancePropFlags.BackColor) != 0 && this.editor.Parent != null)
				appearance.BackColor = this.editor.Parent.BackColor;
		}
	}

	public class CheckEditorCheckUIElement : EmbeddableCheckUIElement
	{
		private readonly UltraCheckEditor editor;

		public CheckEditorCheckUIElement(UIElement parent, UltraCheckEditor editor) : base(parent, null, null, editor)
		{
			this.editor = editor;
			this.CheckState = editor.CheckState;
		}

		protected override bool DrawsFocusRect
		{
			get { return true; }
		}

		protected override void InitAppearance(ref AppearanceData appearance, ref AppearancePropFlags requestedProps)
		{
			this.InitAppearanceFromParent(ref appearance, ref requestedProps);
		}

		protected override void DrawBackColor(ref UIElementDrawParams drawParams)
		{
		}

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
