using System;
using System.Collections;
using System.Text.RegularExpressions;

namespace Framework.Core.Util
{
	
	public class StringUtil
	{
		public const string TEXT_NEW_LINE = "\r\n";

		/// <summary>
		/// Replace the first occurence in the str
		/// </summary>
		/// <param name="str">The source</param>
		/// <param name="oldValue">The value to be replaced</param>
		/// <param name="newValue">The new value</param>
		/// <returns></returns>
		public static string ReplaceFirst(string str, string oldValue, string newValue) 
		{
			if (str == null)
				return string.Empty;
			
			// The length check avoids a search that cannot match. When oldValue equals newValue,
			// the string is returned unchanged.
			if (oldValue == newValue || str.Length < oldValue.Length)
				return str;

			int index = str.IndexOf(oldValue);
			if (index < 0)
				return str;

			// Only the first hit is replaced. For example, ("a-b-c", "-", "+") gives "a+b-c".
			str = str.Substring(0, index) + newValue 
				+ str.Substring(index + oldValue.Length);

			return str;
		}

		/// <summary>
		/// Replace all the occurence in the str
		/// </summary>
		/// <param name="str"></param>
		/// <param name="oldValue"></param>
		/// <param name="newValues"></param>
		/// <returns></returns>
		public static string ReplaceAll(string str, string oldValue, string[] newValues) 
		{
			// Each value fills the next remaining occurrence, so ("? and ?", "?", {"x","y"}) gives
			// "x and y". Each pass searches from the start, so a value containing oldValue is
			// found again. Values beyond the number of occurrences are ignored.
			for (int i = 0; i < newValues.Length; i++)
				str = ReplaceFirst(str, oldValue, newValues[i]);
			return str;
		}

		public static string TrimHead(string str, string head)
		{
			if (str.StartsWith(head))
				return str.Substring(head.Length, str.Length - head.Length);
			else
				return str;
		}

		/// <summary>
		/// With no separator, LastIndexOf gives -1 and the whole string comes back. For example,
		/// ("a.b.c", '.') gives "c".
		/// </summary>
		public static string GetTail(string str, char seperator)
		{
			int i = str.LastIndexOf(seperator);
			return str.Substring(i+1, str.Length - i - 1);
		}
		
		/// <summary>
		/// Removes length characters from the end: ("hello", 2) gives "hel". A length at or beyond
		/// the string length gives "". Null and empty strings are returned as they are.
		/// </summary>
		public static string CutTail(string str, int length)
		{
			if (str == null || str.Length == 0)
				return str;
			if (str.Length >= length)
				return str.Substring(0, str.Length - length);
			return "";
		}

	
		public static string[] SplitLine(string text)
		{			
			return SplitString(text, Environment.NewLine.ToString());
		}

		public static string[] SplitString(string text, string seperator)
		{
			ArrayList strList = new ArrayList();
			int tail = 0;
			// A trailing separator adds no empty last entry. Consecutive separators do add empty
			// entries. Empty text gives an empty array.
			for (int i = 0; i < text.Length; i+= seperator.Length)
			{
				tail = i;
				i = text.IndexOf(seperator, i);
				if (i < 0) //If it is the last line
				{
					strList.Add(text.Substring(tail, text.Length - tail));
					break;
				}
				strList.Add(text.Substring(tail, i-tail));
			}
			string[] results = new string[strList.Count];
			for (int i = 0; i < results.Length; i++)
				results[i] = (string)strList[i];
			return results;
		}

		public static int GetMaxLength(string[] lines, bool isByteLength)
		{
			if (lines == null)
				return 0;
			int maxLength = 0;
			int lineLength = 0;
			for (int i = 0; i < lines.Length; i++) 
			{	
				if(isByteLength) //line length in char
					lineLength = lines[i].ToCharArray().Length;
				else             //line length in chars
					lineLength = lines[i].Length;
				if (maxLength < lineLength)
					maxLength = lineLength;
			}
			return maxLength;		
		}

		/// <summary>
		/// Replace: (&X)
		/// Used for remove ShotCut key from Menu caption.
		/// </summary>
		public static string TrimShotCutKey(string str)
		{
			// Matches "(&" plus any one character and ")". For example, "Open(&O)" gives "Open",
			// and every such group is removed.
			string regStr = @"\(\&.\)"; //Use the @ string to avoid the '\\'
			Regex reg = new Regex(regStr);
			if ( reg.IsMatch(str))
				return reg.Replace(str, string.Empty);
			else
				return str;
		}
	}
}
