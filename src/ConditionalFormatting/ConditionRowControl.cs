using System;
using System.Drawing;
using System.Windows.Forms;
using Infragistics.Shared;
using Infragistics.Win;
using Infragistics.Win.Misc;
using Infragistics.Win.UltraWinEditors;
using Infragistics.Win.UltraWinGrid;

namespace Infragistics.Win.SupportDialogs.ConditionalFormatting
{
	/// <summary>
	/// The editors of one condition, shown over its row in the dialog's grid: the drag handle, NOT, the kind of
	/// condition, then by kind the operator, value and case sensitivity, the formula with its builder button, or the
	/// group's AND / OR and its hide / show toggle; and the style button of a root condition.
	/// </summary>
	internal class ConditionRowControl : UserControl
	{
		#region Constants

		internal const int DefaultHeight = 28;
		private const int Gap = 4;

		#endregion // Constants

		#region Private Variables

		private ConditionValueAppearanceForm form;
		private ConditionManager manager;
		private SuperCondition superCondition;
		private UltraGridRow row;
		private bool isDragging;
		private bool isInvalid;
		private bool initializing;
		private bool? hideShowImageExpanded;
		private Point mouseDownLocation = Point.Empty;

		private PictureBox dragHandle;
		private CheckBox notCheckBox;
		private ComboBox typeComboBox;
		private ComboBox operatorComboBox;
		private TextBox valueTextBox;
		private CheckBox caseSensitiveCheckBox;
		private TextBox formulaTextBox;
		private UltraButton formulaBuilderButton;
		private PictureBox formulaWarningPictureBox;
		private ComboBox combineOperatorComboBox;
		private UltraCheckEditor hideShowCheckEditor;
		private Label trueLabel;
		private StyleSelectorDropDownButton styleButton;

		#endregion // Private Variables

		#region Constructor

		/// <summary>
		/// Creates the editors of the given condition.
		/// </summary>
		internal ConditionRowControl( ConditionValueAppearanceForm form, SuperCondition superCondition )
		{
			this.form = form;
			this.manager = form.ConditionManager;
			this.superCondition = superCondition;

			this.InitializeComponent();
			this.InitializeFromCondition();
		}

