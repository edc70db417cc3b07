/*
 * String resource lookup by key, bulk loading, and the supported resource source kinds.
 */
using System.Collections.Specialized;

namespace Framework.Core.Services.Resources
{
	public interface IResources
	{
		string GetString(string key);
		StringDictionary LoadResources();
	};

	public enum StringResourceType 
	{ 
		XML,
		ResFile,
		TextFile
	}
}
