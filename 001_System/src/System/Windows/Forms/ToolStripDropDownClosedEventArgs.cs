namespace System.Windows.Forms
{
    public delegate void ToolStripDropDownClosedEventHandler(object sender, ToolStripDropDownClosedEventArgs e);

    /// <summary>
    /// Why a drop-down closed.
    /// </summary>
    public class ToolStripDropDownClosedEventArgs : EventArgs
    {
        /// <summary>
        /// Read-only: the reason is fixed when the args are built.
        /// </summary>
        public ToolStripDropDownCloseReason CloseReason { get; }

        public ToolStripDropDownClosedEventArgs(ToolStripDropDownCloseReason reason)
        {
            CloseReason = reason;
        }
    }
}
