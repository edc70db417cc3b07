/*
 * Builds SQL text for INSERT, UPDATE, DELETE and SELECT from the table, column, key, blob and
 * mapping attributes on entity classes, and then writes the entity's own values into that text.
 * Each Generate method calls init to load the table name into the shared tableName field. It then
 * looks for a statement template in SqlCache under a key made of the type and the operation, and
 * builds and stores the template on a miss. The template goes to SetParam, which fills '?' (column
 * values) and '#' (key values) one after another through ReplacePlaceHolder and parks blob values
 * in BlobDatas for the caller. All of this state lives in the one instance returned by Instance.
 */
using System;
using System.Reflection;
using System.Text;
using System.Collections;
using System.Collections.Generic;
using Framework.Core.Logger;
using Framework.Core.Util;

namespace Framework.Data.Persistence
{
	/// <summary>
	/// SqlMaker create Sql according different operations
	/// </summary>
	public sealed class SqlMaker
	{
		#region define variables
		//single instance mode
		private static SqlMaker sqlMaker = new SqlMaker();

		/// <summary>
		/// Initial StringBuilder capacities; they only size buffers and never limit the length of a
		/// statement.
		/// </summary>
		private const int DEFAULT_SQL_SIZE = 64;
		private const int DEFAULT_INSERT_SQL_SIZE = 256;
		private const int DEFAULT_UPDATE_SQL_SIZE = 128;
		private const int DEFAULT_SELECT_SQL_SIZE = 64;
		private const int DEFAULT_DELETE_SQL_SIZE = 32;
		/// <summary>
		/// Templates keyed by the entity type's text plus the operation name, with extra parts for
		/// some operations; values are strings, except for DELETE, which stores a two-element
		/// string array.
		/// </summary>
		private Hashtable SqlCache = null;
		/// <summary>
		/// Blob values from the last entity-based SetParam call, keyed by TempValueName; every such
		/// call clears it first, so callers must read it before generating the next statement.
		/// </summary>
		private Hashtable blobDatas = null;
		
		/// <summary>
		/// Written by init and read by every builder; a failed init leaves the previous table name
		/// in place.
		/// </summary>
		private string tableName = string.Empty;
		#endregion

		#region Constructor
		private SqlMaker()
		{
			SqlCache = new Hashtable();
			blobDatas = new Hashtable();
		}
		#endregion

		#region Properties
		/// <summary>
		/// SqlMaker instance instance.
		/// </summary>
		public static SqlMaker Instance
		{
			get{ return sqlMaker; }
		}
		/// <summary>
		/// Blob datas used to hold the real data objects got from persistence entity for temporarly work.
		/// </summary>
		public Hashtable BlobDatas
		{
			get{ return blobDatas; }
		}
		#endregion

		#region Methods for initializing and common methods
		/// <summary>
		/// Initialize the table name for all sql statemenets to be created.
		/// </summary>
		/// <param name="entityType">entity type with table-name</param>
		/// <returns>true : table name is got successfully.
		///          false: table name is not exist for entity type.</returns>
		public bool init(System.Type entityType)
		{
			//get table-name attribute
			TableAttribute tableAttr = (TableAttribute)Attribute.GetCustomAttribute(entityType, typeof(TableAttribute));
			if(tableAttr != null)
			{
				tableName = tableAttr.TableName;
				return true;
			}
			else
			{
				LogManager.Instance.GetLogger().Error(this, "Initialize entity failed!");
				return false;
			}
		}
		#endregion
		#region Methods for insert,update,delete and select SQL statements

