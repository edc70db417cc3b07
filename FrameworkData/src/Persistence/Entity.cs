namespace Framework.Data.Persistence
{
	/// <summary>
	/// Base class of the persistence entities: a name and the child entities.
	/// </summary>
	public abstract class Entity : IPersistenceEntity
	{
		private string name = null;
		private IPersistenceEntity[] children = null;

		public virtual string Name
		{
			get { return name; }
			set { name = value; }
		}

		/// <summary>
		/// Entities without children keep this as it is set.
		/// </summary>
		public virtual IPersistenceEntity[] Children
		{
			get { return children; }
			set { children = value; }
		}
	}
}
