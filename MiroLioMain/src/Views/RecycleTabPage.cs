/*
 * A tab page that hosts a RecycleListView filling its area, registered with the workbench as a
 * pad. RedrawContent asks the library server for the deleted documents and wraps each in a
 * RecycleListViewItemData. It then hands the new collection to the view and redraws it. The title
 * follows the tab text and there is no icon. The title and icon events are raised through
 * OnTitleChanged and OnIconChanged.
 */
using System;
using System.Windows.Forms;
using Framework.Controls.ExTabControl;
using Framework.Core.GUI.Pad;
using Framework.Core.GUI;
using MiroLio.Main.Server;

namespace MiroLio.Main.Views
{
	/// <summary>
	/// Summary description for RecycleTab.
	/// </summary>
	public sealed class RecycleTabPage : ExTabPage, IPadContent
	{
		private RecycleListView recycleListView = null;
		
		public RecycleTabPage(string caption) : base (caption)
		{
			recycleListView = new RecycleListView();
			recycleListView.Dock = DockStyle.Fill;
			this.Controls.Add(recycleListView);
			
			Workbench.Instance.ShowPad(recycleListView);
		}
		
		
		#region IPadContent 成员

		public string Title
		{
			get 
			{
				return this.Text;
			}
		}

		public string Icon
		{
			get 
			{
				return null;
			}
		}
		
		public void RedrawContent()
		{
			// Each call queries the server again and replaces the whole collection instead of
			// updating it.
			PEDoc[] peDocs = LibServer.Instance.GetDeletedDocs();
			RecycleLividCollection lvdc = new RecycleLividCollection();
			for (int i = 0; i < peDocs.Length; i++)
			{
				RecycleListViewItemData lvdat = new RecycleListViewItemData();
				lvdat.Entity = peDocs[i];
				lvdc.Add(lvdat);
			}
			
			recycleListView.RecycleLivids = lvdc;
			recycleListView.RedrawContent();
		}

		public void BringPadToFront()
		{
			BringToTop();
		}
		
		private EventHandler titleChanged;
		public event EventHandler TitleChanged
		{
			add
			{
				titleChanged += value;
			}
			remove
			{
				titleChanged -= value;
			}
		}
		
		public void OnTitleChanged(EventArgs e)
		{
			if (titleChanged != null) titleChanged(this, e);
		}

		
		private EventHandler iconChanged;
		public event EventHandler IconChanged
		{
			add
			{
				iconChanged += value;
			}
			remove
			{
				iconChanged -= value;
			}
		}
		
		public void OnIconChanged(EventArgs e)
		{
			if (iconChanged != null) iconChanged(this, e);
		}

		#endregion
	}
}
