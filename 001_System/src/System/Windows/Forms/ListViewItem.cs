using System.Windows.Controls;
using System.Windows.Media;

namespace System.Windows.Forms
{
  /// <summary>
  /// Represents an item in a ListView control.
  /// </summary>
  public partial class ListViewItem : INotifyPropertyChangedImpl
  {
    private ListView owner;
    private string savedText;
    private ImageSource imageSource;
    private ListViewGroup group;

    private bool isEditing, isSelected;
    /// <summary>
    /// -1 means no image.
    /// </summary>
    private int imageIndex = -1;

    #region Public Nested Types
    /// <summary>
    /// Represents an item of a <see cref="T:System.Windows.Forms.ListViewItem"></see>.
    /// </summary>
    public class ListViewSubItem : INotifyPropertyChangedImpl
    {
      string text;

      /// <summary>
      /// Gets or sets the text displayed in a subitem.
      /// </summary>
      public string Text
      {
        get { return text; }
        set { this.RaiseAndSetIfChanged(ref text, value); }
      }

      public object Tag { get; set; }
    }

    /// <summary>
    /// Represents a collection of objects.
    /// </summary>
    public class ListViewSubItemCollection : System.Collections.CollectionBase
    {
      ListViewItem listViewItem;

      /// <summary>
      /// Adds a <see cref="T:System.Windows.Forms.ListViewItem.ListViewSubItem"></see> to the ListViewSubItemCollection.
      /// </summary>
      /// <param name="item">A <see cref="T:System.Windows.Forms.ListViewItem.ListViewSubItem"></see> representing the subitem to assign to the collection.</param>
      public void Add(ListViewSubItem item)
      {
        InnerList.Add(item);
        // Announces SubItems so bindings on SubItems[n].Text look again once a new subitem exists.
        listViewItem.RaisePropertyChanged("SubItems");
      }

      /// <summary>
      /// Adds a subitem to the <see cref="T:System.Windows.Forms.ListViewItem"></see> using the supplied item text.
      /// </summary>
      /// <param name="text">The text to display for the subitem.</param>
      public void Add(string text) => Add(new ListViewSubItem { Text = text });

      /// <summary>
      /// Adds an array of subitems to the ListViewItemCollection.
      /// </summary>
      /// <param name="items">An array of type string that represents the subitems to add to this collection.</param>
      public void AddRange(string[] items)
      {
        foreach (var item in items)
          Add(item);
      }

      /// <summary>
      /// Always leaves one empty subitem, so SubItems[0], the item text, exists for Text and the
      /// first-column template.
      /// </summary>
      public new void Clear()
      {
        base.Clear();
        Add("");
      }

      /// <summary>
      /// Out-of-range indexes return null rather than throwing, so a column without a matching
      /// subitem shows nothing.
      /// </summary>
      public ListViewSubItem this[int index]
      {
        get
        {
          if (index >= 0 && index < InnerList.Count)
            return InnerList[index] as ListViewSubItem;
          return null;
        }
      }

      internal ListViewSubItemCollection(ListViewItem listViewItem)
      {
        this.listViewItem = listViewItem;
        // Seeds the text subitem before any Text assignment.
        Clear();
      }
    }
    #endregion Public Nested Types

    /// <summary>
    /// Gets or sets the text of ListViewItem.
    /// </summary>
    public string Text
    {
      get { return SubItems[0].Text; }
      set
      {
        if (SubItems[0].Text != value)
        {
          SubItems[0].Text = value;
          // SubItems[0] raises its own change. This one notifies bindings made on the item's Text.
          RaisePropertyChanged(nameof(Text));
        }
      }
    }

    /// <summary>
    /// Gets or sets the index of a image that is displayed.
    /// </summary>
    public int ImageIndex
    {
      get { return imageIndex; }
      set
      {
        imageIndex = value;
        ResetImageSource();
      }
    }

    /// <summary>
    /// Gets the image source.
    /// </summary>
    public ImageSource ImageSource
    {
      get
      {
        // Taken from SmallImageList on first read and cached until ResetImageSource. This needs an
        // owner, and imageIndex must be within the list's ImageSources.
        if (imageSource == null && owner.SmallImageList != null && imageIndex != -1)
          imageSource = owner.SmallImageList.Images.ImageSources[imageIndex];
        return imageSource;
      }
    }

