/*
 * Creates a project from a name the user types into an input dialog. The new ProjectNode is marked
 * LocalOnly and saved. Only when Save returns true is it marked BothExistAndEqual and added to the
 * project tree's Projects. If the user gives an empty name or the save fails, nothing is added.
 */
using System;
using Framework.Core.Command;
using MiroLio.Main.ProjectTree;
using Framework.Core.GUI;
using MiroLio.Main.Resource;
using Framework.Core.Logger;
using Framework.Controls.Dialogs;

namespace MiroLio.Main.Commands.FileCommands
{
    public sealed class CreateProject : AbstractMenuCommand
    {
        #region Framework.Core.Command.AbstractCommand implementation
        public override void Run()
        {
            string projectName = string.Empty;

            ProjectTreeView projectView
                = (ProjectTreeView)Workbench.Instance.GetPad(typeof(ProjectTreeView));

            // Without the project tree pad the command does nothing, not even showing the dialog.
            if (projectView != null)
            {
                //
                // Get project name from user
                //
                projectName = DlgMultiInputBox.Show(StringResource.Instance.CREATE_PROJECT_DIALOG_MSG, StringResource.Instance.CREATE_PROJECT_DIALOG_TITLE,
                    new InputEntry(StringResource.Instance.CREATE_PROJECT_DIALOG_TITLE, InputEntryType.TEXTBOX, new object[0], true, new System.Drawing.Size(240, 0))).ToString();

                //
                // Add project to project root folder
                //
                if (projectName != null && projectName != string.Empty)
                {
                    // Reached only for a non-empty name. Both timestamps get the same DateTime.Now
                    // value, because the assignment chains from right to left.
                    ProjectData pd = new ProjectData(projectName);
                    pd.UpdateTime = pd.CreateTime = DateTime.Now;
                    ProjectNode pn = new ProjectNode(pd);
                    // LocalOnly holds while the project exists only in memory and on disk.
                    pn.SyncState = SyncState.LocalOnly;
                    // Save to disk
                    if (pn.Save() == true)
                    {
                        // Only a successfully saved project is marked in sync and shown; after a
                        // failed save the node is dropped.
                        pn.SyncState = SyncState.BothExistAndEqual;
                        projectView.Projects.Add(pn);
                    }
                }
            }
        }
        #endregion
    }
}
