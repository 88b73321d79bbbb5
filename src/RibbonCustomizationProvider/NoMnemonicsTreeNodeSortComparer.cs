using System.Collections.Generic;
using System.Collections;
using Infragistics.Win.UltraWinTree;

namespace Infragistics.Win.SupportDialogs.RibbonCustomizationProvider
{
	/// <summary>
	/// Sorts tree nodes by their text with mnemonics stripped. The stripped text is cached in Tag
	/// the first time a node is compared.
	/// </summary>
	internal class NoMnemonicsTreeNodeSortComparer : IComparer
	{
		#region IComparer Members

		public int Compare( object x, object y )
		{
			// we should only have UltraTreeNodes in the tree

			// Tag on the node is set to the node's context's text value with mnemonics removed. Storing in Tag to allow easy
			// comparison between the values being sorted, rather than modifying the Text on the UltraTreeNode, which could 
			// affect parts of the logic in this customizer.
			UltraTreeNode xNode = (UltraTreeNode)x;
			string xText = (string)xNode.Tag;

			// A null or empty Tag means nothing is cached yet. A node whose stripped text is empty
			// is recomputed on every comparison.
			if ( string.IsNullOrEmpty( xText ) )
			{
				xText = Infragistics.Win.Utilities.StripMnemonics( xNode.Text );
				xNode.Tag = xText;
			}

			UltraTreeNode yNode = (UltraTreeNode)y;
			string yText = (string)yNode.Tag;
			if ( string.IsNullOrEmpty( yText ) )
			{
				yText = Infragistics.Win.Utilities.StripMnemonics( yNode.Text );
				yNode.Tag = yText;
			}

			// Culture-sensitive comparison using the current culture.
			return string.Compare( xText, yText );
		}

		#endregion
	}
}
