/*
 * Key-based property store contract whose typed GetProperty overloads fall back to a given
 * default. Folder reads return either names or a dictionary, while setting and removing change
 * entries and PropertyChanged reports changes. Clone returns another IProperties.
 */
using System;
using System.Collections;

namespace Framework.Core.Properties
{
	/// <summary>
	/// Interface IProperties
	/// Local IDictionary based implementation
	/// </summary>
	public interface IProperties
	{
		string[] GetFolderNames(string key);
		IDictionary GetProperties(string key);
		object GetProperty(string key, object defaultValue);
		object GetProperty(string key);
		int    GetProperty(string key, int defaultValue);
		bool   GetProperty(string key, bool defaultValue);
		short  GetProperty(string key, short defaultValue);
		byte   GetProperty(string key, byte defaultValue);
		string GetProperty(string key, string defaultValue);
		Enum   GetProperty(string key, Enum defaultValue);

		// Set property
		void SetProperty(string key, object value);
		void SetProperties(string folderNodePath, object[] values);
		void RemoveProperty(string key);

		IProperties Clone();
		
		// property event
		event PropertyEventHandler PropertyChanged;
	}

	/// <summary>
	/// Names the two property source kinds: an XML document or the registry.
	/// </summary>
	public enum PropertySourceType { XMLDocument, Registry }

	public delegate void PropertyEventHandler(object sender, PropertyEventArgs e);
}
