using System;
using System.ComponentModel;
using System.Text;
using System.Drawing;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.IO;

using System.Windows.Forms;
using Infragistics.Shared;
using Infragistics.Win;
using Infragistics.Win.Misc;
using Infragistics.Win.ValueLists;
using Infragistics.Win.UltraWinToolbars;
using Infragistics.Win.UltraMessageBox;
using Infragistics.Win.UltraWinTree;
using Infragistics.Win.UltraWinTabControl;
using Infragistics.Win.AppStyling;

namespace Infragistics.Win.SupportDialogs.RibbonCustomizationProvider
{
    /// <summary>
    /// Base control that provides the ribbon customization functionality.
    /// </summary>
    [ToolboxItem(false)]
    [Designer("Infragistics.Win.SupportDialogs.Design.CustomizationControlBaseDesigner, Fensarix.Win.v19.2.Design, Version=19.2.20192.134, Culture=neutral, PublicKeyToken=7dd5c3163f2cd0cb", typeof(System.ComponentModel.Design.IDesigner))]
    public class CustomizationControlBase : UltraControlBase
    {
        #region Constants

        private const int IMAGE_HEIGHT_PADDING = 5;
        private const int ROOT_NODE_HEIGHT = 18;

        #endregion // Constants

        #region Data
        /// <summary>
        /// Node that represents the node from which the context menu was displayed
        /// </summary>
        protected UltraTreeNode beforeDropDownNode;

        /// <summary>
        /// Bool value to indicate whether property change notification from children UltraToolbarManagers should be consumed
        /// </summary>
        protected bool ignorePropChangeNotification;

        /// <summary>
        /// Bool value to synchronize whether or not we're in the middle of processing to prevent 
        /// AfterSelect and AfterExpanded reentrancy issues.
        /// </summary>
        protected bool suspendSynchronization;

        /// <summary>
        /// Bool value to indicate whether or not the enabled state of the controls should be synchronized
        /// once the current processing is complete.
        /// </summary>
        protected bool shouldSynchronize;

        private SerializationFormat defaultSerializationFormat = SerializationFormat.Binary;
        private string localizedCustomText;
        private string localizedMergedText;
        private string localizedNodeTextStringFormat;

        private Point dragStartOffset = Point.Empty;
        private DragDropIndicatorManager dragDropIndicatorManager;
        private UltraTreeNode mouseDownNode;
        private IRibbonCustomizationProvider ribbonCustomizationProvider;
        private bool showApplicationMenuCommands = true;
        private StockItemModificationOption stockItemModificationOptions;
        private UltraToolbarsManager toolbarsManager;
        private UltraToolbarsManager defaultToolbarsManager;

        private Point lastDragIndicatorLocation = Point.Empty;
        private bool isDefaultToolbarsManagerForCustom;

        private CustomizationControlUIElement controlElement;
        private RibbonCustomizationViewCreationFilter internalUIFilter;

        // images from the resources
        private Image popupArrowImageFromResource;
        private Image popupGroupArrowImageFromResource;
        private Image segmentedPopupArrowImageFromResource;

        // colorized images
        private Dictionary<RibbonItemAction, Image> colorizedImageDictionary;
        private Dictionary<RibbonItemAction, Color> colorizedImageColorDictionary;

        // designer controls
        private System.ComponentModel.IContainer components;
        protected System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        protected System.Windows.Forms.Panel pnlCenterRight;
        protected System.Windows.Forms.Panel pnlLeft;
        protected System.Windows.Forms.Panel pnlCenterLeft;
        private UltraButton btnAdd;
        protected UltraTree treeRibbonLayoutView;
        protected UltraTree treeAvailableItemView;
        protected System.Windows.Forms.Panel panelRight;
        private UltraButton btnMoveDown;
        private UltraButton btnMoveUp;
        private System.Windows.Forms.LinkLabel llCollapseAllLeft;
        private Infragistics.Win.UltraWinEditors.UltraComboEditor cboAvailableItems;
        protected UltraGroupBox gbLeft;
        protected UltraGroupBox gbRight;
        protected UltraGroupBox gbBottom;
        protected UltraLabel lblHeader;
        protected System.Windows.Forms.Panel pnlBottomLeft;
        private UltraLabel lblImportExport;
        private UltraLabel lblReset;
        protected System.Windows.Forms.Panel pnlBottomRight;
        private UltraButton btnExport;
        private UltraDropDownButton btnReset;
        private UltraButton btnImport;
        protected System.Windows.Forms.ImageList imageList1;
        protected Infragistics.Win.AppStyling.Runtime.InboxControlStyler inboxControlStyler1;
        private System.Windows.Forms.FlowLayoutPanel flpCollapseLeft;
        protected System.Windows.Forms.TableLayoutPanel tlpBottomRight;
        private UltraMessageBoxManager messageBoxManager;
        private UltraToolbarsManager contextMenuManager;
        private UltraToolbarsDockArea _CustomizationControlBase_Toolbars_Dock_Area_Left;
        private UltraToolbarsDockArea _CustomizationControlBase_Toolbars_Dock_Area_Right;
        private UltraToolbarsDockArea _CustomizationControlBase_Toolbars_Dock_Area_Top;
        private UltraToolbarsDockArea _CustomizationControlBase_Toolbars_Dock_Area_Bottom;
        private UltraPanel bgPanel;
        #endregion //Data

        #region Constructor
        internal CustomizationControlBase()
            : base()
        {
            // This call is required by the Windows.Forms Designer.
            InitializeComponent();

            this.InitializeStrings();

            IUIElementDrawFilter headerDrawFilter = new Infragistics.Win.Misc.GroupBox.InternalDialogGroupboxHeaderUIElementDrawfilter();
            this.gbBottom.DrawFilter = this.gbLeft.DrawFilter = this.gbRight.DrawFilter = headerDrawFilter;
        }

        internal CustomizationControlBase(UltraToolbarsManager manager)
            : this()
        {
            this.ToolbarsManager = manager;
        }
        #endregion // Constructor

        #region Protected Overrides
        #region ControlUIElement
        /// <summary>
        /// Returns a new UIElement object to represent the control.
        /// </summary>
        protected override ControlUIElementBase ControlUIElement
        {
            get
            {
                if (this.controlElement == null)
                {
                    this.controlElement = new CustomizationControlUIElement(this);
                    this.controlElement.Rect = this.Bounds;
                }

                return this.controlElement;
            }
        }
        #endregion // ControlUIElement

        #region CreateComponentRole
        /// <summary>
        /// <see cref="UltraControlBase.CreateComponentRole"/>
        /// </summary>
        protected override AppStyling.ComponentRole CreateComponentRole()
        {
            if (this.ribbonCustomizationProvider != null)
            {
                ISupportAppStyling appStylingSupport =
                    this.ribbonCustomizationProvider as ISupportAppStyling;

                if (appStylingSupport != null)
                {
                    return appStylingSupport.ComponentRole;
                }
            }

            return new UltraRibbonCustomizationProvider.RibbonCustomizationComponentRole(this);
        }
        #endregion // CreateComponentRole

        #region Dispose
        /// <summary>
        /// Releases the resources used by this control.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && this.components != null)
            {
                this.components.Dispose();

                // Make sure the images from the resource are disposed.
                // They are not passed into the toolbar as they are not cloned.
                if (this.popupArrowImageFromResource != null)
                {
                    this.popupArrowImageFromResource.Dispose();
                    this.popupArrowImageFromResource = null;
                }

                if (this.popupGroupArrowImageFromResource != null)
                {
                    this.popupGroupArrowImageFromResource.Dispose();
                    this.popupGroupArrowImageFromResource = null;
                }

                if (this.segmentedPopupArrowImageFromResource != null)
                {
                    this.segmentedPopupArrowImageFromResource.Dispose();
                    this.segmentedPopupArrowImageFromResource = null;
                }

                if (this.colorizedImageColorDictionary != null)
                {
                    this.colorizedImageColorDictionary.Clear();
                    this.colorizedImageColorDictionary = null;
                }

                if (this.colorizedImageDictionary != null)
                {
                    foreach (Image image in this.colorizedImageDictionary.Values)
                    {
                        image.Dispose();
                    }

                    this.colorizedImageDictionary.Clear();
                    this.colorizedImageDictionary = null;
                }

                // Dispose the other managers once we are disposed.
                //
                if (this.defaultToolbarsManager != null)
                {
                    this.defaultToolbarsManager.Dispose();
                    this.defaultToolbarsManager = null;
                }

                if (this.toolbarsManager != null)
                {
                    this.UnHookToolbarsManager();
                    this.toolbarsManager = null;
                }
            }

            base.Dispose(disposing);
        }
        #endregion // Dispose

        #region OnParentChanged
        /// <summary>
        /// Handles changes to the <see cref="Control.Parent"/> property.
        /// </summary>
        protected override void OnParentChanged(EventArgs e)
        {
            base.OnParentChanged(e);

            this.contextMenuManager.ResetDockWithinContainer();

            this.contextMenuManager.DockWithinContainer = this;
        }
        #endregion //OnParentChanged

        #region OnPropertyChanged
        /// <summary>
        /// Invoked when a property has been changed.
        /// </summary>
        /// <param name="e">An object that contains the name of the property that was changed.</param>
        /// <seealso cref="PropertyChangedEventArgs"/>
        /// <seealso cref="ChangeInfo"/>
        /// <seealso cref="PropertyIds"/>
        /// <seealso cref="Events"/>
        protected override void OnPropertyChanged(PropertyChangedEventArgs e)
        {
            if (e.ChangeInfo.PropId is UltraControlPropIds)
            {
                switch ((UltraControlPropIds)e.ChangeInfo.PropId)
                {
                    case UltraControlPropIds.CreationFilter:
                        {
                            // Reset the modified creation filter to reflect any changes made by the user.
                            this.SpecifyCreationFilter(this.CreationFilter);
                            break;
                        }
                    case UltraControlPropIds.CursorFilter:
                        {
                            // Reset the modified cursor filter to reflect any changes made by the user.
                            this.SpecifyCursorFilter(this.CursorFilter);
                            break;
                        }
                    case UltraControlPropIds.DrawFilter:
                        {
                            // Reset the modified draw filter to reflect any changes made by the user.
                            this.SpecifyDrawFilter(this.DrawFilter);
                            break;
                        }
                }
            }

            base.OnPropertyChanged(e);
        }
        #endregion //OnPropertyChanged

        #endregion // Protected Overrides

        #region Public Properties

        #region DefaultSerializationFormat
        /// <summary>
        /// Gets/sets the default export and import format to be used for saving and loading, respectively.
        /// </summary>
        [LocalizedDescription("LD_CustomizationControlBase_P_DefaultSerializationFormat")]
        [LocalizedCategory("LC_Behavior")]
        public SerializationFormat DefaultSerializationFormat
        {
            get
            {
                return this.defaultSerializationFormat;
            }
            set
            {
                if (this.defaultSerializationFormat == value)
                    return;

                if (Enum.IsDefined(typeof(SerializationFormat), value) == false)
                    throw new InvalidEnumArgumentException("DefaultSerializationFormat", (int)value, typeof(SerializationFormat));

                this.defaultSerializationFormat = value;

                this.NotifyPropChange(PropertyIds.DefaultSerializationFormat);
            }
        }

        /// <summary>
        /// Returns true if the DefaultSerializationFormat should be serialized at design time
        /// </summary>
        /// <returns></returns>
        protected bool ShouldSerializeDefaultSerializationFormat()
        {
            return this.defaultSerializationFormat != SerializationFormat.Binary;
        }

        /// <summary>
        /// Resets the DefaultSerializationFormat to its default value
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void ResetDefaultSerializationFormat()
        {
            this.DefaultSerializationFormat = SerializationFormat.Binary;
        }
        #endregion // DefaultSerializationFormat

        #region Export
        /// <summary>
        /// Serializes the user's ribbon layout to the specified file using the specified format (binary or xml)
        /// </summary>
        public void Export( string fileName, SerializationFormat format )
        {
            if (string.IsNullOrEmpty(fileName) == false && this.ToolbarsManager != null)
            {
                try
                {
                    if (format == SerializationFormat.Xml)
                        this.ToolbarsManager.SaveAsXml(fileName, true);
                    else
                        this.ToolbarsManager.SaveAsBinary(fileName, true);
                }
                catch
                {
                    using (UltraMessageBoxInfo msgBoxInfo = new UltraMessageBoxInfo())
                    {
                        msgBoxInfo.Text = SR.GetString("CustomizationControlBase_MessageBox_ExportFailure", fileName);
                        msgBoxInfo.Buttons = MessageBoxButtons.OK;
                        msgBoxInfo.Icon = MessageBoxIcon.Error;

                        this.messageBoxManager.ShowMessageBox(msgBoxInfo);
                    }
                }
            }
        }
        #endregion // Export

        #region Import
        /// <summary>
        /// Deserializes the ribbon layout from the specified file using the specified format (binary or xml)
        /// </summary>
        public void Import(string fileName, SerializationFormat format)
        {
            bool loaded = false;

            if (string.IsNullOrEmpty(fileName) == false && File.Exists(fileName) && this.ToolbarsManager != null)
            {
                try
                {
                    if (format == SerializationFormat.Xml)
                        this.ToolbarsManager.LoadFromXml(fileName);
                    else
                        this.ToolbarsManager.LoadFromBinary(fileName);

                    loaded = true;
                }
                catch
                {
                }

                // The file may have been saved in the other format than its extension suggests,
                // so give it a chance to load using that format before reporting a failure.
                //
                if (loaded == false)
                {
                    try
                    {
                        if (format == SerializationFormat.Xml)
                            this.ToolbarsManager.LoadFromBinary(fileName);
                        else
                            this.ToolbarsManager.LoadFromXml(fileName);

                        loaded = true;
                    }
                    catch
                    {
                        using (UltraMessageBoxInfo msgBoxInfo = new UltraMessageBoxInfo())
                        {
                            msgBoxInfo.Text = SR.GetString("CustomizationControlBase_MessageBox_ImportFailure", fileName);
                            msgBoxInfo.Buttons = MessageBoxButtons.OK;
                            msgBoxInfo.Icon = MessageBoxIcon.Error;

                            this.messageBoxManager.ShowMessageBox(msgBoxInfo);
                        }
                    }
                }

                if (loaded == true)
                {
                    this.PopulateRibbonLayoutView(this.ToolbarsManager, this.LayoutStyleSelection, true);
                }
            }
        }
        #endregion // Import

        #region ShowApplicationMenuCommands
        /// <summary>
        /// Gets/sets whether commands from the Application menu can be included.
        /// </summary>
        [LocalizedDescription("LD_CustomizationControlBase_P_ShowApplicationMenuCommands")]
        [LocalizedCategory("LC_Behavior")]
        public bool ShowApplicationMenuCommands
        {
            get { return this.showApplicationMenuCommands; }
            set
            {
                if (this.showApplicationMenuCommands == value)
                    return;

                this.showApplicationMenuCommands = value;

                if (!this.DesignMode && this.ToolbarsManager != null && this.DefaultToolbarsManager != null)
                {
                    this.PopulateChooseCommandsCombo(this.DefaultToolbarsManager);
                }

                this.NotifyPropChange(PropertyIds.ShowApplicationMenuCommands);
            }
        }

        /// <summary>
        /// Returns true if the ShowApplicationMenu property should be serialized
        /// </summary>
        /// <returns></returns>
        protected bool ShouldSerializeShowApplicationMenuCommands()
        {
            return this.showApplicationMenuCommands != true;
        }

        /// <summary>
        /// Resets the ShowApplicationMenu property to its default value
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void ResetShowApplicationMenuCommands()
        {
            this.ShowApplicationMenuCommands = true;
        }
        #endregion // ShowApplicationMenuCommands

        #region StockItemModificationOptions
        /// <summary>
        /// Gets/sets which components can be modified by the user at runtime using the Ultra Ribbon Customizer
        /// </summary>
        [LocalizedDescription("LD_CustomizationControlBase_P_ShowApplicationMenuCommands")]
        [LocalizedCategory("LC_Behavior")]
        [Editor(typeof(Infragistics.Shared.FlagsEnumUITypeEditor), typeof(System.Drawing.Design.UITypeEditor))]
        public StockItemModificationOption StockItemModificationOptions
        {
            get { return this.stockItemModificationOptions; }

            set
            {
                if (this.stockItemModificationOptions == value)
                    return;

                this.stockItemModificationOptions = value;

                this.PopulateRibbonLayoutView(this.ToolbarsManager, this.LayoutStyleSelection, false);
                this.NotifyPropChange(PropertyIds.StockItemModificationOptions);
            }
        }

        /// <summary>
        /// Returns true if the StockItemModificationOptions property should be serialized
        /// </summary>
        /// <returns></returns>
        protected bool ShouldSerializeStockItemModificationOptions()
        {
            return this.stockItemModificationOptions != StockItemModificationOption.None;
        }

        /// <summary>
        /// Resets the StockItemModificationOptions property to its default value
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void ResetStockItemModificationOptions()
        {
            this.StockItemModificationOptions = StockItemModificationOption.None;
        }
        #endregion // StockItemModificationOptions

        #region ToolbarsManager
        /// <summary>
        /// Gets/sets the UltraToolbarsManager to be customized at runtime
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public UltraToolbarsManager ToolbarsManager
        {
            get
            {
                return this.toolbarsManager;
            }

            set
            {
                if (this.toolbarsManager == value)
                    return;

                if (this.toolbarsManager != null)
                    this.UnHookToolbarsManager();

                this.toolbarsManager = value;

                if (this.toolbarsManager != null)
                {
                    this.PostToolbarsManagerHookup();

                    this.Initialize(this.toolbarsManager);
                }

                this.bgPanel.Enabled = this.toolbarsManager != null;
                this.NotifyPropChange(PropertyIds.ToolbarsManager);
            }
        }

        /// <summary>
        /// Returns true if the ToolbarsManager property should be serialized
        /// </summary>
        /// <returns></returns>
        protected bool ShouldSerializeToolbarsManager()
        {
            return this.toolbarsManager != null;
        }

        /// <summary>
        /// Resets the ToolbarsManager property to its default value
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void ResetToolbarsManager()
        {
            this.ToolbarsManager = null;
        }
        #endregion // ToolbarsManager

        #endregion // Public Properties

        #region Private/Internal Properties
        #region AvailableItemsSelection

