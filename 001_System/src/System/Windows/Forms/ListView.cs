using System.Collections.Generic;
using System.Drawing;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;

namespace System.Windows.Forms
{
  /// <summary>
  /// Represents a Windows list view control, which displays a collection of items that can be displayed using one of four different views.
  /// </summary>
  public partial class ListView : Control
  {
    /// <summary>
    /// Set in PreviewMouseDown and read in PreviewMouseUp. mouseMoved drops the click when the left
    /// button moved in between. doubleClicked sends the release to the double-click events instead
    /// of the click path.
    /// </summary>
    bool mouseMoved, doubleClicked;
    /// <summary>
    /// The sole selected item at the moment of the press, or null when zero or several items were
    /// selected. A click on this same item starts label editing.
    /// </summary>
    ListViewItem selectedItemAtMouseDown;
    /// <summary>
    /// The item under the press, or null when it went to a scroll bar, a column header or empty
    /// space. Only a press on an item drags, once: starting the drag clears it.
    /// </summary>
    ListViewItem itemAtMouseDown;
    /// <summary>
    /// The item whose label is being edited, or null. BeginEdit sets it and EndEdit resets it to
    /// null.
    /// </summary>
    ListViewItem editedItem;
    /// <summary>
    /// Both are built lazily by the CheckedItems and CheckedIndices getters.
    /// </summary>
    CheckedListViewItemCollection checkedItems;
    CheckedIndexCollection checkedIndices;
    View view;
    ImageList imageList;
    ColumnHeaderStyle headerStyle;

    #region Public Nested Types
    /// <summary>
    /// Represents the collection of string indexes of checked items contained within a ListView.
    /// </summary>
    public class CheckedIndexCollection : System.Collections.CollectionBase
    {
    }

    /// <summary>
    /// Represents the collection of string names of checked items contained within a ListView.
    /// </summary>
    public class CheckedListViewItemCollection : System.Collections.CollectionBase
    {
    }

    /// <summary>
    /// Represents the collection of column headers in a ListView.
    /// </summary>
    public class ColumnHeaderCollection : System.Collections.CollectionBase
    {
      /// <summary>
      /// Adds a new <see cref="T:System.Windows.Forms.ColumnHeader"></see> with a specified column header text to the control.
      /// </summary>
      /// <param name="column">A ColumnHeader that represents the column header to be added to the control. </param>
      public void Add(ColumnHeader column)
      {
        // SetBinding reads InnerList.Count before the add, so the column binds to its own
        // position: 0 gets the image-and-text template, 2 binds SubItems[2].Text. InnerList and
        // GridView.Columns are filled in the same order, which is what RemoveAt relies on.
        column.SetOwner(owner);
        column.SetBinding(InnerList.Count);
        InnerList.Add(column);
        owner.GridView.Columns.Add(column.column);
      }

      /// <summary>
      /// Adds a new <see cref="T:System.Windows.Forms.ColumnHeader"></see> with a specified column header text to the control.
      /// </summary>
      /// <param name="text">The text displayed in the column header. </param>
      public void Add(string text) => Add(new ColumnHeader { Text = text });

      /// <summary>
      /// Adds an array of <see cref="T:System.Windows.Forms.ColumnHeader"></see> objects to the control.
      /// </summary>
      /// <param name="items">An array of <see cref="T:System.Windows.Forms.ColumnHeader"></see> objects representing the headers to be added to the control. </param>
      public void AddRange(ColumnHeader[] items) { foreach (var i in items) Add(i); }

      /// <summary>
      /// Removes a <see cref="T:System.Windows.Forms.ColumnHeader"></see> from the ListView control.
      /// </summary>
      /// <param name="column">A ColumnHeader that represents the column header to remove from the control. </param>
      public void Remove(ColumnHeader column)
      {
        // Both lists change together so that an index in InnerList keeps naming the same GridView
        // column.
        InnerList.Remove(column);
        owner.GridView.Columns.Remove(column.column);
      }

      /// <summary>
      /// Removes a <see cref="T:System.Windows.Forms.ColumnHeader"></see> from the ListView control at the specified indexed location.
      /// </summary>
      /// <param name="index">The index into the collection at which to remove the item. </param>
      public void RemoveAt(int index)
      {
        // Uses one index for both lists, which holds only while they are kept in step as Add does.
        InnerList.RemoveAt(index);
        owner.GridView.Columns.RemoveAt(index);
      }

