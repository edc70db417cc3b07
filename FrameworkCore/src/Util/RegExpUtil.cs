using System;
using Framework.Core.Logger;

namespace Framework.Core.Util
{
	/// <summary>
	/// This class is designed for string operations.
	/// All methods should be implemented statically.
	/// </summary>
	public class RegExpUtil
	{
		/// <summary>
		/// Matches numbered placeholders such as "{0}".
		/// </summary>
		public const string PATTERN_MESSAGE_ARG = @"\{\d+\}";
		/// <summary>
		/// Matches named placeholders such as "{name}".
		/// </summary>
		public const string PATTERN_PROPERTY_ARG = @"\{[\w_]+\}";

		//here "\" will be care for exact meaning.
		public static string UnRegEx(string text)
		{
			string result = text;

			// The backslash comes first, so the backslashes added for later characters are not
			// escaped again: "a.b" becomes "a\.b".
			string needEscapeChars = @"\{}()[].*+?-|$^";

			for (int i=0; i <= needEscapeChars.Length - 1 ; i ++)
			{
				result = result.Replace( needEscapeChars.Substring(i, 1), "\\" + needEscapeChars.Substring(i, 1) );
			}
			return result;
		}

		public static string find(string source, string pattern)
		{
			return null;
		}
	}
}