        private AvailableItemsType AvailableItemsSelection
        {
            get
            {
                ValueListItem item = this.cboAvailableItems.SelectedItem;

                if (item != null)
                    return (AvailableItemsType)item.DataValue;

                return AvailableItemsType.AllCommands;
            }
        }
        #endregion//AvailableItemsSelection

        #region ColorizedImageColorDictionary
        private Dictionary<RibbonItemAction, Color> ColorizedImageColorDictionary
        {
            get
            {
                if (this.colorizedImageColorDictionary == null)
                {
                    this.colorizedImageColorDictionary = new Dictionary<RibbonItemAction, Color>(Enum.GetValues(typeof(RibbonItemAction)).Length);
                }

                return this.colorizedImageColorDictionary;
            }
        }
        #endregion // ColorizedImageColorDictionary

        #region ColorizedImageDictionary

        private Dictionary<RibbonItemAction, Image> ColorizedImageDictionary
        {
            get
            {
                if (this.colorizedImageDictionary == null)
                {
                    this.colorizedImageDictionary = new Dictionary<RibbonItemAction, Image>(Enum.GetValues(typeof(RibbonItemAction)).Length);
                }

                return this.colorizedImageDictionary;
            }
        }
        #endregion // ColorizedImageDictionary

        #region ContextMenuManager
        /// <summary>
        /// Method that returns the context menu manager
        /// </summary>
        protected UltraToolbarsManager ContextMenuManager
        {
            get { return this.contextMenuManager; }
        }
        #endregion

        #region LayoutStyleSelection
        /// <summary>
        /// Virtual property that tells what the default layout style should be
        /// </summary>
        protected virtual AvailableItemsType LayoutStyleSelection
        {
            get
            {
                return AvailableItemsType.PopularCommands;
            }
        }
        #endregion // LayoutStyleSelection
        #region CanSelectedAvailableItemBeAdded

        /// <summary>
        /// Internal property that returns whether the selected available node can be added to the layout
        /// </summary>
        internal bool CanSelectedAvailableItemBeAdded
        {
            get { return this.CanItemBeAdded(this.SelectedNodeAvailableItemView, this.SelectedNodeRibbonLayoutView); }
        }

        #endregion // CanSelectedAvailableItemBeAdded

        #region DefaultToolbarsManager

        internal UltraToolbarsManager DefaultToolbarsManager
        {
            get { return this.defaultToolbarsManager; }
        }

        #endregion // DefaultToolbarsManager

        #region InternalUIFilter
        /// <summary>
        /// The filter used to create the UIElements for the controls on the designer surface thus allowing the user to 
        /// customize the look and feel of the designer controls.
        /// </summary>
        internal RibbonCustomizationViewCreationFilter InternalUIFilter
        {
            get
            {
                if (this.internalUIFilter == null)
                    this.internalUIFilter = new RibbonCustomizationViewCreationFilter();

                return this.internalUIFilter;
            }
        }
        #endregion // InternalUIFilter

        #region IsDragging

        internal bool IsDragging
        {
            get { return this.dragDropIndicatorManager != null; }
        }

        #endregion // IsDragging

        #region LocalizedCustomText

        internal string LocalizedCustomText
        {
            get 
            {
                if (this.localizedCustomText == null)
                    this.localizedCustomText = SR.GetString("CustomizationControlBase_NodeText_Custom");

                return this.localizedCustomText;
            }
        }
        #endregion //LocalizedCustomText

        #region LocalizedMergedText

        internal string LocalizedMergedText
        {
            get 
            {
                if (this.localizedMergedText == null)
                    this.localizedMergedText = SR.GetString("CustomizationControlBase_NodeText_Merged");

                return this.localizedMergedText;
            }
        }
        #endregion //LocalizedMergedText

        #region LocalizedNodeTextFormat

        internal string LocalizedNodeTextFormat
        {
            get 
            {
                if (this.localizedNodeTextStringFormat == null)
                    this.localizedNodeTextStringFormat = SR.GetString("CustomizationControlBase_NodeText_StringFormat");

                return this.localizedNodeTextStringFormat;
            }
        }
        #endregion //LocalizedNodeTextFormat

        #region PopupArrowImageFromResource

        internal Image PopupArrowImageFromResource
        {
            get
            {
                if (this.popupArrowImageFromResource == null)
                {
                    Type type = typeof(CustomizationControlBase);

                    using (Stream stream = type.Module.Assembly.GetManifestResourceStream(type, "Images.PopupArrow.png"))
                    {
                        if (stream != null)
                            popupArrowImageFromResource = Image.FromStream(stream);
                    }
                }

                return this.popupArrowImageFromResource;
            }
        }
        #endregion // PopupArrowImageFromResource

        #region PopupGroupArrowImageFromResource

        internal Image PopupGroupArrowImageFromResource
        {
            get
            {
                if (this.popupGroupArrowImageFromResource == null)
                {
                    Type type = typeof(CustomizationControlBase);

                    using (Stream stream = type.Module.Assembly.GetManifestResourceStream(type, "Images.PopupGroupArrow.png"))
                    {
                        if (stream != null)
                            this.popupGroupArrowImageFromResource = Image.FromStream(stream);
                    }
                }

                return this.popupGroupArrowImageFromResource;
            }
        }
        #endregion // PopupGroupArrowImageFromResource

        #region RibbonCustomizationProvider

        internal IRibbonCustomizationProvider RibbonCustomizationProvider
        {
            get
            {
                return this.ribbonCustomizationProvider;
            }

            set
            {
                this.ribbonCustomizationProvider = value;
            }
        }
        #endregion // RibbonCustomizationProvider

        #region SegmentedPopupArrowImageFromResource

        internal Image SegmentedPopupArrowImageFromResource
        {
            get
            {
                if (this.segmentedPopupArrowImageFromResource == null)
                {
                    Type type = typeof(CustomizationControlBase);

                    using (Stream stream = type.Module.Assembly.GetManifestResourceStream(type, "Images.SegmentedPopupArrow.png"))
                    {
                        if (stream != null)
                            segmentedPopupArrowImageFromResource = Image.FromStream(stream);
                    }
                }

                return this.segmentedPopupArrowImageFromResource;
            }
        }
        #endregion // SegmentedPopupArrowImageFromResource

        #region SelectedNodeAvailableItemView

        internal RibbonItemTreeNodeBase SelectedNodeAvailableItemView
        {
            get
            {
                return this.treeAvailableItemView.SelectedNodes.Count > 0 ?
                    this.treeAvailableItemView.SelectedNodes[0] as RibbonItemTreeNodeBase : null;
            }
        }

        #endregion // SelectedNodeAvailableItemView

        #region SelectedNodeRibbonLayoutView

        internal RibbonItemTreeNodeBase SelectedNodeRibbonLayoutView
        {
            get
            {
                return this.treeRibbonLayoutView.SelectedNodes.Count > 0 ?
                    this.treeRibbonLayoutView.SelectedNodes[0] as RibbonItemTreeNodeBase : null;
            }
        }
        #endregion // SelectedNodeRibbonLayoutView
        #endregion // Private/Internal Properties

        #region Protected Methods

        #region CollapseTree
        private void ModifyRootLevelOverride(UltraTree tree, AvailableItemsType itemsType)
        {
            tree.Nodes.ResetOverride();

            if (itemsType == AvailableItemsType.AllTabs ||
                itemsType == AvailableItemsType.MainTabs ||
                itemsType == AvailableItemsType.ToolTabs ||
                itemsType == AvailableItemsType.CustomTabsAndGroups)
            {
                tree.Nodes.Override.ItemHeight = ROOT_NODE_HEIGHT;
                tree.Nodes.Override.NodeAppearance.BackColor = Color.DarkGray;
            }
        }

        /// <summary>
        /// Protected method that does the tree collapsing for the treeview passed into the method
        /// </summary>
        protected void CollapseTree(UltraTree view, AvailableItemsType itemsType)
        {
            view.CollapseAll();

            switch (itemsType)
            {
                case (AvailableItemsType.AllTabs):
                case (AvailableItemsType.MainTabs):
                case (AvailableItemsType.ToolTabs):
                    foreach (UltraTreeNode node in view.Nodes)
                        node.Expanded = true;
                    break;
                default:
                    break;
            }
        }
        #endregion // CollapseTree

        #region CreateNodeForTool

        /// <summary>
        /// Method that processes the given tool and node collection to return a node to add. 
        /// </summary>
        /// <param name="tool"></param>
        /// <param name="recursive"></param>
        /// <param name="nodesCollection"></param>
        /// <param name="isLayoutView"></param>
        /// <returns></returns>
        protected UltraTreeNode CreateNodeForTool(ToolBase tool, bool recursive, TreeNodesCollection nodesCollection, bool isLayoutView)
        {
            if (tool == null)
                return null;

            ToolNode retNode = new ToolNode(tool, this, isLayoutView);
            retNode.Text = string.IsNullOrEmpty(tool.CustomizedCaption) ? tool.CustomizerCaptionResolved : tool.CustomizedCaption;
            retNode.Visible = !retNode.IsHiddenDueToMerge;

            if (recursive)
            {
                PopupMenuTool current = tool as PopupMenuTool;
                if (current != null)
                {
                    PopupMenuTool owningMenu = current.OwningMenu;
                    bool foundInOwners = false;
                    if (nodesCollection != null && Utilities.ItemKeyExists(nodesCollection, tool.Key))
                        foundInOwners = true;

                    while (!foundInOwners && owningMenu != null)
                    {
                        if (owningMenu.Key == current.Key)
                        {
                            foundInOwners = true;

                            if (nodesCollection != null)
                                return null;
                            break;
                        }
                        owningMenu = owningMenu.OwningMenu;
                    }

                    if (!foundInOwners)
                    {
                        foreach (ToolBase inTool in current.Tools)
                        {
                            // If we are in layout view, we want to add all nodes we find, even those that are not visible.
                            // If we did not, if a user made all default quick access toolbar tools not visible, they would not be added when 
                            // Reset was applied, which is not what we want.
                            if (isLayoutView || (inTool.IsVisibleInCustomizer && inTool.SharedProps.Visible))
                            {
                                // we might have got a tool that is being merged in from a child - just ignore that tool for now.
                                //
                                if (inTool.UnderlyingTool == null)
                                    continue;

                                if (!(inTool is MdiMergePlaceholderTool) && !this.IsToolTypeValid(inTool))
                                    continue;

                                ToolNode childNode = CreateNodeForTool(inTool, true, nodesCollection, isLayoutView) as ToolNode;

                                if (childNode != null)
                                {
                                    TreeNodesCollection collection = nodesCollection == null ? retNode.Nodes : nodesCollection;
                                    RibbonItemTreeNodeBase foundNode = Utilities.FindNodeWithItemKey(collection, childNode.ItemKey);
                                    if (foundNode == null || !foundNode.Visible || !childNode.Visible)
                                        collection.Add(childNode);
                                }
                            }
                        }
                    }
                }
            }
            return retNode;
        }

        /// <summary>
        /// Method that is called whenever the control is being initialized.
        /// </summary>

        protected virtual void Initialize(UltraToolbarsManager manager)
        {
            this.CreateDefaultToolbarsManager(manager);

            this.PopulateChooseCommandsCombo(this.defaultToolbarsManager);

            this.lblHeader.Appearance.FontData.SizeInPoints = 12.0F;

            int itemHeight = manager.ImageSizeSmall.Height + CustomizationControlBase.IMAGE_HEIGHT_PADDING * 2 + 2;
            this.treeAvailableItemView.Override.ItemHeight = itemHeight;
            this.treeRibbonLayoutView.Override.ItemHeight = itemHeight;

            this.btnReset.PopupItem = this.ContextMenuManager.Tools["ResetDropDown"] as PopupMenuTool;

            this.ResizeGroupBoxHeader(this.gbBottom);
            this.ResizeGroupBoxHeader(this.gbLeft);
            this.ResizeGroupBoxHeader(this.gbRight);

            // set a UI filter to drag images
            RibbonCustomizationViewCreationFilter viewFilter = this.InternalUIFilter;

            this.treeAvailableItemView.CreationFilter = viewFilter;
            this.treeAvailableItemView.DrawFilter = viewFilter;

            this.treeRibbonLayoutView.CreationFilter = viewFilter;
            this.treeRibbonLayoutView.DrawFilter = viewFilter;

            this.RefreshControlImages();

            this.SynchronizeControlsEnabledState();

            // make sure that the buttons are removed from the resize automatically 
            // which happens by default at design-time
            int height = Math.Max(Math.Max(this.btnImport.Height, this.btnExport.Height), this.btnReset.Height);
            int width = Math.Max(Math.Max(this.btnImport.Width, this.btnExport.Width), this.btnReset.Width);

            System.Drawing.Size size = new System.Drawing.Size(width, height);
            this.btnReset.AutoSize =
                this.btnImport.AutoSize =
                this.btnExport.AutoSize = false;

            this.btnReset.Size =
                this.btnImport.Size = 
                this.btnExport.Size = size;
        }

        internal RibbonGroupNode CreateGroupNode(RibbonGroup group, bool isLayoutView)
        {
            RibbonGroupNode node = new RibbonGroupNode(group, this, isLayoutView);
            node.Text = group.Caption;
            node.Visible = !node.IsHiddenDueToMerge;

            foreach (ToolBase tool in group.Tools)
            {
                if (isLayoutView ||
                    (tool.IsVisibleInCustomizer && tool.SharedProps.Visible && tool.UnderlyingTool != null))
                {
                    if (tool is MdiMergePlaceholderTool ||
                        this.IsToolTypeValid(tool))
                    {
                        node.Nodes.Add(this.CreateNodeForTool(tool, true, null, isLayoutView));
                    }
                }
            }

            return node;
        }

        internal RibbonTabNode CreateTabNode(RibbonTab tab, bool isLayoutView)
        {
            return this.CreateTabNode(tab, isLayoutView, false);
        }

        /// <summary>
        /// Method that handles the tab node building for the layout view and available items view
        /// </summary>
        /// <param name="tab"></param>
        /// <param name="isLayoutView"></param>
        /// <param name="createCustomGroup"></param>
        internal RibbonTabNode CreateTabNode(RibbonTab tab, bool isLayoutView, bool createCustomGroup)
        {
            RibbonTabNode tabNode = new RibbonTabNode(tab, this, isLayoutView);
            tabNode.Text = tab.Caption;
            tabNode.Visible = !tabNode.IsHiddenDueToMerge;
            tabNode.Nodes.Override.NodeAppearance.FontData.Bold = DefaultableBoolean.True;

            foreach (RibbonGroup group in tab.Groups)
            {
                RibbonGroupNode groupNode = this.CreateGroupNode(group, isLayoutView);
                tabNode.Nodes.Add(groupNode);
            }

            // The new group node is added to the tree before the new group action is
            // performed so that it is processed as a node and adds the new group.
            //
            if (isLayoutView && tabNode.IsAllowed(StockItemModificationOption.AllowTabAddGroups))
            {
                NewGroupNode newGroupNode = new NewGroupNode(tab, this);
                tabNode.Nodes.Add(newGroupNode);
                if (createCustomGroup)
                    newGroupNode.PerformAction(RibbonItemAction.NewGroup);
            }

            return tabNode;
        }

        /// <summary>
        /// Method that creates a copy of the passed in toolbarsmanager from its restore point
        /// </summary>
        /// <param name="originalToolbarsManager"></param>
        /// <returns></returns>
        internal UltraToolbarsManager CreateRestoredToolbarsManager(UltraToolbarsManager originalToolbarsManager)
        {
            return this.CreateToolbarsManagerCopy(originalToolbarsManager, true);
        }

        /// <summary>
        /// Method that creates a new ultratoolbarsmanager and loads it from the passed in toolbarsmanager
        /// </summary>
        /// <param name="originalToolbarsManager"></param>
        /// <param name="useRestorePoint"></param>
        /// <returns></returns>
        internal UltraToolbarsManager CreateToolbarsManagerCopy(UltraToolbarsManager originalToolbarsManager, bool useRestorePoint)
        {
            if (originalToolbarsManager == null)
            {
                return null;
            }

            UltraToolbarsManager copy = new UltraToolbarsManager();
            copy.Office2007UICompatibility = originalToolbarsManager.Office2007UICompatibility;

            copy.ImageListLarge = originalToolbarsManager.ImageListLarge;
            copy.ImageListSmall = originalToolbarsManager.ImageListSmall;
            copy.ImageSizeLarge = originalToolbarsManager.ImageSizeLarge;
            copy.ImageSizeSmall = originalToolbarsManager.ImageSizeSmall;
            copy.RibbonCustomizationInProgress = true;

            // We need to copy the active mdi child manager 
            // if it exists so that we can get the context loaded correctly
            UltraToolbarsManager mdiManager = originalToolbarsManager.ActiveMdiChildManager;

            if (useRestorePoint)
            {
                originalToolbarsManager.Restore(copy);
            }
            else
            {
                using (MemoryStream stream = new MemoryStream())
                {
                    originalToolbarsManager.SaveAsBinary(stream, true);
                    stream.Seek(0, SeekOrigin.Begin);
                    copy.LoadFromBinary(stream);
                }
            }

            // if a active mdi child manager exists recurse and copy that as well
            if (mdiManager != null)
            {
                UltraToolbarsManager newChildManager = CreateToolbarsManagerCopy(mdiManager, useRestorePoint);
                copy.InternalSetActiveMdiChildManager(newChildManager, false);
            }

            return copy;
        }

        #endregion // CreateNodeForTool

        #region IsToolTypeValid
        /// <summary>
        /// Determines the validity of a tool to be modified.  Child class will implement or leave this code all-true.
        /// </summary>
        /// <param name="tool">The tool that will be checked for validity.</param>
        /// <returns>Truth on whether the tool type can be modified.</returns>
        protected virtual bool IsToolTypeValid(ToolBase tool)
        {
            return true;
        }
        #endregion // IsToolTypeValid

