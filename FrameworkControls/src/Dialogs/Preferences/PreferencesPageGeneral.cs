/*
 * Binds three general preference flags between a shared preferences object and the checkboxes of a
 * preferences page. The constructor localizes the two visible captions, builds the controls, then
 * gets the preferences object through InitPreferencesData and casts it; a subclass may override
 * that method, but if the object it supplies is not a PreferencesGeneral the cast gives null.
 * UpdateValuesFromDataObjectToPage copies the flags into the checkboxes and
 * StoreValuesFromPageToDataObject copies them back, so both need that cast to have succeeded.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using Framework.Core.Services.Resources;
using Framework.Controls.Dialogs.Preferences;

namespace Framework.Controls.Dialogs.Preferences {
	/// <summary>
	/// Summary description for PreferencesPageGeneral.
	/// </summary>
	public class PreferencesPageGeneral: PreferencesPage {
		
		private System.Windows.Forms.CheckBox ckbHideWhenX;
		private System.Windows.Forms.CheckBox ckbMaxWhenStartup;
		private System.Windows.Forms.CheckBox ckbConfirmWhenQuit;
		
		private PreferencesGeneral preferencesGeneral = null;
		/// <summary>
		/// These captions start as fallback text and are replaced in the constructor by resource
		/// lookups.
		/// </summary>
		private string PREF_GENERAL_MAXIMUM_WINDOW = "Maximum window on startup";
		private string PREF_GENERAL_CONFIRM_QUIT = "Confirm when quit";

		public PreferencesPageGeneral(): base() {
			// Init Resource String
			PREF_GENERAL_MAXIMUM_WINDOW = ResourceService.Instance.GetString("PREF_GENERAL_MAXIMUM_WINDOW", PREF_GENERAL_MAXIMUM_WINDOW);
			PREF_GENERAL_CONFIRM_QUIT = ResourceService.Instance.GetString("PREF_GENERAL_CONFIRM_QUIT", PREF_GENERAL_CONFIRM_QUIT);
			
			// Captions are resolved before this call because InitializeComponent assigns them to
			// the checkbox Text properties.
			InitializeComponent();
			// Must run before the cast, or preferencesGeneral stays null and every load or store
			// fails.
			InitPreferencesData();
			preferencesGeneral = preferences as PreferencesGeneral;
		}
		
		public virtual void InitPreferencesData()  {
			preferences = PreferenceHelper.Instance.GetPreferenceObject(typeof(PreferencesGeneral));
		}
			
		public override void StoreValuesFromPageToDataObject() {
			// ckbHideWhenX is created in InitializeComponent but never added to Controls, so its
			// value is never changed by the user.
			preferencesGeneral.HideWhenX = ckbHideWhenX.Checked;
			preferencesGeneral.MaximumWhenStartup = ckbMaxWhenStartup.Checked;
			preferencesGeneral.ConfirmWhenQuit = ckbConfirmWhenQuit.Checked; 
		}
		
		public override void UpdateValuesFromDataObjectToPage() {
			ckbHideWhenX.Checked = preferencesGeneral.HideWhenX;
			ckbMaxWhenStartup.Checked = preferencesGeneral.MaximumWhenStartup;
			ckbConfirmWhenQuit.Checked = preferencesGeneral.ConfirmWhenQuit;
		}
		
		#region Designer Code
		private void InitializeComponent() {
			this.ckbHideWhenX = new System.Windows.Forms.CheckBox();
			this.ckbMaxWhenStartup = new System.Windows.Forms.CheckBox();
			this.ckbConfirmWhenQuit = new System.Windows.Forms.CheckBox();
			this.SuspendLayout();
			// 
			// maximumWhenStartup
			// 
			this.ckbMaxWhenStartup.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			this.ckbMaxWhenStartup.Location = new System.Drawing.Point(12, 12);
			this.ckbMaxWhenStartup.Name = "ckbMaxWhenStartup";
			this.ckbMaxWhenStartup.Size = new System.Drawing.Size(304, 24);
			this.ckbMaxWhenStartup.Text = PREF_GENERAL_MAXIMUM_WINDOW;			
			// ckbConfirmWhenQuit
			this.ckbConfirmWhenQuit.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			this.ckbConfirmWhenQuit.Location = new System.Drawing.Point(12, 36);
			this.ckbConfirmWhenQuit.Name = "ckbConfirmWhenQuit";
			this.ckbConfirmWhenQuit.Size = new System.Drawing.Size(304, 24);
			this.ckbConfirmWhenQuit.Text = PREF_GENERAL_CONFIRM_QUIT;			
			// 
			// PreferencesPageGeneral
			// 
			this.Controls.Add(this.ckbMaxWhenStartup);
			this.Controls.Add(this.ckbConfirmWhenQuit);
			this.Name = "PreferencesPageGeneral";
			this.ResumeLayout(false);
		}
		#endregion

		protected override int SetTabIndexes() {
			// Only the two visible checkboxes are numbered, e.g. 601 and 602 with a base of 600.
			ckbMaxWhenStartup.TabIndex = base.SetTabIndexes() + 1;
			ckbConfirmWhenQuit.TabIndex = ckbMaxWhenStartup.TabIndex + 1;
			return ckbConfirmWhenQuit.TabIndex + 1;
		}
	}
}
