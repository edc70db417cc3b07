/*
 * Describes one stored document in the "Document" table: its name, type, folder, project, deleted
 * flag, author, path, size, two version numbers and timestamps. Name, Type, ParentID and IsDeleted
 * carry both PK and OneToMany attributes naming PEDocVersion with the same column. Together they
 * act as a composite key that ties this row to its version rows in "DocumentAll". ParentId and
 * ProjectId are also ManyToOne references to the ID columns of Folder and Project.
 */
using System;
using Framework.Core.Logger;
using Framework.Data.Persistence;

namespace MiroLio.Main.Server
{
    /// <summary>
    /// Maps the class to the "Document" table; the attributes on the properties below name its
    /// columns and keys.
    /// </summary>
    [TableAttribute("Document")] 
	/// <summary>
	/// Description of PEDoc.
	/// </summary>
	public class PEDoc : LibEntity
	{
		
		/// <summary>
		/// Column names as plain strings, for conditions written by hand; they must stay equal to
		/// the names used in the attributes below.
		/// </summary>
		public static readonly string COL_NAME_NAME = "Name";
		public static readonly string COL_NAME_PARENT_ID = "ParentID";
        /// <summary>
        /// Same text as PEDocVersion.COLUMN_NAME_IS_DELETED, since both tables carry the flag under
        /// one column name.
        /// </summary>
        public static readonly string COLUMN_NAME_IS_DELETED = "IsDeleted";

        protected string type = string.Empty; 	// Project, SRS, Design, Test
		protected long parentID = 0; 			// Folder's ID
		/// <summary>
		/// Stored and read through the ProjectId property, which maps it to the "ProjectID" column.
		/// </summary>
		protected long ProjectID = 0; 			// Project's ID
		protected long length = 0;
		/// <summary>
		/// Both version parts start at 1, so a new document is at 1 and 1 until set.
		/// </summary>
		protected int version1 = 1;
		protected int version2 = 1;
		protected bool isDeleted = false;
		protected string author = string.Empty;	
		protected string folderPath = string.Empty;
		/// <summary>
		/// Taken from the clock when the object is built, so a loaded row is expected to overwrite
		/// it.
		/// </summary>
		protected DateTime updateTime = DateTime.Now;
		/// <summary>
		/// Stays at DateTime.MaxValue until a recycle time is set.
		/// </summary>
		protected DateTime recycleTime = DateTime.MaxValue;

        public static readonly string COLUMN_NAME_Folder_Path = "FolderPath";


		public PEDoc()
			: base()
		{
			
		}
        
		#region Public Properties
        /// <summary>
        /// Overrides the inherited Name so it can carry the key and version-link attributes; the
        /// value lives in the base class field name.
        /// </summary>
        [OneToManyAttribute("Name", typeof(PEDocVersion), "Name")]
        [PK("Name", 0, 255)]
        public override string Name
        {
            get { return name; }
            set { name = value; }
        }

        [OneToManyAttribute("Type", typeof(PEDocVersion), "Type")]
        [PK("Type", 0, 32)]
        public string Type
        {
            get { return type; }
            set { type = value; }
        }

        /// <summary>
        /// Part of the key as well as a reference to Folder.ID, so documents with the same name and
        /// type in different folders are separate rows.
        /// </summary>
        [OneToManyAttribute("ParentID", typeof(PEDocVersion), "ParentID")]
        [PK("ParentID"), ManyToOne("ParentID", "Folder", "ID")]
        public long ParentId
        {
            get { return parentID; }
            set { parentID = value; }
        }

        [ManyToOne("ProjectID", "Project", "ID")]
        public long ProjectId
        {
            get { return ProjectID; }
            set { ProjectID = value; }
        }


        /// <summary>
        /// Because the deleted flag is part of the key, a deleted row and a live row with the same
        /// name, type and folder can exist side by side.
        /// </summary>
        [OneToManyAttribute("IsDeleted", typeof(PEDocVersion), "IsDeleted")]
        [PK("IsDeleted")]
        public bool IsDeleted
        {
            get { return isDeleted; }
            set { isDeleted = value; }
        }


        [Column("Author")]
        public string Author
        {
            get { return author; }
            set { author = value; }
        }

        [Column("FolderPath")]
        public string FolderPath
        {
            get { return folderPath; }
            set { folderPath = value; }
        }



        [Column("Length")]
        public long Length
        {
            get { return length; }
            set { length = value; }
        }

        /// <summary>
        /// Version1 and Version2 are stored as separate integer columns.
        /// </summary>
        [Column("Version1")]
        public int Version1
        {
            get { return version1; }
            set { version1 = value; }
        }

        [Column("Version2")]
        public int Version2
        {
            get { return version2; }
            set { version2 = value; }
        }

        [Column("UpdateTime")]
        public DateTime UpdateTime
        {
            get { return updateTime; }
            set { updateTime = value; }
        }

        [Column("RecycleTime")]
        public DateTime RecycleTime
        {
            get { return recycleTime; }
            set { recycleTime = value; }
        }
        #endregion

		public PEDocVersion[] GetAllVersionDoc()
		{
			
			return null;
		}
	}
}
