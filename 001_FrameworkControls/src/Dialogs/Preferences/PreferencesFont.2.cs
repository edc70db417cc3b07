using Framework.Controls.Dialogs.Preferences;
using System.Drawing;

namespace Framework.Controls.Dialogs.preferences {
	/// <summary>
	/// Summary description for PreferencesFont.
	/// </summary>
	public class PreferencesFont:PreferencesBase	{
		private string[] fonts = null;
		/// <summary>
		/// The default is an empty string, not an array, under a key that differs from the other
		/// fonts class.
		/// </summary>
		[Preference("Preferences.Font", "")]
		public string[] Fonts {get {return fonts;} set {fonts = value;}}
		public PreferencesFont() {}
	}
}
