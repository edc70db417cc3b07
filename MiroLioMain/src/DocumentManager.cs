/*
 * Compares the local files listed for a folder with the documents the library server holds, and
 * carries out commit, retrieve, delete, restore and purge requests through LibServer.
 * SynchronizeDocuments matches each file item to a library document by name plus type and gives it
 * a SyncState. It also appends items for documents that exist only in the library. The Commit
 * overloads then branch on that state, prompting through DlgCommit and MessageService. The
 * retrieve methods log server failures at debug level and fall back to null or an empty
 * PEDocVersion, and one shared instance is reached through Instance.
 */
using System;
using System.IO;
using System.Collections;
using System.Windows.Forms;

using Framework.Core.Logger;
using Framework.Core.Services;
using Framework.Core.Services.MessageService;
using Framework.Core.Services.StatusService;
using Framework.Core.GUI;
using Framework.Core.Util;
using MiroLio.Main.Server;
using MiroLio.Main.Resource;
using MiroLio.Main.ProjectTree;
using MiroLio.Main.Dialogs;
using MiroLio.Main.Views;


namespace MiroLio.Main
{
	/// <summary>
	/// Summary description for DocumentManager.
	/// </summary>
	public class DocumentManager
	{
		/// <summary>
		/// The one shared instance, created on the first read of Instance.
		/// </summary>
		private static DocumentManager documentManager = null;
		/// <summary>
		/// Asked before a library-only document is marked deleted during an override commit.
		/// </summary>
		private string CONFIRM_COMMIT_DELETE = "This operation will delete document from library, are you sure?";	
		/// <summary>
		/// Asked before a newer library copy is replaced by an older local file; the answer can
		/// apply to all remaining items.
		/// </summary>
		private string CONFIRM_COMMIT_OVERRIDE = "Are you sure you want to override this document in code library?";
		private string RETRIEVE_CAN_NOT_WRITE_TO_FILE = "Can not write to file: {0}";

		/// <summary>
		/// Private so that every caller goes through Instance.
		/// </summary>
		private DocumentManager() 
		{
		}

		public static DocumentManager Instance
		{
			get
			{
				if(documentManager == null)
					documentManager = new DocumentManager();

				return documentManager;
			}
		}

