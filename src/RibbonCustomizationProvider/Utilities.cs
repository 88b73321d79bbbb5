using System;
using System.Collections.Generic;
using Infragistics.Win.UltraWinTree;
using System.Collections;
using System.Drawing;
using Infragistics.Win.UltraWinToolbars;

namespace Infragistics.Win.SupportDialogs.RibbonCustomizationProvider
{
	/// <summary>
	/// Static helpers for the customizer tree.
	/// </summary>
	internal class Utilities
	{
		internal static DefaultableBoolean ConvertBoolToDefaultableBoolean( bool val )
		{
			if ( !val )
				return DefaultableBoolean.False;
			else
				return DefaultableBoolean.True;
		}

		/// <summary>
		/// Traverses the passed-in node and its ancestor nodes to find one that is of the specified type (and casts it to a RibbonItemTreeNodeBase). If no such node is found, returns null.
		/// </summary>
		internal static RibbonItemTreeNodeBase FindNodeOfType( RibbonItemTreeNodeBase startNode, RibbonItemTreeNodeType ribbonItemType )
		{
			RibbonItemTreeNodeBase ret = startNode;

			// The check starts with startNode itself. Reaching an ancestor that is not a
			// RibbonItemTreeNodeBase ends the search with null.
			while ( ret != null && ret.RibbonItemNodeType != ribbonItemType )
				ret = ret.Parent as RibbonItemTreeNodeBase;

			return ret;
		}

		/// <summary>
		/// Given a list of nodes (passed in a an IEnumerable), searches all nodes for the one whose itemKey property is the specified key, and then returns it.
		/// If no matching node is found, then null is returned.
		/// </summary>
		internal static RibbonItemTreeNodeBase FindNodeWithItemKey( IEnumerable nodeList, string key )
		{
			// Each element must be an UltraTreeNode, or the foreach cast throws. The first match
			// wins, using ordinal string equality.
			foreach ( UltraTreeNode node in nodeList )
			{
				RibbonItemTreeNodeBase ritNode = node as RibbonItemTreeNodeBase;

				if ( ritNode != null && ritNode.ItemKey == key )
					return ritNode;
			}

			return null;
		}

		/// <summary>
		/// Given a starting node, iterates through such node's list of expanded and visible nodes and returns the node that is found to be last, based on its
		/// vertical displayed position. NOTE: The "last" node will not necessarily be at the deepest level - for example, if a node's last child is expanded, that node's children
		/// would not be part of this calculation, although technically you might expect them to since the node would be shown below its parent.
		/// </summary>
		internal static UltraTreeNode GetLastVisibleNode( UltraTreeNode startNode )
		{
			UltraTreeNode ret = startNode;

			// startNode must not be null. A hidden last child is replaced by the previous visible
			// node.
			while ( ret.Expanded )
			{
				if ( !ret.HasVisibleNodes )
					break;

				ret = ret.Nodes[ ret.Nodes.Count - 1 ];

				if ( !ret.Visible )
					ret = ret.PrevVisibleNode;
			}

			return ret;
		}
		
		/// <summary>
		/// Iterates through all child nodes of the specified starting node, and returns a list of ToolNode objects (starting with the passed-in node itself, if it is a ToolNode).
		/// </summary>
		internal static List<ToolNode> GetToolNodes( UltraTreeNode startingNode )
		{
			List<ToolNode> ret = new List<ToolNode>();

			ToolNode tn = startingNode as ToolNode;

			if ( tn != null )
				ret.Add( tn );

			foreach ( UltraTreeNode childNode in startingNode.Nodes )
			{
				ret.AddRange( GetToolNodes( childNode ) );
			}

			return ret;
		}

		/// <summary>
		/// Determines if a point is located within the top portion of a rectangle, where the top portion is a percentage of the rectangle height specified by the passed-in percent parameter (percent should be expressed as a double between 0.0 and 1.0).
		/// </summary>
		internal static bool IsPointWithinTopOfRectangle( Point location, System.Drawing.Rectangle rect, double percent )
		{
			// A percent outside 0.0 to 1.0 returns false rather than throwing.
			if ( percent < 0.0 || percent > 1.0 )
				return false;

			Rectangle tempRect = rect;
			// Example: height 40 with percent 0.25 keeps the top 10 px. Convert.ToInt32 rounds
			// halves to even, so 2.5 becomes 2. Contains includes the top edge but excludes the
			// bottom edge.
			tempRect.Height = Convert.ToInt32( tempRect.Height * percent );

			return tempRect.Contains( location );
		}

		/// <summary>
		/// Given an IEnumerable of RibbonItemTreeNodeBase nodes, determines if a node's itemKey property matches the passed-in key.
		/// </summary>
		internal static bool ItemKeyExists( IEnumerable nodeList, string key )
		{
			return FindNodeWithItemKey( nodeList, key ) != null;
		}

		internal static FileMenuStyle ResolveFileMenuStyle( UltraToolbarsManager manager )
		{
			// A null manager yields Default and skips the compatibility rule below.
			FileMenuStyle fileMenuStyle = manager != null ? manager.Ribbon.FileMenuStyle : FileMenuStyle.Default;

			// In compatibility mode with the Office2007 or Office2010 style, an explicit style is
			// kept. Every other case in this mode returns DrawImageAndText.
			if ( manager != null && manager.Office2007UICompatibility )
			{
				if ( manager.StyleResolved == ToolbarStyle.Office2010 || manager.StyleResolved == ToolbarStyle.Office2007 )
				{

					if ( fileMenuStyle != FileMenuStyle.Default )
						return fileMenuStyle;
				}

				return FileMenuStyle.DrawImageAndText;
			}

			return fileMenuStyle;
		}
	}
}
