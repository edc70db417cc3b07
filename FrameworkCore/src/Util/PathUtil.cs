/*
 * String helpers for file names and paths. The last dot is taken as the extension separator, but a
 * dot at index 0 is not, so ".profile" stays whole.
 */
using System;

using System.IO;

namespace Framework.Core.Util
{
	/// <summary>
	/// Summary description for PathUtil.
	/// </summary>
	public class PathUtil
	{
		public static string PATH_SEPERATOR ="\\" ;

		public PathUtil()
		{
		}

		//test.text -> {test} {.text}
		public static string[] SplitFileName( string fileName)
		{
			string[] strArray = new string[2] ;

			int lastDotIndex = fileName.LastIndexOf(".");
			// An index of -1 (no dot) or 0 (leading dot) keeps the whole name with an empty
			// extension. "a.tar.gz" gives {"a.tar", ".gz"}.
			if (lastDotIndex <=0 )
			{
				strArray[0] = fileName ;
				strArray[1] = string.Empty ;
			}
			else
			{
				strArray[0] = fileName.Substring( 0,  lastDotIndex);
				strArray[1] = fileName.Substring( lastDotIndex);
			}
			return strArray ;
		}

		public static string TrimExtension(string str)
		{
			int lastDotIndex = str.LastIndexOf(".");
			if (lastDotIndex <=0 )
			{
				return str;
			}
			else
			{
				return str.Substring( 0,  lastDotIndex);
			}
		}

		public static string GetLastDirName(string dirPath)
		{
			try
			{
				// Name is the last path segment, so "C:\data\logs" gives "logs". A path that
				// FileInfo rejects is returned unchanged.
				FileInfo fileInfo = new FileInfo(dirPath);
				if ( fileInfo != null)
					return fileInfo.Name;
			}
			catch(Exception e)
			{
				Console.Write(e);
				return dirPath;
			}
			
			
			return dirPath;
		}

	}
}