      /// <summary>
      /// Clears the contents of the column header collection.
      /// </summary>
      public void Clear()
      {
        InnerList.Clear();
        owner.GridView.Columns.Clear();
      }

      /// <summary>
      /// Searches for the <see cref="T:System.Windows.Forms.ColumnHeader"></see> in the column collection and returns its position within the collection.
      /// </summary>
      /// <param name="column">A <see cref="T:System.Windows.Forms.ColumnHeader"></see> that specifies the label of the column header to retrieve. </param>
      /// <returns>The position of the column, in the collection, that represents the specified <see cref="T:System.Windows.Forms.ColumnHeader"></see>. </returns>
      public int IndexOf(ColumnHeader column) => InnerList.IndexOf(column);

      /// <summary>
      /// Gets the <see cref="T:System.Windows.Forms.ColumnHeader"></see> at the specified indexed location in the column header collection.
      /// </summary>
      public ColumnHeader this[int index] => InnerList[index] as ColumnHeader;

      /// <summary>
      /// Set once by the constructor; every member dereferences it.
      /// </summary>
      ListView owner;

      internal ColumnHeaderCollection(ListView owner)
      {
        this.owner = owner;
      }
    }

    /// <summary>
    /// Represents the collection of items in a ListView.
    /// </summary>
    public class ListViewItemCollection : System.ComponentModel.BindingList<ListViewItem>
    {
      ListView owner { get; }

      /// <summary>
      /// Adds an item to the list view control.
      /// </summary>
      /// <param name="item">The <see cref="T:System.Windows.Forms.ListViewItem"></see> to add to the control. </param>
      /// <returns>A <see cref="T:System.Windows.Forms.ListViewItem"></see> that represents the item that was added to the control. </returns>
      public ListViewItem Add(ListViewItem item)
      {
        // With a sorter the item goes to its sorted position, otherwise to the end. The owner is
        // assigned after insertion and is needed by the item's Index, ImageSource and editing
        // members.
        if (owner.ListViewItemSorter != null)
          InsertSorted(item, owner.ListViewItemSorter);
        else
          base.Add(item);
        item.SetOwner(owner);
        return item;
      }

      /// <summary>
      /// Adds an item to the list view control using the specified item text.
      /// </summary>
      /// <param name="text">The text to display for the item. </param>
      /// <returns>A <see cref="T:System.Windows.Forms.ListViewItem"></see> that represents the item that was added to the control. </returns>
      public ListViewItem Add(string text) => Add(text, -1);

      /// <summary>
      /// Adds an item to the list view control with the specified item text and indexed image.
      /// </summary>
      /// <param name="text">The text to display for the item. </param>
      /// <param name="imageIndex">The index of the image displayed for the item. </param>
      /// <returns>A <see cref="T:System.Windows.Forms.ListViewItem"></see> that represents the item that was added to the control. </returns>
      public ListViewItem Add(string text, int imageIndex) => Add(new ListViewItem { Text = text, ImageIndex = imageIndex });

      /// <summary>
      /// Adds an item to the list view control with the specified array of items.
      /// </summary>
      /// <param name="items">An array of <see cref="T:System.Windows.Forms.ListViewItem"></see> that represent the items to add to the control. </param>
      public void AddRange(ListViewItem[] items)
      {
        foreach (var item in items)
          Add(item);
      }

      /// <summary>
      /// Removes an item from the list view control.
      /// </summary>
      /// <param name="item">The <see cref="T:System.Windows.Forms.ListViewItem"></see> to remove. </param>
      public void Remove(ListViewItem item)
      {
        // The selection is updated first, and SelectedIndexChanged is raised only if the item was
        // selected.
        owner.DoItemRemove(item);
        base.Remove(item);
      }

      /// <summary>
      /// Removes an item from the list view control at the specified indexed location.
      /// </summary>
      /// <param name="index">The index into the collection at which to remove the item. </param>
      public void RemoveAt(int index)
      {
        // The item is read before base.RemoveAt, while the index still points at it.
        owner.DoItemRemove(this[index]);
        base.RemoveAt(index);
      }

