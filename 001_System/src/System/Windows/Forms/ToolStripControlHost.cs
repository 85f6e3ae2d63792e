/*
 * Uses any Control's WPF element as a tool strip item, keeping the wrapper as HostedControl.
 */
namespace System.Windows.Forms
{
    public class ToolStripControlHost : ToolStripItem
    {
        internal Control HostedControl { get; }

        public ToolStripControlHost(Control c)
        {
            HostedControl = c;
            SetControl(c.control);
        }
    }
}
