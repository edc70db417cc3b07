/*
 * Commits work from whichever pad is active. In the project tree it commits the selected folder,
 * reloads its data and syncs its local and lib folders. In the file list it commits the shown
 * folder's parent and then each selected file, updating the status bar and progress monitor as it
 * goes. In both cases any exception is logged and shown to the user, and the cursor and progress
 * monitor are reset in finally. The isOverride flag given to the constructor goes to every commit
 * call of the run.
 */
using System;
using Framework.Core.Command;
using Framework.Core.Logger;
using MiroLio.Main.ProjectTree;
using Framework.Core.GUI;
using MiroLio.Main.Resource;
using Framework.Core.Services.MessageService;
using Framework.Core.Services.StatusService;
using Framework.Controls.ListView;
using Framework.Core.Properties;
using System.Windows.Forms;
using MiroLio.Main.Views;
using MiroLio.Main.Dialogs;
using MiroLio.Main.Common;

namespace MiroLio.Main.Commands.FileCommands
{
    /// <summary>
    /// Commit the selected file or checkin the folder
    /// </summary>
    public sealed class Commit : AbstractMenuCommand
    {
        /// <summary>
        /// Fixed at construction and passed to both TreeManager.CommitFolder and
        /// DocumentManager.Commit, so one instance always commits in one mode.
        /// </summary>
        private bool isOverride = false;

        public Commit(bool isOverride) 
        {
            this.isOverride = isOverride;
        }

        #region Framework.Core.Command.AbstractCommand implementation
        public override void Run()
        {
            MiroLioLogger.DebugMethod(this, "Run");
            // Yes or No to all answers the override questions of this run only.
            MessageService.Instance.IsYesToAll = MessageService.Instance.IsNoToAll = false;
            // Fetched whatever pad is active, because the file-list branch refreshes
            // projectView.CurrentFolder after committing.
            ProjectTreeView projectView = (ProjectTreeView)Workbench.Instance.GetPad(typeof(ProjectTreeView));
            if (Workbench.Instance.ActivePad is ProjectTreeView)
            {
                // Commit work folder if folder is selected
                projectView.Cursor = System.Windows.Forms.Cursors.WaitCursor;
                // A null selection passes this cast and then fails at the next line's
                // folderNode.UserData, which is outside the try.
                FolderNode folderNode = (FolderNode)projectView.SelectedNode;

                // Progress bar on status bar
                base.ProgressMonitor.BeginTask(StringResource.Instance.COMMIT_FOLDER_STATUS_ON_BAR + folderNode.UserData.Name, 0);

                // The order is commit, reload the node's data from its entity, then sync; if the
                // commit throws, the reload and sync are skipped.
                try
                {
                    TreeManager.Instance.CommitFolder(folderNode, isOverride);
                    folderNode.UserData.RefreshData(folderNode.UserData.Entity);

                    // Sync local and lib folder
                    folderNode.SyncLocalAndLibFolder();
                }
                catch (Exception ex)
                {
                    // Log
                    LogManager.Instance.GetLogger().Error(this, ex);

                    // User message
                    MessageService.Instance.ShowError(ex, StringResource.Instance.COMMIT_FOLDER_ERROR, folderNode.Text);
                }
                finally
                {
                    // Runs on success and on failure, so the progress bar never stays open and the
                    // wait cursor never sticks.
                    base.ProgressMonitor.Done();
                    projectView.Cursor = System.Windows.Forms.Cursors.Default;
                }
            }
            else if (Workbench.Instance.ActivePad is FileListView)
            {
                // Commit work file if work file is selected
                LogManager.Instance.GetLogger().Debug(this, "Commit the files in FileListView.....");
                FileListView fileListView = (FileListView)Workbench.Instance.ActivePad;
                fileListView.Cursor = System.Windows.Forms.Cursors.WaitCursor;
                FolderNode folderNode = fileListView.FolderNode;

                // The total work equals the number of selected files, matched by one Worked(1) per
                // committed file.
                base.ProgressMonitor.BeginTask(StringResource.Instance.COMMIT_FILE_STATUS_ON_BAR, fileListView.SelectedItems.Count);
                try
                {
                    // The parent folder is committed before any of its files.
                    TreeManager.Instance.CommitParent(folderNode);
                    for (int i = 0; i < fileListView.SelectedItems.Count; i++)
                    {
                        ExListViewItem item = (ExListViewItem)fileListView.SelectedItems[i];
                        // i is zero-based, so with 3 files selected the messages read "0/3", "1/3"
                        // and "2/3", each followed by "Commit file" and the item ID.
                        string message = i + "/" + fileListView.SelectedItems.Count + "    Commit file " + item.ID;
                        DefaultStatusService.Instance.SetMessage(message);
                        // This reads the same selected item as item above.
                        ExListViewItem lvitem = (ExListViewItem)fileListView.SelectedItems[i];
                        FileListViewItemData livid = (FileListViewItemData)lvitem.UserData;
                        // An exception here stops the loop; files already committed stay committed
                        // and the rest are skipped, and the user is told.
                        DocumentManager.Instance.Commit(livid, this.isOverride, folderNode);
                        base.ProgressMonitor.Worked(1);
                    }
                    // Reached only when every selected file committed, so after a failure the
                    // commit options cache is kept.
                    DlgCommit.Instance.ClearCommitOptionsCache();
                }
                catch (Exception ex)
                {
                    // log
                    LogManager.Instance.GetLogger().Error(this, ex);
                    MessageService.Instance.ShowError(ex, StringResource.Instance.COMMIT_FILE_ERROR);
                }
                finally
                {
                    base.ProgressMonitor.Done();
                    fileListView.Cursor = System.Windows.Forms.Cursors.Default;
                }
                // Outside try/finally, so the folder's documents are reloaded after success and
                // after a reported failure alike.
                projectView.CurrentFolder.RefreshDocs();
            }
        }
        #endregion
    }
}
