/*
 * Tree node for one project folder, which links a local directory with its library entity and
 * shows how the two compare. Child folders are kept in a FolderNodeCollection whose add, remove
 * and clear events are mirrored into the tree's Nodes. Setting SyncState recolors the node and
 * prefixes its text with a direction marker. RefreshNode syncs the local directory into the tree,
 * then SyncLocalAndLibFolder compares with the library, sorts and redraws the children, and calls
 * ActivateItem. ActivateItem reloads documents through RefreshDocs when they are stale and hands
 * the resulting file list to the FileListView pad. Paths are built from the node's ancestors and
 * from the project node's context path.
 */
using System;
using System.IO;
using System.Windows.Forms;

using MiroLio.Main.Resource;
using MiroLio.Main.Server;
using MiroLio.Main.Util;
using MiroLio.Main.Views;

using Framework.Controls.ExTreeView;
using Framework.Core.GUI;
using Framework.Core.Logger;
using Framework.Core.Parser;
using Framework.Core.Services;
using Framework.Core.Services.MessageService;
using Framework.Core.Services.Resources;
using Framework.Core.Util;

namespace MiroLio.Main.ProjectTree
{
	/// <summary>
	/// Summary description for FolderNode.
	/// </summary>
	public class FolderNode : Framework.Controls.ExTreeView.FolderNode, IComparable
	{
		/// <summary>
		/// Rebuilt in place by RetrieveFileLivids and handed by reference to FileListView, so
		/// clearing it also empties the list view's data.
		/// </summary>
		protected FileLividCollection fileLivids = null;
		protected ProjectNode projectNode = null;
		protected FolderNodeCollection	folders = new FolderNodeCollection();
		protected SyncState syncState;
		/// <summary>
		/// While false, ActivateItem logs a message and leaves the file list unchanged.
		/// </summary>
		protected bool isMapped = true;

		/// <summary>
		/// Cleared by SyncLocalAndLibFolder and set by RefreshDocs; ActivateItem reloads documents
		/// only while this is false.
		/// </summary>
		protected bool isDocSynchronized = false;
		protected string dirPath = null;
		/// <summary>
		/// Cached only for a root node; child tree paths are built again on every GetTreePath call.
		/// </summary>
		protected string treePath = null;

		#region Constructor
		public FolderNode( FolderData nodeInformation ) 
			: base(nodeInformation)
		{	
			this.fileLivids = new FileLividCollection();

			// These handlers mirror collection changes into Nodes, and they are attached only to
			// the collection created by the field initializer.
			this.folders.FolderNodeAdded += new TreeViewEventHandler(folders_FolderNodeAdded);
			this.folders.FolderClear	+= new EventHandler(folders_FolderClear);
			this.folders.FolderRemoved	+= new TreeViewEventHandler(folders_FolderRemoved);
		}
		#endregion

		#region Folders Event Handling
		private void folders_FolderRemoved( object sender, TreeViewEventArgs e )
		{
			this.Nodes.Remove( e.Node );
		}

		private void folders_FolderNodeAdded( object sender, TreeViewEventArgs e )
		{
			this.Nodes.Add( e.Node );
		}

		private void folders_FolderClear(object sender, EventArgs e)
		{
			this.Nodes.Clear();
		}

		#endregion
		#region Proeprties
		public FolderData UserData
		{
			get
			{
				// The hard cast throws if the base UserData was set to something other than a
				// FolderData.
				return ( FolderData ) base.UserData;
			}

			set
			{
				base.UserData = value;
			}
		}

		public FileLividCollection FileLivids
		{
			get
			{
				return this.fileLivids;
			}

			set
			{
				this.fileLivids = value;
			}
		}

		public ProjectNode ProjectNode
		{
			get
			{
				return this.projectNode;
			}

			set
			{
				this.projectNode = value;
			}
		}

