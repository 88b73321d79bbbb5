using System;
using System.Drawing;
using Infragistics;
using Infragistics.Shared;
using Infragistics.Win;
using Infragistics.Win.AppStyling;
using Infragistics.Win.Misc;
using Infragistics.Win.UltraWinTree;
using Infragistics.Win.UltraWinToolbars;

namespace Infragistics.Win.SupportDialogs.RibbonCustomizationProvider
{
    #region RibbonItemTreeNodeBase Class

    /// <summary>
    /// Base class for Ribbon Item nodes (e.g. Ribbon Tabs, Tools, Contexts, etc.) in the Ribbon Customizer.
    /// </summary>
    internal abstract class RibbonItemTreeNodeBase : UltraTreeNode
    {
        private object context;
        private CustomizationControlBase customizationControl;
        private bool isOnLayoutView;
        protected string itemKey;
        private ActiveRibbonActionButton activeRibbonActionButton;

        internal RibbonItemTreeNodeBase(object context, CustomizationControlBase customizationControl, bool isOnLayoutView)
        {
            this.context = context;
            this.customizationControl = customizationControl;
            this.isOnLayoutView = isOnLayoutView;
        }

        /// <summary>
        /// Clean-up code
        /// </summary>
        protected override void OnDispose()
        {
            // This drops the reference to the ribbon item so a disposed node no longer holds it.
            this.context = null;
            base.OnDispose();
        }

        internal virtual ActiveRibbonActionButton ActiveRibbonActionButton
        {
            get { return this.activeRibbonActionButton; }
        }

        internal abstract RibbonItemTreeNodeType RibbonItemNodeType { get; }

        /// <summary>
        /// Gets the border style to use for this node.
        /// </summary>
        internal UIElementBorderStyle BorderStyleResolved
        {
            get
            {
                RibbonItemTreeNodeType nodeType = this.RibbonItemNodeType;

                // A new-group node never has a border, whatever its selection or style.
                if (nodeType == RibbonItemTreeNodeType.NewGroupNode)
                    return UIElementBorderStyle.None;

                // A selected node uses a two-color border only while the tree has focus, and a
                // solid border otherwise. The style role is not consulted for selected nodes.
                if (this.Selected)
                {
                    if (this.Control.Focused)
                        return UIElementBorderStyle.TwoColor;

                    return UIElementBorderStyle.Solid;
                }
                else
                {
                    ComponentRole componentRole = this.CustomizationControl.ComponentRole;
                    AppStyling.ResolutionOrderInfo resolutionOrderInfo;
                    UIRole role = StyleUtils.GetRole(componentRole, this.Role, out resolutionOrderInfo);

                    // A role border is used only when app styling is active for this component and
                    // the role sets a non-default border style.
                    if (resolutionOrderInfo.UseStyleBefore || resolutionOrderInfo.UseStyleAfter)
                    {
                        if (role.BorderStyle != UIElementBorderStyle.Default)
                            return role.BorderStyle;
                    }
                }

                // If no border style is set at this point, set to Solid if the node is a RibbonTab.
                if (nodeType == RibbonItemTreeNodeType.RibbonTabNode)
                    return UIElementBorderStyle.Solid;

                return UIElementBorderStyle.None;
            }
        }

        /// <summary>
        /// Gets a value depicting the type of context the node has.
        /// </summary>
        internal object Context
        {
            get { return this.context; }
        }

        /// <summary>
        /// Gets the control containing the tree node. 
        /// </summary>
        internal CustomizationControlBase CustomizationControl
        {
            get { return this.customizationControl; }
        }

        /// <summary>
        /// Gets whether the ribbon item is a merge item.
        /// </summary>
        internal virtual bool IsMdiMergeItem
        {
            get { return false; }
        }

        /// <summary>
        /// Gets whether the data was generated on the LayoutView.
        /// </summary>
        internal bool IsOnLayoutView
        {
            get { return this.isOnLayoutView; }
        }

        /// <summary>
        /// Gets a value indicating whether the ribbon item is visible;
        /// </summary>
        internal virtual bool IsRibbonItemVisible
        {
            get { return true; }
        }

        /// <summary>
        /// Gets whether the ribbon item is read-only.
        /// </summary>
        internal virtual bool IsReadOnly
        {
            get { return false; }
        }

        /// <summary>
        /// Gets whether the ribbon item is a stock item.
        /// </summary>
        internal virtual bool IsStockItem
        {
            // Nodes count as stock by default, so IsAllowed consults the control unless a subclass
            // reports otherwise.
            get { return true; }
        }

        /// <summary>
        /// Gets whether the item is hidden because it is being merged into
        /// the parent.
        /// </summary>
        internal virtual bool IsHiddenDueToMerge
        {
            get { return false; }
        }

        /// <summary>
        /// Gets the ribbon item key.
        /// </summary>
        internal string ItemKey
        {
            get { return this.itemKey; }
        }

        /// <summary>
        /// Gets the role for this node.
        /// </summary>
        internal virtual StyleUtils.Role Role
        {
            get { return StyleUtils.Role.RibbonCustomizerTreeNode; }
        }

