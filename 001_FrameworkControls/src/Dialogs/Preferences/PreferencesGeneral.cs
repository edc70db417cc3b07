using Framework.Controls.Dialogs.Preferences;

namespace Framework.Controls.Dialogs.preferences {
	public class PreferencesGeneral:PreferencesBase	{
		private bool hideWhenX = false;
		/// <summary>
		/// Same key and default as the general page's own class, so both read and write one stored
		/// value.
		/// </summary>
		[Preference("Preferences.General.HideWhenX", false)]
		public bool HideWhenX {set {hideWhenX = value;} get {return hideWhenX;}}
		
		private bool maximumWhenStartup = true;
		[Preference("Preferences.General.MaximumWhenStartup", true)]
		public bool MaximumWhenStartup{set {maximumWhenStartup = value;} get {return maximumWhenStartup;}}
		
		public PreferencesGeneral() {}
		
		public override void Load()	{	base.Load();	}
		public override void Save()	{	base.Save();	}
			
	}
}
