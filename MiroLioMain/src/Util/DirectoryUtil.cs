/*
 * Keeps the folder nodes of a project tree in step with the directories on disk.
 * SyncDirAndFolderNode walks the subdirectories of a path and matches each to a child node by
 * name, creating a LocalOnly node when none exists. It then recurses into that directory. Once the
 * loop is done, it removes child nodes whose directory was not seen, so the tree matches the disk
 * below the given node. When the filter preference is on, directories the filter matches are
 * skipped and lose their nodes.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.IO;
using Framework.Controls.Common;
using Framework.Core.Logger;
using Framework.Core.Properties;
using Framework.Core.Services;
using MiroLio.Main.Preferences;
using MiroLio.Main.ProjectTree;
using MiroLio.Main.Views;

namespace MiroLio.Main.Util
{
	/// <summary>
	/// Description of DirectoryUtil.
	/// </summary>
	public class DirectoryUtil
	{
		private static DirectoryUtil directoryUtil = null;
		/// <summary>
		/// Single shared instance, created on first access.
		/// </summary>
		public static DirectoryUtil Instance
		{
			get
			{
				if (directoryUtil == null)
					directoryUtil = new DirectoryUtil();
				return directoryUtil;
			}
		}
		
		public void SyncDirAndFolderNode( string dirPath, FolderNode rootNode, AbstractFilter filter )
		{
			// The filter switch is read from preferences on every call, including each recursive
			// one; the default comes from MCPreferencesFilter.
			object filterEnable = PropertyService.Instance.GetProperty( "Preferences.Filter.Enable", MCPreferencesFilter.DEFAULT_VALUE_FILTER_ENABLE );
            Hashtable checkExistTable = new Hashtable();
            // A missing directory leaves the node and its children untouched.
            if( !Directory.Exists( dirPath ) )
				return;
			string[] subDirs = Directory.GetDirectories( dirPath );
			// With no subdirectories, all child nodes are removed here and the loops below have
			// nothing to do.
			if( subDirs == null || subDirs.Length == 0 )
				rootNode.Folders.Clear();
			
			for( int i = 0; i < subDirs.Length; i++ )
			{
				// FileInfo over a directory path supplies the name and the creation and write
				// times used for a new node.
				FileInfo dirInfo = new FileInfo( subDirs[i] );
                string dirName = GetDirectoryName(subDirs[i]);
				// Looked up by directory name; a null result means the tree has no node for it
				// yet.
				FolderNode childNode = rootNode.Folders.Contains( dirName );

				#region Filter
				// A filtered directory is skipped before it is recorded, so an existing node for
				// it is removed by the cleanup loop below.
				if( bool.Parse( filterEnable.ToString() ) && filter.IsFiltered( dirName ) )
                    continue;
                #endregion
                
				#region GenerateNewFolderNode
				// if not in tree, then generate a new FolderNode
				if( childNode != null )
				{
					LogManager.Instance.GetLogger().Debug( this, "Synchronized folder '{0}'", subDirs[i]);
				}
				else {
					childNode = GenerateNewFolderNode( rootNode, dirInfo, dirName );
				}
                // Records each node that still has a directory, keyed by its hash code; the
                // cleanup loop checks the same key.
                checkExistTable.Add( childNode.GetHashCode(), childNode );
                #endregion

                // if a dir, then recursive call this method
                SyncDirAndFolderNode( subDirs[i], childNode, filter );
			}
            
			// Walks backwards so that removing a node does not shift the indices still to be
			// visited.
			for( int i = rootNode.Folders.Count - 1; i >= 0; i-- )
			{
                FolderNode childNode = rootNode.Folders[i];

				if( !checkExistTable.Contains( childNode.GetHashCode()) ) {
					rootNode.Folders.Remove( childNode );
					LogManager.Instance.GetLogger().Debug(this, "Remove tree node {0} sync with {1}", childNode.Text, dirPath);
				}
			}
		}
        #region SyncDirAndFolderNode private methods
        private string GetDirectoryName(string fullPath)
        {
            int length = fullPath.Length;
            // Returns the text after the last separator, for example "b" from "a\b" on Windows
            // (index 1, length 3, Substring(2, 1)). A path with no separator is returned whole.
            return fullPath.Substring( fullPath.LastIndexOf(Path.DirectorySeparatorChar) + 1, length - fullPath.LastIndexOf(Path.DirectorySeparatorChar) - 1);
        }

        private FolderNode GenerateNewFolderNode(FolderNode rootNode, FileInfo dirInfo, string dirName)
        {
            string folderPath = string.Empty;
			// Children of a project get "/" plus the directory name; deeper folders append to the
			// parent's path, for example "/docs" then "/docs/specs".
			if( rootNode is ProjectNode )
				folderPath = Views.Constants.PATH_SEPERATOR + dirInfo.Name;
			else
				folderPath = rootNode.UserData.ContextPath + Views.Constants.PATH_SEPERATOR + dirInfo.Name;

            FolderData data = new FolderData(dirName);
		    data.ContextPath = folderPath;
		    data.CreateTime = dirInfo.CreationTime;
		    data.UpdateTime = dirInfo.LastWriteTime;
		    FolderNode result = new FolderNode(data);
		    rootNode.Folders.Add(result);
		    result.ProjectNode = rootNode.ProjectNode;
        	// Marked LocalOnly because the node was created from a directory on disk.
        	result.SyncState = SyncState.LocalOnly;
            return result;
        }
        #endregion
    }
}
