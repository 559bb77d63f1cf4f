using System;
using System.Globalization;
using System.Windows.Data;

namespace Brimerel.MIP.UI.InstrumentModule.Converters
{
    /// <summary>
    /// Converts an enum value to its localized text, read from the module's resources under
    /// "&lt;EnumType&gt;_&lt;Value&gt;" (e.g. InstrumentState_Connected); a value without a text shows its name.
    /// </summary>
    public class EnumToLocalizedStringConverter : IValueConverter
    {
        /// <summary>
        /// Converts an enum value to its localized text.
        /// </summary>
        /// <param name="value">Input <see cref="IValueConverter.Convert"/></param>
        /// <param name="targetType">targetType <see cref="IValueConverter.Convert"/></param>
        /// <param name="parameter">parameter <see cref="IValueConverter.Convert"/></param>
        /// <param name="culture">culture <see cref="IValueConverter.Convert"/></param>
        /// <returns>The localized text, the value's name if there is none, null for null</returns>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value == null)
            {
                return null;
            }

            string text = Resources.InstrumentModule.ResourceManager.GetString(
                value.GetType().Name + "_" + value, Resources.InstrumentModule.Culture);
            return text ?? value.ToString();
        }

        /// <summary>
        /// Convert back function. Not used.
        /// </summary>
        /// <param name="value">Input <see cref="IValueConverter.ConvertBack"/></param>
        /// <param name="targetType">targetType <see cref="IValueConverter.ConvertBack"/></param>
        /// <param name="parameter">parameter <see cref="IValueConverter.ConvertBack"/></param>
        /// <param name="culture">culture <see cref="IValueConverter.ConvertBack"/></param>
        /// <returns>Does not return</returns>
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
