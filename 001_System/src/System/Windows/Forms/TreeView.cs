/*
 * Hosts a custom WPF tree bound to a TreeNodeCollection and turns WPF input into Forms node
 * events. Nodes call the internal Do* methods from their setters to raise the Before and After
 * events. PreviewMouseDown records the press, MouseMove past 5 units raises ItemDrag, and a
 * MouseUp without a drag raises a click or double-click. That MouseUp also selects the node and
 * may start a delayed label edit. Selection is kept both in selectedNode and in each node's
 * IsSelected. Because items are virtualized, SelectItemHelper walks down the hierarchy to find or
 * create the WPF container before selecting it. Public coordinates are pixels and become WPF units
 * through DpiScale.
 */
using System.Collections.Generic;
using System.Windows.Controls;
using System.Windows.Input;

namespace System.Windows.Forms
{
  /// <nodoc />
  public class TreeView : Control
  {
    /// <summary>
    /// Set once a press crosses the drag threshold, or once a mouse up has been handled, so each
    /// gesture is handled at most once.
    /// </summary>
    private bool mouseMoved;
    /// <summary>
    /// Press position in WPF units, relative to the tree.
    /// </summary>
    private Point mouseDownPoint;
    /// <summary>
    /// The selection before the press. A click on a node that was already selected can start label
    /// editing, and the edit timer edits this node.
    /// </summary>
    private TreeNode selectedNodeAtMouseDown;
    private TreeNode nodeAtMouseDown;
    /// <summary>
    /// Not null while a label is being edited. While set, key and text input skip the tree's own
    /// handling.
    /// </summary>
    private TreeNode editedNode;
    /// <summary>
    /// Created when first needed and dropped on stop.
    /// </summary>
    private Timer labelEditTimer;
    private bool nodeDoubleClicked;
    private ImageList imageList;
    private TreeNode selectedNode;

    /// <nodoc />
    protected CustomControls.TreeView control { get; }

    /// <nodoc />
    public TreeNodeCollection Nodes { get; }

    /// <nodoc />
    public bool CheckBoxes
    {
      // true maps to Visible and false to Collapsed on the WPF control.
      get { return control.CheckBoxes == Visibility.Visible; }
      set { control.CheckBoxes = value ? Visibility.Visible : Visibility.Collapsed; }
    }

    /// <nodoc />
    public ImageList ImageList
    {
      get { return imageList; }
      set
      {
        imageList = value;
        // Shows the image column only when there is a list. ResetImageList clears every node's
        // cached image, so each node looks it up again in the new list.
        control.Images = value != null ? Visibility.Visible : Visibility.Collapsed;
        ResetImageList();
      }
    }

    /// <nodoc />
    public bool LabelEdit { get; set; }

    /// <nodoc />
    public TreeNode SelectedNode 
    {
      get { return selectedNode; }
      set 
      {
        // Assigning the node already selected does nothing.
        if (value != SelectedNode)
        {
          if (value != null)
          {
            // Goes through the node's setter, which calls DoNodeSelect (this raises BeforeSelect
            // and AfterSelect and sets selectedNode) and expands the node's ancestors.
            value.IsSelected = true;
            // A BeforeSelect handler that cancelled leaves the node and the selection as they were.
            if (!value.IsSelected)
              return;
          }
          else if (SelectedNode != null)
            SelectedNode.IsSelected = false;

          selectedNode = value;
          // Keeps the WPF item's selection in line with the model.
          SelectItemHelper.Select(control, value);
        }
      }
    }

    /// <nodoc />
    public bool HideSelection
    {
      get { return control.HideSelection; }
      set { control.HideSelection = value; }
    }

    /// <nodoc />
    public string PathSeparator { get; set; }
    
    /// <nodoc />
    public bool Sorted { get; set; }
    
    /// <nodoc />
    public int ImageIndex { get; set; }
    
    /// <nodoc />
    public int SelectedImageIndex { get; set; }
    
    /// <nodoc />
    public bool ShowRootLines { get; set; }
    
    /// <nodoc />
    public bool ShowPlusMinus { get; set; }
    
    /// <nodoc />
    public bool ShowLines { get; set; }
    
    /// <nodoc />
    public int Indent { get; set; }
    
    /// <nodoc />
    public bool RightToLeftLayout { get; set; }
    
    /// <nodoc />
    public bool HotTracking { get; set; }
    
    /// <nodoc />
    public int ItemHeight { get; set; }
    