		/// <summary>
		/// To update live-update list according to recently docs.
		/// </summary>
		/// <param name="fileLividCollection">File livids</param>
		/// <param name="peDocs">PEDoc array</param>
		public void SynchronizeDocuments(FileLividCollection fileLividCollection, PEDoc[] peDocs)
		{		
			// Records each library document already matched to a local file, keyed by name plus
			// type, so the second loop adds items only for documents left unmatched.
			Hashtable isContainedEntity = new Hashtable();
			
			// A null collection or null peDocs is treated as empty here.
			for( int i = 0 ; fileLividCollection != null && i < fileLividCollection.Count ; i ++)
			{
				FileListViewItemData fileLivid = fileLividCollection[i];
				FileInfo fileInfo = fileLivid.FileInfo;
				bool isLocalOnly = true;

				// Loop PE doc to compare to file
				for ( int j = 0 ; peDocs != null && j < peDocs.Length ; j ++)
				{
					PEDoc peDoc = peDocs[j];

					// Check if every entity in PeDoc belong to file in live update list
					if(fileInfo.Name == peDoc.Name + peDoc.Type)
					{
						isLocalOnly = false;					
						fileLivid.Entity = peDoc;

						// The comparison is by timestamp only: an older local write time means the
						// library holds newer content, and times equal to the second, as the
						// library keeps them, count as in sync.
						DateTime localTime = fileInfo.LastWriteTime.AddTicks(-(fileInfo.LastWriteTime.Ticks % TimeSpan.TicksPerSecond));
						DateTime libTime = peDoc.UpdateTime.AddTicks(-(peDoc.UpdateTime.Ticks % TimeSpan.TicksPerSecond));
						if(localTime < libTime)
							fileLivid.SyncState = SyncState.BothExistLocalLow;
						else if(localTime > libTime)
							fileLivid.SyncState = SyncState.BothExistLocalHigh;
						else
							fileLivid.SyncState = SyncState.BothExistAndEqual;

						// Hashtable.Add throws if the same name plus type is matched twice, as
						// when two items in the list carry the same file name.
						isContainedEntity.Add(peDoc.Name + peDoc.Type, peDoc);

						// Each file matches only one document
						break;
					}
				}						

				// Exist in local but lib
				if(isLocalOnly)
				{
					// No library document matched, so the entity comes from UpdateEntity instead
					// of from peDocs.
					fileLivid.UpdateEntity();
					fileLivid.SyncState = SyncState.LocalOnly;
				}
			}

			// The tree's current folder supplies the path and project for the library-only items
			// added below.
			ProjectTreeView tree = (ProjectTreeView)Workbench.Instance.GetPad(typeof(ProjectTreeView));


			// Loop PE doc to find is there any entities, which doe not exist in livelist
			for ( int k = 0 ; peDocs != null && k < peDocs.Length ; k ++)
			{							
				PEDoc peDoc = peDocs[k];
				
				// Documents matched in the first loop already have an item.
				if(isContainedEntity.Contains(peDoc.Name + peDoc.Type))
					continue;

				LogManager.Instance.GetLogger().Debug(this, "Add a new FileListViewItemData {0} [{1}] because a lib only document exist", peDocs[k].Name, peDocs[k].Type);					
				
				// Add new file livid accord to docs which contains it
				FileListViewItemData fileLividLibOnly = 
					new FileListViewItemData(null);
					
				// A library-only item is built with no FileInfo, so its name is composed from the
				// document's name and type.
				fileLividLibOnly.Entity = peDocs[k];
				fileLividLibOnly.Name = peDocs[k].Name + peDocs[k].Type;
				fileLividLibOnly.SyncState = SyncState.LibOnly;
				// Tree path and project come from the folder selected in the tree at this moment.
				fileLividLibOnly.TreePath = tree.CurrentFolder.GetTreePath();
				fileLividLibOnly.ProjectId = tree.CurrentFolder.UserData.ID;
				// Appended after the first loop has finished, so these items are not compared
				// again; the collection must be non-null once an unmatched document exists.
				fileLividCollection.Add(fileLividLibOnly);
			}
		}

		/// <summary>
		/// Re-synchronizes the folder's items against the documents on the folder entity, then
		/// commits each one through the per-item overload, which shows the commit dialog.
		/// </summary>
		public void CommitAll(FolderNode folder, bool isOverride)
		{
			LogManager.Instance.GetLogger().Debug(this, 
				"Commit folder " + folder.UserData.Name + "'s document to library");

			FileLividCollection fileLividCollection = 
				folder.RetrieveFileLivids();

			SynchronizeDocuments(fileLividCollection, folder.UserData.Entity.Docs);
			folder.IsDocSynchronized = true;
		
			// The progress maximum equals the item count, and each item advances it by one before
			// it is committed.
			DefaultStatusService.Instance.ProgressMonitor.Reset(
				fileLividCollection.Count);
			
			for( int i = 0 ; i < fileLividCollection.Count ; i ++)
			{ 
				if(folder != null)
					fileLividCollection[i].Entity.ParentId = folder.UserData.ID;

				DefaultStatusService.Instance.ProgressMonitor.Worked(1);	
				Commit(folder.FileLivids[i], isOverride, folder);
			}		
		}

