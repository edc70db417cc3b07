/*
 * A singleton that maps entity objects to database rows by reflection and reads them back. SQL
 * text comes from SqlMaker, and the results fill the properties that carry a ColumnAttribute.
 * Every method that touches the database first opens the shared data accessor. Most of them also
 * begin one transaction when none is held and keep it in a field, so later calls run inside it
 * until Close drops it. Inserts, updates and deletes are never committed here; the caller commits
 * through CurrentTransaction, as the insert log message asks.
 */
using System;
using System.Collections;
using System.Data;
using System.Reflection;
using System.Text;

using Framework.Core.Logger;
using Framework.Core.Util;
using Framework.Data.DataAccess;

namespace Framework.Data.Persistence
{
	/// <summary>
	/// SimplePersistenceManager 的概要说明。
	/// </summary>
	public class SimplePersistenceManager : IPersistenceManager
	{
		/// <summary>
		/// The single shared instance, built when the type initializes; the constructor is private,
		/// so callers reach it through Instance.
		/// </summary>
		private static SimplePersistenceManager pm = new SimplePersistenceManager();
		/// <summary>
		/// Obtained once from the factory in the constructor and shared by every operation of the
		/// singleton.
		/// </summary>
		private IDataAccess dataAccess = null;
		/// <summary>
		/// Begun by the first operation that needs it and reused by all later ones until Close sets
		/// it back to null; no method here commits or rolls it back.
		/// </summary>
		private IDbTransaction transaction = null;
		// default is throw exception;
		private bool throwExceptionWhenNoDataUpdated = true;

		private SimplePersistenceManager()
		{
			dataAccess = DataAccessFactory.Instance.getDataAccess();		
		}

		public static SimplePersistenceManager Instance
		{
			get
			{
				if ( pm == null )
					pm = new SimplePersistenceManager();
				return pm;
			}
		}

		/// <summary>
		/// Current transcation
		/// </summary>
		public IDbTransaction CurrentTransaction 
		{
			get
			{
				return transaction;
			}
		}

		/// <summary>
		/// Get data accessor
		/// </summary>
		public IDataAccess DataAccess 
		{
			get
			{
				return dataAccess;
			}
		}

		/// <summary>
		/// When true, UpdateOrDeleteObject throws if a statement affects zero rows; InsertObject
		/// ignores this flag and always throws on zero rows.
		/// </summary>
		public bool ThrowExceptionWhenNoDataUpdated 
		{
			set
			{
				throwExceptionWhenNoDataUpdated = value;
			}
			get
			{
				return throwExceptionWhenNoDataUpdated;
			}
		}

		/// <summary>
		/// The key is given as an entity holding its values.
		/// </summary>
		public IPersistenceEntity FindObjectByPrimaryKey( object PK )
		{
			// The key must itself be an IPersistenceEntity; any other object fails the cast with
			// InvalidCastException.
			return FindObjectByPrimaryKey( (IPersistenceEntity)PK );
		}

