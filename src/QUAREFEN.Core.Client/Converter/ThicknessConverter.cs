/*
 * WPF one-way converter that derives a new Thickness from a bound one using an integer in
 * ConverterParameter. A "*n" parameter multiplies each side by n, "/n" divides each side, and a
 * plain number is subtracted from each side. Every result is clamped at zero. ConvertBack is not
 * supported.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;

namespace QUAREFEN.Core.Client.Converter
{
    public class ThicknessConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // A null parameter makes this ToString call throw.
            var parameterValue = parameter.ToString();
            var divide = false;
            var multiply = false;
            if (parameterValue.StartsWith("/"))
            {
                divide = true;
                parameterValue = parameterValue.Substring(1);
            }
            else if (parameterValue.StartsWith("*"))
            {
                multiply = true;
                parameterValue = parameterValue.Substring(1);
            }
            // Parses with the current culture, so a non-integer such as "2.5" throws
            // FormatException. A plain negative parameter such as "-3" subtracts -3, which widens
            // each side by 3.
            var intParameter = int.Parse(parameterValue);

            // Thickness is a struct, so the unboxed copy is changed and the bound source value
            // stays unchanged.
            var thickness = (Thickness)value;

            if (multiply)
            {
                thickness.Bottom = Math.Max(0, thickness.Bottom * intParameter);
                thickness.Left = Math.Max(0, thickness.Left * intParameter);
                thickness.Right = Math.Max(0, thickness.Right * intParameter);
                thickness.Top = Math.Max(0, thickness.Top * intParameter);
            }
            else if (divide)
            {
                // Division is done in double, so with "/4" a side of 10 becomes 2.5.
                thickness.Bottom = Math.Max(0, thickness.Bottom / intParameter);
                thickness.Left = Math.Max(0, thickness.Left / intParameter);
                thickness.Right = Math.Max(0, thickness.Right / intParameter);
                thickness.Top = Math.Max(0, thickness.Top / intParameter);
            }
            else
            {
                // For example, a side of 5 with parameter "8" gives Math.Max(0, -3) = 0.
                thickness.Bottom = Math.Max(0, thickness.Bottom - intParameter);
                thickness.Left = Math.Max(0, thickness.Left - intParameter);
                thickness.Right = Math.Max(0, thickness.Right - intParameter);
                thickness.Top = Math.Max(0, thickness.Top - intParameter);
            }

            return thickness;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
