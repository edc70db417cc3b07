/*
 * Hides list entries by their type text. The constructor splits a comma-separated pattern string.
 * IsFiltered compares the trimmed input with each pattern after the part up to the last '*' is cut
 * off.
 */
using Framework.Controls.Common;

namespace MiroLio.Main.Views.Filter
{
	/// <summary>
	/// Description of FileFilter.
	/// </summary>
	public class FileFilter : AbstractFilter
	{
        public FileFilter( string filtersString )
        {
            if( filtersString != null )
                filterEntries = filtersString.Split(',');
		}

        public override bool IsFiltered(string str)
        {
            if( filterEntries == null )
                return false;
            
            for (int i = 0; i < filterEntries.Length; i++)
            {
                string filterEntry = filterEntries[i].Trim();
                // Empty entries, such as the one after a trailing comma, never match.
                if( filterEntry.Length == 0 )
                    continue;
                // Keeps the text after the last '*': "*.bak" gives ".bak" and "a*.log" gives
                // ".log". When '*' is missing or is the first character, the start is 1, so "~tmp"
                // gives "tmp".
                int startIndex = filterEntry.LastIndexOf('*') > 0 ? (filterEntry.LastIndexOf('*') + 1) : 1;
                if( str.Trim() == filterEntry.Substring( startIndex ) )
                    return true;
            }
            return false;
        }
	}
}
