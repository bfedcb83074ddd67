using System;
using System.Windows;
using System.Globalization;
using System.Windows.Data;

namespace EditableGridSettings.Configurations.Converters
{
    public partial class NullToVisibilityConverter : IValueConverter
    {
        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotImplementedException();
        }


    }
}
