/*
 * Wraps a toolbar tool, the node's context, as a node in the ribbon customizer tree and decides
 * what the user may do with it. Read-only state, stock status and the stock item modification
 * options gate each action in IsRibbonItemActionAllowed, and PerformAction checks that gate first.
 * Show and Hide write the tool's customized visibility, which IsRibbonItemVisible later reads
 * back. Modify copies the dialog's results into the tool's customized caption, images and sizes.
 */
using System.Collections.Generic;
using Infragistics.Win.UltraWinTree;
using Infragistics.Win.UltraWinToolbars;
using System.Windows.Forms;




using Infragistics.Shared.Serialization;

using Infragistics.Win.AppStyling;
using Infragistics.Win.AppStyling.Runtime;

namespace Infragistics.Win.SupportDialogs.RibbonCustomizationProvider
{
	internal class ToolNode : RibbonItemTreeNodeBase
	{
		/// <summary>
		/// When set, IsHiddenDueToMerge reports false whatever the tool's MDI merge state.
		/// </summary>
		private bool forceVisible;
		/// <summary>
		/// Lazily computed read-only flag. Default means it has not been worked out yet; IsReadOnly
		/// fills it on first read, and this class never resets it.
		/// </summary>
		private DefaultableBoolean isReadOnly;

		internal ToolNode(object context, CustomizationControlBase customizationControl, bool isOnLayoutView) : base( context, customizationControl, isOnLayoutView )
		{
			this.Nodes.Override.ShowExpansionIndicator = ShowExpansionIndicator.CheckOnExpand;
			this.itemKey = this.Tool.Key;			
		}

		internal override bool CanAddItem( RibbonItemTreeNodeType itemType )
		{

			// A tab can be added only when some ancestor is a RibbonTabNode, found by walking
			// Parent up to the root. Groups and tools are always accepted, and any other type is
			// refused.
			switch ( itemType )
			{
				case RibbonItemTreeNodeType.RibbonTabNode:
					UltraTreeNode parent = this.Parent;
					while ( parent != null )
					{
						if ( parent is RibbonTabNode )
							return true;

						parent = parent.Parent;
					}

					return false;

				case RibbonItemTreeNodeType.RibbonGroupNode:
				case RibbonItemTreeNodeType.ToolNode:
					return true;

				default:
					return false;
			}

		}

		internal override bool IsAllowed( StockItemModificationOption option )
		{
			// Show/hide is refused outright for a tool whose shared Visible is false. Every other
			// case goes to the base check.
			if ( option == StockItemModificationOption.AllowToolShowHide && !this.Tool.SharedProps.Visible )
				return false;

			return base.IsAllowed( option );
		}
		
		internal override bool IsHiddenDueToMerge
		{
			get
			{
				if ( this.forceVisible )
					return false;

				return this.Tool.GetIsHiddenByMdiMerge();
			}
		}

		internal override bool IsMdiMergeItem
		{
			get
			{
				return this.Tool is Infragistics.Win.UltraWinToolbars.MdiMergePlaceholderTool;
			}
		}

		internal override bool IsReadOnly
		{
			get
			{				
				if ( this.isReadOnly == DefaultableBoolean.Default )
				{
					bool ro;
                    // A tool nested under another ToolNode is read-only. A tool hidden from the
                    // customizer is also read-only, unless it is a PopupRibbonGroupTool.
                    if ( ( this.Parent is ToolNode ) || ( !this.Tool.IsVisibleInCustomizer && !( this.Tool is PopupRibbonGroupTool ) ) )
						ro = true;
					else
						ro = false;

					this.isReadOnly = ro ? DefaultableBoolean.True : DefaultableBoolean.False;
				}

				return this.isReadOnly == DefaultableBoolean.True;
			}
		}

		internal override bool IsRibbonItemActionAllowed( RibbonItemAction action )
		{
			if ( this.IsReadOnly )
				return false;

			// Non-stock tools may be removed or modified freely. Only Show and Hide still depend
			// on AllowToolShowHide.
			if ( !this.IsStockItem )
			{
				return action == RibbonItemAction.Show 
					|| action == RibbonItemAction.Hide 
					? this.IsAllowed( StockItemModificationOption.AllowToolShowHide ) 
					: true;
			}

			// Stock tools need the matching option for each action, and any other action is
			// refused.
			switch ( action )
			{
				case RibbonItemAction.Remove:
					return this.IsAllowed( StockItemModificationOption.AllowToolRemove );

				case RibbonItemAction.Modify:
					return this.IsAllowed( StockItemModificationOption.AllowToolModify );

				case RibbonItemAction.Show:
				case RibbonItemAction.Hide:
					return this.IsAllowed( StockItemModificationOption.AllowToolShowHide );				
			}

			return false;
		}