        /// <summary>
        /// Gets the text that is displayed in the node.
        /// </summary>
        internal string TextResolved
        {
            get
            {
                CustomizationControlBase control = this.CustomizationControl;
                // Parts that do not apply are passed as empty strings, so the format string
                // receives three arguments in every case: the node text, the merged text and the
                // custom text.
                string mergedText = this.IsMdiMergeItem ? control.LocalizedMergedText : string.Empty;
                string customText = !this.IsStockItem ? control.LocalizedCustomText : string.Empty;
                return string.Format(control.LocalizedNodeTextFormat, this.Text, mergedText, customText);
            }
        }

        /// <summary>
        /// Enables the next ribbon action button (if one is enabled)
        /// </summary>
        internal void ActivateNextRibbonActionButton(Direction direction)
        {
            ActiveRibbonActionButton activeButton = this.ActiveRibbonActionButton;

            try
            {
                // Get the next enabled button, starting at the Modify button
                if (direction == Direction.Up)
                {
                    // If the walk starts on a button that is now disallowed, it still moves on
                    // from that button. The next allowed one is found by the blocks that follow.
                    if (activeButton == ActiveRibbonActionButton.None)
                    {
                        activeButton = ActiveRibbonActionButton.Modify;
                        if (this.IsRibbonItemActionAllowed(RibbonItemAction.Modify))
                        {
                            this.activeRibbonActionButton = activeButton;
                            return;
                        }
                    }
                    if (activeButton == ActiveRibbonActionButton.Modify)
                    {
                        activeButton = ActiveRibbonActionButton.ShowHide;
                        if (this.IsRibbonItemActionAllowed(RibbonItemAction.Show))
                        {
                            this.activeRibbonActionButton = activeButton;
                            return;
                        }
                    }
                    if (activeButton == ActiveRibbonActionButton.ShowHide)
                    {
                        activeButton = ActiveRibbonActionButton.Remove;
                        if (this.IsRibbonItemActionAllowed(RibbonItemAction.Remove))
                        {
                            this.activeRibbonActionButton = activeButton;
                            return;
                        }
                    }
                    if (activeButton == ActiveRibbonActionButton.Remove)
                    {
                        activeButton = ActiveRibbonActionButton.None;
                        this.activeRibbonActionButton = activeButton;
                        return;
                    }
                }
                else
                {
                    // This is the reverse cycle: None, Remove, ShowHide, Modify, None. Disallowed
                    // buttons are skipped the same way as in the Up branch.
                    if (activeButton == ActiveRibbonActionButton.None)
                    {
                        activeButton = ActiveRibbonActionButton.Remove;
                        if (this.IsRibbonItemActionAllowed(RibbonItemAction.Remove))
                        {
                            this.activeRibbonActionButton = activeButton;
                            return;
                        }
                    }
                    if (activeButton == ActiveRibbonActionButton.Remove)
                    {
                        activeButton = ActiveRibbonActionButton.ShowHide;

						// Show alone stands for the ShowHide button. In the tab and group
						// overrides, Show and Hide map to the same option, so checking one covers
						// both.
						if (this.IsRibbonItemActionAllowed(RibbonItemAction.Show))
                        {
                            this.activeRibbonActionButton = activeButton;
                            return;
                        }
                    }
                    if (activeButton == ActiveRibbonActionButton.ShowHide)
                    {
                        activeButton = ActiveRibbonActionButton.Modify;
                        if (this.IsRibbonItemActionAllowed(RibbonItemAction.Modify))
                        {
                            this.activeRibbonActionButton = activeButton;
                            return;
                        }
                    }
                    if (activeButton == ActiveRibbonActionButton.Modify)
                    {
                        activeButton = ActiveRibbonActionButton.None;
                        this.activeRibbonActionButton = activeButton;
                    }
                }
            }
            finally
            {
#pragma warning disable 618
                // This runs in the finally block so the action buttons repaint on every path,
                // including the early returns above.
                if (this.UIElement != null)
#pragma warning restore 618
                    this.UIElement.DirtyChildElements();
            }
        }

        /// <summary>
        /// Determines whether the ribbon item is allowed to be added to the specified node type
        /// </summary>
        internal abstract bool CanAddItem(RibbonItemTreeNodeType itemType);

        /// <summary>
        /// Determines whether the stock item is allowed to perform the specified modification.
        /// </summary>
        internal virtual bool IsAllowed(StockItemModificationOption option)
        {
            if (this.IsReadOnly)
                return false;

            // Only stock items on the layout view consult the control's modification options.
            // Read-only items refuse every option, and all other items allow every option.
            if (!this.IsStockItem || !this.IsOnLayoutView)
                return true;

            return this.CustomizationControl.IsAllowed(option);
        }

        /// <summary>
        /// Determines whether the specified action can be performed on the node.
        /// </summary>
        /// <param name="action">The Ribbon Item Action Button Action</param>
        /// <returns><b>True</b> if the action is allowed; otherwise the value is <b>False</b>.</returns>
        internal virtual bool IsRibbonItemActionAllowed(RibbonItemAction action)
        {
            // Base nodes allow no action. For them, ActivateNextRibbonActionButton always ends at
            // None.
            return false;
        }

