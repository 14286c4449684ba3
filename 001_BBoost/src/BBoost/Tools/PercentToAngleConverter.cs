/*
 * Turns a bound value into an angle by multiplying it by 272, and back by dividing by 272, with
 * small angles snapped to zero.
 */
using System;
using System.Globalization;
using Xamarin.Forms;

namespace BBoost.Tools
{
    public class PercentToAngleConverter : IValueConverter
    {
        public object Convert(object value, Type targetType,
            object parameter, CultureInfo culture)
        {

            return (double)value * 272;
        }

        public object ConvertBack(object value, Type targetType,
            object parameter, CultureInfo culture)
        {
            var angle = (double)value;
            // For example, 136 becomes 0.5, while 2.9 falls under 3 and becomes 0.
            return angle < 3 ? 0 : angle / 272;
        }
    }

}
