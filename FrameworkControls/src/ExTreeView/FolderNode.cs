using System.Windows.Forms;

namespace Framework.Controls.ExTreeView
{
	/// <summary>
	/// A node that holds other nodes, shown with its data's name.
	/// </summary>
	public class FolderNode : AbstractTreeNode
	{
		public FolderNode(NodeData data)
		{
			UserData = data;
			Text = data.Name;
		}

		/// <summary>
		/// The number of nodes below this one, at every depth.
		/// </summary>
		public int CountSubNode()
		{
			int count = Nodes.Count;
			foreach (TreeNode node in Nodes)
				if (node is FolderNode)
					count += ((FolderNode) node).CountSubNode();
			return count;
		}
	}
}