		public IPersistenceEntity FindObjectByPrimaryKey( IPersistenceEntity pe )
		{
			// The passed entity is both key and target: its key values build the select, and the
			// found column values are written back into this same instance, which is returned.
			string sql = SqlMaker.Instance.GenerateSelectByPKSql( pe );
			if ( sql == null || sql.Length == 0 )
				throw new ArgumentNullException("Empty SQL statement specified to be executed");

			IDataReader reader = null;
			// Maps each result column name to its ordinal without regard to case, so a ColumnName
			// of "UserId" matches a reader column "USERID".
			Hashtable columnIndex = new Hashtable( StringComparer.OrdinalIgnoreCase );
			this.dataAccess.Open();
			if ( this.transaction == null )
				this.transaction = this.dataAccess.BeginTransaction();
			try
			{
				LogManager.Instance.GetLogger().Debug( this, "Executing : " + sql );
				reader = this.dataAccess.ExecuteReader( sql );
			}
			catch ( Exception e )
			{
				LogManager.Instance.GetLogger().Error( this, e );
				throw new PersistenceFindObjectException("Find object failed!" + e.Message);
			}

			// only one object retrieved
			if ( reader.Read()) 
			{
				PropertyInfo[] properties = pe.GetType().GetProperties();
				columnIndex.Clear();
				for ( int i = 0; i < reader.FieldCount; i ++ )
					columnIndex.Add( reader.GetName( i ), i );
				for ( int i = 0; i < properties.Length; i ++ ) 
				{
					// set the value of properties with ColumnAttribute
					ColumnAttribute[] ca = (ColumnAttribute[])Attribute.GetCustomAttributes( properties[i], typeof( ColumnAttribute ) );
					// Key columns are skipped because the entity already holds them, and columns
					// that are absent from the result leave their property untouched.
					if ( ca.Length > 0 && ca[0] != null && !(ca[0] is PKAttribute) && columnIndex[ ca[0].ColumnName ] != null ) 
					{
						int index = Convert.ToInt32( columnIndex[ ca[0].ColumnName ] );
						LogManager.Instance.GetLogger().Debug( this, index + " Set value to " + ca[0].ColumnName );
						object objValue = null;
						try 
						{
							objValue = reader.GetValue( index );
							// A DBNull value leaves the property at whatever value it already had.
							if ( objValue != null && objValue != System.DBNull.Value  )
								properties[i].SetValue( pe, objValue, null );
						}
						catch ( Exception e )
						{
							throw new PersistenceFindObjectException( "Failed to set value as type " + objValue.GetType().Name + " to " + ca[0].ColumnName, e );
						}
					}
				}
			}
			else
			{
				reader.Close();
				// A missing row is an error here, whereas FindObjects returns an empty array
				// instead.
				throw new PersistenceFindObjectException("No object found by name: "+ pe.Name );
			}
			reader.Close();
			this.dataAccess.Open();
			return pe;
		}


		public IPersistenceEntity[] FindObjectsAll( IPersistenceEntity pe )
		{
			// generate sql string return objects of pe's type
			string sql = SqlMaker.Instance.GenerateSelectAllSql( pe.GetType() );

			return this.FindObjects( sql, pe.GetType() );
		}

		public IPersistenceEntity[] FindObjectsByFK( IPersistenceEntity pe, Type returnEntityType, IList paramList  )
		{
			// generate sql string return objects
			string sql = SqlMaker.Instance.GenerateSelectByFKSql( pe, returnEntityType, paramList );
			return this.FindObjects( sql, returnEntityType );
		}


		public IPersistenceEntity[] FindObjectsByFK( IPersistenceEntity pe, Type returnEntityType )
		{
			// generate sql string return objects
			string sql = SqlMaker.Instance.GenerateSelectByFKSql( pe, returnEntityType, null );
			return this.FindObjects( sql, returnEntityType );
		}

		public IPersistenceEntity[] FindObjectsByFK( IPersistenceEntity pe, Type returnEntityType, string[] conditions )
		{
			// generate sql string return objects
			string sql = SqlMaker.Instance.GenerateSelectByFKSql( pe, returnEntityType, null );

			// join conditions
			for ( int i = 0; i < conditions.Length; i ++ )
				sql = sql + " AND " + conditions[i];

			return this.FindObjects( sql, returnEntityType );
		}

		/// <summary>
		/// Find All objects meet the condition
		/// </summary>
		/// <param name="condition"></param>
		/// <param name="returnEntityType"></param>
		/// <returns></returns>
		public IPersistenceEntity[] FindObjectsByCondition( String condition, Type returnEntityType )
		{
			// generate sql string return objects
			string sql = SqlMaker.Instance.GenerateSelectAllSql( returnEntityType );

			// join condition
			sql = sql + " WHERE " + condition;

			return this.FindObjects( sql, returnEntityType );
		}

