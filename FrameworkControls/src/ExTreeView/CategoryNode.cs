/*
 * A folder node that holds a Category as its UserData and keeps the category's name as an editable
 * folder name. A drag of a LeafNode or CategoryNode is checked with DragDropUtil.CanDrag. DoDrag
 * and then DoDrop carry it out, moving or copying the node under this one. File drops are accepted
 * and ignored.
 */
using System;
using System.Windows.Forms;

using Framework.Data.Persistence;

namespace Framework.Controls.ExTreeView
{
	/// <summary>
	/// Summary description for CategoryNode.
	/// </summary>
	public class CategoryNode : FolderNode
	{
		static readonly string defaultContextMenuPath = "/SharpDevelop/Views/ProjectBrowser/ContextMenu/DefaultCategoryNode";

		string folderName;

		public string FolderName
		{
			get { return folderName; }
			set { 
				folderName = value; 
				canLabelEdited = true;
			}
		}
		
		/// <summary>
		/// Label editing is switched on and the context menu path is set to the shared default.
		/// </summary>
		public CategoryNode(Category category) : base(category)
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
		/// GetData yields null for the node type that is absent, and CanDrag rejects null, so only
		/// the dragged type decides; CanDrag also refuses this node itself or a child that already
		/// has the same ID.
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
		/// A LeafNode is checked first; any format other than the two node types and file drops
		/// throws NotImplementedException.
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
		
		public override void AfterLabelEdit(string newName)
		{
			// Null or whitespace-only names are ignored, leaving Text and the folder name
			// unchanged.
			if (newName!=null && newName.Trim().Length>0)
			{
				string oldName = folderName;
				if (oldName!=newName)
				{
					Text        = newName;
					folderName  = newName;
				}
			}
		}

		public override bool RemoveNode()
		{
			// An empty folder name refuses removal without asking; otherwise only a Cancel result
			// from the message box refuses it.
			if (FolderName!=null && FolderName.Length==0)
				return false;
			
			switch (MessageBox.Show(""))
			{
				case DialogResult.OK:
				{
					break;
				}
				
				case DialogResult.Cancel:
				{
					return false;
				}	
			}
			
			return true;
		}
	}
}
