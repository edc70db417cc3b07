/*
 * Holds one registry key's values in a Hashtable and caches its sub-keys as child folders.
 * SetProperty changes only memory; SaveProperties writes every held value back to the key, then
 * recurses into each sub-folder opened through GetSubFolder. Several operations throw
 * NotImplementedException or return null.
 */
namespace Framework.Core.Properties
{
	using System;
	using System.Collections;
	using Microsoft.Win32;

	/// <summary>
	/// Summary description for RegPropertyFolder.
	/// </summary>
	public class RegPropertyFolder:IPropertyFolder
	{
		public bool IsNoProperty
		{
			get
			{
				return isNoProperty;
			}
		}
		protected RegistryKey folder=null;
		protected string DefaultValue = string.Empty;
		protected bool isNoProperty = true;
		protected Hashtable propertiesList = new Hashtable();
		/// <summary>
		/// The sub-folders made so far by name, so that the values set in one reach SaveProperties.
		/// </summary>
		protected Hashtable subFolders = new Hashtable();
		public RegPropertyFolder()
		{
			
		}
		public RegPropertyFolder(RegistryKey folder)    
		{
			this.folder = folder;
			// Every value under the key is read once, here, so later changes made in the registry
			// are not seen by this object.
			foreach(string str in folder.GetValueNames())  
				propertiesList.Add(str,folder.GetValue(str));
		
				
			
				
		}
		
		public string Name 
		{
			get
			{
				// RegistryKey.Name is the key's full path, starting with its hive name, not just
				// its last part.
				return folder.Name;
			}
		}

		public void CreateProperty(string key, string value)
		{
			throw(new NotImplementedException("CreateProperty"));
		}
		public bool RemoveProperty(string name) 
		{
			throw(new NotImplementedException("RemoveProperty"));
		}
		public void RemoveAllProperty()
		{
			throw(new NotImplementedException("RemoveAllProperty"));
		}
		public string GetProperty(string key)
		{   
			// A missing key gives String.Empty rather than null.
			if(propertiesList[key] == null) 
				return String.Empty;
			else
				return (string) propertiesList[key];
		}
		public IDictionary GetProperties()
		{
			throw new NotImplementedException();
		}
		public void SetProperty(string key, string value)    
		{
			// An existing value is replaced.
			propertiesList[key] = value;
		}
		public IPropertyFolder[] GetSubFolders()
		{
			throw new NotImplementedException();
		}
		public IPropertyFolder GetSubFolder(string name)
		{
			// CreateSubKey opens the key or creates it, so this never gives null and can add the
			// key to the registry. The cached folder is reused on later calls.
			if (subFolders[name] == null)
				subFolders[name] = new RegPropertyFolder(folder.CreateSubKey(name));
			return (IPropertyFolder) subFolders[name];
		}
		public IPropertyFolder CreateSubFolder(string name)
		{
			return null;
		}
		public IPropertyFolder RemoveSubFolder(string name)
		{
			return null;
		}
		public void SaveProperties()
		{
			foreach(DictionaryEntry  _DictionaryEntry in propertiesList)
			folder.SetValue((string)_DictionaryEntry.Key,_DictionaryEntry.Value);
			foreach (RegPropertyFolder subFolder in subFolders.Values)
				subFolder.SaveProperties();
		}
		public void LoadAllProperties()
		{
			
		}
	}
}
