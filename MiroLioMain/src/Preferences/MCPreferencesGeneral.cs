/*
 * Adds one boolean preference, stored under KEY_RECURSIVE, whose key string is the one DlgCommit
 * reads to preset its recursive checkbox.
 */
using Framework.Controls.Dialogs.Preferences;

namespace MiroLio.Main.Preferences
{
	/// <summary>
	/// Summary description for MCPreferencesGeneral.
	/// </summary>
	public class MCPreferencesGeneral : PreferencesGeneral
	{
		/// <summary>
		/// This must match the property name DlgCommit passes to PropertyService.
		/// </summary>
		public const string KEY_RECURSIVE = "Preferences.General.Recursive";

		private bool recursiveWhenCommitRetrieve = false;
		[Preference(KEY_RECURSIVE, false)]
		public bool RecursiveWhenCommitRetrieve
		{
			get {return recursiveWhenCommitRetrieve;}
			set {recursiveWhenCommitRetrieve = value;}
		}

		public MCPreferencesGeneral()
		{
		}
	}
}
