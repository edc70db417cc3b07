/*
 * A folder node that wraps a Category and follows the same drag and drop rules as CategoryNode. It
 * accepts LeafNode or CategoryNode drags that DragDropUtil.CanDrag permits and moves or copies
 * them under itself through DragDropUtil. File drops are accepted and ignored. Unlike
 * CategoryNode, it overrides neither label editing nor removal.
 */
using System;
using System.Data;
using System.ComponentModel;
using System.Windows.Forms;

using Framework.Core.Services.FileService;
using Framework.Controls;

namespace Framework.Controls.ExTreeView.NotebookTreeView
{
	/// <summary>
	/// Summary description for TrashNode.
	/// </summary>
	public class TrashNode : FolderNode
	{
		static readonly string defaultContextMenuPath = "/SharpDevelop/Views/ProjectBrowser/ContextMenu/DefaultCategoryNode";

		string folderName;

		public TrashNode(Category category) : base(category)
		{
			folderName = category.Name;			
			canLabelEdited = true;
			nodeContextmenuAddinTreePath = defaultContextMenuPath; 
			UserData   = category;
		}
	   
		public override DataObject DragDropDataObject 
		{
			get 
			{
				return new DataObject(this);
			}
		}

		/// <summary>
		/// CanDrag gets null for the node type that is absent and rejects it, so only the dragged
		/// type decides; it also refuses a drop on this node itself or beside a child with the same
		/// ID.
		/// </summary>
		public override DragDropEffects GetDragDropEffect(IDataObject dataObject, DragDropEffects proposedEffect)
		{
			// To support drag&drop...
			if (dataObject.GetDataPresent(typeof(LeafNode)) || dataObject.GetDataPresent(typeof(CategoryNode))) 
			{ 
				if (DragDropUtil.CanDrag((LeafNode)dataObject.GetData(typeof(LeafNode)), this))
					return proposedEffect;

				if (DragDropUtil.CanDrag((CategoryNode)dataObject.GetData(typeof(CategoryNode)), this))
					return proposedEffect;
			}

			if (dataObject.GetDataPresent(DataFormats.FileDrop)) 
				return  proposedEffect; 
			else 
				return  DragDropEffects.None;
		}

		/// <summary>
		/// A LeafNode is handled first; DoDrop returns at once when DoDrag yields null, as it does
		/// for an effect other than Move or Copy.
		/// </summary>
		public override void DoDragDrop(IDataObject dataObject, DragDropEffects effect)
		{
			// To support drag&drop...
			if (dataObject.GetDataPresent(typeof(LeafNode))) 
			{ 
				LeafNode node = (LeafNode)DragDropUtil.DoDrag((LeafNode)dataObject.GetData(typeof(LeafNode)), this, effect);
				DragDropUtil.DoDrop(node, effect);
			}
			else if (dataObject.GetDataPresent(typeof(CategoryNode))) 
			{ 
				CategoryNode node = (CategoryNode)DragDropUtil.DoDrag((CategoryNode)dataObject.GetData(typeof(CategoryNode)), this, effect);
				DragDropUtil.DoDrop(node, effect);
			}
			else if (dataObject.GetDataPresent(DataFormats.FileDrop)) 
			{ 
				// Dropped files are accepted but not processed
			}
			else 
				throw(new NotImplementedException());
		}
	}
}
