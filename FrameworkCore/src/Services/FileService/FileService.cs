namespace Framework.Core.Services.FileService
{
	
	using System;
	using System.IO;
	using System.Windows.Forms;


	public sealed class FileService
	{
		public static int FILE_NAME_TYPE_FULL = 1;
		public static int FILE_NAME_TYPE_WITHOUT_EXTENSION = 2;
		private static FileService fileService = null;
		private FileService()
		{
		
		}
		public static FileService Instance
		{
			get
			{
				if(fileService == null)
					fileService = new FileService();
				return fileService;
			}
		}
		/// <summary>
		/// Returns the names of files (including their paths) that match the 
		/// specified extensions in the directory specified by dir, and optionally, 
		/// 		subdirectories. 
		/// </summary>
		/// <param name="directory">directory path </param>
		/// <param name="extensions">file extention</param>
		/// <returns>file path</returns>
		public string[] GetFilesByExtensions(string directory,string[] extensions)
		{
		// An extension may be given as "mp3", ".mp3" or "*.mp3".
		System.Collections.ArrayList files = new System.Collections.ArrayList();
		foreach(string extension in extensions)
			files.AddRange(Directory.GetFiles(directory, "*." + extension.TrimStart('*', '.')));
		return (string[])files.ToArray(typeof(string));
		}

		/// <summary>
		/// Returns a directory path from given filepath.
		/// </summary>
		/// <param name="filepath">file path</param>
		/// <returns>directory</returns>
		public String GetDirectory(string path)
		{
			if(path==null || path=="") return null;
			
			// The platform's separator is looked for, as GetFileName splits on it; a path with
			// none, or one only at index 0, gives null.
			int lastSeperator = path.LastIndexOf(Path.DirectorySeparatorChar);
			if(lastSeperator <=0) return null;
			return path.Substring(0,lastSeperator);
		}
		/// <summary>
		/// Check a folder path, and auto create if not exist.
		/// </summary>
		/// <param name="path"></param>
		/// <returns></returns>
		public bool CheckFolder(string path)
		{
			try
			{
				// The folder is created with any missing parents.
				if(!Directory.Exists(path)) Directory.CreateDirectory(path);
               
				return true;
			}
			catch(Exception e)
			{	
				// Errors are reported in a message box, so calling this outside a UI thread blocks
				// on the dialog.
				MessageBox.Show(e.ToString());
				return false;
			}
		}
		/// <summary>
		/// Gets file name from a full path of specified case type.
		/// </summary>
		/// <param name="path">full file path</param>
		/// <param name="nameType">result name case type</param>
		/// <returns>result name</returns>
		public string GetFileName(string path,int nameType)
		{
			String[] strBuf = path.Split(Path.DirectorySeparatorChar);
			// nameType is FILE_NAME_TYPE_FULL or FILE_NAME_TYPE_WITHOUT_EXTENSION; any other value
			// gives String.Empty.
			if(nameType == FILE_NAME_TYPE_FULL) 
				return strBuf[strBuf.Length-1];
			else if(nameType == FILE_NAME_TYPE_WITHOUT_EXTENSION) 
				return strBuf[strBuf.Length-1].Split('.')[0];
			else
				return String.Empty;
		}
		/// <summary>
		/// Delete every file which is found in a directory.
		///  
		/// </summary>
		/// <param name="dir"> the search directory</param>
		/// <param name="extension"> the file extension to delelte</param>
		/// <returns>if the files are deleted successfully.</returns>

		public bool DeleteFileIn(string dir,string extension)
		{
			// A null pattern deletes every file in the folder; subfolders are not searched.
			if(extension == null) extension = "*.*";
			try
			{
				// Files before a failing one stay deleted, and the method then reports false.
				string[] strFiles = Directory.GetFiles(dir,extension);
				foreach(string str in strFiles)  File.Delete(str);

			}
			catch(Exception e)
			{	
				MessageBox.Show(e.ToString());
				return false;
			}
			return true;
		}
	}
}
