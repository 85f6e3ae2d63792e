using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;

namespace CustomControls
{
    /// <summary>
    /// Exposes orientation and drop-down state as dependency properties so templates can bind to
    /// them and trigger on them. Both default to false. This class does not open anything itself.
    /// </summary>
    [System.ComponentModel.DesignTimeVisible(false)]
    public class DropDownButtonBase : ButtonBase
    {
        public static readonly DependencyProperty IsVerticalProperty =
            DependencyProperty.Register("IsVertical", typeof(bool), typeof(DropDownButtonBase), new PropertyMetadata(false));

        public static readonly DependencyProperty IsDropDownOpenProperty =
            DependencyProperty.Register("IsDropDownOpen", typeof(bool), typeof(DropDownButtonBase), new PropertyMetadata(false));

        public bool IsVertical
        {
            get { return (bool)GetValue(IsVerticalProperty); }
            set { SetValue(IsVerticalProperty, value); }
        }

        public bool IsDropDownOpen
        {
            get { return (bool)GetValue(IsDropDownOpenProperty); }
            set { SetValue(IsDropDownOpenProperty, value); }
        }


    }
}
