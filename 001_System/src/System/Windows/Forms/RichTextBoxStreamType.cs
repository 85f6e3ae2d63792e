namespace System.Windows.Forms
{
    /// <summary>
    /// Specifies the stream format of a rich text box's load and save.
    /// </summary>
    public enum RichTextBoxStreamType
    {
        RichText,
        PlainText,
        RichNoOleObjs,
        UnicodePlainText
    }
}
