using System;
using System.ComponentModel;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using System.Drawing;

using Infragistics.Win.UltraWinGrid;
using Infragistics.Win.UltraWinEditors;
using Infragistics.Win.UltraWinTree;
using Infragistics.Win.UltraWinToolbars;
using Infragistics.Shared;
using Infragistics.Win;
using Infragistics.Win.AppStyling;
using Infragistics.Win.Misc;


namespace Infragistics.Win.SupportDialogs.FilterUIProvider
{
	/// <summary>
	/// Represents an object that provides customized UI for select filter operands in the UltraGrid.
	/// </summary>
	[LicenseProvider(typeof(Infragistics.Shared.UltraLicenseProvider))]
	[UltraLicense("UltraGridFilterUIProvider")]
	[Infragistics.Shared.LocalizedDescription("LD_UltraGridFilterUIProvider")]
	[ToolboxBitmapAttribute(typeof(Infragistics.Win.SupportDialogs.SupportDialogsAssemblyStyleInfo), "ToolboxBitmaps.CLR2.UltraGridFilterUIProvider.png")]
	[ToolboxItem(true)]
	public class UltraGridFilterUIProvider : UltraStylableComponent, Infragistics.Win.UltraWinGrid.IFilterUIProvider, Infragistics.Win.UltraWinGrid.IFilterUIProviderEx, Infragistics.Shared.IUltraLicensedComponent
	{
		#region Private Members

		/// <summary>
		/// Same value that ShouldSerializeOperandListFilterBehavior compares against (NoCascading),
		/// so resetting through ResetShowOperandListFilterBehavior makes the property
		/// non-serialized again.
		/// </summary>
		private const OperandListFilterBehavior DefaultOperandListFilterBehavior = OperandListFilterBehavior.NoCascading;

		/// <summary>
		/// Dictionary keys cannot be null, so BuildCheckedLists stores a null compare value under
		/// this sentinel, and PopulateTree checks the Blanks node when the sentinel is present.
		/// </summary>
		private static readonly object NullDictionaryKey = new object( );
		/// <summary>
		/// ApplyTreeSelection switches from one Equals condition per checked value to a single In
		/// condition once this many plain value nodes are checked: 2 checked values give two Equals
		/// conditions, 3 give one In condition.
		/// </summary>
		internal const int UseInOperatorThreshold = 3;
		/// <summary>
		/// Key of the main popup; AddToolsToMenu appends the Ok/Cancel area only under this parent,
		/// and FilterToolbarsManager uses it to detect the main popup opening and closing.
		/// </summary>
		private const string MAINMENU_KEY = "Main_Filter_Menu";
		/// <summary>
		/// Key of the Ok/Cancel button-area tool; most code tests
		/// MainPopupTool.Tools.Exists(OK_CANCEL_KEY) to learn whether the buttons are currently
		/// shown.
		/// </summary>
		internal const string OK_CANCEL_KEY = "OkCancel";

		/// <summary>
		/// Stored in useOsThemesResolved to mean "not computed yet"; writing it forces
		/// UseOsThemesResolved to recalculate on its next read.
		/// </summary>
		const byte ResolvedValueUnset = byte.MaxValue;

		/// <summary>
		/// Stays null when the constructor's license validation throws FileNotFoundException;
		/// IUltraLicensedComponent.License then returns null.
		/// </summary>
		[NonSerialized()]
		private UltraLicense license;

		/// <summary>
		/// One editor serves every column (GetFilterCellEditor ignores its argument); it is created
		/// lazily by FilterCellEditor and disposed in Dispose.
		/// </summary>
		private FilterEditor	filterCellEditor;
		/// <summary>
		/// Created lazily by the ToolbarsManager getter; code that only needs to update an existing
		/// manager checks this field first so it does not create one.
		/// </summary>
		private FilterToolbarsManager		toolbarsManager;
		/// <summary>
		/// Menu and tree settings are created on first access to their public getters, which also
		/// subscribe OnSubObjectPropChanged.
		/// </summary>
		private FilterUIProviderMenuSettings  menuSettings;
		private FilterUIProviderTreeSettings  treeSettings;

		/// <summary>
		/// Counter used to build keys for FilterTools whose Id is empty; it is only ever
		/// incremented, so keys keep growing across popups even though Show clears the manager's
		/// tools.
		/// </summary>
		private int lastNullId;
		/// <summary>
		/// Weak references so the provider does not keep the grid's filter or rows alive after the
		/// popup; LastColumnFilter and Rows return null once the targets are collected.
		/// </summary>
		private WeakReference lastColumnFilter;
		private WeakReference rows;
		/// <summary>
		/// A single tree instance is reused for every popup; PopulateTree clears and refills it
		/// each time.
		/// </summary>
		private FilterTree  tree;
		private FilterUIProviderViewStyle viewStyle;
		/// <summary>
		/// Special operands currently applied as Equals conditions; filled by BuildCheckedLists and
		/// used to pre-check operand tools and to leave tree nodes unchecked.
		/// </summary>
		private Dictionary< SpecialFilterOperand, bool > checkedSpecialOperands;
		private Infragistics.Win.UltraWinToolbars.PopupMenuTool mainPopupTool;
		/// <summary>
		/// Set by OnTreeAfterCheck on user edits and cleared by Show and PopulateTree;
		/// ApplyTreeSelection uses it to decide whether the tree should replace the filter.
		/// </summary>
		private bool treeHasChanges;
		/// <summary>
		/// Re-entrancy guard: while true, OnTreeBeforeCheck and OnTreeAfterCheck return
		/// immediately, so check states set by code do not cascade or mark changes.
		/// </summary>
		private bool isInitializingTree;
		/// <summary>
		/// Values (or, for derived condition types, the conditions themselves) whose tree nodes
		/// should start checked; NullDictionaryKey stands for a null compare value.
		/// </summary>
		private Dictionary< object, bool > existingEqualsFilterConditionValues;
		/// <summary>
		/// Keys from GetTreeFilterKey for each DateHierarchyFilterOperand in the filter, mapped to
		/// its level; date nodes whose own key is present start checked.
		/// </summary>
		private Dictionary< String, DateHierarchyLevel > existingDateFilterOperands;
		/// <summary>
		/// Set by AddToolsToMenu when a tree tool is added; the Ok/Cancel area is appended only
		/// when this is true.
		/// </summary>
		private bool currentListHasTree;
		/// <summary>
		/// Custom filter button that matches the current filter, chosen by BuildCheckedLists; None
		/// when the filter is represented by the tree or special operands, or when there is no
		/// filter.
		/// </summary>
		private CustomFilterButtonType checkedDialogType = CustomFilterButtonType.None;
		/// <summary>
		/// ShowOkCancelResolved captured at Show; when false, closing the main popup applies the
		/// tree selection automatically in OnAfterToolCloseup.
		/// </summary>
		private bool lastShowOkCancel;
		/// <summary>
		/// Recomputed by UpdateEnableOKButton: true while at least one root tree node is not
		/// unchecked.
		/// </summary>
		private bool isOkButtonEnabled;
		private FilterToolbarsManager.TBOkCancelButtonsTool okCancelButtonsTool;
		/// <summary>
		/// True when PopulateTree found no existing filter and checked every node itself.
		/// </summary>
		private bool isSelectAllInitiallyChecked;
		/// <summary>
		/// The draw and creation filters are passed to the tree and toolbars manager when they
		/// exist and again when each is created.
		/// </summary>
		private IUIElementDrawFilter drawFilter;
		private IUIElementCreationFilter creationFilter;
		private FilterUIProviderButtonSettings buttonSettings;
		/// <summary>
		/// Raw component setting; the effective value also depends on app styling and is cached in
		/// useOsThemesResolved.
		/// </summary>
		private DefaultableBoolean useOsThemes;
		// Cached resolved value since the OS themes setting can also
		// come from app styling.
		//
		private byte useOsThemesResolved = ResolvedValueUnset;

		/// <summary>
		/// Set by BuildCheckedLists when any condition is represented in the tree; BuildToolList
		/// marks the tree tool checked from it.
		/// </summary>
		private bool					isTreeChecked;
		/// <summary>
		/// Which of the Ok/Cancel buttons has keyboard focus in the button area; setting it through
		/// ActiveButton redraws that area.
		/// </summary>
		private ActionButtonType activeButton = ActionButtonType.Ok;
		/// <summary>
		/// FilterTools returned by BuildToolList for the open popup; disposed by
		/// DisposeCachedFilterTools after close and on Dispose.
		/// </summary>
		private List<FilterTool> lastShownFilters;
		private OperandListFilterBehavior operandListFilterBehavior = DefaultOperandListFilterBehavior;

		/// <summary>
		/// References into the tree assigned by PopulateTree; handlers compare nodes against them
		/// by reference to treat Select All, Blanks, Errors and Non-Errors specially.
		/// </summary>
		private UltraTreeNode selectAllNode;
		private UltraTreeNode blanksNode;
		private UltraTreeNode errorsNode;
		private UltraTreeNode nonErrorsNode;

		#endregion // Private Members

		#region Constructors

		/// <summary>
		/// A constructor with no parameters. 
		/// </summary>
		public UltraGridFilterUIProvider( )
		{
			// Wrapped in a try-catch so that the component can still be
			// serialized into the code-behind.
			// 
			try
			{
				// Validate throws for a missing or invalid license; only FileNotFoundException is
				// swallowed, leaving license null.
				license = LicenseManager.Validate( typeof( UltraGridFilterUIProvider), this ) as UltraLicense;
			}
			catch ( System.IO.FileNotFoundException ) { }
		}

		/// <summary>
		/// The container-enabled constructor.
		/// </summary>
		/// <param name="container"></param>
		public UltraGridFilterUIProvider( IContainer container ) : this( )
		{
			// A null container is accepted and simply means the component is not sited.
			if ( container != null )
				container.Add( this );
		}

		#endregion // Constructors

		#region Events

		/// <summary>
		/// Invoked before a Filter dialog is displayed and will allow other components add FilterTools to the menu list.
		/// </summary>
		[LocalizedDescription("FilterUIProvider_E_BeforeMenuPopulate")]
		public event BeforeMenuPopulateEventHandler BeforeMenuPopulate;

		/// <summary>
		/// Invoked after a Filters dialog is displayed and will allow other components add FilterTools to the menu list.
		/// </summary>
		[LocalizedDescription("FilterUIProvider_E_AfterMenuPopulate")]
		public event AfterMenuPopulateEventHandler AfterMenuPopulate;

		
		/// <summary>
		/// Invoked when a FilterButtonTool has been clicked on.
		/// </summary>
		[LocalizedDescription("FilterUIProvider_E_ButtonToolClick")]
		public event ButtonToolClickEventHandler ButtonToolClick;

		
		#endregion // Events

		#region Onxxx methods

		/// <summary>
		/// Raises the <see cref="AfterMenuPopulate"/> event
		/// </summary>
		/// <param name="e">Event arguments containing the current UltraGridFilterUIProvider and a list of the FilterToolList items that will be displayed.</param>
		protected virtual void OnAfterMenuPopulate(AfterMenuPopulateEventArgs e)
		{
			// Raised by BuildToolList after the default tools are in the list, so handlers see and
			// may change the final list before it becomes menu tools.
			if ( this.AfterMenuPopulate != null )
				this.AfterMenuPopulate(this, e);
		}

		/// <summary>
		/// Raises the <see cref="BeforeMenuPopulate"/> event
		/// </summary>
		/// <param name="e">Event arguments containing the current UltraGridFilterUIProvider and a list of the FilterToolList items that will be displayed.</param>
		protected virtual void OnBeforeMenuPopulate(BeforeMenuPopulateEventArgs e)
		{
			// Raised before any default tools are added; setting Handled makes BuildToolList
			// return only what handlers placed in the list.
			if (this.BeforeMenuPopulate != null)
				this.BeforeMenuPopulate(this, e);
		}

		/// <summary>
		/// Raises the <see cref="ButtonToolClick"/> event
		/// </summary>
		/// <param name="e">Event arguments containing a ColumnFilter and the FilterButtonTool instance being clicked on.</param>
		protected virtual void OnButtonToolClick(ButtonToolClickEventArgs e)
		{
			// Raised from OnTBButtonToolClick before default handling; setting Handled stops the
			// operand from being applied and the dialog from opening.
			if ( this.ButtonToolClick != null )
				this.ButtonToolClick(this, e);
		}

		/// <summary>
		/// Invoked when a property in a sub object has been modified
		/// </summary>
		protected virtual void OnSubObjectPropChanged(PropChangeInfo propChange)
		{
			// Each settings change is copied only to a tree or toolbars manager that already
			// exists; ones created later read the settings in the Tree and ToolbarsManager getters
			// instead.
			switch ((PropertyIds)propChange.PropId)
			{
				case PropertyIds.CheckedAppearance:
					if (this.toolbarsManager != null)
						this.ToolbarsManager.MenuSettings.PressedAppearance = this.MenuSettings.CheckedAppearance;
					break;

				case PropertyIds.DrawsFocusRect:
					if (this.tree != null)
						this.tree.DrawsFocusRect = this.TreeSettings.DrawsFocusRect;
					break;

				case PropertyIds.ExpansionIndicatorColor:
					if (this.tree != null)
						this.tree.ExpansionIndicatorColor = this.TreeSettings.ExpansionIndicatorColor;
					break;
				
				case PropertyIds.ExpansionIndicatorImageCollapsed:
					if (this.tree != null)
						this.tree.ExpansionIndicatorImageCollapsed = this.TreeSettings.ExpansionIndicatorImageCollapsed;
					break;
				
				case PropertyIds.ExpansionIndicatorImageCollapsedHotTracked:
					if (this.tree != null)
					this.tree.ExpansionIndicatorImageCollapsedHotTracked = this.TreeSettings.ExpansionIndicatorImageCollapsedHotTracked;
					break;
				
				case PropertyIds.ExpansionIndicatorImageExpanded:
					if (this.tree != null)
					this.tree.ExpansionIndicatorImageExpanded = this.TreeSettings.ExpansionIndicatorImageExpanded;
					break;
				
				case PropertyIds.ExpansionIndicatorImageExpandedHotTracked:
					if (this.tree != null)
					this.tree.ExpansionIndicatorImageExpandedHotTracked = this.TreeSettings.ExpansionIndicatorImageExpandedHotTracked;
					break;
				
				case PropertyIds.ExpansionIndicatorPadding:
					if (this.tree != null)
					this.tree.ExpansionIndicatorPadding = this.TreeSettings.ExpansionIndicatorPadding;
					break;
				
				case PropertyIds.ExpansionIndicatorSize:
					if (this.tree != null)
					this.tree.ExpansionIndicatorSize = this.TreeSettings.ExpansionIndicatorSize;
					break;
				
				case PropertyIds.HideExpansionIndicators:
					if (this.tree != null)
					this.tree.HideExpansionIndicators = this.TreeSettings.HideExpansionIndicators;
					break;

				case PropertyIds.HideSelection:
					if (this.tree != null)
						this.tree.HideSelection = this.TreeSettings.HideSelection;
					break;
				
				case PropertyIds.HotTrackAppearance:
					if (this.toolbarsManager != null)
					this.ToolbarsManager.MenuSettings.HotTrackAppearance = this.MenuSettings.HotTrackAppearance;
					break;
				
				case PropertyIds.IconAreaAppearance:
					if (this.toolbarsManager != null)
					this.ToolbarsManager.MenuSettings.IconAreaAppearance = this.MenuSettings.IconAreaAppearance;
					break;
				
				case PropertyIds.ImageList:
					if (this.toolbarsManager != null)
					this.ToolbarsManager.ImageListSmall = this.MenuSettings.ImageList;
					break;
				
				case PropertyIds.ImageSize:
					if (this.toolbarsManager != null)
					this.ToolbarsManager.ImageSizeSmall = this.MenuSettings.ImageSize;
					break;
				
				case PropertyIds.Indent:
					if (this.tree != null)
					this.tree.Indent = this.TreeSettings.Indent;
					break;
				
				case PropertyIds.MenuAppearance:
					if (this.toolbarsManager != null)
					this.ToolbarsManager.MenuSettings.Appearance = this.MenuSettings.Appearance;
					break;
				
				case PropertyIds.NodeConnectorColor:
					if (this.tree != null)
					this.tree.NodeConnectorColor = this.TreeSettings.NodeConnectorColor;
					break;
				
				case PropertyIds.RightAlignedMenus:
					if (this.toolbarsManager != null)
					this.ToolbarsManager.RightAlignedMenus = this.MenuSettings.RightAlignedMenus ? DefaultableBoolean.True : DefaultableBoolean.False;
					break;
				
				case PropertyIds.ShowLines:
					if (this.tree != null)
					this.tree.ShowLines = this.TreeSettings.ShowLines;
					break;
				
				case PropertyIds.ShowRootLines:
					if (this.tree != null)
					this.tree.ShowRootLines = this.TreeSettings.ShowRootLines;
					break;

				case PropertyIds.TreeAppearance:
					if (this.tree != null)
					this.tree.Appearance = this.treeSettings.Appearance;
					break;
				
				case PropertyIds.ToolAppearance:
					if (this.toolbarsManager != null)
						this.ToolbarsManager.MenuSettings.ToolAppearance = this.MenuSettings.ToolAppearance;
					break;

				case PropertyIds.ShowOkCancel:
					// ShowOkCancel lives in ButtonSettings; clearing the style cache makes
					// ShowOkCancelResolved re-read it on the next Show.
					StyleUtils.DirtyCachedPropertyVals(this);
					break;
			}
		}

		#endregion // Onxxx methods

		#region Properties

