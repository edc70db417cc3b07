using System;

namespace Framework.Controls.Dialogs.Preferences {
	/// <summary>
	/// Summary description for PreferenceException.
	/// </summary>
	public class PreferenceException: System.Exception {
		public PreferenceException(string message):base(message) {}
	}

	/// <summary>
	/// Summary description for PreferenceLoadException.
	/// </summary>
	public class PreferenceLoadException:System.Exception {
		/// <summary>
		/// The message embeds the preference name, so a null name still yields a message, with the
		/// name simply left blank.
		/// </summary>
		public PreferenceLoadException(string name):base("Load Preferenc " + name + " failed") {
		}
	}

	/// <summary>
	/// Summary description for PreferenceSaveException.
	/// </summary>
	public class PreferenceSaveException:System.Exception {
		public PreferenceSaveException(string name):base("Save Preferenc " + name + " failed") {
		}
	}
}
