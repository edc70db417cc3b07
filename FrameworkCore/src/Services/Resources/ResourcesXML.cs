using System.Collections;
using System.Collections.Specialized;
using Framework.Core.Properties;

namespace Framework.Core.Services.Resources
{
	/// <summary>
    /// Load resources from xml file
	/// </summary>
	public class ResourcesXML: IResources
	{
		private DefaultProperties properties = null;

        public ResourcesXML (string path)
		{
            properties = new DefaultProperties(PropertySourceType.XMLDocument, path, "Resources");
		}

		public string GetString (string key)
		{
            // A missing key yields an empty string, not null, so ResourceService returns that
            // instead of the caller's default.
            return properties.GetProperty(key, "");
		}

		/// <summary>
		/// The strings stored directly under the root node.
		/// </summary>
		public StringDictionary LoadResources ()
		{
			StringDictionary resources = new StringDictionary();
			foreach (DictionaryEntry entry in properties.PropertyTree.GetProperties())
				resources[entry.Key.ToString()] = (string) entry.Value;
			return resources;
		}
	}
}