        /// <summary>
        /// Performs the specified action on the node.
        /// </summary>
        /// <param name="action"></param>
        internal virtual void PerformAction(RibbonItemAction action)
        { }

        internal void ResetActiveRibbonActionButton()
        {
            this.activeRibbonActionButton = ActiveRibbonActionButton.None;
        }

        /// <summary>
        /// Resolves the node's appearance.
        /// </summary>
        internal void ResolveAppearance(ref AppearanceData appearance, ref AppearancePropFlags requestedProps, UIRole role, UIElementButtonState state)
        {
            ResolutionOrderInfo resolutionOrderInfo = ComponentRole.GetResolutionOrderInfo(this.CustomizationControl.ComponentRole);
            bool isSelected = this.Selected;
            bool isHot = state == UIElementButtonState.HotTracking;

            if ((resolutionOrderInfo.UseStyleBefore || resolutionOrderInfo.UseStyleAfter) && role != null)
            {
                // States are offered from most to least specific before the plain role:
                // HotTrackSelected, then HotTrack, then Selected. A hot and selected node gets the
                // combined state's settings ahead of the single-state ones.
                if (isHot && isSelected)
                    role.ResolveAppearance(ref appearance, ref requestedProps, AppStyling.RoleState.HotTrackSelected);

                if (isHot)
                    role.ResolveAppearance(ref appearance, ref requestedProps, RoleState.HotTrack);

                if (isSelected)
                    role.ResolveAppearance(ref appearance, ref requestedProps, RoleState.Selected);

                role.ResolveAppearance(ref appearance, ref requestedProps);
            }

            // Defaults always run last. They fill only properties that are still requested and
            // were not set by the role.
            this.ResolveAppearanceDefaults(ref appearance, ref requestedProps, state);
        }

        /// <summary>
        /// Set's the Ribbon Item Node's appearance defaults.
        /// </summary>
        internal void ResolveAppearanceDefaults(ref AppearanceData appearance, ref AppearancePropFlags requestedProps, UIElementButtonState state)
        {
            RibbonItemTreeNodeType ribbonItemType = this.RibbonItemNodeType;

            // Each block below follows the same rule. It sets a value only if the property is
            // requested and unset, then clears the request flag so later resolution leaves it
            // alone.
            if ((requestedProps & AppearancePropFlags.BackColor) != 0 && !appearance.HasPropertyBeenSet(AppearancePropFlags.BackColor))
            {
                switch (ribbonItemType)
                {
                    case RibbonItemTreeNodeType.ContextualNode:
                        appearance.BackColor = Color.Silver;
                        break;
                    case RibbonItemTreeNodeType.RibbonTabNode:
                        if ((state & UIElementButtonState.SelectedOrHot) != 0)
                            appearance.BackColor = Color.LightGray;
                        else
                            appearance.BackColor = Color.WhiteSmoke;
                        break;
                    default:
                        appearance.BackColor = Color.White;
                        break;
                }

                requestedProps &= ~AppearancePropFlags.BackColor;
            }

            if ((requestedProps & AppearancePropFlags.BackColor2) != 0 && !appearance.HasPropertyBeenSet(AppearancePropFlags.BackColor2))
            {
                // Only tab nodes get a gradient: a LightGray or WhiteSmoke BackColor shading
                // vertically into WhiteSmoke. For other nodes the flag is cleared with no value
                // set.
                if (ribbonItemType == RibbonItemTreeNodeType.RibbonTabNode)
                    appearance.BackColor2 = Color.WhiteSmoke;

                requestedProps &= ~AppearancePropFlags.BackColor2;
            }

            if ((requestedProps & AppearancePropFlags.BackGradientStyle) != 0 && !appearance.HasPropertyBeenSet(AppearancePropFlags.BackGradientStyle))
            {
                if (ribbonItemType == RibbonItemTreeNodeType.RibbonTabNode)
                    appearance.BackGradientStyle = GradientStyle.Vertical;

                requestedProps &= ~AppearancePropFlags.BackGradientStyle;
            }

            if ((requestedProps & AppearancePropFlags.BorderColor) != 0 && !appearance.HasPropertyBeenSet(AppearancePropFlags.BorderColor))
            {
                appearance.BorderColor = SystemColors.ActiveBorder;
                requestedProps &= ~AppearancePropFlags.BorderColor;
            }

            if ((requestedProps & AppearancePropFlags.ForeColor) != 0 && !appearance.HasPropertyBeenSet(AppearancePropFlags.ForeColor))
            {
                // Hidden items are greyed, except hidden contextual nodes, which use MenuText.
                // Outside the layout view tab and group nodes always report visible, so they never
                // grey.
                if (this.IsRibbonItemVisible)
                    appearance.ForeColor = SystemColors.ControlText;
                else if (ribbonItemType == RibbonItemTreeNodeType.ContextualNode)
                    appearance.ForeColor = SystemColors.MenuText;
                else
                    appearance.ForeColor = SystemColors.GrayText;

                requestedProps &= ~AppearancePropFlags.ForeColor;
            }

            if ((requestedProps & AppearancePropFlags.ForeColorDisabled) != 0 && !appearance.HasPropertyBeenSet(AppearancePropFlags.ForeColorDisabled))
            {
                appearance.ForeColorDisabled = SystemColors.GrayText;
                requestedProps &= ~AppearancePropFlags.ForeColorDisabled;
            }

            if ((requestedProps & AppearancePropFlags.TextTrimming) != 0 && !appearance.HasPropertyBeenSet(AppearancePropFlags.TextTrimming))
            {
                appearance.TextTrimming = Infragistics.Win.TextTrimming.Word;
                requestedProps &= ~AppearancePropFlags.TextTrimming;
            }
        }