		/// <summary>
		/// Runs the given SELECT and builds one new instance of returnEntityType per row through
		/// its parameterless constructor. Each instance is filled from the columns whose names
		/// match its ColumnAttribute names.
		/// </summary>
		private IPersistenceEntity[] FindObjects( string sql, Type returnEntityType )
		{
			if ( sql == null || sql == string.Empty )
				throw new ArgumentNullException("Empty SQL statement specified to be executed");

			IDataReader reader = null;
			ArrayList returnObjects = new ArrayList();
			Hashtable columnIndex = new Hashtable( StringComparer.OrdinalIgnoreCase );
			this.dataAccess.Open();
			if ( this.transaction == null )
				this.transaction = this.dataAccess.BeginTransaction();
			try
			{
				LogManager.Instance.GetLogger().Debug( this, "Executing : " + sql );
				reader = this.dataAccess.ExecuteReader( sql );
			}
			catch ( Exception e )
			{
				LogManager.Instance.GetLogger().Error(this, e );
				throw new PersistenceFindObjectException("Find object failed!" + e.Message );
			}

			PropertyInfo[] refProperties = returnEntityType.GetProperties();

			IPersistenceEntity objPE;			
			int nIndex = 0;
			while ( reader.Read()  )
			{
				// The column map is built once, on the first row, since every row of one reader
				// has the same columns.
				if ( nIndex == 0 )
				{
					columnIndex.Clear();
					for ( int i = 0; i < reader.FieldCount; i ++ )
						columnIndex.Add( reader.GetName( i ), i );
				}
				objPE = (IPersistenceEntity)Activator.CreateInstance( returnEntityType );
				for ( int i = 0; i < refProperties.Length; i ++ ) 
				{
					ColumnAttribute[] ca = (ColumnAttribute[])Attribute.GetCustomAttributes( refProperties[i], typeof( ColumnAttribute ) );
					// Unlike FindObjectByPrimaryKey, key columns are copied here as well, because
					// the instances start empty.
					if ( ca.Length > 0 && ca[0] != null ) 
					{
						string attrName = ca[0].ColumnName;
						if ( columnIndex[ attrName ] != null )
						{
							int index = Convert.ToInt32( columnIndex[ attrName ] );

							object objValue = reader.GetValue( index );

							if ( objValue != null && objValue != System.DBNull.Value  ) 
								refProperties[i].SetValue( objPE, objValue, null  );
						}
					}
				}
				returnObjects.Add( objPE );
				nIndex ++;
			}
			reader.Close();
			this.dataAccess.Open();
			LogManager.Instance.GetLogger().Info( this, "Found {0} {1} entities.", returnObjects.Count, returnEntityType.Name );
			// ToArray with the element type yields a typed array, so the cast to
			// IPersistenceEntity[] succeeds; zero rows give an empty array.
			return (IPersistenceEntity[])returnObjects.ToArray( returnEntityType );
		}


		public void InsertObject( IPersistenceEntity pe )
		{
			this.dataAccess.Open();
			if ( this.transaction == null )
				this.transaction = this.dataAccess.BeginTransaction();
			
			// get new id for autoincrement column
			PropertyInfo pi = AttributeUtil.GetPropertyByAttributeType( pe.GetType(), typeof( IncreasePKAttribute ) );
			if ( pi != null ) 
			{
				// the IDs come from the table of the class declaring the key, so a project and a folder never share one
				TableAttribute ta = (TableAttribute)Attribute.GetCustomAttribute( pi.DeclaringType, typeof( TableAttribute ) );
				// GetNewID runs its commands on the shared transaction, so the counter update
				// belongs to the same transaction as the insert that follows.
				long newID = this.GetNewID( ta.TableName );
				LogManager.Instance.GetLogger().Info( this, "New ID which retrieved from DB : " + newID );
				// The new ID is a boxed long, so the key property must be declared as long or
				// SetValue throws.
				pi.SetValue( pe, newID, null );
			}

			// insert row
			string sql = SqlMaker.Instance.GenerateInsertSql( pe );
			int count = 0;
			try 
			{
				// BlobDatas is read right after the insert SQL is generated, so it goes with that
				// statement.
				count = this.dataAccess.ExecuteNonQuery( sql, SqlMaker.Instance.BlobDatas );
			}
			catch ( Exception e )
			{
				LogManager.Instance.GetLogger().Error(this, e );
				throw new PersistenceInsertException( e.Message );
			}
			// Zero affected rows counts as failure whatever ThrowExceptionWhenNoDataUpdated says.
			if ( count <= 0 )
			{
				
				LogManager.Instance.GetLogger().Error(this, "Insert failed : " + sql );
				throw new PersistenceInsertException( "Return row is below one." );
			}

			LogManager.Instance.GetLogger().Info( this,
				"Object '{0}' has been inserted into DB sucessfully without commit, please commit manully.", pe.Name );
		}

