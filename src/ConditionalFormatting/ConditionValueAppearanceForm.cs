using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using Infragistics.Shared;
using Infragistics.Win;
using Infragistics.Win.FormattedLinkLabel;
using Infragistics.Win.Misc;
using Infragistics.Win.UltraWinGrid;

namespace Infragistics.Win.SupportDialogs.ConditionalFormatting
{
	/// <summary>
	/// The dialog that edits the conditional formatting of a grid column: its conditions (operator, formula,
	/// groups of conditions and the always-true condition) with the appearance each one applies to the cells
	/// it matches. OK puts the conditions on the column's <see cref="UltraGridColumn.ValueBasedAppearance"/>;
	/// Cancel leaves the column as it was.
	/// </summary>
	public class ConditionValueAppearanceForm : Form
	{
		#region Private Variables

		private IContainer components;
		private UltraGridColumn column;
		private ConditionManager conditionManager;
		private UltraValidator validator;
		private GridUIFilter gridUIFilter;
		private Dictionary<SuperCondition, ConditionRowControl> rowControls = new Dictionary<SuperCondition, ConditionRowControl>();

		private Label captionLabel;
		private ConditionGroupControl mainConditionGroupControl;
		private UltraGrid grid;
		private GroupBox previewGroupBox;
		private Panel previewPanel;
		private UltraFormattedLinkLabel conditionPreviewFormattedLinkLabel;
		private Panel bottomPanel;
		private Label messageLabel;
		private Button okButton;
		private Button cancelButton;

		#endregion // Private Variables

		#region Constructors

		/// <summary>
		/// Creates the dialog for the given column, warning when formula conditions are used without a calc manager.
		/// </summary>
		/// <param name="column">The column whose conditional formatting is edited.</param>
		public ConditionValueAppearanceForm( UltraGridColumn column )
			: this( column, true )
		{
		}

		/// <summary>
		/// Creates the dialog for the given column.
		/// </summary>
		/// <param name="column">The column whose conditional formatting is edited.</param>
		/// <param name="displayWarningsWhenNoCalcManagerPresent">Whether a formula condition shows a warning when the
		/// column's grid has no calc manager to evaluate it.</param>
		public ConditionValueAppearanceForm( UltraGridColumn column, bool displayWarningsWhenNoCalcManagerPresent )
		{
			if ( column == null )
				throw new ArgumentNullException( "column" );

			this.column = column;
			this.InitializeComponent();

			this.conditionManager = new ConditionManager( column, this, this.validator, displayWarningsWhenNoCalcManagerPresent );
			this.conditionManager.RootConditionList = ConditionManager.CreateConditionWrapperList( this.conditionManager.ConditionValueAppearance );
			this.mainConditionGroupControl.ApplyAllMatchingConditions = this.conditionManager.ConditionValueAppearance.ApplyAllMatchingConditions;
			this.mainConditionGroupControl.InitializeImages( this.conditionManager );
			this.captionLabel.Text = SR.GetString( "ConditionalFormatting_Caption", column.Key );

			this.gridUIFilter = new GridUIFilter( ConditionManager.ActiveRowAppearance );
			this.grid.DrawFilter = this.gridUIFilter;
			this.grid.CreationFilter = this.gridUIFilter;
			this.grid.SetDataBinding( this.conditionManager.RootConditionList, null );
			this.InitializeGridLayout();

			this.SyncRowControls();

			if ( this.grid.Rows.Count > 0 )
				this.grid.Rows[0].Activate();

			this.conditionManager.UpdateConditionPreview();
			this.UpdateButtons();
		}

