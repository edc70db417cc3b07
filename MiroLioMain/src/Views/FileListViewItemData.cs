/*
 * Links one file in the file list to its library entity peDoc and a version record peDocVersion.
 * Setting SyncState raises SyncStateChanged, and the handler subscribed in the constructor
 * recolors the row and reloads the version numbers, deletion flag and text/binary kind from peDoc.
 * UpdateEntity fills peDoc and peDocVersion from the local file, and ReadOutFileContentToEntity
 * then loads the file's bytes or text into peDocVersion. WriteContentToFile goes the other way,
 * from peDocVersion to the path from GetFilePath.
 */
using System;
using System.IO;
using System.Text;
using System.Windows.Forms;
using Framework.Core.Logger;
using Framework.Core.Util;
using Framework.Data;
using MiroLio.Main.ProjectTree;
using MiroLio.Main.Server;

namespace MiroLio.Main.Views
{
	/// <summary>
	/// Summary description for FileListViewItemData.
	/// </summary>
	public class FileListViewItemData : BaseListViewItemData, IComparable
	{
		/// <summary>
		/// Reading and writing both use this code page, so text goes back to disk in the same
		/// encoding it was read with.
		/// </summary>
		private readonly Encoding textFileEncoding = Encoding.GetEncoding("gb2312");
		private FileInfo fileInfo = null;
		private string comment = null;
		
		int version1 = 1;
		int version2 = 1;
		bool isDeleted = false;
		bool isTextFile = true;
		SyncState syncState = SyncState.LocalOnly;
		
		public event EventHandler SyncStateChanged;
				
		/// <summary>
		/// name and fileInfo are set only when the path exists, so a missing file leaves fileInfo
		/// null. Subscribing the handler here means SyncStateChanged is never null when the
		/// SyncState setter raises it.
		/// </summary>
		public FileListViewItemData(string filePath)
		{
			if (File.Exists(filePath))
			{
				fileInfo = new FileInfo(filePath);
				name = fileInfo.Name;
			}
			
			SyncStateChanged += new EventHandler(OnSyncStateChanged);
		}
		
		public FileInfo	FileInfo
		{
			get { return fileInfo; }
		}
		
		public string Comment
		{
			get { return comment; }
			set { comment = value; }
		}
		
		public int	Version1
		{
			get { return version1; }
			set { version1 = value; }
		}
		public int	Version2
		{
			get { return version2; }
			set { version2 = value; }
		}
		
		public bool	IsDeleted
		{
			get { return isDeleted; }
			set { isDeleted = value; }
		}
		
		public bool	IsTextFile
		{
			get { return isTextFile; }
			set { isTextFile = value; }
		}
		
		/// <summary>
		/// Undoes the increment made in OnSyncStateChanged. With peDoc at 1.3 and state
		/// BothExistLocalHigh, Version2 holds 4 and this returns "1.3". Local-only files show
		/// "0.0"; every other state shows the stored pair.
		/// </summary>
		public string GetVersion()
		{
			if (syncState == SyncState.BothExistLocalHigh)
			{
				return Version1 + "." + (Version2 - 1);
			}
			else if (syncState == SyncState.LocalOnly)
			{
				return "0.0";
			}
			else
			{
				return Version1 + "." + Version2;
			}
		}
		
		
		public SyncState SyncState
		{
			get { return syncState; }
			// The event is raised on every assignment, even an unchanged value, so each set
			// recolors the row and reloads the versions from peDoc.
			set { 
				syncState = value; 
				SyncStateChanged(this, new EventArgs());
			}
		}
		
		private void OnSyncStateChanged(object sender, EventArgs e)
		{
			SetDisplayItemData(SyncState);
			
			Version1 = peDoc.Version1;
			Version2 = peDoc.Version2;
			// A local copy newer than the library takes the next minor version, which UpdateEntity
			// then writes into peDoc and peDocVersion.
			if (SyncState == SyncState.BothExistLocalHigh)
			{
				Version2 += 1;
			}
			isDeleted = peDoc.IsDeleted;
			
			// A local-only file is judged by its own contents; any other state is judged by
			// peDoc.Type.
			if (syncState == SyncState.LocalOnly) 
				isTextFile = FileUtil.IsTextFile(fileInfo);
			else
				isTextFile = FileUtil.IsTextFile(peDoc.Type);
		}
		
		/// <summary>
		/// Does nothing until a row is attached to ListViewItem. A state not listed keeps the
		/// current color.
		/// </summary>
		private void SetDisplayItemData(SyncState syncState)
		{
			if (ListViewItem == null) return;
			switch (syncState)
			{
				case SyncState.LocalOnly:
					
					ListViewItem.BackColor = Constants.COLOR_LOCAL_ONLY; break;
				case SyncState.LibOnly:
					ListViewItem.BackColor = Constants.COLOR_LIB_ONLY; break;
				case SyncState.BothExistAndEqual:
					ListViewItem.BackColor = Constants.COLOR_BOTH_EXIST_EQUAL; break;
				case SyncState.BothExistLocalLow:
					ListViewItem.BackColor = Constants.COLOR_LOCAL_LOW_VERSION; break;
				case SyncState.BothExistLocalHigh:
					ListViewItem.BackColor = Constants.COLOR_LOCAL_HIGH_VERSION; break;
				default:
					break;
			}
		}
		
