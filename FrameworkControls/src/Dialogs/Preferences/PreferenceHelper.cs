/*
 * Keeps one lazily created helper that hands out one preferences object per Type: the first
 * request builds it through ReflectionHelper and caches it, and later requests for the same Type
 * get that same instance, so all users of a Type share its data.
 */
using System;
using System.Collections;
using Framework.Core.Util;

namespace Framework.Controls.Dialogs.Preferences {
	/// <summary>
	/// Summary description for PreferenceHelper.
	/// </summary>
	public class PreferenceHelper  {
		private static PreferenceHelper preferenceHelper = null;
		private Hashtable preferencesCache = new Hashtable();

	    // Private constructor, can not be instantiated by client.
		private PreferenceHelper() {}
			
		public static PreferenceHelper Instance {
		    get {
				if (preferenceHelper == null)
					preferenceHelper = new PreferenceHelper();
				return preferenceHelper;
			}
		}
			
		public PreferencesBase GetPreferenceObject(Type prefType) {
			PreferencesBase prefObj = (PreferencesBase) preferencesCache[prefType];
			if (prefObj == null) {
				prefObj = (PreferencesBase) ReflectionHelper.Instance.CreateObject(prefType);
				preferencesCache[prefType] = prefObj;
			}
			return prefObj;
		}
	}
}
