/*
 * Holds the external comparison tool settings: whether it is enabled and the path to it. Each
 * property carries a Preference attribute with its storage key and a default.
 */
using Framework.Controls.Dialogs.Preferences;

namespace MiroLio.Main.Preferences
{
	/// <summary>
	/// Summary description for MCPreferencesTools.
	/// </summary>
	public class MCPreferencesTools : PreferencesBase
	{
		/// <summary>
		/// bool.FalseString is a static readonly field, not a compile-time constant, so this must
		/// be static readonly as well.
		/// </summary>
		public static readonly string DEFAULT_VALUE_EXTERNAL_TOOL_ENABLE = bool.FalseString;
		public const string			DEFAULT_VALUE_EXTERNAL_TOOL_PATH = "";

		// -------------------------------
		private bool extToolEnable = false;
		/// <summary>
		/// Starts as the same empty string given as DEFAULT_VALUE_EXTERNAL_TOOL_PATH in the
		/// attribute below.
		/// </summary>
		private string comparisonToolPath = "";

		public const string KEY_EXT_TOOL_ENABLED = "Preferences.Tools.Enable";
		public const string KEY_EXT_TOOL_COMPARER_PATH = "Preferences.Tools.ComparerPath";

		public MCPreferencesTools() {}

		#region Properties

		/// <summary>
		/// The default is the bool false itself rather than the DEFAULT_VALUE_EXTERNAL_TOOL_ENABLE
		/// string.
		/// </summary>
		[Preference( KEY_EXT_TOOL_ENABLED, false )]
		public bool ExtToolEnabled
		{
			get {return this.extToolEnable;}
			set {this.extToolEnable = value;}
		}

		[Preference( KEY_EXT_TOOL_COMPARER_PATH, DEFAULT_VALUE_EXTERNAL_TOOL_PATH )]
		public string ComparisonToolPath
		{
			get{ return this.comparisonToolPath;}
			set { this.comparisonToolPath = value;}
		}
		#endregion
	}
}