    public int ImageSourceWidth
    {
      get
      {
        // Image sizes are device pixels turned into control units, with 16 used when there is no
        // list. Example: 24 px at DpiScale 1.5 gives 16.
        if (owner?.SmallImageList == null) return 16;
        return (int)(owner.SmallImageList.ImageSize.Width / owner.DpiScale);
      }
    }

    public int ImageSourceHeight
    {
      get
      {
        if (owner?.SmallImageList == null) return 16;
        return (int)(owner.SmallImageList.ImageSize.Height / owner.DpiScale);
      }
    }

    /// <summary>
    /// Gets or sets the group to which the current ListViewItem is assigned.
    /// </summary>
    public ListViewGroup Group
    {
      get { return group; }
      set
      {
        group = value;
        // Group raises no property change, so the owner's items are reset to make the grouped view
        // regroup.
        owner?.Items.ResetBindings();
      }
    }

    public bool IsEditing
    {
      get { return isEditing; }
      set { this.RaiseAndSetIfChanged(ref isEditing, value); }
    }

    public bool IsSelected
    {
      get { return isSelected; }
      set
      {
        // Only a real change reaches the owner, which keeps SelectedItems free of duplicates.
        if (isSelected != value)
        {
          this.RaiseAndSetIfChanged(ref isSelected, value);
          if (owner != null)
            owner.DoItemSelect(this);
        }
      }
    }

    public bool Selected
    {
      get { return IsSelected; }
      set { IsSelected = value; }
    }

    /// <summary>
    /// Gets the collection of all the subitems that display at the specified location.
    /// </summary>
    public ListViewSubItemCollection SubItems { get; }

    /// <summary>
    /// Gets the zero-based index of the item within the ListView control.
    /// </summary>
    public int Index => owner.Items.IndexOf(this);

    /// <summary>
    /// Gets or sets the object that contains data about the control.
    /// </summary>
    public object Tag { get; set; }

    internal void SetOwner(ListView owner)
    {
      this.owner = owner;
    }

    internal void ResetImageSource()
    {
      imageSource = null;
      RaisePropertyChanged("ImageSource");
      RaisePropertyChanged("ImageSourceWidth");
      RaisePropertyChanged("ImageSourceHeight");
    }

    /// <summary>
    /// Starts editing the item text.
    /// </summary>
    public void BeginEdit()
    {
      // Ends any edit in progress with cancel first, restoring that item's saved text.
      owner.CancelEdit();   // stop editing, if other item is edited
      owner.control.UpdateLayout();
      // A BeforeLabelEdit handler can veto through CancelEdit. The text is saved only when editing
      // actually starts.
      LabelEditEventArgs e = new LabelEditEventArgs(owner.Items.IndexOf(this));
      owner.DoOnBeforeLabelEdit(e);
      if (!e.CancelEdit)
      {
        savedText = Text;
        IsEditing = true;
        owner.SetEditedItem(this);
      }
    }

    /// <summary>
    /// Ends item editing. Raises AfterLabelEdit event and save changed item Text.
    /// </summary>
    /// <param name="cancel">Determines whether the editing is canceled or completed.</param>
    internal void EndEdit(bool cancel)
    {
      // A cancelled edit reports a null label. An AfterLabelEdit handler can reject a completed
      // edit through CancelEdit, which then restores the text saved in BeginEdit.
      LabelEditEventArgs e = new LabelEditEventArgs(owner.Items.IndexOf(this), cancel ? null : Text);
      owner.DoOnAfterLabelEdit(e);
      if (e.CancelEdit)
        cancel = true;

      IsEditing = false;
      if (cancel)
        Text = savedText;
      owner.SetEditedItem(null);
    }

    /// <summary>
    /// Removes this item from parent.
    /// </summary>
    public void Remove()
    {
      // Requires the item to belong to a list view.
      owner.Items.Remove(this);
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="ListViewItem"></see> class.
    /// </summary>
    public ListViewItem()
    {
      SubItems = new ListViewSubItemCollection(this);
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="ListViewItem"></see> class.
    /// </summary>
    /// <param name="text">The text of the item.</param>
    public ListViewItem(string text) : this()
    {
      Text = text;
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="ListViewItem"></see> class.
    /// </summary>
    /// <param name="text">The text of the item.</param>
    /// <param name="imageIndex">The index of an image in the image list.</param>
    public ListViewItem(string text, int imageIndex) : this()
    {
      Text = text;
      ImageIndex = imageIndex;
    }
  }
}
