/*
 * Lazily created shared helper that SqlMaker uses to build cache keys for dictionary-based UPDATE
 * statements and to check values against the bounds declared on a ColumnAttribute.
 */
using System;
using System.Collections;

namespace Framework.Data.Persistence
{
	public class SqlMakerHelper
	{
		private SqlMakerHelper()
		{
		}
		private static SqlMakerHelper sqlMakerHelper = null;
		public static SqlMakerHelper Instance
		{
			get
			{
				// Created on the first read of Instance; later reads return that same object.
				if(sqlMakerHelper == null)
					sqlMakerHelper = new SqlMakerHelper();
				return sqlMakerHelper;
			}
		}

		/// <summary>
		/// Example: SET names a and b with condition name k give "a,b,;k,".
		/// </summary>
		public string GenerateCacheKey4Update(IDictionary paramTable, IDictionary conTable)
		{
			string cacheKey = string.Empty;
			// each name ends with a comma and the condition's names follow a semicolon, so no two
			// sets of names give one key
			foreach(object key in paramTable.Keys)
				cacheKey += key.ToString() + ",";
			cacheKey += ";";
			foreach(object key in conTable.Keys)
				cacheKey += key.ToString() + ",";
			return cacheKey;
		}

		/// <summary>
		/// Check value length according to the bouandary settings in ColumnAttribute
		/// </summary>
		/// <param name="propertyType"></param>
		/// <param name="attribute"></param>
		/// <param name="value"></param>
		/// <returns></returns>
		public bool CheckBoundary(Type propertyType, ColumnAttribute attribute, object value)
		{
			// A null value returns false without any check. Only int and long values (parsed from
			// their text) and string lengths are checked; every other type passes and returns
			// true.
			if(value == null)return false;
			if(propertyType.Equals(typeof(int))
				||propertyType.Equals(typeof(Int64)))
			{
				long v = long.Parse(value.ToString());
				// A boundary of zero leaves that side unchecked, e.g. Lower 0 and Upper 10 rejects
				// an 11-character string but allows an empty one.
				if(attribute.LowerBoundary != 0 && v < attribute.LowerBoundary)
					throw new PersistenceOutBoundaryException(value.ToString(),
						attribute.LowerBoundary, attribute.UpperBoundary);
				if(attribute.UpperBoundary != 0 && v > attribute.UpperBoundary)
					throw new PersistenceOutBoundaryException(value.ToString(),
						attribute.LowerBoundary, attribute.UpperBoundary);
			}
			else if(propertyType.Equals(typeof(string)))
			{
				int v = value.ToString().Length;
				if(attribute.LowerBoundary != 0 && v < attribute.LowerBoundary)
					throw new PersistenceOutBoundaryException(value.ToString(),
						attribute.LowerBoundary, attribute.UpperBoundary);
				if(attribute.UpperBoundary != 0 && v > attribute.UpperBoundary)
					throw new PersistenceOutBoundaryException(value.ToString(),
						attribute.LowerBoundary, attribute.UpperBoundary);
			}
			return true;
		}

	}
}
