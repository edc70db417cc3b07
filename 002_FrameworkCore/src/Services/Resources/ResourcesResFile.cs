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
	}
}