    /// <nodoc />
    public event TreeViewEventHandler AfterCheck;
    
    /// <nodoc />
    public event TreeViewEventHandler AfterCollapse;
    
    /// <nodoc />
    public event TreeViewEventHandler AfterExpand;
    
    /// <nodoc />
    public event TreeViewEventHandler AfterSelect;
    
    /// <nodoc />
    public event TreeViewCancelEventHandler BeforeCheck;
    
    /// <nodoc />
    public event TreeViewCancelEventHandler BeforeCollapse;
    
    /// <nodoc />
    public event TreeViewCancelEventHandler BeforeExpand;
    
    /// <nodoc />
    public event TreeViewCancelEventHandler BeforeSelect;
    
    /// <nodoc />
    public event ItemDragEventHandler ItemDrag;
    
    /// <nodoc />
    public event TreeNodeMouseClickEventHandler NodeMouseClick;
    
    /// <nodoc />
    public event TreeNodeMouseClickEventHandler NodeMouseDoubleClick;
    
    /// <nodoc />
    public event NodeLabelEditEventHandler AfterLabelEdit;
    
    /// <nodoc />
    public event NodeLabelEditEventHandler BeforeLabelEdit;
    
    /// <nodoc />
    public event MouseEventHandler MouseUp;

    /// <nodoc />
    public event KeyEventHandler KeyDown;

    private void WireEvents()
    {
      // Accept commits the edit and cancel discards it. Either way, EndEdit raises AfterLabelEdit
      // and clears editedNode.
      control.AcceptEdit += (sender, e) =>
      {
        editedNode?.EndEdit(false);
      };
      
      control.CancelEdit += (sender, e) =>
      {
        editedNode?.EndEdit(true);
      };

      control.PreviewMouseDown += (sender, e) =>
      {
        // A double press that ended in a drag or off a node leaves no double-click behind.
        mouseMoved = nodeDoubleClicked = false;
        // Captured before this press can change the selection.
        selectedNodeAtMouseDown = SelectedNode;
        mouseDownPoint = e.GetPosition(control);
        nodeAtMouseDown = NodeHitTest(mouseDownPoint);
        if (nodeAtMouseDown != null)
        {
          // Marking a press on a node handled keeps WPF from acting on it. Selection happens on
          // mouse up instead.
          e.Handled = true;
          if (e.ClickCount == 2 && e.LeftButton == MouseButtonState.Pressed)
            nodeDoubleClicked = true;
        }
      };

      control.MouseMove += (sender, e) =>
      {
        if (e.LeftButton == MouseButtonState.Pressed)
        {
          var point = e.GetPosition(control);
          // Drag threshold of more than 5 units. Example: a move of (3,4) is exactly 5 and no
          // drag, while (4,4) is about 5.66 and starts one.
          if (!mouseMoved && Math.Sqrt(Math.Pow(mouseDownPoint.X - point.X, 2) + Math.Pow(mouseDownPoint.Y - point.Y, 2)) > 5)
          {
            if (nodeAtMouseDown != null)
            {
              control.Focus();
              OnItemDrag(new ItemDragEventArgs(Forms.MouseButtons.Left, nodeAtMouseDown));
            }
            // Set even when the press was off a node, so the following mouse up is not treated as
            // a click.
            mouseMoved = true;
          }
        }
      };

      control.MouseUp += (sender, e) =>
      {
        if (!mouseMoved)
        {
          var point = e.GetPosition(control);
          var node = NodeHitTest(point);
          if (node != null)
          {
            control.Focus();
            // Marks this gesture as handled.
            mouseMoved = true;

            if (nodeDoubleClicked)
            {
              // Cancels any label edit timed from the first click of the pair.
              StopLabelEditTimer();
              // The double-click reports the node and point from the press, converted to pixels.
              OnNodeMouseDoubleClick(new TreeNodeMouseClickEventArgs(nodeAtMouseDown, Forms.MouseButtons.Left, 0, (int)(mouseDownPoint.X * DpiScale), (int)(mouseDownPoint.Y * DpiScale)));
            }
            else
              OnNodeMouseClick(new TreeNodeMouseClickEventArgs(node, Helper.GetMouseButton(e.ChangedButton), 0, (int)(point.X * DpiScale), (int)(point.Y * DpiScale)));
            OnMouseUp(Helper.GetMouseEventArgs(control, e));

            // Only the left button selects.
            if (e.ChangedButton == MouseButton.Left)
            {
              node.IsSelected = true;
              // An edit starts only with LabelEdit on, no double-click, a node that was already
              // selected at the press, and a release over its text. The timer waits one
              // double-click time, so a second click can still cancel it.
              if (LabelEdit && !nodeDoubleClicked && selectedNodeAtMouseDown == node && NodeHitTest(point, true) != null)
                StartLabelEditTimer();
            }
            
            nodeDoubleClicked = false;
          }
        }
      };
      
      control.PreviewKeyDown += (sender, e) =>
      {
        // While a label is being edited, keys go to the editor, not to KeyDown.
        if (editedNode == null)
        {
          var args = Helper.GetKeyEventArgs(e);
          OnKeyDown(args);
          if (args.Handled)
            e.Handled = true;
        }
      };
    }
    
