/*
 * Raised when a property file can't be loaded; the base constructor logs it.
 */
namespace Framework.Core.Properties

{
	public class PropertyFileLoadException:PropertyException
	{
	
		public PropertyFileLoadException(string path):base("Couldn't load property file:" + path)
		{}

	}
}
