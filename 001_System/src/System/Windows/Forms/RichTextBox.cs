using System.ComponentModel;
using System.Linq;
using System.Text;
using System.IO;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;
using System.Windows;
using System;

namespace System.Windows.Forms
{
    /// <summary>
    /// Represents the native Windows RichTextBox control.
    /// </summary>
    public class RichTextBox : Control
    {
        #region Private Fields
        private RichTextBoxScrollBars scrollBars;
        #endregion Private Fields

        #region Protected Properties
        /// <summary>
        /// Gets the wrapped RichTextBox control.
        /// </summary>
        protected new Windows.Controls.RichTextBox control { get; }
        #endregion Protected Properties

        #region Public Properties
        /// <summary>
        /// Gets or sets the Rtf file content.
        /// </summary>
        public string Rtf
        {
            get
            {
                // The whole document is serialized through SaveFile, which selects all text, so
                // reading Rtf leaves everything selected.
                using (var stream = new MemoryStream())
                {
                    SaveFile(stream, RichTextBoxStreamType.RichText);
                    // Decoded as UTF-8 to match the encoding the setter uses.
                    return Encoding.UTF8.GetString(stream.ToArray());
                }
            }
            set
            {
                // Replaces the whole document through LoadFile. A null value throws in GetBytes.
                using (var stream = new MemoryStream(Encoding.UTF8.GetBytes(value)))
                {
                    stream.Position = 0;
                    LoadFile(stream, RichTextBoxStreamType.RichText);
                }
            }
        }

