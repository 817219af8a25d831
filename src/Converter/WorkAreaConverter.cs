/*
 * Adds Increment to a bound double; for example, 500 with Increment -40 gives 460. Increment
 * defaults to 0, and the unboxing cast throws unless the value is a boxed double.
 */
using System;
using System.Globalization;
using System.Windows.Data;

namespace Galvalin.Windows.Controls.Converter
{
    public class WorkAreaConverter : IValueConverter
    {
        private double increment;
        public double Increment
        {
            get { return increment; } 
            set { increment = value; }
        }

        public object Convert(object value, Type targetType, 
            object parameter, CultureInfo culture)
        {
            return increment + (double)value ;
        }

        public object ConvertBack(object value, Type targetType, 
            object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
