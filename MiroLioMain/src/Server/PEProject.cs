/*
 * Describes a project stored in the "Project" table, treated as the root of its own folder tree.
 * It derives from PEFolder, but ParentId and ProjectId read as 0 and ignore writes, so it never
 * points to a parent. Folders and Docs load their children on demand through
 * SimplePersistenceManager, using the condition "ProjectID = ID AND ParentID = ID", which picks
 * rows sitting directly under the project. Docs keeps whatever it loaded. Folders queries again
 * whenever its collection is empty.
 */
using System.Text;
using Framework.Core.Logger;
using Framework.Data.Persistence;

namespace MiroLio.Main.Server
{
    [TableAttribute("Project")]
	/// <summary>
	/// Description of PEProject.
	/// </summary>
	public sealed class PEProject : PEFolder
	{
        /// <summary>
        /// Starts empty, so the first read of Folders runs the query.
        /// </summary>
        private EntityCollection folderCollection = new EntityCollection();
        public PEProject()
        {
            this.projectID = 1;
        }
        
        /// <summary>
        /// Declared with new, so it hides PEFolder's property: only code holding a PEProject-typed
        /// reference gets 0, while code using a PEFolder reference reaches the base property.
        /// </summary>
        public new long ParentId
        {
            get { return 0; }
            set{}
        }
        
        public new long ProjectId
        {
            get { return 0; }
            set{}
        }

        [OneToManyAttribute("ID", typeof(PEFolder), "ParentID")]
        public override EntityCollection Folders
        {
            set { folderCollection = value; }
            // Reloads whenever the collection is null or empty, so a project with no folders
            // queries the store on every access. Example: ID 5 gives "ProjectID = 5 AND ParentID =
            // 5".
            get
            {
                if (folderCollection == null || folderCollection.Count == 0)
                {
                    folderCollection = new EntityCollection();
                    SimplePersistenceManager manger = SimplePersistenceManager.Instance;
                    StringBuilder criteriaSB = new StringBuilder();
                    criteriaSB.Append("ProjectID = ");
                    criteriaSB.Append(this.ID);
                    criteriaSB.Append(" AND ");
                    criteriaSB.Append("ParentID = ");
                    criteriaSB.Append(this.ID);
                    PEFolder[] pefs = (PEFolder[])manger.FindObjectsByCondition(criteriaSB.ToString(), typeof(PEFolder));
                    for (int i = 0; i < pefs.Length; i++)
                    {
                        // Found folders are added in the order the manager returned them.
                        folderCollection.Add(pefs[i]);
                    }
                }
                
                return folderCollection;
            }
        }
        
        [OneToManyAttribute("ID", typeof( PEDoc ), "ParentID")]
        public override PEDoc[] Docs
        {
            set { docs = value; }
            get
            {
                // Queries only while docs is null and the project has an ID. An unsaved project
                // (ID 0) gets an empty array, and any loaded array, even an empty one, is reused
                // until Docs is set to null.
                if (this.docs == null && this.ID != 0)
                {
                    SimplePersistenceManager manger = SimplePersistenceManager.Instance;
                    StringBuilder criteriaSB = new StringBuilder();
                    criteriaSB.Append("ProjectID = ").Append(this.ID);
                    criteriaSB.Append(" AND ");
                    criteriaSB.Append("ParentID = ").Append(this.ID);
                    criteriaSB.Append(" AND ");
                    // Deleted documents are left out, so recycled documents never show under the
                    // project.
                    criteriaSB.Append("IsDeleted = false ");
                    PEDoc[] pedocs = (PEDoc[])manger.FindObjectsByCondition(criteriaSB.ToString(), typeof(PEDoc));
                    this.docs = pedocs;
                }
                // Guarantees callers never receive null, even when the query returned null or the
                // project is unsaved.
                if (this.docs == null)
                    this.docs = new PEDoc[0];
                
                return this.docs;
            }
        }
	}
}
