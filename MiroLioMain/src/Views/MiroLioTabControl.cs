/*
 * Refreshes the newly selected page, skipping the first selection change. The file list tab
 * reloads its folder's documents before redrawing, and the recycle tab redraws itself.
 */
using System;
using System.Windows.Forms;
using Framework.Core.GUI;

namespace MiroLio.Main.Views
{
	/// <summary>
	/// Summary description for MiroLioTabControl.
	/// </summary>
	public class MiroLioTabControl : TabControl
	{
		bool isFirstChange = true;
		public MiroLioTabControl()
		{
		}
		
		protected override void OnSelectedIndexChanged(EventArgs e)
		{
			base.OnSelectedIndexChanged (e);
			if (isFirstChange)
			{
				isFirstChange = false;
				return;
			}
			if (SelectedTab is FileListTabPage)
			{
				FileListView flv = (FileListView)Workbench.Instance.GetPad(typeof(FileListView));
				if (flv.FolderNode != null) flv.FolderNode.RefreshDocs();
				flv.RedrawContent();
			}
			else if (SelectedTab is RecycleTabPage)
			{
				((RecycleTabPage)SelectedTab).RedrawContent();
			}
		}
	}
}
