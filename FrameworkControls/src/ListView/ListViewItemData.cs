/*
 * Holds an ID, a name and the ExListViewItem that shows one list entry, with an empty virtual hook
 * that subclasses can override to fill these from a persistence entity.
 */
using System.Windows.Forms;
using Framework.Data.Persistence;
namespace Framework.Controls.ListView
{
	public class ListViewItemData
	{
		protected long id = 0;
		protected string name = string.Empty;
		protected ExListViewItem listViewItem = null;
		
		public ListViewItemData()
		{
			
		}
		#region public access properties

		public long ID { get{return id;} set{id=value;}}
		public string Name { get{return name;} set{name=value;}}
		public ExListViewItem ListViewItem { get{return listViewItem;} set{listViewItem=value;}}
		#endregion
		public virtual void InitDataFromEntity(IPersistenceEntity persistenceEntity)
		{
		}
	}
}
