using System.Collections;
using System.Collections.Generic;
using System.Windows.Data;

namespace System.Windows.Forms
{
  /// <summary>
  /// Represents the collection of ListViewGroup objects assigned to a ListView control.
  /// </summary>
  public partial class ListViewGroupCollection : System.Collections.CollectionBase, IEnumerable
  {
    ListView owner { get; }
    Dictionary<string, ListViewGroup> groups { get; }

    /// <summary>
    /// The default view of owner.Items, the same view the control displays because Items is its
    /// ItemsSource.
    /// </summary>
    CollectionView CollectionView => (CollectionView)CollectionViewSource.GetDefaultView(owner.Items);

    /// <summary>
    /// Items are grouped by their Group property. The description is added only once, however many
    /// groups exist.
    /// </summary>
    private void AddGroupView()
    {
      var view = CollectionView;
      if (view.GroupDescriptions.Count == 0)
        view.GroupDescriptions.Add(new PropertyGroupDescription("Group"));
    }

    /// <summary>
    /// Grouping is switched off only when the last group is gone.
    /// </summary>
    private void ClearGroupView()
    {
      if (groups.Count == 0)
        CollectionView.GroupDescriptions.Clear();
    }

    /// <summary>
    /// Returns an enumerator that can be used to iterate though the ListViewGroupCollection.
    /// </summary>
    /// <returns>An object that implements IEnumeratorand.</returns>
    public IEnumerator GetEnumerator() => groups.Values.GetEnumerator();

    /// <summary>
    /// Adds a <see cref="T:System.Windows.Forms.ListViewGroup"></see> to the ListView control.
    /// </summary>
    /// <param name="key">A value that contains the name of the ListViewGroup.</param>
    /// <param name="header">A value that contains the header text for the ListViewGroup.</param>
    public void Add(string key, string header)
    {
      AddGroupView();
      // An existing key is overwritten by a new group object. Items still point at the group they
      // were given. The key is not copied into Name.
      groups[key] = new ListViewGroup { Header = header };
    }

    /// <summary>
    /// Removes the ListViewGroup at the specified index within the collection.
    /// </summary>
    /// <param name="index">The zero-based index of the ListViewGroup to remove from the collection. </param>
    public void RemoveAt(int index)
    {
    }

    /// <summary>
    /// Removes the specified ListViewGroup from the collection.
    /// </summary>
    /// <param name="key">The ListViewGroup to remove from the collection. </param>
    public void Remove(string key)
    {
      groups.Remove(key);
      ClearGroupView();
    }

    /// <summary>
    /// Clears the entire ListViewGroup collection.
    /// </summary>
    public void Clear()
    {
      groups.Clear();
      ClearGroupView();
    }

    /// <summary>
    /// Gets the <see cref="T:System.Windows.Forms.ListViewGroup"></see> with the specified name.
    /// </summary>
    public ListViewGroup this[string key] => groups[key];

    /// <summary>
    /// Gets the number of groups in the collection.
    /// </summary>
    public int Count => groups.Count;

    internal ListViewGroupCollection(ListView owner)
    {
      this.owner = owner;
      groups = new Dictionary<string, ListViewGroup>();
    }
  }
}