		//generate INSERT sql
		public string GenerateInsertSql(IPersistenceEntity pe)
		{
			init(pe.GetType());
			// The key is the type's full name followed by the operation name, e.g. type Shop.Order
			// gives "Shop.OrderInsert".
			string sql = (string)SqlCache[pe.GetType()+SqlOperationType.Insert.ToString()];//retrieve sql from SqlCache by entity type
			StringBuilder insertSql = new StringBuilder(DEFAULT_INSERT_SQL_SIZE);
			// Properties are read on every call because SetParam needs them even when the template
			// comes from the cache.
			PropertyInfo[] pInfos = pe.GetType().GetProperties();
			
			if(sql == null)
			{
				insertSql.Append("INSERT INTO ").Append(tableName);
				insertSql.Append("(");
				string propNames = string.Empty;
				string propValues = string.Empty;
				for(int i=0; i<pInfos.Length; i++)
				{
					// Each column defaults to a '?' placeholder; a BlobAttribute met before the
					// ColumnAttribute on the same property swaps it for a named @ parameter, whose
					// value SetParam stores in BlobDatas.
					string pv = "?";
					Type type = pInfos[i].PropertyType;
					Attribute[] attributes = Attribute.GetCustomAttributes(pInfos[i],false);
					for(int j=0; j<attributes.Length; j++)
					{
						if(attributes[j] is BlobAttribute)
						{
					                //if the attribute is blob, replace value ? to @BLOB
							LogManager.Instance.GetLogger().Debug(this, "Encountered a blob object");
							pv = "@"+((BlobAttribute)attributes[j]).TempValueName;
						}
						if(attributes[j] is ColumnAttribute)
						{
							propNames = SqlJoinUtil.JoinColumnsByComma(propNames, ((ColumnAttribute)attributes[j]).ColumnName);
							propValues = SqlJoinUtil.joinColumnVlues(propValues, pv, type);
							// Stops at the first ColumnAttribute, so each property contributes one
							// column name and one value.
							break;
						}
					}
				}
				insertSql.Append(propNames).Append(" ) VALUES ( ").Append(propValues).Append(")");
				sql = insertSql.ToString();
				// Add is only reached on a cache miss, so it never meets an existing key.
				SqlCache.Add(pe.GetType() + SqlOperationType.Insert.ToString(), sql);
			}
			LogManager.Instance.GetLogger().Debug(this, "Created INSERT sql statement is : " + sql);
			// Even a cached template is filled afresh from this entity's current values.
			return SetParam(pe, sql, pInfos, SqlOperationType.Insert);
		}

		//generate UPDATE sql
		public string GenerateUpdateSql(IPersistenceEntity pe)
		{
			init(pe.GetType());

			string sql = (string)SqlCache[pe.GetType()+SqlOperationType.Update.ToString()];
			StringBuilder updateSql = new StringBuilder(DEFAULT_UPDATE_SQL_SIZE);
			PropertyInfo[] pInfos = pe.GetType().GetProperties();
			
			if(sql == null)
			{
				updateSql.Append("UPDATE ").Append(tableName).Append(" SET ");
				string propValuePairs = string.Empty;
				string propPkPair = string.Empty;
				for(int i=0; i<pInfos.Length; i++)
				{
					Type type = pInfos[i].PropertyType;
					Attribute[] attributes = Attribute.GetCustomAttributes(pInfos[i],false);
					for(int j=0; j<attributes.Length; j++)
					{	
						// The else-if order matters: the casts rely on PKAttribute and
						// BlobAttribute being ColumnAttributes, so testing them first keeps key
						// columns in WHERE and gives blob columns their named parameter instead of
						// a plain SET pair.
						if(attributes[j] is PKAttribute)
							propPkPair = SqlJoinUtil.JoinPKCondition (propPkPair, " AND ", ((ColumnAttribute)attributes[j]).ColumnName,type);
						else if(attributes[j] is BlobAttribute)
							// a blob column takes the parameter @ + TempValueName, as in INSERT
							propValuePairs = SqlJoinUtil.JoinColumnsByComma (propValuePairs, ((ColumnAttribute)attributes[j]).ColumnName + " = @" + ((BlobAttribute)attributes[j]).TempValueName);
						else if(attributes[j] is ColumnAttribute)
							propValuePairs = SqlJoinUtil.JoinColumnSetValues (propValuePairs, ((ColumnAttribute)attributes[j]).ColumnName,type);
					}
				}
				// Template shape is SET pairs, then WHERE with the AND-joined key conditions;
				// SetParam fills '?' in SET and '#' in WHERE.
				updateSql.Append(propValuePairs).Append(" WHERE ").Append(propPkPair);
				sql = updateSql.ToString();
				SqlCache.Add(pe.GetType() + SqlOperationType.Update.ToString(), sql);
			}
				
			return SetParam(pe, sql, pInfos, SqlOperationType.Update);
		}

