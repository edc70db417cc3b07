/*
 * A preferences dialog that lists the page entries in a tree and shows the selected page beside
 * it. Selecting a node creates or reuses the page through the base class cache and displays it. At
 * load one node is added per registered entry, in list order, so each node's position equals its
 * entry's index. The node at currentPageIndex is then selected, which raises AfterSelect and shows
 * that page.
 */
#region

using System;
using System.Windows.Forms;
using Framework.Core.Services.FontService;

#endregion

namespace Framework.Controls.Dialogs.Preferences
{
	public class DlgPreferencesWithTree : DlgPreferencesBase
	{
		private TreeView treeDlgIndex;
		
		private void InitComponent()
		{
			this.treeDlgIndex = new System.Windows.Forms.TreeView();
										
			// treeDlgIndex
			this.treeDlgIndex.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
				| System.Windows.Forms.AnchorStyles.Bottom);
			this.treeDlgIndex.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.treeDlgIndex.ImageIndex = -1;
			this.treeDlgIndex.Location = new System.Drawing.Point(3, 0);
			this.treeDlgIndex.Name = "treeDlgIndex";
			this.treeDlgIndex.SelectedImageIndex = -1;
			// The height is taken from pnlContent when the tree is built, 10 pixels short of it.
			this.treeDlgIndex.Size = new System.Drawing.Size(100, this.pnlContent.Height - 10);
			this.treeDlgIndex.TabIndex = 0;
			this.treeDlgIndex.AfterSelect += new TreeViewEventHandler(this.treeDlgIndex_AfterSelect);

			// The pages sit on the right, beside the tree.
			this.pnlPreferencesPages.Dock = DockStyle.Right;
			// The width is computed once, from the panel's size before ClientSize is changed
			// below.
			this.pnlPreferencesPages.Width = this.pnlContent.ClientSize.Width -
				this.treeDlgIndex.Width;
			
			this.pnlContent.Controls.Add(this.treeDlgIndex);
		
			this.ClientSize =  new System.Drawing.Size(508, 422);
			this.Font = FontService.DEFUALT_FONT;

			Load += new EventHandler(DlgPreferencesWithTree_Load);
		}

		public DlgPreferencesWithTree()
		{
			InitComponent();
		}

		private void DlgPreferencesWithTree_Load(object sender, EventArgs e)
		{			
			// The base Load handler was subscribed earlier, so it has already set currentPageIndex
			// and shown that page before this loop runs.
			for ( int i = 0; i < prefPageEntryList.Count; i++ )
			{
				PageEntry pageEntry = prefPageEntryList[i] as PageEntry;
				this.treeDlgIndex.Nodes.Add( new PreferencesNode(pageEntry) );
			}
			// Selecting the node raises AfterSelect; CreatePage then returns the cached instance
			// the base handler just built.
			this.treeDlgIndex.SelectedNode = this.treeDlgIndex.Nodes[currentPageIndex];
			this.SetInfo( this.Text ); 
		}
		
		private void treeDlgIndex_AfterSelect(object sender, System.Windows.Forms.TreeViewEventArgs e)
		{
			PreferencesNode node = e.Node as PreferencesNode;

			// Reuses the cached page when one exists, so switching back keeps the user's edits.
			PreferencesPage page = CreatePage(node.PageEntry);		
			this.DisplayPage(page);
		}
	}
}
