namespace System.Windows.Forms
{
    public delegate void KeyEventHandler(object sender, KeyEventArgs e);

    /// <summary>
    /// A key with its Shift, Control and Alt bits.
    /// </summary>
    public class KeyEventArgs : EventArgs
    {
        public Keys KeyData { get; }

        public bool Handled { get; set; }

        public KeyEventArgs(Keys keyData)
        {
            KeyData = keyData;
        }
    }
}