        /// <summary>
        /// Gets or sets the scrollbars.
        /// </summary>
        public RichTextBoxScrollBars ScrollBars
        {
            get => scrollBars;
            set
            {
                scrollBars = value;
                // Visible shows the bar at all times. Hidden hides the bar but does not limit the
                // content's extent in that direction. Any value other than Horizontal, Vertical or
                // Both hides the bar.
                control.HorizontalScrollBarVisibility = value == RichTextBoxScrollBars.Horizontal ||
                    value == RichTextBoxScrollBars.Both ? System.Windows.Controls.ScrollBarVisibility.Visible : System.Windows.Controls.ScrollBarVisibility.Hidden;
                control.VerticalScrollBarVisibility = value == RichTextBoxScrollBars.Vertical ||
                    value == RichTextBoxScrollBars.Both ? System.Windows.Controls.ScrollBarVisibility.Visible : System.Windows.Controls.ScrollBarVisibility.Hidden;
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the control is read-only.
        /// </summary>
        public bool ReadOnly
        {
            get { return control.IsReadOnly; }
            set { control.IsReadOnly = value; }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the control accepts TAB key.
        /// </summary>
        public bool AcceptsTab
        {
            get { return control.AcceptsTab; }
            set { control.AcceptsTab = value; }
        }

        /// <summary>
        /// Gets or sets the bullet indent.
        /// </summary>
        public int BulletIndent { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether to detect urls.
        /// </summary>
        public bool DetectUrls { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether to hide the selection.
        /// </summary>
        public bool HideSelection
        {
            // IsInactiveSelectionHighlightEnabled keeps the highlight when focus leaves, so
            // HideSelection is its negation.
            get { return !control.IsInactiveSelectionHighlightEnabled; }
            set { control.IsInactiveSelectionHighlightEnabled = !value; }
        }

        /// <summary>
        /// Gets or sets the selected text font.
        /// </summary>
        public Drawing.Font SelectionFont
        {
            get
            {
                // GetPropertyValue returns UnsetValue when the selection mixes different values.
                // Each attribute then falls back to the control's own value.
                var fn = control.Selection.GetPropertyValue(TextElement.FontFamilyProperty);
                var family = fn == DependencyProperty.UnsetValue ? control.FontFamily : fn as FontFamily;
                var sz = control.Selection.GetPropertyValue(TextElement.FontSizeProperty);
                var size = sz == DependencyProperty.UnsetValue ? control.FontSize : (double)sz;
                var st = control.Selection.GetPropertyValue(TextElement.FontStyleProperty);
                var style = st == DependencyProperty.UnsetValue ? control.FontStyle : (FontStyle)st;
                var wt = control.Selection.GetPropertyValue(TextElement.FontWeightProperty);
                var weight = wt == DependencyProperty.UnsetValue ? control.FontWeight : (FontWeight)wt;
                var dec = control.Selection.GetPropertyValue(Inline.TextDecorationsProperty);
                var underline = false;
                var strikeout = false;
                // Underline and strikeout are true if any decoration has that location. A mixed
                // selection yields UnsetValue, which is not a collection, so both stay false.
                var coll = dec as TextDecorationCollection;
                if (coll != null)
                {
                    underline = coll.Where(c => c.Location == TextDecorationLocation.Underline).Any();
                    strikeout = coll.Where(c => c.Location == TextDecorationLocation.Strikethrough).Any();
                }

                return Helper.GetFont(DpiScale, family, size, style, weight, underline, strikeout);
            }
            set
            {
                // Every attribute is applied, even unchanged ones, so assigning a font to a mixed
                // selection makes it uniform.
                Helper.SetFont(value, DpiScale, out var family, out var size, out var style, out var weight, out var decoration);
                control.Selection.ApplyPropertyValue(TextElement.FontFamilyProperty, family);
                control.Selection.ApplyPropertyValue(TextElement.FontSizeProperty, size);
                control.Selection.ApplyPropertyValue(TextElement.FontStyleProperty, style);
                control.Selection.ApplyPropertyValue(TextElement.FontWeightProperty, weight);
                control.Selection.ApplyPropertyValue(Inline.TextDecorationsProperty, decoration);
            }
        }

        /// <summary>
        /// Gets or sets the selected text color.
        /// </summary>
        public Drawing.Color SelectionColor
        {
            get
            {
                var fg = control.Selection.GetPropertyValue(TextElement.ForegroundProperty);
                // A selection with mixed colours reports the control's Foreground.
                return Helper.GetColor(fg == DependencyProperty.UnsetValue ? control.Foreground : fg as Brush);
            }
            set
            {
                control.Selection.ApplyPropertyValue(TextElement.ForegroundProperty, Helper.GetBrush(value));
            }
        }

        /// <summary>
        /// Gets or sets the selected text char offset.
        /// </summary>
        public int SelectionCharOffset
        {
            get
            {
                // Only the sub- and superscript alignments map to an offset: Subscript gives -4,
                // Superscript gives 4 and anything else gives 0. A mixed selection reads as
                // Baseline.
                var b = control.Selection.GetPropertyValue(Inline.BaselineAlignmentProperty);
                var align = b == DependencyProperty.UnsetValue ? BaselineAlignment.Baseline : (BaselineAlignment)b;
                if (align == BaselineAlignment.Subscript)
                    return -4;
                else if (align == BaselineAlignment.Superscript)
                    return 4;
                else
                    return 0;
            }
            set
            {
                // Only exactly -4 or 4 selects a shifted alignment. Any other value, such as 3,
                // resets the selection to Baseline.
                var align = BaselineAlignment.Baseline;
                if (value == -4)
                    align = BaselineAlignment.Subscript;
                else if (value == 4)
                    align = BaselineAlignment.Superscript;
                control.Selection.ApplyPropertyValue(Inline.BaselineAlignmentProperty, align);
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether selected text is bulleted.
        /// </summary>
        public bool SelectionBullet
        {
            get
            {
                // Takes the first top-level block that overlaps the selection, one that starts at
                // or before its end and ends at or after its start. Only that block is checked, so
                // a selection starting in a paragraph before a list reports false.
                var blocks = control.Document.Blocks;
                var list = blocks.Where(x => x.ContentStart.CompareTo(control.Selection.End) != 1 &&
                                            x.ContentEnd.CompareTo(control.Selection.Start) != -1).FirstOrDefault() as List;
                return list != null && list.MarkerStyle != TextMarkerStyle.None;
            }
            set
            {
                if (value != SelectionBullet)
                    EditingCommands.ToggleBullets.Execute(null, control);
            }
        }

        /// <summary>
        /// Gets or sets the text selection alignment.
        /// </summary>
        public TextAlign SelectionAlignment
        {
            get
            {
                // A selection with mixed alignments yields UnsetValue and reads as Left.
                var align = control.Selection.GetPropertyValue(Block.TextAlignmentProperty);
                if (align != DependencyProperty.UnsetValue)
                    return (TextAlign)align;
                return TextAlign.Left;
            }
            set
            {
                control.Selection.ApplyPropertyValue(Block.TextAlignmentProperty, (TextAlignment)value);
            }
        }

        /// <summary>
        /// Gets or sets the selected text.
        /// </summary>
        public string SelectedText
        {
            get { return control.Selection.Text; }
            set { control.Selection.Text = value; }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the text was modified.
        /// </summary>
        public bool Modified { get; set; }
        #endregion Public Properties

        #region Public Events
        /// <summary>
        /// Occurs when the selection changed.
        /// </summary>
        public event EventHandler SelectionChanged;
#endregion Public Events

        #region Private Methods
        private string GetFormat(RichTextBoxStreamType fileType)
        {
            // RichText and RichNoOleObjs both map to RTF. Every other value, UnicodePlainText too,
            // maps to plain Text, the only text format that WPF's Load and Save take.
            return fileType == RichTextBoxStreamType.RichText ? DataFormats.Rtf :
                fileType == RichTextBoxStreamType.RichNoOleObjs ? DataFormats.Rtf :
                DataFormats.Text;
        }
        #endregion Private Methods

        #region Protected Methods
        /// <summary>
        /// Fires the SelectionChanged event.
        /// </summary>
        protected virtual void OnSelectionChanged(EventArgs e)
        {
            SelectionChanged?.Invoke(this, e);
        }
        #endregion Protected Methods

        #region Public Methods
        /// <summary>
        /// Loads the document from the stream.
        /// </summary>
        /// <param name="stream">Stream to load.</param>
        /// <param name="fileType">File type.</param>
        public void LoadFile(Stream stream, RichTextBoxStreamType fileType)
        {
            // Load replaces only the selection, so selecting everything first makes it replace the
            // whole document. Afterwards the caret collapses to the end of the loaded content.
            control.SelectAll();
            control.Selection.Load(stream, GetFormat(fileType));
            control.Selection.Select(control.Selection.End, control.Selection.End);
        }

        /// <summary>
        /// Loads the document from the file.
        /// </summary>
        /// <param name="path">Name of the file to load.</param>
        public void LoadFile(String path, RichTextBoxStreamType fileType)
        {
            // The file is closed even if Load throws.
            using (var f = File.OpenRead(path))
                LoadFile(f, fileType);
        }

        /// <summary>
        /// Loads the document from the file.
        /// </summary>
        /// <param name="path">Name of the file to load.</param>
        public void LoadFile(String path)
        {
            LoadFile(path, RichTextBoxStreamType.RichText);
        }

        /// <summary>
        /// Saves the document to the stream.
        /// </summary>
        /// <param name="stream">Stream to save.</param>
        /// <param name="fileType">File type.</param>
        public void SaveFile(Stream stream, RichTextBoxStreamType fileType)
        {
            // Save writes only the selection, so everything is selected first. The selection is
            // left covering the whole document.
            control.SelectAll();
            control.Selection.Save(stream, GetFormat(fileType));
        }

        /// <summary>
        /// Saves the document to the file.
        /// </summary>
        /// <param name="path">The name of the file to save.</param>
        /// <param name="fileType">File type.</param>
        public void SaveFile(String path, RichTextBoxStreamType fileType)
        {
            // File.Create truncates any existing file before writing.
            using (var f = File.Create(path))
                SaveFile(f, fileType);
        }

        /// <summary>
        /// Saves the document to the file.
        /// </summary>
        /// <param name="path">The name of the file to save.</param>
        public void SaveFile(String path)
        {
            SaveFile(path, RichTextBoxStreamType.RichText);
        }
       
        /// <summary>
        /// Undo action.
        /// </summary>
        public void Undo()
        {
            control.Undo();
        }

        /// <summary>
        /// Redo action.
        /// </summary>
        public void Redo()
        {
            control.Redo();
        }

        /// <summary>
        /// Sets the selection font.
        /// </summary>
        /// <param name="fontName">Font to set.</param>
        public void SetSelectionFont(string fontName)
        {
            control.Selection.ApplyPropertyValue(TextElement.FontFamilyProperty, fontName);
        }

        /// <summary>
        /// Sets the selection font size.
        /// </summary>
        /// <param name="fontSize">Font size to set.</param>
        public void SetSelectionSize(int fontSize)
        {
            // Converts points to WPF units of 1/96 inch. For example, 12 pt * 96 / 72 gives 16.
            control.Selection.ApplyPropertyValue(TextElement.FontSizeProperty, fontSize * 96.0 / 72.0);
        }

        /// <summary>
        /// Sets selection BOLD attribute.
        /// </summary>
        /// <param name="value">Bold value.</param>
        public void SetSelectionBold(bool value)
        {
            control.Selection.ApplyPropertyValue(TextElement.FontWeightProperty, value ? FontWeights.Bold : FontWeights.Normal);
        }

        /// <summary>
        /// Sets selection ITALIC attribute.
        /// </summary>
        /// <param name="value">Italic value.</param>
        public void SetSelectionItalic(bool value)
        {
            control.Selection.ApplyPropertyValue(TextElement.FontStyleProperty, value ? FontStyles.Italic : FontStyles.Normal);
        }

        /// <summary>
        /// Sets selection UNDERLINE attribute.
        /// </summary>
        /// <param name="value">Underline value.</param>
        public void SetSelectionUnderline(bool value)
        {
            // False applies an empty collection, which also removes any strikethrough.
            control.Selection.ApplyPropertyValue(Inline.TextDecorationsProperty, value ? TextDecorations.Underline : new TextDecorationCollection());
        }

        /// <summary>
        /// Selects all the document text.
        /// </summary>
        public void SelectAll()
        {
            control.SelectAll();
        }
        #endregion Public Methods

        #region Public Constructors
        /// <summary>
        /// Initializes a new instance of the <see cref="RichTextBox"/> class.
        /// </summary>
        public RichTextBox()
        {
            control = new Windows.Controls.RichTextBox();
            SetControl(control);

            // patch events
            control.SelectionChanged += (s, e) =>
            {
                OnSelectionChanged(e);
            };
            control.TextChanged += (s, e) =>
            {
                // Every text change sets Modified, including those made by LoadFile and the Rtf
                // setter. Nothing in this class clears it again.
                OnTextChanged(e);
                Modified = true;
            };
            // The preview (tunnelling) events reach these handlers before the editor's own
            // bubbling drag handling.
            control.PreviewDragEnter += (s, e) =>
            {
                OnDragEnter(Helper.GetDragEventArgs(control, e));
            };
            control.PreviewDragLeave += (s, e) =>
            {
                OnDragLeave(Helper.GetDragEventArgs(control, e));
            };
            control.PreviewDragOver += (s, e) =>
            {
                var args = Helper.GetDragEventArgs(control, e);
                // Effect starts at None, so a drop is refused unless a DragOver handler sets an
                // effect. The result is copied back and the event is marked handled, so the
                // bubbling drag handling does not replace it.
                args.Effect = DragDropEffects.None;
                OnDragOver(args);
                e.Effects = (Windows.DragDropEffects)args.Effect;
                e.Handled = true;
            };
        }
        #endregion Public Constructors
    }
}