		/// <summary>
		/// Get new ID by table's name. Primary key is necessory.
		/// </summary>
		/// <param name="tableNameKey"></param>
		/// <returns></returns>
		private long GetNewID( string tableNameKey )
		{
			// Reads the counter row for the table, returns its value and stores that value plus
			// one. If there is no row, it inserts one holding 2 and returns 1, so the next call
			// reads 2, writes 3 and returns 2. It returns 0 when the write affects no row, and 1
			// without touching the database when the connection isn't open.
			long newID = 1;
			if ( this.dataAccess.DBConnection.State != ConnectionState.Open )
				return newID;

			IDbCommand cmd = this.dataAccess.DBConnection.CreateCommand();
			// Enlisting the command in the shared transaction keeps the counter change tied to the
			// pending insert.
			cmd.Transaction = this.transaction;

			// select
			cmd.CommandText = "SELECT NewID FROM Sys_New_ID" +
				"\tWHERE TableName = '" + tableNameKey + "'";
			object obj = cmd.ExecuteScalar();
			if ( obj == null )
			{
				LogManager.Instance.GetLogger().Warning( this , "New ID for increment not found, create new with 0." + cmd.CommandText );

				// insert 2 
				cmd.CommandText = "INSERT INTO Sys_New_ID VALUES( '" + tableNameKey + "', 2)";
				if ( cmd.ExecuteNonQuery() <= 0 )
				{
					LogManager.Instance.GetLogger().Error( this, "Create new ID failed." + cmd.CommandText );
					return 0;
				}
				else
					return newID;
			}

			// update
			newID = Convert.ToInt64( obj );
			// The row is stored one ahead of the value returned, so the stored value is always the
			// next ID to hand out.
			cmd.CommandText = "UPDATE Sys_New_ID SET NewID = " + (newID + 1) +
				" WHERE  TableName = '" + tableNameKey + "'";
			if ( cmd.ExecuteNonQuery() <= 0 )
			{
				LogManager.Instance.GetLogger().Error( this, "Increase new ID failed." + cmd.CommandText );
				return 0;
			}
			return newID;
		}

		/// <summary>
		/// Update entity
		/// </summary>
		/// <param name="pe"></param>
		public void UpdateObject( IPersistenceEntity pe )
		{
			// The blob values that SqlMaker holds after generating the update are passed along
			// with that statement.
			string sql = SqlMaker.Instance.GenerateUpdateSql( pe );
			UpdateOrDeleteObject( sql, SqlMaker.Instance.BlobDatas );
		}

		public void UpdateObject( IPersistenceEntity pe, IDictionary paramTable )
		{
			throw new NotImplementedException("UpdateObject not implemented");
		}


		/// <summary>
		/// Update entity use reflection
		/// </summary>
		/// <param name="pe"></param>
		/// <param name="paramTable"></param>
		/// <param name="conTable"></param>
		public void UpdateObject(IPersistenceEntity pe, IDictionary paramTable,IDictionary conTable)
		{
			if(pe==null)
			{
				throw new PersistenceUpdateException("Can not update a empty object");
			}
			//first generate a sql stringg
			string sql=SqlMaker.Instance.GenerateUpdateSql(pe.GetType(),paramTable,conTable);
			UpdateOrDeleteObject(sql);

		}

		/// <summary>
		/// Update entity use reflection
		/// </summary>
		/// <param name="entityType"></param>
		/// <param name="paramTable"></param>
		/// <param name="conTable"></param>
		public void UpdateObject(Type entityType, IDictionary paramTable,IDictionary conTable)
		{
			//first generate a sql stringg
			string sql = SqlMaker.Instance.GenerateUpdateSql(entityType ,paramTable,conTable);
			UpdateOrDeleteObject(sql);

		}


