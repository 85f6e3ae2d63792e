using System.Collections;
using System.Linq;
using System.Windows.Controls;

namespace System.Windows.Forms
{
    /// <summary>
    /// Base of the controls that show a list of items.
    /// </summary>
    public class ListControl : Control
    {
        /// <summary>
        /// The items of a WPF list. While Sorted, an added item goes before the first item whose
        /// text sorts after it.
        /// </summary>
        public class ObjectCollection : IEnumerable
        {
            private readonly ItemCollection items;
            private bool sorted;

            internal ObjectCollection(ItemCollection items)
            {
                this.items = items;
            }

            /// <summary>
            /// Turning it on sorts the items already there.
            /// </summary>
            internal bool Sorted
            {
                get => sorted;
                set
                {
                    sorted = value;
                    if (!value)
                        return;
                    var all = items.Cast<object>().OrderBy(x => x?.ToString(), StringComparer.CurrentCulture).ToList();
                    items.Clear();
                    all.ForEach(x => items.Add(x));
                }
            }

            public int Count => items.Count;

            public object this[int index]
            {
                get => items[index];
                set => items[index] = value;
            }

            public int Add(object item)
            {
                if (!sorted)
                    return items.Add(item);
                var index = 0;
                while (index < items.Count && string.Compare(items[index]?.ToString(), item?.ToString(), StringComparison.CurrentCulture) <= 0)
                    index++;
                items.Insert(index, item);
                return index;
            }

            public void AddRange(object[] items)
            {
                foreach (var item in items)
                    Add(item);
            }

            public void Insert(int index, object item) => items.Insert(index, item);

            public void Remove(object item) => items.Remove(item);

            public void RemoveAt(int index) => items.RemoveAt(index);

            public void Clear() => items.Clear();

            public bool Contains(object item) => items.Contains(item);

            public int IndexOf(object item) => items.IndexOf(item);

            public IEnumerator GetEnumerator() => ((IEnumerable)items).GetEnumerator();
        }
    }
}