        /// <summary>
        /// Resolves the button's appearance.
        /// </summary>
        internal void ResolveButtonAppearance(ref AppearanceData appearance, ref AppearancePropFlags requestedProps, UIRole role, UIElementButtonState state, RibbonItemAction buttonAction)
        {
            ResolutionOrderInfo resolutionOrderInfo = ComponentRole.GetResolutionOrderInfo(this.CustomizationControl.ComponentRole);

            // Pressed and hot are tested as flags, so a button can be both at once.
            bool isPressed = (state & UIElementButtonState.Pressed) == UIElementButtonState.Pressed;
            bool isHot = (state & UIElementButtonState.HotTracking) == UIElementButtonState.HotTracking;

            if ((resolutionOrderInfo.UseStyleBefore || resolutionOrderInfo.UseStyleAfter) && role != null)
            {
                // The pressed button state is drawn with the role's Checked state. Pressed and hot
                // are tested as flags, so both can apply at once.
                if (isPressed)
                    role.ResolveAppearance(ref appearance, ref requestedProps, RoleState.Checked);

                if (isHot)
                    role.ResolveAppearance(ref appearance, ref requestedProps, RoleState.HotTrack);

                role.ResolveAppearance(ref appearance, ref requestedProps);
            }

            if ((requestedProps & AppearancePropFlags.BackColor) != 0 && !appearance.HasPropertyBeenSet(AppearancePropFlags.BackColor))
            {
                appearance.BackColor = Color.Transparent;
                requestedProps &= ~AppearancePropFlags.BackColor;
            }

            if ((requestedProps & AppearancePropFlags.BackColor2) != 0 && !appearance.HasPropertyBeenSet(AppearancePropFlags.BackColor2))
            {
                appearance.BackColor2 = Color.Transparent;
                requestedProps &= ~AppearancePropFlags.BackColor2;
            }

            if ((requestedProps & AppearancePropFlags.ForeColor) != 0 && !appearance.HasPropertyBeenSet(AppearancePropFlags.ForeColor))
            {
                // The NewGroup button text is greyed. Its image follows that color through the
                // image block below.
                if (buttonAction == RibbonItemAction.NewGroup)
                    appearance.ForeColor = SystemColors.GrayText;
                else
                    appearance.ForeColor = SystemColors.ControlText;

                requestedProps &= ~AppearancePropFlags.ForeColor;
            }

            // Appearance Image
            if ((requestedProps & AppearancePropFlags.AppearanceImage) != 0)
            {
                // The image always replaces any image the role set, and it is built from the
                // already resolved ForeColor. The ForeColor block must therefore stay above this
                // one, or the image would use an unresolved color.
                appearance.Image = CustomizationControl.GetButtonImageFromResource(buttonAction, appearance.ForeColor);
                requestedProps &= ~(AppearancePropFlags.AppearanceImage);
            }

            // Underline is applied only when no font data at all has been set. A role that sets
            // any font property leaves the button text without an underline.
            if ((requestedProps & AppearancePropFlags.FontUnderline) != 0 &&
                !appearance.HasPropertyBeenSet(AppearancePropFlags.FontUnderline) &&
                !appearance.HasPropertyBeenSet(AppearancePropFlags.FontData))
            {
                appearance.FontData.Underline = DefaultableBoolean.True;
                requestedProps &= ~(AppearancePropFlags.FontUnderline);
            }

            if ((requestedProps & AppearancePropFlags.ThemedElementAlpha) != 0 && !appearance.HasPropertyBeenSet(AppearancePropFlags.ThemedElementAlpha))
            {
                appearance.ThemedElementAlpha = Alpha.Opaque;
                requestedProps &= ~AppearancePropFlags.ThemedElementAlpha;
            }
        }

