namespace System.Windows.Forms
{
    /// <summary>
    /// Specifies the combo box style: DropDown is editable, DropDownList allows no typed text.
    /// </summary>
    public enum ComboBoxStyle
    {
        DropDown,
        DropDownList
    }
}
