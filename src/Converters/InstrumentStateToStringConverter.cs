using Brimerel.MIP.Platform.Domain;
using Brimerel.MIP.UI.InstrumentModule.Models;
using System;
using System.Globalization;
using System.Windows.Data;

namespace Brimerel.MIP.UI.InstrumentModule.Converters
{
    /// <summary>
    /// Converts the InstrumentState enum to a string.
    /// </summary>
    public class InstrumentStateToStringConverter : IValueConverter
    {
        /// <summary>
        /// Converts the InstrumentState enum to a string.
        /// </summary>
        /// <param name="value">Input <see cref="IValueConverter.Convert"/></param>
        /// <param name="targetType">targetType <see cref="IValueConverter.Convert"/></param>
        /// <param name="parameter">parameter <see cref="IValueConverter.Convert"/></param>
        /// <param name="culture">culture <see cref="IValueConverter.Convert"/></param>
        /// <returns>String representation of an <see cref="InstrumentState"/> enum, null otherwise</returns>
        public Object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Value must be a boxed InstrumentState; a null value throws when it is unboxed.
            switch ((InstrumentState)value)
            {
                case InstrumentState.NotConnected:
                    {
                        return "not connected";
                    }
                case InstrumentState.Connected:
                    {
                        return "connected";
                    }
                case InstrumentState.Initialized:
                    {
                        return "initialized";
                    }
                case InstrumentState.HandshakeFailed:
                    {
                        return "handshake failed";
                    }
                case InstrumentState.StartupChecksFailed:
                    {
                        return "startup checks failed";
                    }
                case InstrumentState.PerformingStartupChecks:
                    {
                        // This state is shown as "Busy" instead of its own name, and it is the
                        // only text that starts with a capital letter.
                        return "Busy";
                    }
                // Locked, Error, failure states such as InitializationFailed, and any other state
                // return null, so the bound text is empty.
                default:
                    {
                        return null;
                    }
            }
        }

        /// <summary>
        /// Convert back function. Not used.
        /// </summary>
        /// <param name="value">Input <see cref="IValueConverter.ConvertBack"/></param>
        /// <param name="targetType">targetType <see cref="IValueConverter.ConvertBack"/></param>
        /// <param name="parameter">parameter <see cref="IValueConverter.ConvertBack"/></param>
        /// <param name="culture">culture <see cref="IValueConverter.ConvertBack"/></param>
        /// <returns>Always null</returns>
        public Object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Unlike the other converters here, ConvertBack returns null instead of throwing.
            return null;
        }
    }
}
