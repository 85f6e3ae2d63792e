namespace System.Windows.Forms
{
    public delegate void KeyPressEventHandler(object sender, KeyPressEventArgs e);

    /// <summary>
    /// A typed character; a handler that sets Handled stops it.
    /// </summary>
    public class KeyPressEventArgs : EventArgs
    {
        public char KeyChar { get; }

        public bool Handled { get; set; }

        public KeyPressEventArgs(char keyChar)
        {
            KeyChar = keyChar;
        }
    }
}
