/*
 * Base types for list rows: an empty ExListViewItem subclass, an exception carrying a message
 * about writing content to a file, and BaseListViewItemData. BaseListViewItemData ties a row to
 * its folder and project IDs, its tree path, and the PEDoc and PEDocVersion entities behind it.
 */
using System;
using Framework.Controls.ListView;

namespace MiroLio.Main.Views
{
	/// <summary>
	/// Description of BaseListViewItem.
	/// </summary>
	public class BaseListViewItem : ExListViewItem
	{
		public BaseListViewItem()
		{
		}
	}

    public class WriterContentToFileException : Exception
    {
		public WriterContentToFileException( string errorMsg ) : base( errorMsg ) {}
	}

    #region  BaseListViewItemData
    public class BaseListViewItemData : ListViewItemData
    {
        protected long folderID = 0;
	    protected long projectID = 0;
	    /// <summary>
	    /// Null until a tree path is assigned.
	    /// </summary>
	    protected string treePath = null;

	    public long FolderId {
		    get { return folderID; }
		    set { folderID = value; }
	    }

        public long ProjectId
        {
            get { return projectID; }
            set { projectID = value; }
        }

	    public string TreePath {
		    get { return treePath; }
		    set { treePath = value; }
	    }
        
        /// <summary>
        /// Makes sure a PEDoc exists, creating an empty one if none was set; subclasses override it
        /// to fill the entity.
        /// </summary>
        virtual public void UpdateEntity ()
        {
            if( peDoc == null )
                peDoc = new Server.PEDoc();
        }
        
        
        protected Server.PEDoc peDoc = null;

        /// <summary>
        /// May be null until it is set or UpdateEntity runs.
        /// </summary>
        public Server.PEDoc Entity
        {
            get { return peDoc; }
            set { peDoc = value; }
        }
        
        protected Server.PEDocVersion peDocVersion = null;
        public Server.PEDocVersion DocVersionEntity
        {
            get { return peDocVersion; }
            set { peDocVersion = value; }
        }

    }
    #endregion
}