		private void InitializeComponent()
		{
			this.components = new Container();
			this.validator = new UltraValidator( this.components );
			this.captionLabel = new Label();
			this.mainConditionGroupControl = new ConditionGroupControl();
			this.grid = new UltraGrid();
			this.previewGroupBox = new GroupBox();
			this.previewPanel = new Panel();
			this.conditionPreviewFormattedLinkLabel = new UltraFormattedLinkLabel();
			this.bottomPanel = new Panel();
			this.messageLabel = new Label();
			this.okButton = new Button();
			this.cancelButton = new Button();
			this.mainConditionGroupControl.SuspendLayout();
			this.previewGroupBox.SuspendLayout();
			this.bottomPanel.SuspendLayout();
			this.SuspendLayout();
			//
			// captionLabel
			//
			this.captionLabel.Dock = DockStyle.Top;
			this.captionLabel.Height = 24;
			this.captionLabel.Name = "captionLabel";
			this.captionLabel.TextAlign = ContentAlignment.MiddleLeft;
			//
			// grid
			//
			this.grid.AllowDrop = true;
			this.grid.Dock = DockStyle.Fill;
			this.grid.Name = "grid";
			this.grid.AfterRowActivate += new EventHandler( this.OnGridAfterRowActivate );
			this.grid.DragOver += new DragEventHandler( this.OnGridDragOver );
			this.grid.DragDrop += new DragEventHandler( this.OnGridDragDrop );
			this.grid.QueryContinueDrag += new QueryContinueDragEventHandler( this.OnGridQueryContinueDrag );
			//
			// mainConditionGroupControl
			//
			this.mainConditionGroupControl.ContentPanel.Controls.Add( this.grid );
			this.mainConditionGroupControl.Dock = DockStyle.Fill;
			this.mainConditionGroupControl.Name = "mainConditionGroupControl";
			this.mainConditionGroupControl.AddConditionButton.Click += new EventHandler( this.OnAddConditionClick );
			this.mainConditionGroupControl.AddConditionGroupButton.Click += new EventHandler( this.OnAddConditionGroupClick );
			this.mainConditionGroupControl.RemoveButton.Click += new EventHandler( this.OnRemoveClick );
			this.mainConditionGroupControl.MoveUpButton.Click += new EventHandler( this.OnMoveUpClick );
			this.mainConditionGroupControl.MoveDownButton.Click += new EventHandler( this.OnMoveDownClick );
			this.mainConditionGroupControl.ApplyAllMatchingConditionsCheckBox.CheckedChanged += new EventHandler( this.OnApplyAllMatchingConditionsChanged );
			//
			// conditionPreviewFormattedLinkLabel
			//
			this.conditionPreviewFormattedLinkLabel.Dock = DockStyle.Top;
			this.conditionPreviewFormattedLinkLabel.Name = "conditionPreviewFormattedLinkLabel";
			this.conditionPreviewFormattedLinkLabel.TextChanged += new EventHandler( this.OnPreviewTextChanged );
			//
			// previewPanel
			//
			this.previewPanel.AutoScroll = true;
			this.previewPanel.Controls.Add( this.conditionPreviewFormattedLinkLabel );
			this.previewPanel.Dock = DockStyle.Fill;
			this.previewPanel.Name = "previewPanel";
			//
			// previewGroupBox
			//
			this.previewGroupBox.Controls.Add( this.previewPanel );
			this.previewGroupBox.Dock = DockStyle.Bottom;
			this.previewGroupBox.Height = 130;
			this.previewGroupBox.Name = "previewGroupBox";
			this.previewGroupBox.Text = SR.GetString( "ConditionalFormatting_Preview" );
			//
			// messageLabel
			//
			this.messageLabel.ForeColor = Color.Firebrick;
			this.messageLabel.Location = new Point( 4, 8 );
			this.messageLabel.Name = "messageLabel";
			this.messageLabel.Anchor = AnchorStyles.Left | AnchorStyles.Right | AnchorStyles.Top;
			this.messageLabel.Size = new Size( 560, 24 );
			//
			// okButton
			//
			this.okButton.Anchor = AnchorStyles.Right | AnchorStyles.Top;
			this.okButton.Location = new Point( 572, 6 );
			this.okButton.Name = "okButton";
			this.okButton.Size = new Size( 80, 26 );
			this.okButton.Text = SR.GetString( "Dialog_Button_OK" );
			this.okButton.Click += new EventHandler( this.OnOkClick );
			//
			// cancelButton
			//
			this.cancelButton.Anchor = AnchorStyles.Right | AnchorStyles.Top;
			this.cancelButton.Location = new Point( 658, 6 );
			this.cancelButton.Name = "cancelButton";
			this.cancelButton.Size = new Size( 80, 26 );
			this.cancelButton.Text = SR.GetString( "Dialog_Button_Cancel" );
			this.cancelButton.Click += new EventHandler( this.OnCancelClick );
			//
			// bottomPanel
			//
			this.bottomPanel.Size = new Size( 744, 40 );
			this.bottomPanel.Controls.Add( this.messageLabel );
			this.bottomPanel.Controls.Add( this.okButton );
			this.bottomPanel.Controls.Add( this.cancelButton );
			this.bottomPanel.Dock = DockStyle.Bottom;
			this.bottomPanel.Name = "bottomPanel";
			//
			// ConditionValueAppearanceForm
			//
			this.AcceptButton = this.okButton;
			this.CancelButton = this.cancelButton;
			this.ClientSize = new Size( 744, 520 );
			this.Controls.Add( this.mainConditionGroupControl );
			this.Controls.Add( this.previewGroupBox );
			this.Controls.Add( this.captionLabel );
			this.Controls.Add( this.bottomPanel );
			this.MinimizeBox = false;
			this.MaximizeBox = false;
			this.MinimumSize = new Size( 600, 400 );
			this.Name = "ConditionValueAppearanceForm";
			this.ShowInTaskbar = false;
			this.StartPosition = FormStartPosition.CenterParent;
			this.Text = SR.GetString( "ConditionalFormatting_FormTitle" );
			this.mainConditionGroupControl.ResumeLayout( false );
			this.previewGroupBox.ResumeLayout( false );
			this.bottomPanel.ResumeLayout( false );
			this.ResumeLayout( false );
		}

