/*
 * Tree-node data for one project folder, which adds a context path, create and update times, a
 * document count and a PEFolder entity to the name and ID of NodeData. RefreshData copies an
 * entity's values into this object, and UpdateEntity goes the other way, creating the entity if
 * needed and filling in parent and project IDs taken from the owning FolderNode's position in the
 * tree. UpdateEntity throws if the node has no parent node or no project node with data.
 * DocumentCount is not copied in either direction.
 */
using System;

using Framework.Controls.ExTreeView;
using Framework.Data.Persistence;

using MiroLio.Main.Util;
using MiroLio.Main.Server;

namespace MiroLio.Main.ProjectTree
{
	/// <summary>
	/// Summary description for FolderData.
	/// </summary>
	public class FolderData : NodeData
	{
		protected string			contextPath = string.Empty;
		/// <summary>
		/// Both times default to the moment of construction until RefreshData overwrites them from
		/// an entity.
		/// </summary>
		protected DateTime			createTime = DateTime.Now;
		protected DateTime			updateTime = DateTime.Now;
		protected int				documentCount = 0;
		protected PEFolder entity = null;

		public FolderData( string Name ) : base( Name )
		{
			// ID 0 is what FolderNode.SyncLocalAndLibFolder checks: a folder with ID 0 doesn't get
			// its state set to BothExistAndEqual there.
			this.id = 0;
		}

		public FolderData( long ID, string Name ) : base( ID, Name )
		{
		}
		
		public string ContextPath
		{
			get{ return contextPath;}
			set{ contextPath = value;}
		}

		public DateTime CreateTime
		{
			get{ return createTime;}
			set{ createTime = value;}
		}

		public DateTime UpdateTime
		{
			get{ return updateTime;}
			set{ updateTime = value; }
		}

		public int DocumentCount
		{
			get{ return this.documentCount;}
			set{ this.documentCount = value;}
		}
		
		public PEFolder Entity
		{
			get {return this.entity;}
			set { this.entity = value;}
		}

		public override void RefreshData( IPersistenceEntity pe )
		{
			// The hard cast throws InvalidCastException if pe is not a PEFolder; the entity is
			// kept so that a later UpdateEntity writes back into the same object.
			this.entity = (PEFolder) pe;

			this.ID = entity.ID;
			this.Name = entity.Name;
			this.ContextPath = entity.ContextPath;
			this.CreateTime = entity.CreateTime;
			this.UpdateTime = entity.UpdateTime;
		}
		
		/// <summary>
		/// Needs TreeNode to be a FolderNode that has a parent FolderNode and a ProjectNode with
		/// UserData; otherwise a cast fails or one of the exceptions below is thrown.
		/// </summary>
		public override IPersistenceEntity UpdateEntity()
		{
			if( this.entity == null )
				this.entity = new PEFolder();

			FolderNode parentNode = null;

			// The cast throws InvalidCastException if the parent tree node is some other node
			// type.
			if( this.TreeNode.Parent != null )
				parentNode = ( FolderNode ) this.TreeNode.Parent;

			this.entity.ID = this.ID;
			this.entity.Name = this.Name;

			// A folder at the top of the tree, with no parent, always ends in the exception below.
			if( parentNode != null )
				this.entity.ParentId = parentNode.UserData.ID;
			else
				throw new Exception( "No parent node of found when update entity in FolderData");

			// ProjectNode is a field on FolderNode that must be assigned before this call; it is
			// not found by walking the tree.
			ProjectNode projectNode = ( ( FolderNode ) this.TreeNode ).ProjectNode;
			
			if( projectNode != null && projectNode.UserData != null  )
				this.entity.ProjectId = projectNode.UserData.ID;
			else
				throw new Exception( "No project node found when update entity in FolderData");

			this.entity.ContextPath = this.ContextPath;
			this.entity.CreateTime = this.CreateTime;
			this.entity.UpdateTime = this.UpdateTime;

			return this.entity;
		}
	}
}