    private List<TreeNode> GetAllNodes(bool visibleOnly = false)
    {
      List<TreeNode> allNodes = new List<TreeNode>();
      GetAllNodes(Nodes, allNodes, visibleOnly);
      return allNodes;
    }
    
    /// <summary>
    /// Walks depth-first, parent before children. With visibleOnly, children of collapsed nodes are
    /// skipped.
    /// </summary>
    private void GetAllNodes(TreeNodeCollection nodes, List<TreeNode> allNodes, bool visibleOnly)
    {
      foreach (TreeNode node in nodes)
      {
        allNodes.Add(node);
        if (node.IsExpanded || !visibleOnly)
          GetAllNodes(node.Nodes, allNodes, visibleOnly);
      }
    }

    /// <nodoc />
    protected override bool CanPreviewTextInput(object sender, TextCompositionEventArgs e)
    {
      // Blocks text input during editing, so typing does not trigger the type-ahead in OnKeyPress.
      return editedNode == null && base.CanPreviewTextInput(sender, e);
    }

    /// <nodoc />
    protected override void OnKeyPress(KeyPressEventArgs e)
    {
      // Type-ahead. Searches the visible nodes from the selected one forward for the next text
      // that starts with the typed character, then wraps to the start. Example: for [Apple,
      // Banana, Berry, Cherry] with Berry selected, "b" finds nothing after it and wraps to
      // Banana.
      base.OnKeyPress(e);
      var selectedNode = SelectedNode;
      var allNodes = GetAllNodes(true);
      var selectedIndex = allNodes.IndexOf(SelectedNode);
      // With no selection, or one hidden under a collapsed parent, the search starts at the first
      // visible node.
      if (selectedIndex == -1)
        selectedIndex = 0;
      for (int i = selectedIndex; i < allNodes.Count; i++)
      {
        if (allNodes[i].Text.StartsWith(e.KeyChar.ToString(), StringComparison.OrdinalIgnoreCase) && allNodes[i] != SelectedNode)
        {
          SelectedNode = allNodes[i];
          break;
        }
      }

      // Still equal when the forward pass found nothing or BeforeSelect cancelled. Either way, the
      // wrap-around pass runs.
      if (selectedNode == SelectedNode)
      {
        for (int i = 0; i < selectedIndex; i++)
        {
          if (allNodes[i].Text.StartsWith(e.KeyChar.ToString(), StringComparison.OrdinalIgnoreCase) && allNodes[i] != SelectedNode)
          {
            SelectedNode = allNodes[i];
            break;
          }
        }
      }
    }

    private TreeNode NodeHitTest(Point point, bool textOnly = false)
    {
      // Only the template parts named PART_TextBlock or PART_Image count as a node hit. Their
      // DataContext is the node.
      var element = control.InputHitTest(point);
      if (element is System.Windows.Controls.TextBlock t && t.Name == "PART_TextBlock")
      {
        TreeNode node = t.DataContext as TreeNode;
        if (node != null)
        {
          // Records the text block's bounds on the node in pixels as a side effect of the hit
          // test.
          var bounds = WpfHelper.BoundsRelativeTo(t, control);
          node.SetBounds(new Drawing.Rectangle((int)(bounds.Left * DpiScale), (int)(bounds.Top * DpiScale), (int)(bounds.Width * DpiScale), (int)(bounds.Height * DpiScale)));
        }

        return node;
      }
      else if (!textOnly && element is System.Windows.Controls.Image image && image.Name == "PART_Image")
          return image.DataContext as TreeNode;
      return null;
    }

    private void ResetImageList()
    {
      foreach (TreeNode node in Nodes)
      {
        node.ResetImageSourceAll();
      }
    }