		// No headers, no expansion indicators (the group rows have their hide / show toggle), an indentation of one
		// row filler per level, and a summary footer that closes the frame of each group's conditions.
		private void InitializeGridLayout()
		{
			UltraGridLayout layout = this.grid.DisplayLayout;
			layout.Override.ShowExpansionIndicators = DefaultableBoolean.False;
			layout.Override.SummaryFooterVisible = DefaultableBoolean.True;
			layout.Override.DefaultRowHeight = ConditionRowControl.DefaultHeight + 2;

			foreach ( UltraGridBand band in layout.Bands )
			{
				band.ColHeadersVisible = false;
				band.Indentation = RowFillerUIElement.DefaultWidth;
			}

			layout.Bands[0].Override.SummaryFooterVisible = DefaultableBoolean.False;
		}

		#endregion // Constructors

		#region Properties

		/// <summary>
		/// The active row of the grid of conditions, or null.
		/// </summary>
		internal UltraGridRow ActiveRow
		{
			get { return this.grid.ActiveRow; }
		}

		/// <summary>
		/// The label that shows the preview of all conditions.
		/// </summary>
		internal UltraFormattedLinkLabel ConditionPreviewFormattedLinkLabel
		{
			get { return this.conditionPreviewFormattedLinkLabel; }
		}

		/// <summary>
		/// The manager of the dialog's conditions.
		/// </summary>
		internal ConditionManager ConditionManager
		{
			get { return this.conditionManager; }
		}

		/// <summary>
		/// The grid of conditions, bound to the manager's RootConditionList and the child conditions of its groups.
		/// </summary>
		internal UltraGrid Grid
		{
			get { return this.grid; }
		}

		/// <summary>
		/// The main group: the buttons and the "apply all matching conditions" option.
		/// </summary>
		internal ConditionGroupControl MainConditionGroupControl
		{
			get { return this.mainConditionGroupControl; }
		}

