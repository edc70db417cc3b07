/*
 * Reloads the view that is active. The project tree refreshes its node. The file list reloads its
 * folder's documents, if it has a folder, and redraws. The recycle list has its tab page redrawn.
 * Other pads are left unchanged.
 */
using Framework.Core.Command;
using MiroLio.Main.ProjectTree;
using Framework.Core.GUI;
using MiroLio.Main.Views;
using MiroLio.Main.Common;

namespace MiroLio.Main.Commands.FileCommands
{
    public sealed class Refresh : AbstractMenuCommand
    {
        #region Framework.Core.Command.AbstractCommand implementation
        public override void Run()
        {
            MiroLioLogger.DebugMethod(this, "Run");
            if (Workbench.Instance.ActivePad is ProjectTreeView)
            {
                ProjectTreeView projectView
                    = (ProjectTreeView)Workbench.Instance.GetPad(typeof(ProjectTreeView));
                projectView.RefreshNode();
            }
            else if (Workbench.Instance.ActivePad is FileListView)
            {
                FileListView fileListView
                    = (FileListView)Workbench.Instance.GetPad(typeof(FileListView));

                // A file list with no folder is still redrawn; only the document reload is
                // skipped.
                if (fileListView.FolderNode != null)
                    fileListView.FolderNode.RefreshDocs();

                fileListView.RedrawContent();
            }
            else if (Workbench.Instance.ActivePad is RecycleListView)
            {
                RecycleTabPage recyclePage
                    = (RecycleTabPage)Workbench.Instance.GetPad(typeof(RecycleTabPage));
                recyclePage.RedrawContent();
            }
        }
        #endregion
    }
}
