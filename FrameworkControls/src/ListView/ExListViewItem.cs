/*
 * A list item that carries a key and user data, can put its row number first, and can set a cell
 * by column name.
 */
using System;
using System.Windows.Forms;

using Framework.Core.GUI.Pad;

namespace Framework.Controls.ListView
{
	/// <summary>
	/// Summary description for ExListViewItem.
	/// </summary>
	public class ExListViewItem : ListViewItem
	{
		private object id			= null;
		private object userData	= null;

		public ExListViewItem()
		{
		}

		public ExListViewItem(object key, params string[] items) : base(items)
		{
			id = key;
		}

		public object ID
		{
			get { return id; }
			set { id = value; }
		}
		
		public object UserData
		{
			get { return userData; }
			set { userData = value; }
		}

		/// <summary>
		/// Inserting at position 0 shifts the detail texts right so they line up behind the number
		/// column; the item must already be in a list, or Index is -1 and the number reads 0.
		/// </summary>
		public void SetNumber()
		{
			int colIndex = 0;
			SubItems.Insert(colIndex, new ListViewItem.ListViewSubItem(this, (Index+1).ToString()));
		}

		public void SetSubItem(string key, string value)
		{
			int colIndex = GetColumnIndex(key);
			SubItems[colIndex].Text = value;
		}
		
		/// <summary>
		/// With names {"Name","Size"} and the number column, "Size" maps to sub-item 2; the owner
		/// must be an ExListView.
		/// </summary>
		private int GetColumnIndex(string columnName)
		{
			ExListView owner   = (ExListView)ListView;
			int        nameLen = 0;
			if (owner.HasNumberColumn)
			{
				nameLen ++;
			}
			nameLen += System.Array.IndexOf(owner.ColumnNames, columnName);
		
			return nameLen;
		}
	}
}
