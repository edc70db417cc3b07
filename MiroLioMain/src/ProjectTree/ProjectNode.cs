/*
 * Tree node for a project that records itself as its own project root and shows the project icon.
 * Save checks the name against the library before inserting or updating. RefreshNode and
 * RetrieveFileLivids point the inherited dirPath at ContextPath before handing off to FolderNode.
 */
#region

using System.IO;
using Framework.Core.Logger;
using Framework.Core.Services;
using Framework.Core.Services.ImageService;
using Framework.Core.Services.MessageService;
using Framework.Core.Services.StatusService;
using Framework.Core.Util;
using MiroLio.Main.Resource;
using MiroLio.Main.Server;
using MiroLio.Main.Views;

#endregion

namespace MiroLio.Main.ProjectTree
{
    public class ProjectNode : FolderNode
    {
        public ProjectNode(ProjectData nodeInfo) : base(nodeInfo)
        {
            Text = nodeInfo.Name;
            ProjectNode = this;

            // One icon serves the closed, opened, normal and selected states, so the image never
            // changes with expansion or selection.
            closedIconIndex = IconService.Instance.GetIconIndex(MiroLioResource.ICON_PROJECT, IconSize.NodeSmall);
            openedIconIndex = IconService.Instance.GetIconIndex(MiroLioResource.ICON_PROJECT, IconSize.NodeSmall);
            ImageIndex = IconService.Instance.GetIconIndex(MiroLioResource.ICON_PROJECT, IconSize.NodeSmall);
            SelectedImageIndex = IconService.Instance.GetIconIndex(MiroLioResource.ICON_PROJECT, IconSize.NodeSmall);
        }

        public ProjectData UserData
        {
            get { return (ProjectData) userData; }
            set { userData = value; }
        }

        /// <summary>
        /// Inserts a new project when none with this name exists, or updates this stored one under
        /// its new name; updates a stored one of this name and returns false, or reports an error
        /// when the name is taken but this data has no ID.
        /// </summary>
        public bool Save()
        {
            PEProject project = LibServer.Instance.GetProject(UserData.Name);
            // Syncs the entity first, since every branch below writes UserData.Entity.
            UserData.UpdateEntity();
            LogManager.Instance.GetLogger().Debug(this, "This project is new?" + UserData.IsNew);
            if (project == null)
            {
                if (UserData.IsNew)
                {
                    try
                    {
                        LibServer.Instance.AddEntityToLib(UserData.Entity);
                    }
                    catch (System.Exception ex)
                    {
                        MessageService.Instance.ShowError(ex, StringResource.Instance.TREE_PROJECT_FAILED_TO_SAVE + UserData.Name);
                    }
                    // Copies the entity's ID back, so IsNew turns false only if the entity now
                    // carries a positive ID.
                    UserData.ID = UserData.Entity.ID;
                }
                else
                {
                    // A stored project renamed to a free name
                    LibServer.Instance.UpdateEntityToLib(UserData.Entity);
                }
            }
            else
            {
                // A new project whose name is already stored is refused without writing.
                if (UserData.IsNew)
                {
                    MessageService.Instance.ShowError(StringResource.Instance.TREE_PROJECT_INVALID_ID,
                        UserData.ID);
                }
                else
                {
                    LibServer.Instance.UpdateEntityToLib(UserData.Entity);
                }
                return false;
            }
            return true;
        }

        public override void RefreshNode()
        {
            // A null ContextPath passes this check, but Directory.Exists returns false for null,
            // so it ends at the missing-folder warning.
            if (UserData.ContextPath == string.Empty)
            {
                MessageService.Instance.ShowWarning(StringResource.Instance.TREE_PROJECT_WORKING_FOLDER_NOT_MAP);
                return;
            }
            if (!Directory.Exists(UserData.ContextPath))
            {
                MessageService.Instance.ShowWarning(StringResource.Instance.TREE_PROJECT_WORKING_FOLDER_MISSING);
                return;
            }
            // dirPath changes only after both checks pass.
            dirPath = UserData.ContextPath;
            base.RefreshNode();
        }

        public override FileLividCollection RetrieveFileLivids()
        {
            // Here the path is taken without RefreshNode's checks.
            dirPath = UserData.ContextPath;
            return base.RetrieveFileLivids();
        }

        public void SetNodeTitle()
        {
            Text = UserData.Name + "(" + UserData.ContextPath + ")";
            // This replaces the line above, so the title is the name followed by
            // PathUtil.GetLastDirName of ContextPath in parentheses.
            Text = UserData.Name + "(" + PathUtil.GetLastDirName(UserData.ContextPath) + ")";
        }
    }
}
