/*
 * A recycle list item holding one deleted document entity. It adds only an ordering by name, which
 * the recycle list's sort uses.
 */
using System;

namespace MiroLio.Main.Views
{
	/// <summary>
	/// Summary description for RecycleListViewItemData.
	/// </summary>
	public class RecycleListViewItemData : BaseListViewItemData, IComparable
	{
		public RecycleListViewItemData()
		{
		}
		
		public override void UpdateEntity()
		{
			base.UpdateEntity ();
		}
		
		#region IComparable 成员

		public int CompareTo(object obj)
		{
			RecycleListViewItemData other = (RecycleListViewItemData)obj;
			return name.CompareTo(other.name);
		}

		#endregion
	}
}
