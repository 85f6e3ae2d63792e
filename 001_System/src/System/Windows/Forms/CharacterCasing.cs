namespace System.Windows.Forms
{
    /// <summary>
    /// Specifies the case of characters in a TextBox.
    /// </summary>
    public enum CharacterCasing
    {
        Normal,
        Upper,
        Lower
    }
}
