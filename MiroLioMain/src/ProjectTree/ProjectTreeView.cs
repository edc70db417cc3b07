/*
 * Tree control listing projects and tracking the selected folder. Nodes reach the screen only
 * through Projects: its ProjectNodeAdded handler appends each added node to Nodes, and
 * InitProjects fills Projects from every stored PEProject. Selecting a node activates it and puts
 * its path in the status bar. Right-click opens a menu chosen by node type, a mouse press brings
 * the file list pad forward, and double-click refreshes project nodes.
 */
#region

using System;
using System.Configuration;
using System.Drawing;
using System.Windows.Forms;
using Framework.Controls.Common;
using Framework.Controls.ExTreeView;
using Framework.Controls.ExTreeView.CategoryTree;
using Framework.Core.GUI;
using Framework.Core.Services;
using Framework.Data.Persistence;
using MiroLio.Main.Server;
using MiroLio.Main.Views;

#endregion

namespace MiroLio.Main.ProjectTree
{
    public class ProjectTreeView : CategoryTreeView
    {
        private ProjectNodeCollection projects = new ProjectNodeCollection();
        private ProjectNode currentProject = null;
        private FolderNode currentFolder = null;
        private AbstractFilter filter = null;

        public ProjectTreeView()
        {
            // Subscribed before InitProjects can run, so every added project gets shown.
            projects.ProjectNodeAdded += projects_ProjectNodeAdded;
            MouseUp += ProjectTreeView_MouseUp;
            MouseDown += ProjectTreeView_MouseDown;
            DoubleClick += ProjectTreeView_DoubleClick;
        }

        public ProjectNodeCollection Projects
        {
            get { return projects; }
        }

        public ProjectNode CurrentProject
        {
            get { return currentProject; }
        }

        public FolderNode CurrentFolder
        {
            get { return currentFolder; }
            set { currentFolder = value; }
        }

        public void InitProjects()
        {
            SimplePersistenceManager session = SimplePersistenceManager.Instance;
            // FindObjectsAll's result is cast to PEProject[], so any other array type throws.
            PEProject[] pes = (PEProject[]) session.FindObjectsAll(new PEProject());
            for (int i = 0; i < pes.Length; i++)
            {
                ProjectData data = new ProjectData(pes[i].Name);
                // RefreshData overwrites the constructor name along with ID, ContextPath and
                // times.
                data.RefreshData(pes[i]);
                ProjectNode node = new ProjectNode(data);
                node.SetNodeTitle();
                node.SyncState = SyncState.BothExistAndEqual;
                Projects.Add(node);
            }
        }

        public void RefreshNode()
        {
            Cursor = Cursors.WaitCursor;
            FolderNode node = (FolderNode) SelectedNode;
            if (node != null)
            {
                node.RefreshNode();
            }
            Cursor = Cursors.Default;
        }

        public void CheckDuplicateWorkingFolderMapping(string newDirPath)
        {
            ProjectNode node = null;
            for (int i = 0; i < Projects.Count; i++)
            {
                node = Projects[i];
                // Exact, case-sensitive comparison: "C:\Work" and "c:\work" count as different;
                // the first match throws ConfigurationException.
                if (node.UserData.ContextPath.Equals(newDirPath))
                {
                    throw new ConfigurationException("Found a project '" + node.UserData.Name +
                                                     "' has already mapped to this path:" +
                                                     newDirPath);
                }
            }
        }

        private void projects_ProjectNodeAdded(object sender, TreeViewEventArgs e)
        {
            Nodes.Add(e.Node);
        }

        protected override void OnAfterSelect(TreeViewEventArgs e)
        {
            base.OnAfterSelect(e);
            // A project shows its ContextPath in the status bar, any other folder its path within
            // the tree.
            currentFolder = (FolderNode) SelectedNode;
            currentFolder.ActivateItem();
            if (currentFolder is ProjectNode)
            {
                Framework.Core.Services.StatusService.DefaultStatusService.Instance.SetMessage(currentFolder.UserData.ContextPath);
            }
            else
            {
                Framework.Core.Services.StatusService.DefaultStatusService.Instance.SetMessage(currentFolder.GetTreePath());
            }
        }

        private void ProjectTreeView_MouseUp(object sender, MouseEventArgs e)
        {
            if ((SelectedNode == null))
            {
                return;
            }
            if (e.Button == MouseButtons.Right)
            {
                // The menu follows the selected node's type, which need not be the node under the
                // pointer, since a TreeView right click does not change the selection.
                ContextMenu menu = Framework.Core.Services.MenuService.MenuService.Instance.GetContextMenu(SelectedNode.GetType());
                menu.Show(this, new Point(e.X, e.Y));
            }
        }

        protected void ProjectTreeView_MouseDown(object sender, MouseEventArgs e)
        {
            // Any button press in the tree brings the file list pad to the front.
            FileListTabPage fileListPad =
                (FileListTabPage) Workbench.Instance.GetPad(typeof (FileListTabPage));
            fileListPad.BringPadToFront();
        }

        private void ProjectTreeView_DoubleClick(object sender, EventArgs e)
        {
            Cursor = Cursors.WaitCursor;
            FolderNode fdNode = (FolderNode) SelectedNode;
            // Only project nodes refresh on double-click.
            if (fdNode is ProjectNode)
            {
                fdNode.RefreshNode();
            }
            Cursor = Cursors.Default;
        }

        public AbstractFilter Filter
        {
            get { return filter; }
            set { filter = value; }
        }
    }
}
