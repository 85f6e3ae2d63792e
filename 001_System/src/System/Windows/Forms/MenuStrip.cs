/*
 * Hosts a WPF Menu as the strip's control; child controls are added to, removed from and inserted
 * into the menu's Items through their hosted control, and the renderer supplies the menu
 * background.
 */
using System.Windows.Controls;

namespace System.Windows.Forms
{
  /// <summary>
  /// Represents a strip that displays down-pointing menus.
  /// </summary>
  public partial class MenuStrip : ToolStrip
  {
    public System.Windows.Controls.Menu menu;

    internal protected override void ApplyStyle(ToolStripProfessionalRenderer r)
    {
      menu.Background = r.MenuStripStaticBackground;
    }

    internal override void AddChild(Control child)
    {
      menu.Items.Add(child.control);
    }

    internal override void RemoveChild(Control child)
    {
      menu.Items.Remove(child.control);
    }

    internal override void SetChildIndex(Control child, int index)
    {
      menu.Items.Insert(index, child.control);
    }

    public virtual Boolean ProcessShortcut(Keys key)
    {
      return true;
    }

    public MenuStrip()
    {
      menu = new System.Windows.Controls.Menu();
      SetControl(menu);
      // Stretch lets the menu fill the strip's width, and the padding below leaves 5 units on the
      // left side only.
      menu.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
      menu.Padding = new Thickness(5, 0, 0, 0);
    }
  }
}
