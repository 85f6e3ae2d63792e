using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using WpfButtonBase = System.Windows.Controls.Primitives.ButtonBase;
using WpfControl = System.Windows.Controls.Control;
using WpfPanel = System.Windows.Controls.Panel;

namespace System.Windows.Forms
{
    /// <summary>
    /// A Forms control over a WPF element. Sizes and positions are pixels: WPF units times
    /// DpiScale. The element's input events are raised as the Forms events.
    /// </summary>
    public class Control
    {
        /// <summary>
        /// The default element: it fills its Background and shows what OnPaint draws on it.
        /// </summary>
        internal class PaintedControl : ContentControl
        {
            private readonly Control owner;

            static PaintedControl()
            {
                BackgroundProperty.OverrideMetadata(typeof(PaintedControl), new FrameworkPropertyMetadata(SystemColors.ControlBrush, FrameworkPropertyMetadataOptions.AffectsRender));
            }

            public PaintedControl(Control owner)
            {
                this.owner = owner;
            }

            protected override void OnRender(DrawingContext drawingContext)
            {
                base.OnRender(drawingContext);
                drawingContext.DrawRectangle(Background, null, new Rect(RenderSize));
                // Painted in pixels at the size being rendered, which OnPaint reads as Width and
                // Height: SizeChanged comes only after the arrange pass in which this runs.
                owner.TakeLayoutSize();
                var width = owner.size.Width;
                var height = owner.size.Height;
                if (width <= 0 || height <= 0)
                    return;
                using (var bitmap = new Drawing.Bitmap(width, height))
                {
                    using (var graphics = Drawing.Graphics.FromImage(bitmap))
                        owner.OnPaint(new PaintEventArgs(graphics));
                    drawingContext.DrawImage(Helper.GetImage(bitmap, 0, 0), new Rect(RenderSize));
                }
            }
        }

        /// <summary>
        /// The child controls, in Forms order: when docking, the last one takes its edge first.
        /// Changes go through the owner's AddChild, RemoveChild and SetChildIndex.
        /// </summary>
        public class ControlCollection : IList
        {
            private readonly Control owner;
            private readonly List<Control> list = new List<Control>();

            public ControlCollection(Control owner)
            {
                this.owner = owner;
            }

            public int Count => list.Count;

            public Control this[int index] => list[index];

            /// <summary>
            /// Takes the control from its old parent; Parent is set before this returns.
            /// </summary>
            public int Add(Control value)
            {
                value.parent?.Controls.Remove(value);
                owner.AddChild(value);
                list.Add(value);
                value.parent = owner;
                return list.Count - 1;
            }

            public void AddRange(Control[] controls)
            {
                foreach (var control in controls)
                    Add(control);
            }

            public void Insert(int index, Control value)
            {
                // The owner's SetChildIndex inserts without removing, so the control leaves any
                // parent, this one too, first.
                value.parent?.Controls.Remove(value);
                index = Math.Min(index, list.Count);
                owner.SetChildIndex(value, index);
                list.Insert(index, value);
                value.parent = owner;
            }

            public void Remove(Control value)
            {
                if (!list.Remove(value))
                    return;
                owner.RemoveChild(value);
                value.parent = null;
            }

            public void RemoveAt(int index) => Remove(list[index]);

            public void Clear()
            {
                while (list.Count > 0)
                    RemoveAt(list.Count - 1);
            }

            public int IndexOf(Control value) => list.IndexOf(value);

            public bool Contains(Control value) => list.Contains(value);

            /// <summary>
            /// Moves a child to the index, in this list and in the owner's element.
            /// </summary>
            public void SetChildIndex(Control child, int index)
            {
                list.Remove(child);
                index = Math.Min(index, list.Count);
                list.Insert(index, child);
                owner.RemoveChild(child);
                owner.SetChildIndex(child, index);
            }

            public IEnumerator GetEnumerator() => list.GetEnumerator();

            object IList.this[int index] { get => list[index]; set => throw new NotSupportedException(); }
            bool IList.IsReadOnly => false;
            bool IList.IsFixedSize => false;
            object ICollection.SyncRoot => list;
            bool ICollection.IsSynchronized => false;
            int IList.Add(object value) => Add((Control)value);
            bool IList.Contains(object value) => Contains(value as Control);
            int IList.IndexOf(object value) => IndexOf(value as Control);
            void IList.Insert(int index, object value) => Insert(index, (Control)value);
            void IList.Remove(object value) => Remove(value as Control);
            void ICollection.CopyTo(Array array, int index) => ((ICollection)list).CopyTo(array, index);
        }

