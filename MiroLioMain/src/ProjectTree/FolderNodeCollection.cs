/*
 * Keeps an ordered, typed list of FolderNode objects on top of CollectionBase and tells listeners
 * about changes. Add raises FolderNodeAdded, and the AddRange overloads and copy constructors all
 * go through Add. Remove raises FolderRemoved, and Clear raises FolderClear through the OnClear
 * hook, while Insert, the index setter and Sort raise nothing. Nodes are found by position, by the
 * full name of their runtime type, or by UserData.Name, and foreach uses the typed
 * IFolderNodeEnumerator.
 */
#region

using System;
using System.Collections;
using System.Runtime.CompilerServices;
using System.Windows.Forms;

#endregion

namespace MiroLio.Main.ProjectTree
{
    [Serializable]
    public class FolderNodeCollection : CollectionBase
    {
        /// <summary>
        /// Delegates behind the three events; the methods below invoke them with ?. so nothing
        /// happens when no handler is attached.
        /// </summary>
        private TreeViewEventHandler applyRefreshFolderHandler;
        private TreeViewEventHandler removeRefreshFolderHandler;
        private EventHandler clearRefreshFolderHandler;

        public event TreeViewEventHandler FolderNodeAdded
        {
            // Synchronized locks on this instance, serializing the read-modify-write of the
            // delegate field between concurrent subscribers.
            [MethodImpl(MethodImplOptions.Synchronized)]
            add { applyRefreshFolderHandler += value; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove { applyRefreshFolderHandler -= value; }
        }

        public event TreeViewEventHandler FolderRemoved
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add { removeRefreshFolderHandler += value; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove { removeRefreshFolderHandler -= value; }
        }

        public event EventHandler FolderClear
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add { clearRefreshFolderHandler += value; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove { clearRefreshFolderHandler -= value; }
        }

        /// <summary>
        /// Raises FolderClear after the base clear.
        /// </summary>
        protected override void OnClear()
        {
            // CollectionBase.Clear calls OnClear before it empties the inner list, so FolderClear
            // handlers still see the old items.
            base.OnClear();
            clearRefreshFolderHandler?.Invoke(this, new EventArgs());
        }

        public FolderNodeCollection()
        {
        }

        public FolderNodeCollection(FolderNodeCollection value)
        {
            // Nodes go through Add one by one, but no handler can be attached during construction,
            // so the events reach nobody; a null argument throws NullReferenceException.
            AddRange(value);
        }

        public FolderNodeCollection(FolderNode[] value)
        {
            AddRange(value);
        }

        public FolderNode this[int index]
        {
            get { return ((FolderNode) (List[index])); }
            set { List[index] = value; }
        }

        /// <summary>
        /// Returns the first node whose runtime type's FullName equals typeName exactly, or null
        /// when none matches or the list is empty.
        /// </summary>
        public FolderNode this[string typeName]
        {
            get
            {
                foreach (FolderNode entry in this)
                {
                    if (entry.GetType().FullName == typeName)
                    {
                        return entry;
                    }
                }

                return null;
            }
        }

        /// <summary>
        /// Raises FolderNodeAdded for every stored node that has a subscriber.
        /// </summary>
        public int Add(FolderNode value)
        {
            // CollectionBase's default OnValidate rejects a null node with ArgumentNullException
            // before anything is stored or raised.
            int i = List.Add(value);
            if (i >= 0)
            {
                applyRefreshFolderHandler?.Invoke(this, new TreeViewEventArgs(value));
            }
            return i;
        }

        public void AddRange(FolderNode[] value)
        {
            for (int i = 0; (i < value.Length); i = (i + 1))
            {
                Add(value[i]);
            }
        }

        public void AddRange(FolderNodeCollection value)
        {
            for (int i = 0; (i < value.Count); i = (i + 1))
            {
                Add(value[i]);
            }
        }

        /// <summary>
        /// Returns the first node whose UserData.Name equals the entity's name, or null; pe must be
        /// a Server.PEFolder or the cast throws, though on an empty collection the cast is never
        /// reached.
        /// </summary>
        public FolderNode Contains(Framework.Data.Persistence.IPersistenceEntity pe)
        {
            if (pe == null)
            {
                return null;
            }

            for (int i = 0; i < Count; i++)
            {
                if (this[i].UserData.Name == ((Server.PEFolder) pe).Name)
                {
                    return this[i];
                }
            }
            return null;
        }

        public FolderNode Contains(string name)
        {
            if (name == null)
            {
                return null;
            }

            for (int i = 0; i < Count; i++)
            {
                if (this[i].UserData.Name == name)
                {
                    return this[i];
                }
            }
            return null;
        }

        public bool Contains(FolderNode value)
        {
            return List.Contains(value);
        }

        public void CopyTo(FolderNode[] array, int index)
        {
            List.CopyTo(array, index);
        }

        public int IndexOf(FolderNode value)
        {
            return List.IndexOf(value);
        }

        /// <summary>
        /// Unlike Add, inserting raises no FolderNodeAdded.
        /// </summary>
        public void Insert(int index, FolderNode value)
        {
            List.Insert(index, value);
        }

        public IFolderNodeEnumerator GetEnumerator()
        {
            return new IFolderNodeEnumerator(this);
        }

        public void Remove(FolderNode value)
        {
            // CollectionBase's Remove throws ArgumentException for a node not in the list, so
            // FolderRemoved follows only an actual removal.
            List.Remove(value);
            removeRefreshFolderHandler?.Invoke(this, new TreeViewEventArgs(value));
        }

        public void Sort()
        {
            // Sorts the inner list with the default comparer, so nodes must be mutually
            // comparable; no event or CollectionBase hook runs.
            InnerList.Sort();
        }

        /// <summary>
        /// Wraps the list enumerator; the typed Current gives each element as a node.
        /// </summary>
        public class IFolderNodeEnumerator : IEnumerator
        {
            private IEnumerator baseEnumerator;
            /// <summary>
            /// The wrapped enumerator is the inner list's, which throws if the collection changes
            /// during iteration.
            /// </summary>
            private IEnumerable temp;

            public IFolderNodeEnumerator(FolderNodeCollection mappings)
            {
                temp = mappings;
                baseEnumerator = temp.GetEnumerator();
            }

            public FolderNode Current
            {
                get { return ((FolderNode) baseEnumerator.Current); }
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

            public void Reset()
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
