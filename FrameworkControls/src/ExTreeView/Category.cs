using Framework.Controls.ExTreeView;

namespace Framework.Controls.ExTreeView
{
	/// <summary>
	/// Summary description for NodeDataClass.
	/// </summary>
	public class Category : NodeData
	{
		/// <summary>
		/// Categories only add a type of their own to NodeData, so drag checks can tell them apart
		/// by type.
		/// </summary>
		public Category(long ID, string Name) : base(ID, Name)
		{
		}
	}
}