		/// <summary>
		/// The text under the grid that tells why OK did not close the dialog.
		/// </summary>
		internal Label MessageLabel
		{
			get { return this.messageLabel; }
		}

		/// <summary>
		/// The OK button.
		/// </summary>
		internal Button OkButton
		{
			get { return this.okButton; }
		}

		/// <summary>
		/// The Cancel button.
		/// </summary>
		internal Button CancelButtonControl
		{
			get { return this.cancelButton; }
		}

		#endregion // Properties

		#region Methods

		#region Preview

		/// <summary>
		/// Returns the preview of all root conditions, one line each, with the style each one applies.
		/// </summary>
		internal string CreateConditionPreviewString()
		{
			StringBuilder sb = new StringBuilder();
			BindingList<SuperCondition> conditions = this.conditionManager.RootConditionList;

			if ( conditions == null || conditions.Count == 0 )
			{
				ConditionValueAppearanceForm.AppendText( sb, SR.GetString( "ConditionalFormatting_Preview_NoConditions" ) );
				return sb.ToString();
			}

			ConditionValueAppearanceForm.AppendText( sb, SR.GetString( this.mainConditionGroupControl.ApplyAllMatchingConditions
				? "ConditionalFormatting_Preview_ApplyAll" : "ConditionalFormatting_Preview_ApplyFirst" ) );

			for ( int i = 0; i < conditions.Count; i++ )
			{
				sb.Append( "<br/>" );
				ConditionValueAppearanceForm.AppendText( sb, SR.GetString( "ConditionalFormatting_Preview_Number", i + 1 ) );
				ConditionValueAppearanceForm.AppendStyleSample( sb, conditions[i].Appearance );
				sb.Append( ' ' );
				this.CreateConditionPreviewString( conditions[i], sb, 0, true, string.Empty );
			}

			return sb.ToString();
		}

		/// <summary>
		/// Appends the description of one condition to the given builder, with the conditions of a group on the lines
		/// below it, each indented by one more level, and returns the builder's text.
		/// </summary>
		/// <param name="superCondition">The condition.</param>
		/// <param name="sb">The builder the description is appended to.</param>
		/// <param name="depth">The nesting level of the condition: 0 for a root condition.</param>
		/// <param name="showConditionDetail">Whether the operator, value and formula are shown, or only the kind of condition.</param>
		/// <param name="indent">The text put before each line of the group's conditions.</param>
		internal string CreateConditionPreviewString( SuperCondition superCondition, StringBuilder sb, int depth, bool showConditionDetail, string indent )
		{
			if ( superCondition.IsComplement )
				ConditionValueAppearanceForm.AppendText( sb, SR.GetString( "ConditionalFormatting_Preview_Not" ) + " " );

			string invalid = superCondition.IsValid ? string.Empty : " " + SR.GetString( "ConditionalFormatting_Preview_Invalid" );

			switch ( superCondition.ConditionType )
			{
				case ConditionType.Operator:
					if ( !showConditionDetail )
					{
						ConditionValueAppearanceForm.AppendText( sb, ConditionHelperMethods.GetConditionTypeDisplayText( ConditionType.Operator ) + invalid );
						break;
					}

					string value = ConditionHelperMethods.FormatCompareValue( superCondition.CompareValue );
					ConditionValueAppearanceForm.AppendText( sb, SR.GetString( superCondition.IsCaseSensitive ? "ConditionalFormatting_Preview_OperatorCaseSensitive" : "ConditionalFormatting_Preview_Operator",
						ConditionHelperMethods.GetOperatorPreviewText( superCondition.ConditionOperator ),
						superCondition.ConditionOperator == ConditionOperator.IsNullOrEmpty ? string.Empty
						: value.Length > 0 ? value : SR.GetString( "ConditionalFormatting_Preview_Empty" ) ).Replace( "  ", " " ) + invalid );
					break;
				case ConditionType.Formula:
					ConditionValueAppearanceForm.AppendText( sb, showConditionDetail && !string.IsNullOrEmpty( superCondition.Formula )
						? SR.GetString( "ConditionalFormatting_Preview_Formula", superCondition.Formula )
						: ConditionHelperMethods.GetConditionTypeDisplayText( ConditionType.Formula ) + invalid );
					break;
				case ConditionType.True:
					ConditionValueAppearanceForm.AppendText( sb, SR.GetString( "ConditionalFormatting_Preview_True" ) );
					break;
				case ConditionType.ConditionGroup:
					ConditionValueAppearanceForm.AppendText( sb, SR.GetString( superCondition.CombineOperator == LogicalOperator.Or
						? "ConditionalFormatting_Preview_GroupOr" : "ConditionalFormatting_Preview_GroupAnd", superCondition.ChildCount ) );

					string childIndent = indent + "&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;";
					foreach ( SuperCondition child in superCondition.ChildConditions )
					{
						sb.Append( "<br/>" ).Append( childIndent );
						this.CreateConditionPreviewString( child, sb, depth + 1, showConditionDetail, childIndent );
					}
					break;
			}

			return sb.ToString();
		}

