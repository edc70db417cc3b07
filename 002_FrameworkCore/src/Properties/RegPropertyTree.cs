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
			// Opens software under HKEY_CURRENT_USER with write access, as SReg does, creating it
			// where it is missing.
			RegistryKey _software = Registry.CurrentUser.CreateSubKey("software");
			RegistryKey _folder =  _software.OpenSubKey(softwareName,true);
			// The application's key is created on first use.
			if (_folder == null)
				folder = _software.CreateSubKey(softwareName);
			else
				folder = _folder;
				
		}
	}
}
