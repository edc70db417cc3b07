using Framework.Controls;
using Framework.Controls.ExTreeView;
using Framework.Data;
using Framework.Data.Persistence;

namespace Framework.Controls.ExTreeView
{
	/// <summary>
	/// Provides addtional data support for a node.
	/// </summary>
	public class NodeData 
	{
		/// <summary>
		/// Zero until a caller assigns one; DragDropUtil compares this value to reject dropping a
		/// second node with the same ID into one parent.
		/// </summary>
		protected long				id = 0;
		protected string			name = string.Empty;
		protected AbstractTreeNode	treeNode = null;

		/// <summary>
		/// Leaves the ID at zero.
		/// </summary>
		public NodeData(string name)
		{
			this.name = name;
		}

		public NodeData(long ID, string Name)
		{
			id   = ID;
			name = Name;
		}

		/// <summary>
		/// The index of the node.
		/// </summary>
		public long ID
		{
			get { return id; }
			set { id = value; }
		}

		public string Name
		{
			get { return name; }
			set { name = value; }
		}

		public AbstractTreeNode TreeNode
		{
			get { return treeNode; }
			set { treeNode = value; }
		}

		/// <summary>
		/// Takes the values of the stored entity; subclasses holding entities override it.
		/// </summary>
		public virtual void RefreshData(IPersistenceEntity pe)
		{
			name = pe.Name;
		}

		/// <summary>
		/// Writes the values into the stored entity and returns it; null where none is held.
		/// </summary>
		public virtual IPersistenceEntity UpdateEntity()
		{
			return null;
		}

		/// <summary>
		/// The tree shows the node by its name, so renaming through Name changes what ToString
		/// returns.
		/// </summary>
		public override string ToString()
		{
			return name; 
		}
	}
}
