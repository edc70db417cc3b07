using System;
using System.Configuration;

namespace Framework.Data.DataAccess
{
	/// <summary>
	/// Hands out data accesses for the database that the settings name: appSettings
	/// "DatabaseType" (a DatabaseType name, PostgreSQL when missing) and "ConnectionString" of the
	/// program's config file.
	/// </summary>
	public sealed class DataAccessFactory
	{
		public const string SETTING_DATABASE_TYPE = "DatabaseType";
		public const string SETTING_CONNECTION_STRING = "ConnectionString";

		private static DataAccessFactory factory = null;

		private DataAccessFactory()
		{
		}

		public static DataAccessFactory Instance
		{
			get
			{
				if (factory == null)
					factory = new DataAccessFactory();
				return factory;
			}
		}

		/// <summary>
		/// A new data access on every call; it connects when it is opened, so this does no I/O.
		/// </summary>
		public IDataAccess getDataAccess()
		{
			string type = ConfigurationManager.AppSettings[SETTING_DATABASE_TYPE];
			if (type != null && type.Length > 0
				&& (DatabaseType) Enum.Parse(typeof(DatabaseType), type, true) != DatabaseType.PostgreSQL)
				throw new NotSupportedException("Database type " + type + " is not supported");
			return new PostgreSQLDataAccess(ConfigurationManager.AppSettings[SETTING_CONNECTION_STRING]);
		}
	}
}