		private void InitializeComponent()
		{
			this.dragHandle = new PictureBox();
			this.notCheckBox = new CheckBox();
			this.typeComboBox = new ComboBox();
			this.operatorComboBox = new ComboBox();
			this.valueTextBox = new TextBox();
			this.caseSensitiveCheckBox = new CheckBox();
			this.formulaTextBox = new TextBox();
			this.formulaBuilderButton = new UltraButton();
			this.formulaWarningPictureBox = new PictureBox();
			this.combineOperatorComboBox = new ComboBox();
			this.hideShowCheckEditor = new UltraCheckEditor();
			this.trueLabel = new Label();
			this.styleButton = new StyleSelectorDropDownButton( this.manager.StyleAppearancesManager );
			this.SuspendLayout();
			//
			// dragHandle
			//
			this.dragHandle.Cursor = Cursors.SizeAll;
			this.dragHandle.Name = "dragHandle";
			this.dragHandle.Size = new Size( 14, 20 );
			this.dragHandle.SizeMode = PictureBoxSizeMode.CenterImage;
			this.dragHandle.Image = Utilities.GetColorizedImage( ColorizedImage.DragHandle, SystemColors.ControlDark );
			this.dragHandle.MouseDown += new MouseEventHandler( this.OnDragHandleMouseDown );
			this.dragHandle.MouseMove += new MouseEventHandler( this.OnDragHandleMouseMove );
			//
			// notCheckBox
			//
			this.notCheckBox.Name = "notCheckBox";
			this.notCheckBox.Size = new Size( 52, 22 );
			this.notCheckBox.Text = SR.GetString( "ConditionalFormatting_Not" );
			this.notCheckBox.CheckedChanged += new EventHandler( this.OnEditorValueChanged );
			//
			// typeComboBox
			//
			this.typeComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
			this.typeComboBox.Name = "typeComboBox";
			this.typeComboBox.Size = new Size( 110, 22 );
			ConditionRowControl.FillComboBox( this.typeComboBox, this.manager.GetConditionTypesValueList( ConditionType.All ) );
			this.typeComboBox.SelectedIndexChanged += new EventHandler( this.OnTypeChanged );
			//
			// operatorComboBox
			//
			this.operatorComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
			this.operatorComboBox.Name = "operatorComboBox";
			this.operatorComboBox.Size = new Size( 150, 22 );
			ConditionRowControl.FillComboBox( this.operatorComboBox, this.manager.ConditionOperatorsValueList );
			this.operatorComboBox.SelectedIndexChanged += new EventHandler( this.OnEditorValueChanged );
			//
			// valueTextBox
			//
			this.valueTextBox.Name = "valueTextBox";
			this.valueTextBox.Size = new Size( 120, 22 );
			this.valueTextBox.TextChanged += new EventHandler( this.OnEditorValueChanged );
			//
			// caseSensitiveCheckBox
			//
			this.caseSensitiveCheckBox.Name = "caseSensitiveCheckBox";
			this.caseSensitiveCheckBox.Size = new Size( 96, 22 );
			this.caseSensitiveCheckBox.Text = SR.GetString( "ConditionalFormatting_MatchCase" );
			this.caseSensitiveCheckBox.CheckedChanged += new EventHandler( this.OnEditorValueChanged );
			//
			// formulaTextBox
			//
			this.formulaTextBox.Name = "formulaTextBox";
			this.formulaTextBox.Size = new Size( 250, 22 );
			this.formulaTextBox.TextChanged += new EventHandler( this.OnEditorValueChanged );
			//
			// formulaBuilderButton
			//
			this.formulaBuilderButton.Name = "formulaBuilderButton";
			this.formulaBuilderButton.Size = new Size( 26, 22 );
			this.formulaBuilderButton.Appearance.Image = this.manager.GetImage( ColorizedImage.FormulaBuilder, this.formulaBuilderButton );
			this.formulaBuilderButton.Click += new EventHandler( this.OnFormulaBuilderButtonClick );
			//
			// formulaWarningPictureBox
			//
			this.formulaWarningPictureBox.Name = "formulaWarningPictureBox";
			this.formulaWarningPictureBox.Size = new Size( 20, 20 );
			this.formulaWarningPictureBox.SizeMode = PictureBoxSizeMode.Zoom;
			this.formulaWarningPictureBox.Image = SystemIcons.Warning.ToBitmap();
			this.formulaWarningPictureBox.MouseEnter += new EventHandler( this.OnFormulaWarningMouseEnter );
			//
			// combineOperatorComboBox
			//
			this.combineOperatorComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
			this.combineOperatorComboBox.Name = "combineOperatorComboBox";
			this.combineOperatorComboBox.Size = new Size( 150, 22 );
			ConditionRowControl.FillComboBox( this.combineOperatorComboBox, this.manager.LogicalOperatorValueList );
			this.combineOperatorComboBox.SelectedIndexChanged += new EventHandler( this.OnEditorValueChanged );
			//
			// hideShowCheckEditor
			//
			this.hideShowCheckEditor.Name = "hideShowCheckEditor";
			this.hideShowCheckEditor.Size = new Size( 150, 22 );
			this.hideShowCheckEditor.CheckedChanged += new EventHandler( this.OnHideShowCheckedChanged );
			//
			// trueLabel
			//
			this.trueLabel.Name = "trueLabel";
			this.trueLabel.Size = new Size( 250, 22 );
			this.trueLabel.Text = SR.GetString( "ConditionalFormatting_TrueConditionDescription" );
			this.trueLabel.TextAlign = ContentAlignment.MiddleLeft;
			//
			// styleButton
			//
			this.styleButton.Name = "styleButton";
			this.styleButton.Size = new Size( 100, 22 );
			this.styleButton.SelectedStyleChanged += new EventHandler( this.OnStyleChanged );
			//
			// ConditionRowControl
			//
			this.Controls.Add( this.dragHandle );
			this.Controls.Add( this.notCheckBox );
			this.Controls.Add( this.typeComboBox );
			this.Controls.Add( this.operatorComboBox );
			this.Controls.Add( this.valueTextBox );
			this.Controls.Add( this.caseSensitiveCheckBox );
			this.Controls.Add( this.formulaTextBox );
			this.Controls.Add( this.formulaBuilderButton );
			this.Controls.Add( this.formulaWarningPictureBox );
			this.Controls.Add( this.combineOperatorComboBox );
			this.Controls.Add( this.hideShowCheckEditor );
			this.Controls.Add( this.trueLabel );
			this.Controls.Add( this.styleButton );
			this.Name = "ConditionRowControl";
			this.Size = new Size( 640, ConditionRowControl.DefaultHeight );

			this.ResumeLayout( false );
		}

		#endregion // Constructor

		#region Properties

		/// <summary>
		/// The formula of a formula condition, as shown in the formula box. Setting it updates the condition.
		/// </summary>
		internal string Formula
		{
			get { return this.formulaTextBox.Text; }
			set { this.formulaTextBox.Text = value ?? string.Empty; }
		}