        private Control parent;
        /// <summary>
        /// The dock that the parent lays the element out by; a Dock override such as
        /// ShadowControl's may give Dock another meaning.
        /// </summary>
        internal DockStyle dock;
        private bool autoSize;
        private string text;
        private BorderStyle borderStyle;
        private int layoutSuspended;
        /// <summary>
        /// Whether a Left or Top was set, which pins the element to its parent's top left.
        /// </summary>
        private bool located;
        /// <summary>
        /// The pixel size of the element's last layout, taken in Size_Changed, Refresh and
        /// before each paint.
        /// </summary>
        private Drawing.Size size;
        private Drawing.Rectangle boundsBeforeDpiChange;
        private Drawing.Font fontBeforeDpiChange;

        /// <summary>
        /// The WPF element this control shows as.
        /// </summary>
        internal WpfControl control;

        public ControlCollection Controls { get; }

        /// <summary>
        /// Setting it moves the control into the new parent's Controls.
        /// </summary>
        public Control Parent
        {
            get => parent;
            set
            {
                if (value == parent)
                    return;
                parent?.Controls.Remove(this);
                value?.Controls.Add(this);
            }
        }

        /// <summary>
        /// Pixels per WPF unit where the element is shown.
        /// </summary>
        public float DpiScale => Helper.GetDpiScale(control);

        /// <summary>
        /// The width set, else the width of the last layout, else the desired width.
        /// </summary>
        public int Width
        {
            get => !double.IsNaN(control.Width) ? (int)Math.Round(control.Width * DpiScale) : size.Width > 0 ? size.Width : (int)Math.Round(GetControlDesiredSize().Width * DpiScale);
            set => SetControlWidth(value);
        }

        public int Height
        {
            get => !double.IsNaN(control.Height) ? (int)Math.Round(control.Height * DpiScale) : size.Height > 0 ? size.Height : (int)Math.Round(GetControlDesiredSize().Height * DpiScale);
            set => SetControlHeight(value);
        }

        /// <summary>
        /// A docked control reports where layout put it; any other is placed by its margin.
        /// </summary>
        public int Left
        {
            get => (int)Math.Round(Position().X * DpiScale);
            set => SetControlLeft(value);
        }

        public int Top
        {
            get => (int)Math.Round(Position().Y * DpiScale);
            set => SetControlTop(value);
        }

        public Drawing.Point Location
        {
            get => new Drawing.Point(Left, Top);
            set
            {
                Left = value.X;
                Top = value.Y;
            }
        }

        public Drawing.Size Size
        {
            get => new Drawing.Size(Width, Height);
            set
            {
                Width = value.Width;
                Height = value.Height;
            }
        }

        /// <summary>
        /// True sizes the element to its content; false keeps the size that was set.
        /// </summary>
        public bool AutoSize
        {
            get => autoSize;
            set
            {
                autoSize = value;
                ResetAutoSizeValue();
            }
        }

        public virtual Drawing.Size PreferredSize
        {
            get
            {
                var desired = GetControlDesiredSize();
                return new Drawing.Size((int)Math.Ceiling(desired.Width * DpiScale), (int)Math.Ceiling(desired.Height * DpiScale));
            }
        }

        /// <summary>
        /// Docked controls are laid out by their parent: Top and Bottom stretch across it, Left
        /// and Right down it, and Fill takes the rest.
        /// </summary>
        public virtual DockStyle Dock
        {
            get => dock;
            set
            {
                dock = value;
                ApplyDock();
            }
        }

        public Padding Margin => Helper.ThicknessToPadding(control.Margin);

        public virtual Padding Padding
        {
            get => Helper.ThicknessToPadding(control.Padding);
            set => control.Padding = Helper.PaddingToThickness(value);
        }

        public virtual string Text
        {
            get => text;
            set
            {
                if (text == value)
                    return;
                text = value;
                OnTextChanged(EventArgs.Empty);
            }
        }

        public virtual bool Visible
        {
            get => control.Visibility == Visibility.Visible;
            set => control.Visibility = value ? Visibility.Visible : Visibility.Collapsed;
        }

        public bool Enabled
        {
            get => control.IsEnabled;
            set => control.IsEnabled = value;
        }

        public virtual Drawing.Color BackColor
        {
            get => Helper.GetColor(control.Background);
            set => control.Background = Helper.GetBrush(value);
        }

        /// <summary>
        /// Controls that paint themselves draw their border in OnPaint.
        /// </summary>
        public virtual BorderStyle BorderStyle
        {
            get => borderStyle;
            set
            {
                borderStyle = value;
                control.InvalidateVisual();
            }
        }

