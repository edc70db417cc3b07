/*
 * Retrieves the first selected file-list document from the lib and overwrites the local copy. It
 * does nothing when there is no selection or the state is LocalOnly or BothExistAndEqual. LibOnly
 * retrieves without asking. Any other state asks first unless NeedConfirm is false.
 */
using System;
using MiroLio.Main.ProjectTree;
using Framework.Core.Command;
using MiroLio.Main.Resource;
using Framework.Core.Services.MessageService;
using Framework.Core.GUI;
using MiroLio.Main.Views;
using Framework.Controls.ListView;
using MiroLio.Main.Common;

namespace MiroLio.Main.Commands.FileCommands
{
    public sealed class Retrieve : AbstractMenuCommand
    {
        /// <summary>
        /// Defaults to true; only the bool constructor or the setter turns the question off.
        /// </summary>
        private bool needConfirm = true;

        public bool NeedConfirm
        {
            get { return needConfirm; }
            set { needConfirm = value; }
        }

        public Retrieve() { this.needConfirm = true; }

        public Retrieve(bool needConfirm) { this.needConfirm = needConfirm; }

        #region Framework.Core.Command.AbstractCommand implementation
        public override void Run()
        {
            MiroLioLogger.DebugMethod(this, "Run");

            if (Workbench.Instance.ActivePad is FileListView)
            {
                FileListView fileListView
                    = (FileListView)Workbench.Instance.GetPad(typeof(FileListView));

                if (fileListView.SelectedItems == null || fileListView.SelectedItems.Count <= 0)
                    return;

                // Only the first selected item is retrieved, however many are selected.
                ExListViewItem item
                        = fileListView.SelectedItems[0] as ExListViewItem;
                FileListViewItemData livid = (FileListViewItemData)item.UserData;

                // LocalOnly has nothing in the lib to fetch, and BothExistAndEqual has nothing to
                // change.
                if (livid.SyncState == SyncState.LocalOnly || livid.SyncState == SyncState.BothExistAndEqual)
                    return;

                bool result = true;

                // With needConfirm true and a state other than LibOnly, the user is asked. With
                // LibOnly, result stays true and retrieval runs at once.
                if (livid.SyncState != SyncState.LibOnly && needConfirm)
                    result = MessageService.Instance.AskQuestion(StringResource.Instance.RETRIEVE_CONFIRM);

                // Version numbers 0 and 0 are passed here, where RetrieveFromVersions passes a
                // major and minor parsed from a chosen version.
                if (result)
                    DocumentManager.Instance.RetrieveDocumentAndOverride(livid, 0, 0);
            }
        }
        #endregion
    }
}