		/// <summary>
		/// Whether the condition is shown as not valid (after OK found it incomplete).
		/// </summary>
		internal bool IsInvalid
		{
			get { return this.isInvalid; }
		}

		/// <summary>
		/// The grid row the control is shown over.
		/// </summary>
		internal UltraGridRow Row
		{
			get { return this.row; }
			set { this.row = value; }
		}

		/// <summary>
		/// The condition the control edits.
		/// </summary>
		internal SuperCondition SuperCondition
		{
			get { return this.superCondition; }
		}

		internal CheckBox NotCheckBox { get { return this.notCheckBox; } }
		internal ComboBox TypeComboBox { get { return this.typeComboBox; } }
		internal ComboBox OperatorComboBox { get { return this.operatorComboBox; } }
		internal TextBox ValueTextBox { get { return this.valueTextBox; } }
		internal CheckBox CaseSensitiveCheckBox { get { return this.caseSensitiveCheckBox; } }
		internal TextBox FormulaTextBox { get { return this.formulaTextBox; } }
		internal UltraButton FormulaBuilderButton { get { return this.formulaBuilderButton; } }
		internal PictureBox FormulaWarningPictureBox { get { return this.formulaWarningPictureBox; } }
		internal ComboBox CombineOperatorComboBox { get { return this.combineOperatorComboBox; } }
		internal UltraCheckEditor HideShowCheckEditor { get { return this.hideShowCheckEditor; } }
		internal StyleSelectorDropDownButton StyleButton { get { return this.styleButton; } }
		internal PictureBox DragHandle { get { return this.dragHandle; } }

		#endregion // Properties

		#region Methods

		/// <summary>
		/// Marks or unmarks the row as the one being dragged.
		/// </summary>
		internal void SetDrag( bool isDragging )
		{
			this.isDragging = isDragging;
			this.UpdateColors();
		}

		/// <summary>
		/// Shows the row as not valid, or as valid again.
		/// </summary>
		internal void SetInvalid( bool invalid )
		{
			this.isInvalid = invalid;
			this.UpdateColors();
		}

		/// <summary>
		/// Shows the state of the condition that the form may have changed: its place (root or in a group),
		/// the number of conditions of a group, active or not.
		/// </summary>
		internal void UpdateFromCondition()
		{
			this.initializing = true;
			try
			{
				int count = this.superCondition.ChildCount;
				this.hideShowCheckEditor.Checked = !this.superCondition.Expanded;
				this.hideShowCheckEditor.Text = this.manager.GetHideShowCheckEditorText( this.superCondition.Expanded, count );
				if ( this.hideShowImageExpanded != this.superCondition.Expanded )
				{
					this.hideShowCheckEditor.Appearance.Image = this.manager.StyleAppearancesManager.GetImage(
						this.superCondition.Expanded ? ColorizedImage.HideConditions : ColorizedImage.ShowConditions, this.hideShowCheckEditor );
					this.hideShowImageExpanded = this.superCondition.Expanded;
				}
				this.styleButton.InitializeSelectedStyle( this.superCondition.Appearance );
			}
			finally
			{
				this.initializing = false;
			}

			this.UpdateEditorsVisibility();
			this.UpdateColors();
		}

		private static void FillComboBox( ComboBox comboBox, ValueList valueList )
		{
			foreach ( ValueListItem item in valueList.ValueListItems )
				comboBox.Items.Add( new ComboBoxItem( item.DataValue, item.DisplayText ) );
		}

		private static void SelectComboBoxValue( ComboBox comboBox, object value )
		{
			for ( int i = 0; i < comboBox.Items.Count; i++ )
			{
				if ( object.Equals( ( (ComboBoxItem)comboBox.Items[i] ).Value, value ) )
				{
					comboBox.SelectedIndex = i;
					return;
				}
			}
		}

		private static object GetComboBoxValue( ComboBox comboBox )
		{
			ComboBoxItem item = comboBox.SelectedItem as ComboBoxItem;
			return item != null ? item.Value : null;
		}

		private void InitializeFromCondition()
		{
			this.initializing = true;
			try
			{
				SuperCondition condition = this.superCondition;
				this.notCheckBox.Checked = condition.IsComplement;
				ConditionRowControl.SelectComboBoxValue( this.typeComboBox, condition.ConditionType );
				ConditionRowControl.SelectComboBoxValue( this.operatorComboBox, condition.ConditionOperator );
				this.valueTextBox.Text = ConditionHelperMethods.FormatCompareValue( condition.CompareValue );
				this.caseSensitiveCheckBox.Checked = condition.IsCaseSensitive;
				this.formulaTextBox.Text = condition.Formula ?? string.Empty;
				ConditionRowControl.SelectComboBoxValue( this.combineOperatorComboBox, condition.CombineOperator );
			}
			finally
			{
				this.initializing = false;
			}

			this.UpdateFromCondition();
		}