        #region OnContextMenuManagerBeforeToolDropdown
        /// <summary>
        /// Used by the client code to prepare the menu(s) for the selected node.
        /// </summary>
        /// <param name="e"></param>
        protected virtual void OnContextMenuManagerBeforeToolDropdown(BeforeToolDropdownEventArgs e)
        {
            switch (e.Tool.Key)
            {
                case "RibbonLayoutContext":

                    // get the selected node
                    RibbonItemTreeNodeBase selectedNodeRibbonLayoutView = this.mouseDownNode as RibbonItemTreeNodeBase;

                    // The mouseDownNode could have been reset before this event is processed (it gets set to null 
                    // whenever the selection changes in the tree). Since we allow the selection of the root
                    // nodes in the layout view we need to account for that.
                    //
                    if (selectedNodeRibbonLayoutView == null || selectedNodeRibbonLayoutView.ParentNodesCollection == null)
                    {
                        selectedNodeRibbonLayoutView = this.SelectedNodeRibbonLayoutView;

                        if (selectedNodeRibbonLayoutView != null && selectedNodeRibbonLayoutView.UIElement != null)
                        {
                            // show the context menu below the selected node instead
                            e.Cancel = true;

                            this.mouseDownNode = selectedNodeRibbonLayoutView;

                            Rectangle rect = selectedNodeRibbonLayoutView.UIElement.Rect;
                            Point point = new Point(rect.X, rect.Bottom);
                            this.ContextMenuManager.ShowPopup("RibbonLayoutContext", selectedNodeRibbonLayoutView.Control.PointToScreen(point), e.SourceControl);
                            return;
                        }
                    }

                    // set the class member
                    this.beforeDropDownNode = selectedNodeRibbonLayoutView;

                    // make sure to reset the class member
                    this.mouseDownNode = null;

                    // don't show the context menu if the node is not on the layout view
                    if (e.SourceControl != this.treeRibbonLayoutView ||
                        selectedNodeRibbonLayoutView == null ||
                        selectedNodeRibbonLayoutView.RibbonItemNodeType == RibbonItemTreeNodeType.RootNode ||
                        selectedNodeRibbonLayoutView.RibbonItemNodeType == RibbonItemTreeNodeType.NewGroupNode)
                    {
                        e.Cancel = true;
                        break;
                    }

                    ToolsCollection ribbonLayoutContextTools = ((PopupMenuTool)e.Tool).Tools;

                    // update the caption of the label to match that of the selected node
                    ribbonLayoutContextTools["LabelTool1"].InstanceProps.Caption = selectedNodeRibbonLayoutView.TextResolved;

                    // update the visibility of the buttons based on the node's state and operation
                    // the commands can do
                    ribbonLayoutContextTools["Show"].InstanceProps.Visible = Utilities.ConvertBoolToDefaultableBoolean(
                        !selectedNodeRibbonLayoutView.IsRibbonItemVisible &&
                        selectedNodeRibbonLayoutView.IsRibbonItemActionAllowed(RibbonItemAction.Show));

                    ribbonLayoutContextTools["Hide"].InstanceProps.Visible = Utilities.ConvertBoolToDefaultableBoolean(
                        selectedNodeRibbonLayoutView.IsRibbonItemVisible &&
                        selectedNodeRibbonLayoutView.IsRibbonItemActionAllowed(RibbonItemAction.Show));

                    ribbonLayoutContextTools["Modify"].InstanceProps.Visible = Utilities.ConvertBoolToDefaultableBoolean(
                        selectedNodeRibbonLayoutView.IsRibbonItemActionAllowed(RibbonItemAction.Modify));

                    ribbonLayoutContextTools["Remove"].InstanceProps.Visible = Utilities.ConvertBoolToDefaultableBoolean(
                        selectedNodeRibbonLayoutView.IsRibbonItemActionAllowed(RibbonItemAction.Remove));

                    ribbonLayoutContextTools["NewGroup"].InstanceProps.Visible =
                        ribbonLayoutContextTools["NewTab"].InstanceProps.Visible =
                        ribbonLayoutContextTools["ResetTab"].InstanceProps.Visible =
                        ribbonLayoutContextTools["ResetQAT"].InstanceProps.Visible =
                        DefaultableBoolean.False;

                    ribbonLayoutContextTools["MoveUp"].SharedProps.Enabled =
                        this.GetNextPosition(selectedNodeRibbonLayoutView, Direction.Up) != null;

                    ribbonLayoutContextTools["MoveDown"].SharedProps.Enabled =
                        this.GetNextPosition(selectedNodeRibbonLayoutView, Direction.Down) != null;

                    switch (selectedNodeRibbonLayoutView.RibbonItemNodeType)
                    {
                        case RibbonItemTreeNodeType.ToolNode:
                            ribbonLayoutContextTools["MoveUp"].InstanceProps.Visible = 
                                ribbonLayoutContextTools["MoveDown"].InstanceProps.Visible = Utilities.ConvertBoolToDefaultableBoolean(
                                selectedNodeRibbonLayoutView.IsAllowed(StockItemModificationOption.AllowToolReposition));
                            break;

                        case RibbonItemTreeNodeType.RibbonTabNode:
                            ribbonLayoutContextTools["MoveUp"].InstanceProps.Visible =
                                ribbonLayoutContextTools["MoveDown"].InstanceProps.Visible = Utilities.ConvertBoolToDefaultableBoolean(
                                selectedNodeRibbonLayoutView.IsAllowed(StockItemModificationOption.AllowTabReposition));
                            break;

                        case RibbonItemTreeNodeType.RibbonGroupNode:
                            ribbonLayoutContextTools["MoveUp"].InstanceProps.Visible =
                                ribbonLayoutContextTools["MoveDown"].InstanceProps.Visible = Utilities.ConvertBoolToDefaultableBoolean(
                                selectedNodeRibbonLayoutView.IsAllowed(StockItemModificationOption.AllowGroupReposition));
                            break;
                    }

                    break;

                case "ResetDropDown":
                    this.btnReset.Select();
                    break;
            }
        }
        #endregion // OnContextMenuManagerBeforeToolDropdown

        #region OnContextMenuManagerToolClick
        /// <summary>
        /// Performs the action of the clicked context menu tool on the node for which the menu was displayed.
        /// </summary>
        /// <param name="e"></param>
        protected virtual void OnContextMenuManagerToolClick(ToolClickEventArgs e)
        {
            RibbonItemTreeNodeBase node = this.beforeDropDownNode as RibbonItemTreeNodeBase;

            switch (e.Tool.Key)
            {
                #region ribbon context menu

                case "Show":
                    node.PerformAction(RibbonItemAction.Show);
                    break;

                case "Hide":
                    node.PerformAction(RibbonItemAction.Hide);
                    break;

                case "Modify":
                    node.PerformAction(RibbonItemAction.Modify);
                    break;

                case "Remove":
                    node.PerformAction(RibbonItemAction.Remove);
                    break;

                case "MoveUp":
                    this.MoveItem(node, Direction.Up);
                    break;

                case "MoveDown":
                    this.MoveItem(node, Direction.Down);
                    break;

                case "ResetRibbon":
                    this.ResetRibbon();
                    break;

                #endregion // ribbon context menu
            }
        }
        #endregion // OnContextMenuManagerToolClick

        #region PopulateRibbonLayoutView

        /// <summary>
        /// Protected method that populates the ribbonlayout view given the UltraToolBarsManager instance 
        /// passed into the method.
        /// </summary>
        /// <param name="manager"></param>
        /// <param name="itemsType"></param>
        /// <param name="refreshMerge"></param>
        protected void PopulateRibbonLayoutView(UltraToolbarsManager manager, AvailableItemsType itemsType, bool refreshMerge)
        {
            this.treeRibbonLayoutView.Nodes.Clear();

            if (manager == null)
                return;

            // Resync - refreshMerge will always be true except after a reset or when the user makes modifications
            // to the available items.
            //
            if (refreshMerge)
            {
                UltraToolbarsManager activeMdiChild = this.toolbarsManager.ActiveMdiChildManager;

                if (activeMdiChild != null)
                {
                    this.toolbarsManager.InternalSetActiveMdiChildManager(null, false);
                    this.toolbarsManager.InternalSetActiveMdiChildManager(activeMdiChild, false);
                }
            }

            this.PopulateTree(manager, itemsType, this.treeRibbonLayoutView, true);
        }

        /// <summary>
        /// Used to register with events on the toolbars manager
        /// </summary>
        protected virtual void PostToolbarsManagerHookup()
        {
            this.toolbarsManager.Restored += new EventHandler(this.ToolbarsManager_Restored);
            this.toolbarsManager.LoadHelperComplete += new EventHandler(this.ToolbarsManager_LoadHelperComplete);
        }

        /// <summary>
        /// Protected method that checks the state of the selected nodes and enables and disables controls accordingly
        /// </summary>
        protected virtual void SynchronizeControlsEnabledState()
        {
            if (suspendSynchronization)
            {
                shouldSynchronize = true;
                return;
            }

            RibbonItemTreeNodeBase nodeRibbonLayoutView = this.SelectedNodeRibbonLayoutView;

            // determine if llCollapse should be enabled
            if (this.treeAvailableItemView.Nodes.Count == 0 ||
                this.treeAvailableItemView.Nodes[0] is ContextualNode==false)
            {
                this.llCollapseAllLeft.Enabled = false;
            }
            else
            {
                bool llCollapseAllShouldBeEnabled = false;
                foreach (UltraTreeNode parentNode in this.treeAvailableItemView.Nodes)
                {
                    foreach (UltraTreeNode nodeToCheck in parentNode.Nodes)
                    {
                        if (nodeToCheck.Expanded && nodeToCheck.HasVisibleNodes)
                        {
                            llCollapseAllShouldBeEnabled = true;
                            break;
                        }
                    }

                    if (llCollapseAllShouldBeEnabled)
                        break;
                }

                this.llCollapseAllLeft.Enabled = llCollapseAllShouldBeEnabled;
            }

            // determine if buttons should be enabled
            this.btnMoveUp.Enabled = this.GetNextPosition(nodeRibbonLayoutView, Direction.Up) != null;
            this.btnMoveDown.Enabled = this.GetNextPosition(nodeRibbonLayoutView, Direction.Down) != null;

            this.btnAdd.Enabled = this.CanSelectedAvailableItemBeAdded;

            this.shouldSynchronize = false;
        }

        /// <summary>
        /// Used to unhook events and do other cleanup code.
        /// </summary>
        protected virtual void UnHookToolbarsManager()
        {
            this.bgPanel.Enabled = false;

            this.toolbarsManager.Restored -= new EventHandler(this.ToolbarsManager_Restored);
            this.toolbarsManager.LoadHelperComplete -= new EventHandler(ToolbarsManager_LoadHelperComplete);
        }
        #endregion//PopulateRibbonLayoutView

        #region CreateDefaultToolbarsManager
        /// <summary>
        /// Method that creates a toolbars manager using the passed in toolbars manager
        /// </summary>
        /// <param name="manager"></param>
        private void CreateDefaultToolbarsManager(UltraToolbarsManager manager) 
        {
            if (this.defaultToolbarsManager != null)
            {
                UltraToolbarsManager childManager = this.defaultToolbarsManager.ActiveMdiChildManager;

                if (childManager != null)
                {
                    childManager.Dispose();
                    this.defaultToolbarsManager.InternalSetActiveMdiChildManager(null, false);
                }

                this.defaultToolbarsManager.Dispose();
                this.defaultToolbarsManager = null;
            }

            this.defaultToolbarsManager = CreateRestoredToolbarsManager(manager);
        }
        #endregion // CreateDefaultToolbarsManager
        #region FindDropLocation
        private Point FindDropLocation(RibbonItemNodePositionInfo positionInfo)
        {
            int index = positionInfo.NewPositionIndex;
            TreeNodesCollection nodes = positionInfo.NewParentNodesCollection;
            int nodesCount = nodes.Count;
            UltraTree tree = nodes.Control;

            Point point = Point.Empty;
            UltraTreeNode nodeToUseForPoint = null;
            while (point.IsEmpty)
            {
                if (index == 0)
                {
                    if (positionInfo.NewParentNode == null)
                    {
                        return tree.PointToScreen(tree.ClientRectangle.Location);
                    }
                    nodeToUseForPoint = positionInfo.NewParentNode;

                    nodeToUseForPoint.BringIntoView();      
                    Rectangle nodeRect = nodeToUseForPoint.UIElement.Rect;
                    point = new Point(nodeRect.X, nodeRect.Bottom);
                    break;
                }


                if (nodesCount > index)
                {
                    nodeToUseForPoint = nodes[index];
                    if (!nodeToUseForPoint.Visible)
                    {
                        index++;
                        continue;
                    }

                    nodeToUseForPoint.BringIntoView();
                    point = nodeToUseForPoint.UIElement.Rect.Location;
                    break;
                }
                else 
                {
                    // make sure we're taking into account nodes that are not visible;
                    int j = nodesCount - 1;
                    for (; j > -1; j--)
                    {
                        nodeToUseForPoint = nodes[j];
                        if (!nodeToUseForPoint.Visible)
                            continue;

                        nodeToUseForPoint = Utilities.GetLastVisibleNode(nodeToUseForPoint);
                        break;
                    }
                    if (j < 0)
                    {
                        if (positionInfo.NewParentNode == null)
                        {
                            return tree.PointToScreen(tree.ClientRectangle.Location);
                        }
                        nodeToUseForPoint = positionInfo.NewParentNode;
                    }

                    nodeToUseForPoint.BringIntoView();
                    Rectangle nodeRect = nodeToUseForPoint.UIElement.Rect;
                    point = new Point(nodeRect.X, nodeRect.Bottom);
                    break;
                }
            }

            return tree.PointToScreen(point);
        }
        #endregion //FindDropLocation

        #region InitializeStrings
        private void InitializeStrings()
        {
            this.lblImportExport.Text = SR.GetString("CustomizationControlBase_LabelImportExport_Text");
            this.lblReset.Text = SR.GetString("CustomizationControlBase_LabelReset_Text");
            this.btnReset.Text = SR.GetString("CustomizationControlBase_ButtonReset_Text");
            this.llCollapseAllLeft.Text = SR.GetString("CustomizationControlBase_Link_CollapseAll");
            this.btnExport.Text = SR.GetString("CustomizationControlBase_ButtonExport_Text");
            this.btnImport.Text = SR.GetString("CustomizationControlBase_ButtonImport_Text");
            this.gbLeft.Text = SR.GetString("CustomizationControlBase_Header_ChooseCommands");

            // Set tool captions
            //
            string[] toolKeys = new string[]  { "NewTab", "NewGroup",
                                                "Modify", "Show", "Hide", "Remove",
                                                "MoveUp", "MoveDown", "MoveTo", "ResetTab", "ResetRibbon", "ResetQAT" };

            ToolsCollectionBase tools = this.ContextMenuManager.Tools;
            foreach (string toolKey in toolKeys)
            {
                tools[toolKey].SharedProps.Caption = SR.GetString("CustomizationControlBase_Tool_" + toolKey);
            }

            PopupMenuTool resetDropDownPopup = tools["ResetDropDown"] as PopupMenuTool;
            resetDropDownPopup.Tools["ResetQAT"].InstanceProps.Caption = SR.GetString("CustomizationControlBase_Tool_ResetDropDown_ResetQAT");
            resetDropDownPopup.Tools["ResetSelectedTab"].InstanceProps.Caption = SR.GetString("CustomizationControlBase_Tool_ResetDropDown_ResetSelectedTab");
            resetDropDownPopup.Tools["ResetRibbon"].InstanceProps.Caption = SR.GetString("CustomizationControlBase_Tool_ResetDropDown_ResetRibbon");
        }
        #endregion // InitializeStrings

