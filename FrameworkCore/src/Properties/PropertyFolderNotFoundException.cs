/*
 * Names the missing folder in its message; the base constructor logs it.
 */
namespace Framework.Core.Properties
{
	public class PropertyFolderNotFoundException:PropertyException
	{
		public PropertyFolderNotFoundException(string folderName):base("Couldn't find property folder:"+folderName)
		{}
	}
}