		/// <summary>
		/// Creates peDocVersion on first use, which ReadOutFileContentToEntity needs. SplitFileName
		/// gives the name as element 0 and the type as element 1, and GetFilePath later joins them
		/// with no separator.
		/// </summary>
		public override void UpdateEntity()
		{
			base.UpdateEntity();
			string[] splits = PathUtil.SplitFileName(fileInfo.Name);
			peDoc.Name 					= splits[0];
			peDoc.Type					= splits[1];
			peDoc.ParentId				= folderID;
			peDoc.ProjectId				= projectID;
			peDoc.Author				= "sample.user";
			peDoc.Length				= fileInfo.Length;
			peDoc.IsDeleted				= false;
			peDoc.Version1				= Version1;
			peDoc.Version2				= Version2;
			peDoc.CreateTime			= fileInfo.CreationTime;
			peDoc.UpdateTime			= fileInfo.LastWriteTime;
			peDoc.RecycleTime			= DateTime.Now;

			if (peDocVersion == null) peDocVersion = new PEDocVersion();
			peDocVersion.Name			= peDoc.Name;
			peDocVersion.Type			= peDoc.Type;
			peDocVersion.ParentID		= peDoc.ParentId;
			peDocVersion.Author			= peDoc.Author;
			peDocVersion.Length			= peDoc.Length;
			peDocVersion.CreateTime		= DateTime.Now;
			peDocVersion.Comment		= comment;
			peDocVersion.Version1		= peDoc.Version1;
			peDocVersion.Version2		= peDoc.Version2;
		}
		
		/// <summary>
		/// Text passes through SqlValueFilter into ContentTxt. A binary file is read whole, using
		/// the length from fileInfo; Convert.ToInt32 throws OverflowException above int.MaxValue
		/// bytes. Errors are logged and rethrown, and finally closes whichever reader was opened.
		/// </summary>
		public void ReadOutFileContentToEntity()
		{
			if (peDocVersion == null) return;
			StreamReader txtReader = null;
			BinaryReader binReader = null;
			try
			{
				if (isTextFile)
				{
					LogManager.Instance.GetLogger().Debug(this, "Read out text file to entity");
					txtReader = new StreamReader(GetFilePath(), textFileEncoding);
					peDocVersion.ContentTxt = SqlValueFilter.Instance.Filter(txtReader.ReadToEnd());
				}
				else
				{
					LogManager.Instance.GetLogger().Debug(this, "Read out binary file to entity");
					binReader = new BinaryReader(new FileStream(GetFilePath(), FileMode.Open, FileAccess.Read));
					peDocVersion.ContentBin = binReader.ReadBytes(Convert.ToInt32(fileInfo.Length));
				}
			}
			catch 	(Exception e)
			{
				LogManager.Instance.GetLogger().Error(this, e);
				throw e;
			}
			finally
			{
				if (txtReader != null) txtReader.Close();
				if (binReader != null) binReader.Close();
			}	
		}
		
		/// <summary>
		/// A null text, or a null or empty byte array, raises IOException before any file is
		/// opened. FileMode.Create replaces an existing file.
		/// </summary>
		public void WriteContentToFile()
		{
			StreamWriter 	streamWriter 	= null;
			BinaryWriter 	binaryWriter	= null;		

			try
			{
				if (isTextFile)
				{
					LogManager.Instance.GetLogger().Debug(this, "Write text to file " + GetFilePath());
					string txtContent = peDocVersion.ContentTxt;
					if (txtContent == null)
					{
						throw new IOException("No content retrieved from library");
					}
					streamWriter = new StreamWriter(new FileStream(this.GetFilePath(), FileMode.Create, FileAccess.Write), textFileEncoding);
					
					if (streamWriter.BaseStream.CanWrite == false)
					{
						throw new WriterContentToFileException("Can not write file to "+this.GetFilePath()+" for some reasons");
					}
					streamWriter.Write(txtContent);
				}
				else
				{
					LogManager.Instance.GetLogger().Debug(this, "Write binary to file " + GetFilePath());
					if (peDocVersion.ContentBin == null || peDocVersion.ContentBin.Length <= 0)
					{
						throw new IOException("No content retrieved from library");
					}
					binaryWriter = new BinaryWriter(new FileStream(GetFilePath(), FileMode.Create, FileAccess.Write));
					binaryWriter.Write(peDocVersion.ContentBin);
				}
			}
			catch (Exception e)
			{
				LogManager.Instance.GetLogger().Error(this, e);
				throw e;
			}
			finally
			{
				if (streamWriter != null) streamWriter.Close();
				if (binaryWriter != null) binaryWriter.Close();
			}
			
			// The item now has its local file, a library-only one too, and the library entity
			// takes the new local write time, so the two copies compare as in step afterwards.
			fileInfo = new FileInfo(GetFilePath());
			this.Entity.UpdateTime = fileInfo.LastWriteTime;
		}

		
		public string GetFilePath()
		{
			// A library-only document has no local file, so its path is built in the directory of
			// the current folder node.
			if (SyncState == SyncState.LibOnly)
			{
				ProjectTreeView ptv = (ProjectTreeView)Framework.Core.GUI.Workbench.Instance.GetPad(typeof(ProjectTreeView));
				string projParentPath = ptv.CurrentFolder.GetDirPath();
				return projParentPath + System.IO.Path.DirectorySeparatorChar + peDoc.Name + peDoc.Type;
			}
			else
			{
				return fileInfo.DirectoryName + System.IO.Path.DirectorySeparatorChar + fileInfo.Name;
			}
		}
		
		/// <summary>
		/// After this, ReadOutFileContentToEntity does nothing until UpdateEntity creates a new
		/// record.
		/// </summary>
		public void ReleaseContent()
		{
			peDocVersion = null;
		}

		public override string ToString()
		{
			return name;
		}

		#region  IComparable 成员

		/// <summary>
		/// The cast is unchecked, so another type throws InvalidCastException. The collection's
		/// Sort orders items by name through this method.
		/// </summary>
		public int CompareTo(object obj)
		{
			FileListViewItemData fi = (FileListViewItemData)obj;
			return name.CompareTo(fi.name);
		}

		#endregion
	}
}