      /// <summary>
      /// Removes all items from the list view control.
      /// </summary>
      public void Clear()
      {
        // The selection list is emptied without raising SelectedIndexChanged.
        owner.DoItemsClear();
        base.Clear();
      }

      /// <summary>
      /// Inserts before the first item that compares greater (Compare returns 1 or more). Equal
      /// items therefore land after the existing ones. Example: keys 1,3,3,5 plus a new 3 give
      /// Compare results -,0,0,+, so the new item goes in at index 3, just before 5. An empty list
      /// simply takes the item.
      /// </summary>
      void InsertSorted(ListViewItem item, System.Collections.IComparer comparison)
      {
        if (this.Count == 0)
        {
          base.Add(item);
          return;
        }

        // Stays true while no greater item has been found; the item is then appended at the end.
        bool append = true;
        for (int i = 0; i < this.Count; i++)
        {
          if (comparison.Compare(this[i], item) >= 1)
          {
            Insert(i, item);
            append = false;
            break;
          }
        }
        if (append)
          base.Add(item);
      }

      internal ListViewItemCollection(ListView owner)
      {
        this.owner = owner;
      }
    }

    /// <summary>
    /// Represents the collection of indexes of selected items contained within a ListView.
    /// </summary>
    public class SelectedIndexCollection : WrappedCollection
    {
      /// <summary>
      /// A live view over the owner's SelectedItems. The indexer turns each selected item into its
      /// current position in Items, using a linear IndexOf on every access.
      /// </summary>
      protected override System.Collections.IList InnerList => owner.SelectedItems;

      /// <summary>
      /// Gets the index of the item at the specified index location within the collection.
      /// </summary>
      public int this[int index] => (InnerList[index] as ListViewItem).Index;

      readonly ListView owner;

      internal SelectedIndexCollection(ListView owner)
      {
        this.owner = owner;
      }
    }

    /// <summary>
    /// Represents the collection of items selected in a ListView. This class cannot be inherited.
    /// </summary> 
    public class SelectedListViewItemCollection : WrappedCollection
    {
      ListView owner;
      /// <summary>
      /// Kept in step with item state by DoItemSelect through InternalAdd and InternalRemove. Order
      /// is the order in which items became selected.
      /// </summary>
      List<ListViewItem> selectedItems;

      protected override System.Collections.IList InnerList => selectedItems;

      /// <summary>
      /// Gets the item with the specified key from the collection.
      /// </summary>
      public ListViewItem this[int index] => (ListViewItem)InnerList[index];

      internal void InternalAdd(ListViewItem item) => selectedItems.Add(item);

      internal bool InternalRemove(ListViewItem item) => selectedItems.Remove(item);

      internal void InternalClear() => selectedItems.Clear();

      /// <summary>
      /// Removes all items from the collection of selected items.
      /// </summary>
      public void Clear()
      {
        // Empties this list and also the hosted control's own selection.
        InnerList.Clear();
        owner.control.SelectedItems.Clear();
      }

      /// <summary>
      /// Determines whether the specified <see cref="T:System.Windows.Forms.ListViewItem"></see> is located in the collection.
      /// </summary>
      /// <param name="item">The <see cref="T:System.Windows.Forms.ListViewItem"></see> to locate in the collection.</param>
      public bool Contains(ListViewItem item) => InnerList.Contains(item);

      /// <summary>
      /// Searches the collection for the specified <see cref="T:System.Windows.Forms.ListViewItem"></see> and returns the zero-based index of the first occurrence.
      /// </summary>
      /// <param name="item">The <see cref="T:System.Windows.Forms.ListViewItem"></see> to locate in the collection. </param>
      /// <returns>The zero-based index of the first occurrence of value within the entire collection, if found; otherwise, -1. </returns>
      public int IndexOf(ListViewItem item) => InnerList.IndexOf(item);

      internal SelectedListViewItemCollection(ListView owner)
      {
        this.owner = owner;
        selectedItems = new List<ListViewItem>();
      }
    }
    #endregion Public Nested Types

