/*
 * Fills named placeholders such as "{name}" in the text given to Init with values from a
 * Hashtable. It uses the single shared instance, which keeps its text and matches between calls.
 */
using System;
using System.Collections;
using System.Text;
using System.Text.RegularExpressions;

namespace Framework.Core.Parser
{
	/// <summary>
	/// Replaces "{name}" placeholders in a text with values from a property table.
	/// </summary>
	public class PropertyParser : StringParser
	{
		static PropertyParser propertyParser = null;

		public static PropertyParser Instance
		{
			get
			{
				if(propertyParser==null)
					propertyParser = new PropertyParser();
				return propertyParser;
			}
		}
		private PropertyParser()
		{
			// \w already takes in the underscore, so names are made of letters, digits and
			// underscores.
			regex = new Regex(@"\{[\w_]+\}", RegexOptions.Singleline | RegexOptions.Compiled);
		}

		public string ReplaceWith(Hashtable properties)
		{
			
			if(!HaveMatches()) 
					return text;
			
			textSB = new StringBuilder(text);
		
			
			foreach (Match match in matchs)
			{
				string viariable = match.ToString();
				
				if(viariable == null || viariable.Length <=0) continue;

				// The lookup key keeps its braces, so the table needs "{name}", not "name"; a
				// missing key leaves the placeholder in place.
				string value = (string) properties[viariable];
					
				if(value != null)
					textSB.Replace(viariable , properties[viariable].ToString());
				
			}
			
			
			return textSB.ToString();
		}

	}// End of class

}
