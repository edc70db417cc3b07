/*
 * Wraps CollectionBase so that RecycleListViewItemData elements go in and come out typed, with
 * each typed member forwarding to the base list and its hooks.
 */
using System;
using System.Collections;

namespace MiroLio.Main.Views
{
	[Serializable()]
	public class RecycleLividCollection : System.Collections.CollectionBase
	{
		public RecycleLividCollection()
		{
		}

		public RecycleLividCollection(RecycleLividCollection value)
		{
			// Only references are added, so both collections hold the same item objects.
			this.AddRange(value);
		}

		public RecycleLividCollection(RecycleListViewItemData[] value)
		{
			this.AddRange(value);
		}

		public RecycleListViewItemData this[int index]
		{
			get { return ((RecycleListViewItemData)(List[index])); }
			set { List[index] = value; }
		}

		/// <summary>
		/// Finds an element whose runtime type has the given full name, or null.
		/// </summary>
		public RecycleListViewItemData	this[string typeName]
		{
			get
			{
				foreach (RecycleListViewItemData mapping in this)
				{
					// Elements are checked in list order, so when several share the type, the
					// first one is returned.
					if (mapping.GetType().FullName == typeName)
					{
						return mapping;
					}
				}
				return null;
			}
		}

		public int Add(RecycleListViewItemData value)
		{
			// CollectionBase validates the value here and throws ArgumentNullException for null,
			// so a null item is never stored.
			int index	= List.Add(value);
			return index;
		}

		public void AddRange(RecycleListViewItemData[] value)
		{
			for (int i = 0; (i < value.Length); i = (i + 1))
			{
				this.Add(value[i]);
			}
		}

		public void AddRange(RecycleLividCollection value)
		{
			for (int i = 0; (i < value.Count); i = (i + 1))
			{
				this.Add(value[i]);
			}
		}

		protected override void OnClear()
		{
			base.OnClear ();
		}

		public bool	Contains(RecycleListViewItemData value)
		{
			return List.Contains(value);
		}

		public void	CopyTo(RecycleListViewItemData[] array, int index)
		{
			this.List.CopyTo(array, index);
		}

		public int	IndexOf(RecycleListViewItemData value)
		{
			// Returns -1 when the item is absent.
			return List.IndexOf(value);
		}

		public void	Insert(int index, RecycleListViewItemData value)
		{
			// An index equal to Count appends at the end, and a larger one throws
			// ArgumentOutOfRangeException.
			List.Insert(index, value);
		}

		/// <summary>
		/// Current gives each element as its item data.
		/// </summary>
		public RecycleLividEnumerator GetEnumerator()
		{
			return new RecycleLividEnumerator(this);
		}

		public void	Remove(RecycleListViewItemData value)
		{
			// Only the first equal element is removed, and CollectionBase throws ArgumentException
			// when the value is not in the list.
			List.Remove(value);
		}
		
		/// <summary>
		/// Every element must implement IComparable; it orders the elements by name.
		/// </summary>
		public void Sort()
		{
			// The sort works on InnerList directly, so no CollectionBase hook runs for the
			// reordering.
			this.InnerList.Sort();
		}

		public class RecycleLividEnumerator : object, IEnumerator
		{
			private IEnumerator baseEnumerator;
			private IEnumerable temp;
			public RecycleLividEnumerator(RecycleLividCollection mappings)
			{
				this.temp			= mappings;
				// The base enumerator throws on MoveNext once the collection has been changed
				// after it was made.
				this.baseEnumerator	= temp.GetEnumerator();
			}

			public RecycleListViewItemData Current
			{
				get { return ((RecycleListViewItemData)(baseEnumerator.Current)); }
			}

			object IEnumerator.Current
			{
				get { return baseEnumerator.Current; }
			}
			
			public bool MoveNext()
			{
				return baseEnumerator.MoveNext();
			}

			bool IEnumerator.MoveNext()
			{
				return baseEnumerator.MoveNext();
			}

			public void	Reset()
			{
				baseEnumerator.Reset();
			}

			void IEnumerator.Reset()
			{
				baseEnumerator.Reset();
			}
		}
	}
}