    private void StartLabelEditTimer()
    {
      if (labelEditTimer == null)
      {
        labelEditTimer = new Timer();
        // One-shot tick that begins editing the node that was selected at the press.
        labelEditTimer.Tick += (s, e) =>
        {
          labelEditTimer.Stop();
          selectedNodeAtMouseDown?.BeginEdit();
        };
      }
      // The interval is set on every start, so the delay follows the current system double-click
      // time.
      labelEditTimer.Interval = SystemInformation.DoubleClickTime;
      labelEditTimer.Start();
    }
    
    private void StopLabelEditTimer()
    {
      if (labelEditTimer != null)
      {
        labelEditTimer.Stop();
        // Dropping the timer means the next start builds a fresh one with its own tick handler.
        labelEditTimer = null;
      }
    }
    
    /// <nodoc />
    protected virtual void OnMouseUp(MouseEventArgs e)
    {
      MouseUp?.Invoke(this, e);
    }

    /// <nodoc />
    protected virtual void OnKeyDown(KeyEventArgs e)
    {
      KeyDown?.Invoke(this, e);
    }

    /// <nodoc />
    protected virtual void OnAfterCheck(TreeViewEventArgs e)
    {
      AfterCheck?.Invoke(this, e);
    }

    /// <nodoc />
    protected virtual void OnAfterCollapse(TreeViewEventArgs e)
    {
      AfterCollapse?.Invoke(this, e);
    }

    /// <nodoc />
    protected virtual void OnAfterExpand(TreeViewEventArgs e)
    {
      AfterExpand?.Invoke(this, e);
    }

    /// <nodoc />
    protected virtual void OnAfterSelect(TreeViewEventArgs e)
    {
      AfterSelect?.Invoke(this, e);
    }

    /// <nodoc />
    protected virtual void OnBeforeCheck(TreeViewCancelEventArgs e)
    {
      BeforeCheck?.Invoke(this, e);
    }

    /// <nodoc />
    protected virtual void OnBeforeCollapse(TreeViewCancelEventArgs e)
    {
      BeforeCollapse?.Invoke(this, e);
    }

    /// <nodoc />
    protected virtual void OnBeforeExpand(TreeViewCancelEventArgs e)
    {
      BeforeExpand?.Invoke(this, e);
    }

    /// <nodoc />
    protected virtual void OnBeforeSelect(TreeViewCancelEventArgs e)
    {
      BeforeSelect?.Invoke(this, e);
    }

    /// <nodoc />
    protected virtual void OnItemDrag(ItemDragEventArgs e)
    {
      ItemDrag?.Invoke(this, e);
    }
    
    /// <nodoc />
    protected virtual void OnNodeMouseDoubleClick(TreeNodeMouseClickEventArgs e)
    {
      NodeMouseDoubleClick?.Invoke(this, e);
    }

    /// <nodoc />
    protected virtual void OnNodeMouseClick(TreeNodeMouseClickEventArgs e)
    {
      NodeMouseClick?.Invoke(this, e);
    }

    /// <nodoc />
    protected virtual void OnAfterLabelEdit(NodeLabelEditEventArgs e)
    {
      AfterLabelEdit?.Invoke(this, e);
    }

    /// <nodoc />
    protected virtual void OnBeforeLabelEdit(NodeLabelEditEventArgs e)
    {
      BeforeLabelEdit?.Invoke(this, e);
    }
    
    internal bool DoNodeSelect(TreeNode node)
    {
      // A BeforeSelect handler can cancel, and then the node's IsSelected setter keeps it
      // unselected.
      TreeViewCancelEventArgs e = new TreeViewCancelEventArgs(node, false, TreeViewAction.Unknown);
      OnBeforeSelect(e);
      if (e.Cancel)
        return false;
      // Set before AfterSelect, so its handlers already see the new SelectedNode.
      selectedNode = node;
      OnAfterSelect(new TreeViewEventArgs(node));
      return true;
    }
    
    internal void DoAfterCheck(TreeViewEventArgs e)
    {
      OnAfterCheck(e);
    }

    internal void DoAfterCollapse(TreeViewEventArgs e)
    {
      OnAfterCollapse(e);
    }

    internal void DoAfterExpand(TreeViewEventArgs e)
    {
      OnAfterExpand(e);
    }

    internal void DoBeforeCheck(TreeViewCancelEventArgs e)
    {
      OnBeforeCheck(e);
    }

