/*
 * Models one node of a TreeView as a bindable object: its setters raise property-change
 * notifications that the WPF tree template listens to. Changes to checked, expanded and selected
 * state call into the owning TreeView's internal Do* methods. These raise a cancelable Before
 * event, apply the change, then raise an After event. A node with no owner changes without any
 * events. The image source and both color brushes are cached lazily and cleared whenever the
 * values behind them change. The collections set Parent and owner through SetParent and SetOwner.
 * Label editing is a BeginEdit/EndEdit pair that saves the text and restores it before the final
 * label is applied.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows;
using System.Windows.Media;
using Color = System.Drawing.Color;

namespace System.Windows.Forms
{
  /// <nodoc />
  public class TreeNode : INotifyPropertyChangedImpl
  {
    /// <summary>
    /// Null until SetOwner runs. Many members check for null, but BeginEdit, EndEdit, and Index,
    /// NextNode, PrevNode and Remove on a top-level node read it directly, so those need an owner.
    /// </summary>
    private TreeView owner;
    /// <summary>
    /// Holds the text from BeginEdit, which EndEdit restores before raising AfterLabelEdit.
    /// </summary>
    private string savedText;
    private string text;
    private int imageIndex;
    /// <summary>
    /// Cached image. Null means the next get looks it up again from the owner's ImageList.
    /// </summary>
    private ImageSource imageSource;
    private bool isExpanded;
    private bool isSelected;
    private bool isEditing;
    private Color backColor;
    private Color foreColor;
    /// <summary>
    /// Starts false. Null is the third, indeterminate state, which Checked reports as false.
    /// </summary>
    private Nullable<bool> isChecked = false;
    /// <summary>
    /// Written by the TreeView's hit test in pixel units. It stays empty until the node is
    /// hit-tested.
    /// </summary>
    private Drawing.Rectangle bounds;
    
    /// <nodoc />
    public SolidColorBrush backColorBrush;
    
    /// <nodoc />
    public SolidColorBrush foreColorBrush;
    
    /// <nodoc />
    public TreeNodeCollection Nodes { get; }
    
    /// <nodoc />
    public TreeNode Parent { get; private set; }
    
    internal TreeView Owner => owner;
    
    /// <nodoc />
    public string Name { get; set; }
    
    /// <nodoc />
    public string Text
    {
      get { return text; }
      set { RaiseAndSetIfChanged(ref text, value); }
    }

    /// <nodoc />
    public int ImageIndex
    {
      get { return imageIndex; }
      set 
      { 
        // Only a real change clears the cached image and notifies the image properties.
        if (imageIndex != value)
        {
          imageIndex = value;
          ResetImageSource();
        }  
      }
    }
    
    /// <nodoc />
    public int SelectedImageIndex 
    {
      // SelectedImageIndex shares its storage with ImageIndex.
      get { return ImageIndex; }
      set { ImageIndex = value; }
    }
    
    /// <nodoc />
    public ImageSource ImageSource 
    {
      get 
      {
        // When there is no list or the index is out of range, the cache stays null and the lookup
        // is tried again on every get.
        if (imageSource == null)
        {
          var imageList = owner?.ImageList;
          if (imageList != null && imageIndex >= 0 && imageIndex < imageList.Images.Count)
            imageSource = imageList.Images.ImageSources[imageIndex];
        }
        return imageSource;
      }
    }
    
    /// <nodoc />
    public int ImageSourceWidth 
    {
      get 
      {
        // Falls back to 16 when there is no image list. Otherwise the pixel size becomes units: a
        // 24-pixel image at DpiScale 1.5 gives 16.
        if (owner?.ImageList == null)
          return 16;
        return (int)(owner.ImageList.ImageSize.Width / owner.DpiScale); 
      }
    }
    
    /// <nodoc />
    public int ImageSourceHeight 
    {
      get 
      {
        if (owner?.ImageList == null)
          return 16;
        return (int)(owner.ImageList.ImageSize.Height / owner.DpiScale); 
      }
    }

    /// <nodoc />
    [EditorBrowsable(EditorBrowsableState.Never)]
    public Nullable<bool> IsChecked
    {
      get
      {
        return isChecked;
      }
      set
      {
        // Setting the current value raises no events. A BeforeCheck handler that sets Cancel
        // leaves the value as it was, and AfterCheck then does not fire.
        if (isChecked != value)
        {
          var e = new TreeViewCancelEventArgs(this, false, TreeViewAction.Unknown);
          owner?.DoBeforeCheck(e);
          if (!e.Cancel)
          {
            RaiseAndSetIfChanged(ref isChecked, value);

            owner?.DoAfterCheck(new TreeViewEventArgs(this));
          }
        }
      }
    }

    /// <nodoc />
    public bool Checked
    {
      get { return IsChecked == true; }
      set { IsChecked = value; }
    }
    
   /// <nodoc />
    public bool IsExpanded
    {
      get { return isExpanded; }
      set 
      { 
        if (isExpanded != value)
        {
          TreeViewCancelEventArgs e = new TreeViewCancelEventArgs(this, false, TreeViewAction.Unknown);
          // Uses the old value to pick the event: an expanded node raises BeforeCollapse, a
          // collapsed one BeforeExpand.
          if (isExpanded)
            owner?.DoBeforeCollapse(e);
          else  
            owner?.DoBeforeExpand(e);
          if (!e.Cancel)
          {
            RaiseAndSetIfChanged(ref isExpanded, value);

            TreeViewEventArgs afterArgs = new TreeViewEventArgs(this);
            // isExpanded already holds the new value here, so true means the node has just
            // expanded.
            if (isExpanded)
              owner?.DoAfterExpand(afterArgs);
            else 
              owner?.DoAfterCollapse(afterArgs);
          }
        }
      }
    }
    
    /// <nodoc />
    public bool IsSelected
    {
      get { return isSelected; }
      set
      {
        if (isSelected != value)
        {
          // DoNodeSelect returns false when BeforeSelect cancels. value then equals the old false
          // and nothing changes. Deselecting raises no events.
          if (value && owner != null)
            value = owner.DoNodeSelect(this);
          // Expands every ancestor through its IsExpanded setter, so each one raises its own
          // expand events and can cancel on its own.
          if (value)
            ExpandPath();
          RaiseAndSetIfChanged(ref isSelected, value);
        }
      }
    }

    /// <nodoc />
    public bool IsEditing
    {
      get { return isEditing; }
      set { RaiseAndSetIfChanged(ref isEditing, value); }
    }
    
    /// <nodoc />
    public Color BackColor 
    {
      get => backColor;
      set
      {
        if (backColor != value)
        {
          backColor = value;
          // Clearing the cache makes the next BackColorBrush get build a brush from the new color.
          // The notification tells bindings to fetch it.
          backColorBrush = null;
          RaisePropertyChanged(nameof(BackColorBrush));
        }
      } 
    }
    
    /// <nodoc />
    public Color ForeColor 
    {
      get => foreColor;
      set
      {
        if (foreColor != value)
        {
          foreColor = value;
          // Clearing the cache makes the next ForeColorBrush get build a brush from the new color.
          foreColorBrush = null;
          RaisePropertyChanged("IsForeColorSet");
          RaisePropertyChanged(nameof(ForeColorBrush));
        }
      } 
    }

    /// <nodoc />
    [EditorBrowsable(EditorBrowsableState.Never)]
    public SolidColorBrush BackColorBrush
    {
      get
      {
        if (backColorBrush == null)
          backColorBrush = new SolidColorBrush(Helper.GetColor(BackColor));
        return backColorBrush;
      }
    }

    /// <nodoc />
    [EditorBrowsable(EditorBrowsableState.Never)]
    public SolidColorBrush ForeColorBrush
    {
      get
      {
        if (foreColorBrush == null)
          foreColorBrush = new SolidColorBrush(Helper.GetColor(ForeColor));
        return foreColorBrush;
      }
    }
    
    /// <nodoc />
    public string FullPath 
    {
      get 
      {
        // A node outside any tree has no path.
        if (owner == null)
          return null;
        string fullPath = "";
        TreeNode node = this;
        while (node != null)
        {
          // Each ancestor's text is put in front. For root "A" and child "B" with separator "\":
          // "B" first, then "A" + "\" + "B" = "A\B".
          fullPath = node.Text + (fullPath == "" ? "" : owner.PathSeparator) + fullPath;
          node = node.Parent;
        }
        return fullPath;
      }
    }
    
    /// <nodoc />
    public int Index
    {
      // Searches the sibling collection: the owner's top-level Nodes for a root, otherwise the
      // parent's Nodes.
      get { return (Parent == null ? owner.Nodes : Parent.Nodes).IndexOf(this); }
    }

    /// <nodoc />
    public TreeNode NextNode
    {
      get
      {
        var nodes = Parent == null ? owner.Nodes : Parent.Nodes;
        int i = Index;
        // The last sibling has no next node.
        if (i + 1 < nodes.Count)
          return nodes[i + 1];
        return null;
      }
    }
    
    /// <nodoc />
    public TreeNode PrevNode
    {
      get
      {
        var nodes = Parent == null ? owner.Nodes : Parent.Nodes;
        int i = Index;
        // The first sibling has no previous node.
        if (i - 1 >= 0)
          return nodes[i - 1];
        return null;
      }
    }

    /// <nodoc />
    public object Tag { get; set; }

    /// <nodoc />
    public Drawing.Rectangle Bounds
    {
      get { return bounds; }
    }

    /// <nodoc />
    public TreeNode()
    {
      // The child collection is given this node as its parent.
      Nodes = new TreeNodeCollection(this);
      backColor = Drawing.SystemColors.Window;
      foreColor = Drawing.SystemColors.WindowText;
    }

    /// <nodoc />
    public TreeNode(string text) : this()
    {
      Text = text;
    }

    /// <nodoc />
    public TreeNode(string text, TreeNode[] nodes) : this(text)
    {
      // Adds the children in array order.
      foreach (var node in nodes)
      {
        this.Nodes.Add(node);
      }
    }

    internal void SetBounds(Drawing.Rectangle bounds)
    {
      this.bounds = bounds;
    }

    private void ExpandPath()
    {
      // Starts at Parent, so the node itself keeps its expanded state.
      var node = Parent;
      while (node != null)
      {
        node.IsExpanded = true;
        node = node.Parent;
      }
    }

    internal void SetOwner(TreeView owner)
    {
      // Passes the owner down through the child collection, so the whole subtree shares it.
      this.owner = owner;
      Nodes.SetOwner(owner);
    }
    
    internal void SetParent(TreeNode parent)
    {
      Parent = parent;
    }

    /// <summary>
    /// Width and height also depend on the ImageList, so all three are notified.
    /// </summary>
    internal void ResetImageSource()
    {
      imageSource = null;
      RaisePropertyChanged(nameof(ImageSource));
      RaisePropertyChanged(nameof(ImageSourceWidth));
      RaisePropertyChanged(nameof(ImageSourceHeight));
    }

    /// <summary>
    /// Clears the cached image for this node and then, recursively, every descendant. The TreeView
    /// uses this when its ImageList changes.
    /// </summary>
    internal void ResetImageSourceAll()
    {
      ResetImageSource();
      for (int i = 0; i < Nodes.Count; i++)
      {
        Nodes[i].ResetImageSourceAll();
      }  
    }
    
    /// <nodoc />
    public void Expand()
    {
      IsExpanded = true;
    }

    /// <nodoc />
    public void Collapse()
    {
      IsExpanded = false;
    }
    
    /// <nodoc />
    public void ExpandAll()
    {
      // Expands the parent before its children. Each step goes through BeforeExpand, so a cancel
      // affects only that node.
      Expand();
      for (int i = 0; i < Nodes.Count; i++)
      {
        Nodes[i].ExpandAll();
      }
    }

    /// <nodoc />
    public void CollapseAll()
    {
      Collapse();
      for (int i = 0; i < Nodes.Count; i++)
      {
        Nodes[i].CollapseAll();
      }
    }

    /// <nodoc />
    public void BeginEdit()
    {
      // A BeforeLabelEdit handler can cancel, and then editing never starts.
      NodeLabelEditEventArgs e = new NodeLabelEditEventArgs(this);
      owner.DoOnBeforeLabelEdit(e);
      if (!e.CancelEdit)
      {
        savedText = Text;
        IsEditing = true;
        // While the owner holds an edited node, it skips KeyDown and type-ahead text input.
        owner.SetEditedNode(this);
      }  
    }

    /// <nodoc />
    public void EndEdit(bool cancel)
    {
      // A cancelled edit passes a null label. Otherwise the label is the text as edited so far.
      var e = new NodeLabelEditEventArgs(this, cancel ? null : Text);
      // Reverts Text before AfterLabelEdit, so handlers see the old Text and the new e.Label. If
      // anything cancels, Text stays at the saved value. Example: saved "Old", edited "New", not
      // cancelled: Text goes back to "Old" and then becomes "New".
      Text = savedText;
      owner.DoOnAfterLabelEdit(e);
      if (e.CancelEdit)
        cancel = true;
      
      IsEditing = false;
      if (!cancel)
        Text = e.Label;
      owner.SetEditedNode(null);
    }
    
    /// <nodoc />
    public void Remove()
    {
      // A top-level node is removed from its owner's collection.
      if (Parent != null)
        Parent.Nodes.Remove(this);
      else
        owner.Nodes.Remove(this);
    }
  }
}
