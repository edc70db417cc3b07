namespace Framework.Core.Properties
{
	using Microsoft.Win32;

	/// <summary>
	/// Summary description for RegPropertyTree.
	/// </summary>
	public class RegPropertyTree:RegPropertyFolder
	{
		/// <summary>
		/// Opens software under HKEY_CURRENT_USER and the application's key in it with write
		/// access, as SReg does, creating them where they are missing, and reads the values saved
		/// there.
		/// </summary>
		public RegPropertyTree(string softwareName):base(Registry.CurrentUser.CreateSubKey("software").CreateSubKey(softwareName))
		{
		}
	}
}