        #region MoveItem
        private void MoveItem(RibbonItemTreeNodeBase node, Direction direction)
        {
            bool oldSuspendSynchronization = this.suspendSynchronization;
            try
            {
                suspendSynchronization = true;

                RibbonItemNodePositionInfo positionInfo = this.GetNextPosition(node, direction);
                if (positionInfo != null)
                {
                    int index = positionInfo.NewPositionIndex;
                    TreeNodesCollection newParentCollection = positionInfo.NewParentNodesCollection;

                    switch (node.RibbonItemNodeType)
                    {
                        case RibbonItemTreeNodeType.RibbonTabNode:
                            RibbonTabNode ribbonTabNode = node as RibbonTabNode;
                            ContextualNode oldContextualNode = Utilities.FindNodeOfType(node, RibbonItemTreeNodeType.ContextualNode) as ContextualNode;
                            ContextualNode newContextualNode = Utilities.FindNodeOfType(positionInfo.NewParentNode, 
                                RibbonItemTreeNodeType.ContextualNode) as ContextualNode;
                            if (oldContextualNode != newContextualNode)
                            {
                                if (!oldContextualNode.IsMainTabs)
                                    oldContextualNode.ContextualTabGroup.Tabs.Remove(ribbonTabNode.Tab);

                                if (!newContextualNode.IsMainTabs)
                                    newContextualNode.ContextualTabGroup.Tabs.Add(ribbonTabNode.Tab);
                            }

                            RibbonTab prevTab = index < newParentCollection.Count ? (newParentCollection[index] as RibbonTabNode).Tab : null;

                            RelativePosition position = direction == Direction.Up || oldContextualNode != newContextualNode ? RelativePosition.BeforeItem : RelativePosition.AfterItem;
                            ribbonTabNode.Tab.Reposition(prevTab, position);
                            break;

                        case RibbonItemTreeNodeType.RibbonGroupNode:
                            RibbonGroup movedGroup = ((RibbonGroupNode)node).Group;
                            RibbonTab oldTab = movedGroup.Tab;
                            RibbonTab newTab = ((RibbonTabNode)newParentCollection.ParentNode).Tab;
                            if (oldTab == newTab)
                            {
                                oldTab.Groups.Remove(movedGroup);
                                oldTab.Groups.Insert(index, movedGroup);
                            }
                            else
                            {
                                // Remove before adding so that if there is an equal group in the tab it won't
                                // count it a dupe.
                                oldTab.Groups.Remove(movedGroup);
                                if (newTab.Groups.Exists(movedGroup.Key))
                                    movedGroup.Key = Guid.NewGuid().ToString();

                                newTab.Groups.Insert(index, movedGroup);
                            }
                            break;

                        case RibbonItemTreeNodeType.ToolNode:
                            ToolBase tool = ((ToolNode)node).Tool;
                            QuickAccessToolbar qat = tool.OwningToolbarBase as QuickAccessToolbar;

                            if (qat != null)
                            {
                                PopupRibbonGroupTool popupGroupTool = tool as PopupRibbonGroupTool;

                                if (popupGroupTool != null)
                                {
                                    bool oldIgnorePropChange = this.ignorePropChangeNotification;

                                    try
                                    {
                                        this.ignorePropChangeNotification = true;
                                        RibbonGroup group = popupGroupTool.Group.UnderlyingGroup;
                                        qat.Tools.Remove(tool);
                                        group.InsertIntoQuickAccessToolbar(index);
                                    }
                                    finally
                                    {
                                        this.ignorePropChangeNotification = oldIgnorePropChange;
                                    }
                                }
                                else
                                {
                                    qat.Tools.Remove(tool);
                                    qat.Tools.InsertToolForRibbonCustomization(index, tool, false, null); //insert is fine so long as there isn't uniqueness to account for
                                }

                                // update the node to match the tool now at the new position
                                node.SetContext(qat.Tools[index]);
                            }
                            else
                            {
                                RibbonGroup originalGroup = tool.OwningRibbonGroup;
                                RibbonGroup newGroup = ((RibbonGroupNode)newParentCollection.ParentNode).Group;

                                ToolBase movedTool;

                                if (originalGroup == newGroup)
                                {
                                    // Remove before adding so that uniqueness is not an issue.
                                    originalGroup.Tools.Remove(tool);
                                    movedTool = originalGroup.Tools.InsertToolForRibbonCustomization(index, tool, false, null);
                                }
                                else
                                {
                                    // Remove before adding so that if there is an equal tool in the group we won't
                                    // count it a dupe.
                                    originalGroup.Tools.Remove(tool);
                                    movedTool = newGroup.Tools.InsertToolForRibbonCustomization(index, tool, false, null);
                                }

                                if (movedTool is PopupMenuTool || movedTool.UnderlyingTool is PopupMenuTool)
                                {
                                    RibbonItemTreeNodeBase oldNode = node;
                                    node = CreateNodeForTool(movedTool, true, null, true) as RibbonItemTreeNodeBase;
                                    // copy the properties so we preserve the selection/expansion state
                                    node.Expanded = oldNode.Expanded;

                                    TreeNodesCollection owningCollection = oldNode.ParentNodesCollection;
                                    int nodeIndex = oldNode.Index;
                                    bool wasSelected = oldNode.Selected;

                                    oldNode.Remove();
                                    owningCollection.Insert(nodeIndex, node);
                                    node.Selected = wasSelected;
                                }
                                else
                                {
                                    node.SetContext(movedTool);
                                }
                            }
                            break;
                    }

                    // store the current selection status
                    bool selected = node.Selected;

                    // reposition the node - for toolnodes this is necessary to indirectly move the context
                    // (remove and insert node)
                    node.Reposition(newParentCollection, index);

                    // expand the parent node
                    UltraTreeNode parentNode = node.Parent;
                    if (parentNode != null)
                    {
                        parentNode.Expanded = true;
                    }

                    // select the original node
                    node.Selected = selected;

                    node.BringIntoView();
                }
            }
            finally
            {
                this.suspendSynchronization = oldSuspendSynchronization;
                if (shouldSynchronize)
                    SynchronizeControlsEnabledState();
            }
        }
        #endregion // MoveItem
        #region PopulateAvailableItemsView
        /// <summary>
        /// Method that populates the UltraTreeView that displays all the available items using the passed
        /// in UltraToolBarsManager instance and RibbonSelectionType.
        /// </summary>
        /// <param name="manager"></param>
        /// <param name="itemsType"></param>
        private void PopulateAvailableItemsView(UltraToolbarsManager manager, AvailableItemsType itemsType)
        {
            this.treeAvailableItemView.Nodes.Clear();
            
            if (manager == null)
                return;

            this.PopulateTree(manager, itemsType, this.treeAvailableItemView, false);
        }
        #endregion // PopulateAvailableItemsView
        #region PopulateChooseCommandsCombo
        /// <summary>
        /// Populates the "Choose commands" combo box.
        /// </summary>
        private void PopulateChooseCommandsCombo(UltraToolbarsManager defaultManager)
        {
            int prevSelectedIndex = this.cboAvailableItems.Items.Count > 0 ? this.cboAvailableItems.SelectedIndex : 0;

            this.cboAvailableItems.Items.Clear();

            System.Collections.IEnumerator enumerator = Enum.GetValues(typeof(AvailableItemsType)).GetEnumerator();
            
            while (enumerator.MoveNext())
            {
                AvailableItemsType itemType = (AvailableItemsType)enumerator.Current;
                string text = String.Empty;

                switch (itemType)
                {
                    case (AvailableItemsType.AllCommands):
                        text = SR.GetString("CustomizationControlBase_DropDown_AllCommands");
                        break;
                    case (AvailableItemsType.PopularCommands):
                        // don't put popular commands into list unless there are any to show
                        bool anyPopularCommands = false;
                        foreach (ToolBase toolBase in defaultManager.Tools)
                        {
                            if (toolBase.IsPopularCommand && toolBase.IsVisibleInCustomizer && this.IsToolTypeValid(toolBase))
                            {
                                anyPopularCommands = true;
                                break;
                            }
                        }

                        // also check the tools merged in from an mdi child
                        //
                        if (!anyPopularCommands && defaultManager.MdiMergeable)
                        {
                            foreach (ToolBase toolBase in defaultManager.MergedTools)
                            {
                                if (toolBase.IsPopularCommand && toolBase.IsVisibleInCustomizer && this.IsToolTypeValid(toolBase))
                                {
                                    anyPopularCommands = true;
                                    break;
                                }
                            }
                        }

                        if (!anyPopularCommands)
                            continue;

                        text = SR.GetString("CustomizationControlBase_DropDown_PopularCommands");
                        break;
                    case (AvailableItemsType.AllTabs):
                        text = SR.GetString("CustomizationControlBase_DropDown_AllTabs");
                        break;
                    case (AvailableItemsType.MainTabs):
                        text = SR.GetString("CustomizationControlBase_DropDown_MainTabs");
                        break;
                    case (AvailableItemsType.ToolTabs):
                        if (defaultManager.Ribbon.ShouldSerializeContextualTabGroups() == false)
                            continue;
                        text = SR.GetString("CustomizationControlBase_DropDown_ToolTabs");
                        break;
                    case (AvailableItemsType.ApplicationMenuCommands):
                        if (this.ShowApplicationMenuCommands == false || this.ResolveFileMenuStyle() == FileMenuStyle.Default)
                            continue;
                          
                        text = defaultManager.Ribbon.FileMenuButtonCaptionResolved;

                        if (string.IsNullOrEmpty(text))
                        {
                            text = SR.GetString("CustomizationControlBase_DropDown_ApplicationMenu");
                        }

                        text = SR.GetString("CustomizationControlBase_DropDown_Commands", text);
                        break;
                    case (AvailableItemsType.CustomTabsAndGroups):
                        text = SR.GetString("CustomizationControlBase_DropDown_CustomTabsAndGroups");
                        break;
                    default:
                        continue;
                }

                this.cboAvailableItems.Items.Add(new ValueListItem(itemType, text));
            }

            this.cboAvailableItems.SelectedIndex = prevSelectedIndex;
        }
        #endregion // PopulateChooseCommandsComobo
        #region PopulateTree
        private void PopulateTree(UltraToolbarsManager manager, AvailableItemsType itemsType, UltraTree tree, bool isLayoutView)
        {
            this.ModifyRootLevelOverride(tree, itemsType);

            switch (itemsType)
            {
                case AvailableItemsType.AllCommands:
                case AvailableItemsType.PopularCommands:
                    {
                        tree.Nodes.Override.ShowExpansionIndicator = ShowExpansionIndicator.CheckOnDisplay;

                        foreach (ToolBase tool in manager.Tools)
                        {
                            if (itemsType == AvailableItemsType.PopularCommands &&
                                tool.IsPopularCommand == false)
                                continue; // only move on to add nodes for popular commands

                            if (tool.IsVisibleInCustomizer &&
                                this.IsToolTypeValid(tool) &&
                                tool.SharedProps.Visible)
                            {
                                // pass in collection into CreateNodeForTool so
                                // we don't add additional nodes for menus that are a dependant child or sub-child
                                // of an earlier processed menu
                                tree.Nodes.Add(this.CreateNodeForTool(tool, false, tree.Nodes, isLayoutView));
                            }
                        }

                        // Check for a toolbars manager merge and add the merge tool as well
                        if (manager.MdiMergeable && manager.ActiveMdiChildManager != null)
                        {
                            foreach (ToolBase tool in manager.MergedTools)
                            {
                                if (itemsType == AvailableItemsType.PopularCommands &&
                                    tool.IsPopularCommand == false)
                                    continue; // only move on to add nodes for popular commands

                                if (tool.IsVisibleInCustomizer &&
                                    tool.SharedProps.Visible &&
                                    tool.UnderlyingTool != null)
                                {
                                    tree.Nodes.Add(this.CreateNodeForTool(tool, false, tree.Nodes, isLayoutView));
                                }
                            }
                        }

                        tree.Nodes.Override.SortComparer = new NoMnemonicsTreeNodeSortComparer();
                        tree.Nodes.Override.Sort = SortType.Ascending;
                        break;
                    }
                case AvailableItemsType.ApplicationMenuCommands:
                    {
                        tree.Nodes.Override.ShowExpansionIndicator = ShowExpansionIndicator.CheckOnDisplay;

                        List<ToolsCollection> toolsCollections = new List<ToolsCollection>();

                        FileMenuStyle fileMenuStyle = this.ResolveFileMenuStyle();
                        switch (fileMenuStyle)
                        {
                            case FileMenuStyle.ApplicationMenu:
                                ApplicationMenu appMenu = manager.Ribbon.ApplicationMenu;
                                if (appMenu.HasToolAreaLeft)
                                    toolsCollections.Add(appMenu.ToolAreaLeft.Tools);

                                if (appMenu.HasToolAreaRight)
                                    toolsCollections.Add(appMenu.ToolAreaRight.Tools);

                                if (appMenu.HasFooterToolbar)
                                    toolsCollections.Add(appMenu.FooterToolbar.Tools);

                                break;
                            case FileMenuStyle.ApplicationMenu2010:
                                ApplicationMenu2010 appMenu2010 = manager.Ribbon.ApplicationMenu2010;
                                if (appMenu2010.HasNavigationMenu)
                                    toolsCollections.Add(appMenu2010.NavigationMenu.Tools);

                                break;
                        }

                        foreach (ToolsCollection tools in toolsCollections)
                        {
                            foreach (ToolBase tool in tools)
                            {
                                if (tool.IsVisibleInCustomizer)
                                {
                                    if (!(tool is MdiMergePlaceholderTool) && !this.IsToolTypeValid(tool))
                                        continue;

                                    // Check to see if a node for this tool at this level already exists 
                                    // (this can occur for sub-popups of the app menu 
                                    // since we are iterating at the top most level)
                                    if (tool.SharedProps.Visible && Utilities.ItemKeyExists(tree.Nodes, tool.Key) == false)
                                        tree.Nodes.Add(this.CreateNodeForTool(tool, true, tree.Nodes, isLayoutView));
                                }
                            }
                        }

                        tree.Nodes.Override.SortComparer = new NoMnemonicsTreeNodeSortComparer();
                        tree.Nodes.Override.Sort = SortType.Ascending;
                        break;
                    }
                case AvailableItemsType.AllTabs:
                case AvailableItemsType.MainTabs:
                case AvailableItemsType.ToolTabs:
                    {
                        ContextualNode mainNode = null;
                        Dictionary<string, ContextualNode> ctxtNodes = null;
                        tree.Nodes.Override.ShowExpansionIndicator = ShowExpansionIndicator.CheckOnExpand;
                        
                        // add in the MainTabs node even when we are looking at all tabs.  Otherwise
                        // the main tabs won't appear in the list at all.
                        if (isLayoutView)
                        {
                            if (itemsType != AvailableItemsType.ToolTabs)
                            {
                                mainNode = new ContextualNode(null, this, isLayoutView);
                                mainNode.Text = SR.GetString("CustomizationControlBase_TreeNode_MainTabs");
                                mainNode.Expanded = true;
                            }

                            if (itemsType != AvailableItemsType.MainTabs)
                            {
                                foreach (ContextualTabGroup group in manager.Ribbon.ContextualTabGroups)
                                {
                                    string key = group.Key;

                                    if (ctxtNodes == null)
                                        ctxtNodes = new Dictionary<string, ContextualNode>();

                                    if (!ctxtNodes.ContainsKey(key))
                                    {
                                        ContextualNode ctxNode = new ContextualNode(group, this, isLayoutView);
                                        ctxNode.Text = group.Caption;
                                        ctxNode.Expanded = true;
                                        ctxtNodes.Add(key, ctxNode);
                                    }
                                }
                            }
                        }

                        // build up nodes for each tab
                        foreach (RibbonTab tab in manager.Ribbon.Tabs)
                        {
                            if (tab.IsHiddenByMdiMerge == true)
                                continue;

                            UltraTreeNode parentNode;
                            if (tab.ContextualTabGroup != null)
                            {
                                if (itemsType == AvailableItemsType.MainTabs)
                                    continue;

                                string key = tab.ContextualTabGroup.Key;

                                if (ctxtNodes == null)
                                    ctxtNodes = new Dictionary<string, ContextualNode>();

                                if (!ctxtNodes.ContainsKey(key))
                                {
                                    ContextualNode ctxNode = new ContextualNode(tab.ContextualTabGroup, this, isLayoutView);
                                    ctxNode.Text = tab.ContextualTabGroup.Caption;
                                    ctxNode.Expanded = true;
                                    ctxtNodes.Add(key, ctxNode);
                                }

                                parentNode = ctxtNodes[key];
                            }
                            else
                            {
                                if (itemsType == AvailableItemsType.ToolTabs)
                                    continue;

                                if (mainNode == null)
                                {
                                    mainNode = new ContextualNode(null, this, isLayoutView);
                                    mainNode.Text = SR.GetString("CustomizationControlBase_TreeNode_MainTabs");
                                    mainNode.Expanded = true;
                                }

                                parentNode = mainNode;
                            }

                            RibbonTabNode tabNode = CreateTabNode(tab, isLayoutView);
                            parentNode.Nodes.Add(tabNode);
                            if (isLayoutView && !manager.Ribbon.IsMinimized && manager.Ribbon.SelectedTab == tab)
                                tabNode.Expanded = true;
                        }

                        if (mainNode != null)
                            tree.Nodes.Add(mainNode);

                        if (ctxtNodes != null)
                        {
                            foreach (UltraTreeNode node in ctxtNodes.Values)
                                tree.Nodes.Add(node);
                        }

                        tree.Nodes.Override.SortComparer = null;
                        tree.Nodes.Override.Sort = SortType.None;
                        break;
                    }
                case AvailableItemsType.QAT:
                    {
                        foreach (ToolBase tool in manager.Ribbon.QuickAccessToolbar.Tools)
                        {
                            tree.Nodes.Add(this.CreateNodeForTool(tool, false, tree.Nodes, true));
                        }
                        break;
                    }
                case AvailableItemsType.CustomTabsAndGroups:
                    {
                        ContextualNode rootCustomTabNode = new ContextualNode(null, this, false);
                        rootCustomTabNode.Text = SR.GetString("CustomizationControlBase_TreeNode_CustomTabs");
                        rootCustomTabNode.Expanded = true;
                        tree.Nodes.Add(rootCustomTabNode);

                        ContextualNode rootCustomGroupNode = new ContextualNode(null, this, false);
                        rootCustomGroupNode.Text = SR.GetString("CustomizationControlBase_TreeNode_CustomGroups");
                        rootCustomGroupNode.Expanded = true;
                        rootCustomGroupNode.Nodes.Override.ShowExpansionIndicator = ShowExpansionIndicator.CheckOnDisplay;
                        rootCustomGroupNode.Nodes.Override.NodeAppearance.FontData.Bold = DefaultableBoolean.True;
                        tree.Nodes.Add(rootCustomGroupNode);

                        foreach (RibbonTab parentTab in manager.Ribbon.Tabs)
                        {
                            // We shouldn't add stockitem tabs to the custom tab/group node as
                            // they are added as part of the Main Ribbon Tabs node. 
                            //
                            if (!parentTab.IsStockItem)
                            {
                                RibbonTabNode tabNode = this.CreateTabNode(parentTab, false);
                                rootCustomTabNode.Nodes.Add(tabNode);
                                tabNode.Expanded = true;
                            }

                            foreach (RibbonGroup parentGroup in parentTab.Groups)
                            {
                                if (!parentGroup.IsStockItem)
                                {
                                    RibbonGroupNode groupNode = this.CreateGroupNode(parentGroup, false);
                                    rootCustomGroupNode.Nodes.Add(groupNode);
                                }
                            }
                        }
                        break;
                    }
            }

            // update the enabled state for the selection.
            this.SynchronizeControlsEnabledState();
        }
        #endregion // PopulateTree

        #region ResetRibbon
        /// <summary>
        /// Method to reset the entire ribbon for the manager passed in and refreshes all views as needed
        /// </summary>
        private void ResetRibbon()
        {
            using (UltraMessageBoxInfo msgBoxInfo = new UltraMessageBoxInfo())
            {
                msgBoxInfo.Icon = MessageBoxIcon.Warning;
                msgBoxInfo.Caption = SR.GetString("CustomizationControlBase_MessageBox_Reset_Caption");
                msgBoxInfo.Text = SR.GetString("CustomizationControlBase_MessageBox_Reset_Text");
                msgBoxInfo.Buttons = MessageBoxButtons.YesNo;

                if (DialogResult.Yes == this.messageBoxManager.ShowMessageBox(msgBoxInfo))
                {
                    this.ToolbarsManager.Restore();
                    this.Initialize(this.ToolbarsManager);
                }
            }
        }
        #endregion // ResetRibbon

        #region ResizeGroupBoxHeader
        private void ResizeGroupBoxHeader(UltraGroupBox groupBox)
        {
            GroupBoxHeaderUIElement headerElement = groupBox.UIElement.GetDescendant(typeof(GroupBoxHeaderUIElement)) as GroupBoxHeaderUIElement;
            if (headerElement != null)
            {
                groupBox.Height = headerElement.Rect.Height + ROOT_NODE_HEIGHT - 15;
            }
        }
        #endregion // ResizeGroupBoxHeader

