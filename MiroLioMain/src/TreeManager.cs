using System;
using System.Collections;
using System.Diagnostics;
using System.Windows.Forms;

using Framework.Core.Logger;
using Framework.Core.Services;
using Framework.Core.Services.MessageService;
using Framework.Controls.Dialogs;
using Framework.Data.Persistence;

using MiroLio.Main.Dialogs;
using MiroLio.Main.ProjectTree;
using MiroLio.Main.Resource;
using MiroLio.Main.Server;

namespace MiroLio.Main
{
	/// <summary>
	/// TreeManager is a singleton
	/// </summary>
	public class TreeManager
	{
		private TreeManager()
		{
		}

		#region singleton interface
		public static TreeManager Instance
		{
			get 
			{
				if (treeManager == null)
					treeManager = new TreeManager();

				return treeManager;
			}
		}
		private static TreeManager treeManager = null;
		#endregion

		#region compare function
		/// <summary>
		/// Compare tree and library to set sync state of folder nodes in tree
		/// </summary>
		/// <param name="rootFolderNode"></param>
		public void CompareTreeAndLib(FolderNode rootFolderNode)
		{
			LogManager.Instance.GetLogger().Debug(this, "CompareTreeAndLib() " + rootFolderNode.UserData.Name 
				+ " Folders size " + rootFolderNode.Folders.Count + " Nodes size " + rootFolderNode.Nodes.Count);

			PEFolder peFolder = rootFolderNode.UserData.Entity;

			ArrayList foundNodes = new ArrayList();
			
			// Query all the sub folders of this library folder, folder ID = 0 means new folder.
			// Force to refresh the sub folders currentlly
			if (peFolder != null)
				peFolder.Folders = null;
			// Clearing Folders just above means this read of peFolder.Folders gets the library's
			// current sub folders rather than a cached list; the loop stops at once when the node
			// has no library entity.
			for (int idx = 0; peFolder != null && idx < peFolder.Folders.Count; idx ++)
			{
				PEFolder subFolder = (PEFolder)peFolder.Folders[idx];
				// A node matched here reuses its tree node and keeps its children; an unmatched
				// library folder gets a new node marked LibOnly and is not walked deeper in this
				// pass.
				FolderNode folderNode = rootFolderNode.Folders.Contains(subFolder);
				if (folderNode == null)
				{
					AddNewTreeFolder(rootFolderNode, subFolder);
					foundNodes.Add(subFolder.Name);
				}
				else
				{
					folderNode.UserData.RefreshData(subFolder);
					folderNode.SyncState = SyncState.BothExistAndEqual;
					// Recursion runs only for matched folders, so each level is compared after its
					// parent has been refreshed from the library.
					CompareTreeAndLib(folderNode);
					// Names are collected rather than IDs, so a tree folder counts as found when
					// any library sub folder shares its name.
					foundNodes.Add(folderNode.UserData.Name);
				}
			}

			// Those folders only in tree are support to check in
			for (int idx = 0; idx < rootFolderNode.Folders.Count; idx ++)
			{
				// Any tree folder whose name was not collected above is marked LocalOnly,
				// including folders that existed in the library before but were removed there.
				FolderNode folderNode = rootFolderNode.Folders[idx];
				if (!foundNodes.Contains(folderNode.UserData.Name))
					folderNode.SyncState = SyncState.LocalOnly;
			}

			// It shold be outside the loop
			Framework.Core.Services.StatusService.DefaultStatusService.Instance.ProgressMonitor.Worked(1);
		}

		private void AddNewTreeFolder (FolderNode rootFolderNode, PEFolder peFolder)
		{
			FolderData folderData = new FolderData (peFolder.Name);
			folderData.RefreshData(peFolder);

			FolderNode folderNode = new FolderNode (folderData);
			folderNode.ProjectNode = rootFolderNode.ProjectNode;
			folderNode.SyncState = SyncState.LibOnly;

			rootFolderNode.Folders.Add (folderNode);		
		}
		#endregion

		#region commit function
		/// <summary>
		/// Commit the ancestors of the folder that exist only locally, hierarchically,
		/// then commit the folder itself.
		/// </summary>
		/// <param name="folderNode"></param>
		public void CommitParent(FolderNode folderNode)
		{
			FolderNode parentNode = folderNode.Parent;
			
			if (parentNode == null)
				return;

			// Ancestors are committed top down, so a LocalOnly parent gets its library ID before
			// the child copies it as ParentId.
			if (parentNode.SyncState == SyncState.LocalOnly)
				CommitParent(parentNode);

			// The state is set to BothExistAndEqual only after Commit returns, so a LocalOnly
			// folder is added to the library just once; a folder Commit deletes or skips keeps its
			// state.
			SyncState committedState = folderNode.SyncState;
			Commit(folderNode);

			if (committedState == SyncState.LocalOnly || committedState == SyncState.BothExistButNotEqual)
				folderNode.SyncState = SyncState.BothExistAndEqual;
		}

