using System;
using System.Globalization;
using System.Windows.Data;

namespace Galvalin.Windows.Controls.Example
{
    /// <summary>
    /// The text that TextBoxEx shows for a picked word.
    /// </summary>
    public class WordConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return value?.ToString();
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