		/// <summary>
		/// Update table entity use reflection, use conditions
		/// </summary>
		/// <param name="pe"></param>
		/// <param name="paramTable"></param>
		/// <param name="condition"></param>
		public void UpdateObject( IPersistenceEntity pe, IDictionary paramTable, string condition )
		{
			// Builds the UPDATE by hand. Each dictionary entry becomes "key = ?", quoted or not by
			// the type of its value, so {Name:"a", Age:3} gives "Name = '?' , Age = ?". SetParam
			// then receives both the column list and the dictionary. The condition follows WHERE
			// as given.
			TableAttribute tbAttribute = (TableAttribute)Attribute.GetCustomAttribute( pe.GetType(), typeof( TableAttribute ) );
			StringBuilder sb = new StringBuilder( "UPDATE " );
			sb.Append( tbAttribute.TableName ).Append( " SET " );

			// join column
			string columns = null;
			// A null value is treated as a string, so its placeholder is quoted.
			foreach ( DictionaryEntry de in paramTable )
				columns = SqlJoinUtil.JoinColumnSetValues( columns, de.Key.ToString(), SqlJoinUtil.ValueType( de.Value ) );
			sb.Append( SqlMaker.Instance.SetParam( columns, paramTable ) ).Append( " WHERE " );

			// join condition
			sb.Append( condition );
			this.UpdateOrDeleteObject( sb.ToString() );
		}

		/// <summary>
		/// Delete entity
		/// </summary>
		/// <param name="pe"></param>
		/// <param name="includeSubEntity"></param>
		public void DeleteObject( IPersistenceEntity pe, bool includeSubEntity )
		{
			// GenerateDeleteSql returns the child-row delete first and the entity delete second;
			// the child statement may be null.
			string[] sqls = SqlMaker.Instance.GenerateDeleteSql( pe );
			string sqlDeleteSub = sqls[0];
			string sqlDelete = sqls[1];

			// Children are deleted before the entity itself. With ThrowExceptionWhenNoDataUpdated
			// true, an entity with no children makes this first delete throw.
			if ( includeSubEntity && sqlDeleteSub != null )
				this.UpdateOrDeleteObject( sqlDeleteSub );
			this.UpdateOrDeleteObject( sqlDelete );
		}

		/// <summary>
		/// 更新或删除
		/// </summary>
		/// <param name="sql"></param>
		/// <param name="blobDatas">the blob values of an update by entity, by parameter name</param>
		private void UpdateOrDeleteObject( string sql, Hashtable blobDatas = null )
		{
			Console.Out.WriteLine("Update object :" + sql );
			this.dataAccess.Open();
			if ( this.transaction == null )
				this.transaction = this.dataAccess.BeginTransaction();
			int iCount=0;
			try
			{
				iCount = this.dataAccess.ExecuteNonQuery( sql, blobDatas );
			}
			catch ( Exception e )
			{
				LogManager.Instance.GetLogger().Error( this, e.Message + " : " + sql );
				throw e;
			}
			// The zero-row check is what NoPersistenceUpdatedException reports, and it is skipped
			// when the flag is false.
			if ( iCount <= 0 && this.throwExceptionWhenNoDataUpdated )
			{
				LogManager.Instance.GetLogger().Error(this, "Update failed : " + sql );
				throw new NoPersistenceUpdatedException( "No entities have been updated" );
			}
			LogManager.Instance.GetLogger().Info( this, "Update object successfully! affected " + iCount + " rows" );
		}

		/// <summary>
		/// Query children count of entity pe
		/// </summary>
		/// <param name="pe"></param>
		/// <param name="childEntityType">children entity for count</param>
		/// <param name="columnName"></param>
		/// <param name="condition"></param>
		/// <returns></returns>
		public int QueryChildrenCount( IPersistenceEntity pe, Type childEntityType, string columnName, string condition )
		{
			// Replaces the select list with COUNT of the given column, so the FK query returns a
			// single number; an extra condition is appended with AND.
			System.Collections.IList param = new ArrayList();
			param.Add( " COUNT(" + columnName + ") " );
			string sql = SqlMaker.Instance.GenerateSelectByFKSql( pe, childEntityType, param );
			if ( condition != null )
				sql = sql + " AND " + condition;
			// Opens the accessor but begins no transaction, unlike the other queries.
			this.dataAccess.Open();
			object count = this.dataAccess.ExecuteScalar( sql );
			// A null scalar converts to 0.
			int iReturn = Convert.ToInt32( count );
			LogManager.Instance.GetLogger().Debug( this, "{0} children entity of entity {1} have been found ", iReturn, pe.Name );
			return iReturn;
		}

		/// <summary>
		/// 关闭链接
		/// </summary>
		public void Close()
		{
			// Drops the transaction reference without committing or rolling back; the next
			// operation begins a new transaction.
			this.transaction = null;
			this.dataAccess.Close();
		}	
	}
}
