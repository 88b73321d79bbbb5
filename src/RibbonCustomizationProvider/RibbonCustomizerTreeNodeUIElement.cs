/*
 * A self-laid-out element that draws one ribbon-customizer tree node in place of the tree's
 * default node contents. PositionChildElements builds the row from left to right: an optional grab
 * handle, level indentation, the pre-node area, the item image, and the text. From the right edge
 * it reserves room for a popup arrow and three 30-pixel action button slots. The node becomes
 * selected on a mouse click and is marked hot while the mouse is over it, and both states feed
 * State, which controls appearance, grab handle visibility and button visibility. The New Group
 * node is a special case that holds only a single centred button. GetImageFromNode briefly
 * switches the toolbars manager to large images to resolve the item's image and always restores
 * the previous settings.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.Diagnostics;
using Infragistics.Win.UltraWinTree;
using Infragistics.Win;
using Infragistics.Win.UltraWinEditors;
using Infragistics.Win.UltraWinToolbars;
using Infragistics.Shared;
using Infragistics.Win.AppStyling;

namespace Infragistics.Win.SupportDialogs.RibbonCustomizationProvider
{
    /// <summary>
    /// This is a ui element which takes care of its own drawing.
    /// Shows an image and text on the passed in ultra tree node.
    /// </summary>
    public class RibbonCustomizerTreeNodeUIElement : UIElement
    {
        #region RibbonCustomizerTreeNodeUIElement
        #region Private vars

        /// <summary>
        /// Cleared in OnDispose. Most members then treat a null node as a contextual node or return
        /// nothing.
        /// </summary>
        private RibbonItemTreeNodeBase node;

        /// <summary>
        /// Holds only the MouseOver flag, which is toggled by mouse enter and leave; selection is
        /// added in State.
        /// </summary>
        private UIElementButtonState state;

        /// <summary>
        /// Width reserved at the left for the grab handle on tabs, groups and tools, whether or not
        /// the handle is shown.
        /// </summary>
        private const int GRABHANDLE_WIDTH = 19;
        private const int NODE_LEVEL_INDENT = 15;
        /// <summary>
        /// Also used by the button element as its fixed width and as the height of every action
        /// button.
        /// </summary>
        internal const int NODE_BUTTON_WIDTH = 20;
        private const int CHILD_ELEMENT_PADDING = 5;

        // Grab handle for grabbing the tab, group or the tool.
        //
        private System.Drawing.Rectangle grabHandleRect;

        /// <summary>
        /// Height of the popup arrow image. The arrow's width comes from a separate local value in
        /// PositionChildElements.
        /// </summary>
        private const int POPUP_TOOL_ARROW_WIDTH = 16;
        #endregion //Private vars		

        #region Constructor
        internal RibbonCustomizerTreeNodeUIElement(UIElement parent, RibbonItemTreeNodeBase node)
            : base(parent)
        {
            this.node = node;
            this.PrimaryContext = node;
        }
        #endregion Constructor

        #region Public properties

        #region BorderSides
        /// <summary>
        /// BorderSides
        /// </summary>
        public override Border3DSide BorderSides
        {
            get
            {
                // The new group node has no borders.
                //
                RibbonItemTreeNodeType nodeType = this.NodeType;

                // The New Group node draws only its button, so it has no border.
                if (nodeType == RibbonItemTreeNodeType.NewGroupNode)
                    return 0;

                // Groups that are not selected get only a bottom border because the tools
                // are listed below the group. The border is also painted explicitly in
                // DrawBorders.
                // 
                if (nodeType == RibbonItemTreeNodeType.RibbonGroupNode 
                    && !this.node.Selected)
                {
                    return Border3DSide.Bottom;
                }

                return Border3DSide.Top | Border3DSide.Bottom;
            }
            set
            {
                base.BorderSides = value;
            }
        }

        #endregion // BorderSides

        #region BorderStyle
        /// <summary>
        /// Overrides BorderStyle
        /// </summary>
        public override UIElementBorderStyle BorderStyle
        {
            get
            {
                // The node decides the border style, and values set on this element are passed to
                // the base but not read back here.
                return this.Node.BorderStyleResolved;
            }
            set
            {
                base.BorderStyle = value;
            }
        }
        #endregion BorderStyle

        #region Cursor

        /// <summary>
        /// Overrides Cursor
        /// </summary>
        public override System.Windows.Forms.Cursor Cursor
        {
            get
            {
                // If the element is draggable show the hand cursor.
                //
                if (!this.IsOnLayoutView && this.IsDraggable)
                    return Cursors.Hand;

                return base.Cursor;
            }
        }
        #endregion // Cursor

        #region DrawBorders

        /// <summary>
        /// Draws the borders of the element.
        /// </summary>
        /// <param name="drawParams"></param>
        protected override void DrawBorders(ref UIElementDrawParams drawParams)
        {
            // Groups that are not selected get a line along the bottom because the tools
            // are listed below the group.
            // 
            if (this.NodeType == RibbonItemTreeNodeType.RibbonGroupNode && !this.Node.Selected)
            {
                // A 100-alpha version of the border color gives a faint separator. It runs from 3
                // pixels past the grab handle to the grab handle width before the right edge, 2
                // pixels above the bottom.
                Pen pen = drawParams.GetPen(DrawCache.PenType.Solid, Color.FromArgb(100, drawParams.AppearanceData.BorderColor));
                Rectangle r = this.RectInsideBorders;
                drawParams.Graphics.DrawLine(pen, r.X + GRABHANDLE_WIDTH + 3, r.Bottom - 2, r.Right - GRABHANDLE_WIDTH, r.Bottom - 2);
            }

            base.DrawBorders(ref drawParams);
        }

        #endregion // DrawBorders

        #region InitAppearance

        /// <summary>
        /// Initializes appearance
        /// </summary>
        protected override void InitAppearance(ref AppearanceData appearance, ref AppearancePropFlags requestedProps)
        {
            if (null != this.node)
                node.ResolveAppearance(ref appearance, ref requestedProps, this.UIRoleResolved, this.State);

            base.InitAppearance(ref appearance, ref requestedProps);
        }

        #endregion // InitAppearance				

        #region OnDispose
        /// <summary>
        /// Overrides OnDispose
        /// </summary>
        protected override void OnDispose()
        {
            this.node = null;
            base.OnDispose();
        }
        #endregion OnDispose

        #region OnMouseDown

        /// <summary>
        /// Overrides.
        /// </summary>
        /// <param name="e"></param>
        /// <param name="adjustableArea">Whether the area associated with this element is an adjustable area
        /// and the mouse is about to get captured for adjusting.</param>
        /// <param name="captureMouseForElement"></param>
        /// <returns>Return true to cause the mouse to get captured by this element.</returns>
        protected override bool OnMouseDown(MouseEventArgs e, bool adjustableArea, ref UIElement captureMouseForElement)
        {
            // Selection logic. If this element is not draggable or if the mouse point is not over
            // grab handle, then we are simply doing selection and not passing the mouse through to 
            // the ui element drag and drop logic. If it's draggable and mouse is over the grab handle
            // then let the control's drag and drop logic handle the mouse action.
            //
            if (!this.IsDraggable ||
                this.IsOnLayoutView && !this.grabHandleRect.Contains(e.Location))
            {
                // The control's children are rebuilt so the node that was selected before, and
                // this one, can re-lay out their buttons and grab handles.
                this.ControlElement.DirtyChildElements(true);

                this.Node.Selected = true;
                return true; // mouse is captured for this element.
            }

            return base.OnMouseDown(e, adjustableArea, ref captureMouseForElement);
        }
        #endregion // OnMouseDown

        #region OnMouseEnter

        /// <summary>
        /// Overrides OnMouseEnter
        /// </summary>
        protected override void OnMouseEnter()
        {
            // Dirtying the children makes PositionChildElements run again, which shows the grab
            // handle and action buttons for the hot node.
            this.state |= UIElementButtonState.MouseOver;
            this.DirtyChildElements(true);

            base.OnMouseEnter();
        }
        #endregion OnMouseEnter

        #region OnMouseLeave

        /// <summary>
        /// Overrides OnMouseLeave
        /// </summary>
        protected override void OnMouseLeave()
        {
            // Clearing the hover flag hides the grab handle and buttons again unless the node is
            // selected.
            this.state &= ~UIElementButtonState.MouseOver;
            this.DirtyChildElements(true);

            base.OnMouseLeave();
        }
        #endregion OnMouseLeave

        #region PositionChildElements

        /// <summary>
        /// Overrides PositionChildElements
        /// </summary>
        protected override void PositionChildElements()
        {
            Rectangle rectInside = this.RectInsideBorders;

            RibbonItemTreeNodeType nodeType = this.NodeType;
            UIElementButtonState state = this.State;
            UltraTreeNode node = this.Node;
            UIElementsCollection childElements = this.ChildElements;

            // The old collection is kept in childElements so existing grab handle, pre-node, image
            // and text elements can be reused, while the new collection is filled in order.
            this.childElementsCollection = null;

            // The New Group node gets only one flat, centred button, placed past the grab handle,
            // the level indent and the small image width, plus 10 pixels. For example, with an
            // indent of 20, level 1 and a 16-pixel image, the button starts at 19 + 20 + 16 + 10 =
            // 65 from the left.
            if (node is NewGroupNode)
            {
                string text = this.Node.Text;
                int textWidth = this.Node.TextWidth;

                int imgWidth = 0;
                if (null != this.Node
                    && null != this.Node.CustomizationControl
                    && null != this.Node.CustomizationControl.ToolbarsManager)
                {
                    imgWidth = this.Node.CustomizationControl.ToolbarsManager.ImageSizeSmall.Width;
                }

                RibbonCustomizerTreeNodeButtonUIElement newGroupButtonElem =
                    new RibbonCustomizerTreeNodeButtonUIElement(this, RibbonItemAction.NewGroup, this.Node);

                newGroupButtonElem.ImageAndTextElement.TextHAlign = HAlign.Center;
                newGroupButtonElem.ImageAndTextElement.TextVAlign = VAlign.Middle;
                newGroupButtonElem.ImageAndTextElement.Text = text;
                Rectangle newRect = new Rectangle(rectInside.Left + GRABHANDLE_WIDTH + node.Control.IndentResolved * node.Level + imgWidth + 10,
                    rectInside.Top, textWidth + 25 + imgWidth, rectInside.Height);
                // The width is then replaced by the button's own measurement of its text and
                // image.
                newRect.Width = newGroupButtonElem.CalculateRequiredWidth(text);

                newGroupButtonElem.Rect = newRect;

                this.ChildElements.Add(newGroupButtonElem);
            }
            else
            {
                // Because && binds tighter than ||, tab nodes get a grab handle whenever they are
                // in the layout view, movable and not read-only. Group and tool nodes also need to
                // be selected or hovered.
                bool isMovable =
                    this.IsOnLayoutView && this.IsMovable && !this.IsReadOnly &&
                    (RibbonItemTreeNodeType.RibbonTabNode == nodeType ||
                    (RibbonItemTreeNodeType.RibbonGroupNode == nodeType || RibbonItemTreeNodeType.ToolNode == nodeType)
                    && 0 != (state & (UIElementButtonState.StateButtonDown | UIElementButtonState.MouseOver)));

                // Add grab handle.
                //
                int grabHandleWidth = CanBeModified(nodeType) ? GRABHANDLE_WIDTH : 0;

                // This element has a grab handle only if it is movable.
                //
                if (isMovable)
                {
                    // An element of this type is reused from the previous collection when one
                    // exists, and created otherwise. The same pattern is used for the pre-node
                    // area, image and text.
                    GrabHandleUIElement grabHandle = UIElement.ExtractExistingElement(childElements, typeof(GrabHandleUIElement), true) as GrabHandleUIElement;

                    if (null == grabHandle)
                        grabHandle = new GrabHandleUIElement(this, this.node);

                    this.grabHandleRect = rectInside;
                    this.grabHandleRect.Width = grabHandleWidth;

                    grabHandle.Rect = this.grabHandleRect;
                    this.ChildElements.Add(grabHandle);
                }

                // The grab handle width is removed from the row even when no handle is drawn, so
                // text lines up across hover states.
                rectInside.Width -= grabHandleWidth;
                rectInside.X += grabHandleWidth;

                // Calculate pre node area.
                //
                int indentation = node.Control.IndentResolved;
                // Levels 0 and 1 get no extra offset. Deeper levels are shifted by indent × level
                // − 1, so with an indent of 20, level 2 starts 39 pixels in.
                int indentOffSet = node.Level > 1 ? (indentation * node.Level) - 1 : 0;
                rectInside.Width -= indentOffSet;
                rectInside.X += indentOffSet;

                Infragistics.Win.UltraWinTree.PreNodeAreaUIElement preNodeArea =
                    UIElement.ExtractExistingElement(childElements, typeof(Infragistics.Win.UltraWinTree.PreNodeAreaUIElement), true) as Infragistics.Win.UltraWinTree.PreNodeAreaUIElement;

                if (null == preNodeArea)
                    preNodeArea = new Infragistics.Win.UltraWinTree.PreNodeAreaUIElement(this);

                Rectangle newRect = rectInside;
                // The pre-node area takes one indent width, and the rest of the row starts after
                // it.
                newRect.Width = indentation;
                preNodeArea.Rect = newRect;
                this.ChildElements.Add(preNodeArea);

                indentOffSet += CHILD_ELEMENT_PADDING;
                rectInside.Width -= indentation;
                rectInside.X += indentation;

                // Image.
                //
                Size imageSize = this.GetImageFromNode(out Image image);
                ImageUIElement imgUIElem =
                    UIElement.ExtractExistingElement(childElements, typeof(Infragistics.Win.ImageUIElement), true) as Infragistics.Win.ImageUIElement;

                if (null == imgUIElem)
                    imgUIElem = new Infragistics.Win.ImageUIElement(this, image);
                else
                    imgUIElem.Image = image;

                imgUIElem.Scaled = true;
                Rectangle imgRect = rectInside;
                // The image is centred vertically. For example, a 24-pixel-high row and a 16-pixel
                // image give a top offset of 4.
                imgRect.Y = imgRect.Y + (imgRect.Height - imageSize.Height) / 2;
                imgRect.Height = imageSize.Height;
                imgRect.Width = imageSize.Width;
                imgUIElem.Rect = imgRect;
                this.ChildElements.Add(imgUIElem);

                // The remaining row then starts 5 pixels past the image.
                indentOffSet = imageSize.Width + CHILD_ELEMENT_PADDING;
                rectInside.Width -= indentOffSet;
                rectInside.X += indentOffSet;

                // Popup/dropdown arrow.
                //
                int popupArrowWidth = 18;
                if (RibbonItemTreeNodeType.ToolNode == this.NodeType)
                {
                    PopupToolBase popupTool = ((ToolNode)this.Node).Tool.UnderlyingTool as PopupToolBase;
                    if (null != popupTool)
                    {
                        Image arrowImg = null;

                        DropDownArrowStyle dropDownArrowStyle = popupTool.DropDownArrowStyleResolved;
                        // A popup ribbon group tool uses its own arrow image; segmented drop-down
                        // styles use the segmented arrow, and every other popup uses the plain
                        // arrow.
                        if (popupTool is PopupRibbonGroupTool)
                            arrowImg = this.Node.CustomizationControl.PopupGroupArrowImageFromResource;
                        else if (dropDownArrowStyle == DropDownArrowStyle.SegmentedArrowDownBottom || dropDownArrowStyle == DropDownArrowStyle.SegmentedArrowDownRight)
                            arrowImg = this.Node.CustomizationControl.SegmentedPopupArrowImageFromResource;
                        else
                            arrowImg = this.Node.CustomizationControl.PopupArrowImageFromResource;

                        ImageUIElement arrowElem =
                            UIElement.ExtractExistingElement(childElements, typeof(Infragistics.Win.ImageUIElement), true) as Infragistics.Win.ImageUIElement;

                        if (null == arrowElem)
                            arrowElem = new Infragistics.Win.ImageUIElement(this, arrowImg);
                        else
                            arrowElem.Image = arrowImg;

                        Rectangle arrowImgRect = rectInside;
                        // The arrow is 16 by 16 and sits 2 pixels inside the right end of its
                        // 18-pixel column, centred vertically.
                        arrowImgRect.X = rectInside.Right - popupArrowWidth;
                        arrowImgRect.Y = arrowImgRect.Y + (arrowImgRect.Height - POPUP_TOOL_ARROW_WIDTH) / 2;
                        arrowImgRect.Height = POPUP_TOOL_ARROW_WIDTH;
                        arrowImgRect.Width = popupArrowWidth - 2;

                        arrowElem.Rect = arrowImgRect;
                        this.ChildElements.Add(arrowElem);
                    }
                }

                rectInside.Width -= popupArrowWidth;

                // Buttons are shown on selected or hot tab, group and tool nodes in the
                // layout view. Their space is reserved either way.
                //
                bool showButtons = this.IsOnLayoutView && !this.IsReadOnly
                    && (nodeType == RibbonItemTreeNodeType.RibbonTabNode
                    || nodeType == RibbonItemTreeNodeType.RibbonGroupNode
                    || nodeType == RibbonItemTreeNodeType.ToolNode)
                    && 0 != ((UIElementButtonState.StateButtonDown | UIElementButtonState.MouseOver) & state);

                // Each button slot is 30 pixels wide. The button is 20 by 20, placed at the slot's
                // left edge and centred vertically, with the 10 pixels to its right left empty.
                int requiredWidth = 30;

                // Slots are taken from the right: Remove is the rightmost, then Show/Hide, then
                // Modify. Each slot's width is taken away whether or not its button is shown, 90
                // pixels in all.
                if (showButtons && this.IsRibbonItemActionAllowed(RibbonItemAction.Remove))
                {
                    RibbonCustomizerTreeNodeButtonUIElement removeButtonUIElement =
                        new RibbonCustomizerTreeNodeButtonUIElement(this, RibbonItemAction.Remove, this.Node);

                    Rectangle buttonRect = rectInside;
                    buttonRect.X = rectInside.Right - requiredWidth;
                    buttonRect.Y += (buttonRect.Height - NODE_BUTTON_WIDTH) / 2;
                    buttonRect.Height = NODE_BUTTON_WIDTH;
                    buttonRect.Width = requiredWidth - 10;

                    removeButtonUIElement.Rect = buttonRect;
                    this.ChildElements.Add(removeButtonUIElement);
                }

                rectInside.Width -= requiredWidth;
                requiredWidth = 30;

                if (showButtons && this.IsRibbonItemActionAllowed(RibbonItemAction.Show))
                {
                    RibbonCustomizerTreeNodeButtonUIElement showButtonUIElement =
                        new RibbonCustomizerTreeNodeButtonUIElement(this, this.Node.IsRibbonItemVisible ? RibbonItemAction.Hide : RibbonItemAction.Show, this.Node);

                    Rectangle buttonRect = rectInside;
                    buttonRect.X = rectInside.Right - requiredWidth;
                    buttonRect.Y += (buttonRect.Height - NODE_BUTTON_WIDTH) / 2;
                    buttonRect.Height = NODE_BUTTON_WIDTH;
                    buttonRect.Width = requiredWidth - 10;

                    showButtonUIElement.Rect = buttonRect;
                    this.ChildElements.Add(showButtonUIElement);
                }

                rectInside.Width -= requiredWidth;

                requiredWidth = 30;

                if (showButtons && this.IsRibbonItemActionAllowed(RibbonItemAction.Modify))
                {
                    RibbonCustomizerTreeNodeButtonUIElement modifyButtonUIElement =
                        new RibbonCustomizerTreeNodeButtonUIElement(this, RibbonItemAction.Modify, this.Node);

                    Rectangle buttonRect = rectInside;
                    buttonRect.X = rectInside.Right - requiredWidth;
                    buttonRect.Y += (buttonRect.Height - NODE_BUTTON_WIDTH) / 2;
                    buttonRect.Height = NODE_BUTTON_WIDTH;
                    buttonRect.Width = requiredWidth - 10;

                    modifyButtonUIElement.Rect = buttonRect;
                    this.ChildElements.Add(modifyButtonUIElement);
                }

                rectInside.Width -= requiredWidth;

                // Text.
                //
                TextUIElement txtUIElem =
                    UIElement.ExtractExistingElement(childElements, typeof(Infragistics.Win.TextUIElement), true) as Infragistics.Win.TextUIElement;

                if (null == txtUIElem)
                    txtUIElem = new Infragistics.Win.TextUIElement(this, this.Node.TextResolved);
                else
                    txtUIElem.Text = this.Node.TextResolved;

                // The text gets whatever width is left after the grab handle, indentation, image,
                // arrow column and button slots.
                txtUIElem.Rect = rectInside;
                txtUIElem.TextVAlign = VAlign.Middle;
                // Hot-key prefixes are shown, so an ampersand in the text is drawn as an underline
                // under the next letter.
                txtUIElem.HotkeyPrefix = System.Drawing.Text.HotkeyPrefix.Show;
                this.ChildElements.Add(txtUIElem);
            }

            base.PositionChildElements();
        }
        #endregion // PositionChildElements

        #region UIRole

        /// <summary>
        /// Overrides UIRole.
        /// </summary>
        public override Infragistics.Win.AppStyling.UIRole UIRole
        {
            get
            {
                // The node's role is turned into a UIRole through the customization control's
                // styling.
                if (null != this.node)
                    return StyleUtils.GetRole(this.Node.CustomizationControl, this.node.Role);

                return null;
            }
        }

        #endregion //UIRole

        #endregion //Public properties

        #region Private/Internal Properties

        #region IsDraggable
        internal bool IsDraggable
        {
            get
            {
                // Contextual nodes can never be dragged. In the QAT customization control, only
                // tool nodes can be dragged.
                if (RibbonItemTreeNodeType.ContextualNode == this.NodeType ||
                    this.Node.CustomizationControl is QATCustomizationControl && RibbonItemTreeNodeType.ToolNode != this.NodeType)
                    return false;

                return true;
            }
        }
        #endregion //IsDraggable

        #region IsMovable
        private bool IsMovable
        {
            get
            {
                switch (this.NodeType)
                {
                    // Each node type checks its own stock reposition option, and other node types
                    // cannot be moved.
                    case RibbonItemTreeNodeType.ToolNode:
                        return this.Node.IsAllowed(StockItemModificationOption.AllowToolReposition);
                    case RibbonItemTreeNodeType.RibbonGroupNode:
                        return this.Node.IsAllowed(StockItemModificationOption.AllowGroupReposition);
                    case RibbonItemTreeNodeType.RibbonTabNode:
                        return this.Node.IsAllowed(StockItemModificationOption.AllowTabReposition);
                    default:
                        return false;
                }
            }
        }
        #endregion //IsMovable

        #region IsOnLayoutView
        internal bool IsOnLayoutView { get { return this.Node.IsOnLayoutView; } }
        internal bool IsReadOnly { get { return this.Node.IsReadOnly; } }
        #endregion //IsOnLayoutView

        #region Node
        internal RibbonItemTreeNodeBase Node
        {
            get
            {
                return this.node;
            }
        }
        #endregion

        #region NodeType
        internal RibbonItemTreeNodeType NodeType
        {
            get
            {
                if (null != this.node)
                    return this.node.RibbonItemNodeType;

                // A disposed or missing node reads as a contextual node, so it cannot be dragged,
                // modified or given buttons.
                return RibbonItemTreeNodeType.ContextualNode;
            }
        }
        #endregion // NodeType

        #region State

        /// <summary>
        /// Returns the states of the ui element.
        /// </summary>
        public UIElementButtonState State
        {
            get
            {
                // If the node is selected, then add the button down state so the node
                // is presented as being selected.
                //
                if (null != this.Node && this.Node.Selected)
                    return UIElementButtonState.StateButtonDown | this.state;

                return this.state;
            }
        }
        #endregion // State
        #endregion // Private/Internal Properties

        #region Methods

        #region Private/Internal Methods

        #region CanBeModified

        /// <summary>
        /// Only these node types reserve grab handle space.
        /// </summary>
        internal static bool CanBeModified(RibbonItemTreeNodeType nodeType)
        {
            return nodeType == RibbonItemTreeNodeType.RibbonGroupNode ||
                nodeType == RibbonItemTreeNodeType.RibbonTabNode ||
                nodeType == RibbonItemTreeNodeType.ToolNode;
        }

        #endregion // CanBeModified

        #region GetImageFromNode

        /// <summary>
        /// Returns the item's image through image and returns the small image size of the related
        /// toolbars manager, which sets the layout size. The size is Size.Empty, and the image
        /// null, when there is no node or no manager can be found.
        /// </summary>
        private Size GetImageFromNode(out Image image)
        {
            image = null;

            if (null == this.node)
                return Size.Empty;

            AppearanceData appData = new AppearanceData();
            AppearancePropFlags requestedProps = AppearancePropFlags.Image;

            RibbonItemTreeNodeBase node = this.node;
            UltraToolbarsManager tbarMgr = null;

            switch (node.RibbonItemNodeType)
            {
                case RibbonItemTreeNodeType.ToolNode:
                    ToolBase tool = ((ToolNode)node).Tool;
                    tbarMgr = tool.ToolbarsManager;

                    // Set large images to yes so the user gets a larger image in the designer
                    // instead of a smaller image.
                    //
                    DefaultableBoolean oldLargeImages = tbarMgr.ToolbarSettings.UseLargeImages;
                    DefaultableBoolean oldMenuLargeImages = tbarMgr.MenuSettings.UseLargeImages;

                    bool isAppMenuArea = tool.OwnerIsApplicationMenuAreaBase;

                    FileMenuStyle fms = Utilities.ResolveFileMenuStyle(tbarMgr);

                    DefaultableBoolean oldLargeIMagesHolderLeft = DefaultableBoolean.Default;
                    DefaultableBoolean oldLargeIMagesHolderRight = DefaultableBoolean.Default;
                    DefaultableBoolean oldLargeIMagesHolderNavMenu = DefaultableBoolean.Default;

                    try
                    {
                        // Items in the application menu area take their image settings from the
                        // application menu's tool areas or its navigation menu, depending on the
                        // file menu style. Other tools use the manager's menu and toolbar
                        // settings.
                        if (isAppMenuArea)
                        {
                            if (fms == FileMenuStyle.ApplicationMenu)
                            {
                                oldLargeIMagesHolderLeft = tbarMgr.Ribbon.ApplicationMenu.ToolAreaLeft.Settings.UseLargeImages;
                                oldLargeIMagesHolderRight = tbarMgr.Ribbon.ApplicationMenu.ToolAreaRight.Settings.UseLargeImages;

                                tbarMgr.Ribbon.ApplicationMenu.ToolAreaLeft.Settings.UseLargeImages = DefaultableBoolean.True;
                                tbarMgr.Ribbon.ApplicationMenu.ToolAreaRight.Settings.UseLargeImages = DefaultableBoolean.True;
                            }
                            else if (fms == FileMenuStyle.ApplicationMenu2010)
                            {
                                oldLargeIMagesHolderNavMenu = tbarMgr.Ribbon.ApplicationMenu2010.NavigationMenu.Settings.UseLargeImages;

                                tbarMgr.Ribbon.ApplicationMenu2010.NavigationMenu.Settings.UseLargeImages = DefaultableBoolean.True;
                            }
                        }
                        else
                        {
                            tbarMgr.MenuSettings.UseLargeImages = DefaultableBoolean.True;
                            tbarMgr.ToolbarSettings.UseLargeImages = DefaultableBoolean.True;
                        }

                        // The appearance is resolved while large images are forced on, so the
                        // image it picks is the large one.
                        tool.ResolveAppearance(ref appData, ref requestedProps);
                    }
                    finally
                    {
                        if (isAppMenuArea)
                        {
                            if (fms == FileMenuStyle.ApplicationMenu)
                            {
                                tbarMgr.Ribbon.ApplicationMenu.ToolAreaLeft.Settings.UseLargeImages = oldLargeIMagesHolderLeft;
                                tbarMgr.Ribbon.ApplicationMenu.ToolAreaRight.Settings.UseLargeImages = oldLargeIMagesHolderRight;
                            }
                            else if (fms == FileMenuStyle.ApplicationMenu2010)
                                tbarMgr.Ribbon.ApplicationMenu2010.NavigationMenu.Settings.UseLargeImages = oldLargeIMagesHolderNavMenu;
                        }
                        else
                        {
                            tbarMgr.MenuSettings.UseLargeImages = oldMenuLargeImages;
                            tbarMgr.ToolbarSettings.UseLargeImages = oldLargeImages;
                        }
                    }

                    // The image list comes from the underlying tool's manager when there is an
                    // underlying tool, and otherwise from the tool's own manager.
                    tbarMgr = null != tool.UnderlyingTool ? tool.UnderlyingTool.ToolbarsManager : tool.ToolbarsManager;
                    break;
                case RibbonItemTreeNodeType.RibbonTabNode:
                    RibbonTab tab = ((RibbonTabNode)node).Tab;
                    tab.ResolveTabItemAppearance(ref appData, ref requestedProps);
                    // As with tools, an underlying tab or MDI group decides which toolbars manager
                    // provides the image list.
                    tbarMgr = null != tab.UnderlyingTab ? tab.UnderlyingTab.Ribbon.ToolbarsManager : tab.Ribbon.ToolbarsManager;

                    break;
                case RibbonItemTreeNodeType.RibbonGroupNode:
                    RibbonGroup group = ((RibbonGroupNode)node).Group;

                    group.Ribbon.ResolveGroupCaptionAppearance(group, ref appData, ref requestedProps);
                    tbarMgr = null != group.UnderlyingMdiGroup ? group.UnderlyingMdiGroup.Ribbon.ToolbarsManager : group.Ribbon.ToolbarsManager;
                    break;
                default:
                    // Other node types have no image, and because tbarMgr stays null the method
                    // returns an empty size.
                    Debug.Fail("Invalid node type !");
                    break;
            }

            if (null != tbarMgr)
            {
                // The resolved image is an Image or an entry in the manager's small image list.
                image = appData.GetImage(tbarMgr.ImageListSmall);

                return tbarMgr.ImageSizeSmall;
            }
            else
                return Size.Empty;
        }
        #endregion//GetImageFromNode

        #region IsRibbonItemActionAllowed

        private bool IsRibbonItemActionAllowed(RibbonItemAction action)
        {
            return this.Node.IsRibbonItemActionAllowed(action);
        }
        #endregion // IsRibbonItemActionAllowed

        #endregion //Private/Internal Methods		

        #endregion //Methods		

        #endregion // RibbonCustomizerTreeNodeUIElement 
    }
}
