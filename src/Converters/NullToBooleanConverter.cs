/*
 * Reports whether a bound value is present. Any non-null value, including zero or false, converts
 * to true, and null converts to false. Converting back throws NotImplementedException.
 */
using System;
using System.Windows;
using System.Globalization;
using System.Windows.Data;

namespace EditableGridSettings.Configurations.Converters
{
    public class NullToBooleanConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return (value == null) ? false : true;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
