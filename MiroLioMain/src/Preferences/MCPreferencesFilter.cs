/*
 * Holds the file-tree filter settings: an on/off flag, a comma-separated list of folder names and
 * a comma-separated list of file wildcard patterns. Each property carries a Preference attribute
 * that pairs a storage key with a default value. The backing fields start empty; the pattern
 * defaults appear only in those attributes.
 */
using Framework.Controls.Dialogs.Preferences;

namespace MiroLio.Main.Preferences
{
	/// <summary>
	/// Summary description for MCPreferencesFilter.
	/// </summary>
	public class MCPreferencesFilter : PreferencesBase
	{
		public MCPreferencesFilter() { }

		/// <summary>
		/// Storage keys passed to the Preference attributes below; a key must stay the same or
		/// values stored under the old key are no longer matched.
		/// </summary>
		public const string	KEY_FILTER_ENABLE = "Preferences.Filter.Enable";
		public const string	KEY_FILTER_FOLDER_PATTERN = "Preferences.Filter.Folder";
		public const string	KEY_FILTER_FILE_PATTERN = "Preferences.Filter.File";

		/// <summary>
		/// bool.TrueString is itself a static readonly field rather than a constant, so this can't
		/// be declared const; it yields "True".
		/// </summary>
		public static readonly string DEFAULT_VALUE_FILTER_ENABLE = bool.TrueString;
		public const string			DEFAULT_VALUE_FOLDER_PATTERN = "bin, classes, CVS, lib";
		public const string			DEFAULT_VALUE_FILE_PATTERN = "*.exe, *.obj, *.dll, *.class, *.jar, *.cvsignore";

		/// <summary>
		/// The folder and file fields start empty, not with the DEFAULT_VALUE_* patterns, until the
		/// properties are assigned.
		/// </summary>
		private bool filterEnabled = true;
		private string folderFilter = "";
		private string fileFilter = "";

		#region Order Properties
		/// <summary>
		/// The default here is the bool true itself, not the DEFAULT_VALUE_FILTER_ENABLE string.
		/// </summary>
		[Preference( KEY_FILTER_ENABLE, true)]
		public bool FilterEnabled
		{
			get{ return this.filterEnabled;}		set{ this.filterEnabled = value;}
		}
		
		[Preference( KEY_FILTER_FOLDER_PATTERN, DEFAULT_VALUE_FOLDER_PATTERN )]
		public string FolderFilter
		{
			get	{ return this.folderFilter;}		set	{ this.folderFilter = value;}
		}
		
		[Preference( KEY_FILTER_FILE_PATTERN, DEFAULT_VALUE_FILE_PATTERN )]
		public string FileFilter
		{
			get	{ return this.fileFilter;}			set{ this.fileFilter = value;}
		}
		
		#endregion
	}
}
