/*
 * Restores the selected recycle-bin documents, one DocumentManager.RestoreDoc call per item, then
 * redraws the recycle tab page. Nothing is confirmed, and the command does nothing unless the
 * recycle list is the active pad.
 */
using Framework.Core.Command;
using Framework.Core.Services.MessageService;
using MiroLio.Main.Resource;
using Framework.Core.Logger;
using MiroLio.Main.ProjectTree;
using MiroLio.Main.Views;
using Framework.Core.GUI;
using Framework.Controls.ListView;

namespace MiroLio.Main.Commands.FileCommands
{
    public sealed class Restore : AbstractMenuCommand
    {
        #region Framework.Core.Command.AbstractCommand implementation
        public override void Run()
        {
            if (Workbench.Instance.ActivePad is RecycleListView)
            {
                RecycleListView recycleListView
                    = (RecycleListView)Workbench.Instance.GetPad(typeof(RecycleListView));

                // Items are restored in selection order before the single redraw below.
                for (int i = 0; i < recycleListView.SelectedItems.Count; i++)
                {
                    ExListViewItem item = (ExListViewItem)recycleListView.SelectedItems[i];
                    RecycleListViewItemData livid = (RecycleListViewItemData)item.UserData;
                    DocumentManager.Instance.RestoreDoc(livid);
                }

                RecycleTabPage recyclePage
                    = (RecycleTabPage)Workbench.Instance.GetPad(typeof(RecycleTabPage));
                recyclePage.RedrawContent();
            }
        }
        #endregion
    }
}
