using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

using Framework.Core.Logger;

namespace Framework.Controls.Dialogs.Preferences {
	/// <summary>
	/// The preferences page.
	/// </summary>
	public abstract class PreferencesPage:System.Windows.Forms.UserControl {
		
		/// <summary>
		/// Page controls are numbered from here upward so they follow the dialog's own controls in
		/// tab order.
		/// </summary>
		protected const int TAB_INDEX_STARTUP = 600;
		
		protected string title = string.Empty;
		public string Title { set {title = value;} get {return title;} }

		protected PreferencesBase preferences = null;
		public  PreferencesBase Preferences {get {return preferences;} set {preferences = value;}}
		
		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent() {
			this.Name = "PreferencesPage";
			this.Size = new System.Drawing.Size(328, 232);
		}
		#endregion

		public PreferencesPage() {
			//
			// The InitializeComponent() call is required for Windows Forms designer support.
			//
			InitializeComponent();
		}

		/// <summary>
		/// Load data from preferences and show them on current page;
		/// </summary>
		public virtual void LoadPreferences()  {
			// Load must come before UpdateValuesFromDataObjectToPage so the controls show the
			// freshly loaded values.
			if (preferences == null)
				throw new NullReferenceException("Load preferences failed, preferences data did not initialized properly");
			preferences.Load();
			UpdateValuesFromDataObjectToPage();
		}
			
		/// <summary>
		///	Get data from page and store in Preferences object;
		/// </summary>
		public virtual void SavePreferences()  {
			// Page values are copied into the object before the null check, so a subclass that
			// needs preferences fails there first.
			StoreValuesFromPageToDataObject();
			if (preferences == null)
				throw new NullReferenceException("Save preferences failed, preferences data did not initialized properly");
			preferences.Save();
		}
			
		/// <summary>
		/// Restore default preferences data to current page
		/// </summary>
		public virtual void RestoreAsDefault()  {
			if (preferences == null)
			throw new NullReferenceException("Save preferences failed, preferences data did not initialized properly");
			// Defaults replace the object's values, which then are pushed back into the controls.
			preferences.RestoreDefault();
			UpdateValuesFromDataObjectToPage();
		}

		/// <summary>
		/// Update controls after Preferences have been loaded
		/// </summary>
		public abstract void UpdateValuesFromDataObjectToPage();
			
		/// <summary>
		///	Get data from page and store in Preferences object;
		/// </summary>
		public abstract void StoreValuesFromPageToDataObject();

		
		protected virtual int SetTabIndexes() {
			return PreferencesPage.TAB_INDEX_STARTUP;
		}

		protected override void OnLoad(EventArgs e) {
			base.OnLoad(e);
			// Tab indexes are set on Load, after all subclass constructors, so every control
			// exists by then.
			SetTabIndexes();
		}
	}
}
