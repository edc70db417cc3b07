/*
 * Keeps an ordered list of project nodes that accepts only ProjectNode through its typed members
 * and notifies subscribers of ProjectNodeAdded each time Add stores a node. AddRange and the
 * copying constructors feed every element through Add, so they raise the event per node. Lookup by
 * type name and the nested enumerator read the same underlying list.
 */
#region

using System;
using System.Collections;
using System.Runtime.CompilerServices;
using System.Windows.Forms;

#endregion

namespace MiroLio.Main.ProjectTree
{
    /// <summary>
    /// Typed list of project nodes that raises ProjectNodeAdded on every add so the tree can show
    /// it.
    /// </summary>
    [Serializable]
    public class ProjectNodeCollection : CollectionBase
    {
        /// <summary>
        /// Delegate behind ProjectNodeAdded; it stays null until a handler subscribes.
        /// </summary>
        private TreeViewEventHandler applyRefreshFolderHandler;

        public event TreeViewEventHandler ProjectNodeAdded
        {
            // Synchronized accessors lock the instance while handlers change.
            [MethodImpl(MethodImplOptions.Synchronized)]
            add { applyRefreshFolderHandler += value; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove { applyRefreshFolderHandler -= value; }
        }

        public ProjectNodeCollection()
        {
        }

        /// <summary>
        /// A new collection has no subscribers yet, so nodes copied in here raise no visible event.
        /// </summary>
        public ProjectNodeCollection(ProjectNodeCollection value)
        {
            AddRange(value);
        }

        public ProjectNodeCollection(ProjectNode[] value)
        {
            AddRange(value);
        }

        public ProjectNode this[int index]
        {
            get { return ((ProjectNode) (List[index])); }
            set { List[index] = value; }
        }

        /// <summary>
        /// Finds an entry whose runtime type has the given full name, or null.
        /// </summary>
        public ProjectNode this[string typeName]
        {
            get
            {
                // Scans in list order and returns the first match.
                foreach (ProjectNode entry in this)
                {
                    // The runtime type must match exactly: asking for the ProjectNode full name
                    // finds plain ProjectNode entries, but not instances of a subclass.
                    if (entry.GetType().FullName == typeName)
                    {
                        return entry;
                    }
                }
                return null;
            }
        }

        /// <summary>
        /// Raises ProjectNodeAdded with the new node when it has a subscriber.
        /// </summary>
        public int Add(ProjectNode value)
        {
            // The index returned by the underlying list is handed back to the caller unchanged,
            // for example 0 for the first node.
            int i = List.Add(value);
            if (i >= 0)
            {
                // The event fires only after the node is already in the list, so handlers can look
                // it up there.
                applyRefreshFolderHandler?.Invoke(this, new TreeViewEventArgs(value));
            }

            return i;
        }

        public void AddRange(ProjectNode[] value)
        {
            for (int i = 0; (i < value.Length); i = (i + 1))
            {
                Add(value[i]);
            }
        }

        public void AddRange(ProjectNodeCollection value)
        {
            // Each element goes through Add, so every copied node raises the event.
            for (int i = 0; (i < value.Count); i = (i + 1))
            {
                Add(value[i]);
            }

        }

        public bool Contains(ProjectNode value)
        {
            return List.Contains(value);
        }

        public void CopyTo(ProjectNode[] array, int index)
        {
            List.CopyTo(array, index);
        }

        public int IndexOf(ProjectNode value)
        {
            return List.IndexOf(value);
        }

        public void Insert(int index, ProjectNode value)
        {
            // Insert, like the index setter, writes to the list directly and raises no
            // ProjectNodeAdded.
            List.Insert(index, value);
        }

        public IProjectNodeEnumerator GetEnumerator()
        {
            return new IProjectNodeEnumerator(this);
        }

        /// <summary>
        /// Removing raises no event, so the tree keeps showing a removed node.
        /// </summary>
        public void Remove(ProjectNode value)
        {
            List.Remove(value);
        }

        /// <summary>
        /// Wraps the list enumerator; Current gives each element as a node.
        /// </summary>
        public class IProjectNodeEnumerator: IEnumerator
        {
            private IEnumerator baseEnumerator;
            private IEnumerable temp;

            public IProjectNodeEnumerator(ProjectNodeCollection mappings)
            {
                temp = mappings;
                // Calling through IEnumerable reaches the base collection's enumerator, not this
                // class's typed GetEnumerator, so this does not construct another wrapper.
                baseEnumerator = temp.GetEnumerator();
            }

            public ProjectNode Current
            {
                get { return ((ProjectNode) baseEnumerator.Current); }
            }

            object IEnumerator.Current
            {
                get { return baseEnumerator.Current; }
            }

            /// <summary>
            /// The typed and interface members forward to the same base enumerator, so both advance
            /// one shared position.
            /// </summary>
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
