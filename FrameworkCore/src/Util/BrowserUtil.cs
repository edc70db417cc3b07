/*
 * Writes Internet Explorer customisation entries under the current user's registry hive. The field
 * opens the Internet Explorer key when an instance is constructed. CreateIEMenuExItem adds a named
 * context-menu entry under MenuExt. CreateToolbarIcon first records the fixed GUID in CmdMapping
 * with the NextId value, then creates an Extensions subkey named after that GUID and writes its
 * icon, text and visibility values.
 */
using Microsoft.Win32;

namespace Framework.Core.Util
{
	/// <summary>
	/// Summary description for BrowserUtil.
	/// </summary>
	public class BrowserUtil
	{
		private RegistryKey regKeyIE = Registry.CurrentUser.OpenSubKey(REG_KEY_IE, false);

		private const string REG_KEY_IE= @"Software\Microsoft\Internet Explorer\";
		private const string GUID = "{151FCCBB-9522-460e-8C45-1E504FB1D5F7}";

		public BrowserUtil()
		{
		}

		void CreateGuid()
		{
			RegistryKey subKey= regKeyIE.OpenSubKey("Extensions", false);
			RegistryKey cmdKey = subKey.OpenSubKey("CmdMapping",true);
			// NextId defaults to 0 when it is missing, and the int cast requires the stored value
			// to be a DWORD.
			int id = (int) cmdKey.GetValue("NextId", 0);
			cmdKey.SetValue(GUID, id);
		}

		public void Text_function()
		{
			string scriptPath = @"E:\DotNet\vb.net\NoteBook.NET\bin\skin\icon\Test.html";
			CreateIEMenuExItem("Open all Links in new window", scriptPath, IEMenuCondition.OnLinkSelected);
		}

		public void CreateIEMenuExItem(string name, string scriptPath, IEMenuCondition menuOption)
		{
			RegistryKey subKey= regKeyIE.OpenSubKey("MenuExt", true);
			// CreateSubKey opens the key if it already exists, so calling again with the same name
			// overwrites its values.
			RegistryKey newItem = subKey.CreateSubKey(name);
			// The empty value name sets the key's default value to the script path, and context
			// stores the enum as its integer value.
			newItem.SetValue("", scriptPath);
			newItem.SetValue("context", (int) menuOption);
		}

		public void CreateToolbarIcon()
		{
			this.CreateGuid();

			//create folder
			RegistryKey subKey= regKeyIE.OpenSubKey("Extensions", true);
			RegistryKey newItem = subKey.CreateSubKey(GUID);
			newItem.SetValue("HotIcon", "./skin/icon/notebook.ico");
			newItem.SetValue("Icon",  "./skin/icon/plaintext.ico");
			newItem.SetValue("MenuText", "hello");
			newItem.SetValue("Default Visible", "yes");
			newItem.SetValue("Clsid", "");
			newItem.SetValue("Script", "");
		}

	}
}
