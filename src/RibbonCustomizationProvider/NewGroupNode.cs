/*
 * Represents the non-selectable "create new group" entry in the ribbon customizer tree as a
 * specialized RibbonTabNode with its own caption, rounded thick border, non-bold text, node type
 * and style role. It reports itself as a stock item and refuses every ribbon item action through
 * IsRibbonItemActionAllowed. PerformAction still sends the NewGroup action to CreateNewGroup.
 */
using System.Text;
using Infragistics.Win.UltraWinTree;
using Infragistics.Win.UltraWinToolbars;




using Infragistics.Shared;
using Infragistics.Shared.Serialization;

namespace Infragistics.Win.SupportDialogs.RibbonCustomizationProvider
{
	internal class NewGroupNode : RibbonTabNode
	{
		internal NewGroupNode( object context, CustomizationControlBase customizationControl )
			: base( context, customizationControl, true )
		{
			this.Text = SR.GetString( "RibbonCustomizer_TreeNode_CreateNewGroup" );
			this.Override.BorderStyleNode = UIElementBorderStyle.Rounded4Thick;
			this.Override.NodeAppearance.FontData.Bold = DefaultableBoolean.False;
		}

		internal override ActiveRibbonActionButton ActiveRibbonActionButton
		{
			get
			{
				return ActiveRibbonActionButton.NewGroup;
			}
		}

		internal override bool IsRibbonItemActionAllowed( RibbonItemAction action )
		{
			return false;
		}

		public override bool IsSelectable
		{
			get
			{
				return false;
			}
		}

		internal override bool IsStockItem
		{
			get
			{
				return true;
			}
		}

		internal override void PerformAction( RibbonItemAction action )
		{
			// Only NewGroup is handled here. Every other action keeps the base class behavior.
			switch ( action )
			{
				case RibbonItemAction.NewGroup:
					this.CreateNewGroup( );
					break;

				default:
					base.PerformAction( action );
					break;
			}
		}

		internal override RibbonItemTreeNodeType RibbonItemNodeType
		{
			get
			{
				return RibbonItemTreeNodeType.NewGroupNode;
			}
		}

		internal override StyleUtils.Role Role
		{
			get
			{
				return StyleUtils.Role.RibbonCustomizerNewGroupTreeNode;
			}
		}
	}
}
