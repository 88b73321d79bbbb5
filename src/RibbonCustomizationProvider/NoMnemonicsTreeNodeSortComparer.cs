using System.Collections.Generic;
using System.Collections;
using Infragistics.Win.UltraWinTree;

namespace Infragistics.Win.SupportDialogs.RibbonCustomizationProvider
{
	internal class NoMnemonicsTreeNodeSortComparer : IComparer
	{
		#region IComparer Members

		public int Compare( object x, object y )
		{
			// we should only have UltraTreeNodes in the tree

			// Tag on the node is set to the node's context's text value with mnemonics removed. Storing in Tag to allow easy
			// comparison between the values being sorted, rather than modifying the Text on the UltraTreeNode, which could 
			// affect parts of the logic in this customizer.
			UltraTreeNode n1 = (UltraTreeNode)x;
			string text1 = (string)n1.Tag;

			if ( string.IsNullOrEmpty( text1 ) )
			{
				text1 = Infragistics.Win.Utilities.StripMnemonics( n1.Text );
				n1.Tag = text1;
			}

			UltraTreeNode n2 = (UltraTreeNode)y;
			string text2 = (string)n2.Tag;
			if ( string.IsNullOrEmpty( text2 ) )
			{
				text2 = Infragistics.Win.Utilities.StripMnemonics( n2.Text );
				n2.Tag = text2;
			}

			return string.Compare( text1, text2 );
		}

		#endregion
	}
}
