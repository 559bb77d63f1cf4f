using System;
using System.Globalization;

namespace Brimerel.MIP.UI.InstrumentModule.Converters
{
    /// <summary>
    /// Converts an enum value to its localized text, read from the module's resources under
    /// "&lt;EnumType&gt;_&lt;Value&gt;" (e.g. InstrumentState_Connected); a value without a text shows its name.
    /// </summary>
    public class EnumToLocalizedStringConverter
    {
        /// <summary>
        /// Converts an enum value to its localized text.
        /// </summary>
        /// <param name="value">Input (IValueConverter shape)</param>
        /// <param name="targetType">targetType (IValueConverter shape)</param>
        /// <param name="parameter">parameter (IValueConverter shape)</param>
        /// <param name="culture">culture (IValueConverter shape)</param>
        /// <returns>The localized text, the value's name if there is none, null for null</returns>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Null has no type to build a resource key from.
            if (value == null)
            {
                return null;
            }

            // The key is the enum type name plus the value name, e.g. InstrumentState_Connected.
            // It is read in the resource class's culture; the culture parameter is not used.
            string text = Resources.InstrumentModule.ResourceManager.GetString(
                value.GetType().Name + "_" + value, Resources.InstrumentModule.Culture);
            // GetString returns null for a missing key, so a value without a text shows its enum
            // name.
            return text ?? value.ToString();
        }
    }
}