		//generate UPDATE sql
		public string GenerateUpdateSql(System.Type entityType, IDictionary paramTable, IDictionary conTable)
		{
			init (entityType);

			// The "2" keeps this key apart from the entity-based UPDATE key. The SET and WHERE
			// names are appended in the dictionaries' enumeration order, so a cached template is
			// reused only when the names arrive in that same order as the values that will fill
			// it.
			string cacheKey = entityType+"2"+SqlOperationType.Update.ToString()+SqlMakerHelper.Instance.GenerateCacheKey4Update(paramTable,conTable);
			string sql = (string)SqlCache[cacheKey];	
			StringBuilder updateSql = null;
			//sql is not cached before, generate it.
			if(sql == null)
			{
				updateSql = new StringBuilder(DEFAULT_UPDATE_SQL_SIZE);
				updateSql.Append("UPDATE ").Append(tableName).Append(" SET ");
				string propValuePairs = null;
				string propPkPair = null;
				//Create the SET clause of the sql
				foreach(DictionaryEntry de in paramTable)
					propValuePairs = SqlJoinUtil.JoinColumnSetValues (propValuePairs, de.Key.ToString(), SqlJoinUtil.ValueType(de.Value));
				updateSql.Append(propValuePairs);
				//Create the WHERE clause of the sql
				if(conTable.Count > 0)
				{
					// With an empty conTable no WHERE clause is written, so the statement applies
					// to every row of the table.
					updateSql.Append(" WHERE ");
					foreach(DictionaryEntry de in conTable)
					{
						propPkPair = SqlJoinUtil.JoinColumnCondition (propPkPair, " AND ",de.Key.ToString(),  SqlJoinUtil.ValueType(de.Value));
						Console.Out.WriteLine(SqlJoinUtil.ValueType(de.Value));
					}
					updateSql.Append(propPkPair);
				}
				sql = updateSql.ToString();
				//put the sql in the cache
				SqlCache.Add(cacheKey, sql);
			}
			//Set actual parameter for paramTable and conTable to the sql
			int position = 0;
			// position carries over from the SET values into the conditions, so condition values
			// fill the placeholders after the last SET value rather than starting again at the
			// first one.
			sql = SetParam(sql, paramTable, ref position);
			sql = SetParam(sql, conTable, ref position);
			
			return sql;
		}
		//generate DELETE sql.
		//Include two sqls, one is for deleting children, one is for deleting parent
		//If parent entity ocntains a child container with one-to-many mapping, deleting parent
		//will not cause deleting child automatically, therefore we need a individual sql to delete
		//all the descendants.
		public string[] GenerateDeleteSql(IPersistenceEntity pe)
		{
			
			// Cached as a pair: [0] deletes child rows and is null when the entity has no
			// one-to-many property; [1] deletes the entity's own row and is run second.
			string[] sqls = (string[])SqlCache[pe.GetType()+SqlOperationType.Delete.ToString()];
			StringBuilder deleteSql = new StringBuilder(DEFAULT_DELETE_SQL_SIZE);
			PropertyInfo[] pInfos = pe.GetType().GetProperties();
			
			if(sqls == null || sqls.Length <= 0)
			{
				LogManager.Instance.GetLogger().Debug(this, " SQL statement is not exist in cache, regenerate it.");
				// generate sql for the first time
				init(pe.GetType());
				sqls = GenerateDeleteSql(pInfos);
				SqlCache[pe.GetType()+SqlOperationType.Delete.ToString()] = sqls;
			}
			string[] retValue = new string[2];
			// Both statements take their '#' values from the entity's key properties, in property
			// order.
			retValue[0]= sqls[0] == null ? null : SetParam(pe, sqls[0], pInfos, SqlOperationType.Delete);
			retValue[1]= SetParam(pe, sqls[1], pInfos, SqlOperationType.Delete);
			LogManager.Instance.GetLogger().Debug(this, "Sql statement generated is : " + retValue[0]);
			LogManager.Instance.GetLogger().Debug(this, "Sql statement generated is : " + retValue[1]);
			return retValue;
		}
		
