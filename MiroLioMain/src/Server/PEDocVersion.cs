/*
 * Describes one stored version of a document, one row per version in the "DocumentAll" table.
 * Name, Type, ParentID and IsDeleted are ManyToOne links to the same columns of "Document", and
 * they form the key together with Version1 and Version2. The version content is kept both as text
 * in the "Content" column and as bytes through a Blob mapping.
 */
using System;
using Framework.Core.Logger;
using Framework.Data.Persistence;

namespace MiroLio.Main.Server
{
    /// <summary>
    /// Maps the class to the "DocumentAll" table, which holds every version of every document.
    /// </summary>
    [TableAttribute("DocumentAll")] 
	/// <summary>
	/// Description of PEDocVersion.
	/// </summary>
	public class PEDocVersion : LibEntity
	{
		#region Constants
		/// <summary>
		/// A compile-time const here, while PEDoc declares the same column name as static readonly.
		/// </summary>
		public const string COLUMN_NAME_IS_DELETED = "IsDeleted";
		#endregion
		#region Members
		private int version1;
        private int version2;
        private long parentID;
        /// <summary>
        /// New versions start as not deleted, matching PEDoc's default, so a fresh document and its
        /// versions share the same key value.
        /// </summary>
        private bool isDeleted = false;
        private long length;
        private string type = string.Empty;
		private string author = string.Empty;
		private string comment = string.Empty;
		private string contentTxt = string.Empty;
		/// <summary>
		/// Stays null until binary content is assigned.
		/// </summary>
		private byte[] contentBin = null;
		#endregion
		
		public PEDocVersion()
			: base()
		{
			
		}
		#region Public Properties
        /// <summary>
        /// Key part that points back to Document.Name; it reads and writes the inherited name
        /// field.
        /// </summary>
        [ManyToOne("Name", "Document", "Name"), PK("Name")]
        public string Name
        {
            get { return name; }
            set { name = value; }
        }
        
        [ManyToOne("Type", "Document", "Type"), PK("Type")]
         public string Type
         {
             get { return this.type; }
             set { this.type = value; }
         }

        [ManyToOne("ParentID", "Document", "ParentID"), PK("ParentID")]
        public long ParentID
        {
            get { return parentID; }
            set { parentID = value; }
        }


        /// <summary>
        /// A document's versions share its deleted flag, so a recycled document and a live one of
        /// the same name keep their versions apart.
        /// </summary>
        [ManyToOne("IsDeleted", "Document", "IsDeleted"), PK("IsDeleted")]
        public bool IsDeleted
        {
            get { return isDeleted; }
            set { isDeleted = value; }
        }

        /// <summary>
        /// Both version parts are in the key, so each version pair of a document is one row;
        /// storing the same pair twice targets the same key.
        /// </summary>
        [PK("Version1")]
        public int Version1
        {
            get { return version1; }
            set { version1 = value; }
        }
        [PK("Version2")]
        public int Version2
        {
            get { return version2; }
            set { version2 = value; }
        }




        [Column("Length")]
        public long Length
        {
            get { return length; }
            set { length = value; }
        }

		[Column("Author")]
		public string Author
		{
			get { return author; }
			set { author = value; }
		}

        [Column("Comment")]
        public string Comment
        {
            get { return comment; }
            set { comment = value; }
        }

        /// <summary>
        /// The text form of the content goes to the "Content" column; the byte form goes through
        /// the Blob mapping below.
        /// </summary>
        [Column("Content")]
        public string ContentTxt
        {
            get { return contentTxt; }
            set { contentTxt = value; }
        }


        /// <summary>
        /// Mapped with the Blob attribute under "ContentBinary" instead of a plain Column.
        /// </summary>
        [Blob("ContentBinary", "BinFileContent")]
        public byte[] ContentBin
        {
            get { return contentBin; }
            set { contentBin = value; }
        }

        #endregion
    }
}
