/*
 * Deletes the selection of the active pad. For a tree folder or project, checks run in order: not
 * in the lib, has lib subfolders, has documents. Only the first failing check shows its error. If
 * none fails, the user confirms and the node is deleted through TreeManager. For the file list,
 * one confirmation covers every selected document; each is deleted through DocumentManager, then
 * the folder's documents are reloaded and the list redrawn.
 */
using System;
using System.Collections.Generic;
using Framework.Core.Command;
using MiroLio.Main.ProjectTree;
using MiroLio.Main.Resource;
using Framework.Core.Services.MessageService;
using Framework.Core.GUI;
using Framework.Controls.ListView;
using Framework.Core.Util;
using MiroLio.Main.Views;

namespace MiroLio.Main.Commands.FileCommands
{
    public sealed class Delete : AbstractMenuCommand
    {
        #region Framework.Core.Command.AbstractCommand implementation
        public override void Run()
        {
            ProjectTreeView projectView = (ProjectTreeView)Workbench.Instance.GetPad(typeof(ProjectTreeView));
            if (Workbench.Instance.ActivePad is ProjectTreeView)
            {
                
                // Null here means nothing is selected, and the method returns below.
                FolderNode node = (FolderNode)projectView.SelectedNode;
                
                // Cannot delete null folder
                if (node == null) return;

                // Cannot delete non-lib folder
                if (node.SyncState == SyncState.LocalOnly)
                    MessageService.Instance.ShowError(StringResource.Instance.DELETE_ERROR_NO_FOLDER_IN_LIB);

                else if (node.FoldersInLibCount() > 0)
                    MessageService.Instance.ShowError(StringResource.Instance.DELETE_ERROR_SUB_FOLDER_EXIST, node.UserData.Name);

                // Cannot delete folder or Project with PEDocs
                else if (node.UserData.Entity != null &&
                    node.UserData.Entity.Docs != null && 
                    node.UserData.Entity.Docs.Length > 0)
                    MessageService.Instance.ShowError(StringResource.Instance.DELETE_ERROR_DOC_EXIST, node.UserData.Name);

                else
                {
                    // Ask for confirmation
                    if (!MessageService.Instance.AskQuestion(StringResource.Instance.DELETE_CONFIRM_FOLDER_DELETION))
                        return;

                    // Reached only when the folder is in the lib, has no lib subfolders and holds
                    // no documents, and the user said yes.
                    try
                    {
                        // Nodes that ReflectionHelper reports as FolderNode are deleted as
                        // folders. Any other node is deleted as a project and then removed from
                        // Projects. If DeleteProject throws, the node stays in the list.
                        if (ReflectionHelper.Instance.IsImplemented(node, typeof(FolderNode)))
                            TreeManager.Instance.DeleteFolder(node);
                        else
                        {
                            TreeManager.Instance.DeleteProject((ProjectNode)node);
                            projectView.Projects.Remove((ProjectNode)node);                            
                        }
                    }
                    catch (Exception ex)
                    {
                        // After a failed delete the tree node is refreshed, so the view matches
                        // what is actually left.
                        MessageService.Instance.ShowError(ex, StringResource.Instance.DELETE_FAIL, node.Text);

                        // refresh folder
                        projectView.RefreshNode();
                    }
                }
                
            }
            else if (Workbench.Instance.ActivePad is FileListView)
            {
                // Ask for confirmation
                if (!MessageService.Instance.AskQuestion(StringResource.Instance.DELETE_CONFIRM_DOC_DELETION))
                    return;

                // The question above is asked once, before any document is deleted.
                FileListView fileListView = (FileListView)Workbench.Instance.GetPad(typeof(FileListView));
                for (int i = 0; i < fileListView.SelectedItems.Count; i++)
                {
                    ExListViewItem item = (ExListViewItem)fileListView.SelectedItems[i];
                    FileListViewItemData livid = (FileListViewItemData)item.UserData;
                    DocumentManager.Instance.DeleteDoc(livid);                    
                }
                // The folder's documents are reloaded before the redraw, so deleted items
                // disappear from the list.
                projectView.CurrentFolder.RefreshDocs();
                fileListView.RedrawContent();
            }
        }
        #endregion
    }
}