		/// <summary>
		/// One pass over the properties: key properties add conditions to the parent WHERE, and
		/// one-to-many properties add foreign-key conditions to the child WHERE.
		/// </summary>
		private string[] GenerateDeleteSql(PropertyInfo[] propertyInfos)
		{
			string deleteSql = "DELETE FROM ";
			string deleteParentSql = deleteSql + tableName;//for deleting parent
			string deleteChildrenSql = deleteSql;//for deleting children
			string propPkPairs = string.Empty;
			string propFkPairs = string.Empty;

			for(int i=0; i<propertyInfos.Length; i++)
			{
				PropertyInfo info = propertyInfos[i];
				Attribute[] attributes = Attribute.GetCustomAttributes(propertyInfos[i],false);
				for(int j=0; j<attributes.Length; j++)
				{	
					if(attributes[j] is PKAttribute)
					{
						string columnName = ((ColumnAttribute)attributes[j]).ColumnName;
						propPkPairs = SqlJoinUtil.JoinPKCondition (propPkPairs, " AND ", columnName,info.PropertyType);
					}
					else if(attributes[j] is OneToManyAttribute)
					{
						OneToManyAttribute otma = (OneToManyAttribute)attributes[j];
						// for deleting all children
						if(deleteChildrenSql.Equals(deleteSql))
						{
							TableAttribute ta = (TableAttribute)Attribute.GetCustomAttribute(otma.SubEntity, typeof(TableAttribute));
							string tn = ta.TableName;
							deleteChildrenSql += tn;
						}
												
						string subFkName = ((OneToManyAttribute)attributes[j]).SubFKName;
						propFkPairs = SqlJoinUtil.JoinPKCondition (propFkPairs, " AND ", subFkName,info.PropertyType);
					}
				}
			}
			deleteParentSql += " WHERE ";
			deleteChildrenSql += " WHERE ";
			deleteParentSql += propPkPairs;
			deleteChildrenSql += propFkPairs;

			string[] returnValue = new string[2];
			returnValue[0] = propFkPairs.Length == 0 ? null : deleteChildrenSql; //deleting children sql first, none without a child table
			returnValue[1] = deleteParentSql; //deleting parent sql second
			return returnValue;
		}
		
		/// <summary>
		/// Generate sql for query by key
		/// </summary>
		/// <param name="pe">IPersistenceEntity</param>
		/// <returns></returns>
		public string GenerateSelectByPKSql(IPersistenceEntity pe)
		{
			// Keyed like the other entity templates, e.g. "Shop.OrderSelectByKey".
			string sql = (string)SqlCache[pe.GetType()+SqlOperationType.SelectByKey.ToString()];
			StringBuilder selectSql = new StringBuilder(DEFAULT_INSERT_SQL_SIZE);
			PropertyInfo[] pInfos = pe.GetType().GetProperties();
			
			if(sql == null)
			{
				LogManager.Instance.GetLogger().Info(this, " SQL statement is not exist in cache, regenerate it.");
				// generate sql for the first time
				if(!init(pe.GetType()))return null;
				selectSql.Append("SELECT ").Append("*");
				selectSql.Append(" FROM ").Append(tableName).Append(" WHERE ");
				string value = string.Empty;
				for(int i=0; i<pInfos.Length; i++)
				{
					PKAttribute pka = (PKAttribute)Attribute.GetCustomAttribute(pInfos[i],typeof(PKAttribute));
					if(pka != null)
					{
						LogManager.Instance.GetLogger().Debug(this, pka.ColumnName);
						// Every key property adds an AND-joined condition, so a compound key needs
						// all of its values.
						value = SqlJoinUtil.JoinPKCondition(value, " AND ", pka.ColumnName, pInfos[i].PropertyType);
					}
				}
				selectSql.Append(value);
				sql = selectSql.ToString();
				SqlCache[pe.GetType()+SqlOperationType.SelectByKey.ToString()] = sql;
			}
			else
				LogManager.Instance.GetLogger().Debug(this, "Get generated sql: " + sql);

			sql = SetParam (pe, sql, pInfos, SqlOperationType.SelectByKey);
			return sql;
		}

