/*
 * Customizes the look of an UltraGrid that shows nested conditions. The creation filter inserts
 * narrow RowFillerUIElement strips to the left of nested rows and summary footers, one for each
 * ancestor row that itself has a parent. The draw filter paints those strips, pre-row areas and
 * summary footers with the active appearance when their parent row is the active row. It also
 * draws partial borders on fillers, expanded condition-group cell areas and summary footers, so
 * that their sides join into a frame around a group's children. Both filters use the active
 * appearance passed to the constructor.
 */
using Infragistics.Win;
using Infragistics.Win.UltraWinGrid;
using System.Drawing;
using System.Windows.Forms;

namespace Infragistics.Win.SupportDialogs.ConditionalFormatting
{
    /// <summary>
    /// Implements both filter interfaces, so one instance can serve as the draw filter and the
    /// creation filter. Its only state is the appearance used for rows under the active row.
    /// </summary>
    internal class GridUIFilter : IUIElementDrawFilter, IUIElementCreationFilter
    {
        #region [Implementation] (IUIElementDrawFilter)
        /// <summary>
        /// Called for each draw phase returned by <see cref="IUIElementDrawFilter.GetPhasesToFilter">GetPhasesToFilter</see>. Paints the active appearance and the borders that frame the rows of an expanded condition group.
        /// </summary>
        /// <returns>Returns True if the default drawing for the given phase should be skipped, else False.</returns>
        public bool DrawElement(DrawPhase drawPhase, ref UIElementDrawParams drawParams)
        {
            // Reached only for element types other than the three handled below, because
            // GetPhasesToFilter requests BeforeDrawFocus only for them. Returning true skips their
            // focus drawing.
            if (drawPhase == DrawPhase.BeforeDrawFocus)
            {
                return true;
            }

            // RowFillerUIElement derives from PreRowAreaUIElement, so the fillers added in
            // AfterCreateChildElements are also drawn by this branch.
            PreRowAreaUIElement preRowAreaUIElement = drawParams.Element as PreRowAreaUIElement;
            if (preRowAreaUIElement != null)
            {
                UltraGridRow row = preRowAreaUIElement.Row;
                // An area is highlighted when its row's parent is the active row, so every child
                // of the active condition appears tinted. Top-level rows have no parent and are
                // never highlighted here.
                bool draw = row.ParentRow != null && row.ParentRow.IsActiveRow;
                if (drawPhase == DrawPhase.AfterDrawBackColor)
                {
                    if (draw)
                    {
                        AppearanceData appearanceData = new AppearanceData();
                        // These flags pick which properties of the active appearance are merged
                        // into the empty AppearanceData before the back color is painted.
                        AppearancePropFlags propertyFlags = AppearancePropFlags.AllRender | AppearancePropFlags.BorderColor | AppearancePropFlags.ForceApply;
                        this.activeAppearance.MergeData(ref appearanceData, ref propertyFlags);
                        drawParams.DrawBackColor(ref appearanceData, drawParams.Element.Rect, drawParams.InvalidRect, true);
                        return true;
                    }
                    else
                    {
                        return false;
                    }
                }
                else if (drawPhase == DrawPhase.AfterDrawBorders)
                {
                    // A pre-row area closes the frame at the bottom when it belongs to a summary
                    // row or is a filler created with isLastRow set. Otherwise only its left edge
                    // is drawn, so consecutive rows form one continuous vertical line.
                    bool isLastRow = row is UltraGridSummaryRow;
                    RowFillerUIElement rowFillerUIElement = preRowAreaUIElement as RowFillerUIElement;
                    if (rowFillerUIElement != null)
                    {
                        isLastRow = isLastRow || rowFillerUIElement.IsLastRow;
                    }
                    AppearanceData appearanceData = new AppearanceData();
                    AppearancePropFlags propertyFlags = AppearancePropFlags.BorderColor;
                    // The border color comes from the row's own resolved appearance, so the frame
                    // matches that row's border color.
                    row.ResolveAppearance(ref appearanceData, propertyFlags);
                    Color color = appearanceData.BorderColor;
                    // For a filler marked as last, the mask is Bottom | Left, which draws an
                    // L-shaped corner that ends the group's frame. For any other pre-row area the
                    // mask is Left alone.
                    Border3DSide border3dSideMask = isLastRow ? Border3DSide.Bottom | Border3DSide.Left : Border3DSide.Left;

                    drawParams.DrawBorders(UIElementBorderStyle.Solid, border3dSideMask, color, drawParams.Element.Rect, drawParams.Element.ClipRect);

                    return true;
                }
                return false;
            }

            RowCellAreaUIElement rowCellAreaUIElement = drawParams.Element as RowCellAreaUIElement;
            if (rowCellAreaUIElement != null)
            {
                UltraGridRow row = rowCellAreaUIElement.Row;
                // The cast requires every row's list object to be a SuperCondition; any other type
                // throws InvalidCastException. Only an expanded group that has children gets the
                // open-bottom frame (left, top, right). Its sides continue down through the
                // fillers of its child rows.
                if (((SuperCondition)row.ListObject).ConditionType == ConditionType.ConditionGroup &&
                    row.Expanded && row.HasChild())
                {
                    Border3DSide border3dSideMask = Border3DSide.Left | Border3DSide.Top | Border3DSide.Right;
                    drawParams.DrawBorders(UIElementBorderStyle.Solid, border3dSideMask);
                    return true;
                }
                return false;
            }

            SummaryFooterUIElement summaryFooterUIElement = drawParams.Element as SummaryFooterUIElement;
            if (summaryFooterUIElement != null)
            {
                // The footer's row collection has the summarized group row as its ParentRow, and
                // the footer is tinted when that row is active.
                UltraGridRow parentRow = summaryFooterUIElement.Rows.ParentRow;
                bool draw = parentRow != null && parentRow.IsActiveRow;
                if (drawPhase == DrawPhase.AfterDrawBackColor)
                {
                    if (draw)
                    {
                        AppearanceData appearanceData = new AppearanceData();
                        AppearancePropFlags propertyFlags = AppearancePropFlags.AllRender | AppearancePropFlags.BorderColor | AppearancePropFlags.ForceApply;
                        this.activeAppearance.MergeData(ref appearanceData, ref propertyFlags);
                        drawParams.DrawBackColor(ref appearanceData, drawParams.Element.Rect, drawParams.InvalidRect, true);
                        return true;
                    }
                }
                else if (drawPhase == DrawPhase.AfterDrawBorders)
                {
                    // Top, right and bottom close the frame around the group's children; the left
                    // side comes from the filler added before the footer.
                    drawParams.DrawBorders(UIElementBorderStyle.Solid, Border3DSide.Top | Border3DSide.Right | Border3DSide.Bottom);
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// This method returns the set of <see cref="T:Infragistics.Win.DrawPhase">DrawPhases</see> to filter.
        /// </summary>
        /// <param name="drawParams">The <see cref="T:Infragistics.Win.UIElementDrawParams"/> of the element being drawn.</param>
        /// <returns>A bit-wise combination of the phases to filter.</returns>
        public DrawPhase GetPhasesToFilter(ref UIElementDrawParams drawParams)
        {
            // The phases requested here must match the ones DrawElement handles for each element
            // type.
            if (drawParams.Element is PreRowAreaUIElement)
                return DrawPhase.AfterDrawBackColor | DrawPhase.AfterDrawBorders;

            if (drawParams.Element is RowCellAreaUIElement)
                return DrawPhase.AfterDrawBorders;

            if (drawParams.Element is SummaryFooterUIElement)
            {
                return DrawPhase.AfterDrawBackColor | DrawPhase.AfterDrawBorders;
            }
            // Every other element gets only BeforeDrawFocus, which DrawElement answers with true.
            return DrawPhase.BeforeDrawFocus;
        }
        #endregion

        #region [Implementation] (IUIElementCreationFilter)
        /// <summary>
        /// Adds row filler elements to the left of child rows and summary footers, one for each ancestor row that has a parent.
        /// </summary>
        /// <param name="parent">The parent element being generated.</param>
        public void AfterCreateChildElements(UIElement parent)
        {
            // Fillers are added only under the row/column region intersection, whose direct
            // children include the row and summary footer elements.
            if (parent is RowColRegionIntersectionUIElement)
            {
                foreach (UIElement child in parent.ChildElements)
                {
                    UIElement elementForSize = null;
                    UltraGridRow parentRow = null;
                    bool lastRow = false;
                    if (child is RowUIElement)
                    {                         
                        elementForSize = child;
                        parentRow = (elementForSize as RowUIElement).Row.ParentRow;
                    }
                    else if (child is SummaryFooterUIElement)
                    {
                        elementForSize = child;
                        // For a footer, the walk starts at the first row of its collection. The
                        // first filler created is marked as the last row, so it draws the bottom
                        // edge.
                        parentRow = (elementForSize as SummaryFooterUIElement).Rows[0];
                        lastRow = true;
                    }

                    if (elementForSize != null)
                    {
                        Rectangle origRect = elementForSize.Rect;
                        // The fill area spans from X = 0 to the child's left edge, with the
                        // child's height. Example: a child at X = 54, whose ancestors P2 and P1
                        // have parents and whose top-level ancestor P0 does not, gets a filler at
                        // 36–54 for P2 and one at 18–36 for P1, and none for P0.
                        Rectangle rectToFill = new Rectangle(0, origRect.Y, origRect.X, origRect.Height);
                        while (parentRow != null)
                        {
                            // Top-level ancestors get no filler, so the number of strips equals
                            // the nesting depth below the root rows.
                            if (parentRow.HasParent())
                            {
                                RowFillerUIElement rowFillerUIElement = new RowFillerUIElement(parent, lastRow);
                                rowFillerUIElement.Initialize(parentRow);
                                Rectangle rect = rectToFill;
                                // Each filler takes the rightmost DefaultWidth pixels of the
                                // remaining area, so fillers are laid out right to left, from the
                                // nearest ancestor to the farthest.
                                rect.X = rect.Right - RowFillerUIElement.DefaultWidth;
                                rect.Width = RowFillerUIElement.DefaultWidth;
                                rowFillerUIElement.Rect = rect;
                                parent.ChildElements.Add(rowFillerUIElement);

                                rectToFill.Width -= RowFillerUIElement.DefaultWidth;
                                // Only the filler nearest the footer gets the bottom edge.
                                lastRow = false;
                            }
                            parentRow = parentRow.ParentRow;
                        }
                    }

                }
            }
        }

        /// <summary>
        /// Allows the filter to specify whether or not the system should invoke the AfterCreateChildElements method on the specified parent element object
        /// </summary>
        /// <returns>Returns a value indicating whether or not the AfterCreateChildElements method should be invoked.</returns>
        public bool BeforeCreateChildElements(UIElement parent)
        {
            if (parent is SummaryFooterUIElement)
                return true;
            return false;
        }
        #endregion
        #region [Members]

        /// <summary>
        /// Held by reference and read on every highlight paint in DrawElement.
        /// </summary>
        private AppearanceBase activeAppearance;
        #endregion
        internal GridUIFilter(AppearanceBase activeAppearance)
        {
            this.activeAppearance = activeAppearance;
        }
    }

    /// <summary>
    /// Narrow strip added by AfterCreateChildElements. Being a PreRowAreaUIElement lets DrawElement
    /// paint it like a pre-row area, and IsLastRow tells DrawElement to add a bottom border.
    /// </summary>
    internal class RowFillerUIElement : PreRowAreaUIElement
    {

        #region [Constants]
        /// <summary>
        /// Width in pixels of each filler. AfterCreateChildElements subtracts it once per filler
        /// from the space to the left of a row.
        /// </summary>
        internal const int DefaultWidth = 18;
        #endregion
        #region [Members]
        private bool isLastRow = false;
        #endregion

        #region [Constructor]
        internal RowFillerUIElement(UIElement parent, bool isLastRow) : base(parent) 
        {
            this.isLastRow = isLastRow;
        }
        #endregion

        #region [Methods]
        internal bool IsLastRow
        {
            get
            {
                return isLastRow;
            }
        }
        #endregion
    }
}