		/// <summary>
		/// Commits one item under a folder that must already exist in the library: a folder entity
		/// ID of zero stops with an error, otherwise folder and project IDs are set and the commit
		/// dialog is shown.
		/// </summary>
		public void Commit(FileListViewItemData fileLivid, bool isOverride, FolderNode folder)
		{
			if(folder == null)
			{
				MessageService.Instance.ShowError(StringResource.Instance.DOC_MANAGER_PARENT_FOLDER_INVALID);
				return;
			}

			LogManager.Instance.GetLogger().Debug(this, 
				"Commit '{0}' to library",
				fileLivid.FileInfo != null ? fileLivid.FileInfo.Name : fileLivid.Entity.Name + fileLivid.Entity.Type );			

			long parentId = folder.UserData.Entity.ID;
			
			if(parentId != 0)
			{
				LogManager.Instance.GetLogger().Debug(this, "Set ID of added entity to entity");

				fileLivid.FolderId = parentId;
				fileLivid.ProjectId = folder.ProjectNode.UserData.ID;

				// While the cancel flag is set, this returns before showing the dialog, so the
				// remaining items of a CommitAll loop are skipped.
				if(DlgCommit.Instance.CommitCancelFlag)
					return;

				// A false result skips only this item.
				if(!DlgCommit.Instance.Show(fileLivid.Name))
					return;

				// The comment typed in the dialog travels with the upload.
				fileLivid.Comment = DlgCommit.Instance.Comment;
				Commit(fileLivid, isOverride);
				// The content read for the upload is released once the commit has run.
				fileLivid.ReleaseContent();
			}

			else	// parentId == 0, folder has not been committed yet
			{
				string error = StringResource.Instance.DOC_MANAGER_PARENT_FOLDER_NOT_COMMITED;
				MessageService.Instance.ShowError(error, fileLivid.Name);
			}
		}

		/// <summary>
		/// Sends one item to the library according to its SyncState, moving it to BothExistAndEqual
		/// when the server call reports success.
		/// </summary>
		public void Commit(FileListViewItemData fileLivid, bool isOverride)
		{
			// Try to get parent ID of the file livid
			LogManager.Instance.GetLogger().Debug(this, "Commit with comment: " + fileLivid.Comment);
			// The entity and its content are refreshed from disk right before the switch, so the
			// upload sends what the file holds now; a library-only document has no file to read.
			if(fileLivid.SyncState != SyncState.LibOnly)
			{
				fileLivid.UpdateEntity();
				fileLivid.ReadOutFileContentToEntity();
			}
			PEDoc peDoc = fileLivid.Entity;
			PEDocVersion version = fileLivid.DocVersionEntity;

			switch(fileLivid.SyncState)
			{				
				// A file missing from the library is added without asking.
				case SyncState.LocalOnly:
					LogManager.Instance.GetLogger().Debug(this, "Add document '" + fileLivid.FileInfo.Name + "' into library");
					if(LibServer.Instance.AddDocToLib(peDoc, version))
						fileLivid.SyncState = SyncState.BothExistAndEqual;
					break;

				case SyncState.LibOnly:
					// A library-only document is touched only in override mode, and then it is
					// marked deleted rather than removed; its SyncState stays LibOnly.
					if(isOverride)
					{
						if(MessageService.Instance.AskQuestion(CONFIRM_COMMIT_DELETE))
						{
							LogManager.Instance.GetLogger().Debug(this, "Delete document '" + fileLivid.Name + "' from library");
							peDoc.FolderPath = fileLivid.TreePath;
							LibServer.Instance.SetDocDeletedStatus(peDoc, version, true);					
						}
					}
					break;

				case SyncState.BothExistLocalLow:
					// The local file is older, so it is uploaded only in override mode and not
					// after an earlier "no to all".
					if(!isOverride || MessageService.Instance.IsNoToAll)
						break;

					if(MessageService.Instance.IsYesToAll || MessageService.Instance.AskQuestionYesNoToAll(CONFIRM_COMMIT_OVERRIDE))
					{								
						// The local copy becomes the version after the library's.
						peDoc.Version2 = version.Version2 = peDoc.Version2 + 1;
						// For example, a library Version2 of 3 makes both the document and the
						// version 4 before the update call.
						if(LibServer.Instance.UpdateDocToLib(peDoc, version))
							fileLivid.SyncState = SyncState.BothExistAndEqual;
					}

					break;

				// The local file is newer, so the update runs without a prompt.
				case SyncState.BothExistLocalHigh:
					LogManager.Instance.GetLogger().Debug(this, "Update document '" + fileLivid.FileInfo.Name + "' into library");
					if(LibServer.Instance.UpdateDocToLib(peDoc, version))
						fileLivid.SyncState = SyncState.BothExistAndEqual;

					break;

				case SyncState.BothExistAndEqual:
					LogManager.Instance.GetLogger().Debug(this, "Do nothing on '" + fileLivid.FileInfo.Name + "'");
					break;

				// Any state not listed above, such as one never set by SynchronizeDocuments, is
				// only logged.
				default :
					LogManager.Instance.GetLogger().Error(this, "Try to commit a uncompared document '" + fileLivid.FileInfo.Name + "' to library, aborted!");
					break;
			}
		}


