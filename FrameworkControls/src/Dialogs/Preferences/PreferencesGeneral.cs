/*
 * Preferences data holding three window-behavior switches, each marked with its storage key and a
 * default value.
 */
using Framework.Core.Util;

namespace Framework.Controls.Dialogs.Preferences {
	/// <summary>
	/// Summary description for PreferenceGeneral.
	/// </summary>
	public class PreferencesGeneral:PreferencesBase {
		public const string KEY_HIDE_WHEN_X = "Preferences.General.HideWhenX";
		public const string KEY_MAXIMUN_WHEN_STARTUP = "Preferences.General.MaximumWhenStartup";
		public const string KEY_CONFIRM_WHEN_QUIT = "Preferences.General.ConfirmWhenQuit";
		/// <summary>
		/// Each field's initializer matches the default in its Preference attribute, so a fresh
		/// object already holds the defaults: HideWhenX false, MaximumWhenStartup and
		/// ConfirmWhenQuit true.
		/// </summary>
		private bool hideWhenX = false;
		[Preference(KEY_HIDE_WHEN_X, false)]
		public bool HideWhenX {get {return hideWhenX;} set {hideWhenX = value;}}
		
		private bool maximumWhenStartup = true;
		[Preference(KEY_MAXIMUN_WHEN_STARTUP, true)]
		public bool MaximumWhenStartup {get {return maximumWhenStartup;} set {maximumWhenStartup = value;}}
			
		private bool confirmWhenQuit = true;
		[Preference(KEY_CONFIRM_WHEN_QUIT, true)]
		public bool ConfirmWhenQuit {get {return confirmWhenQuit;} set {confirmWhenQuit = value;}}
			
		public PreferencesGeneral()	{
		}
	}
}