		#region About
		/// <summary>
		/// Returns about information
		/// </summary>
		[Editor(typeof(AboutDialogEditor), typeof(System.Drawing.Design.UITypeEditor))]
		[LocalizedCategory("LC_Design")]
		[LocalizedDescription("UltraGridFilterUIProvider_P_About")]
		[ParenthesizePropertyName(true)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		[DesignOnly(true)]
		public object About { get { return null; } }
		#endregion //About

		#region License

		UltraLicense IUltraLicensedComponent.License
		{
			get { return this.license; }
		}

		#endregion //License

		#region ButtonSettings

		/// <summary>
		/// Returns or sets the settings for the 'Ok' and 'Cancel' buttons that are displayed at the bottom of the menu.
		/// </summary>
		[LocalizedDescription("FilterUIProvider_P_ButtonSettings")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public FilterUIProviderButtonSettings ButtonSettings
		{
			get
			{
				// Created and subscribed on first read; ShouldSerializeButtonSettings and
				// ResetButtonSettings test the field so they never create it.
				if (this.buttonSettings == null)
				{
					this.buttonSettings = new FilterUIProviderButtonSettings();
					this.buttonSettings.SubObjectPropChanged += this.OnSubObjectPropChanged;
				}

				return this.buttonSettings;
			}
		}

		/// <summary>
		/// Used internally to determine if the value has changed from the default.
		/// </summary>
		/// <returns>True if the value is not the default.</returns>
		protected bool ShouldSerializeButtonSettings()
		{
			// A settings object that was never created has nothing to serialize.
			return null != this.buttonSettings && this.buttonSettings.ShouldSerialize();
		}

		/// <summary>
		/// Resets the ButtonSettings to its default value.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void ResetButtonSettings()
		{
			if (this.ShouldSerializeButtonSettings())
				this.buttonSettings.Reset();
		}
		#endregion //ButtonSettings

		#region CreationFilter

		/// <summary>
		/// Allows users to provide custom element creation for derived elements associated with the tree and the toolbars manager.
		/// </summary>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public IUIElementCreationFilter CreationFilter
		{
			get
			{
				return this.creationFilter;
			}
			set
			{
				// Assigning the same instance again is ignored, so no redundant change
				// notification is raised.
				if (value != this.creationFilter)
				{
					this.creationFilter = value;
					// Only existing children get the new filter here; the Tree and ToolbarsManager
					// getters copy the field when they create them.
					if (this.tree != null)
						this.tree.CreationFilter = value;

					if (this.toolbarsManager != null)
						this.toolbarsManager.CreationFilter = value;
						
					this.NotifyPropChange(PropertyIds.CreationFilter);
				}
			}
		}
		#endregion //CreationFilter

		#region DrawFilter

		/// <summary>
		/// Allows users to provide custom drawing for derived elements associated with the tree and the toolbars manager.
		/// </summary>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public IUIElementDrawFilter DrawFilter
		{
			get
			{
				return this.drawFilter;
			}
			set
			{
				if (value != this.drawFilter)
				{
					this.drawFilter = value;
					if (this.tree != null)
						this.tree.DrawFilter = value;

					if (this.toolbarsManager != null)
						this.toolbarsManager.DrawFilter = value;

					this.NotifyPropChange(PropertyIds.DrawFilter);
				}
			}
		}
		#endregion //DrawFilter

		#region IsShown

		/// <summary>
		/// Indicates if the popup is currently displayed.
		/// </summary>
		[Browsable(false)]
		public bool IsShown
		{
			get
			{
				// False until the popup tool has been created, so reading this never creates it.
				return this.mainPopupTool != null && this.mainPopupTool.IsOpen;
			}
		}

		#endregion //IsShown

		#region OperandListFilterBehavior

		/// <summary>
		/// Returns or sets the OperandListFilterBehavior setting which controls how the client behaves when 
		/// an in-operator or not-in-operator filter condition is being edited. 
		/// </summary>
		/// <remarks>
		/// <p class="body">
		/// The list filtering behavior decribes how the drop-down browser will be populated or restricted based upon current
		/// filter conditions.  Regardless of the setting, on entering filter editing mode, the browser will always allow the operator
		/// represented by the in-operator to be changed.  After selecting an operator, the user may select or deselect values to be
		/// used to compare against records.  Values selected in this manner will be combined with the preceeding operator to create a filter. Based on
		/// the description of the list filtering behavior property, some items may be disabled.
		/// </p>
		/// </remarks>
		[LocalizedCategory("LC_Behavior")]
		[LocalizedDescription("FilterUIProvider_P_OperandListFilterBehavior")]
		public OperandListFilterBehavior OperandListFilterBehavior
		{
			get
			{
				return this.operandListFilterBehavior;
			}
			set
			{
				// No notification is raised when the value does not change.
				if (this.operandListFilterBehavior == value)
					return;

				this.operandListFilterBehavior = value;
				this.NotifyPropChange(PropertyIds.OperandListFilterBehavior);
			}
		}

		/// <summary>
		/// Used internally to determine if the value has changed from the default.
		/// </summary>
		/// <returns>True if the value is not the default.</returns>
		protected bool ShouldSerializeOperandListFilterBehavior()
		{
			// NoCascading is the DefaultOperandListFilterBehavior value.
			return OperandListFilterBehavior.NoCascading != this.operandListFilterBehavior;
		}

		/// <summary>
		/// Resets the ShowOperandListFilterBehavior to its default value.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void ResetShowOperandListFilterBehavior()
		{
			this.OperandListFilterBehavior = UltraGridFilterUIProvider.DefaultOperandListFilterBehavior;
		}

		/// <summary>
		/// Determines what behavior should be implemented when 'In'/'Not In' operators are used
		/// </summary>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public OperandListFilterBehavior OperandListFilterBehaviorResolved
		{
			// No styling layer applies to this setting, so the resolved value is the stored field.
			get { return this.operandListFilterBehavior; }
		}


		#endregion //OperandListFilterBehavior

		#region MenuSettings

		/// <summary>
		/// Returns or sets the settings that control the appearence of the popup.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		[LocalizedDescription("FilterUIProvider_P_MenuSettings")]
		public FilterUIProviderMenuSettings MenuSettings
		{
			get
			{
				if ( this.menuSettings == null )
				{
					this.menuSettings = new FilterUIProviderMenuSettings();
					// The subscription routes every settings change to OnSubObjectPropChanged for
					// forwarding to the toolbars manager or tree.
					this.menuSettings.SubObjectPropChanged += new SubObjectPropChangeEventHandler( this.OnSubObjectPropChanged );
				}

				return this.menuSettings;
			}
		}

		protected bool ShouldSerializeMenuSettings()
		{
			return null != this.menuSettings && this.menuSettings.ShouldSerialize();
		}

		/// <summary>
		/// Resets the MenuSettings to its default value.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void ResetMenuSettings()
		{
			if ( this.ShouldSerializeMenuSettings() )
				this.menuSettings.Reset();
		}

		#endregion // MenuSettings

		#region TreeSettings

		/// <summary>
		/// Returns or sets the settings that control the appearence of the tree used to display a list of items.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		[LocalizedDescription("FilterUIProvider_P_TreeSettings")]
		public FilterUIProviderTreeSettings TreeSettings
		{
			get
			{
				if ( null == this.treeSettings )
				{
					this.treeSettings = new FilterUIProviderTreeSettings();
					// Same lazy creation and subscription as MenuSettings; ResetTreeSettings and
					// ShouldSerializeTreeSettings test the field instead.
					this.treeSettings.SubObjectPropChanged += new SubObjectPropChangeEventHandler( this.OnSubObjectPropChanged );
				}

				return this.treeSettings;
			}
		}

		protected bool ShouldSerializeTreeSettings()
		{
			return null != this.treeSettings && this.treeSettings.ShouldSerialize();
		}

		/// <summary>
		/// Resets the TreeOperatorSettings to its default value.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void ResetTreeSettings()
		{
			if (this.ShouldSerializeTreeSettings())
				this.treeSettings.Reset();
		}

		#endregion // TreeSettings

		#region UseOsThemes

		/// <summary>
		/// Specifies whether or os themes should be used
		/// </summary>
		[LocalizedDescription("UltraGridFilterUIProvider_P_UseOsThemes")]
		[DefaultValue(DefaultableBoolean.Default)]
		public DefaultableBoolean UseOsThemes
		{
			get
			{
				return this.useOsThemes;
			}
			set
			{
				if ( this.useOsThemes == value )
					return;

				// Rejects integers cast to DefaultableBoolean that are not defined members.
				if ( !Enum.IsDefined( typeof( DefaultableBoolean ), value ) )
					throw new System.ComponentModel.InvalidEnumArgumentException( Shared.SR.GetString("LE_V2_Exception_101") );

				this.useOsThemes = value;


				// The cache is cleared first so the next line recomputes from the new value, which
				// is then pushed to existing children.
				this.useOsThemesResolved = ResolvedValueUnset;
				DefaultableBoolean resolvedValue = this.UseOsThemesResolved ? DefaultableBoolean.True : DefaultableBoolean.False;

				if ( this.toolbarsManager != null )
					this.toolbarsManager.UseOsThemes = resolvedValue;

				if (this.tree != null)
					this.tree.UseOsThemes = resolvedValue;

				this.NotifyPropChange( PropertyIds.UseOsThemes );
			}
		}

		/// <summary>
		/// Returns if osthemes will be used once the layer resolution has been applied.
		/// </summary>
		[Browsable( false )]
		[DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
		public bool UseOsThemesResolved
		{
			get 
			{ 
				// Computed once and reused until the UseOsThemes setter or the role's
				// OnStyleChanged resets the cache to ResolvedValueUnset.
				if (ResolvedValueUnset == this.useOsThemesResolved)
				{
					// Use the ComponentRole which sets up the caching and makes the accessing of the public property faster.
					//
					ComponentRole role = this.ComponentRole;

					// With no component role, a Default resolution order and a Default role value
					// are passed, so only the component setting and the remaining arguments
					// decide; the result is stored as a byte so ResolvedValueUnset can mark the
					// empty cache.
					this.useOsThemesResolved = (byte)(DefaultableBoolean)StyleUtilities.CalculateResolvedValue(	
						role != null ? role.ResolutionOrder : ResolutionOrder.Default,
						role != null ? role.UseOsThemes : DefaultableBoolean.Default,
						this.useOsThemes,
						DefaultableBoolean.Default,
						DefaultableBoolean.True );
				}

				// True only when the resolution produced DefaultableBoolean.True.
				return (byte)DefaultableBoolean.True == this.useOsThemesResolved;
			}
		}

		#endregion // UseOsThemes

		#region ViewStyle

		/// <summary>
		/// Determines how the user interface should look and behave.
		/// </summary>
		[LocalizedCategory("LC_Appearance")]
		[LocalizedDescription("FilterUIProvider_P_ViewStyle")]
		public FilterUIProviderViewStyle ViewStyle
		{
			get
			{
				return this.viewStyle;
			}
			set
			{
				if ( this.viewStyle == value )
					return;

				// Undefined enum values cast from integers are rejected before anything is
				// changed.
				if ( !Enum.IsDefined( typeof( FilterUIProviderViewStyle ), value ) )
					throw new System.ComponentModel.InvalidEnumArgumentException( Shared.SR.GetString("LE_V2_Exception_101") );

				this.viewStyle = value;

				// Clears cached style values so ViewStyleResolved recomputes; OnPropertyChanged
				// then pushes the new toolbar style and tree display style.
				StyleUtils.DirtyCachedPropertyVals(this);

				this.NotifyPropChange( PropertyIds.ViewStyle );
			}
		}

		private FilterUIProviderViewStyle ViewStyleResolved
		{
			get
			{
				object val;

				// The resolved view style is cached by StyleUtils per component and recomputed
				// only after DirtyCachedPropertyVals.
				if (!StyleUtils.GetCachedPropertyVal(this, StyleUtils.CustomProperty.ViewStyle, out val))
					val = StyleUtils.CachePropertyValue(this, StyleUtils.CustomProperty.ViewStyle, this.ViewStyle, FilterUIProviderViewStyle.Default, FilterUIProviderViewStyle.Default);

				return (FilterUIProviderViewStyle)val;
			}
		}

		/// <summary>
		/// Used internally to determine if the value has changed from the default.
		/// </summary>
		/// <returns>True if the value is not the default.</returns>
		protected bool ShouldSerializeViewStyle()
		{
			return this.viewStyle != FilterUIProviderViewStyle.Default;
		}

		/// <summary>
		/// Resets the filter rows' property to its default value.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void ResetViewStyle()
		{
			this.ViewStyle = FilterUIProviderViewStyle.Default;
		}

		#endregion // ViewStyle

		#region Internal Properties

		internal ActionButtonType ActiveButton
		{
			get
			{
				return this.activeButton;
			}
			set
			{
				// Assigning the current value is ignored; any change redraws the Ok/Cancel area so
				// the focused button is shown.
				if (this.activeButton == value)
					return;

				this.activeButton = value;
				this.DirtyButtonAreaElement();
			}
		}

		private Dictionary< SpecialFilterOperand, bool > CheckedSpecialOperands
		{
			get
			{
				// Created on demand so BuildCheckedLists and PopulateTree can use it without null
				// checks.
				if ( null == this.checkedSpecialOperands )
				{
					this.checkedSpecialOperands = new Dictionary< SpecialFilterOperand, bool >( );
				}

				return this.checkedSpecialOperands;
			}
		}

		private Dictionary< string, DateHierarchyLevel > ExistingDateFilterOperands
		{
			get
			{
				if ( null == this.existingDateFilterOperands )
				{
					this.existingDateFilterOperands = new Dictionary< string, DateHierarchyLevel >();
				}

				return this.existingDateFilterOperands;
			}
		}

		private Dictionary< object, bool > ExistingEqualsFilterConditionValues
		{
			get
			{
				if ( null == this.existingEqualsFilterConditionValues )
				{
					this.existingEqualsFilterConditionValues = new Dictionary< object, bool >( );
				}

				return this.existingEqualsFilterConditionValues;
			}
		}

		internal static string FilterAllText
		{
			get
			{
				// These resource strings label the special tree nodes and also identify
				// FilterValueListItem entries in PopulateTree by display text.
				return Infragistics.Win.UltraWinGrid.Resources.GetString( "RowFilterDropDownAllItem" );
			}
		}

		internal static string FilterBlanksText
		{
			get
			{
				return Infragistics.Win.UltraWinGrid.Resources.GetString( "RowFilterDropDownBlanksItem" );
			}
		}

		private FilterEditor FilterCellEditor
		{
			get
			{
				if ( null == this.filterCellEditor )
				{
					this.filterCellEditor = new FilterEditor( this );
					// After the editor's drop-down closes, focus returns to it if it is still in
					// edit mode.
					this.filterCellEditor.AfterCloseUp += new EventHandler(this.OnFilterCellEditorAfterCloseUp);
				}

				return this.filterCellEditor;
			}
		}

		private static string FilterErrorsText
		{
			get
			{
				return Infragistics.Win.UltraWinGrid.Resources.GetString( "RowFilterDropDownErrorsItem" );
			}
		}

		private static string FilterNonErrorsText
		{
			get
			{
				return Infragistics.Win.UltraWinGrid.Resources.GetString( "RowFilterDropDownNonErrorsItem" );
			}
		}

		internal bool IsOkButtonEnabled
		{
			get { return this.isOkButtonEnabled; }
		}

		private ColumnFilter LastColumnFilter
		{
			get
			{
				// Null when Show was never called or the filter has been collected; callers return
				// early in that case.
				if ( null == this.lastColumnFilter || !this.lastColumnFilter.IsAlive )
					return null;

				return this.lastColumnFilter.Target as ColumnFilter;
			}
		}

		internal Infragistics.Win.UltraWinToolbars.PopupMenuTool MainPopupTool
		{
			get
			{
				if( null == this.mainPopupTool )
				{
					// Created lazily with MAINMENU_KEY; Show clears its tools before every display
					// and Dispose disposes it.
					this.mainPopupTool = new Infragistics.Win.UltraWinToolbars.PopupMenuTool(MAINMENU_KEY);
				}

				return this.mainPopupTool;
			}
		}

		private FilterToolbarsManager.TBOkCancelButtonsTool OkCancelButtonsTool
		{
			get
			{
				if (null == this.okCancelButtonsTool)
				{
					// Created once and re-added to the toolbars manager by AddToolsToMenu on each
					// Show after Show clears the manager's tools.
					this.okCancelButtonsTool = new FilterToolbarsManager.TBOkCancelButtonsTool(this, OK_CANCEL_KEY);
				}

				return this.okCancelButtonsTool;
			}
		}

		private RowsCollection Rows
		{
			get
			{
				// Null when Show received no rows or they were collected; callers then pass a null
				// filter row.
				if ( null == this.rows || !this.rows.IsAlive )
					return null;

				return this.rows.Target as RowsCollection;
			}
		}

		internal bool ShowOkCancelResolved
		{
			get 
			{ 
				object propVal;

				// Cached through StyleUtils; when neither styling nor ButtonSettings decides, the
				// Ok/Cancel buttons are shown.
				if (!StyleUtils.GetCachedPropertyVal(this, StyleUtils.CustomProperty.ShowOkCancel, out propVal))
					propVal = StyleUtils.CachePropertyValue(this, StyleUtils.CustomProperty.ShowOkCancel, this.ButtonSettings.ShowOkCancel, true, true);

				return (bool)propVal;
			}
		}

		private FilterToolbarsManager ToolbarsManager
		{
			get
			{
				// The manager copies the component's styling, filters and resolved themes when
				// created; later changes reach it through OnPropertyChanged and
				// OnSubObjectPropChanged.
				if ( null == this.toolbarsManager )
				{
					this.toolbarsManager = new FilterToolbarsManager(this);
					this.toolbarsManager.StyleLibraryName = this.StyleLibraryName;
					this.toolbarsManager.StyleSetName = this.StyleSetName;
					this.toolbarsManager.UseAppStyling = this.UseAppStyling;

					// Right-to-left in the application would cause the menu items within the drop downs to be
					// right aligned with the glyph area between the menu text and image being shared with the 
					// check area and glyph (for tools with sub menus). Disabling this will ensure the check area
					// and glyph for sub menus are separate from the image area
					this.toolbarsManager.RightAlignedMenus = DefaultableBoolean.False;

					// Derived from the resolved view style; OnPropertyChanged and the role's
					// OnStyleChanged keep it current afterwards.
					this.toolbarsManager.Style = this.ToolbarStyleResolved;
					this.toolbarsManager.CreationFilter = this.creationFilter;
					this.toolbarsManager.DrawFilter = this.drawFilter;
					this.toolbarsManager.UseOsThemes = this.UseOsThemesResolved ? DefaultableBoolean.True : DefaultableBoolean.False;

					// Only settings that differ from their defaults are copied, so the manager
					// keeps its own defaults for everything else; testing the field avoids
					// creating MenuSettings.
					if ( null != this.menuSettings )
					{
						if ( this.MenuSettings.ShouldSerializeAppearance() )
							this.toolbarsManager.MenuSettings.Appearance = this.MenuSettings.Appearance;

						if ( this.MenuSettings.ShouldSerializeCheckedAppearance() )
							this.toolbarsManager.MenuSettings.PressedAppearance = this.MenuSettings.CheckedAppearance;

						if ( this.MenuSettings.ShouldSerializeHotTrackAppearance() )
							this.toolbarsManager.MenuSettings.HotTrackAppearance = this.MenuSettings.HotTrackAppearance;

						if ( this.MenuSettings.ShouldSerializeIconAreaAppearance() )
							this.toolbarsManager.MenuSettings.IconAreaAppearance = this.MenuSettings.IconAreaAppearance;

						if ( this.MenuSettings.ShouldSerializeImageList() )
							this.toolbarsManager.ImageListSmall = this.MenuSettings.ImageList;

						if ( this.MenuSettings.ShouldSerializeImageSize() )
							this.toolbarsManager.ImageSizeSmall = this.MenuSettings.ImageSize;

						if ( this.MenuSettings.ShouldSerializeRightAlignedMenus() )
							this.toolbarsManager.RightAlignedMenus = this.MenuSettings.RightAlignedMenus ? DefaultableBoolean.True : DefaultableBoolean.False;

						if ( this.MenuSettings.ShouldSerializeToolAppearance() )
							this.toolbarsManager.MenuSettings.ToolAppearance = this.menuSettings.ToolAppearance;
					}
				}

				return this.toolbarsManager;
			}
		}

		private ToolbarStyle ToolbarStyleResolved
		{
			get
			{
				// Each named view style maps to the toolbar style of the same name; Default and
				// any other value give ToolbarStyle.Default.
				switch ( this.ViewStyleResolved )
				{
					case FilterUIProviderViewStyle.VisualStudio2005:
						return ToolbarStyle.VisualStudio2005;
					case FilterUIProviderViewStyle.Office2000:
						return ToolbarStyle.Office2000;
					case FilterUIProviderViewStyle.Office2003:
						return ToolbarStyle.Office2003;
					case FilterUIProviderViewStyle.Office2007:
						return ToolbarStyle.Office2007;
					case FilterUIProviderViewStyle.OfficeXP:
						return ToolbarStyle.OfficeXP;
					case FilterUIProviderViewStyle.Vista:
						return ToolbarStyle.Vista;
					default:
						return ToolbarStyle.Default;
				}
			}
		}

		internal UltraGridFilterUIProvider.FilterTree Tree
		{
			get
			{
				// The tree is built with checkbox nodes, a fixed 190 by 170 size and no node
				// selection, and its check and click events are wired to the provider's handlers.
				if ( null == this.tree )
				{
					this.tree = new UltraGridFilterUIProvider.FilterTree();
					this.tree.Override.NodeStyle = NodeStyle.CheckBox;
					this.tree.Size = new Size(190, 170);
					this.tree.DisplayStyle = this.TreeDisplayStyleResolved;
					this.tree.ScrollBounds = ScrollBounds.ScrollToLastItem;
					this.tree.CreationFilter = this.creationFilter;
					this.tree.DrawFilter = this.drawFilter;
					this.tree.UseOsThemes = this.UseOsThemesResolved ? DefaultableBoolean.True : DefaultableBoolean.False;
					// With selection disabled, clicking a node's text does not select it;
					// OnTreeClick toggles its check state instead.
					this.tree.Override.SelectionType = SelectType.None;
					this.tree.BeforeCheck += new BeforeCheckEventHandler(this.OnTreeBeforeCheck);
					this.tree.AfterCheck += new AfterNodeChangedEventHandler(this.OnTreeAfterCheck);
					this.tree.Click += new EventHandler(this.OnTreeClick);
					this.tree.StyleLibraryName = this.StyleLibraryName;
					this.tree.StyleSetName = this.StyleSetName;
					this.tree.UseAppStyling = this.UseAppStyling;

					// Tree settings are copied only when the settings object already exists, so
					// reading the tree never creates it.
					if ( this.treeSettings != null )
					{
						// The appearance is copied only when one exists and differs from its
						// default.
						if ( this.TreeSettings.HasAppearance && this.TreeSettings.ShouldSerializeAppearance( ) )
							this.tree.Appearance = this.TreeSettings.Appearance;

						this.tree.DrawsFocusRect              = this.TreeSettings.DrawsFocusRect;
						this.tree.ExpansionIndicatorColor                      = this.TreeSettings.ExpansionIndicatorColor;
						this.tree.ExpansionIndicatorImageCollapsed             = this.TreeSettings.ExpansionIndicatorImageCollapsed;
						this.tree.ExpansionIndicatorImageCollapsedHotTracked   = this.TreeSettings.ExpansionIndicatorImageCollapsedHotTracked;
						this.tree.ExpansionIndicatorImageExpanded              = this.TreeSettings.ExpansionIndicatorImageExpanded;
						this.tree.ExpansionIndicatorImageExpandedHotTracked    = this.TreeSettings.ExpansionIndicatorImageExpandedHotTracked;
						this.tree.ExpansionIndicatorPadding                    = this.TreeSettings.ExpansionIndicatorPadding;
						this.tree.ExpansionIndicatorSize                       = this.TreeSettings.ExpansionIndicatorSize;
						this.tree.HideExpansionIndicators                      = this.TreeSettings.HideExpansionIndicators;
						this.tree.HideSelection                                = this.TreeSettings.HideSelection;
						this.tree.Indent                                       = this.TreeSettings.Indent;
						this.tree.NodeConnectorColor                           = this.TreeSettings.NodeConnectorColor;
						this.tree.ShowLines                                    = this.TreeSettings.ShowLines;
						this.tree.ShowRootLines                                = this.TreeSettings.ShowRootLines;
					}
				}

				return this.tree;
			}
		}

		private UltraTreeDisplayStyle TreeDisplayStyleResolved
		{
			get
			{
				// Only the Vista view style uses the Windows Vista tree display; every other style
				// uses Standard.
				if ( this.ViewStyleResolved == FilterUIProviderViewStyle.Vista )
					return UltraTreeDisplayStyle.WindowsVista;
				else
					return UltraTreeDisplayStyle.Standard;
			}
		}

		#endregion // Internal Properties

		#endregion // Properties

		#region Internal Methods

		// EventArgs is not being used, so I am keeping it simple.
		private void OnAfterCloseUp()
		{
			// Leaves edit mode on the filter cell unless the editor is already exiting, then
			// releases the FilterTools built for this popup.
			if (this.filterCellEditor != null &&
				this.filterCellEditor.IsInEditMode &&
				!this.filterCellEditor.IsExitingEditModeInternal)
				this.filterCellEditor.ExitEditMode(false, true);

			this.DisposeCachedFilterTools();
		}

		internal static bool DisplaysTextValues( UltraGridColumn column )
		{
			// Returns true whenever the column has any value list, so Show treats such columns as
			// text and builds the Text Filters submenu for them.
			IValueList valueList = column.ValueList;
			ValueList list = valueList as ValueList;

			if ( null != list )
			{
				ValueListDisplayStyle displayStyle = list.DisplayStyle;

				if ( ValueListDisplayStyle.Picture == displayStyle ||
					ValueListDisplayStyle.DisplayTextAndPicture == displayStyle )
					return true;
			}

			if ( null != valueList )
				return true;

			return false;
		}

		#endregion // Internal Methods

		#region Overrides

		/// <summary>
		/// Creates the component role used for app styling.
		/// </summary>
		protected override ComponentRole CreateComponentRole()
		{
			// The role supplies app-styling resolution and its OnStyleChanged pushes theme and
			// display style changes to the children.
			return new UltraGridFilterUIProvider.UltraGridFilterUIProviderRole(this);
		}

		/// <summary>
		/// Releases the resources used by the component.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			// Child objects are disposed and their fields nulled so later getter calls would
			// create fresh ones; the special node references are cleared before the tree that
			// holds them is disposed.
			if (disposing)
			{
				if (null != this.filterCellEditor)
				{
					this.filterCellEditor.Dispose();
					this.filterCellEditor = null;
				}

				if (null != this.toolbarsManager)
				{
					this.toolbarsManager.Dispose();
					this.toolbarsManager = null;
				}

				if (null != this.menuSettings)
				{
					this.menuSettings.Dispose();
					this.menuSettings = null;
				}

				this.selectAllNode = null;
				this.blanksNode = null;
				this.errorsNode = null;
				this.nonErrorsNode = null;

				if (null != this.tree)
				{
					this.tree.Dispose();
					this.tree = null;
				}

				if (null != this.treeSettings)
				{
					this.treeSettings.Dispose();
					this.treeSettings = null;
				}

				if (null != this.mainPopupTool)
				{
					this.mainPopupTool.Dispose();
					this.mainPopupTool = null;
				}

				this.DisposeCachedFilterTools();
			}

			base.Dispose(disposing);
		}

		/// <summary>
		/// Invoked when a property of the component has changed.
		/// </summary>
		protected override void OnPropertyChanged(PropertyChangedEventArgs e)
		{
			// Style library, style set and UseAppStyling changes are forwarded only to children
			// that already exist.
			if (e.ChangeInfo.PropId is UltraControlPropIds)
			{
				switch ((UltraControlPropIds)e.ChangeInfo.PropId)
				{
					case UltraControlPropIds.StyleLibraryName:
						if (null != this.toolbarsManager)
							this.ToolbarsManager.StyleLibraryName = this.StyleLibraryName;

						if (null != this.tree)
							this.Tree.StyleLibraryName = this.StyleLibraryName;
						break;

					case UltraControlPropIds.StyleSetName:
						if (null != this.toolbarsManager)
							this.ToolbarsManager.StyleSetName = this.StyleSetName;

						if (null != this.tree)
							this.Tree.StyleSetName = this.StyleSetName;
						break;

					case UltraControlPropIds.UseAppStyling:
						if (null != this.toolbarsManager)
							this.ToolbarsManager.UseAppStyling = this.UseAppStyling;

						if (null != this.tree)
							this.Tree.UseAppStyling = this.UseAppStyling;
						break;
				}
			}
			else if (e.ChangeInfo.PropId is PropertyIds)
			{
				// A ViewStyle change restyles both children; the setter has already cleared the
				// cached resolved value.
				if (PropertyIds.ViewStyle == (PropertyIds)e.ChangeInfo.PropId)
				{
					if (null != this.toolbarsManager)
						this.toolbarsManager.Style = this.ToolbarStyleResolved;

					if (null != this.tree)
						this.tree.DisplayStyle = this.TreeDisplayStyleResolved;
				}
			}

			base.OnPropertyChanged(e);
		}

		#endregion // Overrides

		#region Event Handlers

		private void OnFilterCellEditorAfterCloseUp(object sender, EventArgs e)
		{
			// Returns focus to the filter editor after its drop-down closes, as long as the cell
			// is still being edited.
			if (this.FilterCellEditor.IsInEditMode)
				this.FilterCellEditor.Focus();
		}

		private void OnTBButtonToolClick(object sender, ToolClickEventArgs e)
		{
			// Clicks are ignored if the filter that the popup was built for has been collected.
			ColumnFilter columnFilter = this.LastColumnFilter;
			if ( null == columnFilter )
				return;

			FilterToolbarsManager.TBFilterButtonTool tbButtonTool = e.Tool as FilterToolbarsManager.TBFilterButtonTool;
			if ( null == tbButtonTool )
				return;

			FilterButtonTool filterButton = tbButtonTool.FilterButtonTool;
			if ( null == filterButton )
				return;

			// Handlers of ButtonToolClick may take over the click by setting Handled.
			ButtonToolClickEventArgs args = new ButtonToolClickEventArgs(columnFilter, filterButton);
			this.OnButtonToolClick(args);
			if ( args.Handled )
				return;

			FilterOperandTool operandTool = filterButton as FilterOperandTool;
			if ( null != operandTool )
			{
				// An operand button replaces the whole column filter with a single Equals
				// condition on that operand.
				ColumnFilter newColumnFilter = new ColumnFilter(columnFilter.Column, FilterLogicalOperator.Or);
				newColumnFilter.FilterConditions.Add(FilterComparisionOperator.Equals, operandTool.Operand);
				UltraGridFilterRow.ApplyNewFiltersHelper(columnFilter, newColumnFilter, this.Rows != null ? this.Rows.FilterRow : null);
				return;
			}

			FilterCustomButtonTool customButton = filterButton as FilterCustomButtonTool;
			if ( null == customButton )
				return;

			ColumnFilter filterToUse = null;

			switch ( customButton.ButtonType )
			{
				case CustomFilterButtonType.ClearFilters:
				{
					// Clear Filter applies an empty Or filter, removing every condition on the
					// column.
					ColumnFilter clearedColumnFilter = new ColumnFilter(columnFilter.Column, FilterLogicalOperator.Or);
					UltraGridFilterRow filterRow = this.Rows != null ? this.Rows.FilterRow : null;
					UltraGridFilterRow.ApplyNewFiltersHelper(columnFilter, clearedColumnFilter, filterRow, true, this.Rows);
					break;
				}
				case CustomFilterButtonType.Equals:
				case CustomFilterButtonType.DoesNotEqual:
				case CustomFilterButtonType.Before:
				case CustomFilterButtonType.LessThanOrEqualTo:
				case CustomFilterButtonType.After:
				case CustomFilterButtonType.GreaterThanOrEqualTo:
				case CustomFilterButtonType.BeginsWith:
				case CustomFilterButtonType.EndsWith:
				case CustomFilterButtonType.Contains:
				case CustomFilterButtonType.DoesNotContain:
				{
					// When the clicked button is the one matching the current filter, the dialog
					// starts from a clone of that filter so its values appear; otherwise it starts
					// from one condition with a null operand. The button type is cast to the
					// comparison operator, as BuildCheckedLists casts the other way.
					if ( this.checkedDialogType == customButton.ButtonType )
						filterToUse = columnFilter.Clone();
					else
					{
						filterToUse = new ColumnFilter(columnFilter.Column, FilterLogicalOperator.Or);
						filterToUse.FilterConditions.Add((FilterComparisionOperator)customButton.ButtonType, (SpecialFilterOperand)null);
					}

					this.ShowCustomFilterDialog(filterToUse, customButton.ButtonType);
					break;
				}
				case CustomFilterButtonType.Between:
				{
					if ( this.checkedDialogType == customButton.ButtonType )
						filterToUse = columnFilter.Clone();
					else
					{
						// Between starts as an And filter of GreaterThanOrEqualTo and
						// LessThanOrEqualTo, the same pair BuildCheckedLists recognizes as
						// Between.
						filterToUse = new ColumnFilter(columnFilter.Column, FilterLogicalOperator.And);
						filterToUse.FilterConditions.Add(FilterComparisionOperator.GreaterThanOrEqualTo, (SpecialFilterOperand)null);
						filterToUse.FilterConditions.Add(FilterComparisionOperator.LessThanOrEqualTo, (SpecialFilterOperand)null);
					}

					this.ShowCustomFilterDialog(filterToUse, customButton.ButtonType);
					break;
				}
				case CustomFilterButtonType.Custom:
					// Custom opens the dialog on a copy of the whole current filter.
					this.ShowCustomFilterDialog(columnFilter.Clone(), customButton.ButtonType);
					break;
			}
		}

		private void OnTreeAfterCheck(object sender, NodeEventArgs e)
		{
			// Ignores checks made by code; the flag is set below so this handler's own changes to
			// other nodes do not re-enter it.
			if ( this.isInitializingTree )
				return;

			try
			{
				this.isInitializingTree = true;
				// Text-filter clearing and selection events are suppressed while many nodes
				// change, and re-enabled in the finally block.
				this.tree.EventManager.SetEnabled(TreeEventIds.TextFilterClear, false);
				this.tree.EventManager.SetEnabled(TreeEventIds.AfterSelect, false);
				this.treeHasChanges = true;

				CheckState newCheckState = e.TreeNode.CheckedState;

				// Checking or unchecking Select All sets every other root node and all their
				// descendants to the same state.
				if ( e.TreeNode == this.selectAllNode )
				{
					foreach ( UltraTreeNode node in this.Tree.Nodes )
					{
						if ( node != e.TreeNode )
						{
							node.CheckedState = newCheckState;
							SyncChildNodeCheckState( node );
						}
					}
				}
				else
				{
					// Any other node pushes its state down to all its children and then reconciles
					// its ancestors.
					SyncChildNodeCheckState( e.TreeNode );
					SyncParentNodeCheckState( e.TreeNode );
				}

				// Recomputes Select All from the other roots: if all share one state it takes that
				// state, otherwise it becomes Indeterminate. For roots All, A checked, B
				// unchecked, Select All becomes Indeterminate.
				if ( e.TreeNode != this.selectAllNode && this.Tree.Nodes.Contains(this.selectAllNode) )
				{
					bool otherItemSeen = false;
					CheckState checkState = CheckState.Checked;

					for ( int i = 0; i < this.Tree.Nodes.Count; i++ )
					{
						UltraTreeNode node = this.Tree.Nodes[i];

						if ( node == this.selectAllNode )
							continue;

						if ( !otherItemSeen )
						{
							checkState = node.CheckedState;
							otherItemSeen = true;
						}
						else if ( checkState != node.CheckedState )
						{
							this.selectAllNode.CheckedState = CheckState.Indeterminate;
							// Returning here still runs the finally block, so the Ok button state
							// and tree events are restored.
							return;
						}
					}

					this.selectAllNode.CheckedState = checkState;
				}
			}
			finally
			{
				// The Ok button's enabled state follows the check states, but only while the
				// Ok/Cancel area is part of the menu.
				if ( this.lastShowOkCancel && this.MainPopupTool.Tools.Exists( OK_CANCEL_KEY ) )
				{
					this.UpdateEnableOKButton();
					this.DirtyButtonAreaElement();
				}

				this.isInitializingTree = false;
				this.tree.EventManager.SetEnabled(TreeEventIds.TextFilterClear, true);
				this.tree.EventManager.SetEnabled(TreeEventIds.AfterSelect, true);
			}
		}

		private void OnTreeBeforeCheck(object sender, BeforeCheckEventArgs e)
		{
			// Checks set by code pass through unchanged.
			if ( this.isInitializingTree )
				return;

			// Clicking an indeterminate node checks it rather than unchecking it.
			if ( CheckState.Indeterminate == e.TreeNode.CheckedState && CheckState.Unchecked == e.NewValue )
				e.NewValue = CheckState.Checked;
		}

		private void OnTreeClick(object sender, EventArgs e)
		{
			// Only clicks on a node's text are handled; clicks on the checkbox itself are left to
			// the tree.
			Point point = this.tree.PointToClient(Cursor.Position);
			NodeTextUIElement textElement = this.tree.UIElement.ElementFromPoint(point) as NodeTextUIElement;

			if ( null != textElement )
			{
				UltraTreeNode node = textElement.Node;

				// A checked node becomes unchecked; an unchecked or indeterminate node becomes
				// checked, matching OnTreeBeforeCheck's rule for indeterminate nodes.
				if ( CheckState.Unchecked != node.CheckedState && CheckState.Indeterminate != node.CheckedState )
					node.CheckedState = CheckState.Unchecked;
				else
					node.CheckedState = CheckState.Checked;
			}
		}

		#endregion // Event Handlers

		#region Private Methods

		private void AddToolsToMenu(PopupMenuTool parent, IList<FilterTool> childTools, ValueList cellValues, System.Type dataType)
		{
			// Recurses through FilterMenuTool children, turning each FilterTool into a toolbar
			// tool registered with the manager and added to the parent by key.
			if ( childTools == null )
				return;

			foreach ( FilterTool filterTool in childTools )
			{
				string key = filterTool.Id;
				if ( string.IsNullOrEmpty( key ) )
				{
					// An empty Id gets the next counter value as its key, starting from "0".
					key = this.lastNullId++.ToString( );
				}
				else
				{
					// We need to guarantee that the toolbar key collection 
					// contains a unique key for each tool and make sure it
					// is a valid string (so it can be looked up).
					if ( this.ToolbarsManager.Tools.Exists( key ) )
					{
						int suffix = 1;
						string newKey;
						do
						{
							newKey = string.Format( "{0}_{1}", filterTool.Id, suffix++ );
						}
						while ( this.ToolbarsManager.Tools.Exists( newKey ) );
						
						key = newKey;
					}
				}
				
				if ( filterTool is FilterMenuTool )
				{
					FilterMenuTool filterMenu = (FilterMenuTool)filterTool;

					// Submenus recurse with the same cell values and data type, so a tree tool
					// inside a submenu is populated the same way.
					Infragistics.Win.UltraWinToolbars.PopupMenuTool menu = new FilterToolbarsManager.TBFilterMenuTool(key);

					if ( filterMenu.Checked )
					{
						menu.Checked = true;

						// Apply the checked appearance specified by the filter tool.
						// 
						if (filterMenu.HasCheckedAppearance)
							menu.SharedProps.AppearancesSmall.PressedAppearance = filterMenu.CheckedAppearance;
					}

					this.RegisterTool(menu, parent, filterMenu);
					this.AddToolsToMenu(menu, filterMenu.Tools, cellValues, dataType);
				}
				else
				{
					Infragistics.Win.UltraWinToolbars.ToolBase tool = null;

					if ( filterTool is FilterTreeTool )
					{
						// The one shared tree is filled by PopulateTree and hosted in a new
						// container tool; the container reference lets the tree find its place for
						// keyboard navigation.
						FilterToolbarsManager.TBFilterControlContainerTool treeContainerTool = new UltraGridFilterUIProvider.FilterToolbarsManager.TBFilterControlContainerTool( key );
						this.PopulateTree( (FilterTreeTool)filterTool, cellValues, dataType );
						this.Tree.ControlContainer = treeContainerTool;
						treeContainerTool.Control = this.Tree;
						tool = treeContainerTool;
						this.currentListHasTree = true;

						if ( filterTool.Checked )
						{
							treeContainerTool.IsChecked = true;

							// Apply the checked appearance specified by the filter tool.
							// 
							if (filterTool.HasCheckedAppearance)
								treeContainerTool.SharedProps.AppearancesSmall.PressedAppearance = filterTool.CheckedAppearance;
						}
					}
					else if ( filterTool is FilterButtonTool )
					{
						FilterButtonTool filterButton = (FilterButtonTool)filterTool;
						FilterToolbarsManager.TBFilterButtonTool buttonTool = new FilterToolbarsManager.TBFilterButtonTool( key, filterButton );

						if ( filterButton.Checked )
						{
							buttonTool.Checked = true;

							// Apply the checked appearance specified by the filter tool.
							// 
							if (filterButton.HasCheckedAppearance)
								buttonTool.SharedProps.AppearancesSmall.PressedAppearance = filterButton.CheckedAppearance;
						}

						// Every button routes clicks through OnTBButtonToolClick, which raises
						// ButtonToolClick before default handling.
						buttonTool.ToolClick += this.OnTBButtonToolClick;
						tool = buttonTool;
					}

					this.RegisterTool(tool, parent, filterTool);
				}
			}

			// Runs after the loop, so the Ok/Cancel area is the last item of the main menu;
			// submenu calls skip it because their parent key differs.
			if (this.ShowOkCancelResolved && parent.Key == MAINMENU_KEY && this.currentListHasTree)
			{
                this.ToolbarsManager.Tools.Add(this.OkCancelButtonsTool);
				parent.Tools.AddTool(OK_CANCEL_KEY);
			}
		}

		private void ApplyTreeSelection( )
		{
			// With no tree edits, the existing filter is kept when the behavior is Default or when
			// the filter is a custom-button or special-operand filter; otherwise the tree rebuilds
			// the filter even if nothing was clicked.
			if ( !this.treeHasChanges && ( OperandListFilterBehavior.Default == this.OperandListFilterBehaviorResolved || CustomFilterButtonType.None != this.checkedDialogType || this.CheckedSpecialOperands.Count > 0 ) )
				return;

			ColumnFilter oldFilter = this.LastColumnFilter;
			if ( null == oldFilter )
				return;

            ColumnFilter newColumnFilter = new ColumnFilter(oldFilter.Column, FilterLogicalOperator.Or);
			newColumnFilter.ClearFilterConditions();

			// A checked Select All applies an empty filter, removing filtering on the column.
			if ( null != this.selectAllNode && CheckState.Checked == this.selectAllNode.CheckedState && this.Tree.Nodes.Contains(this.selectAllNode) )
			{
				UltraGridFilterRow filterRow = Rows != null ? Rows.FilterRow : null;
				
				
				UltraGridFilterRow.ApplyNewFiltersHelper(oldFilter, newColumnFilter, filterRow, true, Rows);
			}
			else
			{
				List<UltraTreeNode> checkedValueNodes = new List<UltraTreeNode>();
				bool foundBlanks = false;
				bool blanksWereChecked = false;
				bool everythingElseIsUnchecked = true;
				String blanksItemText = FilterBlanksText;

				// The checked items are turned into an In operator condition when at least
				// UseInOperatorThreshold items are checked; otherwise '=' conditions are used.
				//
				System.Type dataType = Utilities.GetUnderlyingType( newColumnFilter.Column.DataType );

				// Only root nodes are scanned; date hierarchies are walked by
				// ApplyTreeSelectionHelper.
				foreach( UltraTreeNode node in this.Tree.Nodes )
				{
					if ( node == this.blanksNode )
					{
						foundBlanks = true;
						blanksWereChecked = this.blanksNode.CheckedState == CheckState.Checked;
					}
					else if ( node != this.selectAllNode && CheckState.Checked != node.CheckedState )
						everythingElseIsUnchecked = false;
					
					// Checked and indeterminate nodes both contribute; indeterminate date nodes
					// contribute through their checked descendants.
					if ( node != this.selectAllNode && CheckState.Unchecked != node.CheckedState )
					{
						if ( node == this.blanksNode )
							newColumnFilter.FilterConditions.Add( new TreeFilterCondition( FilterComparisionOperator.Equals, BlanksClass.Value ) );
						else if ( node == this.errorsNode )
							newColumnFilter.FilterConditions.Add( new TreeDataErrorFilterCondition( true ) );
						else if ( node == this.nonErrorsNode )
							newColumnFilter.FilterConditions.Add( new TreeDataErrorFilterCondition( false ) );
						else if ( typeof( DateTime ) == dataType && node is DateTreeNode )
							ApplyTreeSelectionHelper((DateTreeNode)node, newColumnFilter);
						else
						{
							// A node whose Tag is a FilterCondition is added as it is; other
							// checked nodes are collected as plain values for the Equals or In
							// conditions below.
							FilterCondition filterCondition = node.Tag as FilterCondition;

							if ( null != filterCondition )
								newColumnFilter.FilterConditions.Add(filterCondition);
							else
								checkedValueNodes.Add(node);
						}
					}
				}

				// When Blanks is unchecked and every other non-Select-All root stays Checked
				// (everythingElseIsUnchecked remains true), the whole selection collapses to one
				// NonBlanks condition.
				if ( foundBlanks && !blanksWereChecked && everythingElseIsUnchecked )
				{
					newColumnFilter.ClearFilterConditions();
					newColumnFilter.FilterConditions.Add(new TreeFilterCondition(FilterComparisionOperator.Equals, NonBlanksClass.Value));
				}
				else
				{
					// IsAssignableFrom is true for string and for object columns, so both take the
					// comma-delimited text path.
					bool stringColumn = dataType.IsAssignableFrom(typeof(string));
					bool addsInFilter = checkedValueNodes.Count >= UseInOperatorThreshold;

					if (addsInFilter)
					{
						if (stringColumn)
						{
							//Creates a comma delimited string
							List<string> strList = new List<string>();
							foreach (UltraTreeNode treeItem in checkedValueNodes)
							{
								strList.Add(treeItem.Text);
							}

							// String columns get one In condition whose operand is the checked
							// nodes' texts joined into a comma-delimited list by ListParser; three
							// checked texts give one In condition with a three-item list.
							ListParser lp = ListParser.CreateDefault(',');
							string val = lp.ConstructList(strList, true);

							newColumnFilter.FilterConditions.Add(new TreeFilterCondition(FilterComparisionOperator.In, val));
						}
						else
						{
							List<object> vlist = new List<object>();
							foreach (UltraTreeNode treeItem in checkedValueNodes)
							{
								vlist.Add(treeItem.Tag);
							}

							// Other types wrap the checked nodes' Tag values, which PopulateTree
							// set to the cell data values, in an InOperand.
							InOperand inOp = new InOperand(vlist);

							newColumnFilter.FilterConditions.Add(new TreeFilterCondition(FilterComparisionOperator.In, inOp));
						}
					}
					else
					{
						// Below the threshold each value gets its own Equals condition; the Or
						// operator lets any of them match.
						foreach (UltraTreeNode item in checkedValueNodes)
						{
							newColumnFilter.FilterConditions.Add(new TreeFilterCondition(FilterComparisionOperator.Equals, item.Tag));
						}
					}
				}
				
				UltraGridFilterRow filterRow = Rows != null ? Rows.FilterRow : null;
				// The new filter replaces the old one through the grid helper, using the rows'
				// filter row when rows are still available.
				UltraGridFilterRow.ApplyNewFiltersHelper(oldFilter, newColumnFilter, filterRow, true, Rows);
			}
		}

		private static void ApplyTreeSelectionHelper(DateTreeNode dateNode, ColumnFilter newColumnFilter)
		{
			if ( null == dateNode )
				return;

			// A fully checked date node becomes one operand matching its whole period at its
			// hierarchy level, so its children are not added separately.
			if ( dateNode.CheckedState == System.Windows.Forms.CheckState.Checked )
			{
				DateHierarchyFilterOperand operand = new DateHierarchyFilterOperand( (DateTime)dateNode.Tag, dateNode.HierarchyLevel );
				newColumnFilter.FilterConditions.Add( new TreeFilterCondition( FilterComparisionOperator.Equals, operand ) );
			}
			else if ( System.Windows.Forms.CheckState.Indeterminate == dateNode.CheckedState && dateNode.HasNodes )
			{
				foreach ( UltraTreeNode childNode in dateNode.Nodes )
				{
					ApplyTreeSelectionHelper( childNode as DateTreeNode, newColumnFilter);
				}
			}
		}

		private void BuildCheckedLists( )
		{
			// Resets all derived state and classifies each existing condition as a special
			// operand, a tree condition, or a plain condition.
			ColumnFilter columnFilter = this.LastColumnFilter;
			if ( null == columnFilter )
				return;

			// showAllChecked starts true only when a filter exists and is cleared by any condition
			// the tree or a special operand can show; if it survives, a custom button is chosen
			// below.
			bool showAllChecked = columnFilter.FilterConditions.Count > 0;
			this.isTreeChecked = false;
			this.checkedDialogType = CustomFilterButtonType.None;
			this.CheckedSpecialOperands.Clear( );
			this.ExistingDateFilterOperands.Clear( );
			this.ExistingEqualsFilterConditionValues.Clear( );
			
			// Plain conditions tick tree values only for a single condition or an Or filter; an
			// And filter of several conditions cannot be shown as checked values.
			bool ticksConditionValues = columnFilter.FilterConditions.Count == 1 || FilterLogicalOperator.Or == columnFilter.LogicalOperator;
			List<FilterCondition> equalsConditionsList = new List<FilterCondition>( );

			foreach ( FilterCondition condition in columnFilter.FilterConditions )
			{
				SpecialFilterOperand specialOperand = condition.CompareValue as SpecialFilterOperand;

				// do not add in dropdown of filter operands which will be added later if there is a SpecialFilterOperand applied to conditions
				// there is a separate "tool" for these special filter conditions in the custom filter UI
				if ( null != specialOperand && FilterComparisionOperator.Equals == condition.ComparisionOperator )
				{
					showAllChecked = false;
					ticksConditionValues = false;

					if ( specialOperand is DateHierarchyFilterOperand )
					{
						DateHierarchyFilterOperand dateOperand = (DateHierarchyFilterOperand)specialOperand;
						isTreeChecked = true;
						// The key must match the one PopulateTree and PopulateTreeHelper compute
						// for a node at the same level, or the node will not start checked.
						string key = GetTreeFilterKey( dateOperand.Value, dateOperand.Level );

						if ( ! this.ExistingDateFilterOperands.ContainsKey( key ) )
							this.ExistingDateFilterOperands.Add( key, dateOperand.Level );
					}
					else
					{
						if ( !this.CheckedSpecialOperands.ContainsKey( specialOperand ) )
							this.CheckedSpecialOperands.Add( specialOperand, true );
					}
				}
				else
				{
					// Conditions created by the tree are recognized by their private types, so a
					// filter built from tree checks reopens as checks rather than a custom filter.
					if ( condition is TreeFilterCondition || condition is TreeDataErrorFilterCondition )
					{
						showAllChecked = false;
						isTreeChecked = true;

						// Only equals and in conditions contribute values to the ExistingEqualsFilterConditionValues list.
						object compareValue = condition.CompareValue ?? NullDictionaryKey;

						switch ( condition.ComparisionOperator )
						{
							// NotEquals conditions add no values but have already marked the
							// filter as tree-based.
							case FilterComparisionOperator.NotEquals:
								break;

							case FilterComparisionOperator.Equals:
								if ( !this.ExistingEqualsFilterConditionValues.ContainsKey( compareValue ) )
								{
									this.ExistingEqualsFilterConditionValues.Add( compareValue, true );
								}
								break;

							case FilterComparisionOperator.In:
							{
								// An InOperand supplies its values directly; otherwise the 
								// compare value is parsed as a list string.
								//
								IEnumerable<object> values = compareValue is InOperand
									? (IEnumerable<object>)((InOperand)compareValue).GetValues(condition)
									: ListParser.CreateDefault( ',' ).ParseList( compareValue.ToString(), true );

								foreach ( object val in values )
								{
									if ( !this.ExistingEqualsFilterConditionValues.ContainsKey( val ) )
									{
										this.ExistingEqualsFilterConditionValues.Add( val, true );
									}
								}
								break;
							}
						}
					}
					else if ( ticksConditionValues )
					{
						// Plain conditions are only collected here and examined after the loop,
						// once ticksConditionValues is final.
						equalsConditionsList.Add( condition );
					}
				}
			}

			if ( ticksConditionValues )
			{
				foreach ( FilterCondition condition in equalsConditionsList )
				{
                    // The exact type matters: base FilterCondition Equals conditions contribute
                    // their compare value, while other base-type operators are left for the custom
                    // button choice.
                    System.Type type = condition.GetType();
                    if( type == typeof( FilterCondition ) )
                    {
					    if ( FilterComparisionOperator.Equals == condition.ComparisionOperator )
					    {
						    showAllChecked = false;
						    this.isTreeChecked = true;
						    object compareValue = condition.CompareValue ?? NullDictionaryKey;
						    if ( !this.ExistingEqualsFilterConditionValues.ContainsKey( compareValue ) )
						    {
							    this.ExistingEqualsFilterConditionValues.Add( compareValue, true );
						    }
					    }
                    }
                    else if (type != typeof(DataErrorFilterCondition))
					{
						// Conditions of derived types are stored themselves so that the
						// corresponding items in the list can appear checked.
						// 
						showAllChecked = false;
						this.isTreeChecked = true;
						// Conditions of derived types other than DataErrorFilterCondition are
						// stored as keys themselves, so an item whose data value is that condition
						// object can start checked.
						object compareValue = condition;
						if ( !this.ExistingEqualsFilterConditionValues.ContainsKey( compareValue ) )
						{
							this.ExistingEqualsFilterConditionValues.Add( compareValue, true );
						}
					}
				}
			}

			// When only one initial condition is applied, 
			// check the appropriate custom filter button.
			if ( showAllChecked )
			{
				bool handled = false;

				// A single condition selects the button of the same operator; GreaterThan maps to
				// After and LessThan to Before, which the submenus use for Greater Than and Less
				// Than.
				if (columnFilter.FilterConditions.Count == 1)
				{
					FilterCondition condition = columnFilter.FilterConditions[0];

					switch (condition.ComparisionOperator)
					{

						case FilterComparisionOperator.GreaterThan:
						{
							if (Utilities.GetUnderlyingType(columnFilter.Column.DataType) == typeof(DateTime))
								this.checkedDialogType = CustomFilterButtonType.After;
							else
								this.checkedDialogType = CustomFilterButtonType.After;

							handled = true;
							break;
						}
						case FilterComparisionOperator.LessThan:
						{
							if (Utilities.GetUnderlyingType(columnFilter.Column.DataType) == typeof(DateTime))
								this.checkedDialogType = CustomFilterButtonType.Before;
							else
								this.checkedDialogType = CustomFilterButtonType.Before;

							handled = true;
							break;
						}

						case FilterComparisionOperator.Equals:
						case FilterComparisionOperator.NotEquals:
						case FilterComparisionOperator.LessThanOrEqualTo:
						case FilterComparisionOperator.GreaterThanOrEqualTo:
						case FilterComparisionOperator.StartsWith:
						case FilterComparisionOperator.EndsWith:
						case FilterComparisionOperator.Contains:
						case FilterComparisionOperator.DoesNotContain:
						{	
							// The operator is cast straight to the button type, relying on the two
							// enums sharing numeric values for these members.
							this.checkedDialogType = (CustomFilterButtonType)condition.ComparisionOperator;
							handled = true;
							break;
						}
					}
				}
				
				// Two And-combined conditions of GreaterThanOrEqualTo and LessThanOrEqualTo, in
				// either order, select Between.
				if ( columnFilter.FilterConditions.Count == 2 && FilterLogicalOperator.And == columnFilter.LogicalOperator )
				{
					FilterCondition firstCondition = columnFilter.FilterConditions[0];
					FilterCondition secondCondition = columnFilter.FilterConditions[1];

					if ( ( firstCondition.ComparisionOperator == FilterComparisionOperator.GreaterThanOrEqualTo  && 
						     secondCondition.ComparisionOperator == FilterComparisionOperator.LessThanOrEqualTo ) ||
						 ( firstCondition.ComparisionOperator == FilterComparisionOperator.LessThanOrEqualTo  && 
							secondCondition.ComparisionOperator == FilterComparisionOperator.GreaterThanOrEqualTo ))
					{	
						this.checkedDialogType = CustomFilterButtonType.Between;
						handled = true;
					}
				}

				// Don't just assume that all conditions that aren't handled above
				// indicate a custom filter. A condition could be something  besides
				// a custom filter, such as the Errors/No Errors conditions. So if the
				// current condition can't be represented by a button tool, then default
				// to the custom filter.
				if (!handled || !DoesButtonTypeMatchDataType(this.checkedDialogType, Utilities.GetUnderlyingType(columnFilter.Column.DataType)))
					this.checkedDialogType = CustomFilterButtonType.Custom;
			}
        }

		private FilterMenuTool BuildFilterSubmenu( System.Type dataType )
		{
			// Builds the Date, Number or Text submenu for the data type; for other types only a
			// Custom Filters submenu of special operands is built, or nothing when there are none.
			FilterMenuTool subMenu = null;
			FilterButtonTool buttonTool = null;
			bool addCustomFilterButton = false;

			// A copy is taken because BuildSpecialOperandListHelper removes each operand it
			// places, leaving only unplaced operands for the loop further down.
			List<SpecialFilterOperand> specialOperands = new List<SpecialFilterOperand>(SpecialFilterOperands.GetRegisteredOperands(dataType));

			if ( dataType == typeof( DateTime ) )
			{
				addCustomFilterButton = true;
				subMenu = new FilterMenuTool( "Date Filters", Shared.SR.GetString("FilterUIProvider_Menu_DateFilters") );

				buttonTool = new FilterCustomButtonTool("Equals", Shared.SR.GetString("UltraGridFilterUIProvider_EqualsOperand"), CustomFilterButtonType.Equals );
				buttonTool.IsFirstInGroup = true;
				if ( this.checkedDialogType == CustomFilterButtonType.Equals )
					buttonTool.Checked = true;

				subMenu.Tools.Add( buttonTool );
			
				buttonTool = new FilterCustomButtonTool("Before", Shared.SR.GetString("UltraGridFilterUIProvider_BeforeOperand"), CustomFilterButtonType.Before );
				buttonTool.IsFirstInGroup = true;
				if ( this.checkedDialogType == CustomFilterButtonType.Before )
					buttonTool.Checked = true;

				subMenu.Tools.Add( buttonTool );

				buttonTool = new FilterCustomButtonTool("After", Shared.SR.GetString("UltraGridFilterUIProvider_AfterOperand"), CustomFilterButtonType.After );
				if ( this.checkedDialogType == CustomFilterButtonType.After )
					buttonTool.Checked = true;

				subMenu.Tools.Add( buttonTool );

				buttonTool = new FilterCustomButtonTool("Between", Shared.SR.GetString("UltraGridFilterUIProvider_BetweenOperand"), CustomFilterButtonType.Between );
				if ( this.checkedDialogType == CustomFilterButtonType.Between )
					buttonTool.Checked = true;

				subMenu.Tools.Add( buttonTool );

				// Day, week, month, quarter, year and year-to-date operands go directly into the
				// Date Filters submenu, each group starting a new group.
				List<FilterOperandTool> specialDateOperands = this.BuildSpecialDateOperandList(specialOperands);

				// In some cases, we may disable an option object for a specific value list/data type. If
				// that is the case, the list will be empty after applying these filtering rules.
				if (specialDateOperands != null)
				{
					foreach (FilterOperandTool filterOperandTool in specialDateOperands)
					{
						if (this.CheckedSpecialOperands.ContainsKey(filterOperandTool.Operand))
							filterOperandTool.Checked = true;

						subMenu.Tools.Add(filterOperandTool);
					}
				}

				// In some cases, we may disable an option object for a specific value list/data type. If
				// that is the case, the list will be empty after applying these filtering rules.
				List<FilterOperandTool> specialDateOperandPeriods = this.BuildSpecialDateOperandPeriodList(specialOperands);
				
				// Quarter and month operands go into a nested period submenu, which is added only
				// when at least one of them is registered.
				if (specialDateOperandPeriods != null && specialDateOperandPeriods.Count > 0)
				{
					FilterMenuTool dateMenuTool = new FilterMenuTool("All Dates in the Period", Shared.SR.GetString("UltraGridFilterUIProvider_AllDatesInPeriod_Menu"));
					dateMenuTool.IsFirstInGroup = true;

					foreach (FilterOperandTool filterOperandTool in specialDateOperandPeriods)
					{
						dateMenuTool.Tools.Add(filterOperandTool);
					}

					subMenu.Tools.Add(dateMenuTool);
				}
			}
			else if ( Utilities.IsNumericType( dataType ) )
			{
				addCustomFilterButton = true;
				subMenu = new FilterMenuTool( "Number Filters", Shared.SR.GetString("FilterUIProvider_Menu_NumberFilters") );

				buttonTool = new FilterCustomButtonTool("Equals", Shared.SR.GetString("UltraGridFilterUIProvider_EqualsOperand"), CustomFilterButtonType.Equals );
				if ( this.checkedDialogType == CustomFilterButtonType.Equals )
					buttonTool.Checked = true;

				subMenu.Tools.Add( buttonTool );			
				
				buttonTool = new FilterCustomButtonTool("Does Not Equal", Shared.SR.GetString("UltraGridFilterUIProvider_DoesNotEqualOperand"), CustomFilterButtonType.DoesNotEqual );
				if (CustomFilterButtonType.DoesNotEqual == this.checkedDialogType)
					buttonTool.Checked = true;

				subMenu.Tools.Add( buttonTool );			
				
				buttonTool = new FilterCustomButtonTool("Greater Than", Shared.SR.GetString("UltraGridFilterUIProvider_GreaterThanOperand"), CustomFilterButtonType.After );
				buttonTool.IsFirstInGroup = true;
				if ( CustomFilterButtonType.After == this.checkedDialogType )
					buttonTool.Checked = true;

				subMenu.Tools.Add( buttonTool );			
				
				buttonTool = new FilterCustomButtonTool("Greater Than Or Equal To", Shared.SR.GetString("UltraGridFilterUIProvider_GreaterThanOrEqualToOperand"), CustomFilterButtonType.GreaterThanOrEqualTo );
				if (CustomFilterButtonType.GreaterThanOrEqualTo == this.checkedDialogType)
					buttonTool.Checked = true;

				subMenu.Tools.Add( buttonTool );			
				
				buttonTool = new FilterCustomButtonTool("Less Than", Shared.SR.GetString("UltraGridFilterUIProvider_LessThanOperand"), CustomFilterButtonType.Before );
				if (CustomFilterButtonType.Before == this.checkedDialogType)
					buttonTool.Checked = true;

				subMenu.Tools.Add( buttonTool );			
				
				buttonTool = new FilterCustomButtonTool("Less Than Or Equal To", Shared.SR.GetString("UltraGridFilterUIProvider_LessThanOrEqualToOperand"), CustomFilterButtonType.LessThanOrEqualTo );
				if (CustomFilterButtonType.LessThanOrEqualTo == this.checkedDialogType)
					buttonTool.Checked = true;

				subMenu.Tools.Add( buttonTool );			

				buttonTool = new FilterCustomButtonTool("Between", Shared.SR.GetString("UltraGridFilterUIProvider_BetweenOperand"), CustomFilterButtonType.Between );
				if ( this.checkedDialogType == CustomFilterButtonType.Between )
					buttonTool.Checked = true;

				subMenu.Tools.Add( buttonTool );			
			}
			else if ( dataType == typeof( string ) )
			{
				addCustomFilterButton = true;
				subMenu = new FilterMenuTool( "Text Filters", Shared.SR.GetString("FilterUIProvider_Menu_TextFilters") );
				
				buttonTool = new FilterCustomButtonTool("Equals", Shared.SR.GetString("UltraGridFilterUIProvider_EqualsOperand"), CustomFilterButtonType.Equals );
				if ( this.checkedDialogType == CustomFilterButtonType.Equals )
					buttonTool.Checked = true;

				subMenu.Tools.Add( buttonTool );			
				
				buttonTool = new FilterCustomButtonTool("Does Not Equal", Shared.SR.GetString("UltraGridFilterUIProvider_DoesNotEqualOperand"), CustomFilterButtonType.DoesNotEqual );
				if (CustomFilterButtonType.DoesNotEqual == this.checkedDialogType)
					buttonTool.Checked = true;

				subMenu.Tools.Add( buttonTool );			

				buttonTool = new FilterCustomButtonTool("Begins With", Shared.SR.GetString("UltraGridFilterUIProvider_BeginsWithOperand"), CustomFilterButtonType.BeginsWith );
				buttonTool.IsFirstInGroup = true;
				if ( this.checkedDialogType == CustomFilterButtonType.BeginsWith )
					buttonTool.Checked = true;

				subMenu.Tools.Add( buttonTool );			
				
				buttonTool = new FilterCustomButtonTool("Ends With", Shared.SR.GetString("UltraGridFilterUIProvider_EndsWithOperand"), CustomFilterButtonType.EndsWith );
				if (CustomFilterButtonType.EndsWith == this.checkedDialogType)
					buttonTool.Checked = true;

				subMenu.Tools.Add( buttonTool );			
				
				buttonTool = new FilterCustomButtonTool("Contains", Shared.SR.GetString("UltraGridFilterUIProvider_ContainsOperand"), CustomFilterButtonType.Contains );
				buttonTool.IsFirstInGroup = true;
				if ( this.checkedDialogType == CustomFilterButtonType.Contains )
					buttonTool.Checked = true;

				subMenu.Tools.Add( buttonTool );			
				
				buttonTool = new FilterCustomButtonTool("Does Not Contain", Shared.SR.GetString("UltraGridFilterUIProvider_DoesNotContainOperand"), CustomFilterButtonType.DoesNotContain );
				if (CustomFilterButtonType.DoesNotContain == this.checkedDialogType)
					buttonTool.Checked = true;

				subMenu.Tools.Add( buttonTool );			
			}

			// Adds every operand not already placed: for dates, those outside the fixed groups;
			// for other types, all registered operands.
			if (specialOperands != null && specialOperands.Count > 0)
			{
				if (subMenu == null)
					subMenu = new FilterMenuTool("Custom Filters", Shared.SR.GetString("FilterUIProvider_Menu_CustomFilters"));

				for (int i = 0; i < specialOperands.Count; i++)
				{
					SpecialFilterOperand specialFilterOperand = specialOperands[i];
					FilterOperandTool tool = new FilterOperandTool(specialFilterOperand.Name, specialFilterOperand.DisplayText, specialFilterOperand);

					if (this.CheckedSpecialOperands.ContainsKey(specialFilterOperand))
						tool.Checked = true;

					if (i == 0)
						tool.IsFirstInGroup = true;

					subMenu.Tools.Add(tool);
				}
			}

			// The Custom Filter button is added only for date, numeric and string columns, the
			// types whose submenus are built above.
			if (addCustomFilterButton && subMenu != null)
			{
				buttonTool = new FilterCustomButtonTool("Custom Filter", Shared.SR.GetString("UltraGridFilterUIProvider_CustomFilter"), CustomFilterButtonType.Custom );
				buttonTool.IsFirstInGroup = true;
				if (this.checkedDialogType == CustomFilterButtonType.Custom)
					buttonTool.Checked = true;

				subMenu.Tools.Add( buttonTool );
			}

			return subMenu;
		}

		// By structuring the code this way, we can immediately see what is displayed and in what order.
		private List<FilterOperandTool> BuildSpecialDateOperandList(List<SpecialFilterOperand> specialOperands)
		{
			// Returns null when the type has no registered special operands; the caller tests for
			// null.
			if (specialOperands == null || specialOperands.Count == 0)
				return null;

			List<FilterOperandTool> list = new List<FilterOperandTool>();

			// Add days
			SpecialFilterOperand[] days = new SpecialFilterOperand[] { 
				SpecialFilterOperands.Tomorrow,
				SpecialFilterOperands.Today,
				SpecialFilterOperands.Yesterday };
			
			// Each group adds only the operands registered for the type, in the order listed here.
			this.BuildSpecialOperandListHelper(list, specialOperands, days);

			// Add weeks
			SpecialFilterOperand[] weeks = new SpecialFilterOperand[] { 
				SpecialFilterOperands.NextWeek,
				SpecialFilterOperands.ThisWeek,
				SpecialFilterOperands.LastWeek };
			
			this.BuildSpecialOperandListHelper(list, specialOperands, weeks);

			// Add months
			SpecialFilterOperand[] months = new SpecialFilterOperand[] { 
				SpecialFilterOperands.NextMonth,
				SpecialFilterOperands.ThisMonth,
				SpecialFilterOperands.LastMonth };
			
			this.BuildSpecialOperandListHelper(list, specialOperands, months);

			// Add Quarters
			SpecialFilterOperand[] quarters = new SpecialFilterOperand[] { 
				SpecialFilterOperands.NextQuarter,
				SpecialFilterOperands.ThisQuarter,
				SpecialFilterOperands.LastQuarter };
			
			this.BuildSpecialOperandListHelper(list, specialOperands, quarters);

			// Add Years
			SpecialFilterOperand[] years = new SpecialFilterOperand[] { 
				SpecialFilterOperands.NextYear,
				SpecialFilterOperands.ThisYear,
				SpecialFilterOperands.LastYear };
			
			this.BuildSpecialOperandListHelper(list, specialOperands, years);

			// Add YearToDate
			SpecialFilterOperand[] yearToDate = new SpecialFilterOperand[] { 
				SpecialFilterOperands.YearToDate };
			
			this.BuildSpecialOperandListHelper(list, specialOperands, yearToDate);

			return list;
		}

		private List<FilterOperandTool> BuildSpecialDateOperandPeriodList(List<SpecialFilterOperand> specialOperands)
		{
			// Returns null for no registered operands; otherwise the list may still be empty,
			// which the caller checks with Count.
			if (specialOperands == null || specialOperands.Count == 0)
				return null;

			List<FilterOperandTool> list = new List<FilterOperandTool>();

			// Add quarters
			SpecialFilterOperand[] quarters = new SpecialFilterOperand[] { 
				SpecialFilterOperands.Quarter1,
				SpecialFilterOperands.Quarter2,
				SpecialFilterOperands.Quarter3,
				SpecialFilterOperands.Quarter4 };
			
			this.BuildSpecialOperandListHelper(list, specialOperands, quarters);

			// Add months
			SpecialFilterOperand[] months = new SpecialFilterOperand[] { 
				SpecialFilterOperands.January,
				SpecialFilterOperands.February,
				SpecialFilterOperands.March,
				SpecialFilterOperands.April,
				SpecialFilterOperands.May,
				SpecialFilterOperands.June,				
				SpecialFilterOperands.July,
				SpecialFilterOperands.August,
				SpecialFilterOperands.September,
				SpecialFilterOperands.October,
				SpecialFilterOperands.November,
				SpecialFilterOperands.December};
			
			this.BuildSpecialOperandListHelper(list, specialOperands, months);

			return list;
		}

		// By structuring the code this way, we can immediately see what is displayed and in what order.
		private void BuildSpecialOperandListHelper(List<FilterOperandTool>list, List<SpecialFilterOperand>specialOperands, SpecialFilterOperand[] group)
		{
			if (list == null || specialOperands == null || group == null)
				return;

			// Only the first operand found in each group starts a new group, so empty groups add
			// no separator.
			bool firstItem = false;
			
			foreach (SpecialFilterOperand specialOperand in group)
			{
				if (specialOperands.Contains(specialOperand))
				{
					FilterOperandTool tool = new FilterOperandTool(specialOperand.Name, specialOperand.DisplayText, specialOperand);

					if (!firstItem)
					{
						tool.IsFirstInGroup = true;
						firstItem = true;
					}

					if (this.CheckedSpecialOperands.ContainsKey(specialOperand))
						tool.Checked = true;
					
					list.Add(tool);
					// Removing the operand stops BuildFilterSubmenu's trailing loop from adding it
					// a second time.
					specialOperands.Remove(specialOperand);
				}
			}
		}

		private List<FilterTool> BuildToolList( System.Type dataType, ValueList cellValues )
		{
			// Builds the tool descriptions for one popup: first the checked-state analysis, then
			// the Before event, then Clear Filter, the type submenu and the tree, then the After
			// event.
			ColumnFilter columnFilter = this.LastColumnFilter;
			if ( null == columnFilter )
				return null;

			List<FilterTool> list = new List<FilterTool>( );

			// build the filter check boxes
			this.BuildCheckedLists();

            BeforeMenuPopulateEventArgs args = new BeforeMenuPopulateEventArgs(columnFilter, list);
			this.OnBeforeMenuPopulate( args );
			if (args.Handled)
				return list;

			FilterCustomButtonTool clearFilterTool = new FilterCustomButtonTool("Clear Filter", Shared.SR.GetString("FilterUIProvider_Menu_ClearFilter"), CustomFilterButtonType.ClearFilters);
			clearFilterTool.IsFirstInGroup = true;
			// When no filter is active, disable the 'reset' tool.
			// 
			clearFilterTool.Enabled = columnFilter.FilterConditions.Count > 0;

			list.Add( clearFilterTool );

			FilterMenuTool subMenu = this.BuildFilterSubmenu( dataType );
			
			if ( subMenu != null )
			{
				list.Add( subMenu );
			}
			// The tree tool is added for every column unless a BeforeMenuPopulate handler set
			// Handled.
			FilterTreeTool treeTool = new FilterTreeTool();
			treeTool.IsFirstInGroup = true;
			
			
			if ( this.isTreeChecked )
				treeTool.Checked = true; 

			list.Add( treeTool );

            AfterMenuPopulateEventArgs afterPopupEventArgs = new AfterMenuPopulateEventArgs(columnFilter, list);
			this.OnAfterMenuPopulate( afterPopupEventArgs );

			return list;
		}

		/// <summary>
		/// Disposes of any cached filter tools.
		/// </summary>
		private void DisposeCachedFilterTools()
		{
			if (null != this.lastShownFilters)
			{
				// Each cached tool is disposed, then the list is emptied so a second call disposes
				// nothing again.
				for (int i = this.lastShownFilters.Count - 1; i >= 0; i--)
				{
					lastShownFilters[i].Dispose();
				}

				this.lastShownFilters.Clear();
			}
		}

		private void DirtyButtonAreaElement()
		{
			System.Diagnostics.Debug.Assert( null != this.mainPopupTool, "the main popup tool has been disposed!" );
			// Only the Ok/Cancel area's child elements are redrawn, and only when it is part of
			// the main menu.
			if ( null != this.mainPopupTool && this.mainPopupTool.Tools.Exists( OK_CANCEL_KEY ) )
			{
				UIElement buttonArea = this.MainPopupTool.Tools[OK_CANCEL_KEY].UIElement;

				if (buttonArea != null)
					buttonArea.DirtyChildElements();
			}
		}

		private static bool DoesButtonTypeMatchDataType(CustomFilterButtonType buttonType, Type dataType)
		{
			// The custom type always matches any data type.
			// 
			if ( CustomFilterButtonType.Custom == buttonType )
				return true;

			if (dataType == typeof(string))
			{
				return CustomFilterButtonType.Equals == buttonType ||
					CustomFilterButtonType.DoesNotEqual == buttonType ||
					CustomFilterButtonType.BeginsWith == buttonType ||
					CustomFilterButtonType.EndsWith == buttonType ||
					CustomFilterButtonType.Contains == buttonType ||
					CustomFilterButtonType.DoesNotContain == buttonType;
			}
			else if (dataType == typeof(DateTime))
			{
				switch (buttonType)
				{
					case CustomFilterButtonType.Equals:
					case CustomFilterButtonType.Before:
					case CustomFilterButtonType.After:
					case CustomFilterButtonType.Between:
						return true;

					default:
						return false;
				}
			}
			else if (Utilities.IsNumericType(dataType))
			{
				return CustomFilterButtonType.Equals == buttonType ||
					CustomFilterButtonType.DoesNotEqual == buttonType ||
					CustomFilterButtonType.After == buttonType ||
					CustomFilterButtonType.GreaterThanOrEqualTo == buttonType ||
					CustomFilterButtonType.Before == buttonType ||
					CustomFilterButtonType.LessThanOrEqualTo == buttonType ||
					CustomFilterButtonType.Between == buttonType;
			}
			else
			{
				return false;
			}
		}

		private void EnsureCorrectActiveButton()
		{
			// Focus cannot stay on a disabled Ok button, so it moves to Cancel.
			if (ActionButtonType.Ok == this.ActiveButton && !this.isOkButtonEnabled)
			{
				this.ActiveButton = ActionButtonType.Cancel;
			}
			else if (ActionButtonType.Cancel == this.ActiveButton &&
				( !(this.ToolbarsManager.ActiveTool is FilterToolbarsManager.TBOkCancelButtonsTool)  
					|| (!this.MainPopupTool.IsOpen)))
			{
				if (this.isOkButtonEnabled)
					this.ActiveButton = ActionButtonType.Ok;
			}
		}

		internal static string GetTreeFilterKey(DateTime date, DateHierarchyLevel level)
		{
			// Builds unpadded keys: Year gives the year, Month gives year-month, Day
			// year-month-day, and so on; Flat includes down to milliseconds, and any other level
			// returns null.
			switch ( level )
			{
				case DateHierarchyLevel.Flat:
					return string.Format("{0}-{1}-{2} {3}:{4}:{5}:{6}", date.Year, date.Month, date.Day, date.Hour, date.Minute, date.Second, date.Millisecond);
				case DateHierarchyLevel.Year:
					return date.Year.ToString();
				case DateHierarchyLevel.Month:
					return string.Format("{0}-{1}", date.Year, date.Month);
				case DateHierarchyLevel.Day:
					return string.Format("{0}-{1}-{2}", date.Year, date.Month, date.Day);
				case DateHierarchyLevel.Hour:
					return string.Format("{0}-{1}-{2}-{3}", date.Year, date.Month, date.Day, date.Hour);
				case DateHierarchyLevel.Minute:
					return string.Format("{0}-{1}-{2} {3}:{4}", date.Year, date.Month, date.Day, date.Hour, date.Minute );
				case DateHierarchyLevel.Second:
					return string.Format("{0}-{1}-{2} {3}:{4}:{5}", date.Year, date.Month, date.Day, date.Hour, date.Minute, date.Second );
			}

			return null;
		}

		private DateHierarchyLevel GetResolvedDateHierarchyLevel( FilterTreeTool tree )
		{
			// A level set on the tree tool wins, then an explicit TreeSettings value, then Day.
			if ( DateHierarchyLevel.Default != tree.DateHierarchyLevel )
				return tree.DateHierarchyLevel;

			if ( null != this.treeSettings && this.treeSettings.ShouldSerializeDateHierarchyLevel() )
				return this.treeSettings.DateHierarchyLevel;

			return DateHierarchyLevel.Day;
		}

		/// <summary>
		/// Initializes the UI for the cascading filtering.
		/// </summary>
		/// <param name="treeTool">The containg tool for the tree.</param>
		/// <param name="cellValues">The cell values will appear in the tree.</param>
		/// <param name="dataType">The data type of the column being filtered.</param>
		private void PopulateTree( FilterTreeTool treeTool, ValueList cellValues, System.Type dataType )
		{
			// The prior guard value is restored in finally, because the blank-filter case sets the
			// guard for the whole fill.
			bool wasInitializingTree = this.isInitializingTree;

            UltraTree tree = this.Tree;

            // Events are disabled and painting suspended during the rebuild; the finally block
            // undoes both in reverse.
            tree.EventManager.SetEnabled(TreeEventIds.TextFilterClear, false);
            tree.EventManager.SetEnabled(TreeEventIds.AfterSelect, false);

            tree.BeginUpdate();
			try
			{
				this.Tree.ResetNodes();

				if ( null != cellValues )
				{
					bool isBlank = false;
					this.isSelectAllInitiallyChecked = false;

					List< UltraTreeNode > nodesToCheck = new List<UltraTreeNode>();

					DateHierarchyLevel resolvedDateHierarchy = this.GetResolvedDateHierarchyLevel( treeTool );

					// With no existing conditions of any kind, every node is checked directly and
					// the guard is set so no check handlers run for them.
					if (this.ExistingEqualsFilterConditionValues.Count == 0 &&
						this.ExistingDateFilterOperands.Count == 0 && 
						this.LastColumnFilter.FilterConditions.Count == 0)
					{
						isBlank = true;
						this.isSelectAllInitiallyChecked = true;
						this.isInitializingTree = true;
					}
				
					string filterErrorsText = FilterErrorsText;
					string filterNonErrorsText = FilterNonErrorsText;
					string filterAllText = FilterAllText;
					String filterBlanksText = FilterBlanksText;

					// matches the non blank case
					bool needsFilterNonBlanks = this.ExistingEqualsFilterConditionValues.Count == 1 && this.ExistingEqualsFilterConditionValues.ContainsKey( NonBlanksClass.Value );

					foreach ( ValueListItem item in cellValues.ValueListItems )
					{
						// Special items are identified by display text against the resource
						// strings, and their nodes are kept in the special node fields.
						if ( item is FilterValueListItem )
						{
							if ( item.DisplayText == filterAllText )
							{
								selectAllNode = this.Tree.Nodes.Add( null, filterAllText);
								if ( isBlank )
									selectAllNode.CheckedState = CheckState.Checked;
							}
							else if ( string.Equals( item.DisplayText, filterBlanksText )  )
							{
								blanksNode = this.Tree.Nodes.Add( null, filterBlanksText );
								if ( isBlank )
									blanksNode.CheckedState = CheckState.Checked;
								else if ( this.ExistingEqualsFilterConditionValues.ContainsKey( BlanksClass.Value ) || 
									this.ExistingEqualsFilterConditionValues.ContainsKey( NullDictionaryKey ) || 
									this.ExistingEqualsFilterConditionValues.ContainsKey( DBNull.Value ) ||
									this.ExistingEqualsFilterConditionValues.ContainsKey( string.Empty ) )
								{
									nodesToCheck.Add( blanksNode );
								}
							}
							else if ( item.DisplayText == filterErrorsText  )
							{
								this.errorsNode = this.Tree.Nodes.Add( null, filterErrorsText );
								if ( isBlank )
									this.errorsNode.CheckedState = CheckState.Checked;
								else if ( needsFilterNonBlanks || this.ExistingEqualsFilterConditionValues.ContainsKey( ErrorsClass.Value ) )
								{
									nodesToCheck.Add( this.errorsNode );
								}
							}
							else if ( item.DisplayText == filterNonErrorsText  )
							{
								this.nonErrorsNode = this.Tree.Nodes.Add( null, filterNonErrorsText );
								if ( isBlank )
									this.nonErrorsNode.CheckedState = CheckState.Checked;
								else if ( needsFilterNonBlanks || this.ExistingEqualsFilterConditionValues.ContainsKey( NonErrorsClass.Value ) )
								{
									nodesToCheck.Add( this.nonErrorsNode );
								}
							}
						}
						// Handle Date and DateTime specially to build a Date Time filter tree.
						//
						else if ( typeof( DateTime ) == dataType && item.DataValue is DateTime )
						{
							DateTime date = (DateTime)item.DataValue;

							// Flat because we don't need to populate tree levels from year down to date.
							if ( resolvedDateHierarchy == DateHierarchyLevel.Flat)
							{
								DateTreeNode node = new DateTreeNode( item.DisplayText, DateHierarchyLevel.Flat );
								node.Text = item.DisplayText;
								node.Tag = item.DataValue;
								
								if ( isBlank )
									node.CheckedState = CheckState.Checked;
								else
								{
									string key = GetTreeFilterKey( (DateTime)node.Tag, node.HierarchyLevel );
									if ( needsFilterNonBlanks || this.ExistingDateFilterOperands.ContainsKey( key ) )
										nodesToCheck.Add( node );
								}

								this.Tree.Nodes.Add( node );
							}
							else
							{
								// Hierarchical dates are merged into Year and lower nodes; all of
								// them are checked directly when the filter is blank or NonBlanks.
								this.PopulateTreeHelper( null, string.Empty, date, DateHierarchyLevel.Year, resolvedDateHierarchy, isBlank || needsFilterNonBlanks, ref nodesToCheck );
							}
						}
						else
						{
							Infragistics.Win.UltraWinTree.UltraTreeNode node = this.Tree.Nodes.Add( null, item.DisplayText );
							// The data value in Tag is what ApplyTreeSelection later puts into
							// Equals or In conditions.
							node.Tag = item.DataValue;
						
							if ( isBlank )
								node.CheckedState = CheckState.Checked;
							else if ( this.ExistingEqualsFilterConditionValues.Count > 0 )
							{
								if ( needsFilterNonBlanks || this.ExistingEqualsFilterConditionValues.ContainsKey( item.DataValue ) )
									nodesToCheck.Add( node );
							}
						}
					}

					// A custom-button or special-operand filter leaves every node unchecked;
					// returning here still runs the finally block.
					if ( CustomFilterButtonType.None != this.checkedDialogType || this.CheckedSpecialOperands.Count > 0 )
						return;

					if ( nodesToCheck.Count > 0 )
					{
						foreach( UltraTreeNode node in nodesToCheck )
						{
							// Pending checks are applied after all nodes exist, so child and
							// parent states can be synchronized across the finished tree.
							node.CheckedState = CheckState.Checked;
							SyncChildNodeCheckState( node );
							SyncParentNodeCheckState( node );
						}
					}

					this.SyncSelectAllNode( this.Tree );

					this.Tree.ActiveNode = null;
					// treeHasChanges is cleared after the programmatic checks so the initial state
					// does not count as a user edit in ApplyTreeSelection.
					this.treeHasChanges = false;
				}
			}
			finally
			{
				// Enables or disables Ok to match the new check states even when the fill ended
				// early.
				this.UpdateEnableOKButton( );
				this.isInitializingTree = wasInitializingTree;

				// Enable the tree events again.
                tree.EventManager.SetEnabled(TreeEventIds.TextFilterClear, true);
                tree.EventManager.SetEnabled(TreeEventIds.AfterSelect, true);

				// Scrolls back to the first node, since the tree instance is reused between
				// popups.
				if ( this.Tree.Nodes.Count > 0 )
					this.Tree.TopNode = this.Tree.Nodes[0];

                tree.EndUpdate();
			}
		}

		private void PopulateTreeHelper( UltraTreeNode parentNode, 
			string parentKey, DateTime date, DateHierarchyLevel currentLevel, 
			DateHierarchyLevel resolvedLevel, bool checkAll, 
			ref List< UltraTreeNode > nodesToCheck )
		{
			// Recurses from Year down one level at a time, stopping below the resolved level, and
			// reuses existing nodes by key so dates that share a year or month share one branch.
			if ( DateHierarchyLevel.Flat == resolvedLevel )
				return;

			string key = null;

			UltraTreeNode nodeToPopulate = null;

			switch ( currentLevel )
			{
				case DateHierarchyLevel.Flat:
					return;

				case DateHierarchyLevel.Year:
					
					if ( null != parentNode )
						return;

					// The year key is the year alone, because the top call passes an empty parent
					// key.
					key = parentKey + date.Year;

					if ( !this.Tree.Nodes.Exists( key ) )
					{
						nodeToPopulate = new UltraGridFilterUIProvider.DateTreeNode( key, DateHierarchyLevel.Year );
						nodeToPopulate.Text = date.Year.ToString( );
						nodeToPopulate.Tag = date;

						this.Tree.Nodes.Add( nodeToPopulate );
					}
					else
					{
						nodeToPopulate = this.Tree.Nodes[ key ];
					}

					this.PopulateTreeHelper( nodeToPopulate,
						key,
						date,
						DateHierarchyLevel.Month,
						resolvedLevel, checkAll, ref nodesToCheck );

					break;

				case DateHierarchyLevel.Month:
				
					if ( resolvedLevel == DateHierarchyLevel.Year )
						return;

					// Child keys append "_" and the component to the parent key; a March value in
					// year Y gives "Y_3", and its seventh day gives "Y_3_7".
					key = string.Format( "{0}_{1}", parentKey, date.Month );

					if ( !parentNode.Nodes.Exists( key ) )
					{
						nodeToPopulate = new UltraGridFilterUIProvider.DateTreeNode( key, DateHierarchyLevel.Month );
						// The month node shows the full month name formatted by the current
						// culture.
						nodeToPopulate.Text = date.ToString( "MMMM" );
						nodeToPopulate.Tag = date;

						parentNode.Nodes.Add( nodeToPopulate );
					}
					else
					{
						nodeToPopulate = parentNode.Nodes[ key ];
					}

					this.PopulateTreeHelper( nodeToPopulate,
						key,
						date,
						DateHierarchyLevel.Day,
						resolvedLevel, checkAll, ref nodesToCheck );

					break;

				case DateHierarchyLevel.Day:

					if ( resolvedLevel == DateHierarchyLevel.Year || 
						 resolvedLevel == DateHierarchyLevel.Month )
						return;

					key = string.Format( "{0}_{1}", parentKey, date.Day );

					if ( !parentNode.Nodes.Exists( key ) )
					{
						nodeToPopulate = new UltraGridFilterUIProvider.DateTreeNode( key, DateHierarchyLevel.Day );
						nodeToPopulate.Text = date.Day.ToString( );
						nodeToPopulate.Tag  = date;

						parentNode.Nodes.Add( nodeToPopulate );
					}
					else
					{
						nodeToPopulate = parentNode.Nodes[ key ];
					}

					this.PopulateTreeHelper( nodeToPopulate,
						key,
						date,
						DateHierarchyLevel.Hour,
						resolvedLevel, checkAll, ref nodesToCheck );

					break;

				case DateHierarchyLevel.Hour:

					if ( resolvedLevel == DateHierarchyLevel.Year || 
						resolvedLevel == DateHierarchyLevel.Month || 
						resolvedLevel == DateHierarchyLevel.Day )
						return;

					key = string.Format( "{0}_{1}", parentKey, date.Hour );

					if ( !parentNode.Nodes.Exists( key ) )
					{
						nodeToPopulate = new UltraGridFilterUIProvider.DateTreeNode( key, DateHierarchyLevel.Hour );
						nodeToPopulate.Text = date.Hour.ToString( );
						nodeToPopulate.Tag = date;
						
						parentNode.Nodes.Add( nodeToPopulate );
					}
					else
					{
						nodeToPopulate = parentNode.Nodes[ key ];
					}

					this.PopulateTreeHelper( nodeToPopulate,
						key,
						date,
						DateHierarchyLevel.Minute,
						resolvedLevel, checkAll, ref nodesToCheck );

					break;

				case DateHierarchyLevel.Minute:

					if ( resolvedLevel == DateHierarchyLevel.Year ||
						resolvedLevel == DateHierarchyLevel.Month ||
						resolvedLevel == DateHierarchyLevel.Day ||
						resolvedLevel == DateHierarchyLevel.Hour )
						return;

					key = string.Format( "{0}_{1}", parentKey, date.Minute );

					if ( !parentNode.Nodes.Exists( key ) )
					{
						nodeToPopulate = new UltraGridFilterUIProvider.DateTreeNode( key, DateHierarchyLevel.Minute );
						nodeToPopulate.Text = date.Minute.ToString( );
						nodeToPopulate.Tag = date;

						parentNode.Nodes.Add( nodeToPopulate );
					}
					else
					{
						nodeToPopulate = parentNode.Nodes[ key ];
					}

					this.PopulateTreeHelper( nodeToPopulate,
						key,
						date,
						DateHierarchyLevel.Second,
						resolvedLevel, checkAll, ref nodesToCheck );

					break;

				case DateHierarchyLevel.Second:

					if ( resolvedLevel == DateHierarchyLevel.Year ||
						resolvedLevel == DateHierarchyLevel.Month ||
						resolvedLevel == DateHierarchyLevel.Day ||
						resolvedLevel == DateHierarchyLevel.Hour ||
						resolvedLevel == DateHierarchyLevel.Minute )
						return;

					key = string.Format( "{0}_{1}", parentKey, date.Second );

					if ( !parentNode.Nodes.Exists( key ) )
					{
						nodeToPopulate = new UltraGridFilterUIProvider.DateTreeNode( key, DateHierarchyLevel.Second );
						nodeToPopulate.Text = date.Second.ToString( );
						nodeToPopulate.Tag = date;
						
						parentNode.Nodes.Add( nodeToPopulate );
					}
					else
					{
						nodeToPopulate = parentNode.Nodes[ key ];
					}
					break;

				default:
					return;
			}
			
			// Each visited node is checked directly in the check-all case; otherwise it is queued
			// when its key at its own level is in ExistingDateFilterOperands.
			if ( checkAll )
				nodeToPopulate.CheckedState = CheckState.Checked;
			else if ( this.ExistingDateFilterOperands.Count > 0 )
			{
				UltraGridFilterUIProvider.DateTreeNode dateNode = nodeToPopulate as DateTreeNode;
				if ( null != dateNode )
				{
					// The key comes from the date stored in Tag when the node was created, which
					// shares this node's year, month and so on down to its level.
					string filterKey = GetTreeFilterKey( (DateTime)dateNode.Tag, dateNode.HierarchyLevel );
					if ( this.ExistingDateFilterOperands.ContainsKey( filterKey ) )
						nodesToCheck.Add( dateNode );
				}
			}
		}

		private void RegisterTool( Infragistics.Win.UltraWinToolbars.ToolBase tool, PopupMenuTool parent, FilterTool filterTool )
		{
			if ( null == tool || null == parent || null == filterTool )
				return;
						
			// Caption, enabled state and appearances are copied to the tool's shared properties
			// before it is registered.
			tool.SharedProps.Caption = filterTool.DisplayText;
			tool.SharedProps.Enabled = filterTool.Enabled;

			if ( filterTool.HasAppearance )
				tool.SharedProps.AppearancesSmall.Appearance = filterTool.Appearance;

			if ( filterTool.HasHotTrackAppearance )
				tool.SharedProps.AppearancesSmall.HotTrackAppearance = filterTool.HotTrackAppearance;

			this.ToolbarsManager.Tools.Add( tool );
			// Tools are registered once in the manager and then added to the parent by key, which
			// creates the instance shown in that menu; IsFirstInGroup is set on that instance.
			Infragistics.Win.UltraWinToolbars.ToolBase newTool = parent.Tools.AddTool( tool.Key );
			
			if ( filterTool.IsFirstInGroup )
				newTool.InstanceProps.IsFirstInGroup = true;
		}

		#region ResolveButtonAppearance
		internal void ResolveButtonAppearance(UIElementButtonState buttonState, 
			ActionButtonType buttonType, 
			ref AppearanceData appearance, 
			ref AppearancePropFlags requestedProps, 
			UIRole buttonRole)
		{
			// MouseDown without MouseOver uses only the Normal layers below.
			bool pressed = (buttonState & UIElementButtonState.MouseDown) != 0;
			bool hotTracked = (buttonState & UIElementButtonState.MouseOver) != 0;

			// get the resolution order
			ResolutionOrderInfo resOrder = StyleUtils.GetResolutionOrder(this);

			UIRole buttonAreaRole = buttonRole;

			// State-specific layers are merged before the Normal layers; within each state the
			// role, the ButtonSettings appearance and the role again are applied in the order the
			// resolution order allows.
			if (pressed && hotTracked)
			{
				#region Pressed/HotTracked

				// these are the same priority, so need to handle them together
				if (resOrder.UseStyleBefore && buttonAreaRole != null)
					buttonAreaRole.ResolveAppearance(ref appearance, ref requestedProps, RoleState.HotTrackedPressed);

				switch(buttonType)
				{
					case ActionButtonType.Ok:
					{	
						if (this.ButtonSettings.HasOkPressedAppearance && resOrder.UseControlInfo)
							this.ButtonSettings.OkPressedAppearance.MergeData(ref appearance, ref requestedProps);

						break;
					}
					case ActionButtonType.Cancel:
					{
						if (this.ButtonSettings.HasCancelPressedAppearance && resOrder.UseControlInfo)
							this.ButtonSettings.CancelPressedAppearance.MergeData(ref appearance, ref requestedProps);

						break;
					}
				}

				if (resOrder.UseStyleAfter && buttonAreaRole != null)
					buttonAreaRole.ResolveAppearance(ref appearance, ref requestedProps, RoleState.HotTrackedPressed);

				#endregion // Pressed/HotTracked
			}
			else if (hotTracked)
			{
				#region HotTracked
				if (resOrder.UseStyleBefore && buttonAreaRole != null)
					buttonAreaRole.ResolveAppearance(ref appearance, ref requestedProps, RoleState.HotTracked);

				switch(buttonType)
				{
					case ActionButtonType.Ok:
					{	
						if (this.ButtonSettings.HasOkHotTrackAppearance && resOrder.UseControlInfo)
							this.ButtonSettings.OkHotTrackAppearance.MergeData(ref appearance, ref requestedProps);

						break;
					}
					case ActionButtonType.Cancel:
					{
						if (this.ButtonSettings.HasCancelHotTrackAppearance && resOrder.UseControlInfo)
							this.ButtonSettings.CancelHotTrackAppearance.MergeData(ref appearance, ref requestedProps);

						break;
					}
				}

				if (resOrder.UseStyleAfter && buttonAreaRole != null)
					buttonAreaRole.ResolveAppearance(ref appearance, ref requestedProps, RoleState.HotTracked);

				#endregion // HotTracked

			}


			if (resOrder.UseStyleBefore && buttonAreaRole != null)
				buttonAreaRole.ResolveAppearance(ref appearance, ref requestedProps, RoleState.Normal);

			switch (buttonType)
			{
				case ActionButtonType.Ok:
				{
					if (this.ButtonSettings.HasOkAppearance && resOrder.UseControlInfo)
						this.ButtonSettings.OkAppearance.MergeData(ref appearance, ref requestedProps);
					break;
				}
				case ActionButtonType.Cancel:
				{
					if (this.ButtonSettings.HasCancelAppearance && resOrder.UseControlInfo)
						this.ButtonSettings.CancelAppearance.MergeData(ref appearance, ref requestedProps);

					break;
				}
			}

			if (resOrder.UseStyleAfter && buttonAreaRole != null)
				buttonAreaRole.ResolveAppearance(ref appearance, ref requestedProps, RoleState.Normal);

			// Alignments still requested and not set default to centered text and left,
			// middle-aligned image, and are then removed from the requested flags.
			if (!appearance.HasPropertyBeenSet(AppearancePropFlags.TextHAlign) && (requestedProps & AppearancePropFlags.TextHAlign) != 0)
			{
				appearance.TextHAlign = Infragistics.Win.HAlign.Center;
				requestedProps &= ~AppearancePropFlags.TextHAlign;
			}

			if (!appearance.HasPropertyBeenSet(AppearancePropFlags.TextVAlign) && (requestedProps & AppearancePropFlags.TextVAlign) != 0)
			{
				appearance.TextVAlign = Infragistics.Win.VAlign.Middle;
				requestedProps &= ~AppearancePropFlags.TextVAlign;
			}

			if (!appearance.HasPropertyBeenSet(AppearancePropFlags.ImageHAlign) && (requestedProps & AppearancePropFlags.ImageHAlign) != 0)
			{
				appearance.ImageHAlign = Infragistics.Win.HAlign.Left;
				requestedProps &= ~AppearancePropFlags.ImageHAlign;
			}

			if (!appearance.HasPropertyBeenSet(AppearancePropFlags.ImageVAlign) && (requestedProps & AppearancePropFlags.ImageVAlign) != 0)
			{
				appearance.ImageVAlign = Infragistics.Win.VAlign.Middle;
				requestedProps &= ~AppearancePropFlags.ImageVAlign;
			}
		}
		#endregion //ResolveButtonAppearance

		private void ShowCustomFilterDialog(ColumnFilter filterToUse, CustomFilterButtonType buttonType)
		{
			ColumnFilter columnFilter = this.LastColumnFilter;
			if ( null == columnFilter )
				return;

            // On success, the edited conditions are copied into a fresh ColumnFilter that replaces
            // the current one through the grid helper.
            if (UltraGridBase.ShowCustomFilterDialogHelper(filterToUse, this.Rows) && filterToUse != columnFilter)
			{
				// Get rid of the old 'equals' filter condition for the column.
				ColumnFilter newColumnFilter = new ColumnFilter(filterToUse.Column, filterToUse.LogicalOperator);
                foreach (FilterCondition condition in filterToUse.FilterConditions)
                    newColumnFilter.FilterConditions.Add(condition);

                UltraGridFilterRow filterRow = Rows != null ? Rows.FilterRow : null;
				
				UltraGridFilterRow.ApplyNewFiltersHelper(columnFilter, newColumnFilter, filterRow, true, Rows);
			}
		}

		private static void SyncChildNodeCheckState( Infragistics.Win.UltraWinTree.UltraTreeNode parentNode )
		{
			// Copies the node's state to every descendant, depth first; leaf nodes return at once.
			if ( !parentNode.HasNodes )
				return;

			CheckState parentCheckedState = parentNode.CheckedState;

			foreach ( UltraTreeNode node in parentNode.Nodes )
			{
				node.CheckedState = parentCheckedState;
				SyncChildNodeCheckState( node );
			}
		}

		private static void SyncParentNodeCheckState( Infragistics.Win.UltraWinTree.UltraTreeNode childNode )
		{
			if ( null == childNode.Parent )
				return;

			bool inconsistent = false;

			CheckState childCheckState = childNode.CheckedState;

			// If any sibling differs from the child, every ancestor becomes Indeterminate;
			// otherwise the parent takes the child's state and the check repeats one level up.
			// Unchecking one of two checked siblings makes the parent and all its ancestors
			// Indeterminate.
			foreach ( UltraTreeNode node in childNode.ParentNodesCollection )
			{
				if ( node != childNode && node.CheckedState != childCheckState )
				{
					inconsistent = true;
					for ( UltraTreeNode parent = childNode.Parent; parent != null; parent = parent.Parent )
						parent.CheckedState = CheckState.Indeterminate;

					break;
				}
			}

			if ( !inconsistent )
			{
				UltraTreeNode parentNode = childNode.Parent;
				parentNode.CheckedState = childNode.CheckedState;
				SyncParentNodeCheckState( parentNode );
			}
		}

		private CheckState SyncSelectAllNode( Infragistics.Win.UltraWinTree.UltraTree tree )
		{
			if ( null == tree )
				return CheckState.Indeterminate;

			TreeNodesCollection nodes = tree.Nodes;

			// Without a Select All node or with no other roots, nothing changes and Indeterminate
			// is returned.
			if ( null == this.selectAllNode || !nodes.Contains(this.selectAllNode) || nodes.Count < 2 )
				return CheckState.Indeterminate;

			CheckState? checkState = null;

			// Other roots sharing the first state found are skipped; a second distinct state makes
			// Select All Indeterminate. At least one other root exists here, so checkState has a
			// value afterwards.
			foreach ( UltraTreeNode node in nodes )
			{
				if ( node == this.selectAllNode || node.CheckedState == checkState )
					continue;

				if ( null == checkState )
				{
					checkState = node.CheckedState;
				}
				else
				{
					checkState = CheckState.Indeterminate;
					break;
				}
			}

			this.selectAllNode.CheckedState = checkState.Value;
			return checkState.Value;
		}

		private void UpdateEnableOKButton( )
		{
			// The finally block makes sure the active button stays valid.
			//
			try
			{

				// With zero nodes Ok is disabled; with one node it follows whether that node is
				// checked.
				if ( this.Tree.Nodes.Count <= 1 )
				{
					this.isOkButtonEnabled = this.Tree.Nodes.Count == 1 ? this.Tree.Nodes[0].CheckedState == CheckState.Checked : false;
					return;
				}

				String filterAllText = FilterAllText;

				// Otherwise Ok is enabled as soon as any root is checked or indeterminate.
				foreach ( UltraTreeNode treeNode in this.Tree.Nodes )
				{
					if ( treeNode.Key == filterAllText && treeNode.CheckedState == CheckState.Checked && this.isSelectAllInitiallyChecked )
					{
						this.isOkButtonEnabled = true;
						return;
					}

					if ( CheckState.Unchecked != treeNode.CheckedState )
					{
						this.isOkButtonEnabled = true;
						return;
					}
				}

				this.isOkButtonEnabled = false;
			}
			finally
			{
				// Runs even after the early returns, so focus leaves a newly disabled Ok button.
				this.EnsureCorrectActiveButton();
			}
		}
		#endregion // Private Methods

		#region Public methods

		/// <summary>
		/// Close the popup.
		/// </summary>
		/// <param name="applyChanges">True to apply the changes in the popup.</param>
		public void Close(bool applyChanges)
		{
			// Does nothing when the popup is not open.
			if (this.mainPopupTool == null || !this.mainPopupTool.IsOpen)
				return;

			// Applying here is separate from OnAfterToolCloseup, which applies on close only when
			// the Ok/Cancel buttons are not shown.
			if (applyChanges)
				this.ApplyTreeSelection();

			this.MainPopupTool.ClosePopup();
		}

		/// <summary>
		/// Returns FilterCellEditor for a given column.
		/// </summary>
		/// <param name="column">column for which filter cell editor is being retrieved.</param>
		/// <returns>EmbeddableEditorBase instance displayed in the filter row.</returns>
		public EmbeddableEditorBase GetFilterCellEditor(UltraGridColumn column)
		{
			// Always just return the filter cell editor;
			// its value list is assigned at the time
			// the drop down is invoked
			//
			return this.FilterCellEditor;
		}

		/// <summary>
		/// Displays the popup.
		/// </summary>
		/// <param name="columnFilter">The column filter which will be modified.</param>
		/// <param name="rows">The rows collection band being used by the grid.</param>
		/// <param name="exclusionRect">The area that the popup will not hide.</param>
		/// <param name="values">Dataset containing the values from the column being filtered to build the cascaded filter tree.</param>
		public void Show(ColumnFilter columnFilter, RowsCollection rows, Rectangle exclusionRect, ValueList values)
		{
			// Shows the popup for one filter: clears old tools, records the filter and rows,
			// builds tools, then opens the menu under the given rectangle.
			if (columnFilter == null)
				throw new ArgumentNullException( "columnFilter", Shared.SR.GetString("FilterUIProvider_E_ColumnFilterNull") );

			// Calls while the popup is already open are ignored.
			if (this.MainPopupTool.IsOpen)
				return;

			// Clear the tools for the main popup. We need to do this
			// here in case the ColumnFilter has changed (the tools
			// may not even be the same)
			this.MainPopupTool.Tools.Clear();

			// Clear the tools in the toolbars manager as well. All the
			// old tools need to be removed before adding new tools.
			//
			this.ToolbarsManager.Tools.Clear( );

			this.currentListHasTree = false;

			this.treeHasChanges = false;

			// Stored before BuildToolList, which reads LastColumnFilter.
			this.lastColumnFilter = new WeakReference( columnFilter );
			
			if ( null != rows )
				this.rows = new WeakReference( rows );
			else
				this.rows = null;

			// Captured once so the close path behaves consistently even if settings change while
			// the popup is open.
			this.lastShowOkCancel = this.ShowOkCancelResolved;

			UltraGridColumn column = columnFilter.Column;
			Type dataType = Utilities.GetUnderlyingType( column.DataType );

			// Columns with a value list are treated as text for choosing the submenu and building
			// the tree.
			if ( UltraGridFilterUIProvider.DisplaysTextValues( column ) )
				dataType = typeof( string );
			
			this.lastShownFilters = this.BuildToolList( dataType, values );
           
			// Set the DockWithinContainer in the toolbars manager so the popup is displayed
			// within the app window's bounds instead of the screen's.
			// 
			this.ToolbarsManager.DockWithinContainer = this.LastColumnFilter.Column.Layout.Grid.FindForm(); 

			this.ToolbarsManager.Tools.Add( this.MainPopupTool );

			this.AddToolsToMenu( this.MainPopupTool, this.lastShownFilters, values, dataType );

			// Ensures focus does not start on a disabled Ok button.
			this.EnsureCorrectActiveButton();

			// Show the popup
			Infragistics.Win.UltraWinGrid.UltraGridBase grid = columnFilter.Column.Layout.Grid;
			
			// The menu opens below the excluded rectangle, left aligned, so the filter cell stays
			// visible.
			this.MainPopupTool.ShowPopup( new Point( exclusionRect.Right, exclusionRect.Bottom ), exclusionRect, DropDownPosition.BelowExcludedRectangleLeftAligned, grid, false, grid);

		}

		#endregion // Public methods

		#region Nested Classes

		/// <summary>
		/// Custom TreeNode which holds additional DateTime attribures.
		/// </summary>
		private class DateTreeNode : UltraTreeNode
		{
			DateHierarchyLevel level;

			/// <summary>
			/// Returns the DateHierarchyLevel for this node.
			/// </summary>
			public DateHierarchyLevel HierarchyLevel
			{
				get { return this.level; }
			}

			/// <summary>
			/// Constructs a new DateTreeNode
			/// </summary>
			/// <param name="key">The key of the node, or its text for a flat node.</param>
			/// <param name="level">The hierarchy level of the node.</param>
			public DateTreeNode( string key, DateHierarchyLevel level ) : base((string)null)
			{
				// Hierarchy-level nodes get the key so PopulateTreeHelper can find them with
				// Exists; Flat and other levels get it as text only, so they have no key and
				// duplicates are allowed.
				this.level = level;

				switch ( level )
				{
					case DateHierarchyLevel.Year:
					case DateHierarchyLevel.Month:
					case DateHierarchyLevel.Day:
					case DateHierarchyLevel.Hour:
					case DateHierarchyLevel.Minute:
					case DateHierarchyLevel.Second:
						this.Key = key;
						break;
					case DateHierarchyLevel.Flat:
						this.Text = key;
						break;
					default:
						this.Text = key;
						break;
				}
			}	
		}

		private class FilterDropDownEditorButton : Infragistics.Win.UltraWinEditors.DropDownEditorButtonBase
		{
			/// <summary>
			/// The button forwards drop-down and close-up requests to the owning provider.
			/// </summary>
			private UltraGridFilterUIProvider provider;

			public FilterDropDownEditorButton( UltraGridFilterUIProvider provider )
			{
				this.provider = provider;
			}

			public override object Clone()
			{
				UltraGridFilterUIProvider.FilterDropDownEditorButton clone = new  UltraGridFilterUIProvider.FilterDropDownEditorButton( this.provider );
				clone.InitializeFrom( this );
				return clone;
			}
			
			public override void CloseUp()
			{
				// Closing through the editor applies the tree selection.
				this.provider.Close(true);
			}

			protected override System.ComponentModel.Design.Serialization.InstanceDescriptor CreateInstanceDescriptor(System.ComponentModel.ITypeDescriptorContext context)
			{
				return null;
			}

			public override void DropDown()
			{
				bool cancel = false;

				// Fire the BeforeDropDown event for the filter cell editor
				this.provider.FilterCellEditor.FireBeforeDropDown( ref cancel );

				if ( cancel )
					return;

                // The popup is shown relative to the editor being dropped. We get
				// a reference to the editor's parent element (the cell element
				// which is an ancestor of the editor) and get the grid row and column
				// out of that.
				//
				EmbeddableUIElementBase elem = this.provider.FilterCellEditor.ElementBeingEdited;
				if ( null == elem || elem.Owner == null )
					return;

				UltraGridCell cell = elem.GetContext( typeof(UltraGridCell) ) as UltraGridCell;

				// The popup is only shown for filter-row cells of a grid that has a layout.
				if ( cell == null || !cell.IsFilterRowCell )
					return;

				UltraGridBase grid = cell.Column.Layout != null ? cell.Column.Layout.Grid : null;
				if ( grid == null )
					return;
					
				// We need to find out the rows and columns collections that this column belongs to.
				//
				ColumnFilter filter = null;
				UltraGridBand band = cell.Band;
				RowFilterMode filterMode = band.RowFilterModeResolved;
				
				// AllRowsInBand uses the band's filter for the column, SiblingRowsOnly the filter
				// of the row's parent collection; any other mode leaves no filter and nothing is
				// shown.
				if ( RowFilterMode.AllRowsInBand == filterMode )
					filter = band.ColumnFilters[ cell.Column ];
				else if ( RowFilterMode.SiblingRowsOnly == filterMode )
					filter = cell.Row.ParentCollection.ColumnFilters[ cell.Column ];

				if ( null == filter )
					return;

				// The cell values for the tree come from the editor owner's value list; without
				// one the popup is not shown.
				ValueList items = elem.Owner.GetValueList( elem.OwnerContext ) as ValueList;
				if ( items == null )
					return;

				RowsCollection rowsCollection = elem.GetContext( typeof(RowsCollection), true ) as RowsCollection;

				// The cell rectangle is converted to screen coordinates to exclude it from the
				// popup.
				Rectangle buttonRect = grid.RectangleToScreen( elem.DrawingRect );
				
				this.provider.Show( filter, rowsCollection, buttonRect, items );
			}

			public override bool IsDroppedDown
			{
				get
				{
					// Reads the provider's field directly so asking does not create the popup
					// tool.
					return this.provider.mainPopupTool != null && this.provider.mainPopupTool.IsOpen;
				}
			}
        }

		private class FilterEditor : Infragistics.Win.EditorWithText
		{
			private UltraGridFilterUIProvider provider;

			public FilterEditor( UltraGridFilterUIProvider provider )
			{
				this.provider = provider;

				// The drop-down button is the first right button, which DoDropDown relies on.
				this.ButtonsRight.Add( new FilterDropDownEditorButton( provider ) );
			}

			internal bool IsExitingEditModeInternal
			{
				get
				{
					return this.IsExitingEditMode;
				}
			}

			protected override void DoCloseUp()
			{
				// Closing the editor's drop-down applies the tree selection, the same as
				// FilterDropDownEditorButton.CloseUp.
				this.provider.Close(true);
			}

			protected override bool DoDropDown()
			{
				FilterDropDownEditorButton dropButton = (FilterDropDownEditorButton)this.ButtonsRight[0];
				dropButton.DropDown();

				// Reports whether the popup actually opened, since DropDown can return early
				// without showing it.
				return this.provider.IsShown;
			}
			
			public override bool SupportsDropDown 
			{ 
				get 
				{ 
					return true;
				} 
			}
			

			public void FireBeforeDropDown( ref bool cancel )
			{
				this.OnBeforeDropDown( ref cancel );
			}
        }
		
		internal class FilterToolbarsManager : Infragistics.Win.UltraWinToolbars.UltraToolbarsManager
		{
			#region Class Members

			private UltraGridFilterUIProvider provider;

			/// <summary>
			/// Set by Escape and cleared on every drop-down; when set, closing the main popup does
			/// not apply the tree selection.
			/// </summary>
			private bool processedEscapeKey;
			/// <summary>
			/// Remembered by OnAfterToolDeactivate so OnAfterToolActivate knows where keyboard
			/// focus came from.
			/// </summary>
			private ToolBase lastDeactivatedTool;

			#endregion //Class Members

			#region Constructors

			public FilterToolbarsManager(UltraGridFilterUIProvider provider)
				: base( )
			{
				this.provider = provider;
			}


			#endregion //Constructors

			#region Base Overrides

			protected override ComponentRole CreateComponentRole()
			{
				return new FilterToolbarsManagerComponentRole(this, this.provider);
			}

			protected override bool IsFormActive
			{
				get
				{
					// The manager behaves as if its form were active only while the main popup is
					// open.
					return this.provider.mainPopupTool != null && this.provider.mainPopupTool.IsOpen;
				}
			}

			protected override bool ShouldCreateDockingAreas
			{
				get
				{
					// The manager only hosts popup menus, so no docking areas are created.
					return false;
				}
			}

			#endregion //Base Overrides

			#region OnXXX Methods

			#region OnAfterToolActivate

			protected override void OnAfterToolActivate( Infragistics.Win.UltraWinToolbars.ToolEventArgs e)
			{
				// The active button state needs to be changed when navigating
				// from the preceding tools to the button area.
				//
				base.OnAfterToolActivate(e);

				if (!this.provider.MainPopupTool.IsOpen)
					return;

				ToolBase newTool = e.Tool;
				ToolBase oldTool = this.lastDeactivatedTool;

				// Moving into the button area from a sibling tool by keyboard is inspected; mouse
				// moves leave the focused button unchanged.
				if (oldTool != null && 
					newTool is FilterToolbarsManager.TBOkCancelButtonsTool &&
					oldTool.ParentCollection == newTool.ParentCollection)
				{
					if ((oldTool is TBFilterButtonTool && 
							((TBFilterButtonTool)oldTool).IsProcessingNavigationKey) || 
							(oldTool is TBFilterMenuTool && 
							 ((TBFilterMenuTool)oldTool).IsProcessingNavigationKey) ||
							 (oldTool is TBFilterControlContainerTool && 
							 ((TBFilterControlContainerTool)oldTool).IsProcessingNavigationKey))
					{
						int oldToolIndex = oldTool.Index;

						// Leaving the first tool, or the first enabled tool, means navigation
						// wrapped upward past the top, so focus lands on Cancel.
						if (0 == oldToolIndex)
						{
							this.provider.ActiveButton = ActionButtonType.Cancel;
							return;
						}

						ToolsCollectionBase tools = newTool.ParentCollection;
						bool noEnabledToolBeforeOldTool = true;

						for (int i = oldToolIndex - 1; i >= 0; i--)
						{
							if (tools[i].EnabledResolved)
							{
								noEnabledToolBeforeOldTool = false;
								break;
							}
						}

						if (noEnabledToolBeforeOldTool)
							this.provider.ActiveButton = ActionButtonType.Cancel;
					}
				}
			}
			#endregion //OnAfterToolActivate

			#region OnAfterToolCloseup

			protected override void OnAfterToolCloseup( ToolDropdownEventArgs e )
			{
				base.OnAfterToolCloseup( e );

				// When the main menu closes, the tree selection is applied only if Escape was not
				// pressed and no Ok/Cancel buttons were shown; the editor's drop-down is closed
				// and cached tools are released.
				if ( e.Tool.Key == UltraGridFilterUIProvider.MAINMENU_KEY )
				{
					if ( !this.processedEscapeKey && !this.provider.lastShowOkCancel )
						this.provider.ApplyTreeSelection();

					if ( null != this.provider.filterCellEditor && this.provider.filterCellEditor.IsDroppedDown )
						this.provider.filterCellEditor.CloseUp();

					this.provider.OnAfterCloseUp();
				}

				PopupMenuTool tool = e.Tool as PopupMenuTool;
				// The shared tree is detached from any closing popup that hosts it, whether that
				// is the main menu or a submenu.
				if ( null != tool && null != this.provider.tree )
				{
					for ( int i = 0; i < tool.Tools.Count; i++ )
					{
						// Some of our contained tools may be the tree tool so
						// we shouldn't just clear the parent of the main popup menu
						//
						if ( tool.Tools[ i ].Control == this.provider.tree )
							this.provider.tree.Parent = null;
					}
				}
			}

			#endregion //OnAfterToolCloseup

			#region OnAfterToolDeactivate

			protected override void OnAfterToolDeactivate( Infragistics.Win.UltraWinToolbars.ToolEventArgs e )
			{
				base.OnAfterToolDeactivate( e );

				// Leaving the button area resets the active button.
				//
				if (this.provider.MainPopupTool.IsOpen && e.Tool is TBOkCancelButtonsTool)
					this.provider.ActiveButton = ActionButtonType.Ok;

				this.lastDeactivatedTool = e.Tool;
			}

			#endregion //OnAfterToolDeactivate

			#region OnAfterToolDropdown

			protected override void OnAfterToolDropdown( ToolDropdownEventArgs e )
			{
				base.OnAfterToolDropdown( e );

				// Cleared so an Escape from a previous opening does not block applying on this
				// close.
				this.processedEscapeKey = false;

				if (e.Tool.Key == MAINMENU_KEY)
				{
					PopupMenuTool popupTool = e.Tool as PopupMenuTool;
	
					if (null != popupTool && popupTool.Tools.Exists( OK_CANCEL_KEY ))
					{
						// Activate the button area when the Ok and Cancel buttons are visible.
						// 
						TBOkCancelButtonsTool okCancelTool = popupTool.Tools[OK_CANCEL_KEY] as TBOkCancelButtonsTool;

						if (null != okCancelTool)
						{
							// Focus starts in the button area; the initial-activation flag changes
							// how the first Up and Down keys behave there.
							okCancelTool.IsInitialActivation = true;
							okCancelTool.BringIntoView();
							okCancelTool.IsActiveTool = true;
						}
					}
				}
			}
			#endregion //OnAfterToolDropdown

			#region OnBeforeToolActivate

			protected override void OnBeforeToolActivate(Infragistics.Win.UltraWinToolbars.CancelableToolEventArgs e)
			{
				base.OnBeforeToolActivate(e);

				if (e.Cancel || !this.provider.MainPopupTool.IsOpen)
					return;

				TBOkCancelButtonsTool okCancelTool = e.Tool as TBOkCancelButtonsTool;

				if (okCancelTool != null)
				{
					// Entering the button area from the tool directly above selects Ok; entering
					// from any other tool in the same menu selects Cancel.
					ToolBase prevActiveTool = this.ActiveTool;

					if (prevActiveTool != null && prevActiveTool.ParentCollection == okCancelTool.ParentCollection)
					{
						if (prevActiveTool.Index == okCancelTool.Index - 1)
						{
							this.provider.ActiveButton = ActionButtonType.Ok;
							return;
						}

						this.provider.ActiveButton = ActionButtonType.Cancel;
					}
				}
			}

			#endregion //OnBeforeToolActivate

			#region OnProcessEscapeKey

			protected override void OnProcessEscapeKey()
			{
				// Only remembers that Escape was pressed; OnAfterToolCloseup uses it when the main
				// popup closes.
				this.processedEscapeKey = true;
			}

			#endregion //OnProcessEscapeKey

			#endregion //OnXXX Methods

            #region FilterToolbarsManagerComponentRole

            private class FilterToolbarsManagerComponentRole : Infragistics.Win.UltraWinToolbars.UltraToolbarsManagerRole
            {
                private UltraGridFilterUIProvider provider;

                public FilterToolbarsManagerComponentRole(Infragistics.Win.UltraWinToolbars.UltraToolbarsManager manager, UltraGridFilterUIProvider provider)
                    : base(manager)
                {
                    this.provider = provider;
                }

                protected override ISynchronizeInvoke SynchronizingObject
                {
                    get
                    {
                        // Uses the provider role's synchronizing object so both components marshal
                        // through the same object.
                        UltraGridFilterUIProvider.UltraGridFilterUIProviderRole role = this.provider.ComponentRole as UltraGridFilterUIProvider.UltraGridFilterUIProviderRole;

                        return role != null ? role.SynchronizingObjectInternal : null;
                    }
                }
            }

            #endregion // FilterToolbarsManagerComponentRole

            #region Embedded Tools

            // A special tool that is embedded in the popup so that
            // navigation can be forwarded to the popup efficiently.
            //
            internal class TBOkCancelButtonsTool : ToolBase
            {
                #region Class Members

                /// <summary>
                /// Minimum size of the Ok/Cancel area, enforced by AdjustMenuItemSize.
                /// </summary>
                private const int BUTTON_AREA_HEIGHT = 35;
                private const int BUTTON_AREA_WIDTH = 250;

                private UltraGridFilterUIProvider provider;
                /// <summary>
                /// True from the activation in OnAfterToolDropdown until the area is deactivated.
                /// </summary>
                private bool isInitialActivation;

                #endregion //Class Members

                #region Constructor

                public TBOkCancelButtonsTool(UltraGridFilterUIProvider provider, string key) :
                    base(key)
                {
                    this.provider = provider;
                }

                internal bool IsInitialActivation
                {
                    get { return this.isInitialActivation; }
                    set { this.isInitialActivation = value; }
                }

                #endregion //Constructor

                #region Base Implementations

                #region AdjustMenuItemSize

                // Ensure that we have a minimum width/height for this area
                protected override void AdjustMenuItemSize(ref System.Drawing.Size size)
                {
                    // Each dimension is raised to its minimum separately: 200 by 20 becomes 250 by
                    // 35, and 300 by 20 becomes 300 by 35.
                    if (size.Height < BUTTON_AREA_HEIGHT || size.Width < BUTTON_AREA_WIDTH)
                        size = new Size(Math.Max(BUTTON_AREA_WIDTH, size.Width), Math.Max(size.Height, BUTTON_AREA_HEIGHT));
                }

                #endregion //AdjustMenuItemSize	
    
                #region Clone

                protected override ToolBase Clone(bool cloneNewInstance)
                {
                    TBOkCancelButtonsTool newTool = new TBOkCancelButtonsTool(this.provider, this.Key);

                    newTool.InitializeFrom(this, cloneNewInstance);

                    return newTool;
                }

                #endregion //Clone	
                
                #region DefaultAccessibleRole

                protected override AccessibleRole DefaultAccessibleRole
                {
                    get { return AccessibleRole.Grouping; }
                }
                #endregion //DefaultAccessibleRole	
    
                #region DefaultAction

                protected override string DefaultAction
                {
                    get { return null; }
                }
                #endregion //DefaultAction	
    
                #region DrawAsActive

                protected override bool DrawAsActive
                {
                    get 
                    {
                        return false;
                    }
                }
                #endregion //DrawAsActive	

                #region GetMenuUIElement

                protected override UIElement GetMenuUIElement(
                    Infragistics.Win.UltraWinToolbars.ToolBase tool, UIElement parentElement, object menuItemContext)
                {
                    return new ActionButtonAreaUIElement(this.provider, parentElement, menuItemContext);
                }
                #endregion //GetMenuUIElement	
    
                #region GetMenuUIElementType

                protected override Type GetMenuUIElementType()
                {
                    return typeof(ActionButtonAreaUIElement);
                }
                #endregion //GetMenuUIElementType		
    
                #region GetToolbarUIElementType

                protected override Type GetToolbarUIElementType()
                {
                    return null;
                }
                #endregion //GetToolbarUIElementType	
    
                #region OnDeactivate

                protected override void OnDeactivate()
                {
                    base.OnDeactivate();

                    this.isInitialActivation = false;
                }
                #endregion OnDeactivate	
    
                #region PreProcessNavigationKey

                protected override bool PreProcessNavigationKey(Keys keyCode)
                {
                    if (this.IsActiveTool)
                    {
                        // Tab and Right act as Down, Shift+Tab and Left as Up, so every navigation
                        // key moves through the two buttons and then out of the area.
                        if (Keys.Tab == keyCode)
                        {
                            if ((Control.ModifierKeys & Keys.Shift) == Keys.Shift)
                                keyCode = Keys.Up;
                            else
                                keyCode = Keys.Down;
                        }
                        else if (Keys.Left == keyCode)
                            keyCode = Keys.Up;
                        else if (Keys.Right == keyCode)
                            keyCode = Keys.Down;

                        switch (this.provider.ActiveButton)
                        {
                            case ActionButtonType.Ok:
                                // From Ok, Down moves to Cancel unless this is the first key after
                                // the popup opened; Return closes and applies only when Ok is
                                // enabled.
                                if (Keys.Down == keyCode && !this.isInitialActivation )
                                {
                                    this.provider.ActiveButton = ActionButtonType.Cancel;
                                    return true;
                                }
                                else if (Keys.Return == keyCode)
                                {
                                    if (this.provider.IsOkButtonEnabled)
                                        this.provider.Close(true);

                                    return true;
                                }
                                else 
                                {
                                    // Up on the first key after opening selects Cancel and then
                                    // falls through to the navigation below.
                                    if ( this.isInitialActivation && Keys.Up == keyCode )
                                    {
                                        this.provider.ActiveButton = ActionButtonType.Cancel;
                                    }
                                }
                                break;
                            
                            case ActionButtonType.Cancel:
                                // From Cancel, Up returns to Ok only when Ok is enabled; Return
                                // closes without applying.
                                if (Keys.Up == keyCode && this.provider.IsOkButtonEnabled)
                                {
                                    this.provider.ActiveButton = ActionButtonType.Ok;
                                    return true;
                                }
                                else if (Keys.Return == keyCode)
                                {
                                    this.provider.Close(false);
                                    return true;
                                }
                                break;
                        }
						
                        // Leaving the area: Up moves to the nearest enabled tool above, Down wraps
                        // to the first enabled tool from the top.
                        if (this.Index > 0)
                        {
                            ToolBase newTool = null;

                            if (Keys.Up == keyCode)
                            {
                                int index = this.Index - 1;
                                newTool = this.ParentCollection[index];

                                // Walks upward past disabled tools, stopping at index 0 even if
                                // that tool is disabled.
                                while (!newTool.EnabledResolved && index > 0)
                                    newTool = this.ParentCollection[--index];
                            }
                            else if (Keys.Down == keyCode)
                            {
                                int index = 0;
                                newTool = this.ParentCollection[index];

                                // Walks down from the top, stopping at this tool's index at the
                                // latest.
                                while (!newTool.EnabledResolved && index < this.Index)
                                    newTool = this.ParentCollection[++index];
                            }

                            // Only an enabled target receives focus; otherwise false lets the base
                            // class handle the key.
                            if (null != newTool && newTool.EnabledResolved)
                            {
                                newTool.BringIntoView();
                                newTool.IsActiveTool = true;
                                return true;
                            }

                        }
                    }

                    return false;
                }
                #endregion //PreProcessNavigationKey
    
                #region UIRoleOnMenus

                public override UIRole UIRoleOnMenus
                {
                    get
                    {
                        // The button area's appearance comes from the provider's filter action
                        // button-area role.
                        return StyleUtils.GetRole(this.provider, StyleUtils.Role.FilterProviderActionButtonArea);
                    }
                }

				#endregion //UIRoleOnMenus

				#region UIRoleOnRibbonGroups

				public override UIRole UIRoleOnRibbonGroups
				{
					get { return null; }
				} 

				#endregion //UIRoleOnRibbonGroups

				#region UIRoleOnToolbars

				public override UIRole UIRoleOnToolbars
				{
					get { return null; }
				} 

				#endregion //UIRoleOnToolbars

				#endregion // Base Implementations

			}

			internal class TBFilterButtonTool : StateButtonTool
			{
				private bool isProcessingNavigationKey;
				private FilterButtonTool filterButtonTool;

				public TBFilterButtonTool(string key, FilterButtonTool filterButtonTool ) :
					base(key)
				{
					// A toolbar button always has its FilterButtonTool; OnTBButtonToolClick reads
					// it to decide the action.
					if ( null == filterButtonTool )
						throw new ArgumentException();

					this.filterButtonTool = filterButtonTool;
				}

				public FilterButtonTool FilterButtonTool
				{
					get { return this.filterButtonTool; }
				}

				public bool IsProcessingNavigationKey
				{
					get { return this.isProcessingNavigationKey; }
				}

				protected override ToolBase Clone(bool cloneNewInstance)
				{
					TBFilterButtonTool newTool = new TBFilterButtonTool(this.Key, this.filterButtonTool );
					newTool.InitializeFrom(this, cloneNewInstance);
					return newTool;
				}
				protected override void PostProcessNavigationKey(Keys keyCode)
				{
					this.isProcessingNavigationKey = false;

					base.PostProcessNavigationKey(keyCode);
				}

				protected override bool PreProcessNavigationKey(Keys keyCode)
				{
					// The flag is true only during key navigation, which lets OnAfterToolActivate
					// distinguish keyboard moves from mouse moves.
					this.isProcessingNavigationKey = true;

					return base.PreProcessNavigationKey(keyCode);
				}
			}

            internal class TBFilterControlContainerTool : ControlContainerTool
            {
                private bool isChecked;
                private bool isProcessingNavigationKey;

                public TBFilterControlContainerTool(string key) :
                    base(key) { }

                public bool IsChecked
                {
                    get { return this.isChecked; }
                    set { this.isChecked = value; }
                }

                public bool IsProcessingNavigationKey
                {
                    get { return this.isProcessingNavigationKey; }
                    set { this.isProcessingNavigationKey = value; }
                }

                protected override ToolBase Clone(bool cloneNewInstance)
                {
                    TBFilterControlContainerTool newTool = new TBFilterControlContainerTool(this.Key);

                    newTool.InitializeFrom(this, cloneNewInstance);

                    // The checked flag is not part of InitializeFrom, so it is copied by hand.
                    newTool.IsChecked = this.IsChecked;

                    // The clone's control is cast to FilterTree and given this tool's container,
                    // so the tree keeps pointing at the container it was hosted in.
                    FilterTree otherTree = (FilterTree)newTool.Control;
                    otherTree.ControlContainer = ((FilterTree)this.Control).ControlContainer;

                    return newTool;
                }

                protected override bool IsPressed
                {
                    get
                    {
                        // The tree item is drawn pressed when the current filter is shown through
                        // tree checks.
                        return IsChecked;
                    }
                }

                protected override bool IsVisibleOnMenus
                {
                    get
                    {
                        return true;
                    }
                }

                protected override void PostProcessNavigationKey(Keys keyCode)
                {
                    this.isProcessingNavigationKey = false;

                    base.PostProcessNavigationKey(keyCode);
                }

                protected override bool PreProcessNavigationKey(Keys keyCode)
                {
                    this.isProcessingNavigationKey = true;

                    return base.PreProcessNavigationKey(keyCode);
                }

                
            }

            internal class TBFilterMenuTool : PopupMenuTool
            {
                private bool isProcessingNavigationKey;

                public TBFilterMenuTool(string key)
                    : base(key) { }

                public bool IsProcessingNavigationKey
                {
                    get { return this.isProcessingNavigationKey; }
                }

                protected override ToolBase Clone(bool cloneNewInstance)
                {
                    TBFilterMenuTool newTool = new TBFilterMenuTool(this.Key);

                    newTool.InitializeFrom(this, cloneNewInstance);

                    return newTool;
                }
                
                protected override bool DisplayAsPressedWhenAnyChildMenuItemIsPressed
                {
                    get
                    {
                        // A submenu appears pressed when any of its items is checked.
                        return true;
                    }
                }

                protected override void PostProcessNavigationKey(Keys keyCode)
                {
                    this.isProcessingNavigationKey = false;

                    base.PostProcessNavigationKey(keyCode);
                }

                protected override bool PreProcessNavigationKey(Keys keyCode)
                {
                    this.isProcessingNavigationKey = true;

                    return base.PreProcessNavigationKey(keyCode);
                }
            }

            #endregion // Embedded Tools
		}

		internal class FilterTree : Infragistics.Win.UltraWinTree.UltraTree
		{
			private UltraGridFilterUIProvider.FilterToolbarsManager.TBFilterControlContainerTool controlContainer;

			public UltraGridFilterUIProvider.FilterToolbarsManager.TBFilterControlContainerTool ControlContainer
			{
				get
				{
					// Menus hold instances of the registered tool, so the first instance is
					// returned when one exists; it is the tool whose manager and sibling
					// collection are current.
					if ( this.controlContainer != null && this.controlContainer.SharedProps.ToolInstances.Count > 0 )
						return this.controlContainer.SharedProps.ToolInstances[0] as UltraGridFilterUIProvider.FilterToolbarsManager.TBFilterControlContainerTool;

					return this.controlContainer;
				}
				set
				{
					this.controlContainer = value;
				}
			}

			#region GetIndexOfTreeContainer
			private static int GetIndexOfTreeContainer(ToolsCollectionBase tools)
			{
				if (null == tools || 0 == tools.Count)
					return -1;

				// Returns the index of the first tree container in the collection, or -1 when
				// there is none.
				for (int i = 0; i < tools.Count; i++)
				{
					if (tools[i] is FilterToolbarsManager.TBFilterControlContainerTool)
						return i;
				}

				return -1;
			}
			#endregion //GetIndexOfTreeContainer

			#region Overriding OnPreviewKeyDown and OnKeyDown
			protected override void OnPreviewKeyDown(PreviewKeyDownEventArgs e)
			{
				// Without this the key down is never raised for the tab key since
				// navigation is pre-processed by the main popup's 
				// ProcessDialogKey method.
				//
				if (Keys.Tab == e.KeyCode)
				{
					// Marking Tab as an input key lets the tree's OnKeyDown see it before the
					// popup's dialog-key processing takes it.
					e.IsInputKey = true;
				}

				base.OnPreviewKeyDown( e );
			}

			protected override void OnKeyDown(KeyEventArgs e)
			{
				// The keys are processed by the popup area, so the tools
				// do not raise the navigation events. The navigation is 
				// done directly by the tree and the control container/popup tool.

				// use the root level nodes as our base size
				if (null != this.ActiveNode && this.ActiveNode.Parent == null)
				{
					// for a shift-tab we'll move up
					if ((Keys.Tab == e.KeyCode && e.Shift) || 
						(Keys.Up == e.KeyCode && 0 == this.ActiveNode.Index))
					{
						// check if we have a container tool for the tree
						if (null != this.ControlContainer)
						{
							ToolsCollectionBase toolsToCheck = null != this.ControlContainer.ToolbarsManager.ActiveTool ? this.ControlContainer.ToolbarsManager.ActiveTool.ParentCollection : null;

							if (null != toolsToCheck)
							{
								// locate the tree container
								int treeContainerIndex = GetIndexOfTreeContainer(toolsToCheck);

								if (treeContainerIndex >= 0 && toolsToCheck.Count > 1)
								{
									int iCurrent = treeContainerIndex;
									ToolBase newActiveTool = null;

									do
									{
										--iCurrent;

										// Going up from index 0 wraps to the last tool; returning
										// to the tree's own index means no other tool is enabled,
										// so the key is consumed without moving.
										if (iCurrent < 0)
											iCurrent = toolsToCheck.Count - 1;

										// don't loop around all the way
										if (iCurrent == treeContainerIndex)
											return;
											
										newActiveTool = toolsToCheck[iCurrent];
									}
									while (!newActiveTool.EnabledResolved);

									try
									{
										// The container reports key navigation while focus moves,
										// so OnAfterToolActivate can pick the correct button when
										// the target is the button area.
										this.ControlContainer.IsProcessingNavigationKey = true;
										newActiveTool.BringIntoView();
										newActiveTool.IsActiveTool = true;
									}
									finally
									{
										this.ControlContainer.IsProcessingNavigationKey = false;
									}

									return;
								}
							}
						}
					}
					else if ((Keys.Tab == e.KeyCode && !e.Shift) ||
						(Keys.Down == e.KeyCode && this.ActiveNode.Index == this.Nodes.Count - 1))
					{
						if (null != this.ControlContainer)
						{
							// check the siblings for the tree container tool
							ToolsCollectionBase toolsToCheck = null != this.ControlContainer.ToolbarsManager.ActiveTool ? this.ControlContainer.ToolbarsManager.ActiveTool.ParentCollection : null;
						
							if (null != toolsToCheck)
							{
								// locate the tree container
								int treeContainerIndex = GetIndexOfTreeContainer(toolsToCheck);

								if (treeContainerIndex >= 0 && toolsToCheck.Count > 1)
								{
									int iCurrent = treeContainerIndex;
									ToolBase newActiveTool = null;

									do
									{
										// move to the next item, wrapping around if we hit the end of the list
										++iCurrent;

										// Going down past the last tool wraps to index 0; reaching
										// the tree's own index again stops without moving.
										if (iCurrent == toolsToCheck.Count)
											iCurrent = 0;

										// don't loop around all the way
										if (iCurrent == treeContainerIndex)
											return;

										// get the new tool
										newActiveTool = toolsToCheck[iCurrent];
									}
									while (!newActiveTool.EnabledResolved);

									try
									{
										this.ControlContainer.IsProcessingNavigationKey = true;

										// move to the next tool after the tree
										newActiveTool.IsActiveTool = true;
										newActiveTool.BringIntoView();
									}
									finally
									{
										this.ControlContainer.IsProcessingNavigationKey = false;
									}

									return;
								}
							}
						}
					}
				}
				
				// Any other key, or navigation that found no target, falls through to normal tree
				// handling.
				base.OnKeyDown (e);
			}
			#endregion //Overriding OnPreviewKeyDown and OnKeyDown
		}

		[Serializable]
		private class TreeFilterCondition : FilterCondition
		{
			/// <summary>
			/// Marks conditions built by ApplyTreeSelection, so BuildCheckedLists can tell them
			/// from user conditions and tick tree nodes instead of choosing a custom button.
			/// </summary>
			public TreeFilterCondition( FilterComparisionOperator comparisonOperator, object compareValue )
				: base( comparisonOperator, compareValue )
			{
			}

			/// <summary>
			/// Serialization constructor required for the Serializable attribute to round-trip the
			/// condition.
			/// </summary>
			protected TreeFilterCondition( System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context )
				: base( info, context )
			{
			}
		}

		[Serializable]
		private class TreeDataErrorFilterCondition : DataErrorFilterCondition
		{
			/// <summary>
			/// Marks the Errors and Non-Errors conditions created by the tree for the same type
			/// check in BuildCheckedLists.
			/// </summary>
			public TreeDataErrorFilterCondition( bool shouldMatchError )
				: base( shouldMatchError )
			{
			}

			protected TreeDataErrorFilterCondition( System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context )
				: base( info, context )
			{
			}
		}

		/// <summary>
		/// The component role used for app styling of the <see cref="UltraGridFilterUIProvider"/>.
		/// </summary>
		public class UltraGridFilterUIProviderRole : ComponentRole
		{
			internal const string FILTERUIPROVIDER_ROLE_NAME = "UltraGridFilterUIProvider";

			private UltraGridFilterUIProvider provider;
			/// <summary>
			/// The role's synchronizing object is taken from DrawUtility when the role is created,
			/// and the toolbars manager's role reuses it.
			/// </summary>
			private ISynchronizeInvoke synchronizingObject = DrawUtility.SynchronizingObject;

			/// <summary>
			/// Creates a new role for the specified provider.
			/// </summary>
			/// <param name="provider">The owning provider.</param>
			public UltraGridFilterUIProviderRole( UltraGridFilterUIProvider provider )
				: base( provider, FILTERUIPROVIDER_ROLE_NAME )
			{
				this.PropertiesCacheCount = 7;
				this.provider = provider;
			}

			internal ISynchronizeInvoke SynchronizingObjectInternal
			{
				get { return this.SynchronizingObject; }
			}

			/// <summary>
			/// Returns the names of the roles used by the component.
			/// </summary>
			protected override string[] GetRoleNames()
			{
				// The role names come from StyleUtils in the sorted form its property caching
				// uses.
				return StyleUtils.GetSortedRoleNamesForCaching();
			}

			/// <summary>
			/// Invoked when the style has changed.
			/// </summary>
			protected override void OnStyleChanged()
			{
				// A style change may change the OS themes value, so the cache is cleared and
				// recomputed before the display style, toolbar style and themes are pushed to
				// existing children.
				this.provider.useOsThemesResolved = ResolvedValueUnset;
				DefaultableBoolean useOsThemes = this.provider.UseOsThemesResolved ? DefaultableBoolean.True : DefaultableBoolean.False;

				if ( null != this.provider.tree )
				{
					this.provider.tree.DisplayStyle = this.provider.TreeDisplayStyleResolved;
					this.provider.tree.UseOsThemes = useOsThemes;
				}

				if ( null != this.provider.toolbarsManager )
				{
					this.provider.toolbarsManager.Style = this.provider.ToolbarStyleResolved;
					this.provider.toolbarsManager.UseOsThemes = useOsThemes;
				}
			}

			/// <summary>
			/// Returns the object used to marshal calls.
			/// </summary>
			protected override ISynchronizeInvoke SynchronizingObject
			{
				get { return this.synchronizingObject; }
			}
		}

		#endregion // Nested Classes
	}
}
