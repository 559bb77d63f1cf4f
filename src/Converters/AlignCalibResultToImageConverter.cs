using System;
using System.Globalization;
using System.Windows.Data;
using System.Windows.Media.Imaging;
using Brimerel.MIP.UI.InstrumentModule.Models;

namespace Brimerel.MIP.UI.InstrumentModule.Converters
{
    /// <summary>
    /// Converts the AliCaliResult enum to an image to indicate to the
    /// user which result the align calibration had if an align calibration
    /// was triggered.
    /// </summary>
    public class AlignCalibResultToImageConverter : IValueConverter
    {
        /// <summary>
        /// Converts the AliCaliResult enum to an image to indicate to the
        /// user which result the align calibration had if an align calibration
        /// was triggered.
        /// </summary>
        /// <param name="value">Input <see cref="IValueConverter.Convert"/></param>
        /// <param name="targetType">targetType <see cref="IValueConverter.Convert"/></param>
        /// <param name="parameter">parameter <see cref="IValueConverter.Convert"/></param>
        /// <param name="culture">culture <see cref="IValueConverter.Convert"/></param>
        /// <returns>Image of an align calibration result, null if the calibration is in progress</returns>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Non-AliCaliResult input, including null, falls to InProgress and so gets no image.
            switch (
                (value is AliCaliResult) ? (AliCaliResult)value : AliCaliResult.InProgress)
            {
                case AliCaliResult.Failed:
                    // A new BitmapImage is built on every conversion. The pack URI points into the
                    // App.WpfUI.Common assembly, so the icon must exist there under this exact
                    // path.
                    return new BitmapImage(new Uri("pack://application:,,,/App.WpfUI.Common;component/Resources/Icons/32x32/Delete_32.png"));

                case AliCaliResult.Succeeded:
                    return new BitmapImage(new Uri("pack://application:,,,/App.WpfUI.Common;component/Resources/Icons/32x32/Quality_control_32.png"));

                // Null for InProgress and any value not listed above, so the image element shows
                // nothing while the calibration runs.
                default:
                    return null;
            }
        }

        /// <summary>
        /// Convert back function. Not used.
        /// </summary>
        /// <param name="value">Input <see cref="IValueConverter.ConvertBack"/></param>
        /// <param name="targetType">targetType <see cref="IValueConverter.ConvertBack"/></param>
        /// <param name="parameter">parameter <see cref="IValueConverter.ConvertBack"/></param>
        /// <param name="culture">culture <see cref="IValueConverter.ConvertBack"/></param>
        /// <returns>Throws exception.</returns>
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // A two-way binding through this converter throws here.
            throw new NotImplementedException();
        }
    }
}
