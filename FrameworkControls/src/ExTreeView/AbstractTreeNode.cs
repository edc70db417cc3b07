using System.Windows.Forms;

namespace Framework.Controls.ExTreeView
{
	/// <summary>
	/// A node of an ExTreeView: its data, its context menu path, and the drag and drop, label edit
	/// and remove steps that the tree view hands to it. By default a node takes no drop and is
	/// neither renamed nor removed.
	/// </summary>
	public abstract class AbstractTreeNode : TreeNode
	{
		protected object userData = null;
		protected string nodeContextmenuAddinTreePath = null;
		protected internal bool canLabelEdited = false;
		protected int closedIconIndex = -1;
		protected int openedIconIndex = -1;

		/// <summary>
		/// Setting a NodeData also links it back to this node.
		/// </summary>
		public object UserData
		{
			get { return userData; }
			set
			{
				userData = value;
				if (value is NodeData)
					((NodeData) value).TreeNode = this;
			}
		}

		public string ContextmenuAddinTreePath
		{
			get { return nodeContextmenuAddinTreePath; }
			set { nodeContextmenuAddinTreePath = value; }
		}

		#region Steps handed on by the tree view
		/// <summary>
		/// The data dragged when this node is dragged; null for a node that is not dragged.
		/// </summary>
		public virtual DataObject DragDropDataObject
		{
			get { return null; }
		}

		public virtual DragDropEffects GetDragDropEffect(IDataObject dataObject, DragDropEffects proposedEffect)
		{
			return DragDropEffects.None;
		}

		public virtual void DoDragDrop(IDataObject dataObject, DragDropEffects effect)
		{
		}

		public virtual void AfterLabelEdit(string newName)
		{
		}

		/// <summary>
		/// True when the node may be taken out of the tree.
		/// </summary>
		public virtual bool RemoveNode()
		{
			return false;
		}

		/// <summary>
		/// Called when the node is chosen.
		/// </summary>
		public virtual void ActivateItem()
		{
		}
		#endregion
	}
}