		private static void AppendText( StringBuilder sb, string text )
		{
			sb.Append( System.Security.SecurityElement.Escape( text ) );
		}

		private static void AppendStyleSample( StringBuilder sb, AppearanceBase appearance )
		{
			if ( appearance == null )
			{
				ConditionValueAppearanceForm.AppendText( sb, SR.GetString( "ConditionalFormatting_Preview_NoStyle" ) );
				return;
			}

			AppearanceData appData = new AppearanceData();
			AppearancePropFlags flags = AppearancePropFlags.BackColor | AppearancePropFlags.ForeColor;
			appearance.MergeData( ref appData, ref flags );

			sb.Append( "<span style=\"" );
			if ( !appData.BackColor.IsEmpty )
				sb.AppendFormat( "background-color:#{0:X2}{1:X2}{2:X2}; ", appData.BackColor.R, appData.BackColor.G, appData.BackColor.B );
			if ( !appData.ForeColor.IsEmpty )
				sb.AppendFormat( "color:#{0:X2}{1:X2}{2:X2};", appData.ForeColor.R, appData.ForeColor.G, appData.ForeColor.B );
			sb.Append( "\">" );
			ConditionValueAppearanceForm.AppendText( sb, SR.GetString( "ConditionalFormatting_StyleSample" ) );
			sb.Append( "</span>" );
		}

		#endregion // Preview

		#region Rows and row controls

		/// <summary>
		/// Returns the editors of the given condition, null when it is not in the dialog.
		/// </summary>
		internal ConditionRowControl GetRowControl( SuperCondition superCondition )
		{
			ConditionRowControl rowControl;
			this.rowControls.TryGetValue( superCondition, out rowControl );
			return rowControl;
		}

		/// <summary>
		/// Returns the grid row of the given condition, null when it is not in the grid.
		/// </summary>
		internal UltraGridRow GetRow( SuperCondition superCondition )
		{
			return ConditionValueAppearanceForm.FindRow( this.grid.Rows, superCondition );
		}

		private static UltraGridRow FindRow( RowsCollection rows, SuperCondition superCondition )
		{
			for ( int i = 0; i < rows.Count; i++ )
			{
				UltraGridRow row = rows[i];
				if ( row.ListObject == superCondition )
					return row;

				if ( row.ChildBands != null && row.ChildBands.Count > 0 )
				{
					UltraGridRow found = ConditionValueAppearanceForm.FindRow( row.ChildBands[0].Rows, superCondition );
					if ( found != null )
						return found;
				}
			}

			return null;
		}

		// The list that holds the condition of the given row.
		private BindingList<SuperCondition> GetOwningList( UltraGridRow row )
		{
			return row.ParentRow == null ? this.conditionManager.RootConditionList : ( (SuperCondition)row.ParentRow.ListObject ).ChildConditions;
		}

