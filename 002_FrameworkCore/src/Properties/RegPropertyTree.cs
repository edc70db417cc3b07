namespace Framework.Core.Properties
{
	using Microsoft.Win32;

	/// <summary>
	/// Summary description for RegPropertyTree.
	/// </summary>
	public class RegPropertyTree:RegPropertyFolder
	{
		public RegPropertyTree(string softwareName):base()
		{
			// Opens software under HKEY_USERS with write access; a missing "software" key there
			// makes the next line throw.
			RegistryKey _software = Registry.Users.OpenSubKey("software",true);
			RegistryKey _folder =  _software.OpenSubKey(softwareName,true);
			// The application's key is created on first use.
			if (_folder == null)
				folder = _software.CreateSubKey(softwareName);
			else
				folder = _folder;
				
		}
	}
}
