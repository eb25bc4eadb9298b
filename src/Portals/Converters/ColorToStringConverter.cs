/*
 * Turns a WPF Color into a six-digit "#RRGGBB" string with the alpha pair dropped, and parses a
 * string back into a Color. Values of any other type get a fixed fallback in each direction.
 */
using System;
using System.Globalization;
using System.Windows.Data;
using System.Windows.Media;

namespace Portals.Converters
{
    class ColorToStringConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (targetType != typeof(string))
                throw new InvalidOperationException("The target must be a string, got: " + targetType);
            else
            {
                if (value is Color v)
                {
                    string color = v.ToString();

                    // Color.ToString yields the "#AARRGGBB" form: Colors.White gives "#FFFFFFFF",
                    // which becomes "FFFFFFFF" here, "FFFFFF" after the length check, and is
                    // returned as "#FFFFFF".
                    if (color.StartsWith("#"))
                    {
                        color = color.Replace("#", "");
                    }

                    if (color.Length == 8)
                    {
                        color = color.Substring(2);
                    }

                    return $"#{color}";
                }

                return "#F5F5F5";
            }
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value is string v)
            {
                // ColorConverter.ConvertFromString returns the parsed Color boxed as object and
                // throws on text it cannot parse, so a malformed string is not caught here.
                return ColorConverter.ConvertFromString(v);
            }

            return Colors.WhiteSmoke;
        }
    }
}