		// Writes the editors' values to the condition.
		private void UpdateCondition()
		{
			SuperCondition condition = this.superCondition;
			condition.IsComplement = this.notCheckBox.Checked;

			object value = ConditionRowControl.GetComboBoxValue( this.operatorComboBox );
			if ( value != null )
				condition.ConditionOperator = (ConditionOperator)value;

			object compareValue;
			Type dataType = this.manager.AssociatedGridColumn != null ? this.manager.AssociatedGridColumn.DataType : typeof( string );
			if ( ConditionHelperMethods.TryConvertCompareValue( this.valueTextBox.Text, dataType, out compareValue ) )
				condition.CompareValue = compareValue;
			else
				condition.SetInvalidCompareValue();

			condition.IsCaseSensitive = this.caseSensitiveCheckBox.Checked;
			condition.Formula = this.formulaTextBox.Text;

			value = ConditionRowControl.GetComboBoxValue( this.combineOperatorComboBox );
			if ( value != null )
				condition.CombineOperator = (LogicalOperator)value;

			if ( this.isInvalid && condition.IsValid )
			{
				this.SetInvalid( false );
				this.form.OnRowControlValid();
			}
		}

		private void UpdateColors()
		{
			AppearanceBase appearance = this.row != null && this.row.IsActiveRow ? ConditionManager.ActiveRowAppearance : ConditionManager.InActiveRowAppearance;
			AppearanceData appData = new AppearanceData();
			AppearancePropFlags flags = AppearancePropFlags.BackColor;
			appearance.MergeData( ref appData, ref flags );

			Color backColor = appData.BackColor.IsEmpty ? SystemColors.Control : appData.BackColor;
			if ( this.isDragging )
				backColor = SystemColors.ControlDark;
			else if ( this.isInvalid )
				backColor = Color.MistyRose;

			if ( this.BackColor != backColor )
				this.BackColor = backColor;
		}

		private void UpdateEditorsVisibility()
		{
			foreach ( Control control in this.Controls )
				control.Visible = this.IsEditorShown( control );

			this.PerformLayout();
		}

		// Whether an editor is shown for the condition's kind and place.
		private bool IsEditorShown( Control control )
		{
			ConditionType type = this.superCondition.ConditionType;
			if ( control == this.valueTextBox )
				return type == ConditionType.Operator && this.superCondition.ConditionOperator != ConditionOperator.IsNullOrEmpty;
			if ( control == this.operatorComboBox || control == this.caseSensitiveCheckBox )
				return type == ConditionType.Operator;
			if ( control == this.formulaTextBox || control == this.formulaBuilderButton )
				return type == ConditionType.Formula;
			if ( control == this.formulaWarningPictureBox )
				return type == ConditionType.Formula && !this.manager.IsCalcManagerPresent && this.manager.DisplayWarningsWhenNoCalcManagerPresent;
			if ( control == this.combineOperatorComboBox || control == this.hideShowCheckEditor )
				return type == ConditionType.ConditionGroup;
			if ( control == this.trueLabel )
				return type == ConditionType.True;
			if ( control == this.styleButton )
				return this.row != null ? this.row.ParentRow == null : this.superCondition.IsRootCondition;
			return true;
		}

		private void ShowFormulaWarning()
		{
			if ( !this.IsEditorShown( this.formulaWarningPictureBox ) || !this.IsHandleCreated )
				return;

			Point point = this.formulaWarningPictureBox.PointToScreen( new Point( 0, this.formulaWarningPictureBox.Height ) );
			this.manager.ShowToolTip( point );
		}

		#endregion // Methods

		#region Event handlers

		private void OnDragHandleMouseDown( object sender, MouseEventArgs e )
		{
			this.mouseDownLocation = e.Button == MouseButtons.Left ? e.Location : Point.Empty;
		}

		private void OnDragHandleMouseMove( object sender, MouseEventArgs e )
		{
			if ( e.Button != MouseButtons.Left || this.mouseDownLocation == Point.Empty || this.manager.IsDragging )
				return;

			Size dragSize = SystemInformation.DragSize;
			if ( Math.Abs( e.X - this.mouseDownLocation.X ) < dragSize.Width && Math.Abs( e.Y - this.mouseDownLocation.Y ) < dragSize.Height )
				return;

			this.mouseDownLocation = Point.Empty;
			this.form.BeginDrag( this );
		}