        #region ResolveFileMenuStyle
        private FileMenuStyle ResolveFileMenuStyle()
        {
            return Utilities.ResolveFileMenuStyle(this.ToolbarsManager);
        }
        #endregion // ResolveFileMenuStyle

        #region VerifySingleInstanceTools

        private bool VerifySingleInstanceTools(RibbonItemTreeNodeBase dragNode, out List<string> failureToolKeys)
        {
            List<string> failureToolsCaptions = new List<string>();
            failureToolKeys = new List<string>();
            IList<ToolNode> toolNodes = Utilities.GetToolNodes(dragNode);

            // loop over each toolnode
            foreach (ToolNode toolNode in toolNodes)
            {
                // get the corresponding tool from the ribboncustomizer's toolbarsmanager
                RootToolsCollection rootTools = this.ToolbarsManager.Tools;

                // get the index in the tools collection
                int toolIndex = rootTools.IndexOf(toolNode.ItemKey);

                // if the tool is found
                if (toolIndex >= 0)
                {
                    // get the tool by index
                    ToolBase tool = rootTools[toolIndex];

                    // don't allow if tool does not allow multiple instances and it is already used somewhere else
                    if (!tool.AllowMultipleInstancesResolved && tool.SharedProps.ToolInstances.Count > 0)
                    {
                        failureToolKeys.Add(toolNode.ItemKey);
                        failureToolsCaptions.Add(toolNode.Text);
                    }
                }
            }

            // if the move would result in any failures.
            if (failureToolKeys.Count > 0)
            {
                using (UltraMessageBoxInfo msgBoxInfo = new UltraMessageBoxInfo())
                {
                    if (dragNode.RibbonItemNodeType == RibbonItemTreeNodeType.ToolNode)
                    {
                        msgBoxInfo.Caption = SR.GetString("CustomizationControlBase_MultipleInstancesWarning_TitleError");
                        msgBoxInfo.Icon = MessageBoxIcon.Error;
                        msgBoxInfo.TextFormatted = SR.GetString("CustomizationControlBase_MultipleInstancesWarning_OneTool",
                                                                failureToolsCaptions[0], string.Empty);
                        this.messageBoxManager.ShowMessageBox(msgBoxInfo);
                        return false;
                    }
                    else
                    {
                        msgBoxInfo.Caption = SR.GetString("CustomizationControlBase_MultipleInstancesWarning_TitleWarning");
                        string continueString = SR.GetString("CustomizationControlBase_MultipleInstancesWarning_Continue");

                        if (failureToolKeys.Count > 1)
                        {
                            StringBuilder failureToolString = new StringBuilder();

                            foreach (string toolString in failureToolsCaptions)
                            {
                                failureToolString.Append(SR.GetString("CustomizationControlBase_MultipleInstancesWarning_MultipleTools_Part2", toolString));
                            }
                            msgBoxInfo.TextFormatted = SR.GetString("CustomizationControlBase_MultipleInstancesWarning_MultipleTools_Part1",
                                                                    failureToolString.ToString(), continueString);
                        }
                        else
                        {
                            msgBoxInfo.TextFormatted = SR.GetString("CustomizationControlBase_MultipleInstancesWarning_OneTool",
                                                                    failureToolsCaptions[0], continueString);
                        }

                        msgBoxInfo.Icon = MessageBoxIcon.Warning;
                        msgBoxInfo.Buttons = MessageBoxButtons.YesNo;

                        if (DialogResult.Yes != this.messageBoxManager.ShowMessageBox(msgBoxInfo))
                            return false;
                    }
                }
            }
            return true;

        }

        #endregion
        #endregion // Protected Methods
        #region Internal Methods
        internal virtual void AddItem(RibbonItemTreeNodeBase selectedAvailableNode, RibbonItemTreeNodeBase selectedLayoutNode, bool isCopy, bool topHalfOfNode, List<string> excludedToolKeys)
        {
        }

        /// <summary>
        /// Method that determines whether the selected node in the available items view can be added to the layout view
        /// </summary>
        /// <param name="dragNode"></param>
        /// <param name="dropNode"></param>
        /// <returns></returns>
        internal virtual bool CanItemBeAdded(RibbonItemTreeNodeBase dragNode, RibbonItemTreeNodeBase dropNode)
        {
            return false;
        }

        internal bool CanNodeBeMovedWithinCollection(RibbonItemTreeNodeBase nodeToBeMoved, Direction direction, out int newIndex)
        {
            newIndex = -1;
            NodePosition position = direction == Direction.Up ? NodePosition.Previous : NodePosition.Next;
            RibbonItemTreeNodeBase nextNode = nodeToBeMoved.GetSibling(position) as RibbonItemTreeNodeBase;
            while (nextNode != null)
            {
                if (nextNode.RibbonItemNodeType != RibbonItemTreeNodeType.NewGroupNode &&
                    !nextNode.IsHiddenDueToMerge)
                {
                    newIndex = nextNode.Index;
                    break;
                }
                nextNode = nextNode.GetSibling(position) as RibbonItemTreeNodeBase;
            }

            return newIndex >= 0;
        }

        #region DragEnd
        internal void DragEnd()
        {
            this.DisposeDragDropIndicatorManager();
        }

        #region DisposeDragDropIndicatorManager

        private void DisposeDragDropIndicatorManager()
        {
            if (this.dragDropIndicatorManager != null)
            {
                this.dragDropIndicatorManager.HideDragIndicator();
                this.dragDropIndicatorManager.Dispose();
                this.dragDropIndicatorManager = null;
            }
        }

        #endregion // DisposeDragDropIndicatorManager

        #endregion // DragEnd

        #region DragMove
        internal void DragMove(Point mouseLocation)
        {
            if (this.IsDragging == false)
                return;

            Point dragIndicatorLocation = new Point(mouseLocation.X - this.dragStartOffset.X,
                                                    mouseLocation.Y - this.dragStartOffset.Y);

            // only update the indicator if we've moved the mouse to a different
            // position - this helps avoid flashing since the OS will constantly move
            // the mouse (hover hint)
            if (dragIndicatorLocation == this.lastDragIndicatorLocation &&
                this.dragDropIndicatorManager.IsDragIndicatorVisible)
                return;

            this.lastDragIndicatorLocation = dragIndicatorLocation;
            this.dragDropIndicatorManager.ShowDragIndicator(dragIndicatorLocation);
        }
        #endregion // DragMove
        #region DragStart
        internal bool DragStart(UltraTreeNode treeNode)
        {
            UIElement treeNodeElement = treeNode.UIElement;

            this.dragDropIndicatorManager = new DragDropIndicatorManager(Point.Empty,
                new UIElement[] { treeNodeElement },
                Orientation.Horizontal, this.treeRibbonLayoutView, 0.7);

            Point elementOrigin = treeNode.Control.PointToScreen(treeNodeElement.Rect.Location);

            this.dragStartOffset = new Point(Control.MousePosition.X - elementOrigin.X,
                                             Control.MousePosition.Y - elementOrigin.Y);

            return true;
        }
        #endregion

        #region FindPositionInfo
        internal virtual RibbonItemNodePositionInfo FindPositionInfo(RibbonItemTreeNodeBase nodeBeingPositioned, RibbonItemTreeNodeBase dropNode, bool allowDuplicates, bool topHalfOfNode)
        {
            return null;
        }
        #endregion

        #region GetButtonImageFromResource
        internal Image GetButtonImageFromResource(RibbonItemAction actionType, Color foreColor)
        {
            Color oldColor;

            if (this.ColorizedImageColorDictionary.TryGetValue(actionType, out oldColor))
            {
                if (foreColor.Equals(oldColor))
                {
                    return this.ColorizedImageDictionary[actionType].Clone() as Image; 
                }

                // clear out the old colorization
                this.ColorizedImageColorDictionary[actionType] = Color.Empty;
                this.ColorizedImageDictionary[actionType].Dispose();
                this.ColorizedImageDictionary.Remove(actionType);
            }

            string imageName = string.Empty;
            switch (actionType)
            {
                case RibbonItemAction.Modify:
                    imageName = "Images.RibbonButtonModify.png";
                    break;
                case RibbonItemAction.Remove:
                    imageName = "Images.RibbonButtonRemove.png";
                    break;
                case RibbonItemAction.Show:
                    imageName = "Images.RibbonButtonShow.png";
                    break;
                case RibbonItemAction.Hide:
                    imageName = "Images.RibbonButtonHide.png";
                    break;

                default:
                    return null;
            }

            Type type = typeof(RibbonCustomizerTreeNodeButtonUIElement);

            using (Stream stream = type.Module.Assembly.GetManifestResourceStream(type, imageName))
            {
                if (stream != null)
                {
                    Bitmap bitmap;
                    using (Image streamImage = Image.FromStream(stream))
                        bitmap = new Bitmap(streamImage);

                    this.ColorizedImageDictionary[actionType] = foreColor.IsEmpty ? bitmap : Infragistics.Win.Design.DesignerUtilities.ColorizeBitmap(bitmap, foreColor);
                    this.ColorizedImageColorDictionary[actionType] = foreColor;

                    return this.ColorizedImageDictionary[actionType].Clone() as Image;
                }
            }

            return null;
        }
        #endregion

        #region GetNextPosition
        internal virtual RibbonItemNodePositionInfo GetNextPosition(RibbonItemTreeNodeBase nodeToBeMoved, Direction direction)
        {
            // this is a virtual method that should never be hit
            throw new System.NotSupportedException();
        }
        #endregion

        #region IsAllowed
        internal bool IsAllowed(StockItemModificationOption option)
        {
            return (this.stockItemModificationOptions & option) == option;
        }

        #endregion//IsAllowed

        #region RefreshControlImages

        internal virtual void RefreshControlImages()
        {
            object image;

            // Cache the results from the role instead of just checking GetProperty.
            //
            AppStyling.ComponentRole role = this.ComponentRole;

            if (!StyleUtils.GetCachedPropertyVal(role, StyleUtils.CustomProperty.AddButtonImage, out image))
            {
                image = this.ComponentRole.GetProperty("AddButtonImage");
                image = StyleUtils.CachePropertyValue(role, StyleUtils.CustomProperty.AddButtonImage, image, null, null, this.imageList1.Images["ButtonAdd.png"]); 
            }

            this.btnAdd.Appearance.Image = image as Image;

            if (!StyleUtils.GetCachedPropertyVal(role, StyleUtils.CustomProperty.MoveDownButtonImage, out image))
            {
                image = this.ComponentRole.GetProperty("MoveDownButtonImage");
                image = StyleUtils.CachePropertyValue(role, StyleUtils.CustomProperty.MoveDownButtonImage, image, null, null, this.imageList1.Images["ButtonDown.png"]);
            }

            this.btnMoveDown.Appearance.Image = image as Image;

            if (!StyleUtils.GetCachedPropertyVal(role, StyleUtils.CustomProperty.MoveUpButtonImage, out image))
            {
                image = this.ComponentRole.GetProperty("MoveUpButtonImage");
                image = StyleUtils.CachePropertyValue(role, StyleUtils.CustomProperty.MoveUpButtonImage, image, null, null, this.imageList1.Images["ButtonUp.png"]);
            }

            this.btnMoveUp.Appearance.Image = image as Image;

            if (!StyleUtils.GetCachedPropertyVal(role, StyleUtils.CustomProperty.HeaderImage, out image))
            {
                image = this.ComponentRole.GetProperty("HeaderImage");
                image = StyleUtils.CachePropertyValue(role, StyleUtils.CustomProperty.HeaderImage, image, null, null, null);
            }

            Image headerImage = image as Image;

            this.lblHeader.Appearance.Image = headerImage;

            if (headerImage != null)
            {
                Size defaultImageThreshHold = new Size(48, 48);
                SizeF headerImageSize = headerImage.Size;

                float widthScale = 1.0f;
                float heightScale = 1.0f;

                if (headerImageSize.Width > defaultImageThreshHold.Width)
                {
                    widthScale = defaultImageThreshHold.Width / headerImageSize.Width;
                }

                if (headerImageSize.Height > defaultImageThreshHold.Height)
                {
                    heightScale = defaultImageThreshHold.Height / headerImageSize.Height;
                }

                float scale = Math.Min(widthScale, heightScale);

                headerImageSize = new SizeF(headerImageSize.Width * scale, headerImageSize.Height * scale);

                this.lblHeader.ImageSize = headerImageSize.ToSize();
            }
        }
        #endregion // RefreshControlImages

        #region ResolveAppearance
        internal void ResolveAppearance(ref AppearanceData appearance, ref AppearancePropFlags requestedProps)
        {
            UIRole uiRole = this.ControlUIElement.UIRoleResolved;

            ResolutionOrderInfo roInfo = ComponentRole.GetResolutionOrderInfo(this.ComponentRole);

            if ((roInfo.UseStyleBefore ||
                roInfo.UseStyleAfter) && uiRole != null)
            {
                uiRole.ResolveAppearance(ref appearance, ref requestedProps, RoleState.Normal);
            }

            if (!appearance.HasPropertyBeenSet(AppearancePropFlags.BackColor)
                && ((requestedProps & AppearancePropFlags.BackColor) != 0))
            {
                appearance.BackColor = BackColor;
                requestedProps ^= AppearancePropFlags.BackColor;
            }
        }
        #endregion // ResolveAppearance

        #region SpecifyCreationFilter
        internal virtual void SpecifyCreationFilter(IUIElementCreationFilter creationFilter)
        {
            this.InternalUIFilter.UserCreationFilter = creationFilter;
            this.btnAdd.CreationFilter = creationFilter;
            this.btnExport.CreationFilter = creationFilter;
            this.btnImport.CreationFilter = creationFilter;
            this.btnMoveDown.CreationFilter = creationFilter;
            this.btnMoveUp.CreationFilter = creationFilter;
            this.btnReset.CreationFilter = creationFilter;
            this.cboAvailableItems.CreationFilter = creationFilter;
            this.contextMenuManager.CreationFilter = creationFilter;
            this.gbBottom.CreationFilter = creationFilter;
            this.gbLeft.CreationFilter = creationFilter;
            this.gbRight.CreationFilter = creationFilter;
            this.lblHeader.CreationFilter = creationFilter;
            this.lblImportExport.CreationFilter = this.lblReset.CreationFilter = creationFilter;
            this.bgPanel.CreationFilter = creationFilter;
            this.messageBoxManager.CreationFilter = creationFilter;
        }
        #endregion // SpecifyCreationFilter

        #region SpecifyCursorFilter

        internal virtual void SpecifyCursorFilter(IUIElementCursorFilter cursorFilter)
        {
            this.treeAvailableItemView.CursorFilter =
                this.treeRibbonLayoutView.CursorFilter = cursorFilter;
            this.btnAdd.CursorFilter = cursorFilter;
            this.btnExport.CursorFilter = cursorFilter;
            this.btnImport.CursorFilter = cursorFilter;
            this.btnMoveDown.CursorFilter = cursorFilter;
            this.btnMoveUp.CursorFilter = cursorFilter;
            this.btnReset.CursorFilter = cursorFilter;
            this.cboAvailableItems.CursorFilter = cursorFilter;
            this.contextMenuManager.CursorFilter = cursorFilter;
            this.gbBottom.CursorFilter = cursorFilter;
            this.gbLeft.CursorFilter = cursorFilter;
            this.gbRight.CursorFilter = cursorFilter;
            this.lblHeader.CursorFilter = cursorFilter;
            this.lblImportExport.CursorFilter = cursorFilter;
            this.lblReset.CursorFilter = cursorFilter;
            this.bgPanel.CursorFilter = cursorFilter;
            this.messageBoxManager.CursorFilter = cursorFilter;
        }
        #endregion // SpecifyCursorFilter

        #region SpecifyDrawFilter
        internal virtual void SpecifyDrawFilter(IUIElementDrawFilter drawFilter)
        {
            this.InternalUIFilter.UserDrawFilter = drawFilter;
            this.btnAdd.DrawFilter = drawFilter;
            this.btnExport.DrawFilter = drawFilter;
            this.btnImport.DrawFilter = drawFilter;
            this.btnMoveDown.DrawFilter = drawFilter;
            this.btnMoveUp.DrawFilter = drawFilter;
            this.btnReset.DrawFilter = drawFilter;
            this.cboAvailableItems.DrawFilter = drawFilter;
            this.contextMenuManager.DrawFilter = drawFilter;
            this.gbBottom.DrawFilter = drawFilter;
            this.gbLeft.DrawFilter = drawFilter;
            this.gbRight.DrawFilter = drawFilter;
            this.lblHeader.DrawFilter = drawFilter;
            this.lblImportExport.DrawFilter = this.lblReset.DrawFilter = drawFilter;
            this.bgPanel.DrawFilter = drawFilter;
            this.messageBoxManager.DrawFilter = drawFilter;
        }
        #endregion // SpecifyDrawFilter

        #region SynchronizeAppStyling
        internal virtual void SynchronizeAppStyling(string styleLibraryName, string styleSetName, bool useAppStyling)
        {
            this.inboxControlStyler1.ApplyAppStyling =
                useAppStyling ? Infragistics.Win.AppStyling.Runtime.ApplyAppStyling.ApplyStylingAttributes : Infragistics.Win.AppStyling.Runtime.ApplyAppStyling.DoNotApplyStyling;
            this.inboxControlStyler1.DefaultStyleLibraryName = styleLibraryName;
            this.inboxControlStyler1.DefaultStyleSetName = styleSetName;

            // Update the component role settings of the child controls recursively
            Infragistics.Win.AppStyling.StyleUtilities.SynchronizeComponentRoleSettingsOnChildren(this, useAppStyling, styleSetName, true, styleLibraryName);
        }
        #endregion SynchronizeApptyling
        #endregion Internal Methods
        #region Control Events
        #region Buttons

        private void btnAdd_Click(object sender, EventArgs e)
        {
            this.btnAdd.Select();

            List<string> excludedToolKeys = null;
            RibbonItemTreeNodeBase selectedNode = this.SelectedNodeAvailableItemView;
            if (selectedNode != null)
            {
                if (!this.VerifySingleInstanceTools(selectedNode, out excludedToolKeys))
                    return;

                RibbonItemTreeNodeBase nextNode = selectedNode.GetSibling(NodePosition.Next) as RibbonItemTreeNodeBase;

                // if the next node is hidden, for example due to a mdi merge, don't go onto it as its just confusing.
                while (nextNode != null)
                {
                    if (nextNode.IsHiddenDueToMerge == false)
                        break;

                    nextNode = nextNode.GetSibling(NodePosition.Next) as RibbonItemTreeNodeBase;
                }

                // set the selection to that of the next node
                if (nextNode != null)
                    nextNode.Selected = true;
            }

            this.AddItem(selectedNode, this.SelectedNodeRibbonLayoutView, true, false, excludedToolKeys);
        }

