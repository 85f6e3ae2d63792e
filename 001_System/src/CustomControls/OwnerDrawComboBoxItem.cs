/*
 * Item element used both inside drop-down entries and in the combo's selection box, handing
 * drawing and measuring to the owning OwnerDrawComboBox. It looks for a ComboBoxItem ancestor to
 * learn the item's index, selection and hover state. With no ancestor it is the edit portion. That
 * portion draws the combo's selected index and measures as index -1.
 */
using System.Windows.Controls;
using System.Windows.Forms;
using System.Windows.Media;
using Size = System.Windows.Size;

namespace CustomControls
{
    /// <summary>
    /// Represents a selectable item in a ComboBox control.
    /// </summary>
    [System.ComponentModel.DesignTimeVisible(false)]
    public class OwnerDrawComboBoxItem : OwnerDrawItem
    {
        protected override void OnRender(DrawingContext drawingContext)
        {
            ComboBoxItem container;
            OwnerDrawComboBox comboBox;
            int index;
            bool isSelected;
            bool isMouseOver;
            bool comboboxEdit;
            // A ComboBoxItem ancestor exists only for entries in the drop-down list.
            container = WpfHelper.FindAncestor<ComboBoxItem>(this);
            if (container != null)
            {
                comboBox = ItemsControl.ItemsControlFromItemContainer(container) as OwnerDrawComboBox;
                index = comboBox.ItemContainerGenerator.IndexFromContainer(container);
                isSelected = container.IsSelected;
                isMouseOver = container.IsMouseOver;
                comboboxEdit = false;
            }
            else
            {
                // for the ComboBox edit item
                comboBox = WpfHelper.FindAncestor<OwnerDrawComboBox>(this);
                // The edit portion draws whatever is selected, which is -1 when nothing is. It
                // never gets the selected or hot state, and the ComboBoxEdit flag lets the handler
                // tell it apart.
                index = comboBox.SelectedIndex;
                isSelected = false;
                isMouseOver = false;
                comboboxEdit = true;
            }

            // The enabled state comes from the combo, not from the item container.
            base.OnDrawItem(drawingContext, index, isSelected, comboBox.IsEnabled, isMouseOver, comboboxEdit, comboBox.OnDrawItem);
        }

        protected override Size MeasureOverride(Size constraint)
        {
            OwnerDrawComboBox comboBox;
            int index;
            ComboBoxItem container;
            container = WpfHelper.FindAncestor<ComboBoxItem>(this);
            if (container != null)
            {
                comboBox = ItemsControl.ItemsControlFromItemContainer(container) as OwnerDrawComboBox;
                index = comboBox.ItemContainerGenerator.IndexFromContainer(container);
            }
            else
            {
                // for the ComboBox edit item
                comboBox = WpfHelper.FindAncestor<OwnerDrawComboBox>(this);
                // Index -1 makes OnMeasureItem use ItemHeight instead of the handler's height.
                index = -1;
            }

            // The base measure supplies the width, and the combo then replaces the height.
            return comboBox.OnMeasureItem(index, base.MeasureOverride(constraint));
        }
    }
}
