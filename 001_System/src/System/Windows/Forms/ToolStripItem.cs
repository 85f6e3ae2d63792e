/*
 * Base for tool strip items, each wrapping a WPF control supplied by a subclass. The position
 * setters and scaling do nothing, leaving layout to the containing WPF panel, and the desired size
 * comes from the WPF control. The displayed image is resolved lazily: an explicit Image wins,
 * otherwise ImageIndex is looked up in the ImageList of the nearest ToolStrip ancestor. ResetImage
 * drops the cached result so the next read resolves it again. Subclasses override UpdateText,
 * ApplyStyle and ResetImage to push text, renderer colors and images to their controls.
 */
using System.Drawing;
using System.Windows.Media;
using WpfAnimation = System.Windows.Media.Animation;
using WpfButtons = global::CustomControls;
using WpfControls = System.Windows;
using WpfImage = System.Windows.Controls.Image;

namespace System.Windows.Forms
{
  public abstract class ToolStripItem : Control
  {
    private ToolStripItemDisplayStyle displayStyle;
    private Drawing.Image image;
    private int imageIndex;
    private ImageSource imageSource;
    private Drawing.ContentAlignment textAlign;

    public bool Available
    {
      get => control.Visibility == Visibility.Visible;
      // Hidden items are Collapsed, so they take no space in the strip.
      set => control.Visibility = value ? Visibility.Visible : Visibility.Collapsed;
    }

    public override bool Visible
    {
      get => control.Visibility == Visibility.Visible;
      set => control.Visibility = value ? Visibility.Visible : Visibility.Collapsed;
    }

    public virtual ToolStripItemDisplayStyle DisplayStyle { get => displayStyle; set { displayStyle = value; UpdateText(); } }

    public override string Text
    {
      get => base.Text;

      set
      {
        base.Text = value;
        this.UpdateText();
        this.ResetAutoSizeValue();
      }
    }

    public virtual Drawing.Image Image
    {
      get => image;
      set
      {
        image = value;
        this.ResetImage();
      }
    }

    /// <summary>
    /// Changing the index only re-resolves the image when no explicit Image takes precedence.
    /// </summary>
    public int ImageIndex { get => imageIndex; set { imageIndex = value; if (Image == null) ResetImage(); } }

    internal ImageSource ImageSource
    {
      get
      {
        // Cached until ResetImage. A null result is not cached, so each read retries the lookup,
        // for example until the item is placed under a ToolStrip.
        if (imageSource == null)
        {
          if (Image == null)
          {
            var list = this.GetToolStrip()?.ImageList;
            // Out-of-range indices, including the default -1, give no image.
            if (list != null && imageIndex >= 0 && imageIndex < list.Images.Count)
              imageSource = list.Images.ImageSources[imageIndex];
          }
          else
            imageSource = Helper.GetImage(Image);
        }
        return imageSource;
      }
    }

    public ToolStripItemImageScaling ImageScaling { get; set; }

    public virtual Drawing.Size ImageSize { get; set; }

    public Drawing.Color ImageTransparentColor { get; set; }

    public ContentAlignment TextAlign
    {
      get => textAlign;
      set
      {
        textAlign = value;
        Helper.GetContentAlignment(value, out System.Windows.HorizontalAlignment h, out WpfControls.VerticalAlignment v);
        control.HorizontalContentAlignment = h;
        control.VerticalContentAlignment = v;
      }
    }

    public ContentAlignment ImageAlign { get; set; }

    public string ToolTipText
    {
      get => control.ToolTip?.ToString();
      set => control.ToolTip = value;
    }

    public Control Owner { get => base.Parent; }

    public ToolStripItem OwnerItem { get; private set; }

    protected ToolStrip Parent { get => this.GetToolStrip(); }

    /// <summary>
    /// Left and top are ignored because the parent panel positions items.
    /// </summary>
    protected override void SetControlLeft(int value)
    {
      //DO NOTHING
    }

    protected override void SetControlTop(int value)
    {
      //DO NOTHING
    }

    protected internal override Drawing.SizeF GetControlDesiredSize()
    {
      return new Drawing.SizeF((float)control.DesiredSize.Width, (float)control.DesiredSize.Height);
    }

    protected override void ScaleCore(float dx, float dy)
    {
    }

    /// <summary>
    /// Walks up the Parent chain, starting with this item itself, and returns the first ToolStrip,
    /// or null when the item is detached.
    /// </summary>
    protected internal ToolStrip GetToolStrip()
    {
      for (var item = (Control)this; item != null; item = item.Parent)
        if (item is ToolStrip toolstrip)
          return toolstrip;
      return null;
    }

    public virtual void ApplyStyle(ToolStripProfessionalRenderer r)
    {
    }

    protected virtual void UpdateText()
    {
    }

    protected void SetItemControl(Control control)
    {
      this.SetControl(control.control);
      control.control.VerticalAlignment = System.Windows.VerticalAlignment.Stretch;
      // A click on the wrapped control is re-raised as this item's Click.
      control.Click += (s, e) => OnClick(e);
    }

    internal void SetOwnerItem(ToolStripItem ownerItem)
    {
      this.OwnerItem = ownerItem;
    }

    internal virtual void ResetImage()
    {
      this.imageSource = null;
    }

    internal void ApplyStyle()
    {
      // Styles are applied only when the nearest ToolStrip has a professional renderer; otherwise
      // nothing changes.
      var r = GetToolStrip()?.Renderer as ToolStripProfessionalRenderer;
      if (r != null)
        ApplyStyle(r);
    }

    public virtual Drawing.Size GetPreferredSize(Drawing.Size constrainingSize)
    {
      return constrainingSize;
    }

    public void PerformClick()
    {
      OnClick(EventArgs.Empty);
    }

    public ToolStripItem() : base()
    {
      AutoSize = true;
      // -1 means no list image until ImageIndex is set.
      imageIndex = -1;
    }

  }
}
