using System.Collections;

namespace Framework.Data.Persistence
{
	/// <summary>
	/// A list of persistence entities, such as the sub folders of a folder.
	/// </summary>
	public class EntityCollection : CollectionBase
	{
		public IPersistenceEntity this[int index]
		{
			get { return (IPersistenceEntity) List[index]; }
		}

		public void Add(IPersistenceEntity entity)
		{
			List.Add(entity);
		}
	}
}