		public FolderNodeCollection Folders
		{
			get
			{
				return this.folders;
			}

			// A collection assigned here has none of the event handlers from the constructor, so
			// changes to it are not mirrored into Nodes.
			set
			{
				this.folders = value;
			}
		}

		public FolderNode Parent
		{
			get
			{
				// Hides the base Parent; the cast throws InvalidCastException when the parent tree
				// node is not one of these FolderNodes.
				return	(FolderNode)	base.Parent;
			}
		}

		public bool IsMapped
		{
			get
			{
				return this.isMapped;
			}

			set
			{
				this.isMapped = value;
			}
		}

		public bool IsDocSynchronized
		{
			get
			{
				return this.isDocSynchronized;
			}

			set
			{
				this.isDocSynchronized = value;
			}
		}

		public SyncState SyncState
		{
			get
			{
				return this.syncState;
			}

			set
			{
				// The field is set before the switch, so the UpdateEntity call below already sees
				// the new state.
				this.syncState = value;

				// Update process open or upload.
				switch( this.syncState ) 
				{
					case SyncState.LocalOnly:
						this.BackColor = Constants.COLOR_LOCAL_ONLY;

						// Add a '>' to indicate the forward up-loading
						this.AddHead(">");
						// UpdateEntity throws when this node has no parent folder node or no
						// project node, so setting LocalOnly on such a node fails here after the
						// color and marker have changed.
						this.UserData.UpdateEntity();

						break;

					case SyncState.LibOnly:
						this.BackColor = Constants.COLOR_LIB_ONLY;

						// Add a '<' to indicate the backward open
						this.AddHead("<");

						break;
						
					case SyncState.BothExistAndEqual:
						this.BackColor = Constants.COLOR_BOTH_EXIST_EQUAL;

						// Passing an empty head removes any '>' or '<' marker and adds nothing.
						this.AddHead("");

						break;

					case SyncState.BothExistButNotEqual:
						// Only the color changes here; any marker left by an earlier state stays
						// in the text.
						this.BackColor = Constants.COLOR_BOTH_EXIST_NOT_EQUAL;
						
						break;

					default:

						break;
				}
			}
		}

		#endregion

		/// <summary>
		/// If old head exist, trim it  first, and add new head.
		/// </summary>
		/// <param name="head"></param>
		private void AddHead( string head )
		{
			// Both markers are trimmed, so whichever one the previous state added is cleared
			// before the new head is prepended.
			this.Text = StringUtil.TrimHead( this.Text, ">" );
			this.Text = StringUtil.TrimHead( this.Text, "<" );

			this.Text = head + this.Text;
		}

		#region Override Methods
		/// <summary>
		/// Only runs the sync when the folder data has a non-empty ContextPath; either way the node
		/// is expanded at the end.
		/// </summary>
		public virtual void RefreshNode()
		{
			FolderData			fnData = this.UserData;

			if( fnData.ContextPath != null && fnData.ContextPath != string.Empty )
			{
				// GetDirPath reads the project node's ContextPath, so projectNode must already be
				// set for a non-project folder.
				LogManager.Instance.GetLogger().Debug( this, "Local client path for this folder is {0}", GetDirPath() );

				// Restore client directory
				DirectoryUtil.Instance.SyncDirAndFolderNode( this.GetDirPath(), this, ( this.TreeView as ProjectTreeView ).Filter );

				// This layout suspension is undone only in OnThreadComplete.
				this.TreeView.SuspendLayout();

				// Sync local and server folders.
				this.SyncLocalAndLibFolder();
			}
			else
			{
				LogManager.Instance.GetLogger().Error( this, "No context path specified!" );
				MessageService.Instance.ShowError( StringResource.Instance.TREE_FOLDER_NODE_NO_CONTEXT_PATH );
			}

			this.Expand();
		}

