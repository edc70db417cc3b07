/*
 * Permanently purges the selected recycle-bin documents. It sets the message caption, asks for
 * confirmation, then, if the recycle list is the active pad, calls DocumentManager.PurgeDoc for
 * each selected item and redraws the recycle tab page.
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
    public sealed class Purge : AbstractMenuCommand
    {
        #region Framework.Core.Command.AbstractCommand implementation
        public override void Run()
        {
            // Confirm delete
            MessageService.Instance.Caption = StringResource.Instance.PURGE_TITLE;
            // The question is asked before the active pad is checked. If the recycle list is not
            // active, a yes does nothing.
            if (MessageService.Instance.AskQuestion(StringResource.Instance.PURGE_CONFIRM))
            {
                LogManager.Instance.GetLogger().Info(this, "Purge document...");

                if (Workbench.Instance.ActivePad is RecycleListView)
                {
                    RecycleListView recycleListView
                        = (RecycleListView)Workbench.Instance.GetPad(typeof(RecycleListView));

                    // Items are purged one by one in selection order; this method does not catch
                    // exceptions from PurgeDoc.
                    for (int i = 0; i < recycleListView.SelectedItems.Count; i++)
                    {
                        ExListViewItem item = (ExListViewItem)recycleListView.SelectedItems[i];
                        RecycleListViewItemData livid = (RecycleListViewItemData)item.UserData;
                        DocumentManager.Instance.PurgeDoc(livid);
                    }
                    
                    RecycleTabPage recyclePage
                        = (RecycleTabPage)Workbench.Instance.GetPad(typeof(RecycleTabPage));
                    // The RecycleTabPage pad is redrawn, not the list pad itself.
                    recyclePage.RedrawContent();
                }
            }
        }
        #endregion
    }
}
