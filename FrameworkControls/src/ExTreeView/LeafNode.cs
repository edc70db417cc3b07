using System.Windows.Forms;
using Framework.Controls.ExTreeView.NotebookTreeView;

namespace Framework.Controls.ExTreeView
{
	/// <summary>
	/// A node holding a note, shown with the note's name.
	/// </summary>
	public class LeafNode : AbstractTreeNode
	{
		public LeafNode(Note note)
		{
			UserData = note;
			Text = note.Name;
		}

		/// <summary>
		/// A note is dragged as a category is, onto a CategoryNode.
		/// </summary>
		public override DataObject DragDropDataObject
		{
			get { return new DataObject(this); }
		}
	}
}
