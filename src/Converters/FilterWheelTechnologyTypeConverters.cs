using System;
using System.Globalization;
using System.Windows.Data;
using System.Windows.Media.Imaging;
using Brimerel.MIP.Platform.Domain;

namespace Brimerel.MIP.UI.InstrumentModule.Converters
{
    /// <summary>
    /// Converts a filter wheel's <see cref="FilterContainerType"/> to its caption.
    /// </summary>
    public class FilterWheelTechnologyTypeToResourceConverter : IValueConverter
    {
        /// <summary>
        /// Converts the wheel type to the resource text (excitation, emission, else absorbance).
        /// </summary>
        /// <param name="value">The <see cref="FilterContainerType"/>.</param>
        /// <param name="targetType">Not used.</param>
        /// <param name="parameter">Not used.</param>
        /// <param name="culture">Not used.</param>
        /// <returns>The caption; null if the value is no wheel type.</returns>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Null or any other type gives no caption instead of a cast exception.
            if (!(value is FilterContainerType))
            {
                return null;
            }

            var type = (FilterContainerType)value;
            if (type == FilterContainerType.Excitation)
            {
                return Resources.InstrumentModule.FilterContainerTypeEx;
            }

            // Every type other than Excitation and Emission, including values added to the enum
            // later, gets the absorbance caption.
            return type == FilterContainerType.Emission
                ? Resources.InstrumentModule.FilterContainerTypeEm
                : Resources.InstrumentModule.FilterContainerTypeAbs;
        }

        /// <summary>
        /// Not supported.
        /// </summary>
        /// <returns>Throws exception.</returns>
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }

    /// <summary>
    /// Converts a filter wheel's <see cref="FilterContainerType"/> to its image.
    /// </summary>
    public class FilterWheelTechnologyTypeToImageConverter : IValueConverter
    {
        /// <summary>
        /// Converts the wheel type to its image (a placeholder icon of the shell library).
        /// </summary>
        /// <param name="value">The <see cref="FilterContainerType"/>.</param>
        /// <param name="targetType">Not used.</param>
        /// <param name="parameter">Not used.</param>
        /// <param name="culture">Not used.</param>
        /// <returns>The image; null if the value is no wheel type.</returns>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Every wheel type gets the same icon; the type only decides between an image and
            // null. A new BitmapImage is created per conversion.
            return value is FilterContainerType
                ? new BitmapImage(new Uri("pack://application:,,,/App.WpfUI.Common;component/Resources/Icons/16x16/Information_16.png"))
                : null;
        }

        /// <summary>
        /// Not supported.
        /// </summary>
        /// <returns>Throws exception.</returns>
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // A two-way binding through this converter throws here.
            throw new NotSupportedException();
        }
    }
}
