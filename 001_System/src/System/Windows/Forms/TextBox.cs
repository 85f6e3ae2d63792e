/*
 * Presents a Windows Forms text box built on a WPF ContentControl, which shows either a WPF
 * TextBox or a PasswordBox. PasswordChar decides which of the two is the content, and Text,
 * IsFocused, IsMouseOver and Focus follow that choice. Most other properties act on the TextBox
 * alone. Single-line text keeps its line breaks by storing each Environment.NewLine as character
 * 1, and the Text getter turns them back, so Lines and Text round-trip. Change events from both
 * inner controls set Modified and raise TextChanged, and Return or Escape presses become KeyPress
 * events.
 */
using System;
using System.Drawing;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using ScrollBars = System.Windows.Forms.ScrollBars;

namespace System.Windows.Forms
{
    public class TextBox : Control
    {
        /// <summary>
        /// Both inner controls live as long as this object, but only one is the content at a time.
        /// </summary>
        System.Windows.Controls.TextBox textBox;
        System.Windows.Controls.PasswordBox passwordBox;
        bool multiline;
        bool wordWrap;
        ScrollBars scrollBars;
        char passwordChar;
        HorizontalAlignment textAlign;
        CharacterCasing characterCasing;

        protected System.Windows.Controls.ContentControl control
        {
            get;
        }

        /// <summary>
        /// True while the PasswordBox is the shown content, which PasswordChar decides.
        /// </summary>
        bool IsPassword => control.Content == passwordBox;

        System.Windows.Controls.Control InnerControl => control.Content as System.Windows.Controls.Control;

        internal bool IsFocused => InnerControl.IsFocused;

        internal bool IsMouseOver => InnerControl.IsMouseOver;

        public override string Text
        {
            get
            {
                if (IsPassword)
                    return passwordBox.Password;
                if (Multiline)
                    return textBox.Text;
                // For example, a stored "a", character 1, "b" comes back as "a" +
                // Environment.NewLine + "b".
                return textBox.Text.Replace(((char)1).ToString(), Environment.NewLine);
            }
            // In single-line mode each Environment.NewLine is replaced by character 1 before
            // storing, and null or empty values pass through unchanged. In the password box the
            // value is stored as given.
            set
            {
                if (IsPassword)
                    passwordBox.Password = value;
                else if (Multiline)
                    textBox.Text = value;
                else
                    textBox.Text = string.IsNullOrEmpty(value) ? value : value.Replace(Environment.NewLine, ((char)1).ToString());
            }
        }

        public int MaxLength { get => textBox.MaxLength; set => textBox.MaxLength = value; }

        public bool Multiline
        {
            get => multiline;
            set
            {
                multiline = value;
                // Turning Multiline off also clears WordWrap. Turning it on reapplies the stored
                // WordWrap, which is still false after an earlier switch-off unless WordWrap was
                // set again since.
                WordWrap = value ? WordWrap : value;
                // Turning Multiline on forces AcceptsReturn on; switching back to single-line
                // leaves it on.
                textBox.AcceptsReturn = value || AcceptsReturn;
            }
        }

        public bool AcceptsReturn
        {
            get => textBox.AcceptsReturn;
            set => textBox.AcceptsReturn = value;
        }

        public bool AcceptsTab
        {
            get => textBox.AcceptsTab;
            set => textBox.AcceptsTab = value;
        }

        public bool ReadOnly
        {
            get => textBox.IsReadOnly;
            set => textBox.IsReadOnly = value;
        }

        /// <summary>
        /// Set to true by the change handlers in the constructor; this class never resets it to
        /// false.
        /// </summary>
        public bool Modified { get; set; }

        public int SelectionStart { get => textBox.SelectionStart; set => textBox.SelectionStart = value; }

        public int SelectionLength { get => textBox.SelectionLength; set => textBox.SelectionLength = value; }

        public string SelectedText { get => textBox.SelectedText; set => textBox.SelectedText = value; }

        /// <summary>
        /// While single-line, true is only stored; it takes effect when Multiline becomes true.
        /// </summary>
        public bool WordWrap
        {
            get => wordWrap;
            set
            {
                wordWrap = value;
                if(Multiline || !value)
                    textBox.TextWrapping = value ? TextWrapping.Wrap : TextWrapping.NoWrap;
            }
        }

