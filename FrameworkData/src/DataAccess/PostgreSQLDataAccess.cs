/*
 * Wraps one Npgsql connection and an optional current transaction for the persistence layer. Every
 * command is built by CreateCommand, which ties it to the connection and, while a transaction is
 * still pending, to that transaction. Callers open the connection before running readers, scalars
 * or non-queries. Close logs its failures instead of throwing, so it can sit in a finally block.
 */
using System;
using System.Collections;
using System.Data;
using System.IO;
using System.Xml;
using Framework.Core.Logger;
using Npgsql;
using NpgsqlTypes;

namespace Framework.Data.DataAccess
{
	/// <summary>
	/// IDataAccess on PostgreSQL through Npgsql. It holds one connection: Open connects unless
	/// connected, Close rolls back a transaction nobody committed and disconnects, and both may be
	/// called again and again. Every command joins the transaction begun last.
	/// </summary>
	public class PostgreSQLDataAccess : IDataAccess
	{
		private NpgsqlConnection connection;
		private NpgsqlTransaction transaction = null;
		/// <summary>
		/// Can be replaced through Logger; Close writes its warnings here.
		/// </summary>
		private ILogger logger = LogManager.Instance.GetLogger();

		public PostgreSQLDataAccess(string connectionString)
		{
			connection = new NpgsqlConnection(connectionString);
		}

		#region Properties
		public IDbConnection DBConnection
		{
			get { return connection; }
		}

		public bool IsClosed
		{
			// Any state other than Open counts as closed, so Open also tries to connect in those
			// states.
			get { return connection.State != ConnectionState.Open; }
		}

		public ILogger Logger
		{
			get { return logger; }
			set { logger = value; }
		}
		#endregion

		#region Connection and transaction
		public void Open()
		{
			if (IsClosed)
				connection.Open();
		}

		public void Close()
		{
			try
			{
				// A committed or rolled-back transaction reports a null Connection, so only a
				// transaction still pending is rolled back.
				if (transaction != null && transaction.Connection != null)
					transaction.Rollback();
			}
			catch (Exception e)
			{
				logger.Warning(this, "Rollback failed: " + e.Message);
			}
			// This is a separate try block so that a failed rollback still lets the connection be
			// closed.
			try
			{
				if (transaction != null)
					transaction.Dispose();
				connection.Close();
			}
			catch (Exception e)
			{
				logger.Warning(this, "Close failed: " + e.Message);
			}
			// Cleared even when closing failed, so later commands run outside any transaction.
			transaction = null;
		}

		public IDbTransaction BeginTransaction()
		{
			// Overwrites the field, and CreateCommand attaches every later command to this
			// transaction.
			transaction = connection.BeginTransaction();
			return transaction;
		}
		#endregion

		#region Commands
		private NpgsqlCommand CreateCommand(string commandText)
		{
			NpgsqlCommand command = new NpgsqlCommand(commandText, connection);
			// After a commit or rollback, commands run on their own rather than on the finished
			// transaction.
			if (transaction != null && transaction.Connection != null)
				command.Transaction = transaction;
			return command;
		}

		public int ExecuteNonQuery(string commandText)
		{
			return ExecuteNonQuery(commandText, null);
		}

		/// <summary>
		/// Binds each value to the parameter '@' + key as bytea: a byte[] as it is, anything else as
		/// NULL.
		/// </summary>
		public int ExecuteNonQuery(string commandText, Hashtable ODBParams)
		{
			using (NpgsqlCommand command = CreateCommand(commandText))
			{
				// For example, the entry "Body" with a byte[] value becomes the bytea parameter
				// "@Body", while a string value under the same key would be bound as NULL. The
				// command text must refer to it as @Body.
				if (ODBParams != null)
					foreach (DictionaryEntry entry in ODBParams)
						command.Parameters.Add(new NpgsqlParameter("@" + entry.Key, NpgsqlDbType.Bytea)
						{
							Value = entry.Value is byte[] ? entry.Value : DBNull.Value
						});
				// Returns the number of rows affected.
				return command.ExecuteNonQuery();
			}
		}

		public DataSet ExecuteDataset(string commandText)
		{
			return ExecuteDataset(commandText, "Table");
		}

		public DataSet ExecuteDataset(string commandText, string tableName)
		{
			DataSet dataSet = new DataSet();
			// Fill opens a closed connection for the query and closes it again, so this works
			// before Open.
			using (NpgsqlDataAdapter adapter = new NpgsqlDataAdapter(CreateCommand(commandText)))
				adapter.Fill(dataSet, tableName);
			return dataSet;
		}

		public IDataReader ExecuteReader(string commandText)
		{
			// The command is not disposed here; the caller owns the reader and must close it
			// before running another command on this connection.
			return CreateCommand(commandText).ExecuteReader();
		}

		public XmlReader ExecuteXmlReader(string commandText)
		{
			// The whole result is loaded into a DataSet first, so the reader walks an in-memory
			// string.
			return new XmlTextReader(new StringReader(ExecuteDataset(commandText).GetXml()));
		}

		public object ExecuteScalar(string commandText)
		{
			// Returns the first column of the first row: null when there are no rows, and DBNull
			// for an SQL NULL.
			using (NpgsqlCommand command = CreateCommand(commandText))
				return command.ExecuteScalar();
		}
		#endregion
	}
}
