namespace Framework.Data.Persistence
{
	/// <summary>
	/// <para>
	/// IPersistenceEntity is the interface containing all the attribute properties of Non-primitive
	/// type object.
	/// </para>
	/// </summary>
	public interface IPersistenceEntity
	{
		#region Properties

		//Get/Set the value of Name
		string Name
		{
			get;
			set;
		}

		//Get/Set the value of Children
		IPersistenceEntity[]  Children
		{
			// Sub-entities held as an array, so entities form a tree.
			get;
			set;
		}
		#endregion
	}
}
