using System.Windows.Input;

namespace System.Windows.Forms
{
    /// <summary>
    /// The splitter cursors, as WPF cursors.
    /// </summary>
    public static class Cursors
    {
        /// <summary>
        /// Drags a vertical split left and right.
        /// </summary>
        public static Cursor VSplit => Input.Cursors.SizeWE;

        /// <summary>
        /// Drags a horizontal split up and down.
        /// </summary>
        public static Cursor HSplit => Input.Cursors.SizeNS;
    }
}
