/*
 * Lists deleted library documents in four columns: name, type, deletion time and folder path.
 * RedrawContent rebuilds every row from RecycleLivids. A right-click opens the context menu
 * registered for this view type.
 */
using System;
using System.Windows.Forms;
using Framework.Controls.ListView;
using Framework.Core.Services.MenuService;
using Framework.Core.Services.Resources;
using MiroLio.Main.ProjectTree;
using MiroLio.Main.Server;

namespace MiroLio.Main.Views
{
	public class RecycleListView : DualColorListView
	{
		private string COLUMN_NAME_NAME = "Name";
		private string COLUMN_NAME_TYPE = "Type";
		private string COLUMN_NAME_DELETED_TIME = "Deleted time";
		private string COLUMN_NAME_PATH = "Path";
		
		private RecycleLividCollection recycleLivids = null;
		
		public RecycleListView()
		{
			// Each header comes from the resources, with the field's English text as the fallback.
			COLUMN_NAME_NAME 			= ResourceService.Instance.GetString("RECYCLE_FILE_NAME"	, COLUMN_NAME_NAME);
			COLUMN_NAME_TYPE 			= ResourceService.Instance.GetString("RECYCLE_FILE_TYPE"	, COLUMN_NAME_TYPE);
			COLUMN_NAME_DELETED_TIME 	= ResourceService.Instance.GetString("RECYCLE_FILE_DELETED_TIME", COLUMN_NAME_DELETED_TIME);
			COLUMN_NAME_PATH 			= ResourceService.Instance.GetString("RECYCLE_FILE_PATH"	, COLUMN_NAME_PATH);
			ColumnNames = new string[]{COLUMN_NAME_NAME,
										COLUMN_NAME_TYPE,
										COLUMN_NAME_DELETED_TIME,
										COLUMN_NAME_PATH};
			// Widths pair with ColumnNames by position, so 240 belongs to the name column and 300
			// to the path column.
			Lengths = new int[]{240, 80, 150, 300};
		}
		
		public RecycleLividCollection RecycleLivids
		{
			get { return recycleLivids; }
			set { recycleLivids = value; }
		}
		
		public override void RedrawContent()
		{
			// Without a collection, the existing rows stay as they are.
			if (RecycleLivids == null) return;
			
			Items.Clear();
						
			string[] details = null;
			// The first pass copies name and location from each entity onto its item, so that
			// Sort, which compares item names, orders rows by document name.
			for (int i = 0; i < recycleLivids.Count; i++)
			{
				RecycleListViewItemData ld = recycleLivids[i];
				PEDoc doc = ld.Entity;
				ld.Name = doc.Name;
				ld.FolderId = doc.ParentId;
				ld.ProjectId = doc.ProjectId;
				ld.TreePath = doc.FolderPath;
			}
			recycleLivids.Sort();
			for (int i = 0; i < RecycleLivids.Count; i++)
			{
				RecycleListViewItemData ld = RecycleLivids[i];
				PEDoc doc = ld.Entity;
				details = new string[] {doc.Name, doc.Type, doc.RecycleTime.ToString(), doc.FolderPath};
				AddLine(ld, details);
			}
			base.RedrawContent();
		}
	
		/// <summary>
		/// Links row and item both ways: the row's UserData points to the item, and the item's
		/// ListViewItem points to the row.
		/// </summary>
		private void AddLine(RecycleListViewItemData livid, string[] details)
		{
			ExListViewItem lvi = AddLine(livid.Entity.Name, details);
			lvi.UserData = livid;
			livid.ListViewItem = lvi;
		}
		
		protected override void OnMouseUp(System.Windows.Forms.MouseEventArgs e)
		{
			base.OnMouseUp (e);
			if (SelectedItems == null) return;
			
			if (e.Button == MouseButtons.Right)
			{
				ContextMenu popMenu = MenuService.Instance.GetContextMenu(this.GetType());
				popMenu.Show(this, new System.Drawing.Point(e.X, e.Y));
			}
		}

	}
}
