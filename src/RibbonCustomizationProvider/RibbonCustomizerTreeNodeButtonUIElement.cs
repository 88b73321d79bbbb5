/*
 * A clickable image-and-text button shown on a ribbon-customizer tree node, such as Remove,
 * Show/Hide, Modify or New Group. The parent RibbonCustomizerTreeNodeUIElement creates one for
 * each allowed action and gives it the node and a RibbonItemAction. A click runs
 * node.PerformAction with that action and then dirties the parent, so the node's children are laid
 * out again. The node resolves the button's appearance, and the element uses that appearance to
 * pick its image and to measure the width of the New Group button. The element also acts as its
 * own IToolTipItem, and its tooltip text and title are loaded from resources and cached.
 */
using System;
using System.Text;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;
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
    /// This is an image/text button ui element shown on a ribbon customizer tree node.
    /// Performs its action on the passed in ultra tree node when clicked.
    /// </summary>
    public class RibbonCustomizerTreeNodeButtonUIElement : ImageAndTextButtonExUIElement, IToolTipItem
    {
        #region Private Vars

        /// <summary>
        /// Fixed when the element is built; it chooses the style, role, tooltip, focus and click
        /// behaviour.
        /// </summary>
        private RibbonItemAction buttonAction;
        /// <summary>
        /// Null when the passed tree node is not a RibbonItemTreeNodeBase; the getters check for
        /// this, but InitAppearance and CalculateRequiredWidth use it directly.
        /// </summary>
        private RibbonItemTreeNodeBase node;

        /// <summary>
        /// Lazily filled from resources by ToolTipText and ToolTipTitle.
        /// </summary>
        private string toolTipText;
        private string toolTipTitle;

        #endregion Private Vars

        #region Constructor
        public RibbonCustomizerTreeNodeButtonUIElement(UIElement parent, RibbonItemAction buttonAction, UltraTreeNode node)
            : base(parent)
        {
            this.buttonAction = buttonAction;
            this.node = node as RibbonItemTreeNodeBase;

            // Add some padding to put some distance between the image and the text.
            // 
            this.ImageAndTextElement.ImagePadding = new Size(2, 0);
        }
        #endregion Constructor

        #region Properties

        #region BorderSides
        /// <summary>
        /// BorderSides
        /// </summary>
        public override Border3DSide BorderSides
        {
            get
            {
                // Always reports no border sides, whatever value was set.
                return 0;
            }
            set
            {
                base.BorderSides = value;
            }
        }
        #endregion BorderSides

        #region ButtonStyle
        /// <summary>
        /// ButtonStyle
        /// </summary>
        public override UIElementButtonStyle ButtonStyle
        {
            get
            {
                // We want to draw button3d unless it's a new group style button in which case
                // use just the flat style.
                //
                if (buttonAction == RibbonItemAction.NewGroup)
                    return UIElementButtonStyle.Flat;

                return Infragistics.Win.UIElementButtonStyle.Button3D;
            }
        }
        #endregion ButtonStyle

        /// <summary>
        /// Overrides Cursor
        /// </summary>
        public override Cursor Cursor
        {
            get
            {
                return Cursors.Hand;
            }
        }

        #region DrawsFocusRect

        /// <summary>
        /// See documentation for this property on the base class.
        /// </summary>
        protected override bool DrawsFocusRect
        {
            get
            {
                // A focus rectangle is drawn only on a selected node, and only on the button whose
                // action matches the node's active action button.
                if (null != this.node)
                {
                    if (!this.node.Selected)
                        return false;

                    switch (this.node.ActiveRibbonActionButton)
                    {
                        case ActiveRibbonActionButton.Remove:
                            return this.buttonAction == RibbonItemAction.Remove;
                        case ActiveRibbonActionButton.Modify:
                            return this.buttonAction == RibbonItemAction.Modify;
                        case ActiveRibbonActionButton.ShowHide:
                            // Show and Hide share one slot, because the parent creates only one of
                            // them depending on the item's visibility, so either one takes the
                            // focus.
                            return this.buttonAction == RibbonItemAction.Hide ||
                                this.buttonAction == RibbonItemAction.Show;
                        case ActiveRibbonActionButton.NewGroup:
                            return this.buttonAction == RibbonItemAction.NewGroup;
                        default:
                            // Any other active button value is not expected here, and no focus is
                            // drawn.
                            Debug.Assert(false);
                            break;
                    }
                }

                return false;
            }
        }

        #endregion DrawsFocusRect

        #region InitAppearance

        /// <summary>
        /// Overrides InitAppearance
        /// </summary>
        protected override void InitAppearance(ref Infragistics.Win.AppearanceData appearance, ref Infragistics.Win.AppearancePropFlags requestedProps)
        {
            // The node resolves the button's appearance from the role, the current button state
            // and the action first, and the base then fills in whatever is still unset.
            node.ResolveButtonAppearance(ref appearance, ref requestedProps, base.UIRoleResolved, this.ButtonState, this.ButtonAction);
            base.InitAppearance(ref appearance, ref requestedProps);
        }

        #endregion // InitAppearance

        #region UIRole

        /// <summary>
        /// Overrides UIRole
        /// </summary>
        public override Infragistics.Win.AppStyling.UIRole UIRole
        {
            get
            {
                if (null != this.node)
                {
                    StyleUtils.Role role;

                    // Each action maps to its own style role, so application styling can style
                    // each button separately.
                    switch (this.buttonAction)
                    {
                        case RibbonItemAction.Hide:
                            role = StyleUtils.Role.RibbonCustomizerTreeNodeHideButton;
                            break;
                        case RibbonItemAction.NewGroup:
                            role = StyleUtils.Role.RibbonCustomizerTreeNodeNewGroupButton;
                            break;
                        case RibbonItemAction.Remove:
                            role = StyleUtils.Role.RibbonCustomizerTreeNodeRemoveButton;
                            break;
                        case RibbonItemAction.Modify:
                            role = StyleUtils.Role.RibbonCustomizerTreeNodeModifyButton;
                            break;
                        case RibbonItemAction.Show:
                            role = StyleUtils.Role.RibbonCustomizerTreeNodeShowButton;
                            break;

                        default:
                            Debug.Assert(false);
                            // An unknown action gives no role.
                            return null;
                    }

                    return StyleUtils.GetRole(node.CustomizationControl, role);
                }

                return null;
            }
        }

        #endregion // UIRole

        /// <summary>
        /// Called when the ui element is clicked.
        /// </summary>
        protected override void OnClick()
        {
            base.OnClick();

            if (null != this.node)
                this.node.PerformAction(this.ButtonAction);

            // The parent rebuilds its children, so for example a Hide button becomes a Show button
            // after the item is hidden.
            this.Parent.DirtyChildElements();
        }

        #region OnDispose

        /// <summary>
        /// Overrides OnDispose
        /// </summary>
        protected override void OnDispose()
        {
            // Releases the node reference so a disposed element no longer holds the tree node.
            if (null != this.node)
                this.node = null;

            base.OnDispose();
        }

        #endregion // OnDispose

        #region PositionChildElements

        /// <summary>
        /// Overrides PositionChildElements
        /// </summary>
        protected override void PositionChildElements()
        {
            // Resolve the appearance to get the image of the button.
            // 
            AppearanceData appData = new AppearanceData();
            AppearancePropFlags requestedProps = AppearancePropFlags.BackColor | AppearancePropFlags.BackColor2 | AppearancePropFlags.BackGradientStyle
                | AppearancePropFlags.BackHatchStyle | AppearancePropFlags.BorderColor | AppearancePropFlags.BorderColor2
                | AppearancePropFlags.FontData | AppearancePropFlags.Image;

            ImageAndTextUIElementEx imgAndTxtElement = this.ImageAndTextElement;

            // The image is resolved again on every layout, so it follows changes in the node's
            // state or appearance.
            this.InitAppearance(ref appData, ref requestedProps);

            object image = appData.Image;
            // An appearance image can be an actual Image, or it can be something else that is
            // resolved against an image list.
            if (image is Image)
                imgAndTxtElement.Image = (Image)image;
            else
            {
                ControlUIElementBase controlUIElem = this.ControlElement;

                if (null != controlUIElem)
                {
                    // The image list comes from the hosting control, or else from its Ultra
                    // control, whichever implements IImageListProvider; if neither does, the image
                    // is left unchanged.
                    if (controlUIElem.Control is IImageListProvider)
                        imgAndTxtElement.Image = appData.GetImage((controlUIElem.Control as IImageListProvider).ImageList);
                    else if (controlUIElem.UltraControl is IImageListProvider)
                        imgAndTxtElement.Image = appData.GetImage((controlUIElem.UltraControl as IImageListProvider).ImageList);
                }
                else
                {
                    // With no control element there is no image list to resolve against, so the
                    // image is cleared.
                    imgAndTxtElement.Image = null;
                }
            }

            base.PositionChildElements();
        }

        #endregion // PositionChildElements

        #region ToolTipItem

        /// <summary>
        /// Overrides ToolTipItem
        /// </summary>
        public override IToolTipItem ToolTipItem
        {
            // Return this so the ultratree shows its tool tips.
            // 
            get
            {
                // Returning this element makes the tree call IToolTipItem.GetToolTipInfo below.
                // The setter still stores the value in the base, but the getter ignores it.
                return this;
            }
            set
            {
                base.ToolTipItem = value;
            }
        }
        #endregion ToolTipItem

        #endregion //Properties

        #region Methods
        // The text is passed in because the element's Text property can't tell
        // whether it has been set.
        // 
        internal int CalculateRequiredWidth( string text )
        {
            // Only the New Group button sizes to its content. Every other button has the fixed
            // node button width of 20.
            if (this.buttonAction != RibbonItemAction.NewGroup)
                return RibbonCustomizerTreeNodeUIElement.NODE_BUTTON_WIDTH;

            // The result starts with 2 pixels of slack, then adds the measured text width and,
            // when set, the image width. For example, text measuring 60.4 wide is rounded by
            // Convert.ToInt32 to 60, giving 62, and an explicitly set 16-pixel image makes it 78.
            int retVal = 2;

            // Also measure the width of the text.
            // 
            AppearanceData appearance = new AppearanceData();
            AppearancePropFlags propFlags = AppearancePropFlags.BorderAlpha | AppearancePropFlags.BorderColor | AppearancePropFlags.FontData
				// BackColor2 and BackGradientStyle can also affect the FontHeight property.
				| AppearancePropFlags.BackColor2 | AppearancePropFlags.BackGradientStyle | AppearancePropFlags.Image;
            this.InitAppearance(ref appearance, ref propFlags);

            UltraTree tree = this.node.Control;
            // The font is made from the resolved appearance on top of the tree's font. Both the
            // font and the Graphics are disposed right after the measurement.
            using (Font font = appearance.CreateFont(tree.Font))
            {
                using (Graphics graphics = this.node.Control.CreateGraphics())
                {
                    SizeF size = DrawUtility.MeasureString(graphics,
                        text, font);

                    retVal += Convert.ToInt32(size.Width);
                }
            }

            // If the image is specified to be not inherited, then add the
            // width.
            //
            if (appearance.HasPropertyBeenSet(AppearancePropFlags.Image))
                retVal += this.ImageAndTextElement.ScaledImageSize.Width;           

            return retVal;
        }
        #endregion Methods

        #region IToolTipItem Members

        #region ToolTipText

        private string ToolTipText
        {
            get
            {
                // The New Group button has no tooltip, so the text is empty.
                if (this.ButtonAction == RibbonItemAction.NewGroup)
                    return string.Empty;

                // The resource lookup is keyed by the action name and cached in the field. If the
                // lookup returns an empty string, it is tried again on the next call.
                if (string.IsNullOrEmpty(this.toolTipText))
                {
                    string tag = string.Format("RibbonCustomizer_TreeNodeButton{0}_Text", this.ButtonAction.ToString());
                    this.toolTipText = SR.GetString(tag);
                }

                return this.toolTipText;
            }
        }
        #endregion // ToolTipText

        #region ToolTipTitle

        private string ToolTipTitle
        {
            get
            {
                // As with the text, the New Group button has no title.
                if (this.ButtonAction == RibbonItemAction.NewGroup)
                    return string.Empty;

                if (string.IsNullOrEmpty(this.toolTipTitle))
                {
                    string tag = string.Format("RibbonCustomizer_TreeNodeButton{0}_Title", this.ButtonAction.ToString());
                    this.toolTipTitle = SR.GetString(tag);
                }

                return this.toolTipTitle;
            }
        }
        #endregion // ToolTipTitle

        #region GetToolTipInfo

        ToolTipInfo IToolTipItem.GetToolTipInfo(Point mousePosition, UIElement element, UIElement previousToolTipElement, ToolTipInfo toolTipInfoDefault)
        {
            // Fills the default info the tree provides with an Office 2007-style formatted tooltip
            // no wider than 200 pixels, then returns that same object.
            toolTipInfoDefault.ToolTipTextStyle = ToolTipTextStyle.Formatted;
            toolTipInfoDefault.DisplayStyle = ToolTipDisplayStyle.Office2007;
            toolTipInfoDefault.MaxWidth = 200;
            toolTipInfoDefault.Title = this.ToolTipTitle;
            toolTipInfoDefault.ToolTipText = this.ToolTipText;

            return toolTipInfoDefault;
        }
        #endregion // GetToolTipInfo

        /// <summary>
        /// Returns the RibbonItemAction action of this button.
        /// </summary>
        [Browsable(false)]
        public RibbonItemAction ButtonAction
        {
            get
            {
                return this.buttonAction;
            }
        }

        #endregion
    }
}