		private void CommitFolder(FolderNode folderNode, bool isOverride, bool isRecursive)
		{
			LogManager.Instance.GetLogger().Debug(this, "Sub nodes amount" + folderNode.CountSubNode());

			Commit(folderNode);

			// Show message "Commit folder 'Folder1'..."
			string strMessage = StringResource.Instance.TREE_MANAGER_COMMIT_FOLDER + folderNode.UserData.Name;
			Framework.Core.Services.StatusService.DefaultStatusService.Instance.SetMessage(strMessage);

			// Commit Docs
			DocumentManager.Instance.CommitAll(folderNode, isOverride);
			// Commit sub folders

			if (!isRecursive)
				return;

			for (int idx = 0; idx < folderNode.Folders.Count; idx ++)
			{
				FolderNode subNode = folderNode.Folders[idx];
				// Each sub folder is committed before its documents, so documents always go into a
				// folder that already exists in the library.
				CommitFolder(subNode, isOverride, isRecursive);				
			}
		}		

		/// <summary>
		/// UI for check in
		/// </summary>
		/// <param name="folderNode"></param>
		/// <param name="isOverride"></param>
		public void CommitFolder(FolderNode folderNode, bool isOverride)
		{
			// The commit options cache is cleared on both the cancel path and the normal path, so
			// choices are not carried into the next commit.
			if (DlgCommit.Instance.Show(folderNode.UserData.Name) == false)
			{
				DlgCommit.Instance.ClearCommitOptionsCache();	//QD-3429
				return;
			}
			
			// Missing ancestors are committed before the folder itself and its contents.
			CommitParent(folderNode);

			CommitFolder(folderNode, isOverride, DlgCommit.Instance.IsRecursive);

			DlgCommit.Instance.ClearCommitOptionsCache();
		}

		/// <summary>
		/// This is the real commitment method of folder node
		/// </summary>
		/// <param name="folderNode"></param>
		public void Commit(FolderNode folderNode)
		{
			LogManager.Instance.GetLogger().Debug(this, "Commit folder '{0}' to library", folderNode.Text);
			Framework.Core.Services.StatusService.DefaultStatusService.Instance.ProgressMonitor.Worked(1);

			PEFolder peFolder = folderNode.UserData.Entity;
			switch (folderNode.SyncState)
			{
				case SyncState.LocalOnly:
					LogManager.Instance.GetLogger().Debug(this, "Add folder '" + folderNode.Text + "' into library");
					if (folderNode.Parent != null)
					{
						// The parent's entity ID is read here; this relies on the parent having
						// been committed first, which CommitParent ensures.
						peFolder.ParentId = folderNode.Parent.UserData.Entity.ID;
						LogManager.Instance.GetLogger().Debug(this, "Set parent ID of folder {0} to be '{1}'", 
							folderNode.Text, peFolder.ParentId);
					}					
					
					LibServer.Instance.AddEntityToLib(peFolder);

					// The node is refreshed from the entity after the add, so it picks up the ID
					// the library assigned.
					folderNode.UserData.RefreshData(peFolder);
					LogManager.Instance.GetLogger().Debug(this, "Folder '{0}' was assigned folder ID = {1}", 
						folderNode.Text, peFolder.ID);

					if (folderNode.Parent != null)
					{
						PEFolder parentFolder = folderNode.Parent.UserData.Entity;
						// The new folder is added to the parent's cached Folders list, so a later
						// compare can match it without a refetch.
						parentFolder.Folders.Add(peFolder);
					}
					break;

				case SyncState.LibOnly:
					LogManager.Instance.GetLogger().Debug(this, "Delete folder '" + folderNode.Text + "' from library");
					// Actually, it only be set deleted flag
					LibServer.Instance.SetFolderDeletedStatus(peFolder, true);
					break;

				case SyncState.BothExistButNotEqual:			
					LogManager.Instance.GetLogger().Debug(this, "Update folder '" + folderNode.Text + "' into library");					
					
					LibServer.Instance.UpdateEntityToLib(peFolder);

					break;

				case SyncState.BothExistAndEqual:
					LogManager.Instance.GetLogger().Debug(this, "Do nothing of '" + folderNode.Text);
					break;

				// BothExistLocalLow, BothExistLocalHigh and any unset state fall through here and
				// are not sent to the library.
				default:
					LogManager.Instance.GetLogger().Debug(this, "Try to commit a uncompared folder '" 
						+ folderNode.Text + "' to library, aborted!");
					break;
			}
		}			
		
		#endregion
		#region delete/restore in tree and library

		public void DeleteProject(ProjectNode projectNode)
		{
			// The library folder is deleted first; the tree node is removed only when the project
			// has a library entity.
			DeleteFolder(projectNode);

			// Even if membership database cannot be connected, project can be still deleted
			if (projectNode.UserData.Entity != null)
				projectNode.Remove();
		}

		public void DeleteFolder(FolderNode folderNode)
		{
			if (folderNode.UserData.Entity != null)
			{
				LibServer.Instance.DeleteFolder(folderNode.UserData.Entity);
				folderNode.SyncState = SyncState.LocalOnly;
				// An ID of 0 marks a new folder, so a later commit adds this folder again as
				// LocalOnly.
				folderNode.UserData.ID = 0;
			}
		}

		public void RestoreFolder (PEFolder peFolder)
		{
			try
			{
				// Restoring adds the entity again; a failure is shown to the user with the folder
				// name and does not propagate.
				LibServer.Instance.AddEntityToLib(peFolder);
			}
			catch (Exception exp)
			{
				Framework.Core.Services.MessageService.MessageService.Instance.ShowError (exp, 
					StringResource.Instance.TREE_MANAGER_RESTROE_FOLDER_FAIL, peFolder.Name);
			}
		}
		#endregion
	}
}