		/// <summary>
		/// Generate sql for querying all rows of the entity's table
		/// </summary>
		/// <param name="entityType">entity type</param>
		/// <returns></returns>
		public string GenerateSelectAllSql(System.Type entityType)
		{
			// Not cached; the statement is rebuilt on each call and needs no values.
			if(!init(entityType))return null;
			StringBuilder selectSql = new StringBuilder(DEFAULT_INSERT_SQL_SIZE);
			selectSql.Append("SELECT ").Append("*");
			selectSql.Append(" FROM ").Append(tableName);
			
			return selectSql.ToString();
		}
	
		/// <summary>
		/// Generate sql for query by facote key
		/// Child entity must have many-to-one mapping property which refers to the parent Entity's name
		/// </summary>
		/// <param name="parentEntity"></param>
		/// <param name="childEntityType"></param>
		/// <returns></returns>
		public string GenerateSelectByFKSql(IPersistenceEntity parentEntity, System.Type childEntityType,  IList paramList)
		{
			//string type is a combination of class type and operation type
			string type = parentEntity.GetType().ToString() + childEntityType + SqlOperationType.SelectByParent.ToString();
			// The requested column names join the cache key, so each column list gets its own
			// template; a null list uses the key without columns.
			if(paramList != null)
				foreach(object column in paramList)
					type += "," + column;
			//check if the relationship between parent and child is legal
			if(!DBAttributeUtil.Match(parentEntity.GetType(),childEntityType))
			{
				LogManager.Instance.GetLogger().Error(this, "The relationship between parent entity and child entity is abnormal");
				return null;
			}
			// The relationship check above runs before the cache lookup, so it guards every call,
			// not only the first build.
			string sql = (string)SqlCache[type];
			string parentTableName = ((TableAttribute)Attribute.GetCustomAttribute(parentEntity.GetType(), typeof(TableAttribute))).TableName;
			StringBuilder selectSql = new StringBuilder(DEFAULT_INSERT_SQL_SIZE);
			PropertyInfo[] pInfos = null;
			
			if(sql == null)
			{
				LogManager.Instance.GetLogger().Info(this, " SQL statement is not exist in cache, regenerate it.");
				// generate sql for the first time
				init(childEntityType);
				selectSql.Append("SELECT ");
				//construct the SELECT clause, SELECT * or SELECT prop1,prop2...
				SqlJoinUtil.JoinColumnNames(selectSql, paramList);
				
				//construct FROM CLAUSE
				selectSql.Append(" FROM ").Append(tableName);
				
				//construct WHERE CLAUSE
				pInfos = childEntityType.GetProperties();
				string cnPairs = string.Empty;

				for(int i=0; i<pInfos.Length; i++)
				{
					// WHERE is written once, before the first property. Conditions come only from
					// many-to-one properties whose ParentTableName equals the parent's table name,
					// and only the first matching attribute per property counts.
					if(i == 0) selectSql.Append(" WHERE ");
					Attribute[] attributes = Attribute.GetCustomAttributes(pInfos[i],false);
					for(int j=0; j<attributes.Length; j++)
					{	
						if(attributes[j] is ManyToOneAttribute)
						{
							ManyToOneAttribute mea = (ManyToOneAttribute)attributes[j];
							if(mea.ParentTableName == parentTableName)
							{
								string cValue = string.Empty;
								//construct the QC(query condition)
								cValue = SqlJoinUtil.JoinColumnSetKeyValues(cValue, tableName +"." +mea.ColumnName, pInfos[i].PropertyType);
								cnPairs = SqlJoinUtil.JoinColumnsByAnd(cnPairs, cValue);
								break;
							}
						}
					}
				}
				selectSql.Append(cnPairs);
				sql = selectSql.ToString();
				LogManager.Instance.GetLogger().Debug(this, "SQL regenerated : " + sql);
				SqlCache[type] = sql;
			}
			else
				LogManager.Instance.GetLogger().Debug(this, "Get generated sql: " + sql);

			// Placeholders are filled from the parent's key properties, not the child's, in the
			// parent's property order.
			sql = SetParam (parentEntity, sql, parentEntity.GetType().GetProperties(), SqlOperationType.SelectByParent);
			return sql;
		}
		#endregion

