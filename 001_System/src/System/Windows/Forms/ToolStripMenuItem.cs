using WpfButtons = global::CustomControls;
using WpfControls = System.Windows;
using Image = System.Windows.Controls.Image;

namespace System.Windows.Forms
{
  public class ToolStripMenuItem : ToolStripDropDownItem
  {
    private WpfButtons.ToolStripMenuItem menuItem;
    private Image image;
    private Window inputBindingWindow;
    private Keys shortcutKeys;

    public override string Text { get => menuItem.Header?.ToString(); set => menuItem.Header = value; }

    public bool Checked { get => menuItem.IsChecked; set => menuItem.IsChecked = value; }

    public bool CheckOnClick { get => menuItem.IsCheckable; set => menuItem.IsCheckable = value; }

    public Keys ShortcutKeys
    {
      get => shortcutKeys;
      set
      {
        shortcutKeys = value;
        // The Keys type converter produces the menu's display text, for example "Ctrl+S" for
        // Control | S.
        var cvt = ComponentModel.TypeDescriptor.GetConverter(value);
        menuItem.InputGestureText = cvt.ConvertToString(value);
        // Binds at once only if the item is already in a window; otherwise the Loaded handler of
        // the item on the strip binds it.
        SetInputBinding(true);
      }
    }

    public bool QatItem { get; set; }

    public string ShortcutKeyDisplayString { get; set; }

    public bool ShowShortcutKeys { get; set; }

    /// <summary>
    /// Hooked on the window, so the shortcut works while the menu is closed. Keys typed into a
    /// TextBox are left alone, and a MenuStrip may veto the shortcut through ProcessShortcut.
    /// </summary>
    private void MenuItem_PreviewKeyDown(object sender, System.Windows.Input.KeyEventArgs e)
    {
      var keyEventArgs = Helper.GetKeyEventArgs(e);
      if (keyEventArgs.KeyData == ShortcutKeys && Enabled)
      {
        if (e.OriginalSource is System.Windows.Controls.TextBox)
          return;
        var menuStrip = GetToolStrip() as MenuStrip;
        if (menuStrip != null && !menuStrip.ProcessShortcut(keyEventArgs.KeyData))
          return;
        e.Handled = true;
        this.OnItemClicked();
      }
    }

    /// <summary>
    /// Attaches to at most one window and only for a real shortcut. Unloaded detaches it, so the
    /// next Loaded can bind to a new window. Items in a drop-down follow the item on the strip:
    /// their popup loads them only while it is open.
    /// </summary>
    internal void SetInputBinding(bool set)
    {
      if (set && shortcutKeys != Keys.None)
      {
        if (inputBindingWindow == null)
        {
          inputBindingWindow = System.Windows.Window.GetWindow(menuItem);
          if (inputBindingWindow != null)
          {
            inputBindingWindow.PreviewKeyDown += MenuItem_PreviewKeyDown;
          }
        }
      }
      else if (!set && inputBindingWindow != null)
      {
        inputBindingWindow.PreviewKeyDown -= MenuItem_PreviewKeyDown;
        inputBindingWindow = null;
      }
    }

    private void SetInputBindings(bool set)
    {
      SetInputBinding(set);
      foreach (var item in DropDownItems)
        (item as ToolStripMenuItem)?.SetInputBindings(set);
    }

    internal override void AddChild(Control child)
    {
      // Submenu entries go into the WPF menu item's own Items.
      menuItem.Items.Add(child.control);
    }

    internal override void RemoveChild(Control child)
    {
      menuItem.Items.Remove(child.control);
    }

    internal override void SetChildIndex(Control child, int index)
    {
      menuItem.Items.Insert(index, child.control);
    }

    /// <summary>
    /// Also tells the containing ContextMenuStrip, whose ItemClicked feeds DropDownItemClicked on
    /// drop-down buttons.
    /// </summary>
    internal void OnItemClicked()
    {
      this.OnClick(EventArgs.Empty);
      (this.GetToolStrip() as ContextMenuStrip)?.DoItemClicked(this);
    }

    public override void ApplyStyle(ToolStripProfessionalRenderer r)
    {
      // Child items are styled before this item's own resources are set.
      base.ApplyStyle(r);

      menuItem.Resources["Menu.Static.Background"] = r.MenuStaticBackground;
      menuItem.Resources["Menu.Static.Border"] = r.MenuStaticBorder;
      menuItem.Resources["Menu.Static.Foreground"] = r.Foreground;
      menuItem.Resources["Menu.Disabled.Foreground"] = r.DisabledForeground;
      menuItem.Resources["Menu.Margin.Background"] = r.MenuMarginBackground;
      menuItem.Resources["TopLevelItem.Static.Foreground"] = r.TopLevelMenuItemForeground;
      menuItem.Resources["TopLevelItem.Disabled.Foreground"] = r.TopLevelMenuItemDisabledForeground;
      menuItem.Resources["MenuItem.Check.Background"] = r.MenuItemCheckBackground;
      menuItem.Resources["MenuItem.Check.Border"] = r.MenuItemCheckBorder;
      menuItem.Resources["MenuItem.Highlight.Background"] = r.MenuItemHighlightBackground;
      menuItem.Resources["MenuItem.Highlight.Border"] = r.MenuItemHighlightBorder;
    }

    internal override void ResetImage()
    {
      base.ResetImage();
      if (ImageSource != null)
      {
        // The Icon element is created only once an image source exists, then reused.
        if (image == null)
        {
          image = new Image();
          menuItem.Icon = image;
        }
        image.Source = ImageSource;
      }
      // With no image source left, the icon shows nothing.
      else if (image != null)
        image.Source = null;
    }

    public ToolStripMenuItem(string text) : this()
    {
      this.Text = text;
    }

    public ToolStripMenuItem(string text, Drawing.Image image) : this()
    {
      this.Text = text;
      this.Image = image;
    }

    public ToolStripMenuItem() : base()
    {
      menuItem = new WpfButtons.ToolStripMenuItem();
      this.SetControl(menuItem);
      menuItem.HorizontalAlignment = WpfControls.HorizontalAlignment.Stretch;
      menuItem.VerticalAlignment = WpfControls.VerticalAlignment.Stretch;
      // The shortcut bindings follow whether the item's strip is in a loaded window; an item in a
      // drop-down is bound with the item above it.
      menuItem.Loaded += (s, e) => { if (!(menuItem.Parent is WpfControls.Controls.MenuItem)) SetInputBindings(true); };
      menuItem.Unloaded += (s, e) => { if (!(menuItem.Parent is WpfControls.Controls.MenuItem)) SetInputBindings(false); };
      menuItem.Click += (s, e) =>
      {
        // Marked handled so that parent items do not raise Click and ItemClicked again.
        e.Handled = true;
        OnItemClicked();
      };
      menuItem.SubmenuOpened += (s, e) =>
      {
        // Marked handled so the routed event does not bubble up and raise parent items' drop-down
        // events.
        e.Handled = true;
        // Fresh args, so an Opening handler cannot cancel a submenu.
        OnDropDownOpening(new ComponentModel.CancelEventArgs());
        OnDropDownOpened(e);
      };

      menuItem.SubmenuClosed += (s, e) =>
      {
        e.Handled = true;
        OnDropDownClosed(new ToolStripDropDownClosedEventArgs(ToolStripDropDownCloseReason.ItemClicked));
      };
    }
  }
}
