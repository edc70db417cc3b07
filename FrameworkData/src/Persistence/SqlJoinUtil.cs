/*
 * Static string helpers that build SQL fragments for column lists, SET clauses and conditions.
 * JoinColumns is the core: it appends a column after a separator, or starts the text when it is
 * empty. WrapValue quotes values or placeholders by their .NET type, and "?" and "#" mark the
 * slots for parameter and key values.
 */
using System;
using System.Collections;
using System.Text;

using Framework.Core.Logger;

namespace Framework.Data.Persistence
{
	/// <summary>
	/// SqlJoinUtil 的概要说明。
	/// </summary>
	public sealed class SqlJoinUtil
	{
		// sql special words
		public const string SQL_PARAM_TEMP = "?";
		/// <summary>
		/// "#" marks a key value slot, and SQL_PARAM_TEMP "?" marks an ordinary parameter value
		/// slot.
		/// </summary>
		public const string SQL_PK_TEMP = "#";

		public static string JoinPKCondition( string sql, string relation, string column, Type type )
		{
			// For a long "Id" this appends "Id = #"; for a string column it appends "Name = '#'".
			column = column + " = " + SqlJoinUtil.WrapValue( SqlJoinUtil.SQL_PK_TEMP, type );
			return SqlJoinUtil.JoinColumns( sql, column, relation );
		}

		public static string JoinColumnCondition( string sql, string relation, string column, Type type )
		{
			return JoinColumnCondition( sql, relation, " = ", column, type );
		}

		/// <summary>
		/// The operator is inserted as given, so callers supply its spacing, such as " = ".
		/// </summary>
		public static string JoinColumnCondition( string sql, string relation, string conOperator, string column, Type type )
		{
			column = column + conOperator + SqlJoinUtil.WrapValue( SqlJoinUtil.SQL_PARAM_TEMP, type );
			return SqlJoinUtil.JoinColumns( sql, column, relation );
		}

		public static string JoinColumnSetKeyValues( string sql, string columnName, Type type )
		{
			columnName = columnName + " = " + SqlJoinUtil.WrapValue( SqlJoinUtil.SQL_PK_TEMP, type );
			return SqlJoinUtil.JoinColumnsByComma( sql, columnName );
		}

		public static string JoinColumnSetValues( string sql, string columnName, Type type )
		{
			columnName = columnName + " = " + SqlJoinUtil.WrapValue( SqlJoinUtil.SQL_PARAM_TEMP, type );
			return SqlJoinUtil.JoinColumnsByComma( sql, columnName );
		}

		/// <summary>
		/// Unlike the other helpers, this wraps a real value rather than a placeholder, then
		/// appends it after a comma.
		/// </summary>
		public static string joinColumnVlues( string sql, string colValue, Type type )
		{
			colValue = SqlJoinUtil.WrapValue( colValue, type );
			return JoinColumnsByComma( sql, colValue );
		}

		/// <summary>
		/// The type a value is wrapped as; a null value stands for the empty string.
		/// </summary>
		public static Type ValueType( object value )
		{
			return value == null ? typeof( String ) : value.GetType();
		}

		/// <summary>
		/// Int16, Int32, Int64, Boolean and byte[] stay unquoted; String and DateTime are wrapped
		/// in single quotes. Any other type, such as Decimal or Double, is also quoted, and a
		/// warning is logged.
		/// </summary>
		public static string WrapValue( string value, Type type )
		{
			if ( type.Equals( typeof( Int16 ) ) ||
				type.Equals( typeof( Int32 ) ) ||
				type.Equals( typeof( Int64 ) ) ||
				type.Equals( typeof( Boolean ) ) ||
				type.Equals( typeof( byte[] ) ) )
			{
				return value;
			}
			else if ( type.Equals( typeof( String ) ) ||
				type.Equals( typeof( DateTime ) )
				)
			{
				return "'" + value + "'";
			}
			else
			{
				LogManager.Instance.GetLogger().Warning( null, "Wrapped an value of unkown type column: " + type.Name );
				return "'" + value + "'";
			}
		}

		public static string JoinColumnsByLike( string sql, string column )
		{
			return SqlJoinUtil.JoinColumns( sql, column, " LIKE " );
		}

		public static string JoinColumnsByEqual( string sql, string column )
		{
			return SqlJoinUtil.JoinColumns( sql, column, " = " );
		}

		public static string JoinColumnsByAnd( string sql, string column )
		{
			return SqlJoinUtil.JoinColumns( sql, column, " AND " );
		}

		public static string JoinColumnsByComma( string sql, string column )
		{
			return SqlJoinUtil.JoinColumns( sql, column, " , " );
		}

		public static string JoinColumns( string sql, string column )
		{
			return SqlJoinUtil.JoinColumns( sql, column, null );
		}

		/// <summary>
		/// A null or empty sql returns the column alone, so JoinColumns("a", "b", " , ") gives "a ,
		/// b". With a null separator, as in the two-argument overload, the parts are concatenated
		/// directly into "ab".
		/// </summary>
		public static string JoinColumns( string sql, string column, string sperator )
		{
			if ( sql == null || sql.Length == 0 )
				sql = column;
			else
				sql = sql + sperator + column;
			return sql;
		}

		/// <summary>
		/// With a null or empty list it appends " * ". Otherwise it appends the items separated by
		/// commas, with spacing: ["x", "y"] gives " x ,y ".
		/// </summary>
		public static void JoinColumnNames( StringBuilder sb, IList paramList )
		{
			if ( paramList == null || paramList.Count == 0 )
				sb.Append( " * " );
			else
			{
				for ( int i = 0; i < paramList.Count; i ++ )
				{
					if ( i == 0 )
						sb.Append( " " ).Append( paramList[i].ToString() );
					else
						sb.Append( "," ).Append( paramList[i].ToString() );
					sb.Append( " " );
				}
			}
		}
	}
}