		#region Methods for setting actual parameter into sqls.
		//set real values into the placeholders for each sql.
		/*
		* SqlOperationType parameter determines which placeholders
		* are replaced in different operations.
		* For INSERT, each '?' is replaced by a column value.
		* For UPDATE, each '?' is replaced by a column value and
		*             each '#' by a primary key value.
		* For DELETE and SELECT, each '#' is replaced by a primary key value.
		*/
		public string SetParam (IPersistenceEntity pe, string sql, PropertyInfo[] paramValues, SqlOperationType operationType)
		{
			// columnPos is where the next '?' search starts and keyPos where the next '#' search
			// starts; both persist across properties so that each value fills the next placeholder
			// in turn.
			object value = null;
			int columnPos = 0;
			int keyPos = 0;
			blobDatas.Clear();
			//iterate every property of pe
			for(int i=0; i<paramValues.Length; i++)
			{
				bool flag = false;
				Attribute[] attributes = Attribute.GetCustomAttributes(paramValues[i], false);
				for(int j=0; attributes != null && j<attributes.Length && flag == false; j++)
				{
					switch(operationType)
					{
						case SqlOperationType.Insert:
						{
							// A null property value becomes empty text before the bounds check and
							// the substitution.
							value = paramValues[i].GetValue(pe, null)==null?
								string.Empty: paramValues[i].GetValue(pe, null);
							if(attributes[j] is BlobAttribute)
							{
								// store the real blob data to be set later when insert
								blobDatas.Add(((BlobAttribute)attributes[j]).TempValueName, value);
							}
							else if(attributes[j] is ColumnAttribute)
							{
								// Set insert value to sql
								flag = true; //jump out of j 'for' loop
								// CheckBoundary throws PersistenceOutBoundaryException for
								// out-of-range values, which stops the build; its return value is
								// not used.
								SqlMakerHelper.Instance.CheckBoundary(
									paramValues[i].PropertyType, 
									(ColumnAttribute)attributes[j], 
									value);
								sql=ReplacePlaceHolder(sql, "?", value, ref columnPos, ref keyPos);
							}
							break;
						}
						case SqlOperationType.Update:
						{
							string placeHolder = string.Empty;
							if(attributes[j] is BlobAttribute)
							{
								// store the real blob data to be set later when update
								blobDatas.Add(((BlobAttribute)attributes[j]).TempValueName, paramValues[i].GetValue(pe, null));
								// break leaves only the switch, so the property's other attributes
								// are still examined; UPDATE has no flag to stop early.
								break;
							}
							if(attributes[j] is PKAttribute)
							{
								placeHolder = "#";
							}
							else if(attributes[j] is ColumnAttribute)
							{
								placeHolder = "?";
							}
							if((attributes[j] is PKAttribute) 
								|| (attributes[j] is ColumnAttribute))
							{
								value = paramValues[i].GetValue(pe, null)==null?
									string.Empty: paramValues[i].GetValue(pe, null).ToString();
								// set update value to sql
								if(placeHolder == "#")
								{
									// the keys stand in WHERE, after every value set so far
									keyPos = Math.Max(keyPos, columnPos);
									// For '#' the roles swap: keyPos advances, and columnPos is
									// shifted if it lies after the replaced key.
									sql=ReplacePlaceHolder(sql, placeHolder, value, ref keyPos, ref columnPos);
								}
								else
									sql=ReplacePlaceHolder(sql, placeHolder, value, ref columnPos, ref keyPos);
								SqlMakerHelper.Instance.CheckBoundary(paramValues[i].PropertyType, (ColumnAttribute)attributes[j], value);
							}
							else
							{
								continue;
							}
							break;
						}
						// Delete SQL just use PK value as its condition
						case SqlOperationType.SelectByKey:
						case SqlOperationType.SelectByParent:
						case SqlOperationType.Delete:
						{
							if(attributes[j] is PKAttribute)
							{
								value = paramValues[i].GetValue(pe, null)==null?
									string.Empty: paramValues[i].GetValue(pe, null).ToString();
								// Only key properties take part in these operations; other
								// attributes fall through to continue.
								sql=ReplacePlaceHolder(sql, "#", value, ref keyPos, ref columnPos);
							}
							else
							{
								continue;
							}
							break;
						}
					}
				}
			}
			LogManager.Instance.GetLogger().Info(this, "Set parameter to SQL statement and result is : " + sql);
			return sql;
		}
		/// <summary>
		/// Fills '?' placeholders from the start of the text, in the dictionary's enumeration
		/// order.
		/// </summary>
		public string SetParam(string sql, IDictionary values)
		{
			int position = 0;
			return SetParam(sql, values, ref position);
		}

