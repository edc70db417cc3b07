/*
 * Holds a project's fields and copies them to and from a PEProject entity: RefreshData loads from
 * a stored entity, and UpdateEntity writes back into the same entity, creating one only when none
 * is held yet.
 */
#region

using MiroLio.Main.Server;

#endregion

namespace MiroLio.Main.ProjectTree
{
    public sealed class ProjectData : FolderData
    {
        public ProjectData(string Name) : base(Name)
        {
        }

        public ProjectData(long ID, string Name) : base(ID, Name)
        {
        }

        public bool IsNew
        {
            // An ID of zero or less marks a project not yet stored.
            get { return id <= 0; }
        }

        public override void RefreshData(Framework.Data.Persistence.IPersistenceEntity pe)
        {
            entity = (PEProject) pe;
            ID = entity.ID;
            Name = entity.Name;
            ContextPath = entity.ContextPath;
            CreateTime = entity.CreateTime;
            UpdateTime = entity.UpdateTime;
        }

        public override Framework.Data.Persistence.IPersistenceEntity UpdateEntity()
        {
            if (entity == null)
            {
                entity = new PEProject();
            }

            entity.ID = ID;
            entity.Name = Name;
            // A project is a root, so parent and project IDs are written as zero.
            entity.ParentId = 0;
            entity.ProjectId = 0;
            entity.ContextPath = ContextPath;
            entity.CreateTime = CreateTime;
            entity.UpdateTime = UpdateTime;
            return entity;
        }
    }
}
