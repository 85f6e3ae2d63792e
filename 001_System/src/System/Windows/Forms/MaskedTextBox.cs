namespace System.Windows.Forms
{
  /// <summary>
  /// Represents a Windows grid-based mask edit control.
  /// </summary>
  public partial class MaskedTextBox : TextBox
  {
    /// <summary>
    /// Gets or sets the editing mask.
    /// </summary>
    public string Mask { get; set; }

    /// <summary>
    /// Gets or sets a flag indicating if literals are skipped.
    /// </summary>
    public bool SkipLiterals { get; set; }
  }
}
