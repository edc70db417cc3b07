using System.Collections;

namespace Framework.Core.Properties
{
	/// <summary>
	/// IProperty folder
	/// This interface should be implement with relation to primitive property store
	/// </summary>
	public interface IPropertyFolder
	{
		string Name {get;}
		bool IsNoProperty {get;}

		/// <summary>
		/// Values are plain strings at this level. Typed access is provided by IProperties.
		/// </summary>
		void     CreateProperty(string key, string value);
		bool     RemoveProperty(string name);
		void     RemoveAllProperty();
		string   GetProperty(string key);
		IDictionary GetProperties();
		void     SetProperty(string key, string value);

		IPropertyFolder[] GetSubFolders();
		IPropertyFolder   GetSubFolder(string name);
		IPropertyFolder   CreateSubFolder(string name);
		IPropertyFolder   RemoveSubFolder(string name);

		/// <summary>
		/// Changes stay in memory until SaveProperties is called. LoadAllProperties rereads from
		/// the store.
		/// </summary>
		void     SaveProperties();
		void	 LoadAllProperties();
	}
}