		/// <summary>
		/// Returns null for a LocalOnly item or when the server call throws; the exception is only
		/// logged at debug level, so callers must handle null.
		/// </summary>
		public PEDocVersion[] RetrieveAllVersionInfo(FileListViewItemData fileLivid)
		{
			PEDocVersion[] versions = null;

			try
			{
				if(fileLivid.SyncState != SyncState.LocalOnly)
				{
					versions = LibServer.Instance.GetAllVersionDocInfo(fileLivid.Entity);
					LogManager.Instance.GetLogger().Debug(this, "Retireved {0} version files information", versions.Length);
				}				
			}
			catch(Exception e)
			{
				LogManager.Instance.GetLogger().Debug(this, e.Message + "\r\n" + e.StackTrace);				
			}			

			return versions;
		}

		/// <summary>
		/// Returns a new, empty PEDocVersion for a LocalOnly item or on failure, so the caller
		/// cannot tell either case apart from a blank version.
		/// </summary>
		public PEDocVersion RetrieveLatestDocDetail(FileListViewItemData fileLivid)
		{			
			PEDocVersion latestVersion = new PEDocVersion();

			try
			{
				if(fileLivid.SyncState != SyncState.LocalOnly)
					latestVersion = LibServer.Instance.GetDocDetail(fileLivid.Entity);

			}
			catch(Exception e)
			{
				LogManager.Instance.GetLogger().Debug(this, e.Message + "\r\n" + e.StackTrace);				
			}

			return latestVersion;
		}


		/// <summary>
		/// Unlike the two methods above, this does not check SyncState and always calls the server;
		/// on failure the empty version is returned.
		/// </summary>
		public PEDocVersion RetrieveDocDetailByVersion(FileListViewItemData fileLivid, int majorVersion, int minorVersion)
		{
			PEDocVersion docVersion = new PEDocVersion();
			PEDoc peDoc = fileLivid.Entity;			

			try
			{
				docVersion = LibServer.Instance.GetDocDetail(
					peDoc,
					majorVersion,
					minorVersion);
			}
			catch(Exception e)
			{
				LogManager.Instance.GetLogger().Debug(this,
					e.Message + Environment.NewLine + e.StackTrace);				
			}

			return docVersion;
		}


		/// <summary>
		/// Fetches a version from the library and writes it over the local file; 0.0 stands for the
		/// latest version. On a write failure the user sees an error and the item is left
		/// unchanged; any other failure is only logged.
		/// </summary>
		public void RetrieveDocumentAndOverride(FileListViewItemData fileLivid, int majorVersion, int minorVersion)
		{
			PEDoc peDoc = fileLivid.Entity;
			PEDocVersion docVersion = null;
			
			// This document only exists locally, nothing to retrieve from server
			if(fileLivid.SyncState == SyncState.LocalOnly)
				return;

			if(majorVersion < 0 || minorVersion < 0)
				MessageService.Instance.ShowError(StringResource.Instance.DOC_MANAGER_INVALID_DOC_VERSION, majorVersion + "." + minorVersion);	
						
			// Both parts zero select the latest version.
			bool isLatestVersion = majorVersion == 0 && minorVersion == 0;
			LogManager.Instance.GetLogger().Debug(this, 
				"Get document version " + majorVersion + minorVersion);
			
			try
			{				
				//Retrieve document
				if(isLatestVersion)
				{
					// Local document already latest, do not retreive
					if(fileLivid.SyncState == SyncState.BothExistAndEqual)
						return;

					docVersion = LibServer.Instance.GetDocDetail(peDoc);
				}
				else					
					docVersion = LibServer.Instance.GetDocDetail(
						peDoc,
						majorVersion,
						minorVersion);

				// Stored on the item before the write, so the item carries the fetched version.
				fileLivid.DocVersionEntity = docVersion;
				
				//Override old file
				try
				{
					fileLivid.WriteContentToFile();
				
				}
				catch(Exception e)
				{
					// A failed write is reported to the user and leaves the state as it was.
					MessageService.Instance.ShowError(e, "");
					return;
				}

				// Retireve the latest version
				if(isLatestVersion)
				{
					// After restoring the latest version, the entity is sent back to the library.
					LibServer.Instance.UpdateEntityToLib(fileLivid.Entity);

					// Version started with 1, not 0
					fileLivid.Version2 --;
					fileLivid.SyncState = SyncState.BothExistAndEqual;
				}
				else
				{
					// Version started with 1, not 0
					fileLivid.Version2 = minorVersion;
					// An older version now on disk counts as locally newer, so a later Commit
					// uploads it without a prompt.
					fileLivid.SyncState = SyncState.BothExistLocalHigh;
				}
			}
			
			catch(Exception e)
			{
				LogManager.Instance.GetLogger().Debug(this,				
					e.Message + Environment.NewLine + e.StackTrace);				
			}				
		}


