using System;
using System.Windows.Forms;

using Framework.Controls.ExTreeView.NotebookTreeView;

namespace Framework.Controls.ExTreeView
{
	/// <summary>
	/// Helper methods for moving and copying tree nodes by drag&drop.
	/// </summary>
	public sealed class DragDropUtil
	{
		public DragDropUtil()
		{
		}

		/// <summary>
		/// Refuses a missing node, a node with no data and a drop onto itself. Every child of
		/// newParent must carry NodeData in UserData, or the cast below throws.
		/// </summary>
		public static bool CanDrag(AbstractTreeNode dragNode, FolderNode newParent)
		{
			if (dragNode==null || dragNode.UserData==null || dragNode==newParent)
				return false;

			// A node with the same id may not be dropped twice into one parent
			foreach (AbstractTreeNode child in newParent.Nodes)
			{
				if (((NodeData)dragNode.UserData).ID.Equals(((NodeData)child.UserData).ID))
					return false;
			}
			return true;
		}

		public static AbstractTreeNode DoDrag(AbstractTreeNode node, AbstractTreeNode newParent, DragDropEffects effect)
		{
			if (node==null || node.UserData==null)
				return null;

			// Move detaches the node from its old parent first. A Copy builds a new LeafNode from
			// the cloned Note, or a new CategoryNode, and keeps the original context menu path. Any
			// other effect adds nothing and returns null.
			switch (effect)
			{
				case DragDropEffects.Move:
				{
					node.Remove();
					break;
				}

				case DragDropEffects.Copy:
				{
					string contextMenuPath = node.ContextmenuAddinTreePath;
					// a category is copied as a category of the same ID and name
					if (node.UserData is Category)
						node = new CategoryNode(new Category(((Category)node.UserData).ID, ((Category)node.UserData).Name));
					else
						node = new LeafNode((Note)((Note)node.UserData).Clone());
					node.ContextmenuAddinTreePath = contextMenuPath;
					break;
				}

				default:
				{
					return null;
				}
			}

			newParent.Nodes.Add(node);
			return node;
		}

		public static void DoDrop(AbstractTreeNode node, DragDropEffects effect)
		{
			if (node==null || node.UserData==null)
				return;

			// A drop leaves the data as it is: a note keeps its name.
			Note note = node.UserData as Note;
			if (note == null)
				return;
			switch (effect)
			{
				case DragDropEffects.Move:
				case DragDropEffects.Copy:
				{
					break;
				}

				default:
				{
					return;
				}
			}
		}
	}
}
