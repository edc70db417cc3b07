/*
 * Base for the placeholder parsers: Init sets the text, and HaveMatches runs the subclass's regex
 * over it, leaving the matches in matchs for ReplaceWith to walk.
 */
using System;
using System.Text;
using System.Text.RegularExpressions;

namespace Framework.Core.Parser
{
	/// <summary>
	/// StringParser.
	/// </summary>
	public abstract class StringParser
	{
		protected StringBuilder textSB=null;
		protected string text = String.Empty;
		protected Regex regex = null;
		protected MatchCollection matchs=null;

		public void Init(string source) { text = source; }
		

		protected bool HaveMatches()
		{
			matchs = regex.Matches(text);

			if (matchs == null || matchs.Count == 0) 
			{
				return false;
			}
			else
			{
				return true;
			}
		}
	}
}