		/// <summary>
		/// Marks a committed document deleted in the library. A LocalOnly item only gets a warning,
		/// and any exception is shown with the document's name.
		/// </summary>
		public void DeleteDoc(FileListViewItemData fileLivid)
		{
			try
			{
				fileLivid.Entity.FolderPath = fileLivid.TreePath;

				LogManager.Instance.GetLogger().Debug(this, 
					"Tree path of this document is " + fileLivid.TreePath);

				if(fileLivid.SyncState == SyncState.LocalOnly)
				{		
					string error = StringResource.Instance.DOC_MANAGER_DELETE_NOT_COMMITED_DOC;
					MessageService.Instance.ShowWarning(error, fileLivid.Name);
					return;
				}

				// Set deleted in data base
				bool isSucceeded = 
					LibServer.Instance.SetDocDeletedStatus(
					fileLivid.Entity,
					fileLivid.DocVersionEntity,
					true);

				// Set sync state, status bar will show update
				if(fileLivid.SyncState != SyncState.LibOnly)
				{
					// The local file still exists, so the item becomes LocalOnly; a LibOnly item
					// keeps its state.
					if(isSucceeded)
						fileLivid.SyncState = SyncState.LocalOnly;
				}
			}
			catch (Exception e)
			{	
				MessageService.Instance.ShowError(e, StringResource.Instance.DOC_MANAGER_DELETE_DOC_FAIL, fileLivid.Entity.Name);
			}
		}

		/// <summary>
		/// Clears the deleted mark so the document is listed again, using the recycle item's tree
		/// path as the folder path.
		/// </summary>
		public void RestoreDoc(RecycleListViewItemData recycleLivid)
		{
			try
			{
				recycleLivid.Entity.FolderPath = recycleLivid.TreePath;
				LibServer.Instance.SetDocDeletedStatus(recycleLivid.Entity, 
					recycleLivid.DocVersionEntity, false);
			}

			catch(Exception e)
			{
				MessageService.Instance.ShowError(e, 
					StringResource.Instance.DOC_MANAGER_RESTORE_DOC_FAIL, 
					recycleLivid.Entity == null ? "" : recycleLivid.Entity.Name);
			}
		}

		/// <summary>
		/// Removes the entity from the library, unlike DeleteDoc and RestoreDoc, which only toggle
		/// the deleted mark.
		/// </summary>
		public void PurgeDoc(RecycleListViewItemData recycleLivid)
		{
			try
			{
				LibServer.Instance.DeleteEntityFromLib(recycleLivid.Entity);
			}
			catch (Exception e)
			{
				MessageService.Instance.ShowError(e, 
					StringResource.Instance.DOC_MANAGER_PURGE_DOC_FAIL, 
					recycleLivid.Entity == null ? "" : recycleLivid.Entity.Name);
			}
		}
	}
}
