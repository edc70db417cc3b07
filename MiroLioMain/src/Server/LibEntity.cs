using System;

using Framework.Core.Logger;
using Framework.Data.DataAccess;
using Framework.Data.Persistence;

namespace MiroLio.Main.Server
{
    /// <summary>
    /// LibEntity is a base class that will be inherited by either of Folder and Doc model
    /// as a base class, this class will provide method of accessing database
    /// 
    /// </summary>
    public abstract class LibEntity : Entity
    {
        /// <summary>
        /// Used as the id of an entity that has not yet been stored.
        /// </summary>
        public const long DEFAULT_ID = 0;

        /// <summary>
        /// Every entity obtains its data access object when it is constructed, so creating an
        /// entity has a side effect on the factory.
        /// </summary>
        protected IDataAccess dataAccess = DataAccessFactory.Instance.getDataAccess();

        protected string name = null;
        [ColumnAttribute("Name")]
        public override string Name
        {
            get { return name; }
            set { name = value; }
        }

        protected DateTime createTime;
        [ColumnAttribute("CreateTime")]
        public DateTime CreateTime
        {
            get { return createTime; }
            set { createTime = value; }
        }

        public LibEntity()
        { }

        /// <summary>
        /// Insert this entity into library
        /// </summary>
        public virtual void Commit()
        {
            SimplePersistenceManager pm = SimplePersistenceManager.Instance;
            pm.InsertObject(this);
            pm.CurrentTransaction.Commit();
            pm.Close();
        }

        /// <summary>
        /// Update all folder and files of specified folder
        /// </summary>
        public virtual void CommitAll()
        {
            this.Commit();
        }

        /// <summary>
        /// Equality is by name only; the cast throws if obj is not a LibEntity, and a null name
        /// throws on compare.
        /// </summary>
        public override bool Equals(object obj)
        {
            LibEntity entity = (LibEntity)obj;
            return this.name.Equals(entity.name);
        }

        /// <summary>
        /// The hash is by name, as equality is.
        /// </summary>
        public override int GetHashCode()
        {
            return this.name == null ? 0 : this.name.GetHashCode();
        }

    }
}
