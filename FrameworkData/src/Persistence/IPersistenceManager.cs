using System;
using System.Collections;
using System.Data;

namespace Framework.Data.Persistence
{
	/// <summary>
	/// Maps IPersistenceEntity objects to database rows. Reads go by primary key, by foreign key,
	/// by a condition string or over all rows. Writes are insert, a full-row update, column updates
	/// and delete. In the column updates, paramTable maps property names to new values and conTable
	/// or condition limits the rows. Close ends use of the manager.
	/// </summary>
	public interface IPersistenceManager
	{
		#region Properties
		/// <summary>
		/// Exposes the database access object.
		/// </summary>
		Framework.Data.DataAccess.IDataAccess DataAccess
		{
			get;
		}
		/// <summary>
		/// Return current transaction.
		/// </summary>
		IDbTransaction CurrentTransaction
		{
			// Typed as the ADO.NET IDbTransaction rather than ITransaction, so commit and rollback
			// go through System.Data.
			get;
		}
		#endregion

		#region Methods for read operations
		/// <summary>
		/// Returns an entity by parent ID.
		/// </summary>
		/// <param name="PK">primary ID to query.</param>
		/// <returns>A entity object according to a kind of the database row,
		/// or null if that database row can't be found.</returns>
		IPersistenceEntity FindObjectByPrimaryKey(object PK); 	
	
		/// <summary>
		/// Returns an entity by key, the key being split into sub objects.<br>
		/// The order of the keys are undone.
		/// </summary>
		/// <param name="pe">a entity with only key values, normally.</param>
		/// <returns>a entity according to a kind of database row, 
		/// or null if that database row doesn't exist.</returns>
		IPersistenceEntity FindObjectByPrimaryKey(IPersistenceEntity pe);

		/// <summary>
		/// find out all the row with the foregin key
		/// </summary>
		/// <param name="returnEntityType">type of entity to be found out.</param>
		/// <param name="pe">object with primary key.</param>
		/// <returns>a entity array of objects.</returns>
		IPersistenceEntity[]  FindObjectsByFK(IPersistenceEntity pe, System.Type returnEntityType, IList paramList);
		/// <summary>
		/// find out all the row with the foregin key
		/// </summary>
		/// <param name="returnEntityType">type of entity to be found out.</param>
		/// <param name="pe">object with primary key.</param>
		/// <returns>a entity array of objects.</returns>
		IPersistenceEntity[]  FindObjectsByFK(IPersistenceEntity pe, System.Type returnEntityType);
		/// <summary>
		/// find out all the row with the foregin key
		/// </summary>
		/// <param name="returnEntityType">type of entity to be found out.</param>
		/// <param name="pe">object with primary key.</param>
		/// <returns>a entity array of objects.</returns>
		IPersistenceEntity[]  FindObjectsByFK(IPersistenceEntity pe, System.Type returnEntityType, string[] conditions);

		// Query methods with condition
		IPersistenceEntity[]  FindObjectsByCondition(string condition, System.Type returnEntityType);
		// Query all objects
		IPersistenceEntity[]  FindObjectsAll(IPersistenceEntity pe);
		#endregion

		#region Methods for write operations
		/// <summary>
		/// Inserts a entity's table into database table.
		/// </summary>
		void InsertObject(IPersistenceEntity pe);

		/// <summary>
		/// Updates all columns of the entity row into database.
		/// </summary>
		void UpdateObject(IPersistenceEntity pe);

		/// <summary>
		/// Update specific columns with specific values of the entity
		/// into database.
		/// </summary>
		/// <param name="pe">Entity</param>
		/// <param name="paramTable">For updating columns,key pair value for property name and value
		/// e.g. {Author,Value}  for Author = 'Value'</param>
		void UpdateObject(IPersistenceEntity pe, IDictionary paramTable);
		/// <summary>
		/// Update specific columns with specific values of the entity
		/// into database.
		/// </summary>
		/// <param name="pe">Entity</param>
		/// <param name="conTable">Query conditions</param>
		/// <param name="paramTable">For updating columns,key pair value for property name and value
		/// e.g. {Author,Value}  for Author = 'Value'</param>
		void UpdateObject(IPersistenceEntity pe, IDictionary paramTable, IDictionary conTable);
		/// <summary>
		/// Update specific columns with specific values of the entity
		/// into database.
		/// </summary>
		/// <param name="entityType">Entity type</param>
		/// <param name="conTable">Query conditions</param>
		/// <param name="paramTable">For updating columns,key pair value for property name and value
		/// e.g. {Author,Value}  for Author = 'Value'</param>
		void UpdateObject(System.Type entityType, IDictionary paramTable, IDictionary conTable);

		/// <summary>
		/// Update specific columns with specific values of the entity
		/// into database.
		/// </summary>
		/// <param name="pe">Entity</param>
		/// <param name="condition">Query condition</param>
		/// <param name="paramTable">For updating columns,key pair value for property name and value
		/// e.g. {Author,Value}  for Author = 'Value'</param>
		void UpdateObject(IPersistenceEntity pe, IDictionary paramTable, string condition);
		/// <summary>
		/// Deletes a entity row in the database identified by the entity's primary key.
		/// All the descendant details will also removed,
		/// unless you specify the 'containsSub=true' parameter definitely.
		/// </summary>
		/// <param name="includeSubEntity">
		/// Whether include sub-entity, true means include.
		/// </param>
		void DeleteObject(IPersistenceEntity pe, bool includeSubEntity);
		#endregion

		//Methods for closing the persistence manager
		void Close();
	}

	/// <summary>
	/// Every member has an explicit number and 5 is skipped, so Delete is 6. Renumbering changes
	/// any value cast to or from int.
	/// </summary>
	public enum SqlOperationType
	{
		SimpleSelect = 0,
		SelectByKey = 1,
		SelectByParent = 2,
		Insert = 3,
		Update = 4,
		Delete = 6,
		StoredProcedure = 7,
		Others = 8
	}
}
