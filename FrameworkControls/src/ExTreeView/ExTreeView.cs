/*
 * Turns the standard TreeView events into calls on the AbstractTreeNode that the event concerns,
 * so each node type decides what it drags, which drops it accepts, and whether it is renamed or
 * deleted. A drag begins with the dragged node's data object. OnDragOver asks the node under the
 * pointer for an effect, and OnDragDrop passes the data to the node under the drop point only when
 * that effect is not None.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Framework.Core.GUI.Pad;
using Framework.Core.Services.ImageService;

namespace Framework.Controls.ExTreeView
{
	/// <summary>
	/// A tree view shown as a pad. Dragging, dropping, renaming and deleting a node are handed to
	/// its AbstractTreeNode; the node icons come from IconService's small icon list.
	/// </summary>
	public class ExTreeView : TreeView, IPadContent
	{
		public ExTreeView()
		{
			// Node icon indexes refer to this shared list.
			ImageList = IconService.Instance.IconList16;
			AllowDrop = true;
		}

		#region Node steps
		protected override void OnItemDrag(ItemDragEventArgs e)
		{
			base.OnItemDrag(e);
			AbstractTreeNode node = e.Item as AbstractTreeNode;
			// A node whose DragDropDataObject is null never starts a drag.
			if (node != null && node.DragDropDataObject != null)
				DoDragDrop(node.DragDropDataObject, DragDropEffects.Move | DragDropEffects.Copy);
		}

		protected override void OnDragOver(DragEventArgs e)
		{
			base.OnDragOver(e);
			AbstractTreeNode target = GetNodeAt(PointToClient(new Point(e.X, e.Y))) as AbstractTreeNode;
			// Ctrl copies; Mono leaves KeyState 0, ModifierKeys reports the key on every platform
			DragDropEffects proposed = (ModifierKeys & Keys.Control) != 0 ? DragDropEffects.Copy : DragDropEffects.Move;
			// With Ctrl held, proposed is Copy; if the source allowed only Move, Copy & Move is
			// None, and the node is asked with None. The node's answer becomes e.Effect, which
			// OnDragDrop checks.
			e.Effect = target == null ? DragDropEffects.None : target.GetDragDropEffect(e.Data, proposed & e.AllowedEffect);
		}

		protected override void OnDragDrop(DragEventArgs e)
		{
			base.OnDragDrop(e);
			// The target is found again from the drop point, so a drop on empty space or on a
			// plain TreeNode does nothing.
			AbstractTreeNode target = GetNodeAt(PointToClient(new Point(e.X, e.Y))) as AbstractTreeNode;
			if (target != null && e.Effect != DragDropEffects.None)
				target.DoDragDrop(e.Data, e.Effect);
		}

		protected override void OnBeforeLabelEdit(NodeLabelEditEventArgs e)
		{
			base.OnBeforeLabelEdit(e);
			AbstractTreeNode node = e.Node as AbstractTreeNode;
			e.CancelEdit = node == null || !node.canLabelEdited;
		}

		protected override void OnAfterLabelEdit(NodeLabelEditEventArgs e)
		{
			base.OnAfterLabelEdit(e);
			AbstractTreeNode node = e.Node as AbstractTreeNode;
			if (node != null && e.Label != null)
			{
				// Cancelling keeps the tree from applying the typed text itself, so the label
				// changes only if the node's AfterLabelEdit sets Text. A null Label means the edit
				// was left or unchanged.
				e.CancelEdit = true;
				node.AfterLabelEdit(e.Label);
			}
		}

		protected override void OnKeyDown(KeyEventArgs e)
		{
			base.OnKeyDown(e);
			AbstractTreeNode node = SelectedNode as AbstractTreeNode;
			// The base RemoveNode returns false, so Delete removes only nodes that override it to
			// agree.
			if (e.KeyCode == Keys.Delete && node != null && node.RemoveNode())
				node.Remove();
		}
		#endregion

		#region IPadContent
		public string Title
		{
			get { return Text; }
		}

		public string Icon
		{
			get { return null; }
		}

		public void RedrawContent()
		{
			Refresh();
		}

		public event EventHandler TitleChanged;
		public event EventHandler IconChanged;

		public void BringPadToFront()
		{
			Focus();
		}
		#endregion
	}
}