        public ScrollBars ScrollBars
        {
            get => scrollBars;
            set
            {
                scrollBars = value;
                // Each of the four values sets both bars, so no bar setting from a previous value
                // is left behind.
                if (value == ScrollBars.None)
                {
                    textBox.HorizontalScrollBarVisibility = System.Windows.Controls.ScrollBarVisibility.Hidden;
                    textBox.VerticalScrollBarVisibility = System.Windows.Controls.ScrollBarVisibility.Hidden;
                }
                else if (value == ScrollBars.Horizontal)
                {
                    textBox.HorizontalScrollBarVisibility = System.Windows.Controls.ScrollBarVisibility.Visible;
                    textBox.VerticalScrollBarVisibility = System.Windows.Controls.ScrollBarVisibility.Hidden;
                }
                else if (value == ScrollBars.Vertical)
                {
                    textBox.HorizontalScrollBarVisibility = System.Windows.Controls.ScrollBarVisibility.Hidden;
                    textBox.VerticalScrollBarVisibility = System.Windows.Controls.ScrollBarVisibility.Visible;
                }
                else if (value == ScrollBars.Both)
                {
                    textBox.HorizontalScrollBarVisibility = System.Windows.Controls.ScrollBarVisibility.Visible;
                    textBox.VerticalScrollBarVisibility = System.Windows.Controls.ScrollBarVisibility.Visible;
                }
            }
        }

        public char PasswordChar
        {
            get => passwordChar;
            set
            {
                passwordChar = value;
                // Any non-zero character switches the content to the PasswordBox, and zero
                // switches back. Text already typed stays in the control that held it.
                control.Content = value == '\0' ? textBox : passwordBox as object;
            }
        }

        public bool UseSystemPasswordChar
        {
            // True only while PasswordChar is '*'; any other mask character reads as false.
            get => PasswordChar == '*';
            set => PasswordChar = value ? '*' : '\0';
        }

        public HorizontalAlignment TextAlign
        {
            get => textAlign;
            set
            {
                textAlign = value;
                // Right and Center map directly; any other value becomes left alignment.
                textBox.HorizontalContentAlignment = value == HorizontalAlignment.Right ? Windows.HorizontalAlignment.Right :
                    value == HorizontalAlignment.Center ? Windows.HorizontalAlignment.Center : Windows.HorizontalAlignment.Left;
            }
        }


        public override BorderStyle BorderStyle
        {
            get
            {
                // Only the left edge of the TextBox border is read, so any non-zero left thickness
                // counts as FixedSingle.
                if (textBox.BorderThickness.Left != 0)
                    return System.Windows.Forms.BorderStyle.FixedSingle;
                return System.Windows.Forms.BorderStyle.None;
            }
            set
            {
                // Both inner boxes get the same border. None also zeroes the padding, and a later
                // change back to a bordered style keeps that zero padding.
                textBox.BorderThickness = passwordBox.BorderThickness = new Thickness(value == System.Windows.Forms.BorderStyle.None ? 0 : 1);
                if (value == System.Windows.Forms.BorderStyle.None)
                    textBox.Padding = passwordBox.Padding = new Thickness(0);
            }
        }

        public bool HideSelection 
        {
            // The two settings are inverse: hiding the selection means no highlight while the box
            // lacks focus.
            get => !textBox.IsInactiveSelectionHighlightEnabled;
            set => textBox.IsInactiveSelectionHighlightEnabled = !value;
        }

        public CharacterCasing CharacterCasing
        {
            get => characterCasing;
            set { characterCasing = value; textBox.CharacterCasing = value == CharacterCasing.Lower ? System.Windows.Controls.CharacterCasing.Lower :
                value == CharacterCasing.Upper ? System.Windows.Controls.CharacterCasing.Upper : System.Windows.Controls.CharacterCasing.Normal; }
        }

        public bool CanUndo => textBox.CanUndo;

        public string[] Lines
        {
            // Splits with empty entries kept, so empty text gives one empty line and a trailing
            // break gives a trailing empty line.
            get => Text.Split(new string[] { Environment.NewLine }, StringSplitOptions.None);
            // Joins with Environment.NewLine; in single-line mode the Text setter then stores
            // those breaks as character 1.
            set => Text = string.Join(Environment.NewLine, value);
        }