		// Gives every row of the grid its row control, and disposes the controls of the conditions that are gone.
		private void SyncRowControls()
		{
			Dictionary<SuperCondition, ConditionRowControl> oldControls = this.rowControls;
			this.rowControls = new Dictionary<SuperCondition, ConditionRowControl>();
			this.SyncRowControls( this.grid.Rows, oldControls );

			foreach ( ConditionRowControl rowControl in oldControls.Values )
				rowControl.Dispose();
		}

		private void SyncRowControls( RowsCollection rows, Dictionary<SuperCondition, ConditionRowControl> oldControls )
		{
			for ( int i = 0; i < rows.Count; i++ )
			{
				UltraGridRow row = rows[i];
				SuperCondition superCondition = row.ListObject as SuperCondition;
				if ( superCondition == null )
					continue;

				// A condition that became a root condition gets a style of its own.
				bool isRoot = row.ParentRow == null;
				if ( isRoot && !superCondition.IsRootCondition && superCondition.Appearance == null )
					superCondition.Appearance = StyleSelectorDropDownButton.CopyStyle( this.conditionManager.StyleAppearancesManager.GetNextDefaultStyle() );
				superCondition.IsRootCondition = isRoot;

				if ( superCondition.ConditionType == ConditionType.ConditionGroup && row.Expanded != superCondition.Expanded )
					row.Expanded = superCondition.Expanded;

				ConditionRowControl rowControl;
				if ( oldControls.TryGetValue( superCondition, out rowControl ) )
					oldControls.Remove( superCondition );
				else
					rowControl = new ConditionRowControl( this, superCondition );

				this.rowControls[superCondition] = rowControl;
				rowControl.Row = row;

				// The grid shows the control over the row's cell area (a row moved between lists is a new row).
				if ( row.HostedControl != rowControl )
					row.HostedControl = rowControl;
				rowControl.UpdateFromCondition();

				if ( row.ChildBands != null && row.ChildBands.Count > 0 )
					this.SyncRowControls( row.ChildBands[0].Rows, oldControls );
			}
		}

		// Reloads the grid after the lists of conditions changed, and activates the given condition's row.
		private void OnConditionsChanged( SuperCondition conditionToActivate )
		{
			this.grid.Rows.Refresh( RefreshRow.ReloadData, true );
			this.SyncRowControls();

			UltraGridRow row = conditionToActivate != null ? this.GetRow( conditionToActivate ) : null;
			if ( row != null )
				row.Activate();

			this.OnActiveRowChanged();
			this.conditionManager.UpdateConditionPreview();
		}

		private void OnActiveRowChanged()
		{
			this.conditionManager.ToolTipManager.HideToolTip();

			foreach ( ConditionRowControl rowControl in this.rowControls.Values )
				rowControl.Invalidate();

			this.grid.Invalidate();
			this.UpdateButtons();
		}

		/// <summary>
		/// Makes the row of the given row control the active row.
		/// </summary>
		internal void ActivateRowControl( ConditionRowControl rowControl )
		{
			if ( rowControl.Row != null && !rowControl.Row.IsActiveRow )
				rowControl.Row.Activate();
		}

		/// <summary>
		/// Called by a row control when its kind of condition changed.
		/// </summary>
		internal void OnConditionTypeChanged( ConditionRowControl rowControl, bool structureChanged )
		{
			if ( structureChanged )
				this.OnConditionsChanged( rowControl.SuperCondition );
			else
				this.conditionManager.UpdateConditionPreview();
		}

		/// <summary>
		/// Called by a row control when its group's conditions were hidden or shown.
		/// </summary>
		internal void OnConditionExpandedChanged( ConditionRowControl rowControl )
		{
			if ( rowControl.Row != null )
				rowControl.Row.Expanded = rowControl.SuperCondition.Expanded;

			rowControl.UpdateFromCondition();
			this.OnConditionsChanged( rowControl.SuperCondition );
		}

