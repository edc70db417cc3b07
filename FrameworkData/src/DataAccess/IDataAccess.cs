using System.Data;
using System.Collections;
using System.Xml;

namespace Framework.Data.DataAccess
{
	/// <summary>
	/// Interface for Database access with common operations.
	/// </summary>
	/// <remarks>
	/// </remarks>
	public interface IDataAccess
	{
		#region Properties
		/// <summary>
		/// Gets the connection object.
		/// </summary>
		IDbConnection DBConnection { get; }

		#endregion

		#region Methods

		/// <summary>
		/// Opens a database connection.
		/// </summary>
		void Open();

		/// <summary>
		/// Closes database connection
		/// </summary>
		void Close();

		/// <summary>
		/// Returns the ADO.NET transaction object, so callers commit or roll back through
		/// IDbTransaction rather than through ITransaction.
		/// </summary>
		IDbTransaction BeginTransaction();

		/// <summary>
		/// Returns the state whether the connection is closed or not.
		/// </summary>
		/// <returns>Whether the connection is closed or not.</returns>
		bool IsClosed { get; }


		/// <summary>
		/// Set logger for this Data-Access component.
		/// </summary>
		Framework.Core.Logger.ILogger Logger { get; set; }
		
		/// <summary>
		/// Executes sql statements and returns the number of rows affected.
		/// When using this method, please make sure that the number of sql question mask is as same as created sql statement.
		/// </summary>
		/// <param name="commandText">Parameterized sql statement</param>
		/// <returns>Rows Affected</returns>
		int ExecuteNonQuery(string commandText);
	
		/// <summary>
		/// Executes sql statements and returns the number of rows affected.
		/// When using this method, please make sure that the number of sql question mask is as same as created sql statement.
		/// </summary>
		/// <param name="commandText">Parameterized sql statement</param>
		/// <returns>Rows Affected</returns>
		int ExecuteNonQuery(string commandText, Hashtable ODBParams);

		/// <summary>
		/// Performs the query on the wrapped connection and returns it ADO.NET Dataset object.
		/// </summary>
		/// <returns>
		/// A System.Data.DataSet
		/// </returns>
		DataSet ExecuteDataset(string commandText);

		/// <summary>
		/// Overload of ExecuteDataset that also takes a table name for the DataSet it returns.
		/// </summary>
		DataSet ExecuteDataset(string commandText, string tableName);

		/// <summary>
		/// Reads a forward-only stream of data records from the database.
		/// The IDataReader methods are only valid when an IDataReader is positioned on a valid record.
		/// </summary>
		/// <returns>
		/// A System.Data.IDataReader
		/// </returns>
		IDataReader ExecuteReader(string commandText);
		

		/// <summary>
		/// Returns XmlReader
		/// </summary>
		/// <returns>
		/// A System.Xml.XmlReader
		/// </returns>
		XmlReader ExecuteXmlReader(string commandText);
		
		/// <summary>
		/// Returns the first column of the first row in the result set returned by the query.
		/// </summary>
		/// <returns>
		/// The first column of the first row in the result set, or a null reference 
		/// if the result set is empty.
		/// </returns>
		object ExecuteScalar(string commandText);

		#endregion
	}

	/// <summary>
	/// Separate from IDbTransaction: neither IDataAccess nor IPersistenceManager hands out an
	/// ITransaction, so an implementation must be obtained elsewhere.
	/// </summary>
	public interface ITransaction
	{
		/// <summary>
		/// Set commit
		/// </summary>
		void Commit(); 
		/// <summary>
		/// Set rollback
		/// </summary>
		void Rollback();	
	}
}
