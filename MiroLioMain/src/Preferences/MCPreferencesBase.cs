/*
 * Preferences page whose two transfer overrides return at once, so a page that doesn't override
 * them moves no values between its controls and its data object.
 */
using Framework.Controls.Dialogs.Preferences;

namespace MiroLio.Main.Preferences
{
	/// <summary>
	/// Summary description for MCPreferencesBase.
	/// </summary>
	public class MCPreferencesBase : PreferencesPage
	{
		public MCPreferencesBase() { }

		public override void UpdateValuesFromDataObjectToPage()
		{
			return;
		}

		public override void StoreValuesFromPageToDataObject()
		{
			return;
		}
	}
}
