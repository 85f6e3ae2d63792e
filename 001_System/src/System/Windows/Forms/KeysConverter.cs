using System.ComponentModel;
using System.Globalization;

namespace System.Windows.Forms
{
    /// <summary>
    /// Turns a Keys value into shortcut text, for example "Ctrl+S" for Control | S or "Ctrl+Shift+5"
    /// for Control | Shift | D5.
    /// </summary>
    public class KeysConverter : TypeConverter
    {
        public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
        {
            return destinationType == typeof(string) || base.CanConvertTo(context, destinationType);
        }

        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
        {
            if (destinationType != typeof(string) || !(value is Keys keys))
                return base.ConvertTo(context, culture, value, destinationType);

            var text = "";
            if ((keys & Keys.Control) != 0)
                text += "Ctrl+";
            if ((keys & Keys.Shift) != 0)
                text += "Shift+";
            if ((keys & Keys.Alt) != 0)
                text += "Alt+";
            var code = keys & Keys.KeyCode;
            // D0..D9 read as their digits; every other key reads as its name.
            if (code >= Keys.D0 && code <= Keys.D9)
                return text + (char)('0' + (code - Keys.D0));
            return code == Keys.None ? text.TrimEnd('+') : text + code;
        }
    }
}