        public Drawing.Font Font
        {
            get => Helper.GetFont(control);
            set
            {
                Helper.SetFont(value, DpiScale, out var family, out var fontSize, out var style, out var weight, out _);
                control.FontFamily = family;
                control.FontSize = fontSize;
                control.FontStyle = style;
                control.FontWeight = weight;
                OnFontChanged(EventArgs.Empty);
            }
        }

        public Cursor Cursor
        {
            get => control.Cursor;
            set => control.Cursor = value;
        }

        public event EventHandler Click;
        public event EventHandler DoubleClick;
        public event EventHandler TextChanged;
        public event EventHandler FontChanged;
        public event EventHandler MouseEnter;
        public event EventHandler MouseLeave;
        public event MouseEventHandler MouseMove;
        public event MouseEventHandler MouseDown;
        public event MouseEventHandler MouseUp;
        public event KeyPressEventHandler KeyPress;
        public event DragEventHandler DragEnter;
        public event DragEventHandler DragOver;
        public event EventHandler DragLeave;
        public event DragEventHandler DragDrop;
        public event PaintEventHandler Paint;

        /// <summary>
        /// Keeps the element, marks it with this control in Tag and routes its events here. The
        /// dock held here is applied to it again, as it may replace an earlier element.
        /// </summary>
        protected void SetControl(WpfControl c)
        {
            // The clicks of an element that another control already wraps reach this control
            // through that one (see ToolStripItem.SetItemControl), so they are not routed twice.
            if (c != control)
            {
                var wrapped = c.Tag is Control;
                control = c;
                c.Tag = this;
                c.SizeChanged += Size_Changed;
                RouteEvents(c, !wrapped);
            }
            ApplyDock();
        }

        /// <summary>
        /// The args of the last mouse event that a Forms element took, and that element. Down, move
        /// and up events bubble, and WPF raises the left release on every element of its route, so
        /// only the innermost Forms element on the route, the first to see the args, raises them;
        /// the Forms ancestors see the same args and leave them. Controls that share an element
        /// (a tool strip item and the control it wraps) all raise them.
        /// </summary>
        private static (RoutedEventArgs, WpfControl) taken;

        private static bool Takes(WpfControl c, RoutedEventArgs e)
        {
            if (taken.Item1 == e && taken.Item2 != c)
                return false;
            taken = (e, c);
            return true;
        }

        private void RouteEvents(WpfControl c, bool clicks)
        {
            c.MouseEnter += (s, e) => OnMouseEnter(e);
            c.MouseLeave += (s, e) => OnMouseLeave(e);
            c.MouseMove += (s, e) =>
            {
                if (Takes(c, e))
                    OnMouseMove(Helper.GetMouseEventArgs(c, e));
            };
            c.MouseDown += (s, e) =>
            {
                if (!Takes(c, e))
                    return;
                // The mouse stays with the innermost control that took the press until the button
                // is released, unless an element inside it holds the mouse already.
                if (e.ChangedButton == MouseButton.Left && Mouse.Captured == null)
                    c.CaptureMouse();
                OnMouseDown(Helper.GetMouseEventArgs(c, e));
            };
            c.MouseUp += (s, e) =>
            {
                if (c.IsMouseCaptured)
                    c.ReleaseMouseCapture();
                if (Takes(c, e))
                    OnMouseUp(Helper.GetMouseEventArgs(c, e));
            };
            c.PreviewTextInput += (s, e) =>
            {
                if (!CanPreviewTextInput(s, e))
                    return;
                foreach (var ch in e.Text)
                {
                    var args = new KeyPressEventArgs(ch);
                    OnKeyPress(args);
                    e.Handled |= args.Handled;
                }
            };
            // Buttons click through ButtonBase and menu items through their own Click; any other
            // element clicks on a left release, handled by the element or not. Every element takes
            // the release, so that its Forms ancestors do not click.
            c.AddHandler(UIElement.MouseLeftButtonUpEvent, new MouseButtonEventHandler((s, e) =>
            {
                if (Takes(c, e) && clicks && !(c is WpfButtonBase) && !(c is MenuItem))
                    OnClick(e);
            }), true);
            c.DragEnter += (s, e) => OnDragEnter(Helper.GetDragEventArgs(c, e));
            c.DragOver += (s, e) =>
            {
                var args = Helper.GetDragEventArgs(c, e);
                OnDragOver(args);
                e.Effects = (Windows.DragDropEffects)args.Effect;
            };
            c.DragLeave += (s, e) => OnDragLeave(e);
            c.Drop += (s, e) => OnDragDrop(Helper.GetDragEventArgs(c, e));
        }

