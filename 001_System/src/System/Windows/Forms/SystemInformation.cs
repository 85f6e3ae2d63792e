using System.Runtime.InteropServices;

namespace System.Windows.Forms
{
    /// <summary>
    /// The system's mouse timings, in milliseconds.
    /// </summary>
    public static class SystemInformation
    {
        [DllImport("user32.dll")]
        private static extern uint GetDoubleClickTime();

        /// <summary>
        /// How long the pointer must rest before a hover tip shows.
        /// </summary>
        public static int MouseHoverTime => (int)SystemParameters.MouseHoverTime.TotalMilliseconds;

        /// <summary>
        /// The longest time between the clicks of a double click.
        /// </summary>
        public static int DoubleClickTime => (int)GetDoubleClickTime();
    }
}
