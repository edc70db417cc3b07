/*
 * Sets the working folder (ContextPath) of the selected project. The folder browser is shown
 * first; the selection is checked only after OK. The path must pass the project tree's
 * duplicate-mapping check, which reports a clash by throwing. A clash is shown as an error and
 * nothing is changed. Otherwise the path is stored, the project saved, and its title and node
 * refreshed.
 */
using System;
using Framework.Core.Command;
using Framework.Core.GUI;
using MiroLio.Main.ProjectTree;
using System.Windows.Forms;
using MiroLio.Main.Resource;
using Framework.Core.Services.MessageService;
using Framework.Core.Services.MenuService;

namespace MiroLio.Main.Commands.FileCommands
{
    public sealed class SetWorkingFolder : AbstractMenuCommand
    {
        #region Framework.Core.Command.AbstractCommand implementation
        public override void Run()
        {
            ProjectTreeView projectView = (ProjectTreeView)Workbench.Instance.GetPad(typeof(ProjectTreeView));
            // The as cast yields null when the selection is not a FolderNode, and the project
            // check below then returns.
            FolderNode folderNode = projectView.SelectedNode as FolderNode;

            FolderBrowserDialog dialog = new FolderBrowserDialog();
            // The dialog's description is the text of the menu item that owns this command.
            dialog.Description = ((ExMenuItem)this.Owner).Text;
            DialogResult result = dialog.ShowDialog();
            
            if (result.Equals(DialogResult.OK))
            {
                // GetType is compared exactly, so only a node whose runtime type is ProjectNode
                // goes on; a cancel or a non-project node leaves everything as it was.
                if (folderNode == null || folderNode.GetType() != typeof(ProjectNode)) return;
                try
                {
                    // Any exception from the check aborts before ContextPath is touched.
                    projectView.CheckDuplicateWorkingFolderMapping(dialog.SelectedPath);
                }
                catch (Exception ex)
                {
                    MessageService.Instance.Caption = StringResource.Instance.SET_WORKING_FOLDER_ERROR_TITLE;
                    MessageService.Instance.ShowError(ex, StringResource.Instance.SET_WORKING_FOLDER_ERROR_MSG, folderNode.UserData.Name);
                    return;
                }

                // The same selected node already checked above, now cast to ProjectNode.
                ProjectNode node = (ProjectNode)projectView.SelectedNode;
                if (node != null)
                {
                    ProjectData projectData = node.UserData;
                    // ContextPath is assigned before Save so the new path is saved with the
                    // project.
                    projectData.ContextPath = dialog.SelectedPath;
                    node.Save();

                    // Update node text
                    node.SetNodeTitle();
                    // The title is rebuilt before the refresh so the node shows the new working
                    // folder.
                    node.RefreshNode();
                }
            }
        }
        #endregion
    }
}
