using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;

namespace Brimerel.MIP.UI.InstrumentModule.Converters
{
    /// <summary>
    /// Converter class to convert a boolean to a
    /// WPF visibiliy property.
    /// </summary>
    public class BooleanToVisibilityConverter : IValueConverter
    {
        /// <summary>
        /// Enumerateors with the available modes how the boolean
        /// is converted.
        /// </summary>
        public enum BooleanToVisibilityConverterMode
        {
            HiddenMode,
            CollapsedMode
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="BooleanToVisibilityConverter"/> class.
        /// </summary>
        public BooleanToVisibilityConverter()
        {
            // Defaults: true gives Visible, false gives Hidden, so the target keeps its layout
            // space when not shown.
            Mode = BooleanToVisibilityConverterMode.HiddenMode;
            VisibilityTriggerValue = true;
        }

        /// <summary>
        ///  Sets or gets the boolean value that makes the target visible in hidden mode.
        /// </summary>
        public bool VisibilityTriggerValue
        {
            get;
            set;
        }

        /// <summary>
        ///  Sets or gets the mode of conversion.
        /// </summary>
        public BooleanToVisibilityConverterMode Mode
        {
            get;
            set;
        }

        /// <summary>
        /// Converts a boolean to a visibility property.
        /// </summary>
        /// <param name="value">Value from binding source, <see cref="IValueConverter.Convert"/></param>
        /// <param name="targetType">targetType, <see cref="IValueConverter.Convert"/></param>
        /// <param name="parameter">parameter, <see cref="IValueConverter.Convert"/></param>
        /// <param name="culture">culture, <see cref="IValueConverter.Convert"/></param>
        /// <returns>Visibility.Visible, Visibility.Hidden or Visibility.Collapsed</returns>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Only a boxed bool is accepted; null or any other type throws instead of producing a
            // visibility.
            if (!(value is bool))
            {
                throw new ArgumentException("The value to convert must be of type bool");
            }

            if (Mode == BooleanToVisibilityConverter.BooleanToVisibilityConverterMode.HiddenMode)
            {
                return GetVisibilityVisibleOrHidden(value);
            }

            if (Mode == BooleanToVisibilityConverter.BooleanToVisibilityConverterMode.CollapsedMode)
            {
                return GetVisibilityVisibleOrCollapsed(value);
            }

            // Reached only when Mode holds a value outside the two named members, for example one
            // cast from an integer; hidden mode then applies.
            return GetVisibilityVisibleOrHidden(value);
        }

        /// <summary>
        ///  Not used any more.
        /// </summary>
        /// <param name="value">Value from binding source, <see cref="IValueConverter.Convert"/></param>
        /// <param name="targetType">targetType, <see cref="IValueConverter.Convert"/></param>
        /// <param name="parameter">parameter, <see cref="IValueConverter.Convert"/></param>
        /// <param name="culture">culture, <see cref="IValueConverter.Convert"/></param>
        /// <returns>Throws exception.</returns>
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // ConvertBack always throws, so this converter only works in one-way bindings.
            throw new NotImplementedException("Visibility to boolean conversion not implemented");
        }

        /// <summary>
        /// Converts a boolean value to Visibility.Visible or Visibility.Hidden
        /// depending on the property VisibilityTriggertValue.
        /// </summary>
        /// <param name="value">Value from binding source, <see cref="IValueConverter.Convert"/></param>
        /// <returns>Visibility.Visible or Visibillity.Hidden</returns>
        private object GetVisibilityVisibleOrHidden(object value)
        {
            // This cast cannot fail because Convert has already checked the type.
            Boolean b = (Boolean)value;

            // VisibilityTriggerValue is the bool that yields Visible and the other value yields
            // Hidden. With the trigger set to false: false gives Visible, true gives Hidden.
            if (VisibilityTriggerValue)
            {
                if (b == false)
                {
                    return Visibility.Hidden;
                }
                else
                {
                    return Visibility.Visible;
                }
            }
            else
            {
                if (VisibilityTriggerValue == false)
                {
                    if (b == false)
                    {
                        return Visibility.Visible;
                    }
                    else
                    {
                        return Visibility.Hidden;
                    }
                }
            }

            return Visibility.Visible;
        }

        /// <summary>
        /// Converts a boolean value to Visibility.Visible (true) or Visibility.Collapsed (false).
        /// </summary>
        /// <param name="value">Value from binding source, <see cref="IValueConverter.Convert"/></param>
        /// <returns>Visibility.Visible or Visibillity.Collapsed</returns>
        private object GetVisibilityVisibleOrCollapsed(object value)
        {
            // Collapsed mode ignores VisibilityTriggerValue: true is always Visible and false is
            // Collapsed, so the target gives up its layout space.
            if ((Boolean)value == false)
            {
                return Visibility.Collapsed;
            }

            return Visibility.Visible;
        }
    }
}