    internal void DoBeforeExpand(TreeViewCancelEventArgs e)
    {
      OnBeforeExpand(e);
    }

    internal void DoBeforeCollapse(TreeViewCancelEventArgs e)
    {
      OnBeforeCollapse(e);
    }

    internal void DoOnAfterLabelEdit(NodeLabelEditEventArgs e)
    {
      OnAfterLabelEdit(e);
    }
    
    internal void DoOnBeforeLabelEdit(NodeLabelEditEventArgs e)
    {
      OnBeforeLabelEdit(e);
    }

    internal void SetEditedNode(TreeNode node)
    {
      this.editedNode = node;
    }
    
    /// <nodoc />
    public void ExpandAll()
    {
      foreach (TreeNode node in Nodes)
      {
        node.ExpandAll();
      }
    }

    /// <nodoc />
    public void CollapseAll()
    {
      foreach (TreeNode node in Nodes)
      {
        node.CollapseAll();
      }
    }
    
    /// <nodoc />
    public TreeNode GetNodeAt(Drawing.Point point)
    {
      return GetNodeAt(point.X, point.Y);
    }

    /// <nodoc />
    public TreeNode GetNodeAt(int x, int y)
    {
      // Converts pixels to WPF units for the hit test.
      return NodeHitTest(new Point(x / DpiScale, y / DpiScale));
    }

    /// <nodoc />
    public void BeginUpdate()
    {
      // Stops the collection's list-change notifications. EndUpdate turns them back on and resets
      // the bindings, so the view refreshes once.
      Nodes.RaiseListChangedEvents = false;
    }

    /// <nodoc />
    public void EndUpdate()
    {
      Nodes.RaiseListChangedEvents = true;
      Nodes.ResetBindings();
    }
    
    /// <nodoc />
    public TreeView()
    {
      // The top-level collection has no parent node. Its owner is this tree.
      Nodes = new TreeNodeCollection(null);
      Nodes.SetOwner(this);
      control = new CustomControls.TreeView();
      control.ItemsSource = Nodes;
      // With recycling virtualization, containers for nodes off screen may not exist, which is why
      // SelectItemHelper generates them.
      VirtualizingPanel.SetIsVirtualizing(control, true);
      VirtualizingPanel.SetVirtualizationMode(control, VirtualizationMode.Recycling);

      WireEvents();
      
      SetControl(control);
      // Default separator for FullPath: a single backslash.
      PathSeparator = "\\";
    }

    private static class SelectItemHelper
    {
      /// <summary>
      /// Selects and scrolls to the WPF item for newNode. It does nothing before the tree is
      /// loaded, for null, and gives up at the first level where a container cannot be found or
      /// created.
      /// </summary>
      public static void Select(CustomControls.TreeView tree, TreeNode newNode)
      {
        if (!tree.IsLoaded)
          return;

        if (newNode == null)
          return;

        // Built root first. Example: Root > Child > Leaf gives [Root, Child, Leaf].
        List<TreeNode> hierarchy = new List<TreeNode>() { newNode };
        TreeNode parent;
        for (parent = newNode.Parent; parent != null; parent = parent.Parent)
          hierarchy.Insert(0, parent);

        ItemsControl currentContainer = tree;
        foreach (var node in hierarchy)
        {
          var item = currentContainer.ItemContainerGenerator.ContainerFromItem(node) as TreeViewItem;
          if (item == null)
          {
            //The item isn't ready. Possibly virtualized out.
            ItemsPresenter itemsPresenter = (ItemsPresenter)currentContainer.Template.FindName("ItemsHost", currentContainer);
            if (itemsPresenter == null)
              return;

            VirtualizingPanel virtualizingPanel = (VirtualizingPanel)Media.VisualTreeHelper.GetChild(itemsPresenter, 0);

            int index = currentContainer.Items.IndexOf(node);
            // Stops when the node is not an item at this level.
            if (index < 0)
              return;

            virtualizingPanel.BringIndexIntoViewPublic(index);
            item = currentContainer.ItemContainerGenerator.ContainerFromIndex(index) as TreeViewItem;
          }

          if (item == null)
            return;

          if (node == newNode)
          {
            item.IsSelected = true;
            item.BringIntoView();
            return;
          }

          // Ancestors are expanded, and laid out at once, so the next level's containers are
          // generated before they are looked up.
          item.IsExpanded = true;
          item.UpdateLayout();
          currentContainer = item;
        }
      }
    }
  }
}