        public override Padding Padding
        {
            get => Helper.ThicknessToPadding(textBox.Padding);
            // The setter copies padding to both inner boxes, while the getter reads the TextBox
            // only.
            set => textBox.Padding = passwordBox.Padding = Helper.PaddingToThickness(value);
        }

        /// <summary>
        /// The height is 16 without a border and 20 with one, scaled by DpiScale. At DpiScale 1.5
        /// with a border that gives (int)30.0 = 30.
        /// </summary>
        public override System.Drawing.Size PreferredSize => new Drawing.Size(Width, (int)((BorderStyle == System.Windows.Forms.BorderStyle.None ? 16 : 20) * DpiScale));

        protected override void SetControlHeight(int value)
        {
            // The base height step runs only for multiline boxes, so the constructor's Height of
            // 22 is skipped for a new single-line box.
            if (multiline)
                base.SetControlHeight(value);
        }

        public int GetCharIndexFromPosition(System.Drawing.Point pos)
        {
            // Pixel coordinates are divided by DpiScale to get WPF units. Passing true makes WPF
            // return the nearest character instead of -1 when the point misses the text.
            return textBox.GetCharacterIndexFromPoint(new Windows.Point((double)pos.X / DpiScale, (double)pos.Y / DpiScale), true);
        }

        public void Select(int start, int length)
        {
            textBox.Select(start, length);
        }

        public void SelectAll()
        {
            textBox.SelectAll();
        }

        public void Copy()
        {
            textBox.Copy();
        }

        public void Cut()
        {
            textBox.Cut();
        }

        public void Paste()
        {
            textBox.Paste();
        }

        public void Undo()
        {
            textBox.Undo();
        }

        public void Focus()
        {
            // Before the element has loaded, the focus call is queued on the dispatcher at Loaded
            // priority instead of running now.
            if (control.IsLoaded)
                InnerControl.Focus();
            else
                control.Dispatcher.InvokeAsync(new Func<bool>(() => InnerControl.Focus()), Windows.Threading.DispatcherPriority.Loaded);
        }

        public TextBox()
        {
            // Tag on both inner controls points back to this wrapper.
            textBox = new System.Windows.Controls.TextBox { Tag = this };
            passwordBox = new System.Windows.Controls.PasswordBox() { Tag = this };
            // Both boxes start with 1 unit of padding above the text and 2 below.
            textBox.Padding = passwordBox.Padding = new Thickness(0, 1, 0, 2);

            control = new System.Windows.Controls.ContentControl();
            SetControl(control);
            // The TextBox is shown first; setting PasswordChar swaps it out.
            control.Content = textBox;

            Width = 100;
            Height = 22;

            WordWrap = true;

            // Every change sets Modified, including changes made through the Text setter, in the
            // text box and in the password box alike.
            textBox.TextChanged += (object sender, System.Windows.Controls.TextChangedEventArgs e) =>
            {
                Modified = true;
                OnTextChanged(e);
            };
            passwordBox.PasswordChanged += (object sender, RoutedEventArgs e) =>
            {
                Modified = true;
                OnTextChanged(e);
            };


            // The preview events reach this outer control before either inner box sees them, and
            // they are marked handled there.
            control.PreviewDragOver += (object sender, System.Windows.DragEventArgs e) => {
                OnDragOver(Helper.GetDragEventArgs(control, e));
                e.Handled = true;
            };

            control.PreviewDrop += (object sender, System.Windows.DragEventArgs e) => {
                OnDragDrop(Helper.GetDragEventArgs(control, e));
                e.Handled = true;
            };

            control.MouseDoubleClick += (object sender, System.Windows.Input.MouseButtonEventArgs e) => {
                OnDoubleClick(e);
            };

            control.PreviewKeyDown += (object sender, System.Windows.Input.KeyEventArgs e) =>
            {
                // Only Return and Escape become KeyPress events, as '\r' and character 27. A
                // handler that sets Handled stops the key from reaching the inner box.
                if(e.Key == Key.Return || e.Key == Key.Escape)
                {
                    KeyPressEventArgs args = new KeyPressEventArgs(e.Key == Key.Return ? '\r' : (char)27);
                    OnKeyPress(args);
                    e.Handled = args.Handled;
                }
            };
        }
    }
}
