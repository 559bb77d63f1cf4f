using System;
using System.Globalization;
using System.Windows.Data;
using Brimerel.MIP.UI.InstrumentModule.Models;
using Brimerel.MIP.UI.InstrumentModule.Resources;

namespace Brimerel.MIP.UI.InstrumentModule.Converters
{
    using InstrumentModule = Brimerel.MIP.UI.InstrumentModule.Resources.InstrumentModule;
    /// <summary>
    /// Converts the AliCaliResult enum to a string to indicate to the
    /// user which result the align calibration had if an align calibration
    /// was triggered.
    /// </summary>
    public class AlignCalibResultConverter : IValueConverter
    {
        /// <summary>
        /// Converts the AliCaliResult enum to a string to indicate to the
        /// user which result the align calibration had if an align calibration
        /// was triggered.
        /// </summary>
        /// <param name="value">Input <see cref="IValueConverter.Convert"/></param>
        /// <param name="targetType">targetType <see cref="IValueConverter.Convert"/></param>
        /// <param name="parameter">parameter <see cref="IValueConverter.Convert"/></param>
        /// <param name="culture">culture <see cref="IValueConverter.Convert"/></param>
        /// <returns>String representation of an align calibration result, the in-progress text if argument is not an AliCaliResult</returns>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Anything that is not an AliCaliResult, including null or an unset binding value, is
            // treated as InProgress, so the in-progress text shows instead of a cast failing.
            switch (
                (value is AliCaliResult) ? (AliCaliResult)value : AliCaliResult.InProgress)
            {
                // Failed uses the general calibration-failed text, not an align-specific one.
                case AliCaliResult.Failed:
                    return InstrumentModule.CalibrationFailed;

                case AliCaliResult.Succeeded:
                    return InstrumentModule.AlignCalibSucceeded;
                
                // Covers InProgress and any enum value not listed above.
                default:
                    return InstrumentModule.AlignCalibInProgress;
            }
        }

        /// <summary>
        /// Convert back function. Not used.
        /// </summary>
        /// <param name="value">Input <see cref="IValueConverter.ConvertBack"/></param>
        /// <param name="targetType">targetType <see cref="IValueConverter.ConvertBack"/></param>
        /// <param name="parameter">parameter <see cref="IValueConverter.ConvertBack"/></param>
        /// <param name="culture">culture <see cref="IValueConverter.ConvertBack"/></param>
        /// <returns>True if the string is the succeeded text, false otherwise</returns>
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Only the exact succeeded text maps back to true. Every other string, null and
            // non-strings give false, so Failed and InProgress both round-trip to false.
            return (value as string) == InstrumentModule.AlignCalibSucceeded;
        }
    }
}
