using System;

namespace Framework.Data.Persistence
{
	/// <summary>
	/// Maps an entity class to its table.
	/// </summary>
	[AttributeUsage(AttributeTargets.Class)]
	public class TableAttribute : Attribute
	{
		private string tableName;

		public TableAttribute(string tableName)
		{
			this.tableName = tableName;
		}

		public string TableName
		{
			get { return tableName; }
		}
	}

	/// <summary>
	/// Maps a property to a column. A non-zero boundary limits a number's value or a string's
	/// length, checked by SqlMakerHelper.CheckBoundary.
	/// </summary>
	[AttributeUsage(AttributeTargets.Property)]
	public class ColumnAttribute : Attribute
	{
		private string columnName;
		private int lowerBoundary = 0;
		private int upperBoundary = 0;

		public ColumnAttribute(string columnName)
		{
			this.columnName = columnName;
		}

		public ColumnAttribute(string columnName, int lowerBoundary, int upperBoundary)
		{
			this.columnName = columnName;
			this.lowerBoundary = lowerBoundary;
			this.upperBoundary = upperBoundary;
		}

		public string ColumnName
		{
			get { return columnName; }
		}

		public int LowerBoundary
		{
			get { return lowerBoundary; }
		}

		public int UpperBoundary
		{
			get { return upperBoundary; }
		}
	}

	/// <summary>
	/// A column of the primary key.
	/// </summary>
	public class PKAttribute : ColumnAttribute
	{
		public PKAttribute(string columnName) : base(columnName)
		{
		}

		public PKAttribute(string columnName, int lowerBoundary, int upperBoundary)
			: base(columnName, lowerBoundary, upperBoundary)
		{
		}
	}

	/// <summary>
	/// A key column whose value is drawn from Sys_New_ID when the entity is inserted.
	/// </summary>
	public class IncreasePKAttribute : PKAttribute
	{
		public IncreasePKAttribute(string columnName) : base(columnName)
		{
		}
	}

	/// <summary>
	/// A column referring to a column of the parent table.
	/// </summary>
	public class ManyToOneAttribute : ColumnAttribute
	{
		private string parentTableName;
		private string parentColumnName;

		public ManyToOneAttribute(string columnName, string parentTableName, string parentColumnName)
			: base(columnName)
		{
			this.parentTableName = parentTableName;
			this.parentColumnName = parentColumnName;
		}

		public string ParentTableName
		{
			get { return parentTableName; }
		}

		public string ParentColumnName
		{
			get { return parentColumnName; }
		}
	}

	/// <summary>
	/// A binary column, written through the SQL parameter named TempValueName.
	/// </summary>
	public class BlobAttribute : ColumnAttribute
	{
		private string tempValueName;

		public BlobAttribute(string columnName, string tempValueName) : base(columnName)
		{
			this.tempValueName = tempValueName;
		}

		public string TempValueName
		{
			get { return tempValueName; }
		}
	}

	/// <summary>
	/// The child entities of another table whose column SubFKName refers to this entity. Not a
	/// column itself.
	/// </summary>
	[AttributeUsage(AttributeTargets.Property)]
	public class OneToManyAttribute : Attribute
	{
		private string columnName;
		private Type subEntity;
		private string subFKName;

		public OneToManyAttribute(string columnName, Type subEntity, string subFKName)
		{
			this.columnName = columnName;
			this.subEntity = subEntity;
			this.subFKName = subFKName;
		}

		public string ColumnName
		{
			get { return columnName; }
		}

		public Type SubEntity
		{
			get { return subEntity; }
		}

		public string SubFKName
		{
			get { return subFKName; }
		}
	}

	/// <summary>
	/// Checks the relationships the mapping attributes declare.
	/// </summary>
	public sealed class DBAttributeUtil
	{
		private DBAttributeUtil()
		{
		}

		/// <summary>
		/// True when the child entity has a many-to-one column referring to the parent's table.
		/// </summary>
		public static bool Match(Type parentEntityType, Type childEntityType)
		{
			TableAttribute parentTable = (TableAttribute)Attribute.GetCustomAttribute(parentEntityType, typeof(TableAttribute));
			if (parentTable == null)
				return false;
			foreach (System.Reflection.PropertyInfo property in childEntityType.GetProperties())
				foreach (ManyToOneAttribute mto in Attribute.GetCustomAttributes(property, typeof(ManyToOneAttribute)))
					if (mto.ParentTableName == parentTable.TableName)
						return true;
			return false;
		}
	}
}
