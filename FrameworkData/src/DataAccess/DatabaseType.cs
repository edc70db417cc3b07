/*
 * Enumerates the database kinds available for selection elsewhere in the program.
 */
namespace Framework.Data.DataAccess
{
	public enum DatabaseType
	{
		SQLServer,
		Oracle,
		OleDBSupported,
		PostgreSQL
	}
}