    /// <summary>
    /// Gets or sets the sorter.
    /// </summary>
    public System.Collections.IComparer ListViewItemSorter { get; set; }

    /// <summary>
    /// Returns the item under a point given in control units, or null over empty space. With
    /// FullRowSelect, any element whose DataContext is an item counts. Otherwise only the named
    /// text block or image of the first-column template counts. textOnly accepts only the text
    /// block; the label-edit check uses it.
    /// </summary>
    ListViewItem ItemHitTest(System.Windows.Point point, bool textOnly = false)
    {
      var element = control.InputHitTest(point);
      if (!textOnly && FullRowSelect && element != null)
      {
        if (element is FrameworkElement elem)
        {
          var item = elem.DataContext as ListViewItem;
          if (item != null)
            return item;
        }
      }

      if (element is System.Windows.Controls.TextBlock tb)
      {
        if (tb.Name == "PART_TextBlock")
          return tb.DataContext as ListViewItem;
      }

      if (!textOnly)
      {
        if (element is System.Windows.Controls.Image im)
        {
          if (im.Name == "PART_Image")
            return im.DataContext as ListViewItem;
        }
      }

      return null;
    }

    /// <summary>
    /// Drops every item's cached image so it is fetched again from the new list.
    /// </summary>
    void ResetImageList()
    {
      foreach (ListViewItem item in Items)
        item.ResetImageSource();
    }

    void BuildCheckedItems()
    {
      this.checkedItems = new CheckedListViewItemCollection();
    }

    void BuildCheckedIndices()
    {
      this.checkedIndices = new CheckedIndexCollection();
    }

    /// <summary>
    /// Gets the hosted WPF list view.
    /// </summary>
    protected CustomControls.ListView control { get; }

    /// <summary>
    /// Gets the initial items placed in this control.
    /// </summary>
    public ListViewItemCollection Items { get; }

    /// <summary>
    /// Gets the initial groups placed in this control.
    /// </summary>
    public ListViewGroupCollection Groups { get; }

    /// <summary>
    /// Handles the ColumnOnClick event.
    /// </summary>
    /// <param name="sender">The sender.</param>
    /// <param name="e">The <see cref="RoutedEventArgs"/> instance containing the event data.</param>
    void ListView_OnColumnClick(object sender, RoutedEventArgs e)
    {
      // Every ButtonBase.Click inside the control bubbles here, so only column headers are taken.
      // IndexOf is -1 for a header not in GridView.Columns, such as the filler header past the
      // last column, whose Column is null.
      if (e.OriginalSource is System.Windows.Controls.GridViewColumnHeader header)
      {
        var index = GridView.Columns.IndexOf(header.Column);
        if (index != -1)
          OnColumnClick(new ColumnClickEventArgs(index));
      }
    }

    /// <summary>
    /// Gets the columns that indicate the display order, width, and text headers for the columns.
    /// </summary>
    public ColumnHeaderCollection Columns { get; }

    /// <summary>
    /// Gets the selected items in the control.
    /// </summary>
    public SelectedListViewItemCollection SelectedItems { get; }

    /// <summary>
    /// Gets the indexes of the selected items in the control.
    /// </summary>
    public SelectedIndexCollection SelectedIndices { get; }

    /// <summary>
    /// Gets the items that are checked.
    /// </summary>
    public CheckedListViewItemCollection CheckedItems
    {
      get
      {
        if (checkedItems == null)
          BuildCheckedItems();
        return checkedItems;
      }
    }

    /// <summary>
    /// Gets the indexes of the items that are checked.
    /// </summary>
    public CheckedIndexCollection CheckedIndices
    {
      get
      {
        if (checkedIndices == null)
          BuildCheckedIndices();
        return this.checkedIndices;
      }
    }

    /// <summary>
    /// Shown only while View is Details; see the View setter.
    /// </summary>
    internal System.Windows.Controls.GridView GridView { get; }

    /// <summary>
    /// Gets or sets the style of the list control.
    /// </summary>
    public View View
    {
      get { return view; }
      set
      {
        // Only Details shows the GridView columns. Every other view clears control.View, and the
        // control then lists items without columns.
        view = value;
        if (view == View.Details)
          control.View = GridView;
        else
          control.View = null;
      }
    }

