/*
 * Returns true only for a string with a non-whitespace character; null gives false, and a value
 * that is not a string throws on the cast.
 */
using System;
using System.Globalization;
using System.Windows.Data;

namespace Galvalin.Windows.Controls.Converter;
public class UnStringNullConverter : IValueConverter
{
    public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
    {
        return !string.IsNullOrWhiteSpace((string)value);
    }

    public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
    {
        throw new NotImplementedException();
    }
}
