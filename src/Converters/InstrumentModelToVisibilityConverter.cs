using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;
using Brimerel.MIP.Platform.Domain;
using Brimerel.MIP.UI.InstrumentModule.Models;

namespace Brimerel.MIP.UI.InstrumentModule.Converters
{
    /// <summary>
    /// Converts the status of the instrument (connection state and InstrumentModel.Visibilty) to a visibliy enum state
    /// </summary>
    public class InstrumentModelToVisibilityConverter : IValueConverter
    {
        /// <summary>
        /// Converts the state of the instrument and parameter into a visiblity enum
        /// </summary>
        /// <param name="value">The value to be converted, <see cref="IValueConverter.Convert"/></param>
        /// <param name="targetType">targetType <see cref="IValueConverter.Convert"/></param>
        /// <param name="parameter">The short parameter, <see cref="IValueConverter.Convert"/></param>
        /// <param name="culture">culture <see cref="IValueConverter.Convert"/></param>
        /// <returns>Returns visibility state</returns>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // A null value returns Collapsed below; any other non-InstrumentModel type throws on
            // this cast.
            InstrumentModel instrumentModel = (InstrumentModel)value;

            if (instrumentModel == null)
            {
                return Visibility.Collapsed;
            }

            // The parameter must be a boxed Int16. A XAML string such as "2" or an Int32 is not
            // Int16 and is treated as 0.
            short param = parameter is Int16 ? (Int16)parameter : default(short);

            // For simulators, parameters 1 and 2 hide (not collapse) the element before any state
            // check.
            if (instrumentModel.Instrument.IsSimulator)
            {
                if ((param == 2) || (param == 1))
                {
                    return Visibility.Hidden;
                }
            }

            // Parameter 0: Visible only when connected and not in a busy, failed or locked state.
            // Those states give Hidden, and a disconnected instrument gives Collapsed.
            if (param == 0)
            {
                if (instrumentModel.State == InstrumentState.PerformingStartupChecks
                    || instrumentModel.State == InstrumentState.HandshakeFailed
                    || instrumentModel.State == InstrumentState.InitializationFailed
                    || instrumentModel.State == InstrumentState.Spec2RH200ConnectionFailed
                    || instrumentModel.State == InstrumentState.Locked)
                {
                    return Visibility.Hidden;
                }
                if (instrumentModel.Connected)
                {
                    return Visibility.Visible;
                }
            }
            else if (param == 2)
            {
                // Parameter 2 is the inverse of the connection: Visible while disconnected, Hidden
                // once connected.
                if (instrumentModel.Connected)
                {
                    return Visibility.Hidden;
                }

                return Visibility.Visible;
            }
            else if (param == 3)
            {
                // Parameter 3 gives Visible for any non-null model, simulator or not.
                return Visibility.Visible;
            }

            // Parameter 1 on a real instrument, or any value not handled above, collapses the
            // element.
            return Visibility.Collapsed;
        }

        /// <summary>
        /// Not implemented yet.
        /// </summary>
        /// <param name="value">Input <see cref="IValueConverter.ConvertBack"/></param>
        /// <param name="targetType">targetType <see cref="IValueConverter.ConvertBack"/></param>
        /// <param name="parameter">parameter <see cref="IValueConverter.ConvertBack"/></param>
        /// <param name="culture">culture <see cref="IValueConverter.ConvertBack"/></param>
        /// <returns>Throws exception.</returns>
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException("not implemented");
        }
    }
}