    /// <summary>
    /// Gets or sets the image list associated with this <see cref="T:System.Windows.Forms.ListView"></see>.
    /// </summary>
    public ImageList LargeImageList
    {
      get { return imageList; }
      set
      {
        // SmallImageList shares this field, so setting either one replaces both and refreshes
        // every item's image.
        imageList = value;
        ResetImageList();
      }
    }

    /// <summary>
    /// Gets or sets the image list containing the small icons.
    /// </summary>
    public ImageList SmallImageList
    {
      get => LargeImageList;
      set => LargeImageList = value;
    }

    /// <summary>
    /// Gets or sets a value indicating whether to hide the selection in the control when the control loses focus.
    /// </summary>
    public bool HideSelection { get; set; }

    /// <summary>
    /// Gets or sets whether the user can edit the <see cref="P:System.Windows.Forms.ListViewItem.Text" /> property of items displayed in the control.
    /// </summary>
    public bool LabelEdit { get; set; }

    /// <summary>
    /// Specifies whether the control is to emulate Windows XP (UseCompatibleStateImageBehavior) list view image indexing, where indexing starts from 1 instead of 0.
    /// </summary>
    public bool UseCompatibleStateImageBehavior { get; set; }

    /// <summary>
    /// Specifies whether the control displays items in groups.
    /// </summary>
    public bool ShowGroups { get; set; }

    /// <summary>
    /// Specifies whether to display check boxes alongside each item displayed in the control.
    /// </summary>
    public bool CheckBoxes { get; set; }

    /// <summary>
    /// Specifies whether to select all subitems of a control when it is selected.
    /// </summary>
    public bool FullRowSelect { get; set; }

    /// <summary>
    /// Specifies what action the user must take to activate an item: single-click, double-click, or two-clicks.
    /// </summary>
    public ItemActivation Activation { get; set; }

    /// <summary>
    /// Specifies how the ListViewItem objects in the control are aligned.
    /// </summary>
    public ListViewAlignment Alignment { get; set; }

    /// <summary>
    /// Gets or sets the style of column headers displayed in a list view.
    /// </summary>
    public ColumnHeaderStyle HeaderStyle
    {
      get { return headerStyle; }
      set
      {
        headerStyle = value;
        // Only None changes the header container style. The style is looked up in the control's
        // resources under "HiddenHeader".
        if (value == ColumnHeaderStyle.None)
          GridView.ColumnHeaderContainerStyle = (Style)control.Resources["HiddenHeader"];
      }
    }

    /// <summary>
    /// Gets or sets a value indicating whether multiple items in a list view can be selected.
    /// </summary>
    public bool MultiSelect
    {
      get
      {
        // Extended allows Ctrl and Shift multi-selection. Single allows one item.
        return control.SelectionMode == System.Windows.Controls.SelectionMode.Extended;
      }
      set
      {
        control.SelectionMode = value ? System.Windows.Controls.SelectionMode.Extended : System.Windows.Controls.SelectionMode.Single;
      }
    }

    /// <summary>
    /// Occurs when the control is clicked.
    /// </summary>
    public event MouseEventHandler MouseClick;

    /// <summary>
    /// Occurs when the control is double-clicked by the mouse.
    /// </summary>
    public event MouseEventHandler MouseDoubleClick;

    /// <summary>
    /// Occurs when item become double-clicked.
    /// </summary>
    public event EventHandler DoubleClick;

    /// <summary>
    /// Occurs if item activated. Required Activation property will set.
    /// </summary>
    public event EventHandler ItemActivate;

    /// <summary>
    /// Occurs after item label editing.
    /// </summary>
    public event LabelEditEventHandler AfterLabelEdit;

    /// <summary>
    /// Occurs before item label editing.
    /// </summary>
    public event LabelEditEventHandler BeforeLabelEdit;

    /// <summary>
    /// Occurs if a selected item changed.
    /// </summary>
    public event EventHandler SelectedIndexChanged;

    /// <summary>
    /// Occurs when item has been moved.
    /// </summary>
    public event ItemDragEventHandler ItemDrag;