        private void ApplyDock()
        {
            if (dock == DockStyle.Top || dock == DockStyle.Bottom || dock == DockStyle.Fill)
            {
                control.HorizontalAlignment = Windows.HorizontalAlignment.Stretch;
                control.ClearValue(FrameworkElement.WidthProperty);
            }
            if (dock == DockStyle.Left || dock == DockStyle.Right || dock == DockStyle.Fill)
            {
                control.VerticalAlignment = VerticalAlignment.Stretch;
                control.ClearValue(FrameworkElement.HeightProperty);
            }
            (VisualTreeHelper.GetParent(control) as UIElement)?.InvalidateMeasure();
        }

        private Point Position()
        {
            if (dock == DockStyle.None)
                return new Point(control.Margin.Left, control.Margin.Top);
            return VisualTreeHelper.GetParent(control) is Visual visual ? control.TransformToAncestor(visual).Transform(new Point()) : new Point();
        }

        /// <summary>
        /// Takes the pixel size of the element's new layout.
        /// </summary>
        protected void Size_Changed(object sender, SizeChangedEventArgs e)
        {
            size = new Drawing.Size((int)Math.Round(e.NewSize.Width * DpiScale), (int)Math.Round(e.NewSize.Height * DpiScale));
        }

        protected virtual void SetControlWidth(int value)
        {
            control.Width = value / DpiScale;
        }

        protected virtual void SetControlHeight(int value)
        {
            control.Height = value / DpiScale;
        }

        /// <summary>
        /// Positions through the margin; a docked control is placed by its parent instead.
        /// </summary>
        protected virtual void SetControlLeft(int value)
        {
            if (dock != DockStyle.None)
                return;
            located = true;
            control.HorizontalAlignment = Windows.HorizontalAlignment.Left;
            control.Margin = new Thickness(value / DpiScale, control.Margin.Top, control.Margin.Right, control.Margin.Bottom);
        }

        protected virtual void SetControlTop(int value)
        {
            if (dock != DockStyle.None)
                return;
            located = true;
            control.VerticalAlignment = VerticalAlignment.Top;
            control.Margin = new Thickness(control.Margin.Left, value / DpiScale, control.Margin.Right, control.Margin.Bottom);
        }

        /// <summary>
        /// The element's size for its content, in WPF units.
        /// </summary>
        protected internal virtual Drawing.SizeF GetControlDesiredSize()
        {
            control.Measure(new Windows.Size(double.PositiveInfinity, double.PositiveInfinity));
            return new Drawing.SizeF((float)control.DesiredSize.Width, (float)control.DesiredSize.Height);
        }

        /// <summary>
        /// With AutoSize on, drops the set and the last measured size, so the next layout sizes the
        /// element to its content; the parent is measured again too unless told otherwise.
        /// </summary>
        protected void ResetAutoSizeValue(bool invalidateParent = true)
        {
            if (!autoSize)
                return;
            size = Drawing.Size.Empty;
            control.ClearValue(FrameworkElement.WidthProperty);
            control.ClearValue(FrameworkElement.HeightProperty);
            control.InvalidateMeasure();
            if (invalidateParent)
                (VisualTreeHelper.GetParent(control) as UIElement)?.InvalidateMeasure();
        }

        /// <summary>
        /// Scales the position set, the size set and the font set by the factors.
        /// </summary>
        protected virtual void ScaleCore(float dx, float dy)
        {
            if (dock == DockStyle.None && located)
                Location = new Drawing.Point((int)Math.Round(Left * dx), (int)Math.Round(Top * dy));
            if (!double.IsNaN(control.Width))
                Width = (int)Math.Round(Width * dx);
            if (!double.IsNaN(control.Height))
                Height = (int)Math.Round(Height * dy);
            if (control.ReadLocalValue(WpfControl.FontSizeProperty) != DependencyProperty.UnsetValue)
            {
                var font = Font;
                Font = new Drawing.Font(font.FontFamily, font.SizeInPoints * dy, font.Style, Drawing.GraphicsUnit.Point);
            }
        }

        /// <summary>
        /// Keeps the pixel bounds and font from before a DPI change.
        /// </summary>
        internal void BeforeDpiChange()
        {
            boundsBeforeDpiChange = new Drawing.Rectangle(Location, Size);
            fontBeforeDpiChange = Font;
        }