		/// <summary>
		/// Called by a row control that was marked as not valid and became valid: the message goes when no row is marked.
		/// </summary>
		internal void OnRowControlValid()
		{
			foreach ( ConditionRowControl rowControl in this.rowControls.Values )
			{
				if ( rowControl.IsInvalid )
					return;
			}

			this.messageLabel.Text = string.Empty;
		}

		private void UpdateButtons()
		{
			bool hasActiveRow = this.ActiveRow != null;
			this.mainConditionGroupControl.RemoveButton.Enabled = hasActiveRow;
			this.mainConditionGroupControl.MoveUpButton.Enabled = hasActiveRow && this.conditionManager.CanMoveActiveRowUp();
			this.mainConditionGroupControl.MoveDownButton.Enabled = hasActiveRow && this.conditionManager.CanMoveActiveRowDown();
		}

		#endregion // Rows and row controls

		#region Add / remove / move

		/// <summary>
		/// Adds a condition of the given kind after the active row, in the same list (a group's conditions or the root);
		/// a new group comes with one condition.
		/// </summary>
		internal SuperCondition AddCondition( ConditionType conditionType )
		{
			BindingList<SuperCondition> list = this.conditionManager.RootConditionList;
			int index = list.Count;
			UltraGridRow activeRow = this.ActiveRow;

			if ( activeRow != null )
			{
				list = this.GetOwningList( activeRow );
				index = list.IndexOf( (SuperCondition)activeRow.ListObject ) + 1;
			}

			bool isRoot = list == this.conditionManager.RootConditionList;
			Appearance appearance = isRoot ? StyleSelectorDropDownButton.CopyStyle( this.conditionManager.StyleAppearancesManager.GetNextDefaultStyle() ) : null;
			SuperCondition superCondition = new SuperCondition( conditionType, isRoot, appearance );

			if ( conditionType == ConditionType.ConditionGroup )
				superCondition.ChildConditions.Add( new SuperCondition( ConditionType.Operator, false, null ) );

			list.Insert( index, superCondition );
			this.OnConditionsChanged( superCondition );

			return superCondition;
		}

		/// <summary>
		/// Removes the condition of the active row, with its conditions when it is a group.
		/// </summary>
		internal void RemoveActiveCondition()
		{
			UltraGridRow activeRow = this.ActiveRow;
			if ( activeRow == null )
				return;

			BindingList<SuperCondition> list = this.GetOwningList( activeRow );
			int index = list.IndexOf( (SuperCondition)activeRow.ListObject );
			list.RemoveAt( index );

			SuperCondition next = null;
			if ( list.Count > 0 )
				next = list[Math.Min( index, list.Count - 1 )];
			else if ( activeRow.ParentRow != null )
				next = (SuperCondition)activeRow.ParentRow.ListObject;

			this.OnConditionsChanged( next );
		}

		private void MoveActiveRow( bool up )
		{
			UltraGridRow activeRow = this.ActiveRow;
			if ( activeRow == null )
				return;

			SuperCondition superCondition = (SuperCondition)activeRow.ListObject;

			if ( up )
				this.conditionManager.MoveActiveRowUp();
			else
				this.conditionManager.MoveActiveRowDown();

			this.OnConditionsChanged( superCondition );
		}

		#endregion // Add / remove / move

		#region Drag and drop

		/// <summary>
		/// Drags the row of the given row control until it is dropped or Esc is pressed.
		/// </summary>
		internal void BeginDrag( ConditionRowControl rowControl )
		{
			this.ActivateRowControl( rowControl );
			if ( this.ActiveRow == null )
				return;

			SuperCondition superCondition = rowControl.SuperCondition;
			this.conditionManager.DragStart( rowControl );

			if ( this.conditionManager.IsDragging )
				this.conditionManager.DragEnd( true );

			this.OnConditionsChanged( superCondition );
		}