    /// <summary>
    /// Occurs when the <see cref="P:System.Windows.Forms.ListViewItem.Checked"></see> or <see cref="P:System.Windows.Forms.ListViewItem.StateImageIndex"></see> property of an item is changed, before the event is reflected in the user interface (UI).
    /// </summary>
    public event ItemCheckedEventHandler ItemChecked;

    /// <summary>
    /// Occurs when the user clicks a column header within the control.
    /// </summary>
    public event ColumnClickEventHandler ColumnClick;

    /// <summary>
    /// Called by ListViewItem.IsSelected only on a real change. It mirrors the item's state in
    /// SelectedItems and raises SelectedIndexChanged once per changed item, so a range selection
    /// raises it several times.
    /// </summary>
    internal void DoItemSelect(ListViewItem item)
    {
      if (item.Selected)
        this.SelectedItems.InternalAdd(item);
      else
        this.SelectedItems.InternalRemove(item);

      OnSelectionChanged(EventArgs.Empty);
    }

    /// <summary>
    /// Raises SelectedIndexChanged only when the removed item was in the selection.
    /// </summary>
    internal void DoItemRemove(ListViewItem item)
    {
      if (this.SelectedItems.InternalRemove(item))
        OnSelectionChanged(EventArgs.Empty);
    }

    /// <summary>
    /// No SelectedIndexChanged is raised here.
    /// </summary>
    internal void DoItemsClear()
    {
      this.SelectedItems.InternalClear();
    }

    internal void DoOnAfterLabelEdit(LabelEditEventArgs e)
    {
      OnAfterLabelEdit(e);
    }

    internal void DoOnBeforeLabelEdit(LabelEditEventArgs e)
    {
      OnBeforeLabelEdit(e);
    }

    internal void SetEditedItem(ListViewItem item)
    {
      editedItem = item;
    }

    /// <summary>
    /// Both edit handlers do nothing when no item is being edited. EndEdit clears editedItem.
    /// </summary>
    internal void AcceptEdit()
    {
      editedItem?.EndEdit(false);
    }

    internal void CancelEdit()
    {
      editedItem?.EndEdit(true);
    }

    /// <summary>
    /// Raises the DoubleClick event.
    /// </summary>
    /// <param name="e">A EventArgs that contains the event data.</param>
    protected virtual void OnDoubleClick(EventArgs e)
    {
      // ItemActivate follows DoubleClick for every Activation value except OneClick.
      DoubleClick?.Invoke(this, e);

      if (Activation != ItemActivation.OneClick)
        ItemActivate?.Invoke(this, e);
    }

    /// <summary>
    /// Raises the <see cref="E:System.Windows.Forms.Control.MouseDoubleClick"></see> event.
    /// </summary>
    /// <param name="e">A <see cref="T:System.Windows.Forms.MouseEventArgs"></see> that contains the event data.</param>
    protected virtual void OnMouseDoubleClick(MouseEventArgs e)
    {
      MouseDoubleClick?.Invoke(this, e);
    }

    /// <summary>
    /// Raises the <see cref="E:System.Windows.Forms.Control.Click"></see> event.
    /// </summary>
    /// <param name="e">A <see cref="T:System.Windows.Forms.MouseEventArgs"></see> that contains the event data.</param>
    protected virtual void OnMouseClick(MouseEventArgs e)
    {
      MouseClick?.Invoke(this, e);
    }

    /// <summary>
    /// Raises the <see cref="E:System.Windows.Forms.ListView.AfterLabelEdit"></see> event.
    /// </summary>
    /// <param name="e">A <see cref="T:System.Windows.Forms.LabelEditEventArgs"></see> that contains the event data.</param>
    protected virtual void OnAfterLabelEdit(LabelEditEventArgs e)
    {
      AfterLabelEdit?.Invoke(this, e);
    }

    /// <summary>
    /// Raises the <see cref="E:System.Windows.Forms.ListView.BeforeLabelEdit"></see> event.
    /// </summary>
    /// <param name="e">A <see cref="T:System.Windows.Forms.LabelEditEventArgs"></see> that contains the event data.</param>
    protected virtual void OnBeforeLabelEdit(LabelEditEventArgs e)
    {
      BeforeLabelEdit?.Invoke(this, e);
    }

