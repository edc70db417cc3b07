/*
 * Preferences data for fonts: Fonts holds one "name,style,size" string per area, defaulting to
 * three copies of VALUE_DEFAULT_FONT, and Tags holds the matching area labels.
 */
namespace Framework.Controls.Dialogs.Preferences {
	/// <summary>
	/// Summary description for PreferencesFont.
	/// </summary>
	public class PreferencesFont:PreferencesBase {
		public const string KEY_FONTS = "Preferences.Fonts";
		public const string VALUE_DEFAULT_FONT = "Tahoma,Regular,9";
		
		private string[] tags = null;
		public string[] Tags {set {tags = value;} get {return tags;}}

		private string[] fonts = null;
		[Preference(KEY_FONTS, new string[] {VALUE_DEFAULT_FONT, VALUE_DEFAULT_FONT, VALUE_DEFAULT_FONT})]
		public string[] Fonts {
			get {return this.fonts;}
			set {this.fonts = value;}
		}

		public PreferencesFont() {
		}
	}
}
