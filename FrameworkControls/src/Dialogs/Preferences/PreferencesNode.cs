/*
 * A tree node that carries a preferences page entry, which the tree dialog reads back when the
 * node is selected.
 */
#region

using System.Windows.Forms;

#endregion

namespace Framework.Controls.Dialogs.Preferences
{
	/// <summary>
	/// PreferencesNode.cs
	/// </summary>
	public class PreferencesNode : TreeNode
	{
		private PageEntry pageEntry = null;

		public PageEntry PageEntry
		{
			get { return this.pageEntry; }
			set { this.pageEntry = value; }
		}
		
		public PreferencesNode(PageEntry pageEntry)
		{ 
			this.pageEntry = pageEntry;	
			// Text is taken from the entry only here; assigning PageEntry later does not change
			// the label.
			Text = pageEntry.Name;
		}   
	}
}