        private void btnExport_Click(object sender, EventArgs e)
        {
            this.btnExport.Select();

            using (SaveFileDialog dialog = new SaveFileDialog())
            {
                dialog.AddExtension = true;

                dialog.InitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
                dialog.Title = SR.GetString("CustomizationControlBase_DialogExport_Title");

                dialog.Filter =
                    string.Format("{0} (*.bin)|*.bin| {1}  (*.xml)|*.xml",
                                  SR.GetString("CustomizationControlBase_Dialog_BinaryFormat"),
                                  SR.GetString("CustomizationControlBase_Dialog_XMLFormat"));

                SerializationFormat format = this.defaultSerializationFormat;

                switch (format)
                {
                    case SerializationFormat.Xml:
                        dialog.DefaultExt = ".xml";
                        dialog.FilterIndex = 2;
                        break;
                    case SerializationFormat.Binary:
                        dialog.DefaultExt = ".bin";
                        dialog.FilterIndex = 1;
                        break;
                }

                if (dialog.ShowDialog() == DialogResult.OK)
                {
                    switch (dialog.FilterIndex)
                    {
                        case 1: // 1-based
                            format = SerializationFormat.Binary;
                            break;
                        case 2:
                            format = SerializationFormat.Xml;
                            break;
                    }

                    this.Export(dialog.FileName, format);
                }
            }
        }

        private void btnImport_Click(object sender, EventArgs e)
        {
            this.btnImport.Select();

            using (OpenFileDialog dialog = new OpenFileDialog())
            {
                dialog.InitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
                dialog.Title = SR.GetString("CustomizationControlBase_DialogImport_Title");

                dialog.Filter =
                   string.Format("{0} (*.bin)|*.bin| {1}  (*.xml)|*.xml",
                                 SR.GetString("CustomizationControlBase_Dialog_BinaryFormat"),
                                 SR.GetString("CustomizationControlBase_Dialog_XMLFormat"));

                SerializationFormat format = this.defaultSerializationFormat;

                switch (format)
                {
                    case SerializationFormat.Xml:
                        dialog.DefaultExt = ".xml";
                        dialog.FilterIndex = 2;
                        break;
                    case SerializationFormat.Binary:
                        dialog.DefaultExt = ".bin";
                        dialog.FilterIndex = 1;
                        break;
                }

                if (dialog.ShowDialog() == DialogResult.OK)
                {
                    switch (dialog.FilterIndex)
                    {
                        case 1: // 1-based
                            format = SerializationFormat.Binary;
                            break;
                        case 2:
                            format = SerializationFormat.Xml;
                            break;
                    }

                    this.Import(dialog.FileName, format);
                }
            }
        }

        private void btnMoveDown_Click(object sender, EventArgs e)
        {
            this.MoveItem(this.SelectedNodeRibbonLayoutView, Direction.Down);
        }

        private void btnMoveUp_Click(object sender, EventArgs e)
        {
            this.MoveItem(this.SelectedNodeRibbonLayoutView, Direction.Up);
        }
        #endregion // Buttons
        #region cboAvailableItems

        private void cboAvailableItems_SelectionChanged(object sender, EventArgs e)
        {
            // pass in the default manager to PopulateAvailableItemsView
            if (this.AvailableItemsSelection == AvailableItemsType.CustomTabsAndGroups)
            {
                if (!this.isDefaultToolbarsManagerForCustom)
                {
                    if (this.defaultToolbarsManager != null)
                    {
                        UltraToolbarsManager childManager = this.defaultToolbarsManager.ActiveMdiChildManager;

                        if (childManager != null)
                        {
                            childManager.Dispose();
                            this.defaultToolbarsManager.InternalSetActiveMdiChildManager(null, false);
                        }

                        this.defaultToolbarsManager.Dispose();
                        this.defaultToolbarsManager = null;
                    }

                    this.defaultToolbarsManager = this.CreateToolbarsManagerCopy(this.ToolbarsManager, false);
                    this.isDefaultToolbarsManagerForCustom = true;
                }
            }
            else
            {
                if (this.isDefaultToolbarsManagerForCustom)
                {
                    this.CreateDefaultToolbarsManager(this.ToolbarsManager);
                    this.isDefaultToolbarsManagerForCustom = false;
                }
            }

            this.PopulateAvailableItemsView(this.DefaultToolbarsManager, this.AvailableItemsSelection);
        }
        #endregion // cboAvailableItems

        #region contextMenuManager

        private void contextMenuManager_BeforeToolDropdown(object sender, BeforeToolDropdownEventArgs e)
        {
            this.OnContextMenuManagerBeforeToolDropdown(e);
        }

        private void contextMenuManager_ToolClick(object sender, ToolClickEventArgs e)
        {
            this.OnContextMenuManagerToolClick(e);
        }
        #endregion //contextMenuManager

        #region CustomizationControlBase
        private void CustomizationControlBase_DragOver(object sender, DragEventArgs e)
        {
            e.Effect = DragDropEffects.None;

            if (this.IsDragging && this.dragDropIndicatorManager.IsDropIndicatorVisible)
                this.dragDropIndicatorManager.HideDropIndicator();
        }
        #endregion //CustomizationControlBase

        #region llCollapseAllLeft

        private void llCollapseAllLeft_Click(object sender, EventArgs e)
        {
            this.CollapseTree(this.treeAvailableItemView, this.AvailableItemsSelection);
        }

