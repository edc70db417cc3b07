/*
 * Walks HKEY_CURRENT_USER registry paths one segment at a time. The one-argument OpenSubKey
 * returns null at the first missing segment, while the writable overload and the parent-key
 * overload create missing keys instead. RegisterSoftwareName makes sure a key exists under
 * software and returns its relative path.
 */
using Microsoft.Win32;
using System.Text.RegularExpressions;

namespace Framework.Core
{
	public class SReg
	{
		RegistryKey regRoot = Registry.CurrentUser.OpenSubKey("software", false);
		
		public SReg()
		{
		}

		#region Methods Call

		public static RegistryKey OpenSubKey(string keyPath)
		{
			// Each match is one segment without backslashes, so doubled or leading separators add
			// no empty names, and an empty path returns HKEY_CURRENT_USER itself.
			Regex regParser = new Regex(@"[^\\]+");
			MatchCollection matches;

			RegistryKey subKey = Registry.CurrentUser;
			matches = regParser.Matches(keyPath);
			// A missing segment gives null.
			for (int i = 0; i <= matches.Count - 1 && subKey != null; i++)
			{
				subKey = subKey.OpenSubKey(matches[i].Value, false);
			}

			return subKey;
		}

		public static RegistryKey OpenSubKey(string keyPath, bool writable)
		{
			Regex regParser = new Regex(@"[^\\]+");
			MatchCollection matches;

			RegistryKey subKey = Registry.CurrentUser;
			RegistryKey preSubKey = Registry.CurrentUser;

			matches = regParser.Matches(keyPath);
			for (int i = 0; i <= matches.Count - 1; i++)
			{
				// A missing segment is created, and CreateSubKey opens it writable whatever the
				// flag says.
				subKey = preSubKey.OpenSubKey(matches[i].Value, writable);
				if (subKey == null)
					subKey = preSubKey.CreateSubKey(matches[i].Value);
				preSubKey = subKey;
			}

			return subKey;
		}

		public static object OpenSubKey(RegistryKey parentKey, string subKeyName)
		{
	
			RegistryKey subKey = parentKey.OpenSubKey(subKeyName, true);
			if (subKey == null)
				return parentKey.CreateSubKey(subKeyName);			
			else
				return subKey;			
		}

		/// <summary>
		/// register a software name under "HKEY_CURRENT_USER\software\" key
		/// </summary>
		public static string RegisterSoftwareName(string softwareName)
		{
			RegistryKey software = Registry.CurrentUser.OpenSubKey("software", true);
			string[] _subKeyNames =software.GetSubKeyNames();
			for(int i=0; i<=software.SubKeyCount-1; i++)
			{
				// The comparison is case-sensitive, so a differently cased match falls through to
				// CreateSubKey, which opens the existing key.
				if (_subKeyNames[i] == softwareName)
					return "\\software\\" + softwareName;
			} 
			software.CreateSubKey(softwareName);
			return "\\software\\" + softwareName;
		}

		#endregion


	}
}
