using System;
using System.Collections;

using System.Windows.Forms;


namespace Framework.Core.Util
{
	/// <summary>
	/// Summary description for CollectionUtil.
	/// </summary>
	public class CollectionUtil
	{
		/// <summary>
		/// Reads the enumerator from its current position without resetting it.
		/// </summary>
		public static Object[] EnumeratorToArray(IEnumerator enumerator)
		{
			ArrayList collection =  (ArrayList) EnumeratorToCollection(enumerator) ;
			Object[] ObjectArray = new Object[collection .Count];
			for(int i=0;i<collection .Count;i++)
				ObjectArray[i] = collection[i];
			return ObjectArray;

		}
		public static ICollection EnumeratorToCollection(IEnumerator enumerator)
		{
			ArrayList list = new ArrayList();
			while(enumerator.MoveNext())
				list .Add(enumerator.Current) ;
			return list ;
		}
		public static Object[] ListToArray(IList list)
		{
			Object[] ObjectArray = new Object[list .Count];
			for( int i=0; i < list .Count; i++ )
				ObjectArray[i] = list[i];
			return ObjectArray;
		}
		public static string[] ListToStringArray(IList list)
		{
			string[] StringArray = new string[list.Count];
			for( int i=0; i < list .Count; i++ )
				StringArray[i] = list[i].ToString();
			return StringArray;
		}

		// Convert ListView Items to Dictionary
		// The List view must has at least 3 columns, the first 2 columns work 
		// as dictionary items. The index of key Index column and item Value column 
		// should be prepared.
		// By default, first column will be key column, and second column will be value column
		public static IDictionary ListToDictionary(ListView.ListViewItemCollection list, int keyColIndex ,int valueColIndex)
		{
			IDictionary dict = new Hashtable();

			// No rows, or fewer than three columns in the first row, gives an empty dictionary.
			if ( list == null || list.Count == 0 || list[0].SubItems.Count < 3 )
				return dict ;

			// Out-of-range indexes fall back to columns 0 and 1. Only the first row is checked.
			if ( keyColIndex < 0 || keyColIndex >= list[0].SubItems.Count )
				keyColIndex = 0 ;

			if ( valueColIndex < 0 || valueColIndex >= list[0].SubItems.Count )
				valueColIndex = 1 ;

			for( int i=0; i < list.Count; i++ )
			{
				ListViewItem item = list[i];
				// Hashtable.Add throws when a key text repeats.
				dict.Add(
					item.SubItems[keyColIndex].Text,
					item.SubItems[valueColIndex].Text );
			}
			return dict;

		}

	}
}