		private void OnGridDragOver( object sender, DragEventArgs e )
		{
			if ( !this.conditionManager.IsDragging )
				return;

			e.Effect = this.conditionManager.DragMove( new Point( e.X, e.Y ) ) ? DragDropEffects.Move : DragDropEffects.None;
		}

		private void OnGridDragDrop( object sender, DragEventArgs e )
		{
			if ( this.conditionManager.IsDragging )
				this.conditionManager.DragEnd( false );
		}

		private void OnGridQueryContinueDrag( object sender, QueryContinueDragEventArgs e )
		{
			if ( e.EscapePressed && this.conditionManager.IsDragging )
			{
				e.Action = DragAction.Cancel;
				this.conditionManager.DragEnd( true );
			}
		}

		#endregion // Drag and drop

		#endregion // Methods

		#region Event handlers

		private void OnAddConditionClick( object sender, EventArgs e )
		{
			this.AddCondition( ConditionType.Operator );
		}

		private void OnAddConditionGroupClick( object sender, EventArgs e )
		{
			this.AddCondition( ConditionType.ConditionGroup );
		}

		private void OnApplyAllMatchingConditionsChanged( object sender, EventArgs e )
		{
			if ( this.conditionManager != null )
				this.conditionManager.UpdateConditionPreview();
		}

		private void OnCancelClick( object sender, EventArgs e )
		{
			this.DialogResult = DialogResult.Cancel;

			if ( !this.Modal )
				this.Close();
		}

		private void OnGridAfterRowActivate( object sender, EventArgs e )
		{
			this.OnActiveRowChanged();
		}

		private void OnMoveDownClick( object sender, EventArgs e )
		{
			this.MoveActiveRow( false );
		}

		private void OnMoveUpClick( object sender, EventArgs e )
		{
			this.MoveActiveRow( true );
		}

		private void OnOkClick( object sender, EventArgs e )
		{
			List<ConditionRowControl> invalidRows = new List<ConditionRowControl>();
			foreach ( ConditionRowControl rowControl in this.rowControls.Values )
			{
				bool invalid = !rowControl.SuperCondition.IsValid && rowControl.SuperCondition.ConditionType != ConditionType.ConditionGroup;
				rowControl.SetInvalid( invalid );
				if ( invalid )
					invalidRows.Add( rowControl );
			}

			if ( !this.conditionManager.AreAllConditionsValid() )
			{
				this.messageLabel.Text = SR.GetString( "ConditionalFormatting_InvalidConditions", invalidRows.Count );
				if ( invalidRows.Count > 0 )
					this.ActivateRowControl( invalidRows[0] );

				this.DialogResult = DialogResult.None;
				return;
			}

			this.conditionManager.UpdateConditionValueAppearance();
			this.column.ValueBasedAppearance = this.conditionManager.ConditionValueAppearance;

			Control userGrid = this.column.Band.Layout.Grid;
			if ( userGrid != null )
				userGrid.Invalidate( true );

			this.DialogResult = DialogResult.OK;

			if ( !this.Modal )
				this.Close();
		}

		// The preview label is as high as its lines; the panel around it scrolls.
		private void OnPreviewTextChanged( object sender, EventArgs e )
		{
			string[] lines = this.conditionPreviewFormattedLinkLabel.Text.Split( '\n' );
			this.conditionPreviewFormattedLinkLabel.Height = lines.Length * this.conditionPreviewFormattedLinkLabel.Font.Height + 4;
		}

		private void OnRemoveClick( object sender, EventArgs e )
		{
			this.RemoveActiveCondition();
		}

		#endregion // Event handlers

		#region Overrides

		/// <summary>
		/// Disposes the manager (which saves the recent styles) and the components.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if ( disposing )
			{
				if ( this.conditionManager != null )
				{
					this.conditionManager.Dispose();
					this.conditionManager = null;
				}

				if ( this.components != null )
					this.components.Dispose();
			}

			base.Dispose( disposing );
		}

		#endregion // Overrides
	}
}
