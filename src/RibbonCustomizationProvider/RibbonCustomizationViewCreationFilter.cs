/*
 * Replaces the inner layout of ribbon-customizer tree nodes and adjusts how focus is drawn, while
 * still passing every call on to optional outside filters. For a TreeNodeUIElement whose node is a
 * RibbonItemTreeNodeBase, BeforeCreateChildElements clears the default children and puts in a
 * single RibbonCustomizerTreeNodeUIElement. GetPhasesToFilter asks for the BeforeDrawFocus phase
 * on tree node and check-editor elements. DrawElement then hides node focus or moves it onto the
 * check box. Each user filter's result is ORed with this filter's own result, so either one can
 * mark the work as handled.
 */
using Infragistics.Win.UltraWinToolbars;
using Infragistics.Win;
using Infragistics.Win.UltraWinTree;
using System.Windows.Forms;

namespace Infragistics.Win.SupportDialogs.RibbonCustomizationProvider
{
    class RibbonCustomizationViewCreationFilter : IUIElementCreationFilter, IUIElementDrawFilter
    {
        #region Class RibbonCustomizationViewCreationFilter

        // Outside components can add their own filters and get called.
        //
        private IUIElementCreationFilter userCreationFilter = null;
        private IUIElementDrawFilter userDrawFilter = null;

        public RibbonCustomizationViewCreationFilter()
        {
        }

        public IUIElementCreationFilter UserCreationFilter
        {
            get
            {
                return this.userCreationFilter;
            }

            set
            {
                this.userCreationFilter = value;
            }
        }

        public IUIElementDrawFilter UserDrawFilter
        {
            get
            {
                return this.userDrawFilter;
            }

            set
            {
                this.userDrawFilter = value;
            }
        }

        #region IUIElementCreationFilter Members

        /// <summary>
        /// Nothing of our own is done after creation, so this only forwards to the user filter.
        /// </summary>
        public void AfterCreateChildElements(UIElement parent)
        {
            if (null != this.userCreationFilter)
                this.userCreationFilter.AfterCreateChildElements(parent);
        }

        /// <summary>
        /// Returning true stops the tree from creating its default child elements for this parent.
        /// </summary>
        public bool BeforeCreateChildElements(UIElement parent)
        {
            bool handled = false;

            TreeNodeUIElement nodeElement = parent as TreeNodeUIElement;
            if (null != nodeElement)
            {
                // This runs for every tree node element, even when its node is not a ribbon item
                // node; in that case handled stays false.
                parent.ChildElements.Clear();
                RibbonItemTreeNodeBase node = nodeElement.Node as RibbonItemTreeNodeBase;

                if (null != node)
                {
                    RibbonCustomizerTreeNodeUIElement customElement = new RibbonCustomizerTreeNodeUIElement(parent, node);
                    // The custom element fills the whole node rectangle and lays out its own grab
                    // handle, image, text and buttons.
                    customElement.Rect = parent.Rect;
                    parent.ChildElements.Add(customElement);
                    
                    handled = true;
                }
            }

            if (null != this.userCreationFilter)
                handled = this.userCreationFilter.BeforeCreateChildElements(parent) || handled;

            return handled;
        }

        #endregion // IUIElementCreationFilter Members

        #region IUIElementDrawFilter Members

        public bool DrawElement(DrawPhase drawPhase, ref UIElementDrawParams drawParams)
        {
            bool bRetVal = false;
            if (DrawPhase.BeforeDrawFocus == drawPhase)
            {
                // Tree node elements don't draw their focus while nodes are selected.
                //
                if (drawParams.Element is TreeNodeUIElement)
                {
                    TreeNodeUIElement element = drawParams.Element as TreeNodeUIElement;
                    // Returning true suppresses the default focus rectangle whenever the tree has
                    // at least one selected node.
                    bRetVal = element.Node.Control.SelectedNodes.Count != 0;
                }
                else if (drawParams.Element is EmbeddableCheckUIElement)
                {
                    // The focus rectangle is drawn around the check indicator alone rather than
                    // the whole embeddable editor; if no indicator is found, the default focus
                    // drawing goes ahead.
                    CheckIndicatorUIElement checkElem = drawParams.Element.GetDescendant(typeof(Infragistics.Win.CheckIndicatorUIElement)) as Infragistics.Win.CheckIndicatorUIElement;

                    if (null != checkElem)
                    {
                        drawParams.DrawFocusRectangle(checkElem.Rect);
                        bRetVal = true;
                    }
                }
            }

            // The user filter is asked for its own phases and is only called when the current
            // phase is among them.
            if (null != this.userDrawFilter
                && DrawPhase.None != (this.userDrawFilter.GetPhasesToFilter(ref drawParams) & drawPhase))
                bRetVal = this.userDrawFilter.DrawElement(drawPhase, ref drawParams) || bRetVal;

            return bRetVal;
        }

        /// <summary>
        /// These phases must stay in step with the cases in DrawElement, which only act in
        /// BeforeDrawFocus.
        /// </summary>
        public DrawPhase GetPhasesToFilter(ref UIElementDrawParams drawParams)
        {
            DrawPhase drawPhase = DrawPhase.None;
            if (drawParams.Element is TreeNodeUIElement)
                drawPhase |= DrawPhase.BeforeDrawFocus;

            if (drawParams.Element is EmbeddableCheckUIElement)
                drawPhase |= DrawPhase.BeforeDrawFocus;

            if (null != this.userDrawFilter)
                drawPhase |= this.userDrawFilter.GetPhasesToFilter(ref drawParams);

            return drawPhase;
        }
        #endregion // IUIElementDrawFilter Members

        #endregion // Class RibbonCustomizationViewCreationFilter
    }
}