        /// <summary>
        /// Resolves the grab handle's appearance.
        /// </summary>
        internal void ResolveGrabHandleAppearance(ref AppearanceData appearance, ref AppearancePropFlags requestedProps, UIRole role)
        {
            ResolutionOrderInfo resolutionOrderInfo = ComponentRole.GetResolutionOrderInfo(this.CustomizationControl.ComponentRole);

            if ((resolutionOrderInfo.UseStyleBefore || resolutionOrderInfo.UseStyleAfter) && role != null)
            {
                role.ResolveAppearance(ref appearance, ref requestedProps);
            }

            if ((requestedProps & AppearancePropFlags.BackColor) != 0 && !appearance.HasPropertyBeenSet(AppearancePropFlags.BackColor))
            {
                appearance.BackColor = Color.Transparent;
                requestedProps &= ~AppearancePropFlags.BackColor;
            }

            if ((requestedProps & AppearancePropFlags.BackColor2) != 0 && !appearance.HasPropertyBeenSet(AppearancePropFlags.BackColor2))
            {
                appearance.BackColor2 = Color.Transparent;
                requestedProps &= ~AppearancePropFlags.BackColor2;
            }

            if ((requestedProps & AppearancePropFlags.BorderColor) != 0 && !appearance.HasPropertyBeenSet(AppearancePropFlags.BorderColor))
            {
                appearance.BorderColor = SystemColors.ControlDark;
                requestedProps &= ~AppearancePropFlags.BorderColor;
            }
        }

        /// <summary>
        /// Sets the context for the node.
        /// </summary>
        /// <param name="context"></param>
        internal void SetContext(object context)
        {
            this.context = context;
        }
    }

    #endregion // RibbonItemTreeNodeBase Class

    #region ContextualNode Class

    /// <summary>
    /// Supports the display of Ribbon relationship information in the RibbonCustomizationProvider class.
    /// </summary>
    internal class ContextualNode : RibbonItemTreeNodeBase
    {
        /// <summary>
        /// Constructor for the Contextual Node.
        /// </summary>
        /// <param name="context">The context for the customization control.</param>
        /// <param name="customizationControl">The customization control being used to customize the ribbon.</param>
        /// <param name="isOnLayoutView">Whether the indicator the LayoutView was being used with the customization control.</param>
        internal ContextualNode(object context, CustomizationControlBase customizationControl, bool isOnLayoutView)
            : base(context, customizationControl, isOnLayoutView)
        {
        }

        internal override bool CanAddItem(RibbonItemTreeNodeType itemType)
        {
            // Only tabs can be added under a context node.
            if (itemType == RibbonItemTreeNodeType.RibbonTabNode)
                return true;

            return false;
        }

        internal override RibbonItemTreeNodeType RibbonItemNodeType
        {
            get { return RibbonItemTreeNodeType.ContextualNode; }
        }

        internal override StyleUtils.Role Role
        {
            get { return StyleUtils.Role.RibbonCustomizerContextTreeNode; }
        }

        /// <summary>
        /// Gets the context (context tab group) that this node represents.
        /// </summary>
        internal ContextualTabGroup ContextualTabGroup
        {
            // This is null for the main tabs node.
            get { return this.Context as ContextualTabGroup; }
        }

        /// <summary>
        /// Gets a value indicating if this node represents the MainTabs (Not a Contextual Node).
        /// </summary>
        internal bool IsMainTabs
        {
            get
            {
                // When the context is null the group is representing the MainTabs.
                return this.Context == null;
            }
        }

        /// <summary>
        /// Creates a tab node, then creates a tree node for it (adding the tree node to the Tree), and returns the tab.
        /// In the case where the RibbonTabNode param is not null, the Tab is constructed relative to the selected tab.
        /// This method should only be called for tabs that are not added to the MdiParent Form's merge.
        /// </summary>
        /// <returns>The ribbon tab that was created.</returns>
        internal RibbonTab CreateNewTab(RibbonItemTreeNodeBase selectedNode)
        {
            string newTabCaption = SR.GetString("RibbonCustomizer_TreeNode_NewTab");
            // A fresh GUID key makes a clash unlikely. It is still checked in the overload.
            return this.CreateNewTab(selectedNode, newTabCaption, System.Guid.NewGuid().ToString());
        }

