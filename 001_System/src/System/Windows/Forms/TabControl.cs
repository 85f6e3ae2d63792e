/*
 * Wraps a WPF TabControl as a Windows Forms style tab control whose children must be TabPage
 * objects. AddChild, SetChildIndex and RemoveChild place each page's TabItem in the WPF Items.
 * TabPages is a typed view of the inherited Controls collection. A SelectionChanged handler turns
 * each WPF tab change into a cancellable Selecting event and remembers the last accepted index, so
 * a cancel can switch back.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using Drawing = System.Drawing;

namespace System.Windows.Forms
{
    public class TabControl : Control
    {
        TabAppearance appearance;
        Drawing.Size itemSize;

        protected System.Windows.Controls.TabControl control
        {
            get;
        }

        public TabControl.TabPageCollection TabPages
        {
            get;
        }

        public TabAppearance Appearance
        {
            get { return appearance; }
            set
            {
                appearance = value;
                // Normal gets a 1-unit border. Any other appearance removes the border and clears
                // the background. Setting Normal again restores the border but does not restore
                // the background.
                control.BorderThickness = new Thickness(value == TabAppearance.Normal ? 1 : 0);
                if (value != TabAppearance.Normal)
                    control.Background = null;
            }
        }

        public Drawing.Size ItemSize
        {
            get { return itemSize; }
            set
            {
                itemSize = value;
                // Only the TabItems present now are resized; pages added later are not touched by
                // this setter.
                for (int i = 0; i < control.Items.Count; i++)
                {
                    TabItem item = (TabItem)control.Items[i];
                    item.Width = value.Width;
                    item.Height = value.Height;
                }
            }
        }

        /// <summary>
        /// Multiline and SizeMode are only stored; nothing here applies them to the WPF control.
        /// </summary>
        public bool Multiline { get; set; }

        public TabSizeMode SizeMode { get; set; }

        public int SelectedIndex { get => control.SelectedIndex; set => control.SelectedIndex = value; }

        public TabPage SelectedTab 
        {
            get
            {
                // The selected TabItem carries its TabPage in Tag. With no selection, or a Tag
                // that is not a TabPage, the result is null.
                TabItem item = (TabItem)control.SelectedItem;
                return item?.Tag as TabPage;
            }
            set
            {
                // Selects by the page's WPF element. A null value throws, because its element is
                // read first.
                control.SelectedItem = ((Control)value).control;
            }
        }

        public event TabControlCancelEventHandler Selecting;

        protected virtual void OnSelecting(TabControlCancelEventArgs e)
        {
            Selecting?.Invoke(this, e);
        }

        internal override void AddChild(Control child)
        {
            // Only TabPage children are accepted, since ItemSize casts every item to TabItem and
            // SelectedTab reads pages back from them.
            if (!(child is TabPage))
                throw new ArgumentException("child must be of TabPage type");
            control.Items.Add(child.control);
        }

        internal override void SetChildIndex(Control child, int index)
        {
            control.Items.Insert(index, child.control);
        }

        internal override void RemoveChild(Control child)
        {
            control.Items.Remove(child.control);
        }

        public TabControl()
        {
            // The WPF control must exist before SetControl and before any member below that reads
            // it.
            control = new System.Windows.Controls.TabControl();
            SetControl(control);

            // TabPages wraps the inherited Controls collection, so both report the same pages.
            TabPages = new TabControl.TabPageCollection(Controls);
            // Index of the last accepted selection; it starts at 0, the first tab.
            int prevIndex = 0;

            // Selecting is raised after WPF has already changed the selection, so cancelling means
            // switching back. The switch back fires this handler again for the previous tab. A
            // selection change of a combo box or list on a page bubbles here too and is skipped.
            control.SelectionChanged += (object sender, System.Windows.Controls.SelectionChangedEventArgs e) =>
            {
                if (e.OriginalSource != control)
                    return;
                // Built after the selection has changed, so SelectedTab and SelectedIndex describe
                // the tab being entered.
                TabControlCancelEventArgs args = new TabControlCancelEventArgs(SelectedTab, SelectedIndex, false, TabControlAction.Selecting);
                OnSelecting(args);
                if (args.Cancel)
                {
                    if (SelectedIndex != prevIndex)
                        SelectedIndex = prevIndex;
                    // Marking the event handled keeps handlers further up from seeing the rejected
                    // change.
                    e.Handled = true;
                }
                else
                {
                    prevIndex = SelectedIndex;
                }       
            };

            BackColor = Drawing::SystemColors.ControlLightLight;
        }

        /// <summary>
        /// A typed view of the owner's Controls collection. Every change and lookup goes straight
        /// to that collection, which WrappedCollection also uses as the InnerList.
        /// </summary>
        public class TabPageCollection : WrappedCollection
        {
            protected internal Control.ControlCollection items;

            protected override IList InnerList
            {
                get
                {
                    return items;
                }
            }

            public TabPage this[int index]
            {
                get
                {
                    // Yields null when the item at that index is not a TabPage.
                    return items[index] as TabPage;
                }
            }

            public int Add(TabPage obj)
            {
                return items.Add(obj);
            }

            public void AddRange(TabPage[] objects)
            {
                // Adds the pages one by one in array order, so they take consecutive positions. A
                // null array throws.
                foreach (TabPage obj in objects)
                {
                    Add(obj);
                }
            }

            
            public void Insert(int index, TabPage obj)
            {
                items.Insert(index, obj);
            }

            public void Remove(TabPage obj)
            {
                items.Remove(obj);
            }

            public void RemoveAt(int index) 
            {
                items.RemoveAt(index);
            }
            
            public void Clear()
            {
                items.Clear();
            }
            
            public int IndexOf(TabPage obj)
            {
                return items.IndexOf(obj);
            }
            
            public bool Contains(TabPage obj)
            {
                return items.Contains(obj);
            }

            internal TabPageCollection(Control.ControlCollection items)
            {
                this.items = items;
            }
        }
    }
}
