/*
 * Hides folders by exact name. The constructor splits a comma-separated list, and IsFiltered
 * matches when an entry equals the input after both are trimmed, so "bin, obj" matches "obj".
 */
using Framework.Controls.Common;

namespace MiroLio.Main.Views.Filter
{
	/// <summary>
	/// Description of FolderFilter.
	/// </summary>
	public class FolderFilter : AbstractFilter
	{
        string filterString = null;

        public FolderFilter( string filtersString )
		{
            if( filtersString != null )
                this.filterEntries = filtersString.Split(',');
		}

        public override bool IsFiltered(string str)
        {
            // With no list given, no folder is filtered.
            if( filterEntries == null )
                return false;
            
            for( int i = 0; i < filterEntries.Length; i++ )
            {
                if( filterEntries[i].Trim() == str.Trim() )
                    return true;
            }
            return false;
        }
	}
}