		/// <summary>
		/// Synchronize the folders and documents with local client project path.
		/// </summary>
		public void SyncLocalAndLibFolder()
		{
			// MessageParser is a shared instance, so Init must come before ReplaceWith, and
			// nothing else may re-init it in between.
			string template = StringResource.Instance.TREE_SYNC_FOLDER_STATUS_ON_BAR;
			MessageParser.Instance.Init( template ); 
			Framework.Core.Services.StatusService.DefaultStatusService.Instance.ProgressMonitor.BeginTask( 
				MessageParser.Instance.ReplaceWith(UserData.Name),
				this.Folders.Count );
				
			
			// Only folders with a library ID (non-zero) are marked BothExistAndEqual here before
			// the comparison runs.
			if( this.UserData.ID != 0 )
				this.SyncState = SyncState.BothExistAndEqual;

			// The comparison runs before RedrawContent so the redraw sees the folder list as the
			// comparison left it.
			TreeManager.Instance.CompareTreeAndLib( this );

			this.RedrawContent();

			// Forces the ActivateItem call below to reload documents through RefreshDocs.
			this.IsDocSynchronized = false;

			this.ActivateItem();

			// Closes the progress task started above; an exception between them would leave the
			// task unfinished.
			Framework.Core.Services.StatusService.DefaultStatusService.Instance.ProgressMonitor.Done();
			
		}

		/// <summary>
		/// Synchronize list in FileList with documents in database.
		/// </summary>
		public override void ActivateItem()
		{
			// Unmapped folders never touch the file list pad.
			if( this.isMapped )
			{
				FileListView flView = 
					(FileListView) Workbench.Instance.GetPad( typeof(FileListView) );

				if( !this.IsDocSynchronized )
				{
					this.RefreshDocs();
				}

				// The list view gets the node and the freshly filled collection before it redraws,
				// so the redraw shows this folder's files.
				flView.FolderNode	= this;
				flView.FileLivids = this.fileLivids;
				flView.RedrawContent();
			}
			else
			{
				LogManager.Instance.GetLogger().Debug( this, "isMapped flag has been false" );
			}
		}

		#endregion

		#region Main functions

		/// <summary>
		/// Synchronize list in FileList with documents in database.
		/// </summary>
		public void RefreshDocs()
		{
			// RetrieveFileLivids returns the collection even when the directory doesn't exist,
			// leaving it empty, so this branch then runs with no local files.
			if( this.RetrieveFileLivids() != null )
			{
				// Brings the entity up to date first; this throws if the node has no parent folder
				// node or no project node.
				PEFolder folderEntity = (PEFolder) this.UserData.UpdateEntity();

				// Pick up documents
				folderEntity.Docs = null;
				
				// docs.Length is read directly, so a null returned from the Docs getter would
				// throw here.
				PEDoc[] docs = folderEntity.Docs;
				LogManager.Instance.GetLogger().Debug( this, 
					"{0} document entities got when refresh node: '{1}'(ID = {2})",
					docs.Length, folderEntity.Name, folderEntity.ID );

				DocumentManager.Instance.SynchronizeDocuments( this.fileLivids, docs );

				// Marks the documents as loaded, so the next ActivateItem skips the reload.
				this.IsDocSynchronized = true;
			}
			else
			{
				MessageService.Instance.ShowWarning( StringResource.Instance.TREE_REFRESH_NO_FILES_FOUND,
					this.GetDirPath(), this.GetType().FullName );
			}
		}

		public virtual FileLividCollection RetrieveFileLivids()
		{
			// Clears the same instance that FileListView may already hold, rather than replacing
			// it.
			this.fileLivids.Clear();	// Clear the old FileLivids container

			// This local variable shadows the treePath field; the value is the same for every item
			// in this folder.
			string treePath = this.GetTreePath();	// Unique key for this FileLividCollection

			if( Directory.Exists( this.GetDirPath() ) )
			{
				LogManager.Instance.GetLogger().Debug( this, 
					"Search files in client directory {0}", this.GetDirPath() );
				// Each entry includes the directory path passed in, and subdirectories are not
				// listed.
				string[] localFileNames = Directory.GetFiles( this.GetDirPath() );
				
				if( localFileNames == null )
					return null;

				for(	int i=0;	i < localFileNames.Length;	i++)
				{
					FileListViewItemData fiNew = new FileListViewItemData( localFileNames[i] );
					// projectNode must be set, and must have UserData, or this throws inside the
					// loop.
					fiNew.ProjectId = this.projectNode.UserData.ID;
					fiNew.TreePath = treePath;
					
					fileLivids.Add( fiNew );
				}
			}
		
			return this.fileLivids;
		}