		private void OnEditorValueChanged( object sender, EventArgs e )
		{
			if ( this.initializing )
				return;

			this.UpdateCondition();
			this.manager.UpdateConditionPreview();

			if ( sender == this.operatorComboBox )
				this.UpdateEditorsVisibility();
		}

		private void OnFormulaBuilderButtonClick( object sender, EventArgs e )
		{
			this.form.ActivateRowControl( this );
			this.manager.ToolTipManager.HideToolTip();
			this.manager.ShowFormulaBuilderDialog( this );
		}

		private void OnFormulaWarningMouseEnter( object sender, EventArgs e )
		{
			this.ShowFormulaWarning();
		}

		private void OnHideShowCheckedChanged( object sender, EventArgs e )
		{
			if ( this.initializing )
				return;

			this.superCondition.Expanded = !this.hideShowCheckEditor.Checked;
			this.form.OnConditionExpandedChanged( this );
		}

		private void OnStyleChanged( object sender, EventArgs e )
		{
			this.superCondition.Appearance = this.styleButton.SelectedStyle as Appearance;
			this.manager.UpdateConditionPreview();
		}

		private void OnTypeChanged( object sender, EventArgs e )
		{
			if ( this.initializing )
				return;

			object value = ConditionRowControl.GetComboBoxValue( this.typeComboBox );
			if ( value == null || (ConditionType)value == this.superCondition.ConditionType )
				return;

			bool wasGroup = this.superCondition.ConditionType == ConditionType.ConditionGroup;
			this.superCondition.ConditionType = (ConditionType)value;

			// A new group comes with one condition, so that there is a row to add its next conditions after.
			if ( this.superCondition.ConditionType == ConditionType.ConditionGroup && this.superCondition.ChildCount == 0 )
				this.superCondition.ChildConditions.Add( new SuperCondition( ConditionType.Operator, false, null ) );
			this.UpdateFromCondition();
			this.form.OnConditionTypeChanged( this, wasGroup || this.superCondition.ConditionType == ConditionType.ConditionGroup );
			this.ShowFormulaWarning();
		}

		#endregion // Event handlers

		#region Overrides

		/// <summary>
		/// Lays the visible editors out from left to right, the style button at the right end.
		/// </summary>
		protected override void OnLayout( LayoutEventArgs e )
		{
			base.OnLayout( e );

			if ( this.dragHandle == null )
				return;

			int x = ConditionRowControl.Gap;
			foreach ( Control control in new Control[] { this.dragHandle, this.notCheckBox, this.typeComboBox, this.operatorComboBox, this.valueTextBox,
				this.caseSensitiveCheckBox, this.formulaTextBox, this.formulaBuilderButton, this.formulaWarningPictureBox, this.combineOperatorComboBox,
				this.hideShowCheckEditor, this.trueLabel } )
			{
				if ( !this.IsEditorShown( control ) )
					continue;

				control.Location = new Point( x, ( this.Height - control.Height ) / 2 );
				x += control.Width + ConditionRowControl.Gap;
			}

			this.styleButton.Location = new Point( Math.Max( x, this.Width - this.styleButton.Width - ConditionRowControl.Gap ), ( this.Height - this.styleButton.Height ) / 2 );
		}

		/// <summary>
		/// Shows the row's active, dragged or invalid state.
		/// </summary>
		protected override void OnPaint( PaintEventArgs e )
		{
			this.UpdateColors();
			base.OnPaint( e );

			// The editors' texts under the editors: hidden by them on screen, they are what a drawing of the row alone
			// into a bitmap (the drag image) shows.
			foreach ( Control control in this.Controls )
			{
				if ( !control.Visible || control.Text.Length == 0 )
					continue;

				ControlPaint.DrawBorder( e.Graphics, control.Bounds, SystemColors.ControlDark, ButtonBorderStyle.Solid );
				TextRenderer.DrawText( e.Graphics, control.Text, this.Font, control.Bounds, this.ForeColor,
					TextFormatFlags.Left | TextFormatFlags.VerticalCenter | TextFormatFlags.SingleLine | TextFormatFlags.EndEllipsis );
			}
		}

		#endregion // Overrides

		#region ComboBoxItem class

		// An item of a combo box: a value of a value list and its display text.
		private class ComboBoxItem
		{
			internal readonly object Value;
			private readonly string text;

			internal ComboBoxItem( object value, string text )
			{
				this.Value = value;
				this.text = text;
			}

			public override string ToString()
			{
				return this.text;
			}
		}

		#endregion // ComboBoxItem class
	}
}
