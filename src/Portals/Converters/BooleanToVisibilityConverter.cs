/*
 * Converts a bool binding value to Visibility and back, for XAML bindings that show or remove an
 * element. Convert accepts only a Visibility target, and ConvertBack treats any input that is not
 * a Visibility as true.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;

namespace Portals.Converters
{
    [ValueConversion(typeof(bool), typeof(Visibility))]
    public class BooleanToVisibilityConverter : IValueConverter
    {
        #region IValueConverter Members
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (targetType != typeof(Visibility))
                throw new InvalidOperationException("The target must be a Visibility. It is a: " + targetType);
            else
            {
                // Unboxing throws if value is null or not a bool, so a nullable or missing source
                // fails here rather than mapping to a Visibility.
                bool boolValue = (bool)value;

                if (boolValue)
                {
                    return Visibility.Visible;
                }

                // False maps to Collapsed, not Hidden, so the element also gives up its layout
                // space.
                return Visibility.Collapsed;
            }
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value is Visibility visibility)
            {
                if (visibility == Visibility.Visible)
                {
                    return true;
                }

                return false;
            }

            return true;
        }

        #endregion IValueConverter Members
    }
}
