/*
 * Collapses an element when its bound value is null and shows it for any other value, so absent
 * content takes no layout space. Converting back throws NotImplementedException.
 */
using System;
using System.Windows;
using System.Globalization;
using System.Windows.Data;

namespace EditableGridSettings.Configurations.Converters
{
    public partial class NullToVisibilityConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return (value == null) ? Visibility.Collapsed : Visibility.Visible;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotImplementedException();
        }


    }
}
