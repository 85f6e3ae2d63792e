namespace System.Windows.Forms
{
    public delegate void LabelEditEventHandler(object sender, LabelEditEventArgs e);

    /// <summary>
    /// An item label edit; a null Label means the edit was cancelled.
    /// </summary>
    public class LabelEditEventArgs : EventArgs
    {
        public int Item { get; }

        public string Label { get; }

        public bool CancelEdit { get; set; }

        public LabelEditEventArgs(int item, string label)
        {
            Item = item;
            Label = label;
        }

        public LabelEditEventArgs(int item) : this(item, null)
        {
        }
    }
}