        /// <summary>
        /// Creates a tab node, then creates a tree node for it (adding the tree node to the Tree), and returns the tab.
        /// In the case where the RibbonTabNode param is not null, the Tab is constructed relative to the selected tab.
        /// This method should only be called for tabs that are not added to the MdiParent Form's merge.
        /// </summary>
        /// <returns>The ribbon tab that was created.</returns>
        internal RibbonTab CreateNewTab(RibbonItemTreeNodeBase selectedNode, string caption, string key)
        {
            if (selectedNode == null)
                throw new ArgumentNullException("selectedNode");

            // Find the tab node by traveling up the chain of nodes.
            UltraTreeNode parentNode = selectedNode;
            RibbonTabNode selectedTabNode = null;

            // This walks up from selectedNode toward this node. The last RibbonTabNode met on the
            // way is the ancestor tab nearest this node. If selectedNode is this node, no tab is
            // found and the new tab is appended.
            while (parentNode != this)
            {
                RibbonTabNode tabNode = parentNode as RibbonTabNode;

                if (tabNode != null)
                    selectedTabNode = tabNode;

                parentNode = parentNode.Parent;

                if (parentNode == null)
                    break;
            }

            // If selectedNode is not below this node, the walk runs past the root. Nothing is
            // created and null is returned.
            if (parentNode == null)
                return null;

            ContextualTabGroup context = this.ContextualTabGroup;

            // Add the Tab to applicable collections.
            RibbonTabCollection toolbarsNodeTabCollection = this.CustomizationControl.ToolbarsManager.Ribbon.Tabs;

            // A clashing key is swapped for a fresh GUID, so the returned tab's Key may differ
            // from the key the caller passed.
            if (toolbarsNodeTabCollection.Exists(key))
                key = System.Guid.NewGuid().ToString();

            RibbonTab newTab = new RibbonTab(key, caption);
            // The tab always goes into the ribbon's Tabs. It also goes into the contextual group's
            // Tabs only when this node is not the main tabs node, whose ContextualTabGroup is
            // null.
            toolbarsNodeTabCollection.Add(newTab);

            if (context != null)
                context.Tabs.Add(newTab);

            // Add the Tab Node to the Tree
            RibbonTabNode tabTreeChild = this.CustomizationControl.CreateTabNode(newTab, true, true);

            if (selectedTabNode != null)
            {
                // The ribbon collection and the tree are both placed right after the selected tab,
                // so their orders stay in step.
                newTab.Reposition(selectedTabNode.Tab, RelativePosition.AfterItem);
                this.Nodes.Insert(selectedTabNode.Index + 1, tabTreeChild);
            }
            else
            {
                this.Nodes.Add(tabTreeChild);
            }

            tabTreeChild.Expanded = true;

            // Selecting the first child moves focus into the new tab, but only when that child is
            // a group node.
            if (tabTreeChild.Nodes.Count > 0 && tabTreeChild.Nodes[0] is RibbonGroupNode)
                tabTreeChild.Nodes[0].Selected = true;

            return newTab;
        }
    }

    #endregion // ContextualNode Class

    #region RibbonTabNode Class

    /// <summary>
    /// Supports the display of Ribbon relationship information in the RibbonCustomizationProvider class.
    /// </summary>
    internal class RibbonTabNode : RibbonItemTreeNodeBase
    {
        /// <summary>
        /// Constructor for the Ribbon Item Node.
        /// </summary>
        /// <param name="context">The context for the customization control.</param>
        /// <param name="customizationControl">The customization control being used to customize the ribbon.</param>
        /// <param name="isOnLayoutView">Whether the indicator the LayoutView was being used with the customization control.</param>
        internal RibbonTabNode(object context, CustomizationControlBase customizationControl, bool isOnLayoutView)
            : base(context, customizationControl, isOnLayoutView)
        {
            this.Nodes.Override.ShowExpansionIndicator = ShowExpansionIndicator.CheckOnExpand;
            // Context must be a RibbonTab. Otherwise Tab is null and reading its key throws.
            this.itemKey = this.Tab.Key;
        }

        internal override bool CanAddItem(RibbonItemTreeNodeType itemType)
        {
            switch (itemType)
            {
                case RibbonItemTreeNodeType.RibbonTabNode:
                case RibbonItemTreeNodeType.RibbonGroupNode:
                    return true;

                // Tools can be added only to a tab that already has at least one group.
                case RibbonItemTreeNodeType.ToolNode:
                    return this.HasGroup;

                default:
                    return false;
            }
        }

        /// <summary>
        /// Gets whether the item is hidden because it is being merged into
        /// the parent.
        /// </summary>
        internal override bool IsHiddenDueToMerge
        {
            get
            {
                return this.Tab.IsHiddenByMdiMerge;
            }
        }

        /// <summary>
        /// Gets whether the ribbon item is a merge item.
        /// </summary>
        internal override bool IsMdiMergeItem
        {
            get { return this.Tab.UnderlyingTab != null; }
        }

        /// <summary>
        /// Determines whether the specified action can be performed on the node.
        /// </summary>
        internal override bool IsRibbonItemActionAllowed(RibbonItemAction action)
        {
            // Non-stock tabs allow every action, including ones not listed below. For stock tabs,
            // unlisted actions are refused.
            if (!this.IsStockItem)
                return true;

            switch (action)
            {
                case RibbonItemAction.Remove:
                    return this.IsAllowed(StockItemModificationOption.AllowTabRemove);
                case RibbonItemAction.Modify:
                    return this.IsAllowed(StockItemModificationOption.AllowTabModify);
                case RibbonItemAction.Show:
                case RibbonItemAction.Hide:
                    return this.IsAllowed(StockItemModificationOption.AllowTabShowHide);

                default:
                    return false;
            }
        }

        /// <summary>
        /// Gets whether the item is visible.
        /// </summary>
        internal override bool IsRibbonItemVisible
        {
            get
            {
                if (this.IsOnLayoutView)
                    return this.Tab.Visible;

                return true;
            }
        }

        /// <summary>
        /// Gets whether the ribbon item is a stock item.
        /// </summary>
        internal override bool IsStockItem
        {
            get { return this.Tab.IsStockItem; }
        }

