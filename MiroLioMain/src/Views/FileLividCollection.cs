/*
 * Holds FileListViewItemData items in a CollectionBase list, with typed indexers, add, insert,
 * search and remove. Sort orders the items through their CompareTo, that is by name. GetEnumerator
 * hands out an enumerator whose Current is already typed.
 */
using System;
using System.Collections;

namespace MiroLio.Main.Views
{
	[Serializable()]
	public class FileLividCollection : System.Collections.CollectionBase
	{
		public FileLividCollection()
		{
		}

		public FileLividCollection(FileLividCollection value)
		{
			this.AddRange(value);
		}

		public FileLividCollection(FileListViewItemData[] value)
		{
			this.AddRange(value);
		}

		public FileListViewItemData this[int index]
		{
			get { return ((FileListViewItemData)(List[index])); }
			set { List[index] = value; }
		}

		/// <summary>
		/// Finds an element whose runtime type has the given full name, or null.
		/// </summary>
		public FileListViewItemData	this[string typeName]
		{
			get
			{
				foreach (FileListViewItemData mapping in this)
				{
					if (mapping.GetType().FullName == typeName)
					{
						return mapping;
					}
				}
				return null;
			}
		}

		public int Add(FileListViewItemData value)
		{
			// Returns the position that List.Add gave the item, which is the old Count.
			int index	= List.Add(value);
			return index;
		}

		public void AddRange(FileListViewItemData[] value)
		{
			for (int i = 0; (i < value.Length); i = (i + 1))
			{
				this.Add(value[i]);
			}
		}

		public void AddRange(FileLividCollection value)
		{
			// Each item goes through Add in the source's order.
			for (int i = 0; (i < value.Count); i = (i + 1))
			{
				this.Add(value[i]);
			}
		}

		protected override void OnClear()
		{
			base.OnClear ();
		}

		public bool	Contains(FileListViewItemData value)
		{
			return List.Contains(value);
		}

		public void	CopyTo(FileListViewItemData[] array, int index)
		{
			this.List.CopyTo(array, index);
		}

		public int	IndexOf(FileListViewItemData value)
		{
			return List.IndexOf(value);
		}

		public void	Insert(int index, FileListViewItemData value)
		{
			List.Insert(index, value);
		}

		/// <summary>
		/// Current gives each element as its item data.
		/// </summary>
		public IDocEnumerator GetEnumerator()
		{
			// A foreach over this collection binds to this method and not to CollectionBase's, so
			// the loop variable needs no cast.
			return new IDocEnumerator(this);
		}

		public void	Remove(FileListViewItemData value)
		{
			List.Remove(value);
		}
		
		public void Sort()
		{
			// Sorting through InnerList skips CollectionBase's change hooks. It relies on each
			// element implementing IComparable.
			this.InnerList.Sort();
		}

		public class IDocEnumerator : object, IEnumerator
		{
			private IEnumerator baseEnumerator;
			private IEnumerable temp;
			/// <summary>
			/// temp is typed as IEnumerable, so the call resolves to CollectionBase's enumerator
			/// and not to the collection's own method, which would build another IDocEnumerator.
			/// </summary>
			public IDocEnumerator(FileLividCollection mappings)
			{
				this.temp			= mappings;
				this.baseEnumerator	= temp.GetEnumerator();
			}

			public FileListViewItemData Current
			{
				get { return ((FileListViewItemData)(baseEnumerator.Current)); }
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
