/*
 * Fills numbered placeholders such as "{0}" in the text given to Init with the arguments passed to
 * ReplaceWith, matched by position. The single shared instance keeps its text and matches between
 * calls, so Init must come first.
 */
using System;
using System.Text;
using System.Text.RegularExpressions;

namespace Framework.Core.Parser
{
	public class MessageParser : StringParser
	{
		static MessageParser messageParser = null;

		public static MessageParser Instance
		{
			get
			{
				if(messageParser==null)
					messageParser = new MessageParser();
				return messageParser;
			}
		}
		private MessageParser()
		{
			regex = new Regex(@"\{\d+\}", RegexOptions.Singleline | RegexOptions.Compiled);
		}

		/// <summary>
		/// Each match is replaced wherever it occurs. An index past the last argument leaves its
		/// placeholder, so "{2}" with two values stays as typed.
		/// </summary>
		public string ReplaceWith(params object [] values)
		{
			
			if(!HaveMatches()) return text;

			textSB = new StringBuilder(text);
		
			

			foreach (Match match in matchs)
			{
				string viariable = match.ToString();
				
				int valueIndex = GetNumber(viariable);

				if(valueIndex < values.Length)
					textSB.Replace(viariable , values[valueIndex].ToString());
				
			}
			
			
			return textSB.ToString();
		}

		/// <summary>
		/// "{1}" => 1 
		/// </summary>
		/// <param name="viarable"></param>
		/// <returns></returns>
		private int GetNumber(string viarable)
		{
			// Strips the braces: "{12}" gives Substring(1, 2) = "12", then 12.
			return Convert.ToInt32(viarable.Substring(1,viarable.Length-2));
		}



	}// End of class
}