        /// <summary>
        /// Puts back the position, size and font set, as kept before the change, then scales them
        /// by the factor.
        /// </summary>
        internal void AfterDpiChange(float rescale)
        {
            if (dock == DockStyle.None && located)
                Location = boundsBeforeDpiChange.Location;
            if (!double.IsNaN(control.Width))
                Width = boundsBeforeDpiChange.Width;
            if (!double.IsNaN(control.Height))
                Height = boundsBeforeDpiChange.Height;
            if (control.ReadLocalValue(WpfControl.FontSizeProperty) != DependencyProperty.UnsetValue)
                Font = fontBeforeDpiChange;
            ScaleCore(rescale, rescale);
        }

        internal virtual void AddChild(Control child)
        {
            ChildPanel.Children.Add(child.control);
        }

        internal virtual void RemoveChild(Control child)
        {
            ChildPanel.Children.Remove(child.control);
        }

        /// <summary>
        /// Inserts without removing: the child must not be in the panel.
        /// </summary>
        internal virtual void SetChildIndex(Control child, int index)
        {
            ChildPanel.Children.Insert(index, child.control);
        }

        /// <summary>
        /// The panel that holds the children's elements: the content of the element.
        /// </summary>
        private WpfPanel ChildPanel => (control as ContentControl)?.Content as WpfPanel ??
            throw new InvalidOperationException(GetType().Name + " cannot contain controls.");

        public virtual void Select()
        {
            control.Focus();
        }

        /// <summary>
        /// Puts the element above its siblings.
        /// </summary>
        public void BringToFront()
        {
            if (VisualTreeHelper.GetParent(control) is WpfPanel panel)
                WpfPanel.SetZIndex(control, panel.Children.OfType<UIElement>().Where(e => e != control).Select(WpfPanel.GetZIndex).DefaultIfEmpty(0).Max() + 1);
        }

        /// <summary>
        /// Takes the control out of its parent.
        /// </summary>
        public void Dispose()
        {
            Parent = null;
            (VisualTreeHelper.GetParent(control) as WpfPanel)?.Children.Remove(control);
        }

        /// <summary>
        /// Takes the size of the element's current layout and paints it again.
        /// </summary>
        public void Refresh()
        {
            TakeLayoutSize();
            control.InvalidateVisual();
        }

        private void TakeLayoutSize()
        {
            size = new Drawing.Size((int)Math.Round(control.ActualWidth * DpiScale), (int)Math.Round(control.ActualHeight * DpiScale));
        }

        public void SuspendLayout()
        {
            layoutSuspended++;
        }

        /// <summary>
        /// The last ResumeLayout lays the element out at once.
        /// </summary>
        public void ResumeLayout()
        {
            if (layoutSuspended > 0 && --layoutSuspended == 0)
                control.UpdateLayout();
        }

        /// <summary>
        /// Whether typed text is raised as KeyPress: printable characters are; control keys such
        /// as Return are not, and a control that wants them raises them itself (TextBox does).
        /// </summary>
        protected virtual bool CanPreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            return !string.IsNullOrEmpty(e.Text) && !char.IsControl(e.Text[0]);
        }

        protected void OnClick(EventArgs e) => Click?.Invoke(this, e);

        protected void OnDoubleClick(EventArgs e) => DoubleClick?.Invoke(this, e);

        protected void OnTextChanged(EventArgs e) => TextChanged?.Invoke(this, e);

        protected virtual void OnFontChanged(EventArgs e) => FontChanged?.Invoke(this, e);

        protected void OnMouseEnter(EventArgs e) => MouseEnter?.Invoke(this, e);

        protected void OnMouseLeave(EventArgs e) => MouseLeave?.Invoke(this, e);

        protected virtual void OnMouseMove(MouseEventArgs e) => MouseMove?.Invoke(this, e);

        protected virtual void OnMouseDown(MouseEventArgs e) => MouseDown?.Invoke(this, e);

        protected virtual void OnMouseUp(MouseEventArgs e) => MouseUp?.Invoke(this, e);

        protected virtual void OnKeyPress(KeyPressEventArgs e) => KeyPress?.Invoke(this, e);

        protected void OnDragEnter(DragEventArgs e) => DragEnter?.Invoke(this, e);

        protected void OnDragOver(DragEventArgs e) => DragOver?.Invoke(this, e);

        protected void OnDragLeave(EventArgs e) => DragLeave?.Invoke(this, e);

        protected void OnDragDrop(DragEventArgs e) => DragDrop?.Invoke(this, e);

        protected virtual void OnPaint(PaintEventArgs e) => Paint?.Invoke(this, e);

        public Control()
        {
            Controls = new ControlCollection(this);
            SetControl(new PaintedControl(this));
        }
    }
}
