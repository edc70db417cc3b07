/*
 * File helpers: classify text files by extension, read a file into lines or into key=value pairs
 * held in a list or a Hashtable, write key=value pairs, and move a file. Every method that has a
 * catch shows the exception in a MessageBox and returns null, or false for the write and move, so
 * callers must test the result rather than catch. The box blocks the calling thread until it is
 * dismissed. The key=value readers skip empty lines and lines starting with #.
 */
using System;

using System.IO;

using System.Text;
using System.Collections;
using System.Windows.Forms;

using Framework.Core.Logger;

namespace Framework.Core.Util
{
	/// <summary>
	/// Summary description for FileUtil.
	/// </summary>
	public class FileUtil
	{
		/// <summary>
		/// Entries are lower case with a leading dot. Equals compares ordinally and
		/// case-sensitively, so ".TXT" does not match.
		/// </summary>
		private static string[] TextFileExtensions= new string[]{
														  ".ans",
														  ".asm",
														  ".asp",
														  ".bat",
														  ".c",
														  ".cfg",
														  ".cgi",
														  ".cpp",
														  ".cs",
														  ".css",
														  ".csv",
														  ".h",
														  ".htm",
														  ".html",
														  ".hpp",
														  ".htt",
														  ".inf",
														  ".ini",
														  ".java",
														  ".jsp",
														  ".js",
														  ".log",
														  ".php",
														  ".php3",
														  ".pl",
														  ".reg",
														  ".shtml",
														  ".sqc",
														  ".sql",
														  ".txt",
														  ".tcl",
														  ".xml"
		};

		/// <summary>
		/// FileInfo.Extension includes the dot, for example ".cs" for "a.cs", and the file does not
		/// need to exist.
		/// </summary>
		public static bool IsTextFile(FileInfo info)
		{
			for (int i=0;i< TextFileExtensions.Length; i++)
			{
				if (TextFileExtensions[i].Equals( info.Extension))
				{
					return true;
				}
			}
			return false;
		}

		public static bool IsTextFile(string fileType)
		{
			for (int i=0;i< TextFileExtensions.Length; i++)
			{
				if (TextFileExtensions[i].Equals( fileType))
				{
					return true;
				}
			}
			return false;
		}


		public static string[] ReadTxtFile(string path)
		{
			// Encoding.Unicode is UTF-16 little-endian. There is no catch here, so open and read
			// errors reach the caller.
			StreamReader streamR = new StreamReader(path, Encoding.Unicode);
			ArrayList list = new ArrayList();

			string str="";
			while( (str = streamR.ReadLine()) != null )
			{
				list.Add(str);
			}
			streamR.Close();
			
			return (string[]) list.ToArray(typeof(string));
		}

		public static string[] ReadTxtFileToArray(string path)
		{
			StreamReader streamR = null ;
			string str="";
			string[] strArray = null ;
			try
			{
			streamR = new StreamReader( path, Encoding.GetEncoding("gb2312") );
			str  =  streamR.ReadToEnd();
			// Lines and tab-separated fields end up in one flat array, and a CR from CRLF stays on
			// each piece: "a\tb\r\nc" gives {"a", "b\r", "c"}.
			strArray = str.Split('\n', '\t');
			}
			catch(Exception e)
			{
				MessageBox.Show( e.ToString(), "Read File Error!");
				return null ;
			}
			finally
			{
				if(streamR != null)
					streamR.Close();
			}
			return strArray;

		}


		public static ArrayList ReadTxtFileTo2DArray(string path)
		{
			StreamReader streamR = null ;
			string str="";
			string[] strArray = null ;
			ArrayList list = new ArrayList();	
			try
			{
				streamR = new StreamReader(path, Encoding.GetEncoding("gb2312") );
				// str starts as an empty string so the loop is entered, and the null returned at
				// end of file ends it. Empty lines are ruled out before Substring(0,1), so that
				// call always has a character to read.
				while( str != null)
				{
					str = streamR.ReadLine();
					if ( ! ( str == null|| str== "")	
						&& !str.Substring(0,1).Equals("#")	)
					{
						// The line is split on every '=', so "k=v=w" keeps all three parts, and
						// lines with no '=' are dropped. Nothing is trimmed here.
						strArray = str.Split('=');
						if ( strArray.Length >= 2 )
							list.Add( strArray );
					}
				}		
			}
			catch(Exception e)
			{
				MessageBox.Show( e.ToString(), "Read File Error!");
				return null ;
			}
			finally
			{
				if(streamR != null)
					streamR.Close();
			}
			return list;
		}

		public static bool Write2DArrayToTxtFile(ArrayList list, string path)
		{
			StreamWriter streamW = null ;
			string str="";
			try
			{
				// Passing false overwrites any existing file. Only the first two elements of each
				// entry are written, so "k=v=w" read earlier comes back as "k=v". An element that
				// is not a string[] throws InvalidCastException, which is caught and returns
				// false.
				streamW = new StreamWriter(path, false, Encoding.GetEncoding("gb2312") );
				foreach( string[] strArray in list)
				{
					if ( strArray.Length >= 2 )
					{
						str = strArray[0] + "="+ strArray[1];
						streamW.WriteLine( str );
					}
				}		
			}
			catch(Exception e)
			{
				MessageBox.Show( e.ToString(), "Write File Error!");
				return false ;
			}
			finally
			{
				if(streamW != null)
					streamW.Close();
			}
			return true;
		}


		public static Hashtable ReadTxtFileToHashTable(string path, string textEncoding)
		{
			StreamReader streamR = null ;
			Hashtable hashTable =new Hashtable();
			string str="";
			str ="";	
			try
			{
				// An unknown encoding name makes GetEncoding throw, and the catch below turns that
				// into a message and null.
				streamR = new StreamReader(path, Encoding.GetEncoding(textEncoding) );
				while( str != null)
				{
					str = streamR.ReadLine();
					if ( ! ( str == null|| str== "")	
						&& !str.Substring(0,1).Equals("#")	)
					{
						// Both parts are trimmed and any parts after the second are dropped, so "k
						// = v=w" maps "k" to "v". A duplicate key makes Add throw, and the whole
						// read then returns null.
						string[] strArray = str.Split('=');
						if ( strArray.Length >= 2 )
							hashTable.Add(strArray[0].Trim(),strArray[1].Trim() );
					}
				}		
			}
			catch(Exception e)
			{
				MessageBox.Show( e.ToString(), "Read File Error!");
				return null ;
			}
			finally
			{
				if(streamR != null)
					streamR.Close();
			}
			return hashTable ;
		}


		public static bool MoveFileToRecycled(string path)
		{
			try
			{
				// File.Move treats the second argument as the new full file path, not as a folder
				// to move into. Any failure shows a message and returns false.
				File.Move(path,"C:\\Recycled") ;
			}
			catch(Exception e)
			{
				MessageBox.Show( e.ToString() );
				return false ;
			}

			return true ;
			
		}


	}
}
