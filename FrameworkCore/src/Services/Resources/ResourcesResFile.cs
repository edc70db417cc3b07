using System.Collections;
using System.Collections.Specialized;
using System.Globalization;
using System.Reflection;
using System.Resources;

namespace Framework.Core.Services.Resources
{
	/// <summary>
	/// Load resources from ResourceManager, such as MyResource.resx
	/// </summary>
	public class ResourcesResFile: IResources
	{
		private ResourceManager manager = null;

		public ResourcesResFile (string path)
		{
			manager = new ResourceManager(path, Assembly.GetExecutingAssembly());
		}

		public string GetString (string key)
		{
			// A missing key yields null, which ResourceService turns into the caller's default.
			return manager.GetString(key);
		}

		/// <summary>
		/// The strings of the resource set for the current UI culture.
		/// </summary>
		public StringDictionary LoadResources ()
		{
			StringDictionary resources = new StringDictionary();
			ResourceSet set = manager.GetResourceSet(CultureInfo.CurrentUICulture, true, true);
			foreach (DictionaryEntry entry in set)
				if (entry.Value is string)
					resources[entry.Key.ToString()] = (string) entry.Value;
			return resources;
		}
	}
}
