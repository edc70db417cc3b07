using System;

namespace Framework.Data.Persistence
{
	/// <summary>
	/// Finding entities failed, or nothing was found.
	/// </summary>
	public class PersistenceFindObjectException : Exception
	{
		public PersistenceFindObjectException(string message) : base(message)
		{
		}

		public PersistenceFindObjectException(string message, Exception innerException)
			: base(message, innerException)
		{
		}
	}

	/// <summary>
	/// Inserting an entity failed.
	/// </summary>
	public class PersistenceInsertException : Exception
	{
		public PersistenceInsertException(string message) : base(message)
		{
		}
	}

	/// <summary>
	/// Updating an entity failed.
	/// </summary>
	public class PersistenceUpdateException : Exception
	{
		public PersistenceUpdateException(string message) : base(message)
		{
		}
	}

	/// <summary>
	/// An update or delete matched no row.
	/// </summary>
	public class NoPersistenceUpdatedException : Exception
	{
		public NoPersistenceUpdatedException(string message) : base(message)
		{
		}
	}

	/// <summary>
	/// A value lies outside the boundaries of its column.
	/// </summary>
	public class PersistenceOutBoundaryException : Exception
	{
		public PersistenceOutBoundaryException(string value, long lowerBoundary, long upperBoundary)
			: base("Value '" + value + "' is out of the boundary [" + lowerBoundary + ", " + upperBoundary + "]")
		{
		}
	}
}