		private string SetParam(string sql, IDictionary values, ref int position)
		{
			int otherPosition = 0;
			foreach(DictionaryEntry de in values)
				sql=ReplacePlaceHolder(sql, "?", de.Value, ref position, ref otherPosition);
			LogManager.Instance.GetLogger().Debug(this, "Set parameter to SQL statement and result is : " + sql);
			return sql;
		}

		/// <summary>
		/// Finds the next placeholder at or after position and writes the value with single quotes
		/// doubled. It moves position past the inserted text, so a placeholder character inside a
		/// value is never picked up later. Example: in "a=? AND b=#" with position 0 and value
		/// O'Neil, the '?' at index 2 becomes O''Neil (7 chars), position becomes 9, and an
		/// otherPosition of 10 becomes 16, still on '#'.
		/// </summary>
		private static string ReplacePlaceHolder(string sql, string placeHolder, object value, ref int position, ref int otherPosition)
		{
			int index = sql.IndexOf(placeHolder, position, StringComparison.Ordinal);
			// When no placeholder is left, the text comes back unchanged and both positions stay
			// as they were.
			if(index < 0) return sql;
			string text = value == null ? string.Empty : value.ToString().Replace("'", "''");
			sql = sql.Substring(0, index) + text + sql.Substring(index + placeHolder.Length);
			position = index + text.Length;
			if(otherPosition > index)
				otherPosition += text.Length - placeHolder.Length;
			return sql;
		}

		/// <summary>
		/// Set actual value to sql statement replacing '?'
		/// </summary>
		/// <param name="sql"></param>
		/// <param name="values"></param>
		/// <returns></returns>
		public string SetParam(string sql, ArrayList values)
		{
			int position = 0;
			int otherPosition = 0;
			foreach(object value in values)
			{
				sql=ReplacePlaceHolder(sql, "?", value, ref position, ref otherPosition);
			}
			return sql;
		}
		#endregion
	}
}
