using System;

namespace Framework.Controls.ExTreeView.NotebookTreeView
{
	/// <summary>
	/// Data of a note shown in the notebook tree.
	/// </summary>
	public class Note : NodeData, ICloneable
	{
		/// <summary>
		/// A note takes both its ID and its name at creation.
		/// </summary>
		public Note(long ID, string Name) : base(ID, Name)
		{
		}

		public object Clone()
		{
			return new Note(ID, Name);
		}
	}
}
