/*
 * Shared view settings: a default author name, the row colour for each sync state, and the
 * separator used in folder context paths.
 */
using System.Drawing;

namespace MiroLio.Main.Views
{
	/// <summary>
	/// Description of Constants.
	/// </summary>
	public class Constants
	{
		public const string DOCUMENT_DEFAULT_AUTHOR = "RalraLio";

		public static Color COLOR_LOCAL_ONLY = Color.White;
		public static Color COLOR_LIB_ONLY = Color.FromArgb( 225, 239, 255 );
		/// <summary>
		/// Same colour as COLOR_LIB_ONLY, and the high-version colour matches
		/// COLOR_BOTH_EXIST_NOT_EQUAL.
		/// </summary>
		public static Color COLOR_LOCAL_LOW_VERSION = Color.FromArgb( 225, 239, 255 );
        public static Color COLOR_LOCAL_HIGH_VERSION = Color.FromArgb(254, 231, 224);
		public static Color COLOR_BOTH_EXIST_EQUAL = Color.FromArgb( 242, 254, 218 );
		public static Color COLOR_BOTH_EXIST_NOT_EQUAL = Color.FromArgb( 254, 231, 224 );
        
        /// <summary>
        /// Used by DirectoryUtil to build context paths, whatever the disk's own separator is.
        /// </summary>
        public static string PATH_SEPERATOR = "/";

		public Constants()
		{
		}
	}
}
