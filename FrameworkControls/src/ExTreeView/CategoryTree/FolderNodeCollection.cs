using System;
using System.Collections;
using System.Windows.Forms;

namespace Framework.Controls.ExTreeView.CategoryTree
{
	/// <summary>
	/// Common TreeView collection. Inherits from CollectionBase
	/// and permits directly editing of this. Also defines the
	/// type of object that the collection may take
	/// </summary>
	[Serializable()] 
	public class FolderNodeCollection : CollectionBase
	{
		/// <summary>
		/// Raised when a node has been added to the collection
		/// </summary>
		public event TreeViewEventHandler FolderNodeAdded;
		
		/// <summary>
		/// Default constructor, does nothing
		/// </summary>
		public FolderNodeCollection()
		{
		}

		/// <summary>
		/// Constructor that takes another collection as a parameter
		/// </summary>
		/// <param name="value"></param>
		public FolderNodeCollection(FolderNodeCollection value)
		{
			// Goes through Add for each item, so FolderNodeAdded is raised once for every copied
			// node.
			this.AddRange(value);
		}

		/// <summary>
		/// Constructor that takes a folder array as a parameter
		/// </summary>
		/// <param name="value"></param>
		public FolderNodeCollection(FolderNode[] value)
		{
			// Raises FolderNodeAdded for each array element, in array order.
			this.AddRange(value);
		}

		/// <summary>
		/// Easy access to the caller using collection[index], also allows
		/// setting of the proiperty like normal too!
		/// </summary>
		public FolderNode this[int index]
		{
			get 
			{
				// Just return the property of the base class
				return((FolderNode) this.List[index]);
			}
			set 
			{
				// Just set the property of the base class
				this.List[index] = value;
			}
		}

		/// <summary>
		/// Access via doing categories["FormsFolder"]
		/// </summary>
		public FolderNode this[string typeName]
		{
			// Compares the full runtime type name of each entry, for example
			// "Framework.Controls.ExTreeView.CategoryNode". Returns the first
			// match, or null when none matches or the collection is empty.
			get
			{
				// Loop through the categories collection
				foreach(FolderNode categoryCol in this)
				{
					// Check the type name and return a match if a category is found
					if (categoryCol.GetType().FullName == typeName) {
						return categoryCol;
					}
				}

				return null;	// No match!
			}
		}

		/// <summary>
		/// Add a new node to the collection
		/// </summary>
		/// <param name="value"></param>
		/// <returns></returns>
		public int Add(FolderNode value)
		{
			// CollectionBase returns the new position, which is zero or more. The check below
			// still guards the event on that value.
			int nodeIndex = this.List.Add(value);
			
			// The event is raised only after the node is stored, so handlers already see it in the
			// collection.
			if (nodeIndex >= 0 && FolderNodeAdded != null)
			{
				FolderNodeAdded(this, new TreeViewEventArgs(value));
			}
			return nodeIndex;
		}
		
		/// <summary>
		/// Overloaded.  Add a range of typed nodes
		/// </summary>
		/// <param name="value"></param>
		public void AddRange(FolderNode[] value)
		{
			// Just call the collectionbase add method passing typed value
			for (int i = 0; i < value.Length; i++)
			{
				Add(value[i]);
			}
		}
		
		/// <summary>
		/// Overloaded. Permits passing another FolderNodeCollection instance in
		/// </summary>
		/// <param name="value"></param>
		public void AddRange(FolderNodeCollection value)
		{
			// Reads Count on every pass, so passing this collection to its own AddRange keeps
			// growing it and never ends.
			for (int i = 0; i < value.Count; i++)
			{
				this.Add(value[i]);
			}
		}
		
		/// <summary>
		/// Queries the collection to see if it contains the passed type
		/// </summary>
		/// <param name="value"></param>
		/// <returns></returns>
		public bool Contains(FolderNode value)
		{
			// Calls the collection base to determine this
			return(this.List.Contains(value));
		}
		
		/// <summary>
		/// Copy collection to an array
		/// </summary>
		/// <param name="array"></param>
		/// <param name="index"></param>
		public void CopyTo(FolderNode[] array, int index)
		{
			// Default to inherited type
			List.CopyTo(array, index);
		}
		
		/// <summary>
		/// The index of the passed type. The passed type is found using value-equals.
		/// Returns -1 if not found
		/// </summary>
		/// <param name="value"></param>
		/// <returns></returns>
		public int IndexOf(FolderNode value)
		{
			// Just pass off to List.IndexOf
			return this.List.IndexOf(value);
		}
		
		/// <summary>
		/// Insert a new type into the collection
		/// </summary>
		/// <param name="index"></param>
		/// <param name="value"></param>
		public void Insert(int index, FolderNode value)
		{
			// Pass off to the collectionbase
			this.List.Insert(index, value);
		}
		
		/// <summary>
		/// Return the typed enumerator
		/// </summary>
		/// <returns></returns>
		public new IFolderNodeEnumerator GetEnumerator()
		{
			return new IFolderNodeEnumerator(this);
		}

		/// <summary>
		/// Removes a type from the collection using value-equals
		/// </summary>
		/// <param name="value"></param>
		public void Remove(FolderNode value)
		{
			this.List.Remove(value);
		}
		
		/// <summary>
		/// Strongly typed enumerator
		/// </summary>
		public class IFolderNodeEnumerator : IEnumerator
		{
			private IEnumerator    baseEnumerator;
			private IEnumerable    temp;
			
			public IFolderNodeEnumerator(FolderNodeCollection mappings)
			{
				temp = mappings;
				baseEnumerator = temp.GetEnumerator();
			}

			public FolderNode Current
			{
				get
				{
					// Return the enumerator's current item as a typed item
					return ((FolderNode)(baseEnumerator.Current));
				}
			}

			object IEnumerator.Current
			{
				get
				{
					// Just return the inner current object
					return(baseEnumerator.Current);	 
				}
			}

			/// <summary>
			/// The public and explicit MoveNext and Reset share one base enumerator, so both views
			/// advance and reset the same position.
			/// </summary>
			public bool MoveNext()
			{
				// Pass off functionality
				return baseEnumerator.MoveNext();
			}

			bool IEnumerator.MoveNext()
			{
				// Pass off functionality
				return baseEnumerator.MoveNext();
			}

			public void Reset()
			{
				// Pass off functionality
				baseEnumerator.Reset();
			}

			void IEnumerator.Reset()
			{
				// Pass off functionality
				baseEnumerator.Reset();
			}
		}
	}
}
