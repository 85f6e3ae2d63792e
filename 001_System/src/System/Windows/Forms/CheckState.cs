namespace System.Windows.Forms
{
    /// <summary>
    /// Specifies the state of a check-style control.
    /// </summary>
    public enum CheckState
    {
        Unchecked,
        Checked,
        Indeterminate
    }
}
