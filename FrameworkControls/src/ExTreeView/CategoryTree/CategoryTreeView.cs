using System.Windows.Forms;

using Framework.Core.Services.FileService;

namespace Framework.Controls.ExTreeView.CategoryTree
{
	/// <summary>
	/// Summary description for CategoryTreeView.
	/// </summary>
	public class CategoryTreeView : ExTreeView
	{
		/// <summary>
		/// Starts empty. The setter replaces the whole collection, and handlers subscribed to the
		/// old collection stay with it.
		/// </summary>
		private FolderNodeCollection categories = new FolderNodeCollection();

		public CategoryTreeView()
		{
			categories.FolderNodeAdded += new TreeViewEventHandler(categories_FolderNodeAdded);
		}

		/// <summary>
		/// A category added to Categories shows as a root node.
		/// </summary>
		private void categories_FolderNodeAdded(object sender, TreeViewEventArgs e)
		{
			Nodes.Add(e.Node);
		}

		public FolderNodeCollection Categories
		{
			get { return categories; }
			set
			{
				categories = value;
				categories.FolderNodeAdded += new TreeViewEventHandler(categories_FolderNodeAdded);
			}
		}
		
		/// <summary>
		/// Does nothing beyond the base handler, so selecting a node behaves exactly as in
		/// ExTreeView.
		/// </summary>
		protected override void OnAfterSelect(TreeViewEventArgs e)
		{
			base.OnAfterSelect (e);
		}
	}
}
