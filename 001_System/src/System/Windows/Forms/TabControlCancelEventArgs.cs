namespace System.Windows.Forms
{
    public delegate void TabControlCancelEventHandler(object sender, TabControlCancelEventArgs e);

    /// <summary>
    /// The tab page being selected; setting Cancel keeps the previous page.
    /// </summary>
    public class TabControlCancelEventArgs : ComponentModel.CancelEventArgs
    {
        public TabPage TabPage { get; }

        public int TabPageIndex { get; }

        public TabControlAction Action { get; }

        public TabControlCancelEventArgs(TabPage tabPage, int tabPageIndex, bool cancel, TabControlAction action) : base(cancel)
        {
            TabPage = tabPage;
            TabPageIndex = tabPageIndex;
            Action = action;
        }
    }
}