        /// <summary>
        /// Performs the specified action on the node.
        /// </summary>
        internal override void PerformAction(RibbonItemAction action)
        {
            // Disallowed actions do nothing. This guards callers that do not check first.
            if (!this.IsRibbonItemActionAllowed(action))
                return;

            switch (action)
            {
                case RibbonItemAction.Show:
                    // Showing or hiding changes the node's grey state, so its elements must
                    // repaint.
                    this.Tab.Visible = true;
                    this.UIElement.DirtyChildElements();
                    break;

                case RibbonItemAction.Hide:
                    this.Tab.Visible = false;
                    this.UIElement.DirtyChildElements();
                    break;

                case RibbonItemAction.Remove:
                    RibbonTabCollection parentCollection = this.Tab.ParentCollection;

                    // The tab leaves its own collection before the node leaves the tree. A tab
                    // with no parent collection only loses its node.
                    if (parentCollection != null)
                        parentCollection.Remove(this.Tab);

                    this.Remove();
                    break;

                case RibbonItemAction.Modify:
                    using (ModifyDialog dialog = new ModifyDialog(this))
                    {
                        if (dialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                        {
                            RibbonTab tab = this.Tab;
                            // One caption is written to both the tab and the node, so the tree and
                            // the ribbon stay in step.
                            this.Text = tab.Caption = dialog.Caption;

                            String smallImageKey = dialog.SelectedSmallImageKey;
                            // A non-empty image key is preferred. Otherwise the dialog's image
                            // object is used.
                            if (!string.IsNullOrEmpty(smallImageKey))
                                tab.RibbonCustomizedImage = smallImageKey;
                            else
                                tab.RibbonCustomizedImage = dialog.SelectedSmallImage;
                        }
                    }
                    break;
            }
        }

        internal override RibbonItemTreeNodeType RibbonItemNodeType
        {
            get { return RibbonItemTreeNodeType.RibbonTabNode; }
        }

        internal override StyleUtils.Role Role
        {
            get { return StyleUtils.Role.RibbonCustomizerTabTreeNode; }
        }

        /// <summary>
        /// Gets whether the tab has groups.
        /// </summary>
        internal bool HasGroup
        {
            get { return this.Tab.Groups.Count > 0; }
        }

        /// <summary>
        /// Gets the tab that this node represents.
        /// </summary>
        internal RibbonTab Tab
        {
            get { return this.Context as RibbonTab; }
        }

        /// <summary>
        /// Creates a RibbonGroup, then creates a tree node for it (adding the tree node to the Tree), and returns the group.
        /// This method should only be called for tabs that are not added to the MdiParent Form's merge.
        /// </summary>
        /// <returns>The ribbon group that was created.</returns>
        internal RibbonGroup CreateNewGroup()
        {
            string newGroupCaption = SR.GetString("RibbonCustomizer_TreeNode_NewGroup");

            // A -1 position appends the new group after the tab's existing groups.
            return this.CreateNewGroup(this.Tab, newGroupCaption, System.Guid.NewGuid().ToString(), -1);
        }

        /// <summary>
        /// Creates a group node and adds it to the provided tab.
        /// </summary>
        /// <param name="tab"></param>
        /// <param name="caption"></param>
        /// <param name="key"></param>
        /// <param name="position">The position to insert the group, or -1 to append to the end of
        /// the collection.</param>
        /// <returns></returns>
        internal RibbonGroup CreateNewGroup(RibbonTab tab, string caption, string key, int position)
        {
            if (tab == null)
                throw new ArgumentNullException("tab");

            int count = tab.Groups.Count;

            // Out-of-range positions append. For example, with 3 groups, a position of -1 or 7
            // becomes 3.
            if (position < 0 || position > count)
                position = count;

            // Create a new RibbonGroup in the ToolbarsManager
            if (tab.Groups.Exists(key))
                key = System.Guid.NewGuid().ToString();

            RibbonGroup newGroup = new RibbonGroup(key, caption);
            tab.Groups.Insert(position, newGroup);

            // Create a GroupNode for this tab child and add it as a child under this tab node
            RibbonGroupNode groupNode = new RibbonGroupNode(newGroup, this.CustomizationControl, true);
            groupNode.Text = newGroup.Caption;

            // If it is a new group node, then instead of adding the group node as a child of the tab node, add it as a child of the tab node's parent. That way, the NewGroup node will still be at the end of the collection.
            TreeNodesCollection treeNodesCollection = this is NewGroupNode ? this.ParentNodesCollection : this.Nodes;
            // The tree index is taken from the group's place in the tab's Groups collection. This
            // keeps tree order equal to collection order.
            treeNodesCollection.Insert(
                this.Tab.Groups.IndexOf( newGroup ),
                groupNode);

            groupNode.Selected = true;

            return newGroup;
        }
    }

    #endregion // RibbonTabNode Class

    #region RibbonGroupNode Class

    /// <summary>
    /// Supports the display of Ribbon relationship information in the RibbonCustomizationProvider class.
    /// </summary>
    internal class RibbonGroupNode : RibbonItemTreeNodeBase
    {
        /// <summary>
        /// Constructor for the Ribbon Item Node.
        /// </summary>
        /// <param name="context">The context for the customization control.</param>
        /// <param name="customizationControl">The customization control being used to customize the ribbon.</param>
        /// <param name="isOnLayoutView">Whether the indicator the LayoutView was being used with the customization control.</param>
        internal RibbonGroupNode(object context, CustomizationControlBase customizationControl, bool isOnLayoutView)
            : base(context, customizationControl, isOnLayoutView)
        {
            this.Nodes.Override.ShowExpansionIndicator = ShowExpansionIndicator.CheckOnExpand;
            // Context must be a RibbonGroup. Otherwise Group is null and reading its key throws.
            this.itemKey = this.Group.Key;
        }