    /// <summary>
    /// Raises the <see cref="E:System.Windows.Forms.ListView.SelectedIndexChanged"></see> event.
    /// </summary>
    /// <param name="e">An <see cref="T:System.EventArgs"></see> that contains the event data.</param>
    protected virtual void OnSelectionChanged(EventArgs e)
    {
      // Selection changes are funnelled through here into OnSelectedIndexChanged.
      OnSelectedIndexChanged(e);
    }

    /// <summary>
    /// Raises the <see cref="E:System.Windows.Forms.ListView.SelectedIndexChanged"></see> event.
    /// </summary>
    /// <param name="e">An <see cref="T:System.EventArgs"></see> that contains the event data.</param>
    protected virtual void OnSelectedIndexChanged(EventArgs e)
    {
      SelectedIndexChanged?.Invoke(this, e);
    }

    /// <summary>
    /// Raises the <see cref="E:System.Windows.Forms.ListView.ItemDrag"></see> event.
    /// </summary>
    /// <param name="e">An <see cref="T:System.Windows.Forms.ItemDragEventArgs"></see> that contains the event data.</param>
    protected virtual void OnItemDrag(ItemDragEventArgs e)
    {
      ItemDrag?.Invoke(this, e);
    }

    /// <summary>
    /// Raises the <see cref="E:System.Windows.Forms.ListView.ItemChecked"></see> event.
    /// </summary>
    /// <param name="e">An <see cref="T:System.Windows.Forms.ItemCheckedEventArgs"></see> that contains the event data.</param>
    protected virtual void OnItemChecked(ItemCheckedEventArgs e)
    {
      ItemChecked?.Invoke(this, e);
    }

    /// <summary>
    /// Raises the <see cref="E:System.Windows.Forms.ListView.ColumnClick"></see> event.
    /// </summary>
    /// <param name="e">A <see cref="T:System.Windows.Forms.ColumnClickEventArgs"></see> that contains the event data.</param>
    protected virtual void OnColumnClick(ColumnClickEventArgs e)
    {
      ColumnClick?.Invoke(this, e);
    }

    /// <summary>
    /// Performs any necessary tasks before the list control processes a BeginUpdate message.
    /// </summary>
    public void BeginUpdate()
    {
    }

    /// <summary>
    /// Performs any necessary tasks after the list control processes an EndUpdate message.
    /// </summary>
    public void EndUpdate()
    {
    }

    /// <summary>
    /// Returns the <see cref="T:System.Windows.Forms.ListViewItem"></see> at the specified client location.
    /// </summary>
    /// <param name="x">The horizontal position of the item to return, in client coordinates. </param>
    /// <param name="y">The vertical position of the item to return, relative to the top of the control, in client coordinates. </param>
    /// <returns>The item at the specified position, or null if no item is at that position.</returns>
    public ListViewItem GetItemAt(int x, int y)
    {
      // x and y are device pixels and are divided by DpiScale into control units. Example: at
      // DpiScale 1.5, (150, 30) is tested at (100, 20).
      return ItemHitTest(new System.Windows.Point(x / DpiScale, y / DpiScale));
    }

    /// <summary>
    /// Returns the <see cref="T:System.Windows.Forms.ListViewItem"></see> at the specified client location.
    /// </summary>
    /// <param name="point">The location to perform the hit test, in client coordinates.</param>
    /// <returns>The item at the specified position, or null if no item is at that position.</returns>
    public ListViewItem GetItemAt(System.Drawing.Point point) => GetItemAt(point.X, point.Y);

