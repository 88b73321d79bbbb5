/*
 * Edits the value-based appearance of one grid column through a tree of SuperCondition wrappers
 * shown in the form's grid. The constructor clones the column's ValueBasedAppearance, and
 * CreateConditionWrapperList turns conditions into bindable wrappers.
 * UpdateConditionValueAppearance later rebuilds real ICondition objects from RootConditionList
 * through the recursive CreateCondition. Rows can be reordered by keyboard-style moves
 * (MoveActiveRowUp/Down through FindNewPosition) or by drag and drop (DragStart, DragMove,
 * DragEnd). Both paths end in PerformMoveHelper or AddAsFirstChildHelper, which change the bound
 * lists and then reload the grid. During a drag the instance acts as a message filter so Esc
 * cancels, and a timer scrolls the grid while the pointer is above or below it.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using System.Collections;
using Infragistics.Win;
using Infragistics.Win.CalcEngine;
using Infragistics.Win.Misc;
using Infragistics.Win.UltraWinToolTip;
using Infragistics.Win.UltraWinCalcManager.FormulaBuilder;
using Infragistics.Win.UltraWinEditors;
using Infragistics.Win.UltraWinGrid;
using Infragistics.Shared;
using System.Text;
using Infragistics.Win.FormulaUtility;
using System.Security.Permissions;
using System.Security;
using Infragistics.Win.FormattedLinkLabel;

namespace Infragistics.Win.SupportDialogs.ConditionalFormatting
{
	/// <summary>
	/// Implements IMessageFilter only to watch keyboard messages while a drag is active; it is
	/// registered in HookMessageFilter and removed in UnhookMessageFilter.
	/// </summary>
	internal class ConditionManager : DisposableObject, IMessageFilter
	{
		#region Private Constants

		private const int DRAG_INDICATOR_OFFSET = 7;
		/// <summary>
		/// WmKeyFirst through WmKeyLast bound the range of Win32 keyboard messages that
		/// PreFilterMessage swallows during a drag.
		/// </summary>
		private const int WmKeyFirst = 0x0100;
		private const int WmKeyLast = 0x0108;
		private const int WmKeyDown = 0x0100;
		private const int VkEscape = 0x1B;

		#endregion // Private Constants

		#region Private Variables

		/// <summary>
		/// Working appearance edited by the dialog, taken from a Clone of the column's own object;
		/// it is cleared and refilled by UpdateConditionValueAppearance.
		/// </summary>
		private ConditionValueAppearance conditionValueAppearance;
		private UltraGridColumn associatedGridColumn;
		private FormulaBuilderDialog formulaDialog;
		private Type dataType = typeof(object);
		/// <summary>
		/// Cache of condition-type value lists keyed by the ConditionType flag combination, so each
		/// combination is built once and the same ValueList instance is reused.
		/// </summary>
		private Dictionary<ConditionType, ValueList> valueLists = new Dictionary<ConditionType, ValueList>(4);
		private ConditionValueAppearanceForm conditionValueAppearanceForm;
		private StyleAppearancesManager styleAppearancesManager;

		private bool isCalcManagerPresent;
		private bool displayWarningsWhenNoCalcManagerPresent;

		private ValueList conditionOperatorsValueList;
		private ValueList logicalOperatorValueList;
		private UltraToolTipManager toolTipManager;
		/// <summary>
		/// Resource text read once per instance and shown by ShowToolTip as the error tooltip body.
		/// </summary>
		private string tooltipMessage = SR.GetString("ConditionalFormatting_NoCalcManagerToolTipText");
		private UltraValidator validator;

		// Shared between all instances of the ConditionRowControl.
		private ConditionRowControl controlBeingDragged;

		/// <summary>
		/// Non-null exactly while a drag is in progress; IsDragging tests this field, and
		/// DisposeDragDropIndicatorManager nulls it to end the drag state.
		/// </summary>
		private DragDropIndicatorManager dragDropIndicatorManager;
		/// <summary>
		/// Distance from the dragged row element's top-left corner to the mouse at drag start,
		/// subtracted in DragMove so the preview keeps the grabbed point under the cursor.
		/// </summary>
		private Point dragStartOffset = Point.Empty;
		/// <summary>
		/// Last preview position passed to ShowDragIndicator; DragMove skips redrawing while it is
		/// unchanged.
		/// </summary>
		private Point lastDragIndicatorLocation = Point.Empty;
		private Bitmap dragPreviewBitmap;
		/// <summary>
		/// Guards against adding or removing the message filter twice.
		/// </summary>
		private bool messageFilterAdded;
		private Timer scrollTimer;
		/// <summary>
		/// Reused between mouse moves; set to null when the current target is not a legal drop.
		/// </summary>
		private DropInfo lastDropInfo;

		/// <summary>
		/// The two image dictionaries are kept in step by GetColorizedImage: one holds the color
		/// each cached image was rendered with, the other the image itself.
		/// </summary>
		private Dictionary<ColorizedImage, Color> colorizedImageColorDictionary;
		private Dictionary<ColorizedImage, Image> colorizedImageDictionary;

		private BindingList<SuperCondition> rootConditionList;
		/// <summary>
		/// Nesting counter; the preview is refreshed only when it is zero.
		/// </summary>
		private int updateConditionPreviewSuspended;

		#endregion // Private Variables

		#region Internal Constants

		/// <summary>
		/// Static appearances shared by every instance; the constructor re-applies their system
		/// colors each time an instance is created.
		/// </summary>
		internal static Appearance ConditionGroupControlContentPanelAppearance = new Appearance( "ConditionGroupControlContentPanelAppearance" );
		internal static Appearance ActiveRowAppearance = new Appearance( "ActiveRowAppearance" );
		internal static Appearance InActiveRowAppearance = new Appearance( "InActiveRowAppearance" );

		#endregion // Internal Constants

		#region Constructor

		/// <summary>
		/// Captures the column, its data type and a cloned value appearance, then decides once
		/// whether a calc manager is reachable through the column as an IFormulaProvider.
		/// </summary>
		internal ConditionManager( UltraGridColumn associatedGridColumn, ConditionValueAppearanceForm form, UltraValidator validator, bool displayWarningsWhenNoCalcManagerPresent )
		{
			this.associatedGridColumn = associatedGridColumn;
			this.dataType = associatedGridColumn.DataType;
			// The dialog works on the Clone result rather than on the column's object itself; a
			// column without a value-based appearance leaves this null until the property creates
			// an empty one.
			this.conditionValueAppearance = associatedGridColumn.ValueBasedAppearance != null ? ( ConditionValueAppearance )( ( ICloneable )associatedGridColumn.ValueBasedAppearance ).Clone() : null;
			this.conditionValueAppearanceForm = form;

			this.validator = validator;

			this.displayWarningsWhenNoCalcManagerPresent = displayWarningsWhenNoCalcManagerPresent;

			ConditionManager.ActiveRowAppearance.BackColor = SystemColors.ControlLight;
			ConditionManager.ActiveRowAppearance.ForeColor = SystemColors.ControlText;

			ConditionManager.InActiveRowAppearance.BackColor = SystemColors.ControlLightLight;
			ConditionManager.InActiveRowAppearance.ForeColor = SystemColors.ControlText;

			ConditionManager.ConditionGroupControlContentPanelAppearance.BorderColor = SystemColors.ControlLight;

			IFormulaProvider formulaProvider = this.AssociatedGridColumn;
			// Decided only here; IsCalcManagerPresent never changes afterwards.
			this.isCalcManagerPresent = null != formulaProvider && null != formulaProvider.CalcManager;
		}

		#endregion // Constructor

		#region Internal Properties

		/// <summary>
		/// Null when the instance was created without a form.
		/// </summary>
		internal UltraGridRow ActiveRow
		{
			get
			{
				if ( this.conditionValueAppearanceForm == null )
					return null;

				return this.conditionValueAppearanceForm.ActiveRow;
			}
		}

		internal UltraGridColumn AssociatedGridColumn
		{
			get { return this.associatedGridColumn; }
		}

		/// <summary>
		/// Built on first access and reused for the life of the instance.
		/// </summary>
		internal ValueList ConditionOperatorsValueList
		{
			get
			{
				if ( this.conditionOperatorsValueList == null )
					this.conditionOperatorsValueList = ConditionHelperMethods.GetOperatorsValueList();

				return this.conditionOperatorsValueList;
			}
		}

		/// <summary>
		/// Never returns null: an empty ConditionValueAppearance is created on first access if none
		/// was cloned.
		/// </summary>
		public ConditionValueAppearance ConditionValueAppearance
		{
			get
			{
				if ( this.conditionValueAppearance == null )
					this.conditionValueAppearance = new ConditionValueAppearance();

				return this.conditionValueAppearance;
			}
		}

		private UltraGrid Grid
		{
			get
			{
				if ( this.conditionValueAppearanceForm == null )
					return null;

				return this.conditionValueAppearanceForm.Grid;
			}
		}

		internal bool IsCalcManagerPresent
		{
			get { return isCalcManagerPresent; }
		}

		internal bool DisplayWarningsWhenNoCalcManagerPresent
		{
			get { return this.displayWarningsWhenNoCalcManagerPresent; }
		}

		internal ValueList LogicalOperatorValueList
		{
			get
			{
				if ( this.logicalOperatorValueList == null )
					this.logicalOperatorValueList = ConditionHelperMethods.CreateLogicalOperatorValueList();

				return this.logicalOperatorValueList;
			}
		}

		public BindingList<SuperCondition> RootConditionList
		{
			get { return this.rootConditionList; }
			set { this.rootConditionList = value; }
		}

		/// <summary>
		/// Created on first access only when a column exists, otherwise null is returned; the
		/// resolved font is disposed once its name and size are handed to InitializeDefaultFont.
		/// </summary>
		internal StyleAppearancesManager StyleAppearancesManager
		{
			get
			{
				if ( this.styleAppearancesManager == null && this.associatedGridColumn != null )
				{
					this.styleAppearancesManager = new StyleAppearancesManager( this.associatedGridColumn.Band.Layout.Grid );

					using ( Font resolvedFont = this.associatedGridColumn.GetResolvedFont() )
					{
						this.styleAppearancesManager.InitializeDefaultFont( resolvedFont.Name, resolvedFont.Size );
					}
				}


				return this.styleAppearancesManager;
			}
		}

		/// <summary>
		/// Created lazily with Windows Forms display style; OnDispose releases it.
		/// </summary>
		internal UltraToolTipManager ToolTipManager
		{
			get
			{
				if ( this.toolTipManager == null )
				{
					this.toolTipManager = new UltraToolTipManager();
					this.toolTipManager.AutoPopDelay = 0;
					this.toolTipManager.DisplayStyle = ToolTipDisplayStyle.WindowsForms;
				}

				return this.toolTipManager;
			}
		}

		internal UltraValidator Validator
		{
			get { return this.validator; }
		}

		#endregion // Internal Properties

		#region Base Class Overrides
		#region OnDispose

		/// <summary>
		/// Releases the lazily created helpers; cached colorized images are disposed here because
		/// callers of GetColorizedImage only ever receive clones.
		/// </summary>
		protected override void OnDispose()
		{
			if ( this.styleAppearancesManager != null )
			{
				this.styleAppearancesManager.Dispose();
				this.styleAppearancesManager = null;
			}

			if (this.formulaDialog != null)
			{
				this.formulaDialog.Dispose();
				this.formulaDialog = null;
			}

			if (this.toolTipManager != null)
			{
				this.toolTipManager.Dispose();
				this.toolTipManager = null;
			}

			if (this.colorizedImageColorDictionary != null)
			{
				this.colorizedImageColorDictionary.Clear();
				this.colorizedImageColorDictionary = null;
			}

			if (this.colorizedImageDictionary != null)
			{
				foreach (Image image in this.colorizedImageDictionary.Values)
					image.Dispose();

				this.colorizedImageDictionary.Clear();
				this.colorizedImageDictionary = null;
			}
		}

		#endregion //OnDispose
		#endregion // Base Class Overrides

		#region Methods

		#region Internal Methods

		/// <summary>
		/// Recursively maps a wrapper to a real condition; it returns null for an empty formula, a
		/// group whose children all yield null, or an unhandled type. For example, a group with two
		/// formula children where one formula is empty becomes a group of one; if both are empty
		/// the group is dropped and its own parent skips it.
		/// </summary>
		internal ICondition CreateCondition( SuperCondition superCondition )
		{
			ICondition condition = null;
			switch ( superCondition.ConditionType )
			{
				case ConditionType.Operator:
					condition = new OperatorCondition( superCondition.ConditionOperator, superCondition.CompareValue, superCondition.IsCaseSensitive );
					break;
				case ConditionType.Formula:
					string formula = superCondition.Formula;

					if ( !String.IsNullOrEmpty( formula ) )
						condition = new FormulaCondition( this.AssociatedGridColumn, formula );

					break;
				case ConditionType.ConditionGroup:
					ConditionGroup group = new ConditionGroup();
					group.CombineOperator = superCondition.CombineOperator;

					foreach ( SuperCondition childSuperCondition in superCondition.ChildConditions )
					{
						ICondition childCondition = this.CreateCondition( childSuperCondition );

						if ( childCondition != null )
							group.Add( childCondition );
					}

					if ( group.Count > 0 )
						condition = group;

					break;
				case ConditionType.True:
					condition = new TrueCondition();
					break;
			}

			// Complementing applies only to a condition that was actually built, so an empty
			// formula stays null even when IsComplement is set.
			if ( condition != null && superCondition.IsComplement )
				condition = new ComplementCondition( condition );

			return condition;
		}

		/// <summary>
		/// Keeps one rendered image per image type together with the color it was drawn in. A
		/// request with the same color returns a clone of the cached image; a new color disposes
		/// the cached image and renders again. The caller owns the returned clone.
		/// </summary>
		private Image GetColorizedImage(ColorizedImage colorizedImageType, Color foreColor)
		{
			if (this.colorizedImageColorDictionary == null)
				this.colorizedImageColorDictionary = new Dictionary<ColorizedImage, Color>();

			if (this.colorizedImageDictionary == null)
				this.colorizedImageDictionary = new Dictionary<ColorizedImage, Image>();

			Color oldColor;
			if (this.colorizedImageColorDictionary.TryGetValue(colorizedImageType, out oldColor))
			{
				if (foreColor.Equals(oldColor))
					return this.colorizedImageDictionary[colorizedImageType].Clone() as Image;

				// The color entry is reset to Empty before the old image is removed, so if
				// rendering below returns null the stale color no longer matches.
				this.colorizedImageColorDictionary[colorizedImageType] = Color.Empty;
				this.colorizedImageDictionary[colorizedImageType].Dispose();
				this.colorizedImageDictionary.Remove(colorizedImageType);
			}

			Image image = Utilities.GetColorizedImage(colorizedImageType, foreColor);
			if (image != null)
			{
				this.colorizedImageColorDictionary[colorizedImageType] = foreColor;
				this.colorizedImageDictionary[colorizedImageType] = image;
			}

			return image != null ? image.Clone() as Image : null;
		}

		/// <summary>
		/// Returns the cached list for this flag combination, creating and storing it on the first
		/// request.
		/// </summary>
		internal ValueList GetConditionTypesValueList( ConditionType conditionTypes )
		{
			ValueList valueList;
			if ( this.valueLists.TryGetValue( conditionTypes, out valueList ) )
				return valueList;

			valueList = ConditionHelperMethods.CreateConditionTypesValueList( conditionTypes );
			this.valueLists[conditionTypes] = valueList;

			return valueList;
		}

		#region MoveActiveRow Up/Down

		/// <summary>
		/// The Can* methods run the same search as the moves with performMove false, so they report
		/// whether a move would change anything without touching the data.
		/// </summary>
		internal bool CanMoveActiveRowDown()
		{
			return this.MoveActiveRowHelper( 1, false );
		}

		internal bool CanMoveActiveRowUp()
		{
			return this.MoveActiveRowHelper( -1, false );
		}

		public void MoveActiveRowDown()
		{
			this.MoveActiveRowHelper( 1, true );
		}

		public void MoveActiveRowUp()
		{
			this.MoveActiveRowHelper( -1, true );
		}

		/// <summary>
		/// Returns false with no active row, a zero offset, or when FindNewPosition yields the
		/// row's current place; otherwise it moves when asked and returns true.
		/// </summary>
		private bool MoveActiveRowHelper(int relativePosition, bool performMove)
		{
			UltraGridRow activeRow = this.ActiveRow;

			if (activeRow == null)
				return false;

			if (relativePosition == 0)
				return false;

			UltraWinGrid.RowsCollection newRowsCollection = activeRow.ParentCollection;
			int newIndex = activeRow.Index;
			bool addAsChild = false;

			// Find new position
			ConditionManager.FindNewPosition(activeRow, relativePosition, ref newRowsCollection, ref newIndex, ref addAsChild);

			// Check to see if any changes were made before more changes are attempted
			if (activeRow.ParentCollection == newRowsCollection && newIndex == activeRow.Index && addAsChild == false)
				return false;

			if (performMove)
			{
				if (addAsChild)
					this.AddAsFirstChildHelper(activeRow, newRowsCollection, newIndex);
				else
					this.PerformMoveHelper(activeRow, newRowsCollection, newIndex);
			}

			return true;
		}

		/// <summary>
		/// Finds where one step up or down takes the row, entering expanded groups and leaving the
		/// group at either end of a child list. For example, with root rows A, G (an expanded group
		/// holding x and y) and B, moving B up lands it after y inside G, and moving A down makes
		/// it G's first child. The early returns stop the walk at a group boundary.
		/// </summary>
		private static void FindNewPosition(UltraGridRow row, int relativePosition, ref UltraWinGrid.RowsCollection rows, ref int index, ref bool addAsChild)
		{
			// Find new position
			bool up = relativePosition < 0;

			int counter = Math.Abs(relativePosition);

			rows = row.ParentCollection;
			index = row.Index;

			while (counter > 0)
			{
				if (up)
				{
					if (index > 0)
					{
						UltraGridRow newRow = rows[index - 1];
						UltraGridRow lastDescendant = ConditionManager.FindLastDescendant(newRow);

						bool lastDescendentIsConditionGroup = ((SuperCondition)lastDescendant.ListObject).ConditionType == ConditionType.ConditionGroup;

						// When the lastDescendant is a group and expanded and has children, we want to move the row to be the 
						// first child of the group. This really only happens when up is true. When down is true, this scenario cannot happen.
						if (lastDescendentIsConditionGroup && lastDescendant.Expanded && lastDescendant.ChildBands != null)
						{
							// This means the last descendant has children, so we want to make the row the first child
							if (lastDescendant.ChildBands.Count > 0)
							{
								rows = lastDescendant.ChildBands[0].Rows;
								index = rows.Count;
							}
							else // if there are no child bands, it has no children and we have to add it as a child
							{
								// The group has no band yet, so its own position is recorded with
								// addAsChild set; AddAsFirstChildHelper then inserts into its
								// ChildConditions.
								rows = lastDescendant.ParentCollection;
								index = lastDescendant.Index;
								addAsChild = true;
							}

							return;
						}
						else
						{
							rows = lastDescendant.ParentCollection;

							// When the previous sibling has no visible descendants, taking its
							// index places the row just before it; otherwise the row goes right
							// after the deepest last descendant.
							if (lastDescendant == newRow)
								index = newRow.Index;
							else
								index = lastDescendant.Index + 1;
						}
					}
					else
					{
						// At the top of a child list the row steps out of the group and takes the
						// parent's index, landing just before the parent group.
						UltraGridRow parent = rows.ParentRow;

						if (parent != null)
						{
							rows = parent.ParentCollection;
							index = parent.Index;
						}
					}
				}
				else
				{
					if (index < rows.Count - 1)
					{
						UltraGridRow newRow = rows[index + 1];

						bool newRowIsGroup = ((SuperCondition)newRow.ListObject).ConditionType == ConditionType.ConditionGroup;

						if (newRowIsGroup && newRow.Expanded && newRow.ChildBands != null)
						{
							if (newRow.ChildBands.Count > 0)
							{
								rows = newRow.ChildBands[0].Rows;
								index = 0;
							}
							else
							{
								rows = newRow.ParentCollection;
								index = newRow.Index;
								addAsChild = true;
							}
						}
						else
						{
							// PerformMoveHelper removes before inserting, so index + 1 lands after
							// the next sibling: in [A, B, C], moving A down removes it to give [B,
							// C] and inserts at 1, giving [B, A, C].
							index = index + 1;
						}
					}
					else
					{
						// At the end of its list the row leaves the group, either into the start
						// of an expanded next sibling group, before a plain next sibling, or after
						// the parent.
						UltraGridRow parent = rows.ParentRow;

						if (parent != null)
						{
							if (parent.Index < parent.ParentCollection.Count - 1)
							{
								UltraGridRow sibling = parent.ParentCollection[parent.Index + 1];

								bool siblingIsGroup = ((SuperCondition)sibling.ListObject).ConditionType == ConditionType.ConditionGroup;

								if (siblingIsGroup && sibling.Expanded && sibling.ChildBands != null)
								{
									if (sibling.ChildBands.Count > 0)
									{
										rows = sibling.ChildBands[0].Rows;
										index = 0;

										return;
									}
									else
									{
										rows = sibling.ParentCollection;
										index = sibling.Index;
										addAsChild = true;

										return;
									}
								}
								else
								{
									rows = sibling.ParentCollection;
									index = sibling.Index;

									return;
								}
							}
							else
							{
								rows = parent.ParentCollection;
								index = parent.Index + 1;
							}
						}
					}
				}

				counter--;
			}
		}

		/// <summary>
		/// Follows the last child row down through expanded groups; a non-group, a collapsed group
		/// or a group without child rows is its own last descendant. For G holding x and an
		/// expanded group H holding z, the result is z.
		/// </summary>
		private static UltraGridRow FindLastDescendant(UltraGridRow row)
		{
			UltraGridRow lastDescendant = null;

			// If the row is not a group, it has no children
			if (((SuperCondition)row.ListObject).ConditionType != ConditionType.ConditionGroup)
				return row;

			// We have to check for children of null because the bands get realized when the mouse is over their element.
			if (row.ChildBands == null || row.ChildBands.Count == 0 || !row.Expanded)
				return row;

			UltraWinGrid.RowsCollection rows = row.ChildBands[0].Rows;

			int childCount = rows.Count;

			if (childCount > 0)
			{
				UltraGridRow lastChild = rows[childCount - 1];

				lastDescendant = ConditionManager.FindLastDescendant(lastChild);
			}
			else // if there are no rows, we are done because this row has no children
				lastDescendant = row;

			return lastDescendant;
		}

		/// <summary>
		/// Moves the wrapper in the bound data rather than the grid row: it is removed from the
		/// list of its current parent and inserted at newIndex in the list owned by the target
		/// collection's parent, with RootConditionList standing in for top-level rows.
		/// </summary>
		private void PerformMoveHelper( UltraGridRow activeRow, RowsCollection newRowsCollection, int newIndex )
		{
			UltraGridBase grid = activeRow.Band.Layout.Grid;

			// Move the row
			SuperCondition oldSuperCondition = (SuperCondition)activeRow.ListObject;

			UltraGridRow parentRow = activeRow.ParentRow;
			BindingList<SuperCondition> oldList = parentRow == null ? this.RootConditionList : ((SuperCondition)parentRow.ListObject).ChildConditions;

			UltraGridRow newParent = newRowsCollection.ParentRow;
			BindingList<SuperCondition> newList = newParent == null ? this.RootConditionList : ((SuperCondition)newParent.ListObject).ChildConditions;

			oldList.Remove(oldSuperCondition);
			// newIndex is read after the removal, which is why callers adjust the index for moves
			// within one list.
			newList.Insert(newIndex, oldSuperCondition);

			if ( grid != null )
				grid.Rows.Refresh( RefreshRow.ReloadData, true );

			// The reload rebuilds the rows, so the moved row is found again by its new index and
			// activated.
			newRowsCollection[newIndex].Activate();
		}

		/// <summary>
		/// Here index names the group row, not an insertion point; the condition is inserted at the
		/// start of that group's ChildConditions, and after the reload the group's first child row
		/// is activated.
		/// </summary>
		private void AddAsFirstChildHelper( UltraGridRow activeRow, RowsCollection rowsCollectionOfParent, int index )
		{
			UltraGridBase grid = activeRow.Band.Layout.Grid;

			// Move the row
			SuperCondition oldSuperCondition = (SuperCondition)activeRow.ListObject;

			UltraGridRow parentRow = activeRow.ParentRow;
			BindingList<SuperCondition> oldList = parentRow == null ? this.RootConditionList : ((SuperCondition)parentRow.ListObject).ChildConditions;

			UltraGridRow row = rowsCollectionOfParent[index];
			BindingList<SuperCondition> newList = row == null ? this.RootConditionList : ((SuperCondition)row.ListObject).ChildConditions;

			oldList.Remove(oldSuperCondition);
			newList.Insert(0, oldSuperCondition);

			if ( grid != null )
				grid.Rows.Refresh( RefreshRow.ReloadData, true );

			row.ChildBands[0].Rows[0].Activate();
		}

		#endregion // MoveActiveRow Up/Down

		#region UpdateConditionPreview Suspend/Resume

		/// <summary>
		/// Calls must pair with SuspendUpdateConditionPreview. Suspending twice and then resuming
		/// with true twice refreshes the preview only on the second resume, when the count returns
		/// to zero.
		/// </summary>
		internal void ResumeUpdateConditionPreview( bool update )
		{
			this.updateConditionPreviewSuspended--;

			if (update && this.updateConditionPreviewSuspended == 0)
				this.UpdateConditionPreview();
		}

		internal void SuspendUpdateConditionPreview()
		{
			this.updateConditionPreviewSuspended++;
		}

		#endregion // UpdateConditionPreview Suspend/Resume
		
		/// <summary>
		/// Checks only the IsValid flag of each top-level wrapper and stops at the first invalid
		/// one.
		/// </summary>
		internal bool AreAllConditionsValid()
		{
			foreach ( SuperCondition superCondition in rootConditionList )
			{
				if ( superCondition.IsValid == false )
					return false;
			}

			return true;
		}

		internal string CreateConditionPreviewString()
		{
			return this.conditionValueAppearanceForm.CreateConditionPreviewString();
		}

		internal string CreateConditionPreviewString( SuperCondition superCondition,
													  StringBuilder sb,
													  bool showConditionDetail )
		{
            return this.conditionValueAppearanceForm.CreateConditionPreviewString(superCondition, sb, 0, showConditionDetail, "");
		}

		/// <summary>
		/// Top-level wrappers are created with the true flag and carry the appearance stored for
		/// each condition; a null enumerator simply yields an empty list.
		/// </summary>
		internal static BindingList<SuperCondition> CreateConditionWrapperList( ConditionValueAppearance conditionValueAppearance )
		{
			BindingList<SuperCondition> conditionList = new BindingList<SuperCondition>();

			IEnumerator ie = conditionValueAppearance.Conditions;
			while ( ie != null && ie.MoveNext() )
			{
				ICondition condition = ( ICondition )ie.Current;
				conditionList.Add( new SuperCondition( condition, true, conditionValueAppearance[condition] ) );
			}

			return conditionList;
		}

		/// <summary>
		/// Group children are wrapped with the false flag and no appearance, since appearances
		/// belong only to top-level conditions.
		/// </summary>
		internal static BindingList<SuperCondition> CreateConditionWrapperList( ConditionGroup conditionGroup )
		{
			IEnumerator ie = conditionGroup.GetEnumerator();
			BindingList<SuperCondition> conditionList = new BindingList<SuperCondition>();

			while ( ie != null && ie.MoveNext() )
			{
				ICondition condition = ( ICondition )ie.Current;
				conditionList.Add( new SuperCondition( condition, false, null ) );
			}

			return conditionList;
		}

		/// <summary>
		/// Resolves the fore color only for an UltraButton; other controls, or an unresolved color,
		/// fall back to the default control fore color, so the image is tinted to match the
		/// control's text.
		/// </summary>
		internal Image GetImage( ColorizedImage colorizedImageType, Control control )
		{
			AppearanceData appData = new AppearanceData();
			AppearancePropFlags flags = AppearancePropFlags.ForeColor;
			UltraButton button = control as UltraButton;

			if ( button != null )
				button.ResolveAppearance( ref appData, ref flags );

			Color foreColor = appData.ForeColor;

			if (foreColor.IsEmpty)
				foreColor = Control.DefaultForeColor;

			return this.GetColorizedImage(colorizedImageType, foreColor);
		}

		internal string GetHideShowCheckEditorText( bool isHide, int numberOfConditions )
		{
			if ( !isHide )
				return SR.GetString( "ConditionalFormatting_ConditionRowControl_Show", numberOfConditions );
			else
				return SR.GetString( "ConditionalFormatting_ConditionRowControl_Hide", numberOfConditions );
		}

		/// <summary>
		/// Opens the formula builder modally on a proxy of a condition built from the row's current
		/// formula; the formula is written back only when the dialog ends with OK.
		/// </summary>
		internal void ShowFormulaBuilderDialog( ConditionRowControl rowControl )
		{
			FormulaCondition properFormulaCondition = new FormulaCondition( this.associatedGridColumn, rowControl.Formula );
			FormulaConditionProxy dummyFormulaCondition = new FormulaConditionProxy( properFormulaCondition );

			this.formulaDialog = new FormulaBuilderDialog( dummyFormulaCondition, false, properFormulaCondition.ReferenceProvider );

			if ( this.formulaDialog.ShowDialog() == DialogResult.OK )
			{
				rowControl.Formula = this.formulaDialog.Formula;
			}

			this.formulaDialog.Dispose();
		}

		/// <summary>
		/// Attaches the error tooltip to the form and shows it at the given point.
		/// </summary>
		internal void ShowToolTip( Point point )
		{
			this.ToolTipManager.SetUltraToolTip( this.conditionValueAppearanceForm, new UltraToolTipInfo( string.Empty, ToolTipImage.Error, this.tooltipMessage, DefaultableBoolean.False ) );
			this.ToolTipManager.ShowToolTip( this.conditionValueAppearanceForm, point );
		}

		/// <summary>
		/// Does nothing while suspended; otherwise it writes the form's full preview string into
		/// its preview label.
		/// </summary>
		internal void UpdateConditionPreview()
		{
			if (this.updateConditionPreviewSuspended > 0)
				return;

			this.conditionValueAppearanceForm.ConditionPreviewFormattedLinkLabel.Value = this.CreateConditionPreviewString();
		}

		/// <summary>
		/// Rebuilds the working appearance from the wrappers: it clears existing entries, copies
		/// the apply-all setting from the main group control, and adds each root condition that
		/// CreateCondition turns into a non-null condition.
		/// </summary>
		internal void UpdateConditionValueAppearance()
		{
			if ( this.conditionValueAppearance != null )
				conditionValueAppearance.Clear( );
			else
				this.conditionValueAppearance = new ConditionValueAppearance();

			ConditionGroupControl mainControl = this.conditionValueAppearanceForm.MainConditionGroupControl;
			this.conditionValueAppearance.ApplyAllMatchingConditions = mainControl.ApplyAllMatchingConditions;

			// Iterate the RootConditionList and not the Conditions collection. The Conditions collection
			// returns a BindingList which is a sorted and/or filtered view of the RootConditionList and
			// collections constructed from this potentially sorted instance will wind up with the wrong
			// order.
			foreach ( SuperCondition superCondition in this.RootConditionList )
			{
				ICondition condition = this.CreateCondition( superCondition );
				if ( condition != null )
					this.conditionValueAppearance.Add( condition, superCondition.Appearance );
			}
		}

		#endregion // Internal Methods

		#region Private Methods

		/// <summary>
		/// Switching the dragged control clears the drag state on the old one before setting it on
		/// the new one, so at most one row control shows it.
		/// </summary>
		private ConditionRowControl ControlBeingDragged
		{
			get { return this.controlBeingDragged; }
			set
			{
				if ( this.controlBeingDragged != value )
				{
					if ( this.controlBeingDragged != null )
						this.controlBeingDragged.SetDrag( false );

					this.controlBeingDragged = value;

					if ( this.controlBeingDragged != null )
						this.controlBeingDragged.SetDrag( true );
				}
			}
		}

		internal bool IsDragging
		{
			get { return this.dragDropIndicatorManager != null; }
		}

		/// <summary>
		/// Up is allowed while the grid's first row is not the first visible row. Down is allowed
		/// while the last visible row, mapped from a summary row to its parent, is not the grid's
		/// last row, or is not fully visible, or has no UI element yet.
		/// </summary>
		private bool CanScrollGrid( bool up )
		{
			UltraGrid grid = this.Grid;
			RowScrollRegion scrollRegion = grid.ActiveRowScrollRegion;

			// This shouldn't be necessary since we call this method from the timer tick, but just to be safe
			int rowCount = grid.Rows.Count;
			int visibleRowCount = scrollRegion.VisibleRows.Count;

			if ( scrollRegion != null )
			{
				if ( up )
				{
					return rowCount != 0 && visibleRowCount != 0 && grid.Rows[0] != scrollRegion.VisibleRows[0].Row;
				}
				else
				{
					if ( rowCount == 0 || visibleRowCount == 0 )
						return false;

					UltraGridRow lastVisibleRow = scrollRegion.VisibleRows[visibleRowCount - 1].Row;
					UIElement lastVisibleRowElement = lastVisibleRow.GetUIElement();

					// This means the element is not active. Even though the row is the last row in the
					// scroll region, it is not in the visible portion of the grid, so we allow it to be
					// scrolled up more to bring the last row into view
					if ( lastVisibleRowElement == null )
						return true;

					// This takes into account summary rows
					if ( lastVisibleRow is UltraGridSummaryRow )
						lastVisibleRow = ( ( UltraGridSummaryRow )lastVisibleRow ).ParentRow;

					return lastVisibleRow != grid.Rows[rowCount - 1] || !lastVisibleRowElement.IsFullyVisible;
				}
			}
			else
			{
				return false;
			}
		}

		/// <summary>
		/// Renders the row control into a bitmap of its own size, disposing any earlier preview
		/// first; the field keeps the bitmap so DragEnd can dispose it.
		/// </summary>
		private Bitmap CreateDragPreviewImage( ConditionRowControl control )
		{
			this.DisposeDragPreviewImage();

			Rectangle rect = new Rectangle( Point.Empty, control.Size );

			this.dragPreviewBitmap = new Bitmap( rect.Size.Width, rect.Size.Height );
			Infragistics.Win.Utilities.DrawControlToBitmap( control, this.dragPreviewBitmap, rect );

			return this.dragPreviewBitmap;
		}

		/// <summary>
		/// Hit-tests the grid at the pointer's Y and fills lastDropInfo with the target collection,
		/// insertion position and indicator line, first in grid client coordinates and then
		/// converted to screen coordinates. A pointer outside the grid yields false, and starts the
		/// scroll timer when it is above or below.
		/// </summary>
		private bool DetermineDropLocation( Point screenCoord )
		{
			if ( this.ActiveRow == null )
				return false;

			UltraGrid grid = this.Grid;
			
			UltraGridRow activeRow = this.ActiveRow;
			Rectangle gridRect = grid.Parent.RectangleToScreen( grid.Bounds );

			if ( !gridRect.Contains( screenCoord ) )
			{
				if ( screenCoord.Y < gridRect.Top || screenCoord.Y > gridRect.Bottom )
					this.StartScrollTimer();

				return false;
			}

			// Get the right edge of the grid and set the Y value to the current mouse
			// Y coordinate... we need to use this because if the user is dragging below the grid
			// we don't want to use the point we are given because we want to find the cell in the last visible row
			Point point = new Point( gridRect.Right - 20, screenCoord.Y );
			// The probe uses a point 20 pixels inside the grid's right edge at the pointer's
			// height, so the hit test finds row content whatever the pointer's X.
			UIElement uiElement = grid.DisplayLayout.UIElement.ElementFromPoint( grid.PointToClient( point ) );

			if ( uiElement != null )
			{
				// The instance is reused across moves, so every field is reset before this hit is
				// evaluated.
				if ( this.lastDropInfo == null )
					this.lastDropInfo = new DropInfo();

				this.lastDropInfo.AddAsFirstChild = false;
				this.lastDropInfo.DropIndicatorLocation = Point.Empty;
				this.lastDropInfo.ParentCollection = null;
				this.lastDropInfo.Position = -1;
				this.lastDropInfo.WidthOfRow = 0;

				// Check to see if the element is in a grid summary element
				SummaryFooterUIElement summaryUIElement = uiElement.GetAncestor( typeof( SummaryFooterUIElement ) ) as SummaryFooterUIElement;
				// Over a summary footer, the upper half targets the end of that footer's rows,
				// while the lower half targets the slot after the owning parent row.
				if ( summaryUIElement != null )
				{
					// If the point is in the top of the element's rect, the summary element itself is a drop target -
					// otherwise, it is the parent row below it
					if ( this.IsPointWithinTopOfRect( screenCoord, summaryUIElement.Rect ) )
					{
						this.lastDropInfo.ParentCollection = summaryUIElement.Rows;
						this.lastDropInfo.DropIndicatorLocation = summaryUIElement.Rect.Location;
						this.lastDropInfo.WidthOfRow = summaryUIElement.Rect.Width;

						if ( this.lastDropInfo.ParentCollection.Count > 0 )
							this.lastDropInfo.Position = this.lastDropInfo.ParentCollection.Count;
					}
					else
					{
						UltraGridRow parentRow = summaryUIElement.Rows.ParentRow;
						if ( parentRow != null )
						{
							this.lastDropInfo.ParentCollection = parentRow.ParentCollection;
							// The indicator is moved left and widened by the row filler width so
							// it spans the parent's level rather than the indented child level.
							this.lastDropInfo.DropIndicatorLocation = new Point( summaryUIElement.Rect.X - RowFillerUIElement.DefaultWidth, summaryUIElement.Rect.Bottom - 1 );
							this.lastDropInfo.WidthOfRow = summaryUIElement.Rect.Width + RowFillerUIElement.DefaultWidth;
							this.lastDropInfo.Position = parentRow.Index + 1;
						}
					}
				}
				else
				{
					RowCellAreaUIElement cellAreaUIElement = uiElement.GetAncestor( typeof( RowCellAreaUIElement ) ) as RowCellAreaUIElement;
					if ( cellAreaUIElement != null )
					{
						UltraGridRow row = cellAreaUIElement.Row;
						Rectangle rect = cellAreaUIElement.Rect;
						bool isPointWithinTopOfRect = this.IsPointWithinTopOfRect( screenCoord, rect );

						SuperCondition conditionRow = (SuperCondition)row.ListObject;

						// An expanded group hit in its lower half takes the drop inside it: as
						// first child when it has child rows, otherwise via the half-split below.
						if (conditionRow.ConditionType == ConditionType.ConditionGroup &&
							conditionRow.Expanded &&
							!isPointWithinTopOfRect)
						{
							if ( row.HasChild() )
							{
								this.lastDropInfo.ParentCollection = row.ChildBands[0].Rows;
								this.lastDropInfo.Position = 0;
								this.lastDropInfo.DropIndicatorLocation = new Point( rect.X + RowFillerUIElement.DefaultWidth, rect.Bottom - 1 );
								this.lastDropInfo.WidthOfRow = rect.Width - RowFillerUIElement.DefaultWidth;
							}
							else
							{
								// The lower half is split again. For a row 40 pixels tall at Y
								// 100, the new rect is Y 120 with height 20; a pointer from 120 to
								// 130 adds the row as first child, and from 131 to 140 drops it
								// after the group.
								int halfHeight = rect.Height / 2;
								rect.Y += halfHeight;
								rect.Height -= halfHeight;

								// See if the point is within the top part of the rectangle now that its height is half the original height
								isPointWithinTopOfRect = this.IsPointWithinTopOfRect( screenCoord, rect );

								if ( isPointWithinTopOfRect && row.ChildBands != null )
								{
									this.lastDropInfo.AddAsFirstChild = true;
									this.lastDropInfo.ParentCollection = row.ParentCollection;
									this.lastDropInfo.Position = row.Index;
									this.lastDropInfo.DropIndicatorLocation = new Point( rect.X + RowFillerUIElement.DefaultWidth, rect.Y + rect.Height / 2 );
									this.lastDropInfo.WidthOfRow = rect.Width - RowFillerUIElement.DefaultWidth;
								}
								else
								{
									this.lastDropInfo.ParentCollection = row.ParentCollection;
									this.lastDropInfo.WidthOfRow = rect.Width;

									// The row should be dragged below this row
									this.lastDropInfo.DropIndicatorLocation = new Point( rect.X, rect.Bottom - 1 );
									this.lastDropInfo.Position = row.Index + 1;
								}
							}
						}
						else // if the parent is not a group or is not expanded, drop the row above or below
						{
							this.lastDropInfo.ParentCollection = row.ParentCollection;
							this.lastDropInfo.WidthOfRow = rect.Width;

							// Calculate the drop indicator rectangle
							if ( isPointWithinTopOfRect )
							{
								// The point is in the top half so the row should be dragged above this row
								this.lastDropInfo.DropIndicatorLocation = rect.Location;
								this.lastDropInfo.Position = row.Index;
							}
							else
							{
								// The point is in the bottom half so the row should be dragged below this row
								this.lastDropInfo.DropIndicatorLocation = new Point( rect.X, rect.Bottom - 1 );
								this.lastDropInfo.Position = row.Index + 1;
							}
						} // end else

					}
					else // check for whitespace
					{
						this.lastDropInfo.ParentCollection = grid.Rows;
						UltraGridRow lastRow = this.lastDropInfo.ParentCollection.Count > 0 ? this.lastDropInfo.ParentCollection[this.lastDropInfo.ParentCollection.Count - 1] : null;

						if ( lastRow != null )
						{
							UIElement rowUIElement = lastRow.GetUIElement();

							// If the row UI element could not be retrieved, we can't continue so exit
							if (rowUIElement == null)
								return false;

							int indent = 0;

							// Check to see if there are any visible children as well. If there are none, we do not want 
							// the drop location to determine whether the row should be added to the visible child area or not
							SuperCondition conditionRow = (SuperCondition)lastRow.ListObject;
							// When the last root row is an expanded group with children, the
							// indicator is drawn under that group's summary footer, indented by
							// the filler width.
							if (conditionRow.ConditionType == ConditionType.ConditionGroup &&
								lastRow.HasChild() && lastRow.Expanded)
							{
								int lastVisibleRowIndex = lastRow.ChildBands[0].Rows.VisibleRowCount - 1;
								UltraGridRow lastChildRow = lastRow.ChildBands[0].Rows.GetRowAtVisibleIndex( lastVisibleRowIndex ) as UltraGridSummaryRow;

								// If the there are no valid children (e.g. the return value from GetRowAtVisibleIndex is 
								// null), just return at this point
								if ( lastChildRow == null )
									return false;

								SummaryFooterUIElement summaryFooterUIElement = grid.DisplayLayout.UIElement.GetDescendant( typeof( SummaryFooterUIElement ), lastRow.ChildBands[0].Rows ) as SummaryFooterUIElement;

								// If the summary footer UI element could not be retrieved, we can't continue so exit
								if (summaryFooterUIElement == null)
									return false;

								rowUIElement = summaryFooterUIElement;
								indent = RowFillerUIElement.DefaultWidth;
							}

							Rectangle rect = rowUIElement.Rect;

							this.lastDropInfo.Position = lastRow.Index + 1;
							this.lastDropInfo.DropIndicatorLocation = new Point( rect.Left - indent, rect.Bottom - 1 );
							this.lastDropInfo.WidthOfRow = rect.Width + indent;
						}
						else // if no rows in collection, indicator should be at top
						{
							this.lastDropInfo.Position = 0; 
							Rectangle rect = grid.DisplayLayout.UIElement.Rect;
							this.lastDropInfo.DropIndicatorLocation = rect.Location;
							this.lastDropInfo.WidthOfRow = rect.Width;
						}
					}
				}

				// A row cannot be dropped into itself or into one of its own descendants.
				for ( UltraGridRow target = this.lastDropInfo.AddAsFirstChild ? this.lastDropInfo.ParentCollection[this.lastDropInfo.Position] : this.lastDropInfo.ParentCollection != null ? this.lastDropInfo.ParentCollection.ParentRow : null; target != null; target = target.ParentRow )
					if ( target == activeRow )
					{
						this.lastDropInfo = null;
						return false;
					}

				// Converts the indicator position to screen coordinates, which the indicator
				// manager and ShowDropIndicator compare against.
				this.lastDropInfo.DropIndicatorLocation = grid.PointToScreen( this.lastDropInfo.DropIndicatorLocation );

				return true;
			}

			return false;
		}

		/// <summary>
		/// Hides the indicators before disposing, and nulling the field makes IsDragging false.
		/// </summary>
		private void DisposeDragDropIndicatorManager()
		{
			if ( this.dragDropIndicatorManager != null )
			{
				this.dragDropIndicatorManager.HideDragIndicator();
				this.dragDropIndicatorManager.Dispose();
				this.dragDropIndicatorManager = null;
			}
		}

		private void DisposeDragPreviewImage()
		{
			if ( this.dragPreviewBitmap != null )
				this.dragPreviewBitmap.Dispose();
		}

		/// <summary>
		/// Ends a drag: the timer, filter, indicators and preview are torn down first, so
		/// IsDragging is already false if anything re-enters. Unless cancelled, a recorded drop is
		/// applied with the same helpers as the keyboard moves.
		/// </summary>
		internal void DragEnd( bool cancelled )
		{
			if ( !this.IsDragging )
				return;

			this.StopScrollTimer();
			this.UnhookMessageFilter();
			this.DisposeDragDropIndicatorManager();
			this.DisposeDragPreviewImage();

			UltraGridRow activeRow = this.ActiveRow;

			if ( !cancelled )
			{
				if ( this.lastDropInfo != null )
				{
					if ( this.lastDropInfo.AddAsFirstChild )
						this.AddAsFirstChildHelper( activeRow, this.lastDropInfo.ParentCollection, this.lastDropInfo.Position );
					else
					{
						// When the row is being moved to a new location like this, the index of where it is inserted should adjust if the
						// row being moved is before it. Otherwise, when the row is moved down, the drop position will be one higher than
						// what is expected. For example, moving the row with index 0 (count of 6) to below the row with index 3 should 
						// put the row in index 3 when the move has completed.
						if ( activeRow.ParentCollection == this.lastDropInfo.ParentCollection && activeRow.Index < this.lastDropInfo.Position )
							this.lastDropInfo.Position--;

						this.PerformMoveHelper( activeRow, this.lastDropInfo.ParentCollection, this.lastDropInfo.Position );
					}
				}
			}

			this.lastDragIndicatorLocation = Point.Empty;
			this.ControlBeingDragged = null;

			// Marks the row's child elements dirty so the drag state no longer shows on the row.
			UIElement rowUIElement = activeRow.GetUIElement();
			if ( rowUIElement != null )
				rowUIElement.DirtyChildElements( );

			if ( this.lastDropInfo != null )
			{
				this.lastDropInfo.ParentCollection = null;
				this.lastDropInfo = null;
			}
		}

		/// <summary>
		/// Places the preview at the mouse minus the grab offset; with the mouse at (300, 200) and
		/// an offset of (15, 8) it goes to (285, 192). It skips the work when the position is
		/// unchanged and the preview is visible, and returns whether a drop indicator is showing.
		/// </summary>
		internal bool DragMove( Point mouseLocation )
		{
			if ( !this.IsDragging )
				return false;

			Point point = new Point( mouseLocation.X - dragStartOffset.X, mouseLocation.Y - dragStartOffset.Y );

			if ( point == this.lastDragIndicatorLocation && this.dragDropIndicatorManager.IsDragIndicatorVisible )
				return true;

			this.ShowDropIndicator( mouseLocation );
			this.lastDragIndicatorLocation = point;

			this.dragDropIndicatorManager.ShowDragIndicator( point );
			return this.dragDropIndicatorManager.IsDropIndicatorVisible;
		}

		/// <summary>
		/// Order matters: creating the indicator manager turns IsDragging on, so the preview,
		/// offset, dragged control and message filter are set up before the first drop location is
		/// computed and DoDragDrop is entered.
		/// </summary>
		internal void DragStart( ConditionRowControl rowControl )
		{
			this.ToolTipManager.HideToolTip();
			UltraGridRow row = this.ActiveRow;
			UIElement elemToDrag = row != null ? row.GetUIElement() : null;

			// Drag Setup
			this.dragDropIndicatorManager = new DragDropIndicatorManager(
				Point.Empty,
				null,					// Dummy Element Array to hide drop indicator
				Orientation.Horizontal,	// dummy drop indicator
				null,					// control - will be set when we call DetermineDropLocation( )
				1.0 );					// opacity
			this.dragDropIndicatorManager.HideDropIndicator( );

			Bitmap bitmap = this.CreateDragPreviewImage( rowControl );
			this.dragDropIndicatorManager.InitializeDragIndicator( bitmap );

			Point p = elemToDrag.Control.PointToScreen( elemToDrag.Rect.Location );
			this.dragStartOffset = new Point( Control.MousePosition.X - p.X, Control.MousePosition.Y - p.Y );
			// The drop indicator is shown once at an off-screen one-pixel rectangle and hidden
			// again before the first real placement.
			this.dragDropIndicatorManager.ShowDropIndicator( new Rectangle( -10000, -10000, 1, 1 ), IndicatorAlignment.Bottom );
			this.dragDropIndicatorManager.HideDropIndicator();

			this.ControlBeingDragged = rowControl;

			this.HookMessageFilter();

			this.ShowDropIndicator( Control.MousePosition );

			// Start the drag
			this.Grid.DoDragDrop( this.ControlBeingDragged, DragDropEffects.Move | DragDropEffects.Scroll );
		}

		/// <summary>
		/// Registers this instance as an application message filter once; when permission is
		/// refused the exception is swallowed and the flag stays false, so Esc is not intercepted
		/// during that drag.
		/// </summary>
		private void HookMessageFilter()
		{
			if ( this.messageFilterAdded )
				return;

			try
			{
				SecurityPermission perm = new SecurityPermission( SecurityPermissionFlag.UnmanagedCode );
				if ( Utilities.CanAssert )
					perm.Assert();

				Utilities.AddMessageFilter( this );
				this.messageFilterAdded = true;
			}
			catch ( SecurityException )
			{
			}
		}

		/// <summary>
		/// Converts a grid-client rect to screen and tests the upper half inclusively; for a screen
		/// rect at Y 100 with height 30, Y values 100 to 115 count as top.
		/// </summary>
		private bool IsPointWithinTopOfRect( Point screenCoord, Rectangle elementRect )
		{
			Rectangle rect = this.Grid.RectangleToScreen( elementRect );
			return screenCoord.Y >= rect.Y && screenCoord.Y <= rect.Y + rect.Height / 2;
		}

		/// <summary>
		/// Runs every 100 milliseconds during a drag, scrolling one line toward the pointer while
		/// it stays above or below the grid, and stopping once the pointer is back within the
		/// grid's vertical bounds, the grid cannot scroll further, or the drag is over.
		/// </summary>
		private void OnScrollTimerTick( object sender, EventArgs e )
		{
			// If we aren't doing a drag anymore, there could have been a race condition. Turn off the timer.
			if ( !this.IsDragging )
			{
				this.StopScrollTimer();
				return;
			}

			Point mouseLocation = Control.MousePosition;
			UltraGrid grid = this.Grid;
			Rectangle gridRect = grid.Parent.RectangleToScreen( grid.Bounds );

			if ( mouseLocation.Y >= gridRect.Top && mouseLocation.Y <= gridRect.Bottom )
			{
				this.StopScrollTimer();
				return;
			}

			bool up = mouseLocation.Y < gridRect.Top;

			if ( this.CanScrollGrid( up ) )
				grid.ActiveRowScrollRegion.Scroll( up ? RowScrollAction.LineUp : RowScrollAction.LineDown );
			else
				this.StopScrollTimer();
		}

		/// <summary>
		/// Redraws the one-pixel-high indicator only when its position or width changed or it is
		/// hidden, and hides it when the pointer is not over a legal drop target.
		/// </summary>
		private void ShowDropIndicator( Point mouseLocation )
		{
			if ( this.DetermineDropLocation( mouseLocation ) )
			{
				Rectangle drawnIndicatorLocation = this.dragDropIndicatorManager.DropIndicatorRectangle;

				if ( this.lastDropInfo.DropIndicatorLocation != drawnIndicatorLocation.Location		// only if the old drop indicator location is different...
					|| this.lastDropInfo.WidthOfRow != drawnIndicatorLocation.Width					// or if the old width is different...
					|| !this.dragDropIndicatorManager.IsDropIndicatorVisible )						// or if the drop indicator is being drawn for the first time, draw the indicator
				{
					Rectangle rect = new Rectangle( this.lastDropInfo.DropIndicatorLocation, new Size( this.lastDropInfo.WidthOfRow, 1 ) );
					this.dragDropIndicatorManager.ShowDropIndicator( rect, IndicatorAlignment.Bottom, Orientation.Horizontal );
				}
			}
			else
				this.dragDropIndicatorManager.HideDropIndicator();
		}

		/// <summary>
		/// Creating the timer only when none exists makes repeated calls from DetermineDropLocation
		/// harmless.
		/// </summary>
		private void StartScrollTimer()
		{
			if ( this.scrollTimer == null )
			{
				this.scrollTimer = Infragistics.Win.Utilities.CreateTimer();
				this.scrollTimer.Tick += new EventHandler( this.OnScrollTimerTick );

				this.scrollTimer.Interval = 100;
				this.scrollTimer.Enabled = true;
			}
		}

		private void StopScrollTimer()
		{
			if ( this.scrollTimer != null )
			{
				// Null out the scrollTimer before disabling it in case 
				// disabling the timer is a synchronous operation...
				//
				Timer timer = this.scrollTimer;
				this.scrollTimer = null;

				// The handler is detached before disabling and disposing, so a pending tick cannot
				// call back into this instance.
				timer.Tick -= new EventHandler( this.OnScrollTimerTick );
				timer.Enabled = false;
				timer.Dispose();
			}
		}

		/// <summary>
		/// Removes the filter only if it was added; as in HookMessageFilter, a security refusal is
		/// swallowed.
		/// </summary>
		private void UnhookMessageFilter()
		{
			if ( !this.messageFilterAdded )
				return;

			try
			{
				SecurityPermission perm = new SecurityPermission( SecurityPermissionFlag.UnmanagedCode );
				if ( Utilities.CanAssert )
					perm.Assert();

				Utilities.RemoveMessageFilter( this );
				this.messageFilterAdded = false;
			}
			catch ( SecurityException )
			{
			}
		}

		/// <summary>
		/// While dragging, every keyboard message in the range is consumed so controls do not react
		/// to keys mid-drag, and an Esc key-down cancels the drop. Outside a drag all messages pass
		/// through.
		/// </summary>
		[SecurityPermission(SecurityAction.LinkDemand, Flags=SecurityPermissionFlag.UnmanagedCode)]
		bool System.Windows.Forms.IMessageFilter.PreFilterMessage(ref System.Windows.Forms.Message m)
		{
			if ( !this.IsDragging )
				return false;

			if (m.Msg >= ConditionManager.WmKeyFirst && m.Msg <= ConditionManager.WmKeyLast)
			{
				if ( m.Msg == ConditionManager.WmKeyDown )
				{
					// Esc - cancel the drag
					if ( m.WParam.ToInt64() == ConditionManager.VkEscape )
						this.DragEnd( true );
				}

				return true;
			}

			return false;
		}

		#endregion // Private Methods
		#endregion // Methods

		#region DropInfo class

		/// <summary>
		/// Target of a pending drop. Position is the insertion index in ParentCollection, or the
		/// group row's index when AddAsFirstChild is set; DropIndicatorLocation is in grid client
		/// coordinates while computed and in screen coordinates afterwards.
		/// </summary>
		internal class DropInfo
		{
			internal Point DropIndicatorLocation;
			internal RowsCollection ParentCollection;
			internal int Position;
			internal int WidthOfRow;
			internal bool AddAsFirstChild = false;
		}
		#endregion // DropInfo class
	}
}