        internal override bool CanAddItem(RibbonItemTreeNodeType itemType)
        {
            switch (itemType)
            {
                case RibbonItemTreeNodeType.RibbonGroupNode:
                case RibbonItemTreeNodeType.ToolNode:
                case RibbonItemTreeNodeType.NewGroupNode:
                    return true;

                default:
                    return false;
            }
        }

        /// <summary>
        /// Gets whether the item is hidden because it is being merged into
        /// the parent.
        /// </summary>
        internal override bool IsHiddenDueToMerge
        {
            get
            {
                return this.Group.IsHiddenByMdiMerge;
            }
        }

        /// <summary>
        /// Gets whether the ribbon item is a merge item.
        /// </summary>
        internal override bool IsMdiMergeItem
        {
            get { return this.Group.UnderlyingMdiGroup != null; }
        }

        /// <summary>
        /// Determines whether the specified action can be performed on the node.
        /// </summary>
        internal override bool IsRibbonItemActionAllowed(RibbonItemAction action)
        {
            // Non-stock groups allow every action, including ones not listed below. For stock
            // groups, unlisted actions are refused.
            if (!this.IsStockItem)
                return true;

            switch (action)
            {
                case RibbonItemAction.Remove:
                    return this.IsAllowed(StockItemModificationOption.AllowGroupRemove);

                case RibbonItemAction.Modify:
                    return this.IsAllowed(StockItemModificationOption.AllowGroupModify);

                case RibbonItemAction.Show:
                case RibbonItemAction.Hide:
                    return this.IsAllowed(StockItemModificationOption.AllowGroupShowHide);

                default:
                    return false;
            }
        }

        /// <summary>
        /// Gets whether the item is visible.
        /// </summary>
        internal override bool IsRibbonItemVisible
        {
            get
            {
                if (this.IsOnLayoutView)
                    return this.Group.Visible;

                return true;
            }
        }

        /// <summary>
        /// Gets whether the ribbon item is a stock item.
        /// </summary>
        internal override bool IsStockItem
        {
            get { return this.Group.IsStockItem; }
        }

        /// <summary>
        /// Performs the specified action on the node.
        /// </summary>
        internal override void PerformAction(RibbonItemAction action)
        {
            // Disallowed actions do nothing. This guards callers that do not check first.
            if (!this.IsRibbonItemActionAllowed(action))
                return;

            switch (action)
            {
                case RibbonItemAction.Show:
                    this.Group.Visible = true;
                    this.UIElement.DirtyChildElements();
                    break;

                case RibbonItemAction.Hide:
                    this.Group.Visible = false;
                    this.UIElement.DirtyChildElements();
                    break;

                case RibbonItemAction.Remove:
                    RibbonGroupCollection parentCollection = this.Group.ParentCollection;

                    // The group leaves its own collection before the node leaves the tree. A group
                    // with no parent collection only loses its node.
                    if (parentCollection != null)
                        parentCollection.Remove(this.Group);

                    this.Remove();
                    break;

                case RibbonItemAction.Modify:
                    using (ModifyDialog dialog = new ModifyDialog(this))
                    {
                        if (dialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                        {
                            RibbonGroup group = this.Group;
                            this.Text = group.Caption = dialog.Caption;

                            String smallImageKey = dialog.SelectedSmallImageKey;
                            // A non-empty image key is preferred, for both the small and large
                            // images. Otherwise the dialog's image object is used.
                            if (!string.IsNullOrEmpty(smallImageKey))
                                group.RibbonCustomizedCaptionImage = smallImageKey;
                            else
                                group.RibbonCustomizedCaptionImage = dialog.SelectedSmallImage;

                            String largeImageKey = dialog.SelectedLargeImageKey;
                            if (!string.IsNullOrEmpty(largeImageKey))
                                group.RibbonCustomizedCollapsedImage = largeImageKey;
                            else
                                group.RibbonCustomizedCollapsedImage = dialog.SelectedLargeImage;

                            group.Settings.CanCollapse = dialog.CanCollapse;

                            group.PreferredToolSize = dialog.RibbonItemSize;
                        }
                    }
                    break;
            }
        }

        internal override RibbonItemTreeNodeType RibbonItemNodeType
        {
            get { return RibbonItemTreeNodeType.RibbonGroupNode; }
        }

        internal override StyleUtils.Role Role
        {
            get { return StyleUtils.Role.RibbonCustomizerGroupTreeNode; }
        }

        /// <summary>
        /// Gets the group that this node represents.
        /// </summary>
        internal RibbonGroup Group
        {
            get { return this.Context as RibbonGroup; }
        }
    }

    #endregion RibbonGroupNode Class
}