		internal override bool IsRibbonItemVisible
		{
			get
			{
				if ( !this.IsOnLayoutView || this.Tool.IsRootTool )
					return true;

				ToolBase tool = this.Tool;

				// Customized visibility overrides the instance setting. With
				// RibbonCustomizedVisibility Default and InstanceProps.Visible False the tool
				// counts as hidden, while True shows it even when the instance value is False.
				if ( !tool.SharedProps.Visible
					|| tool.RibbonCustomizedVisibility == DefaultableBoolean.False
					|| ( tool.RibbonCustomizedVisibility == DefaultableBoolean.Default && this.Tool.InstanceProps.Visible == DefaultableBoolean.False ) )
					return false;

				return true;
			}
		}

		internal override bool IsStockItem
		{
			get
			{
				return this.Tool.IsStockItem || this.Tool.IsRootTool;
			}
		}

		internal override void PerformAction( RibbonItemAction action )
		{
			if ( !this.IsRibbonItemActionAllowed( action ) )
				return;

			switch ( action )
			{
				case RibbonItemAction.Show:
					this.Tool.RibbonCustomizedVisibility = DefaultableBoolean.True;

					// We need to recalculate the bounds for each element in order for the tools to be visible.
					this.UIElement.DirtyChildElements( );

					break;

				case RibbonItemAction.Hide:
					this.Tool.RibbonCustomizedVisibility = DefaultableBoolean.False;

					// We need to recalculate the bounds for each element in order for the tools to be visible.
					this.UIElement.DirtyChildElements();

					break;

				case RibbonItemAction.Remove:
					
					// The tool leaves its owning collection first, if it has one, and then this
					// node leaves the tree.
					ToolsCollectionBase toolsCollection = this.Tool.ParentCollection;

					if ( toolsCollection != null )
						toolsCollection.Remove( this.Tool );
					
					this.Remove( );
					break;

				case RibbonItemAction.Modify:

					using ( ModifyDialog dlg = new ModifyDialog( this ) )
					{
						if ( dlg.ShowDialog( ) == DialogResult.OK )
						{
							ToolBase toolBase = this.Tool;
							this.Text = toolBase.CustomizedCaption = dlg.Caption;

							string selectedSmallImageKey = dlg.SelectedSmallImageKey;
							// A non-empty image key wins over the image object. An empty or null
							// key falls back to the selected image; the large image below follows
							// the same rule.
							if ( !string.IsNullOrEmpty( selectedSmallImageKey ) )
							{
								toolBase.RibbonCustomizedSmallImage = selectedSmallImageKey;
							}
							else
							{
								toolBase.RibbonCustomizedSmallImage = dlg.SelectedSmallImage;
							}

							string selectedLargeImageKey = dlg.SelectedLargeImageKey;
							if ( !string.IsNullOrEmpty( selectedLargeImageKey ) )
							{
								toolBase.RibbonCustomizedLargeImage = selectedLargeImageKey;
							}
							else
							{
								toolBase.RibbonCustomizedLargeImage = dlg.SelectedLargeImage;
							}

							toolBase.RibbonCustomizedPreferredSize = dlg.RibbonItemSize;
							toolBase.RibbonCustomizedMinimumSize = dlg.MinimumSizeOnRibbon;						
						}
					}					

					break;			
			}
		}

		internal override RibbonItemTreeNodeType RibbonItemNodeType
		{
			get
			{
				return RibbonItemTreeNodeType.ToolNode;
			}
		}

		internal override StyleUtils.Role Role
		{
			get
			{
				return StyleUtils.Role.RibbonCustomizerToolTreeNode;
			}
		}

		internal bool ForceVisible
		{
			get
			{
				return this.forceVisible;
			}
			set
			{
				this.forceVisible = value;
			}
		}

		internal ToolBase Tool
		{
			get
			{
				return this.Context as ToolBase;
			}
		}
	}
}