        private void llCollapseAllLeft_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            this.CollapseTree(this.treeAvailableItemView, this.AvailableItemsSelection);
        }

        private void llCollapseAllLeft_PreviewKeyDown(object sender, PreviewKeyDownEventArgs e)
        {
            if (e.KeyCode == Keys.Space)
                this.CollapseTree(this.treeAvailableItemView, this.AvailableItemsSelection);
        }

        #endregion // llCollapseAllLeft

        #region ToolbarsManager

        private void ToolbarsManager_LoadHelperComplete(object sender, EventArgs e)
        {
            this.Initialize(this.ToolbarsManager);
        }

        private void ToolbarsManager_Restored(object sender, EventArgs e)
        {
            this.Initialize(this.ToolbarsManager);
        }
        #endregion // ToolbarsManager

        #region treeRibbonLayoutView

        private void treeRibbonLayoutView_KeyDown(object sender, KeyEventArgs e)
        {
            UltraTree tree = sender as UltraTree;

            // get the selected node
            if (tree.SelectedNodes.Count > 0)
            {
                RibbonItemTreeNodeBase node = tree.SelectedNodes[0] as RibbonItemTreeNodeBase;

                if (node != null && node.IsOnLayoutView)
                {
                    switch (e.KeyCode)
                    {
                        case Keys.Space:
                            switch (node.ActiveRibbonActionButton)
                            {
                                case ActiveRibbonActionButton.Remove:
                                    node.PerformAction(RibbonItemAction.Remove);
                                    e.Handled = true;
                                    break;
                                case ActiveRibbonActionButton.Modify:
                                    node.PerformAction(RibbonItemAction.Modify);
                                    e.Handled = true;
                                    break;
                                case ActiveRibbonActionButton.ShowHide:
                                    node.PerformAction(node.IsRibbonItemVisible ? RibbonItemAction.Hide : RibbonItemAction.Show);
                                    e.Handled = true;
                                    break;
                                case ActiveRibbonActionButton.NewGroup:
                                    node.PerformAction(RibbonItemAction.NewGroup);
                                    e.Handled = true;
                                    break;
                            }

                            if (!e.Handled && node.IsRibbonItemActionAllowed(RibbonItemAction.Show))
                            {
                                node.PerformAction(node.IsRibbonItemVisible ? RibbonItemAction.Hide : RibbonItemAction.Show);
                            }
                            e.Handled = true;
                            break;

                        case Keys.Delete:
                            if (node.IsRibbonItemActionAllowed(RibbonItemAction.Remove))
                            {
                                node.PerformAction(RibbonItemAction.Remove);
                            }
                            e.Handled = true;
                            break;

                        case Keys.M:
                            if (e.Alt && node.IsRibbonItemActionAllowed(RibbonItemAction.Modify))
                            {
                                node.PerformAction(RibbonItemAction.Modify);
                                e.Handled = true;
                            }
                            break;

                        case Keys.Left:
                            if (e.Control)
                            {
                                node.ActivateNextRibbonActionButton(Direction.Down);
                                e.Handled = true;
                            }
                            break;

                        case Keys.Right:
                            if (e.Control)
                            {
                                node.ActivateNextRibbonActionButton(Direction.Up);
                                e.Handled = true;
                            }
                            break;
                    }
                }
            }
        }
        #endregion // treeRibbonLayoutView

        #endregion // Control Events
        #region Treeview Events
        // The beforecollapse event handler prevents root tree nodes from being collapsed
        protected void treeView_BeforeCollapse(object sender, Infragistics.Win.UltraWinTree.CancelableNodeEventArgs e)
        {
            if (e.TreeNode is ContextualNode)
            {
                e.Cancel = true;
            }
        }

        // AfterActivate and AfterSelect event handlers ensure that the RibbonTreeNodeBase nodes are selected when active, 
        // this prevents the ribbon up/down controls from being enabled for root nodes and 
        // allows the child nodes to be easily identified with active appearance.
        private void treeView_AfterActivate(object sender, NodeEventArgs e)
        {
            if (e.TreeNode != null)
            {
                e.TreeNode.Selected = true;
            }
        }

        // if the node was collapsed, recheck the the ribbon up/down buttons to see if they should still be enabled.
        private void treeView_AfterCollapse(object sender, NodeEventArgs e)
        {
            this.SynchronizeControlsEnabledState();
        }

        // if the node was expanded, recheck the the ribbon up/down buttons to see if they should still be enabled.
        private void treeView_AfterExpand(object sender, NodeEventArgs e)
        {
            this.SynchronizeControlsEnabledState();
        }

        // if the node was selected, recheck the the ribbon up/down buttons to see if they should still be enabled.
        private void treeView_AfterSelect(object sender, Infragistics.Win.UltraWinTree.SelectEventArgs e)
        {
            if (e.NewSelections.Count > 0)
            {
                if (this.mouseDownNode != e.NewSelections[0])
                {
                    // clear out the mousedownnode upon selection changes (other than by mouse) or when the first item isn't what we expect
                    this.mouseDownNode = null;
                }

                RibbonItemTreeNodeBase node = e.NewSelections[0] as RibbonItemTreeNodeBase;
                if (node != null)
                {
                    node.ResetActiveRibbonActionButton();
                    node.Control.ActiveNode = node;
                }
            }
            this.SynchronizeControlsEnabledState();
        }

        private void treeView_DragDrop(object sender, DragEventArgs e)
        {
            UltraTree senderAsTree = sender as UltraTree;
            RibbonItemTreeNodeBase dragNode = e.Data.GetData(DataFormats.Serializable) as RibbonItemTreeNodeBase;
            if (dragNode == null)
                return;

            // find the point the dialog was dropped on.
            Point clientDropPoint = senderAsTree.PointToClient(new Point(e.X, e.Y));
            RibbonItemTreeNodeBase dropNode = senderAsTree.GetNodeFromPoint(clientDropPoint) as RibbonItemTreeNodeBase;
            bool insertOrOverwrite =
                dropNode != null && dropNode.UIElement != null
                ? Utilities.IsPointWithinTopOfRectangle(clientDropPoint, dropNode.UIElement.Rect, 0.50)
                : false;

            // allow move if the intended state is the same control
            bool isCopy = !object.ReferenceEquals(dragNode.Control, senderAsTree);

            List<string> excludedToolKeys = null;
            if (isCopy)
            {
                if (!VerifySingleInstanceTools(dragNode, out excludedToolKeys))
                    return;
            }

            AddItem(dragNode, dropNode, isCopy, insertOrOverwrite, excludedToolKeys);
        }

        private void treeView_DragOver(object sender, DragEventArgs e)
        {
            UltraTree senderAsTree = sender as UltraTree;
            RibbonItemTreeNodeBase dragNode = e.Data.GetData(DataFormats.Serializable) as RibbonItemTreeNodeBase;
            
            Point clientDropPoint = senderAsTree.PointToClient(new Point(e.X, e.Y));
            RibbonItemTreeNodeBase dropNode = senderAsTree.GetNodeFromPoint(clientDropPoint) as RibbonItemTreeNodeBase;
            NodeClientAreaUIElement clientAreaUIElement = null;
            if (dropNode == null)
            {
                clientAreaUIElement = senderAsTree.UIElement.ElementFromPoint( clientDropPoint ) as NodeClientAreaUIElement;

                int totalTreeNodes = senderAsTree.Nodes.Count;
                if (clientAreaUIElement != null && totalTreeNodes > 0)
                {
                    dropNode = senderAsTree.Nodes[totalTreeNodes - 1] as ToolNode;
                    if (dropNode != null && !dropNode.Visible)
                    {
                        dropNode = dropNode.PrevVisibleNode as RibbonItemTreeNodeBase;
                    }
                }
            }

            if (dragNode == null || (dropNode == null && clientAreaUIElement == null))
            {
                e.Effect = DragDropEffects.None;

                if (this.IsDragging)
                    this.dragDropIndicatorManager.HideDropIndicator();
                return;
            }

            bool insertOrOverwrite =
                dropNode != null && dropNode.UIElement != null
                ? Utilities.IsPointWithinTopOfRectangle(clientDropPoint, dropNode.UIElement.Rect, 0.50)
                : false;

            // only the layout view accepts drops
            if (senderAsTree == this.treeRibbonLayoutView)
            {
                // move if the node comes from the same control
                bool isMove = object.ReferenceEquals(dragNode.Control, senderAsTree);

                bool allowDuplicates = dropNode != null ? dragNode.ParentNodesCollection == dropNode.ParentNodesCollection : false;

                // duplicates are always allowed for items other than tools
                bool duplicateOk = dragNode.RibbonItemNodeType != RibbonItemTreeNodeType.ToolNode;

                RibbonItemNodePositionInfo positionInfo = FindPositionInfo(dragNode, dropNode, allowDuplicates | duplicateOk, insertOrOverwrite);

                if (positionInfo == null)
                {
                    e.Effect = DragDropEffects.None;
                    if (this.IsDragging)
                        this.dragDropIndicatorManager.HideDropIndicator();
                    return;
                }

                if (isMove)
                {
                    e.Effect = DragDropEffects.Move;
                }
                else
                {
                    e.Effect = DragDropEffects.Copy;
                }

                if (this.IsDragging)
                {
                    Rectangle elementRect = dropNode != null ? dropNode.UIElement.Rect : clientAreaUIElement.Rect;

                    elementRect.Location = this.FindDropLocation(positionInfo);

                    this.dragDropIndicatorManager.ShowDropIndicator(elementRect, IndicatorAlignment.BeforeElement, Orientation.Horizontal);
                }
            }
        }

        private void treeView_MouseDown(object sender, MouseEventArgs e)
        {
            UltraTree senderAsTree = sender as UltraTree;

            if (e.Button == MouseButtons.Right)
            {
                this.mouseDownNode = senderAsTree.GetNodeFromPoint(e.Location);
            }
        }

        private void treeView_QueryContinueDrag(object sender, QueryContinueDragEventArgs e)
        {
            DragAction dragAction = e.Action;

            if (this.IsDragging)
            {
                if (dragAction == DragAction.Cancel || dragAction == DragAction.Drop)
                {
                    this.DragEnd();
                }

                this.DragMove(Control.MousePosition);
            }
        }

        // The drag/drop handler does the actual drag and drop initiation and processing.  
        // It performs different actions based on what tree it is acting upon.
        private void treeView_SelectionDragStart(object sender, EventArgs e)
        {
            UltraTree senderAsTree = sender as UltraTree;

            if (senderAsTree.SelectedNodes.Count > 0)
            {
                UltraTreeNode dragNode = senderAsTree.SelectedNodes[0];

                // shouldn't be able to do a rearrangement of items in the available items view
                DragDropEffects dragDropFlags = DragDropEffects.All;
                if (object.ReferenceEquals(senderAsTree, this.treeAvailableItemView))
                {
                    dragDropFlags = DragDropEffects.Copy;
                }
                else
                {
                    dragDropFlags = DragDropEffects.Copy | DragDropEffects.Move;
                }

                this.DragStart(dragNode);
                senderAsTree.DoDragDrop(dragNode, dragDropFlags);
            }
        }
        #endregion // Treeview Events

        #region Component Designer generated code
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CustomizationControlBase));
            PopupMenuTool popupMenuTool1 = new PopupMenuTool("RibbonLayoutContext");
            LabelTool labelTool1 = new LabelTool("LabelTool1");
            ButtonTool buttonTool1 = new ButtonTool("NewTab");
            ButtonTool buttonTool2 = new ButtonTool("NewGroup");
            ButtonTool buttonTool3 = new ButtonTool("Modify");
            ButtonTool buttonTool4 = new ButtonTool("Show");
            ButtonTool buttonTool5 = new ButtonTool("Hide");
            ButtonTool buttonTool6 = new ButtonTool("Remove");
            ButtonTool buttonTool7 = new ButtonTool("MoveUp");
            ButtonTool buttonTool8 = new ButtonTool("MoveDown");
            PopupMenuTool popupMenuTool2 = new PopupMenuTool("MoveTo");
            ButtonTool buttonTool9 = new ButtonTool("ResetTab");
            ButtonTool buttonTool10 = new ButtonTool("ResetQAT");
            ButtonTool buttonTool11 = new ButtonTool("ResetRibbon");
            PopupMenuTool popupMenuTool3 = new PopupMenuTool("ResetDropDown");
            ButtonTool buttonTool12 = new ButtonTool("ResetQAT");
            ButtonTool buttonTool13 = new ButtonTool("ResetSelectedTab");
            ButtonTool buttonTool14 = new ButtonTool("ResetRibbon");
            PopupMenuTool popupMenuTool4 = new PopupMenuTool("MoveTo");
            ButtonTool buttonTool15 = new ButtonTool("ResetRibbon");
            ButtonTool buttonTool16 = new ButtonTool("ResetSelectedTab");
            ButtonTool buttonTool17 = new ButtonTool("NewTab");
            ButtonTool buttonTool18 = new ButtonTool("NewGroup");
            ButtonTool buttonTool19 = new ButtonTool("Hide");
            ButtonTool buttonTool20 = new ButtonTool("Show");
            ButtonTool buttonTool21 = new ButtonTool("Modify");
            ButtonTool buttonTool22 = new ButtonTool("ResetTab");
            ButtonTool buttonTool23 = new ButtonTool("Remove");
            ButtonTool buttonTool24 = new ButtonTool("ResetQAT");
            ButtonTool buttonTool25 = new ButtonTool("MoveUp");
            ButtonTool buttonTool26 = new ButtonTool("MoveDown");
            ListTool listTool1 = new ListTool("CurrentList");
            LabelTool labelTool2 = new LabelTool("LabelTool1");
            Infragistics.Win.UltraWinTree.Override override1 = new Infragistics.Win.UltraWinTree.Override();
            Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance2 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance3 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance4 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance5 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinTree.Override override2 = new Infragistics.Win.UltraWinTree.Override();
            Infragistics.Win.Appearance appearance6 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance7 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance8 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance9 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance10 = new Infragistics.Win.Appearance();
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this._CustomizationControlBase_Toolbars_Dock_Area_Left = new UltraToolbarsDockArea();
            this.contextMenuManager = new UltraToolbarsManager(this.components);
            this.treeRibbonLayoutView = new UltraTree();
            this.messageBoxManager = new UltraMessageBoxManager(this.components);
            this._CustomizationControlBase_Toolbars_Dock_Area_Right = new UltraToolbarsDockArea();
            this._CustomizationControlBase_Toolbars_Dock_Area_Top = new UltraToolbarsDockArea();
            this._CustomizationControlBase_Toolbars_Dock_Area_Bottom = new UltraToolbarsDockArea();
            this.inboxControlStyler1 = new Infragistics.Win.AppStyling.Runtime.InboxControlStyler(this.components);
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.lblHeader = new UltraLabel();
            this.pnlCenterRight = new System.Windows.Forms.Panel();
            this.gbRight = new UltraGroupBox();
            this.pnlLeft = new System.Windows.Forms.Panel();
            this.gbLeft = new UltraGroupBox();
            this.cboAvailableItems = new Infragistics.Win.UltraWinEditors.UltraComboEditor();
            this.treeAvailableItemView = new UltraTree();
            this.flpCollapseLeft = new System.Windows.Forms.FlowLayoutPanel();
            this.llCollapseAllLeft = new System.Windows.Forms.LinkLabel();
            this.pnlCenterLeft = new System.Windows.Forms.Panel();
            this.btnAdd = new UltraButton();
            this.panelRight = new System.Windows.Forms.Panel();
            this.btnMoveDown = new UltraButton();
            this.btnMoveUp = new UltraButton();
            this.gbBottom = new UltraGroupBox();
            this.pnlBottomRight = new System.Windows.Forms.Panel();
            this.btnExport = new UltraButton();
            this.btnReset = new UltraDropDownButton();
            this.btnImport = new UltraButton();
            this.pnlBottomLeft = new System.Windows.Forms.Panel();
            this.lblImportExport = new UltraLabel();
            this.lblReset = new UltraLabel();
            this.bgPanel = new UltraPanel();
            this.tlpBottomRight = new System.Windows.Forms.TableLayoutPanel();
            ((System.ComponentModel.ISupportInitialize)(this.contextMenuManager)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.treeRibbonLayoutView)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.inboxControlStyler1)).BeginInit();
            this.tableLayoutPanel1.SuspendLayout();
            this.pnlCenterRight.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gbRight)).BeginInit();
            this.pnlLeft.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gbLeft)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cboAvailableItems)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.treeAvailableItemView)).BeginInit();
            this.flpCollapseLeft.SuspendLayout();
            this.pnlCenterLeft.SuspendLayout();
            this.panelRight.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gbBottom)).BeginInit();
            this.tlpBottomRight.SuspendLayout();
            this.pnlBottomRight.SuspendLayout();
            this.pnlBottomLeft.SuspendLayout();
            this.bgPanel.ClientArea.SuspendLayout();
            this.bgPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // imageList1
            // 
            this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
            this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList1.Images.SetKeyName(0, "ButtonAdd.png");
            this.imageList1.Images.SetKeyName(1, "ButtonAddTab.png");
            this.imageList1.Images.SetKeyName(2, "ButtonDown.png");
            this.imageList1.Images.SetKeyName(3, "ButtonUp.png");
            // 
            // _CustomizationControlBase_Toolbars_Dock_Area_Left
            // 
            this._CustomizationControlBase_Toolbars_Dock_Area_Left.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._CustomizationControlBase_Toolbars_Dock_Area_Left.BackColor = System.Drawing.SystemColors.Control;
            this._CustomizationControlBase_Toolbars_Dock_Area_Left.DockedPosition = DockedPosition.Left;
            this._CustomizationControlBase_Toolbars_Dock_Area_Left.ForeColor = System.Drawing.SystemColors.ControlText;
            this._CustomizationControlBase_Toolbars_Dock_Area_Left.Location = new System.Drawing.Point(0, 0);
            this._CustomizationControlBase_Toolbars_Dock_Area_Left.Name = "_CustomizationControlBase_Toolbars_Dock_Area_Left";
            this._CustomizationControlBase_Toolbars_Dock_Area_Left.Size = new System.Drawing.Size(0, 630);
            this._CustomizationControlBase_Toolbars_Dock_Area_Left.ToolbarsManager = this.contextMenuManager;
            // 
            // contextMenuManager
            // 
            this.contextMenuManager.DesignerFlags = 1;
            this.contextMenuManager.ShowFullMenusDelay = 500;
            popupMenuTool1.Settings.LabelDisplayStyle = LabelMenuDisplayStyle.Header;
            popupMenuTool1.SharedPropsInternal.Caption = "RibbonLayoutContext";
            buttonTool3.InstanceProps.IsFirstInGroup = true;
            buttonTool7.InstanceProps.IsFirstInGroup = true;
            buttonTool9.InstanceProps.IsFirstInGroup = true;
            buttonTool10.InstanceProps.IsFirstInGroup = true;
            popupMenuTool1.Tools.AddRange(new ToolBase[] {
            labelTool1,
            buttonTool1,
            buttonTool2,
            buttonTool3,
            buttonTool4,
            buttonTool5,
            buttonTool6,
            buttonTool7,
            buttonTool8,
            popupMenuTool2,
            buttonTool9,
            buttonTool10,
            buttonTool11});
            popupMenuTool3.SharedPropsInternal.Caption = "ResetDropDown";
            popupMenuTool3.Tools.AddRange(new ToolBase[] {
            buttonTool12,
            buttonTool13,
            buttonTool14});
            popupMenuTool4.Settings.LabelDisplayStyle = LabelMenuDisplayStyle.Header;
            popupMenuTool4.SharedPropsInternal.Caption = "Move To";
            buttonTool15.SharedPropsInternal.Caption = "Reset all customizations";
            buttonTool16.SharedPropsInternal.Caption = "Reset only the selected Ribbon Tab";
            buttonTool16.SharedPropsInternal.Visible = false;
            buttonTool17.SharedPropsInternal.Caption = "Add New Tab";
            buttonTool18.SharedPropsInternal.Caption = "Add New Group";
            buttonTool19.SharedPropsInternal.Caption = "Hide";
            buttonTool20.SharedPropsInternal.Caption = "Show";
            buttonTool21.SharedPropsInternal.Caption = "Modify";
            buttonTool22.SharedPropsInternal.Caption = "Reset Tab";
            buttonTool23.SharedPropsInternal.Caption = "Remove";
            buttonTool24.SharedPropsInternal.Caption = "Reset the Quick Access Toolbar";
            buttonTool24.SharedPropsInternal.Visible = false;
            buttonTool25.SharedPropsInternal.Caption = "Move Up";
            buttonTool26.SharedPropsInternal.Caption = "Move Down";
            labelTool2.SharedPropsInternal.Caption = "LabelTool1";
            this.contextMenuManager.Tools.AddRange(new ToolBase[] {
            popupMenuTool1,
            popupMenuTool3,
            popupMenuTool4,
            buttonTool15,
            buttonTool16,
            buttonTool17,
            buttonTool18,
            buttonTool19,
            buttonTool20,
            buttonTool21,
            buttonTool22,
            buttonTool23,
            buttonTool24,
            buttonTool25,
            buttonTool26,
            listTool1,
            labelTool2});
            this.contextMenuManager.BeforeToolDropdown += new BeforeToolDropdownEventHandler(this.contextMenuManager_BeforeToolDropdown);
            this.contextMenuManager.ToolClick += new ToolClickEventHandler(this.contextMenuManager_ToolClick);
            // 
            // treeRibbonLayoutView
            // 
            this.treeRibbonLayoutView.AllowDrop = true;
            this.treeRibbonLayoutView.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.contextMenuManager.SetContextMenuUltra(this.treeRibbonLayoutView, "RibbonLayoutContext");
            this.treeRibbonLayoutView.FullRowSelect = true;
            this.treeRibbonLayoutView.HideSelection = false;
            this.treeRibbonLayoutView.Location = new System.Drawing.Point(3, 86);
            this.treeRibbonLayoutView.Name = "treeRibbonLayoutView";
            override1.SelectionType = Infragistics.Win.UltraWinTree.SelectType.SingleAutoDrag;
            override1.ShowExpansionIndicator = ShowExpansionIndicator.CheckOnExpand;
            this.treeRibbonLayoutView.Override = override1;
            this.treeRibbonLayoutView.PathSeparator = "  >  ";
            this.treeRibbonLayoutView.ScrollBounds = ScrollBounds.ScrollToLastItem;
            this.treeRibbonLayoutView.ShowLines = false;
            this.treeRibbonLayoutView.ShowRootLines = false;
            this.treeRibbonLayoutView.Size = new System.Drawing.Size(304, 365);
            this.treeRibbonLayoutView.TabIndex = 17;
            this.treeRibbonLayoutView.AfterCollapse += new AfterNodeChangedEventHandler(this.treeView_AfterCollapse);
            this.treeRibbonLayoutView.AfterExpand += new AfterNodeChangedEventHandler(this.treeView_AfterExpand);
            this.treeRibbonLayoutView.AfterSelect += new AfterNodeSelectEventHandler(this.treeView_AfterSelect);
            this.treeRibbonLayoutView.BeforeCollapse += new BeforeNodeChangedEventHandler(this.treeView_BeforeCollapse);
            this.treeRibbonLayoutView.SelectionDragStart += new System.EventHandler(this.treeView_SelectionDragStart);
            this.treeRibbonLayoutView.DragDrop += new System.Windows.Forms.DragEventHandler(this.treeView_DragDrop);
            this.treeRibbonLayoutView.DragOver += new System.Windows.Forms.DragEventHandler(this.treeView_DragOver);
            this.treeRibbonLayoutView.QueryContinueDrag += new System.Windows.Forms.QueryContinueDragEventHandler(this.treeView_QueryContinueDrag);
            this.treeRibbonLayoutView.KeyDown += new System.Windows.Forms.KeyEventHandler(this.treeRibbonLayoutView_KeyDown);
            this.treeRibbonLayoutView.MouseDown += new System.Windows.Forms.MouseEventHandler(this.treeView_MouseDown);
            this.treeRibbonLayoutView.AfterActivate += new AfterNodeChangedEventHandler(this.treeView_AfterActivate);
            // 
            // _CustomizationControlBase_Toolbars_Dock_Area_Right
            // 
            this._CustomizationControlBase_Toolbars_Dock_Area_Right.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._CustomizationControlBase_Toolbars_Dock_Area_Right.BackColor = System.Drawing.SystemColors.Control;
            this._CustomizationControlBase_Toolbars_Dock_Area_Right.DockedPosition = DockedPosition.Right;
            this._CustomizationControlBase_Toolbars_Dock_Area_Right.ForeColor = System.Drawing.SystemColors.ControlText;
            this._CustomizationControlBase_Toolbars_Dock_Area_Right.Location = new System.Drawing.Point(750, 0);
            this._CustomizationControlBase_Toolbars_Dock_Area_Right.Name = "_CustomizationControlBase_Toolbars_Dock_Area_Right";
            this._CustomizationControlBase_Toolbars_Dock_Area_Right.Size = new System.Drawing.Size(0, 630);
            this._CustomizationControlBase_Toolbars_Dock_Area_Right.ToolbarsManager = this.contextMenuManager;
            // 
            // _CustomizationControlBase_Toolbars_Dock_Area_Top
            // 
            this._CustomizationControlBase_Toolbars_Dock_Area_Top.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._CustomizationControlBase_Toolbars_Dock_Area_Top.BackColor = System.Drawing.SystemColors.Control;
            this._CustomizationControlBase_Toolbars_Dock_Area_Top.DockedPosition = DockedPosition.Top;
            this._CustomizationControlBase_Toolbars_Dock_Area_Top.ForeColor = System.Drawing.SystemColors.ControlText;
            this._CustomizationControlBase_Toolbars_Dock_Area_Top.Location = new System.Drawing.Point(0, 0);
            this._CustomizationControlBase_Toolbars_Dock_Area_Top.Name = "_CustomizationControlBase_Toolbars_Dock_Area_Top";
            this._CustomizationControlBase_Toolbars_Dock_Area_Top.Size = new System.Drawing.Size(750, 0);
            this._CustomizationControlBase_Toolbars_Dock_Area_Top.ToolbarsManager = this.contextMenuManager;
            // 
            // _CustomizationControlBase_Toolbars_Dock_Area_Bottom
            // 
            this._CustomizationControlBase_Toolbars_Dock_Area_Bottom.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._CustomizationControlBase_Toolbars_Dock_Area_Bottom.BackColor = System.Drawing.SystemColors.Control;
            this._CustomizationControlBase_Toolbars_Dock_Area_Bottom.DockedPosition = DockedPosition.Bottom;
            this._CustomizationControlBase_Toolbars_Dock_Area_Bottom.ForeColor = System.Drawing.SystemColors.ControlText;
            this._CustomizationControlBase_Toolbars_Dock_Area_Bottom.Location = new System.Drawing.Point(0, 630);
            this._CustomizationControlBase_Toolbars_Dock_Area_Bottom.Name = "_CustomizationControlBase_Toolbars_Dock_Area_Bottom";
            this._CustomizationControlBase_Toolbars_Dock_Area_Bottom.Size = new System.Drawing.Size(750, 0);
            this._CustomizationControlBase_Toolbars_Dock_Area_Bottom.ToolbarsManager = this.contextMenuManager;
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.ColumnCount = 6;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 15F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 44F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 44F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 15F));
            this.tableLayoutPanel1.Controls.Add(this.lblHeader, 1, 1);
            this.tableLayoutPanel1.Controls.Add(this.pnlCenterRight, 3, 2);
            this.tableLayoutPanel1.Controls.Add(this.pnlLeft, 1, 2);
            this.tableLayoutPanel1.Controls.Add(this.pnlCenterLeft, 2, 2);
            this.tableLayoutPanel1.Controls.Add(this.panelRight, 4, 2);
            this.tableLayoutPanel1.Controls.Add(this.gbBottom, 1, 3);
            this.tableLayoutPanel1.Controls.Add(this.pnlBottomRight, 3, 4);
            this.tableLayoutPanel1.Controls.Add(this.pnlBottomLeft, 1, 4);
            this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 6;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 10F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 100F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(750, 630);
            this.inboxControlStyler1.SetStyleSettings(this.tableLayoutPanel1, new Infragistics.Win.AppStyling.Runtime.InboxControlStyleSettings(DefaultableBoolean.False));
            this.tableLayoutPanel1.TabIndex = 99;
            // 
            // lblHeader
            // 
            appearance1.TextHAlignAsString = "Left";
            appearance1.TextVAlignAsString = "Middle";
            this.lblHeader.Appearance = appearance1;
            this.lblHeader.AutoSize = true;
            this.tableLayoutPanel1.SetColumnSpan(this.lblHeader, 4);
            this.lblHeader.Dock = System.Windows.Forms.DockStyle.Top;
            this.lblHeader.Location = new System.Drawing.Point(18, 13);
            this.lblHeader.Name = "lblHeader";
            this.lblHeader.Size = new System.Drawing.Size(714, 14);
            this.lblHeader.TabIndex = 0;
            this.lblHeader.Text = "Customize the <something>";
            // 
            // pnlCenterRight
            // 
            this.pnlCenterRight.Controls.Add(this.gbRight);
            this.pnlCenterRight.Controls.Add(this.treeRibbonLayoutView);
            this.pnlCenterRight.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlCenterRight.Location = new System.Drawing.Point(378, 33);
            this.pnlCenterRight.Name = "pnlCenterRight";
            this.pnlCenterRight.Size = new System.Drawing.Size(310, 454);
            this.inboxControlStyler1.SetStyleSettings(this.pnlCenterRight, new Infragistics.Win.AppStyling.Runtime.InboxControlStyleSettings(DefaultableBoolean.False));
            this.pnlCenterRight.TabIndex = 3;
            // 
            // gbRight
            // 
            this.gbRight.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            appearance2.BackColor = System.Drawing.Color.Transparent;
            this.gbRight.Appearance = appearance2;
            this.gbRight.BorderStyle = GroupBoxBorderStyle.HeaderSolid;
            appearance3.FontData.BoldAsString = "True";
            this.gbRight.HeaderAppearance = appearance3;
            this.gbRight.Location = new System.Drawing.Point(2, 5);
            this.gbRight.Name = "gbRight";
            this.gbRight.Size = new System.Drawing.Size(308, 14);
            this.gbRight.TabIndex = 13;
            this.gbRight.UseAppStyling = false;
            // 
            // pnlLeft
            // 
            this.pnlLeft.Controls.Add(this.gbLeft);
            this.pnlLeft.Controls.Add(this.cboAvailableItems);
            this.pnlLeft.Controls.Add(this.treeAvailableItemView);
            this.pnlLeft.Controls.Add(this.flpCollapseLeft);
            this.pnlLeft.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlLeft.Location = new System.Drawing.Point(18, 33);
            this.pnlLeft.Name = "pnlLeft";
            this.pnlLeft.Size = new System.Drawing.Size(310, 454);
            this.inboxControlStyler1.SetStyleSettings(this.pnlLeft, new Infragistics.Win.AppStyling.Runtime.InboxControlStyleSettings(DefaultableBoolean.False));
            this.pnlLeft.TabIndex = 1;
            // 
            // gbLeft
            // 
            this.gbLeft.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            appearance4.BackColor = System.Drawing.Color.Transparent;
            this.gbLeft.Appearance = appearance4;
            this.gbLeft.BorderStyle = GroupBoxBorderStyle.HeaderSolid;
            appearance5.FontData.BoldAsString = "True";
            this.gbLeft.HeaderAppearance = appearance5;
            this.gbLeft.Location = new System.Drawing.Point(2, 5);
            this.gbLeft.Name = "gbLeft";
            this.gbLeft.Size = new System.Drawing.Size(308, 14);
            this.gbLeft.TabIndex = 8;
            this.gbLeft.UseAppStyling = false;
            // 
            // cboAvailableItems
            // 
            this.cboAvailableItems.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.cboAvailableItems.DisplayStyle = EmbeddableElementDisplayStyle.WindowsVista;
            this.cboAvailableItems.DropDownStyle = Infragistics.Win.DropDownStyle.DropDownList;
            this.cboAvailableItems.Location = new System.Drawing.Point(3, 27);
            this.cboAvailableItems.Name = "cboAvailableItems";
            this.cboAvailableItems.Size = new System.Drawing.Size(306, 21);
            this.cboAvailableItems.TabIndex = 9;
            this.cboAvailableItems.SelectionChanged += new System.EventHandler(this.cboAvailableItems_SelectionChanged);
            // 
            // treeAvailableItemView
            // 
            this.treeAvailableItemView.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.treeAvailableItemView.FullRowSelect = true;
            this.treeAvailableItemView.HideSelection = false;
            this.treeAvailableItemView.Location = new System.Drawing.Point(3, 86);
            this.treeAvailableItemView.Name = "treeAvailableItemView";
            override2.SelectionType = Infragistics.Win.UltraWinTree.SelectType.SingleAutoDrag;
            override2.ShowExpansionIndicator = ShowExpansionIndicator.CheckOnExpand;
            this.treeAvailableItemView.Override = override2;
            this.treeAvailableItemView.PathSeparator = "  >  ";
            this.treeAvailableItemView.ScrollBounds = ScrollBounds.ScrollToLastItem;
            this.treeAvailableItemView.ShowLines = false;
            this.treeAvailableItemView.ShowRootLines = false;
            this.treeAvailableItemView.Size = new System.Drawing.Size(304, 365);
            this.treeAvailableItemView.TabIndex = 11;
            this.treeAvailableItemView.AfterCollapse += new AfterNodeChangedEventHandler(this.treeView_AfterCollapse);
            this.treeAvailableItemView.AfterExpand += new AfterNodeChangedEventHandler(this.treeView_AfterExpand);
            this.treeAvailableItemView.AfterSelect += new AfterNodeSelectEventHandler(this.treeView_AfterSelect);
            this.treeAvailableItemView.BeforeCollapse += new BeforeNodeChangedEventHandler(this.treeView_BeforeCollapse);
            this.treeAvailableItemView.SelectionDragStart += new System.EventHandler(this.treeView_SelectionDragStart);
            this.treeAvailableItemView.DragOver += new System.Windows.Forms.DragEventHandler(this.treeView_DragOver);
            this.treeAvailableItemView.QueryContinueDrag += new System.Windows.Forms.QueryContinueDragEventHandler(this.treeView_QueryContinueDrag);
            this.treeAvailableItemView.AfterActivate += new AfterNodeChangedEventHandler(this.treeView_AfterActivate);
            // 
            // flpCollapseLeft
            // 
            this.flpCollapseLeft.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.flpCollapseLeft.AutoSize = true;
            this.flpCollapseLeft.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.flpCollapseLeft.Controls.Add(this.llCollapseAllLeft);
            this.flpCollapseLeft.FlowDirection = System.Windows.Forms.FlowDirection.RightToLeft;
            this.flpCollapseLeft.Location = new System.Drawing.Point(301, 66);
            this.flpCollapseLeft.Name = "flpCollapseLeft";
            this.flpCollapseLeft.Size = new System.Drawing.Size(6, 13);
            this.inboxControlStyler1.SetStyleSettings(this.flpCollapseLeft, new Infragistics.Win.AppStyling.Runtime.InboxControlStyleSettings(DefaultableBoolean.False));
            this.flpCollapseLeft.TabIndex = 10;
            // 
            // llCollapseAllLeft
            // 
            this.llCollapseAllLeft.AutoSize = true;
            this.llCollapseAllLeft.LinkBehavior = System.Windows.Forms.LinkBehavior.AlwaysUnderline;
            this.llCollapseAllLeft.Location = new System.Drawing.Point(3, 0);
            this.llCollapseAllLeft.Name = "llCollapseAllLeft";
            this.llCollapseAllLeft.Size = new System.Drawing.Size(0, 13);
            this.inboxControlStyler1.SetStyleSettings(this.llCollapseAllLeft, new Infragistics.Win.AppStyling.Runtime.InboxControlStyleSettings(DefaultableBoolean.Default));
            this.llCollapseAllLeft.TabIndex = 10;
            this.llCollapseAllLeft.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.llCollapseAllLeft_LinkClicked);
            this.llCollapseAllLeft.Click += new System.EventHandler(this.llCollapseAllLeft_Click);
            this.llCollapseAllLeft.PreviewKeyDown += new System.Windows.Forms.PreviewKeyDownEventHandler(this.llCollapseAllLeft_PreviewKeyDown);
            // 
            // pnlCenterLeft
            // 
            this.pnlCenterLeft.Controls.Add(this.btnAdd);
            this.pnlCenterLeft.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlCenterLeft.Location = new System.Drawing.Point(334, 33);
            this.pnlCenterLeft.Name = "pnlCenterLeft";
            this.pnlCenterLeft.Size = new System.Drawing.Size(38, 454);
            this.inboxControlStyler1.SetStyleSettings(this.pnlCenterLeft, new Infragistics.Win.AppStyling.Runtime.InboxControlStyleSettings(DefaultableBoolean.False));
            this.pnlCenterLeft.TabIndex = 2;
            // 
            // btnAdd
            // 
            this.btnAdd.Anchor = System.Windows.Forms.AnchorStyles.None;
            appearance6.Image = "ButtonAdd.png";
            appearance6.ImageHAlign = HAlign.Center;
            appearance6.ImageVAlign = VAlign.Middle;
            this.btnAdd.Appearance = appearance6;
            this.btnAdd.ButtonStyle = UIElementButtonStyle.Office2007RibbonButton;
            this.btnAdd.ImageList = this.imageList1;
            this.btnAdd.Location = new System.Drawing.Point(2, 256);
            this.btnAdd.Name = "btnAdd";
            this.btnAdd.ShowOutline = false;
            this.btnAdd.Size = new System.Drawing.Size(35, 25);
            this.btnAdd.TabIndex = 12;
            this.btnAdd.UseOsThemes = DefaultableBoolean.False;
            this.btnAdd.Click += new System.EventHandler(this.btnAdd_Click);
            // 
            // panelRight
            // 
            this.panelRight.Controls.Add(this.btnMoveDown);
            this.panelRight.Controls.Add(this.btnMoveUp);
            this.panelRight.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelRight.Location = new System.Drawing.Point(694, 33);
            this.panelRight.Name = "panelRight";
            this.panelRight.Size = new System.Drawing.Size(38, 454);
            this.inboxControlStyler1.SetStyleSettings(this.panelRight, new Infragistics.Win.AppStyling.Runtime.InboxControlStyleSettings(DefaultableBoolean.False));
            this.panelRight.TabIndex = 4;
            // 
            // btnMoveDown
            // 
            this.btnMoveDown.Anchor = System.Windows.Forms.AnchorStyles.None;
            appearance7.Image = "ButtonDown.png";
            appearance7.ImageHAlign = HAlign.Center;
            this.btnMoveDown.Appearance = appearance7;
            this.btnMoveDown.ButtonStyle = UIElementButtonStyle.Office2007RibbonButton;
            this.btnMoveDown.ImageList = this.imageList1;
            this.btnMoveDown.Location = new System.Drawing.Point(0, 271);
            this.btnMoveDown.Name = "btnMoveDown";
            this.btnMoveDown.ShowOutline = false;
            this.btnMoveDown.Size = new System.Drawing.Size(35, 25);
            this.btnMoveDown.TabIndex = 19;
            this.btnMoveDown.UseOsThemes = DefaultableBoolean.False;
            this.btnMoveDown.Click += new System.EventHandler(this.btnMoveDown_Click);
            // 
            // btnMoveUp
            // 
            this.btnMoveUp.Anchor = System.Windows.Forms.AnchorStyles.None;
            appearance8.Image = "ButtonUp.png";
            appearance8.ImageHAlign = HAlign.Center;
            this.btnMoveUp.Appearance = appearance8;
            this.btnMoveUp.ButtonStyle = UIElementButtonStyle.Office2007RibbonButton;
            this.btnMoveUp.ImageList = this.imageList1;
            this.btnMoveUp.Location = new System.Drawing.Point(0, 241);
            this.btnMoveUp.Name = "btnMoveUp";
            this.btnMoveUp.ShowOutline = false;
            this.btnMoveUp.Size = new System.Drawing.Size(35, 25);
            this.btnMoveUp.TabIndex = 18;
            this.btnMoveUp.UseOsThemes = DefaultableBoolean.False;
            this.btnMoveUp.Click += new System.EventHandler(this.btnMoveUp_Click);
            // 
            // gbBottom
            // 
            appearance9.BackColor = System.Drawing.Color.Transparent;
            this.gbBottom.Appearance = appearance9;
            this.gbBottom.BorderStyle = GroupBoxBorderStyle.HeaderSolid;
            this.tableLayoutPanel1.SetColumnSpan(this.gbBottom, 3);
            this.gbBottom.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            appearance10.FontData.BoldAsString = "True";
            this.gbBottom.HeaderAppearance = appearance10;
            this.gbBottom.Location = new System.Drawing.Point(18, 493);
            this.gbBottom.Name = "gbBottom";
            this.gbBottom.Size = new System.Drawing.Size(670, 14);
            this.gbBottom.TabIndex = 5;
            this.gbBottom.UseAppStyling = false;
            // 
            // tlpBottomRight
            // 
            this.tlpBottomRight.ColumnCount = 2;
            this.tlpBottomRight.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tlpBottomRight.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tlpBottomRight.Controls.Add(this.btnImport, 0, 0);
            this.tlpBottomRight.Controls.Add(this.btnExport, 1, 0);
            this.tlpBottomRight.Controls.Add(this.btnReset, 0, 1);
            this.tlpBottomRight.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tlpBottomRight.Location = new System.Drawing.Point(0, 0);
            this.tlpBottomRight.Name = "tlpBottomRight";
            this.tlpBottomRight.Padding = new System.Windows.Forms.Padding(0, 0, 0, 0);
            this.tlpBottomRight.RowCount = 3;
            this.tlpBottomRight.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tlpBottomRight.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tlpBottomRight.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tlpBottomRight.Size = new System.Drawing.Size(489, 482);
            this.tlpBottomRight.TabIndex = 0;
            // 
            // pnlBottomRight
            // 
            this.pnlBottomRight.Controls.Add(this.tlpBottomRight);
            this.pnlBottomRight.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlBottomRight.Location = new System.Drawing.Point(378, 513);
            this.pnlBottomRight.Name = "pnlBottomRight";
            this.pnlBottomRight.Size = new System.Drawing.Size(310, 94);
            this.inboxControlStyler1.SetStyleSettings(this.pnlBottomRight, new Infragistics.Win.AppStyling.Runtime.InboxControlStyleSettings(DefaultableBoolean.False));
            this.pnlBottomRight.TabIndex = 7;
            // 
            // btnExport
            // 
            this.btnExport.AutoSize = true;
            this.btnExport.ButtonStyle = UIElementButtonStyle.Office2007RibbonButton;
            this.btnExport.Location = new System.Drawing.Point(84, 7);
            this.btnExport.MinimumSize = new System.Drawing.Size(75, 23);
            this.btnExport.Name = "btnExport";
            this.btnExport.ShowOutline = false;
            this.btnExport.Size = new System.Drawing.Size(75, 23);
            this.btnExport.TabIndex = 24;
            this.btnExport.Text = "Export";
            this.btnExport.UseOsThemes = DefaultableBoolean.False;
            this.btnExport.Click += new System.EventHandler(this.btnExport_Click);
            // 
            // btnReset
            // 
            this.btnReset.AutoSize = true;
            this.btnReset.ButtonStyle = UIElementButtonStyle.Office2007RibbonButton;
            this.btnReset.Location = new System.Drawing.Point(3, 36);
            this.btnReset.MinimumSize = new System.Drawing.Size(75, 23);
            this.btnReset.Name = "btnReset";
            this.btnReset.ShowOutline = false;
            this.btnReset.Size = new System.Drawing.Size(75, 23);
            this.btnReset.Style = SplitButtonDisplayStyle.DropDownButtonOnly;
            this.btnReset.TabIndex = 25;
            this.btnReset.Text = "Reset";
            this.btnReset.UseOsThemes = DefaultableBoolean.False;
            // 
            // btnImport
            // 
            this.btnImport.AutoSize = true;
            this.btnImport.ButtonStyle = UIElementButtonStyle.Office2007RibbonButton;
            this.btnImport.Location = new System.Drawing.Point(3, 7);
            this.btnImport.MinimumSize = new System.Drawing.Size(75, 23);
            this.btnImport.Name = "btnImport";
            this.btnImport.ShowOutline = false;
            this.btnImport.Size = new System.Drawing.Size(75, 23);
            this.btnImport.TabIndex = 23;
            this.btnImport.Text = "Import";
            this.btnImport.UseOsThemes = DefaultableBoolean.False;
            this.btnImport.Click += new System.EventHandler(this.btnImport_Click);
            // 
            // pnlBottomLeft
            // 
            this.tableLayoutPanel1.SetColumnSpan(this.pnlBottomLeft, 2);
            this.pnlBottomLeft.Controls.Add(this.lblImportExport);
            this.pnlBottomLeft.Controls.Add(this.lblReset);
            this.pnlBottomLeft.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlBottomLeft.Location = new System.Drawing.Point(18, 513);
            this.pnlBottomLeft.Name = "pnlBottomLeft";
            this.pnlBottomLeft.Size = new System.Drawing.Size(354, 94);
            this.inboxControlStyler1.SetStyleSettings(this.pnlBottomLeft, new Infragistics.Win.AppStyling.Runtime.InboxControlStyleSettings(DefaultableBoolean.False));
            this.pnlBottomLeft.TabIndex = 6;
            // 
            // lblImportExport
            // 
            this.lblImportExport.AutoSize = true;
            this.lblImportExport.Location = new System.Drawing.Point(3, 12);
            this.lblImportExport.Name = "lblImportExport";
            this.lblImportExport.Size = new System.Drawing.Size(0, 0);
            this.lblImportExport.TabIndex = 20;
            // 
            // lblReset
            // 
            this.lblReset.AutoSize = true;
            this.lblReset.Location = new System.Drawing.Point(3, 41);
            this.lblReset.Name = "lblReset";
            this.lblReset.Size = new System.Drawing.Size(0, 0);
            this.lblReset.TabIndex = 21;
            // 
            // bgPanel
            // 
            this.bgPanel.AutoScroll = true;
            this.bgPanel.AutoScrollMinSize = new System.Drawing.Size(750, 630);
            this.bgPanel.Enabled = false;
            // 
            // bgPanel.ClientArea
            // 
            this.bgPanel.ClientArea.Controls.Add(this.tableLayoutPanel1);
            this.bgPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.bgPanel.Location = new System.Drawing.Point(0, 0);
            this.bgPanel.Name = "bgPanel";
            this.bgPanel.Size = new System.Drawing.Size(750, 630);
            this.bgPanel.TabIndex = 104;
            // 
            // messageBoxManager
            // 
            this.messageBoxManager.ContainingControl = this;
            // 
            // CustomizationControlBase
            // 
            this.Controls.Add(this.bgPanel);
            this.Controls.Add(this._CustomizationControlBase_Toolbars_Dock_Area_Left);
            this.Controls.Add(this._CustomizationControlBase_Toolbars_Dock_Area_Right);
            this.Controls.Add(this._CustomizationControlBase_Toolbars_Dock_Area_Top);
            this.Controls.Add(this._CustomizationControlBase_Toolbars_Dock_Area_Bottom);
            this.Name = "CustomizationControlBase";
            this.Size = new System.Drawing.Size(750, 630);
            this.TabStop = false;
            this.AllowDrop = true;
            this.DragOver += new System.Windows.Forms.DragEventHandler(this.CustomizationControlBase_DragOver);
            this.inboxControlStyler1.SetStyleSettings(this, new Infragistics.Win.AppStyling.Runtime.InboxControlStyleSettings(DefaultableBoolean.Default));
            ((System.ComponentModel.ISupportInitialize)(this.contextMenuManager)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.treeRibbonLayoutView)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.inboxControlStyler1)).EndInit();
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.pnlCenterRight.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gbRight)).EndInit();
            this.pnlLeft.ResumeLayout(false);
            this.pnlLeft.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gbLeft)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cboAvailableItems)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.treeAvailableItemView)).EndInit();
            this.flpCollapseLeft.ResumeLayout(false);
            this.flpCollapseLeft.PerformLayout();
            this.pnlCenterLeft.ResumeLayout(false);
            this.panelRight.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gbBottom)).EndInit();
            this.tlpBottomRight.ResumeLayout(false);
            this.tlpBottomRight.PerformLayout();
            this.pnlBottomRight.ResumeLayout(false);
            this.pnlBottomLeft.ResumeLayout(false);
            this.pnlBottomLeft.PerformLayout();
            this.bgPanel.ClientArea.ResumeLayout(false);
            this.bgPanel.ResumeLayout(false);
            this.ResumeLayout(false);
        }
        #endregion // Component Designer generated code
    }
}
