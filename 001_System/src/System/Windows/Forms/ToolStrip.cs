/*
 * Wraps a custom WPF tool strip control as a Windows Forms style ToolStrip. Items join the WPF
 * control through the child hooks. ApplyStyle pushes a professional renderer's brushes into the
 * control's resources and then into each item. When the control loads, the grip is found in its
 * template and made draggable: a drag moves the strip by changing Left and Top, raises DragOver
 * while moving and raises DragDrop on release.
 */
using PresentationSource = System.Windows.PresentationSource;
using System;
using System.Drawing;
using Drawing = System.Drawing;
using System.Windows.Media;
using System.Windows;
using System.Windows.Controls;
using CustomControls = global::CustomControls;
using Thumb = System.Windows.Controls.Primitives.Thumb;

namespace System.Windows.Forms
{
    public class ToolStrip : Control
    {
        ImageList imageList;
        ToolStripRenderer renderer;
        /// <summary>
        /// The grip whose drag is set up, so that a later Loaded adds no second set of handlers.
        /// </summary>
        Thumb dragThumb;

        protected CustomControls::ToolStrip control
        {
            get;
        }

        public ToolStripItemCollection Items
        {
            get;
        }

        public ImageList ImageList
        {
            get => imageList;
            set
            {
                imageList = value;
                // Every item recomputes its image from the new list.
                ResetImages();
            }
        }

        public Drawing.Size ImageScalingSize 
        { 
            get; 
            set; 
        }

        public ToolStripGripStyle GripStyle 
        { 
            get => control.GripVisible ? ToolStripGripStyle.Visible : ToolStripGripStyle.Hidden; 
            set => control.GripVisible = value == ToolStripGripStyle.Visible; 
        }

        public ToolStripRenderer Renderer 
        { 
            get => renderer; 
            set
            {
                renderer = value;
                // Restyling runs at once, but only for a ToolStripProfessionalRenderer.
                ApplyStyle();
            }
        }

        public bool ShowItemToolTips { get; set; }

        public override DockStyle Dock 
        {
            get => base.Dock;
            set
            {
                base.Dock = value;
                // Left and Right docking make the strip vertical; any other value makes it
                // horizontal.
                control.Vertical = value == DockStyle.Left || value == DockStyle.Right;
            }
        }

        /// <summary>
        /// Stored only; nothing here displays it.
        /// </summary>
        public override string Text { get; set; }

        public new Padding BorderThickness
        {
            // Thickness values are truncated to whole numbers, so 1.7 reads as 1.
            get => new Padding((int)control.BorderThickness.Left, (int)control.BorderThickness.Top, (int)control.BorderThickness.Right, (int)control.BorderThickness.Bottom);
            set => control.BorderThickness = new Thickness(value.Left, value.Top, value.Right, value.Bottom);
        }


        internal bool Vertical => control.Vertical;



        void SetupThumbDrag(Thumb thumb)
        {
            // If the template has no grip, there is no drag.
            if (thumb == null || thumb == dragThumb)
                return;
            dragThumb = thumb;

            // The start point and the drag flag are captured by the three handlers below and
            // shared between them.
            Point mouseStartPoint = new Point(0, 0);
            var dragMode = false;
            thumb.PreviewMouseDown += (object s, System.Windows.Input.MouseButtonEventArgs e) => { 
                mouseStartPoint = e.GetPosition(thumb); 
            };
            thumb.PreviewMouseMove += (object s, System.Windows.Input.MouseEventArgs e) => { 
                if(e.LeftButton == System.Windows.Input.MouseButtonState.Pressed)
                {
                    var mouseCurrentPoint = e.GetPosition(thumb);
                    // A drag starts only after the pointer moves more than 5 units from the press
                    // point. A move of (3,4) is exactly 5 and does not start one; (4,4), about
                    // 5.66, does.
                    if(!dragMode && Math.Sqrt((mouseCurrentPoint.X - mouseStartPoint.X) * (mouseCurrentPoint.X - mouseStartPoint.X) +
                        (mouseCurrentPoint.Y - mouseStartPoint.Y) * (mouseCurrentPoint.Y - mouseStartPoint.Y)) > 5)
                    {
                        dragMode = true;
                        BringToFront();
                    }
                    if (dragMode)
                    {
                        // The offset is measured against the thumb, which moves with the strip, so
                        // each move adds only the newest offset. The int cast drops the fractional
                        // part, and right-to-left flow reverses the X direction.
                        Left += (int)(mouseCurrentPoint.X - mouseStartPoint.X) * (control.FlowDirection == System.Windows.FlowDirection.RightToLeft ? -1 : 1);
                        Top += (int)(mouseCurrentPoint.Y - mouseStartPoint.Y);
                        // DragOver and DragDrop are raised with null arguments.
                        OnDragOver(null);
                    }
                }
            };
            thumb.PreviewMouseUp += (object s, System.Windows.Input.MouseButtonEventArgs e) => {
                if(dragMode)
                    OnDragDrop(null);
                // Releasing the button always ends drag mode, whether or not a drag had started.
                dragMode = false;
            };
        }

        protected internal virtual void ApplyStyle(ToolStripProfessionalRenderer r)
        {
            control.BorderBrush = r.ToolBarBorder;
            control.Resources["ToolBarHorizontalBackground"] = r.ToolBarHorizontalBackground;
            control.Resources["ToolBarVerticalBackground"] = r.ToolBarVerticalBackground;
            control.Resources["ToolBarGripDark"] = r.ToolBarGripDark;
            control.Resources["ToolBarGripLight"] = r.ToolBarGripLight;
        }


        internal void ApplyStyle()
        {
            // Any other renderer type leaves the current styling unchanged.
            var r = Renderer as ToolStripProfessionalRenderer;
            if(r != null) 
            {
                ApplyStyle(r);
                foreach (ToolStripItem item in Items)
                    item.ApplyStyle(r);
            }
        }

        internal void ResetImages()
        {
            foreach (ToolStripItem item in Items)
                item.ResetImage();
        }

        internal override void AddChild(Control child)
        {
            control.Items.Add(child.control);
        }

        internal override void RemoveChild(Control child)
        {
            control.Items.Remove(child.control);
        }

        internal override void SetChildIndex(Control child, int index)
        {
            control.Items.Insert(index, child.control);
        }

        public ToolStrip()
        {
            control = new CustomControls::ToolStrip();
            SetControl(control);
            control.Loaded += (object s, RoutedEventArgs e) => { 
                // The grip is looked up on each Loaded, since the template part can only be found
                // once the template has been applied.
                Thumb thumb = control.Template.FindName("ToolBarThumb", control) as Thumb;
                SetupThumbDrag(thumb); };

            // A border of 1 on the right and bottom; StatusStrip replaces it with none.
            control.BorderThickness = new Thickness(0, 0, 1, 1);

            Items = new ToolStripItemCollection(this);
            // Dock Top also makes the strip horizontal, through the Dock override.
            Dock = DockStyle.Top;
        }
    }
}