		/// <summary>
		/// Shows which worker finished, using the async state, and resumes the layout that
		/// RefreshNode suspended; any exception is written to the console and shown in a message
		/// box.
		/// </summary>
		private void OnThreadComplete( IAsyncResult asyncResult )
		{
			try
			{
				MessageBox.Show( "Worker thread " + asyncResult.AsyncState + " returned" );

				this.TreeView.ResumeLayout();
			
				if( this.mi != null )
				{
				}
			}
			catch( Exception e )
			{
				System.Console.Write(e);
				MessageBox.Show(e.Message + e.StackTrace);
			}
		}

		#endregion
		#region Redraw functions
		/// <summary>
		/// Sorts the child folders by name through CompareTo, then rebuilds Nodes in that order and
		/// recurses into each child; a node with no child folders keeps its Nodes as they are.
		/// </summary>
		private void RedrawContent() 
		{
			if( this.Folders.Count > 0 )
			{
				this.Folders.Sort();

				this.Nodes.Clear();

				for( int i=0; i < this.Folders.Count; i++ )
				{
					// Adding straight to Nodes bypasses the collection's FolderNodeAdded event, so
					// nodes are not added twice.
					this.Nodes.Add(this.Folders[i]);
					this.Folders[i].RedrawContent();
				}
			}
		}
		#endregion

		#region Get paths and statistics

		private MethodInvoker mi = null;

		/// <summary>
		/// Recurses up to the root and joins names with PATH_SEPERATOR; with separator S, root
		/// "Proj" and child "src" give S+"Proj"+S+"src".
		/// </summary>
		public string GetTreePath()
		{
			if( this.Parent == null )
			{
				if( this.treePath == null  )
					this.treePath = Constants.PATH_SEPERATOR + ((FolderData)userData).Name;

				return this.treePath;
			}
			else 
				return this.Parent.GetTreePath() + Constants.PATH_SEPERATOR + ((FolderData)userData).Name;
		}

		/// <summary>
		/// For a child folder, a project ContextPath "C:/w" and folder ContextPath "src" give
		/// "C:/w"+S+"src", where S is PATH_SEPERATOR.
		/// </summary>
		public string GetDirPath()
		{
			// Built on every call, so it follows a new working folder of the project; a project
			// node sets dirPath to its working folder itself.
			if( !(this is ProjectNode) )
				dirPath = this.projectNode.UserData.ContextPath + Constants.PATH_SEPERATOR + this.UserData.ContextPath;
			return dirPath;
		}

		/// <summary>
		/// Counts only direct child folders, and includes every state other than LocalOnly, the
		/// default unset value among them.
		/// </summary>
		public int FoldersInLibCount()
		{
			int count = 0;
			for( int i=0; i < this.folders.Count; i++ )
			{
				if( folders[i].SyncState != SyncState.LocalOnly )
					count++;
			}

			return count;
		}

		#endregion

		#region IComparable Members
		/// <summary>
		/// For standard folder sorting.
		/// </summary>
		/// <param name="obj"></param>
		/// <returns></returns>
		public int CompareTo(object obj)
		{
			// The hard cast throws for objects that are not FolderNodes; names are compared with
			// string.CompareTo, which follows the current culture.
			FolderNode compNode = (FolderNode) obj;
			return this.UserData.Name.CompareTo(compNode.UserData.Name);
		}
		#endregion
	}
}
