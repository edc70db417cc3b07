/*
 * Remembers the name of the last preferences page shown, stored under KEY_LAST_VISIT_PAGE by the
 * attribute-driven Load and Save of PreferencesBase.
 */
#region

using Framework.Controls.Dialogs.Preferences;

#endregion

namespace Framework.Controls.Dialogs.Preferences
{
	public class DialogPreferences : PreferencesBase
	{
		public const string KEY_LAST_VISIT_PAGE = "Preferences.LastVisitPageName";

		protected string lastVisitPageName = string.Empty;

		[Preference(KEY_LAST_VISIT_PAGE)]
		public string LastVisitPageName
		{
			get { return this.lastVisitPageName; }
			set { this.lastVisitPageName = value; }
		}
	}
}
