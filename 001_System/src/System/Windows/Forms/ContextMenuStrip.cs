using System.Windows.Controls.Primitives;
using WpfContextMenuStrip = global::CustomControls.ContextMenuStrip;

namespace System.Windows.Forms
{
    /// <summary>
    /// A drop-down shown as the WPF context menu with its quick-access bar: items whose QatItem is
    /// set become buttons on the bar above the menu.
    /// </summary>
    public class ContextMenuStrip : ToolStripDropDown
    {
        public event ToolStripItemClickedEventHandler ItemClicked;

        internal void DoItemClicked(ToolStripItem item)
        {
            ItemClicked?.Invoke(this, new ToolStripItemClickedEventArgs(item));
        }

        internal override IPopupWrapper CreatePopup()
        {
            return new MenuWrapper(this);
        }

        protected internal override void ApplyStyle(ToolStripProfessionalRenderer r)
        {
            Popup.ApplyStyle(r);
        }

        private class MenuWrapper : IPopupWrapper
        {
            private readonly ContextMenuStrip owner;
            private readonly WpfContextMenuStrip menu = new WpfContextMenuStrip { EnableQuickAccessToolbar = true };
            private double verticalOffset;

            public event EventHandler Opened;
            public event EventHandler Closed;

            /// <summary>
            /// Opening moves the quick-access items out of the menu, so each opening puts the
            /// owner's items back first and starts from the offset that was set.
            /// </summary>
            public bool IsOpen
            {
                get => menu.IsOpen;
                set
                {
                    if (value)
                    {
                        menu.Items.Clear();
                        foreach (Control item in owner.Controls)
                            menu.Items.Add(item.control);
                        menu.VerticalOffset = verticalOffset;
                    }
                    menu.SetIsOpen(value);
                }
            }

            public PlacementMode Placement { get => menu.Placement; set => menu.Placement = value; }

            public UIElement PlacementTarget { get => menu.PlacementTarget; set => menu.PlacementTarget = value; }

            public double HorizontalOffset { get => menu.HorizontalOffset; set => menu.HorizontalOffset = value; }

            public double VerticalOffset { get => verticalOffset; set => menu.VerticalOffset = verticalOffset = value; }

            public void AddChild(Control child) => menu.Items.Add(child.control);

            public void RemoveChild(Control child) => menu.Items.Remove(child.control);

            public void SetChildIndex(Control child, int index) => menu.Items.Insert(index, child.control);

            public void ApplyStyle(ToolStripProfessionalRenderer r)
            {
                menu.Resources["Menu.Static.Background"] = r.MenuStaticBackground;
                menu.Resources["Menu.Static.Border"] = r.MenuStaticBorder;
                menu.Resources["Menu.Margin.Background"] = r.MenuMarginBackground;
            }

            /// <summary>
            /// A menu on another monitor than its target is opened and closed once, so it opens
            /// with the target's DPI.
            /// </summary>
            public void FixupDpi()
            {
                if (menu.PlacementTarget != null && Math.Abs(Helper.GetDpiScale(menu) - Helper.GetDpiScale(menu.PlacementTarget)) > 0.01)
                {
                    menu.IsOpen = true;
                    menu.IsOpen = false;
                }
            }

            public MenuWrapper(ContextMenuStrip owner)
            {
                this.owner = owner;
                menu.Opened += (s, e) => Opened?.Invoke(this, e);
                menu.Closed += (s, e) => Closed?.Invoke(this, e);
            }
        }
    }
}