    /// <summary>
    /// Clear control contents (<see cref="P:System.Windows.Forms.ListView.Items"></see> and the <see cref="P:System.Windows.Forms.ListView.Columns"></see> of the control).
    /// </summary>
    public void Clear()
    {
      // Removes items and columns; Groups are left as they are.
      Items.Clear();
      Columns.Clear();
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="T:System.Windows.Forms.ListView"></see> class.
    /// </summary>
    public ListView()
    {
      // The GridView is created here but attached only when View is set to Details.
      control = new CustomControls.ListView();
      SetControl(control);
      Items = new ListViewItemCollection(this);
      Groups = new ListViewGroupCollection(this);
      SelectedItems = new SelectedListViewItemCollection(this);
      SelectedIndices = new SelectedIndexCollection(this);
      Columns = new ColumnHeaderCollection(this);
      GridView = new System.Windows.Controls.GridView();

      // The hosted control's accept and cancel edit events end the edit of editedItem.
      control.AcceptEdit += (sender, e) => AcceptEdit();
      control.CancelEdit += (sender, e) => CancelEdit();
      // PreviewMouseDown tunnels before the selection changes. selectedItemAtMouseDown therefore
      // holds the selection from before this click. ClickCount 2 marks the release as a double
      // click.
      control.PreviewMouseDown += (sender, e) =>
      {
        mouseMoved = false;
        selectedItemAtMouseDown = SelectedItems.Count == 1 ? SelectedItems[0] : null;
        itemAtMouseDown = ItemHitTest(e.GetPosition(control));
        if (e.ClickCount == 2)
          doubleClicked = true;
      };
      // Return activates items under the same rule as a double click: every Activation except
      // OneClick.
      control.KeyDown += (s, e) =>
      {
        if (Activation != ItemActivation.OneClick && e.Key == Input.Key.Return)
          ItemActivate?.Invoke(this, e);
      };

      // Raises ItemDrag on every move event made over an item with the left button down, after a
      // press on an item that started no drag of the selection.
      // mouseMoved is set even off an item, so the following release is not treated as a click.
      control.MouseMove += (sender, e) =>
      {
        if (e.LeftButton == Input.MouseButtonState.Pressed)
        {
          var item = ItemHitTest(e.GetPosition(control));
          if (item != null && itemAtMouseDown != null)
            OnItemDrag(new ItemDragEventArgs(MouseButtons.Left, item));
          mouseMoved = true;
        }
      };

      control.PreviewMouseUp += (sender, e) =>
      {
        // if the control is double-clicked, the MouseUp handler is called immediately, there is no time for ItemHitTest, so we do it here
        var me = Helper.GetMouseEventArgs(control, e);
        // Control units, the same space ItemHitTest expects.
        var p = e.GetPosition(control);
        var item = ItemHitTest(p);

        // The flag is cleared on every release. Double-click events fire only when the release
        // lands on an item.
        if (doubleClicked)
        {
          doubleClicked = false;
          if (item != null)
          {
            OnDoubleClick(e);
            OnMouseDoubleClick(me);
          }
        }
        else if (!mouseMoved)
        {
          if (item != null)
          {
            // the selection changes after the MouseDown, so we need to call event handler here
            OnMouseClick(me);
            
            // Editing starts only on a left-button click on the item that was already the sole
            // selection before the press, with LabelEdit on and the pointer over the text. A
            // double click never gets here because of the else branch.
            if (e.ChangedButton == System.Windows.Input.MouseButton.Left && selectedItemAtMouseDown == item && LabelEdit && ItemHitTest(p, true) == item)
              item.BeginEdit();
          }
        }
      };

      // After a press on an item, drags the first selected item. The data is keyed by the
      // ListViewItem type, and the only allowed effect is Move.
      control.PreviewMouseMove += (s, e) =>
      {
        if (e.LeftButton == System.Windows.Input.MouseButtonState.Pressed && itemAtMouseDown != null && SelectedItems.Count > 0)
        {
          var item = SelectedItems[0];
          if (item != null)
          {
            itemAtMouseDown = null;
            OnItemDrag(new ItemDragEventArgs(MouseButtons.Left, item));   // call before DoDragDrop, as it waits until operation ends
            System.Windows.DragDrop.DoDragDrop(control, new System.Windows.DataObject(typeof(ListViewItem), item), System.Windows.DragDropEffects.Move);
          }
        }
      };

      // Column header clicks arrive as bubbling ButtonBase.Click events, so the handler sits on
      // the whole control.
      control.AddHandler(System.Windows.Controls.Primitives.ButtonBase.ClickEvent, new RoutedEventHandler(ListView_OnColumnClick));
      // The focused item gets no dotted focus border.
      control.FocusVisualStyle = null;            // remove dotted border from focused ListView item
      // Items is a BindingList, so adds, removes and ResetBindings reach the control without
      // further calls.
      control.ItemsSource = Items;
    }
  }
}
